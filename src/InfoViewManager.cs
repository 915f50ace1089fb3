using UnityEngine;

/// <summary>
/// Puts a short text on the info label for what just fell into the tray.
/// </summary>
public class InfoViewManager : MonoBehaviour
{
    public enum ViewText
    {
        Coin,
        BonusCoin,
        BonusXP,
        CoinsWall,
        Gift,
        GiantCoins,
        CoinsShower
    }

    // One a ViewText; {0} is the count of coins collected.
    private static readonly string[] texts = { "Coins: {0}", "Bonus coin!", "Bonus XP!", "Coins wall!", "Gift!", "Giant coin!", "Coins shower!" };

    public UILabel InfoLabel;

    public void SetViewerText(ViewText viewText, int count)
    {
        InfoLabel.UI_Data.Text = string.Format(texts[(int) viewText], count);
    }
}
