using UnityEngine;

/// <summary>
/// Keeps the coins to play, the score and the level, and shows them on their labels. Every LevelScore
/// points make a level; a level-up asks for a review.
/// </summary>
public class ScoreManager : MonoBehaviour
{
    public static ScoreManager instance;

    public UILabel CoinsLabel;
    public UILabel ScoreLabel;
    public UILabel LevelLabel;

    public int LevelScore = 20;

    private int coins;
    private int score;
    private int level = 1;

    void Awake()
    {
        instance = this;
    }

    public int GetCoinsCount()
    {
        return coins;
    }

    public void SetCoinsCount()
    {
        SetPartyCoinsCount(1);
    }

    public void SetPartyCoinsCount(int count)
    {
        coins += count;

        ShowLabels();
    }

    // Spends one coin to play; false when there is none.
    public bool UseCoin()
    {
        if (coins == 0)
        {
            return false;
        }

        SetPartyCoinsCount(-1);

        return true;
    }

    public void SetScoreCoinsUp(int points)
    {
        score += points;

        var levelUp = false;

        while (score >= level * LevelScore)
        {
            level++;

            levelUp = true;
        }

        ShowLabels();

        if (levelUp && AdManager.instance)
        {
            AdManager.instance.AppReview();
        }
    }

    public int GetCurCount()
    {
        return score;
    }

    public bool isBasicLevel()
    {
        return level == 1;
    }

    public ScoreData GetScoreData()
    {
        return new ScoreData { Coins = coins, Points = score, LevelNumber = level, Goal = level * LevelScore };
    }

    // Null starts a fresh game with the default coins.
    public void SetScoreLoadData(ScoreData data)
    {
        if (data == null)
        {
            data = new ScoreData { Coins = GameManager.instance.settings.DefaultCoinsCount, LevelNumber = 1 };
        }

        coins = data.Coins;
        score = data.Points;
        level = data.LevelNumber;

        ShowLabels();
    }

    void ShowLabels()
    {
        var data = GetScoreData();

        CoinsLabel.UI_Data.Text = coins.ToString();
        ScoreLabel.UI_Data.Text = data.Score;
        LevelLabel.UI_Data.Text = data.Level;
    }
}

public class ScoreData
{
    public int Coins;
    public int Points;
    public int LevelNumber;
    public int Goal;

    public string Score
    {
        get { return Points + "/" + Goal; }
    }

    public string Level
    {
        get { return LevelNumber.ToString(); }
    }
}
