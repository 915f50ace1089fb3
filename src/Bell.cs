using UnityEngine;

/// <summary>
/// The bell over the board: it rings when a new bonus comes onto the board.
/// </summary>
public class Bell : MonoBehaviour
{
    private int bonusCount;

    public void CheckBell()
    {
        var count = GameManager.instance.GetBonusCount();

        if (count > bonusCount)
        {
            Ring();
        }

        bonusCount = count;
    }

    void Ring()
    {
        Debug.Log("Bell rings");

        transform.Rotate(0, 0, 15);

        if (SoundManager.instance)
        {
            SoundManager.instance.PlayPointSound(SoundManager.SoundType.Sound_Bell, transform.position);
        }
    }
}
