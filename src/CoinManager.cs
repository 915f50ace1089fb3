/*
 * Spawns and scores the coin-pusher's coins. CreateCoin maps a coin-type integer to one of the
 * assigned prefabs, instantiates it under this object and stamps its type fields, while prize
 * coins are handed to PrizeManager instead. GameManager calls CreateCoin to build its board, and
 * GenerateRandomBonus rolls a random bonus type and asks GameManager to swap a random normal coin
 * for it. OnCoinCollected credits ScoreManager by coin type, spawns follow-up coins for gift,
 * shower and giant bonuses, and posts a message through GameManager.SetViewText. Awake finds the
 * managers and Start precomputes spawn positions, so both must have run before coins are
 * collected.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CoinManager : MonoBehaviour
{
    /// <summary>
    /// Up to ten start-coin positions around CoinZeroPosition's local position, filled once in
    /// Start.
    /// </summary>
    private List<Vector3> StartCoinPositions = new List<Vector3>();
    /// <summary>
    /// Up to ten local positions around ExtraCoinPosition; a collected gift coin reads the first
    /// four of them.
    /// </summary>
    private List<Vector3> ExtraCoinPositionsList = new List<Vector3>();

    /// <summary>
    /// Prefabs chosen by CreateCoin per CoinBase.CoinType; a prefab left unassigned makes
    /// CreateCoin return null for that type.
    /// </summary>
    public GameObject Bonus1;
    public GameObject Coingiant;
    public GameObject Coingift;
    public GameObject Coinshower;
    public GameObject Coinwalls;
    public GameObject Coinxp15;
    public GameObject Coinxp30;
    public GameObject Coinxp50;
    public GameObject Giantcoin;
    public GameObject Giantcoin_pos;

    public GameObject CoinWall_left;
    public GameObject CoinWall_right;

    public GameObject Coinnormal;
    public Transform CoinZeroPosition;
    public Transform ExtraCoinPosition;

    private GameManager gameManager;
    private ScoreManager scoreManager;
    private PrizeManager prizeManager;
    /// <summary>
    /// Set while a DefaultShow call is pending, so ShowNormalCoin schedules at most one at a time.
    /// </summary>
    private bool show;

    /// <summary>
    /// Looks up the three managers by type in the scene; a missing one is only logged, not looked
    /// up again.
    /// </summary>
    private void Awake()
    {
        // Find game manager
        gameManager = FindObjectOfType(typeof(GameManager)) as GameManager;

        if (gameManager == null)
        {
            Debug.LogError("GameManager not found!");
        }

        // Find score manager
        scoreManager = FindObjectOfType(typeof(ScoreManager)) as ScoreManager;

        if (scoreManager == null)
        {
            Debug.LogError("ScoreManager not found!");
        }

        // Find prize manager
        prizeManager = FindObjectOfType(typeof(PrizeManager)) as PrizeManager;

        if (prizeManager == null)
        {
            Debug.LogError("PrizeManager not found!");
        }
    }

    private void Start()
    {
        // Init all start positions
        InitStartCoinsPosition();
    }

    /// <summary>
    /// Builds both lists from their anchors' local positions, one entry per index below
    /// StartCoinCount. Only indices 0 to 9 have a case, so a count above ten still yields ten
    /// entries and a smaller count yields fewer. Each layout has two layers, at y and y + 1, with z
    /// at 0 or -2 from the anchor.
    /// </summary>
    private void InitStartCoinsPosition()
    {
        // Init start coin position
        for (var i = 0; i < gameManager.settings.StartCoinCount; i++)
        {
            // With CoinZeroPosition at (0, 0, 0), index 3 gives (6, 0, -2) and index 7 gives (4,
            // 1, -2); the start layout uses x offsets 0, 2, 4 and 6.
            switch (i)
            {
                case 0:
                    if (CoinZeroPosition)
                    {
                        StartCoinPositions.Add(CoinZeroPosition.localPosition);
                    }
                    else
                    {
                        Debug.LogError("CoinZeroPosition is not assigned!");
                    }
                    break;
                case 1:
                    StartCoinPositions.Add(new Vector3 (CoinZeroPosition.localPosition.x + 6.0f, CoinZeroPosition.localPosition.y, CoinZeroPosition.localPosition.z));
                    break;
                case 2:
                    StartCoinPositions.Add(new Vector3(CoinZeroPosition.localPosition.x, CoinZeroPosition.localPosition.y, CoinZeroPosition.localPosition.z - 2.0f));
                    break;
                case 3:
                    StartCoinPositions.Add(new Vector3(CoinZeroPosition.localPosition.x + 6.0f, CoinZeroPosition.localPosition.y, CoinZeroPosition.localPosition.z - 2.0f));
                    break;
                case 4:
                    StartCoinPositions.Add(new Vector3(CoinZeroPosition.localPosition.x + 2.0f, CoinZeroPosition.localPosition.y + 1.0f, CoinZeroPosition.localPosition.z));
                    break;
                case 5:
                    StartCoinPositions.Add(new Vector3(CoinZeroPosition.localPosition.x + 4.0f, CoinZeroPosition.localPosition.y + 1.0f, CoinZeroPosition.localPosition.z));
                    break;
                case 6:
                    StartCoinPositions.Add(new Vector3(CoinZeroPosition.localPosition.x + 2.0f, CoinZeroPosition.localPosition.y + 1.0f, CoinZeroPosition.localPosition.z - 2.0f));
                    break;
                case 7:
                    StartCoinPositions.Add(new Vector3(CoinZeroPosition.localPosition.x + 4.0f, CoinZeroPosition.localPosition.y + 1.0f, CoinZeroPosition.localPosition.z - 2.0f));
                    break;
                case 8:
                    StartCoinPositions.Add(new Vector3(CoinZeroPosition.localPosition.x + 6.0f, CoinZeroPosition.localPosition.y + 1.0f, CoinZeroPosition.localPosition.z));
                    break;
                case 9:
                    StartCoinPositions.Add(new Vector3(CoinZeroPosition.localPosition.x, CoinZeroPosition.localPosition.y + 1.0f, CoinZeroPosition.localPosition.z - 2.0f));
                    break;
            }
        }

        // Init start extra coin position
        for (var i = 0; i < gameManager.settings.StartCoinCount; i++)
        {
            // The extra layout is tighter in x (offsets 0, 1.5, 2 and 4); indices 0 to 3 all sit
            // at the anchor's height, and those four are the slots a gift uses.
            switch (i)
            {
                case 0:
                    if (ExtraCoinPosition)
                    {
                        ExtraCoinPositionsList.Add(ExtraCoinPosition.localPosition);
                    }
                    else
                    {
                        Debug.LogError("ExtraCoinPosition is not assigned!");
                    }
                    break;
                case 1:
                    ExtraCoinPositionsList.Add(new Vector3(ExtraCoinPosition.localPosition.x + 4.0f, ExtraCoinPosition.localPosition.y, ExtraCoinPosition.localPosition.z));
                    break;
                case 2:
                    ExtraCoinPositionsList.Add(new Vector3(ExtraCoinPosition.localPosition.x, ExtraCoinPosition.localPosition.y, ExtraCoinPosition.localPosition.z - 2.0f));
                    break;
                case 3:
                    ExtraCoinPositionsList.Add(new Vector3(ExtraCoinPosition.localPosition.x + 2.0f, ExtraCoinPosition.localPosition.y, ExtraCoinPosition.localPosition.z - 2.0f));
                    break;
                case 4:
                    ExtraCoinPositionsList.Add(new Vector3(ExtraCoinPosition.localPosition.x + 1.5f, ExtraCoinPosition.localPosition.y + 1.0f, ExtraCoinPosition.localPosition.z));
                    break;
                case 5:
                    ExtraCoinPositionsList.Add(new Vector3(ExtraCoinPosition.localPosition.x + 2.0f, ExtraCoinPosition.localPosition.y + 1.0f, ExtraCoinPosition.localPosition.z));
                    break;
                case 6:
                    ExtraCoinPositionsList.Add(new Vector3(ExtraCoinPosition.localPosition.x + 1.5f, ExtraCoinPosition.localPosition.y + 1.0f, ExtraCoinPosition.localPosition.z - 2.0f));
                    break;
                case 7:
                    ExtraCoinPositionsList.Add(new Vector3(ExtraCoinPosition.localPosition.x + 2.0f, ExtraCoinPosition.localPosition.y + 1.0f, ExtraCoinPosition.localPosition.z - 2.0f));
                    break;
                case 8:
                    ExtraCoinPositionsList.Add(new Vector3(ExtraCoinPosition.localPosition.x + 4.0f, ExtraCoinPosition.localPosition.y + 1.0f, ExtraCoinPosition.localPosition.z));
                    break;
                case 9:
                    ExtraCoinPositionsList.Add(new Vector3(ExtraCoinPosition.localPosition.x, ExtraCoinPosition.localPosition.y + 1.0f, ExtraCoinPosition.localPosition.z - 2.0f));
                    break;
            }
        }
    }

    // Generate random bonus item 
    public bool GenerateRandomBonus()
    {
        // On a basic level the bonus roll is replaced by an immediate random prize plus one
        // credited coin, and false is returned as if no bonus were placed.
        if (scoreManager.isBasicLevel() == true)
        {
            prizeManager.GenerateRandomPrize();

            scoreManager.SetScoreCoinsUp(1);

            scoreManager.SetCoinsCount();

            ShowBonusGiant();

            return false;
        }

        // Draws a float from 0 to 10.9; values below 3 (about 27.5% of that range) end the roll
        // with no bonus.
        var chance = UnityEngine.Random.Range(0f, 10.9f);

        // 30% chance

        if (chance < 3)
        {
            return false;
        }

        // Truncating chance - 3 gives 0 to 7; for example chance 6.4 gives 3.
        var bonusTypeIndex = (int) (chance - 3);

        var countCoins = gameManager.GetCoins();

        // No bonus once the tracked coin count reaches MaxCoinCount (55 by default), or once
        // GetBonusCount reaches MaxBonusCount (5 by default).
        if (countCoins >= gameManager.settings.MaxCoinCount)
        {
            return false;
        }

        var bonusCount = gameManager.GetBonusCount();

        if (bonusCount >= gameManager.settings.MaxBonusCount)
        {
            return false;
        }

        // Validate bonus
        var bonusType = bonusTypeIndex++;

        // The post-increment leaves bonusType at the truncated value while bonusTypeIndex becomes
        // one higher, so the checks on 3 and 4 apply when type 4 or 5 is about to be placed.
        // Either needs room for ten more coins: with 45 coins and a max of 55, 45 + 10 >= 55
        // rejects it. With chance 6.4, bonusType is 3 and type 4 is passed on.
        if (bonusType == 3)
        {
            if (countCoins + 10 >= gameManager.settings.MaxCoinCount)
            {
                return false;
            }
        }
        else if (bonusType == 4)
        {
            if (countCoins + 10 >= gameManager.settings.MaxCoinCount)
            {
                return false;
            }
        }

        // Set the bonus Random

        gameManager.ReplaceRandomCoinWithBonus(bonusTypeIndex);

        // True only means a replacement was requested; GameManager skips it when the randomly
        // picked coin is not a normal coin.
        return true;
    }

    /// <summary>
    /// Spawns a bonus of the given type with zero prize data and registers it in
    /// GameManager.CoinsList, which is how ReplaceCoinWithBonus puts its new item on the board.
    /// </summary>
    public void CreateBonusItem(Vector3 pos, Quaternion rot, int type)
    {
        gameManager.AddCoin(CreateCoin(type, 0, 0, pos, rot));
    }
    
    /// <summary>
    /// Returns the CoinBase of a fresh instance, or null when the type has no case, its prefab is
    /// unassigned, or the type is CoinPrize. Dispatch is on the integer value of CoinBase.CoinType,
    /// so callers may pass offsets such as CoinWall + i.
    /// </summary>
    public CoinBase CreateCoin(int coinType, int prizeType, int prizeSubType, Vector3 pos, Quaternion rot)
    {
        CoinBase newCoin = null;

        GameObject coinObject = null;

        switch (coinType)
        {
            case (int) CoinBase.CoinType.NormalCoin:
                coinObject = Coinnormal;
                break;
            case (int) CoinBase.CoinType.BonusCoin1:
                coinObject = Bonus1;
                break;
            case (int) CoinBase.CoinType.CoinWall:
                coinObject = Coinwalls;
                break;
            case (int) CoinBase.CoinType.CoinShower:
                coinObject = Coinshower;
                break;
            case (int) CoinBase.CoinType.CoinGift:
                coinObject = Coingift;
                break;
            case (int) CoinBase.CoinType.BonusCoinGiant:
                coinObject = Coingiant;
                break;
            case (int) CoinBase.CoinType.XP15:
                coinObject = Coinxp15;
                break;
            case (int) CoinBase.CoinType.XP30:
                coinObject = Coinxp30;
                break;
            case (int) CoinBase.CoinType.XP50:
                coinObject = Coinxp50;
                break;
            case (int) CoinBase.CoinType.GiantCoin:
                coinObject = Giantcoin;
                break;
            // Prize coins are spawned by PrizeManager with prize type and subtype shifted up by
            // one, so (2, 2) becomes (3, 3); coinObject stays null and this path returns null.
            case (int) CoinBase.CoinType.CoinPrize:

                var type = prizeType + 1;
                var subType = prizeSubType + 1; 

                prizeManager.GenerateTypePrize(type, subType, pos, rot);

                break;
        }
        if (coinObject)
        {
            GameObject newCoinObj = (GameObject)Instantiate(coinObject, pos, rot);

            // Coins spawned here are parented under this object; the type fields are then written
            // from the arguments, and OnCoinCollected later branches on cointType.
            newCoinObj.transform.parent = transform;

            newCoin = newCoinObj.GetComponent<CoinBase>();

            newCoin.cointType = (CoinBase.CoinType) coinType;
            newCoin.prizeType = (CoinBase.PrizeType)prizeType;
            newCoin.prizeSubType = (CoinBase.PrizeSubType)prizeSubType;
        }

        return newCoin;
      
    }

    /// <summary>
    /// Normal coins raise GameManager.CollisionCount, which SetViewText passes to the info view,
    /// and credit one coin before returning; every other type falls through to the switch.
    /// </summary>
    public void OnCoinCollected(CoinBase coin)
    {
        if (coin.cointType == CoinBase.CoinType.NormalCoin)
        {
            gameManager.CollisionCount++;
            
            scoreManager.SetScoreCoinsUp(1);

            ShowNormalCoin();

            scoreManager.SetCoinsCount();

            return;
        }

        // Drop depth for shower and giant spawns: 13 by default and for the ice and underwater
        // themes, 8 for the Greek theme.
        var spawnPosZ = 13f;

        if (gameManager.gameType == GameManager.GameType.icetype)
        {
            spawnPosZ = 13f;
        }
        else if (gameManager.gameType == GameManager.GameType.greektype)
        {
            spawnPosZ = 8f;
        }
        else if (gameManager.gameType == GameManager.GameType.underwatertype)
        {
            spawnPosZ = 13f;
        }
           
        switch (coin.cointType)
        {
            case CoinBase.CoinType.BonusCoin1:
                Debug.Log("OnCoinCollected: BonusCoin1");

                scoreManager.SetScoreCoinsUp(2);

                scoreManager.SetCoinsCount();

                ShowBonusCoin();

                break;
            case CoinBase.CoinType.CoinWall:
                Debug.Log("OnCoinCollected: CoinWall");

                gameManager.WallAction();

                scoreManager.SetScoreCoinsUp(1);

                scoreManager.SetCoinsCount();

                ShowBonusWall();

                break;
            case CoinBase.CoinType.CoinGift:
                Debug.Log("OnCoinCollected: CoinGift");

                // Spawns four coins whose types are the four consecutive CoinType values starting
                // at CoinWall, at the first four extra positions with ExtraCoinPosition's
                // rotation, crediting one coin per spawn. This needs at least four entries in
                // ExtraCoinPositionsList, so StartCoinCount of four or more.
                for (int i = 0; i < 4; i++)
                {
                    var newCoin = CreateCoin((int) CoinBase.CoinType.CoinWall + i, 0, 0, ExtraCoinPositionsList[i], ExtraCoinPosition.rotation);

                    gameManager.AddCoin(newCoin);

                    scoreManager.SetScoreCoinsUp(1);

                    scoreManager.SetCoinsCount();

                    ShowBonusGift();
                }
                break;
            case CoinBase.CoinType.CoinShower:
                Debug.Log("OnCoinCollected: CoinShower");

                var coinsCount = gameManager.settings.CoinsShowerCount;

                // CoinsShowerCount coins (six by default) in rows 1.75 apart in x; indices from 3 on
                // sit at spawnPosZ and 0 to 2 one coin further back at spawnPosZ + 1.75, dropped from height 10.
                for (int i = 0; i < coinsCount; i++)
                {
                    CoinBase newCoin = null;
                    
                    // With spawnPosZ 8, i = 4 lands at x = -1.73886 + 1.75 = 0.01114, z = 8, and i
                    // = 1 lands at the same x with z = 9.75.
                    if (i >= 3)
                    {
                        newCoin = CreateCoin((int) CoinBase.CoinType.NormalCoin, 0, 0,
                        new Vector3(-1.73886f + (i - 3) * 1.75f, 10f, spawnPosZ), new Quaternion(0.7f, 0f, 0f, -0.7f));
                    }
                    else
                    {
                        newCoin = CreateCoin((int) CoinBase.CoinType.NormalCoin, 0, 0,
                        new Vector3(-1.73886f + i * 1.75f, 10f, spawnPosZ + 1.75f), new Quaternion(0.7f, 0f, 0f, -0.7f));
                    }

                    gameManager.AddCoin(newCoin);

                    // Each shower coin credits one coin, so the default shower of six credits six.
                    scoreManager.SetScoreCoinsUp(1);

                    scoreManager.SetCoinsCount();

                    ShowCoinShower();
                }
                break;
            case CoinBase.CoinType.BonusCoinGiant:
                Debug.Log("OnCoinCollected: BonusCoinGiant");

                // Drops a GiantCoin with prize type 1 at x = 0; collecting that coin later takes
                // the GiantCoin case below.
                CoinBase newCoinGold = CreateCoin((int) CoinBase.CoinType.GiantCoin, 
                    1, 
                    0, new Vector3(0, 10, spawnPosZ), Quaternion.identity );

                gameManager.AddCoin(newCoinGold);

                scoreManager.SetScoreCoinsUp(1);

                scoreManager.SetCoinsCount();

                ShowBonusGiant();

                break;
            case CoinBase.CoinType.GiantCoin:

                Debug.Log("OnCoinCollected: GiantCoin");

                // A giant coin yields a random prize from PrizeManager plus one credited coin.
                prizeManager.GenerateRandomPrize();

                scoreManager.SetScoreCoinsUp(1);

                scoreManager.SetCoinsCount();

                ShowBonusGiant();

                break;
            case CoinBase.CoinType.XP15:
            case CoinBase.CoinType.XP30:
            case CoinBase.CoinType.XP50:
                Debug.Log("OnCoinCollected xp15");

                // Credits 15, 30 or 50 depending on which XP coin was collected.
                scoreManager.SetScoreCoinsUp(coin.cointType == CoinBase.CoinType.XP15 ? 15 : coin.cointType == CoinBase.CoinType.XP30 ? 30 : 50);

                scoreManager.SetCoinsCount();

                ShowBonusXP();

                break;

            case CoinBase.CoinType.CoinPrize:

                // Prize coins are passed to PrizeManager instead of being credited here.
                prizeManager.AddPrizeToList(coin);

                break;

            default:

                Debug.Log("OnCoinCollected: default " + (int) coin.cointType);

                break;
        }
    }

    /// <summary>
    /// Updates the coin message on every collection but schedules only one DefaultShow two seconds
    /// out; the flag gates only that scheduling.
    /// </summary>
    void ShowNormalCoin()
    {
        gameManager.SetViewText(InfoViewManager.ViewText.Coin);

        if (show == false)
        {
            show = true;
            Invoke("DefaultShow", 2.0f);
        }
    }

    /// <summary>
    /// These wrappers only choose the message; GameManager.SetViewText shows it only while
    /// InfoViewPanel.g_fShow is set.
    /// </summary>
    void ShowBonusCoin()
    {
        gameManager.SetViewText(InfoViewManager.ViewText.BonusCoin);
    }

    void ShowBonusXP()
    {
        gameManager.SetViewText(InfoViewManager.ViewText.BonusXP);
    }

    void ShowBonusWall()
    {
        gameManager.SetViewText(InfoViewManager.ViewText.CoinsWall);
    }

    void ShowBonusGift()
    {
        gameManager.SetViewText(InfoViewManager.ViewText.Gift);
    }

    void ShowBonusGiant()
    {
        gameManager.SetViewText(InfoViewManager.ViewText.GiantCoins);
    }

    void ShowCoinShower()
    {
        gameManager.SetViewText(InfoViewManager.ViewText.CoinsShower);
    }

    /// <summary>
    /// Clearing the flag lets the next normal coin schedule another reset.
    /// </summary>
    void DefaultShow()
    {
        show = false;
    }
}
