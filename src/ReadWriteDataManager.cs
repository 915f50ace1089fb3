/*
 * Stores four PlayerPrefs strings. Board holds one coin per semicolon-separated entry of ten
 * space-separated numbers; Score, Prizes and WaitTime are space-separated numbers. Numbers are
 * written in round-trip form and read with the invariant culture, so they read back as the same
 * floats. Loading parses everything before it rebuilds the board, score, prize counts and wait
 * time, so a bad save changes nothing.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.Linq;

/// <summary>
/// Saves the game to PlayerPrefs and restores it: the board's coins, the score, the prizes collected
/// and the wait time. A save that cannot be read counts as nothing saved.
/// </summary>
public class ReadWriteDataManager : MonoBehaviour
{
    // One coin: type, prize type, prize subtype, position x y z, rotation x y z w.
    private const int CoinFields = 10;

    public bool LoadFromUserData()
    {
        if (!PlayerPrefs.HasKey("Board"))
        {
            return false;
        }

        float[][] coins;
        ScoreData scoreData;
        int[] prizes;
        float waitTime;

        try
        {
            // An empty board string gives no coins, so an empty board saved by SaveToUserData
            // loads back empty.
            coins = PlayerPrefs.GetString("Board").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(Numbers).ToArray();

            // Score needs three numbers and WaitTime one; fewer makes the indexing throw
            // IndexOutOfRangeException, which is caught below like a bad number.
            var score = Numbers(PlayerPrefs.GetString("Score"));

            scoreData = new ScoreData { Coins = (int) score[0], Points = (int) score[1], LevelNumber = (int) score[2] };

            prizes = Numbers(PlayerPrefs.GetString("Prizes")).Select(n => (int) n).ToArray();

            waitTime = Numbers(PlayerPrefs.GetString("WaitTime"))[0];

            // Prizes must hold exactly 30 counts, 10 types by 3 subtypes.
            if (coins.Any(c => c.Length != CoinFields) || prizes.Length != PrizeManager.instance.Collection.Length)
            {
                throw new FormatException();
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            Debug.LogError("The saved game can't be read; a new one starts.");

            return false;
        }

        var coinManager = FindObjectOfType(typeof(CoinManager)) as CoinManager;

        foreach (var c in coins)
        {
            var coin = coinManager.CreateCoin((int) c[0], (int) c[1], (int) c[2], new Vector3(c[3], c[4], c[5]), new Quaternion(c[6], c[7], c[8], c[9]));

            if (coin != null)
            {
                // Marking the coin as already landed stops CoinBase.Start from playing the landing
                // sound or shaking the board for a giant coin.
                coin.soundIsPlay = true;

                GameManager.instance.AddCoin(coin);
            }
        }

        ScoreManager.instance.SetScoreLoadData(scoreData);

        // Copies the flat counts into the 10 by 3 array row by row, the same order Cast<int>()
        // wrote them in, so entry 4 is type 2, subtype 2.
        Buffer.BlockCopy(prizes, 0, PrizeManager.instance.Collection, 0, prizes.Length * sizeof(int));

        GameManager.instance.SetPauseTime(waitTime);

        return true;
    }

    public void SaveToUserData()
    {
        var board = GameManager.instance.CoinsList.Select(c => Text((int) c.cointType, (int) c.prizeType, (int) c.prizeSubType,
            c.transform.position.x, c.transform.position.y, c.transform.position.z,
            c.transform.rotation.x, c.transform.rotation.y, c.transform.rotation.z, c.transform.rotation.w));

        var score = ScoreManager.instance.GetScoreData();

        PlayerPrefs.SetString("Board", string.Join(";", board));
        PlayerPrefs.SetString("Score", Text(score.Coins, score.Points, score.LevelNumber));
        PlayerPrefs.SetString("Prizes", Text(PrizeManager.instance.Collection.Cast<int>().Select(n => (float) n).ToArray()));
        PlayerPrefs.SetString("WaitTime", Text(GameManager.instance.GetPauseTime()));
        PlayerPrefs.Save();
    }

    private static string Text(params float[] numbers)
    {
        return string.Join(" ", numbers.Select(n => n.ToString("R", CultureInfo.InvariantCulture)));
    }

    private static float[] Numbers(string text)
    {
        return text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
    }
}
