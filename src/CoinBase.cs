using UnityEngine;

/// <summary>
/// On every coin, bonus and prize. A fresh item lands on the board in its first frame; one that falls
/// into the tray is collected by CoinManager and taken off the board.
/// </summary>
public class CoinBase : MonoBehaviour
{
    // The order is CoinManager.CreateCoin's; GenerateRandomBonus and the gift count on it.
    public enum CoinType
    {
        NormalCoin,
        BonusCoin1,
        CoinWall,
        CoinShower,
        CoinGift,
        BonusCoinGiant,
        XP15,
        XP30,
        XP50,
        GiantCoin,
        CoinPrize
    }

    // One prize a texture of PrizeCollectView.
    public enum PrizeType
    {
        Prize1,
        Prize2,
        Prize3,
        Prize4,
        Prize5,
        Prize6,
        Prize7,
        Prize8,
        Prize9,
        Prize10
    }

    public enum PrizeSubType
    {
        Bronze,
        Silver,
        Gold
    }

    public CoinType cointType;
    public PrizeType prizeType;
    public PrizeSubType prizeSubType;

    // True once the landing sound has played; items laid out on the board set it before they land.
    [HideInInspector]
    public bool soundIsPlay;

    void Start()
    {
        if (soundIsPlay)
        {
            return;
        }

        soundIsPlay = true;

        if (SoundManager.instance)
        {
            SoundManager.instance.PlayPointSound(SoundManager.SoundType.Sound_Coin, transform.position);
        }

        // A giant coin shakes the board as it lands, with the giant offsets table.
        if (cointType == CoinType.GiantCoin)
        {
            GameManager.instance.VibroCollisionCount = 10;

            GameManager.instance.VibrateMainBet();
        }
    }

    // The tray's trigger: the only one on the board.
    void OnTriggerEnter(Collider tray)
    {
        var coinManager = FindObjectOfType(typeof(CoinManager)) as CoinManager;

        coinManager.OnCoinCollected(this);

        GameManager.instance.RemoveCoin(this);

        Destroy(gameObject);
    }
}
