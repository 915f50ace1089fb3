/*
 * Runs the coin-pusher session. Awake publishes the static instance, sets gravity and starts in
 * Playing mode; Start finds the other managers, restores saved state or builds a default board,
 * and records the plate's start position. CoinsList is the shared record of live coins, filled
 * through AddCoin and read by CoinManager through GetCoins and GetBonusCount. Each frame Update
 * drives the tap-zone wait, the raised wall's countdown, the oscillating plate, the shop alert,
 * the one-second regeneration timer, the bet shake and the bell. Pausing or disabling saves data,
 * and resuming credits coins for the time spent away.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
    public Wall wall;

    /// <summary>
    /// timeWallView accumulates how long the raised wall stays up, counted from startTimeWallView;
    /// wallBackMove blocks new wall time while the wall is lowering.
    /// </summary>
    private float timeWallView;
    private bool wallView;
    private bool wallBackMove;
    private float startTimeWallView;

    // Plate move vars
    private Vector3 startPlatePosition;

    /// <summary>
    /// The plate travels toward -z while Forward and back toward startPlatePosition while Back;
    /// pausePlate freezes it during a bet shake.
    /// </summary>
    private MoveDirection moveDirection;

    private bool pausePlate;

    enum MoveDirection
    {
        Forward,
        Back
    }

    private CoinManager coinManager;
    private ScoreManager scoreManager;
    private TapManager tapManager;
    private TapZoneViewer tapZoneViewer;

    private float startWaitTime;

    // Read write data
    private ReadWriteDataManager readWriteDataManager;

    // Info view
    private InfoViewManager infoViewManager;

    /// <summary>
    /// Count of normal coins collected, raised by CoinManager and passed with each info message.
    /// </summary>
    public int CollisionCount;

    public Settings settings;

    /// <summary>
    /// Live coins on the board; CoinManager's caps on coins and bonuses are checked against this
    /// list.
    /// </summary>
    public List<CoinBase> CoinsList = new List<CoinBase>();

    /// <summary>
    /// vibroIsEnable marks an active bet shake and vibroCount is the current step within it.
    /// </summary>
    private bool vibroIsEnable;

    private int vibroCount;

    // Vibro targets
    public Transform Bet;

    private Vector3 startBetPosition;

    private Quaternion startRotation;

    private VibroSettings vibroSettings;

    /// <summary>
    /// Number of shake steps passed to Vibrating; 10 selects the giant offset table and 20 the
    /// stronger backward push.
    /// </summary>
    [HideInInspector]
    public int VibroCollisionCount;

    public Bell BellObject;

    public TargetObjects targetObjects;

    [HideInInspector]
    public GameMode gameMode;

    public enum GameMode
    {
        Welcome,
        Playing,
        ViewMenu
    }


    public GameObject ShopAlert;

    public UILabel TimerLabel;
    float deltaCounter = 0;

    /// <summary>
    /// currentTime is when the regeneration timer last ticked; time is the seconds shown on
    /// TimerLabel, counting down from gen_max_time.
    /// </summary>
    float currentTime = 0;
    float time = gen_max_time;


    public Randomizer randomizer;

    public enum GameType
    {
        icetype,
        greektype,
        underwatertype
    }

    public GameType gameType;

    public bool Mute = true;

    /// <summary>
    /// Sign of the plate's step along Vector3.back: 1 moves toward -z, -1 toward +z.
    /// </summary>
    private float offset = 1.0f;

    /// <summary>
    /// Sets the static instance during Awake, before any Start in the loaded scene runs, so other
    /// components can read GameManager.instance from their Start; gravity becomes -30 on y for the
    /// whole scene.
    /// </summary>
    void Awake()
    {
        instance = this;

        Physics.gravity = new Vector3(0, -30.0f, 0);
        currentTime = Time.time;

        gameMode = GameMode.Playing;
    }

    // Use this for initialization
    void Start()
    {
        AdManager.showBanner();

        // InitWall records the wall's resting height before anything can raise it.
        InitWall();
        // Find ReadWriteDataManager
        readWriteDataManager = FindObjectOfType(typeof(ReadWriteDataManager)) as ReadWriteDataManager;

        if (readWriteDataManager == null)
        {
            Debug.LogError("ReadWriteDataManager not found!");
        }

        // info view manager
        infoViewManager = FindObjectOfType(typeof(InfoViewManager)) as InfoViewManager;

        if (infoViewManager == null)
        {
            Debug.LogError("InfoViewManager not found!");
        }

        // Find Tap zone viewer
        tapZoneViewer = FindObjectOfType(typeof(TapZoneViewer)) as TapZoneViewer;

        if (tapZoneViewer == null)
        {
            Debug.LogError("TapZoneViewer not found!");
        }

        // Find tap manager
        tapManager = FindObjectOfType(typeof(TapManager)) as TapManager;

        if (tapManager == null)
        {
            Debug.LogError("TapManager not found!");
        }

        // Find score manager
        scoreManager = FindObjectOfType(typeof(ScoreManager)) as ScoreManager;

        if (scoreManager == null)
        {
            Debug.LogError("ScoreManager not found!");
        }

        // Find CoinManager
        coinManager = FindObjectOfType(typeof(CoinManager)) as CoinManager;

        // Saved board state is tried first, and the default board is built only when
        // LoadFromUserData returns false; this relies on readWriteDataManager having been found
        // above.
        if (coinManager)
        {
            if (readWriteDataManager.LoadFromUserData() == false)
            {
                CreateDefaultCoins();
            }
        }
        else
        {
            Debug.LogError("CoinManager not found!");
        }

        // Starts the tap-zone wait that Update compares with WaitTouchTime.
        startWaitTime = Time.time;

        // Plate Init
        if (targetObjects.Plate)
        {
            startPlatePosition = targetObjects.Plate.position;
        }
        else
        {
            Debug.LogError("Plate is not assigned!");
        }

        // Bells
        if (BellObject == null)
        {
            Debug.LogError("BellObject is not assigned!");
        }
    }

    /// <summary>
    /// Each wall coin adds WallTimeView seconds (5 by default) to the current display, and only the
    /// first raises the wall and starts the clock, so two wall coins keep it up 10 seconds from the
    /// first. Calls while the wall is lowering are ignored.
    /// </summary>
    public void WallAction()
    {
        if (!wallBackMove)
        {
            timeWallView += wall.WallTimeView;

            if (wallView == false)
            {
                wallView = true;

                SetWallPosition(true);

                startTimeWallView = Time.time;
            }
        }
    }

    void DefaultWallMove()
    {
        wallBackMove = false;
    }

    /// <summary>
    /// Raising tweens RootWall up by DeltaMove over MoveTime; lowering tweens it back to
    /// StartYPosition and sets wallBackMove until DefaultWallMove runs 0.1 s after the tween's
    /// duration. isUp makes a repeated request in the same direction do nothing.
    /// </summary>
    void SetWallPosition(bool up)
    {
        if (up)
        {
            if (wall.isUp == false)
            {
                wall.isUp = true;

                var toPos = new Vector3(wall.RootWall.transform.position.x, wall.RootWall.transform.position.y + wall.DeltaMove, wall.RootWall.transform.position.z);

                iTween.MoveTo(wall.RootWall, toPos, wall.MoveTime);
            }
        }
        else
        {
            if (wall.isUp == true)
            {
                wallBackMove = true;

                wall.isUp = false;

                var toPos = new Vector3(wall.RootWall.transform.position.x, wall.StartYPosition, wall.RootWall.transform.position.z);

                iTween.MoveTo(wall.RootWall, toPos, wall.MoveTime);

                Invoke("DefaultWallMove", wall.MoveTime + 0.1f);
            }
        }
    }

    private void InitWall()
    {
        if (wall.RootWall)
        {
            wall.StartYPosition = wall.RootWall.transform.position.y;
        }
        else
        {
            Debug.LogError("The Wall is not assigned!");
        }
    }

    // Plate move
    void PlateMove()
    {
        // Moves the plate each frame by SpeedPlateMove units per second. It turns back once 7.5
        // units toward -z from its start and turns forward on reaching the start again, which also
        // restarts TapManager.EnableBar; at the default speed of 10 each leg lasts about 0.75 s.
        if (pausePlate == false)
        {
            if (targetObjects.Plate)
            {
                if (moveDirection == MoveDirection.Forward)
                {
                    if (offset != 1.0f)
                    {
                        offset = 1;
                    }

                    if (targetObjects.Plate.position.z <= (startPlatePosition.z - 7.5))
                    {
                        moveDirection = MoveDirection.Back;
                    }
                }
                else
                {
                    if (offset != -1.0f)
                    {
                        offset = -1;
                    }

                    if (targetObjects.Plate.position.z >= startPlatePosition.z)
                    {
                        moveDirection = MoveDirection.Forward;

                        StartCoroutine(tapManager.EnableBar());
                    }
                }

                targetObjects.Plate.position += (Vector3.back) * offset * Time.deltaTime * settings.SpeedPlateMove;
            }
        }
    }

    // Create Coin
    private void CreateCoin(Transform targetTransform, int i, int j)
    {
        // Cell (i, j) sits CoinSize.x * j along +x and CoinSize.x * i along -z from the target;
        // with CoinSize 1.75, cell (1, 2) is at +3.5 in x and -1.75 in z.
        var pos = new Vector3(targetTransform.position.x + settings.CoinSize.x * j, targetTransform.position.y, targetTransform.position.z - (settings.CoinSize.x * i));

        var coin = coinManager.CreateCoin((int) CoinBase.CoinType.NormalCoin, 0, 0, pos, new Quaternion(0.7f, 0, 0, -0.7f));

        if (coin != null)
        {
            coin.soundIsPlay = true;

            AddCoin(coin);
        }
    }

    /// <summary>
    /// Default board: a 2 by 3 block at FirstLineCoinPosition and a 4 by 6 block at
    /// SecondLineCoinPosition, 30 normal coins, then a prize and a coin-shower bonus at their
    /// marker transforms.
    /// </summary>
    private void CreateDefaultCoins()
    {
        for (var i = 0; i < 2; i++)
        {
            for (var j = 0; j < 3; j++)
            {
                CreateCoin(targetObjects.FirstLineCoinPosition, i, j);
            }
        }

        for (var i = 0; i < 4; i++)
        {
            for (var j = 0; j < 6; j++)
            {
                CreateCoin(targetObjects.SecondLineCoinPosition, i, j);
            }
        }
        // Create the first Prize
        var prize = coinManager.CreateCoin((int) CoinBase.CoinType.CoinPrize, 2, 2, targetObjects.FirstPrizePosition.position, targetObjects.FirstPrizePosition.rotation);

        // CoinManager hands CoinPrize spawns to PrizeManager and returns null for them, so this
        // branch does not add the prize to CoinsList.
        if (prize != null)
        {
            prize.soundIsPlay = true;

            AddCoin(prize);
        }
        
        // Create the first Bonus

        var bonus = coinManager.CreateCoin((int) CoinBase.CoinType.CoinShower, 0, 0, targetObjects.FirstBonusPosition.position, targetObjects.FirstBonusPosition.rotation);

        if (bonus != null)
        {
            bonus.soundIsPlay = true;

            AddCoin(bonus);
        }
       
        // Set ScoreLoadData

        scoreManager.SetScoreLoadData(null);
    }

    public int GetCoins()
    {
        return CoinsList.Count;
    }

    /// <summary>
    /// Counts coins that are neither normal nor prize coins; CoinManager compares the result with
    /// MaxBonusCount.
    /// </summary>
    public int GetBonusCount()
    {
        var bonusCount = 0;

        if (CoinsList.Count > 0)
        {
            foreach (var coin in CoinsList)
            {
                if (coin.cointType != CoinBase.CoinType.NormalCoin && coin.cointType != CoinBase.CoinType.CoinPrize)
                {
                    bonusCount++;
                }
            }
        }
        
        return bonusCount;
    }

    // Replace random coin with bonus
    public void ReplaceRandomCoinWithBonus(int data)
    {
        // Random.Range with int bounds excludes the maximum, so index runs from 0 to count - 1; an
        // empty list returns before the draw.
        var count = CoinsList.Count;

        if (count == 0)
        {
            return;
        }

        var index = UnityEngine.Random.Range(0, count);

        var coin = CoinsList[index];

        ReplaceCoinWithBonus(coin, data);
    }

    /// <summary>
    /// Replaces only normal coins: the coin leaves CoinsList and is destroyed, and a bonus of the
    /// given type is spawned at the same position and rotation and added through CoinManager. Any
    /// other picked coin is left as it is.
    /// </summary>
    private void ReplaceCoinWithBonus(CoinBase coin, int type)
    {
        var position = coin.transform.position;

        var rotation = coin.transform.rotation;

        if (coin.cointType == CoinBase.CoinType.NormalCoin)
        {
            CoinsList.Remove(coin);

            Destroy(coin.transform.gameObject);

            coinManager.CreateBonusItem(position, rotation, type);
        }
     }

    public void AddCoin(CoinBase coin)
    {
        CoinsList.Add(coin);
    }

    public void RemoveCoin(CoinBase coin)
    {
        CoinsList.Remove(coin);
    }

    /// <summary>
    /// Calls SetTouch only when enabled equals the viewer's current IsTouch.
    /// </summary>
    public void SetTapZoneState(bool enabled)
    {
        if (enabled == tapZoneViewer.IsTouch)
        {
            tapZoneViewer.SetTouch(enabled);
        }
    }

    public void SetZeroWait()
    {
        startWaitTime = Time.time;
    }

    /// <summary>
    /// startWaitTime anchors the tap-zone wait: GetPauseTime is the seconds since it, and
    /// SetPauseTime back-dates it so GetPauseTime returns data; SetPauseTime(4) at time 100 sets it
    /// to 96.
    /// </summary>
    public float GetPauseTime()
    {
        return Time.time - startWaitTime;
    }

    public void SetPauseTime(float data)
    {
        startWaitTime = Time.time - data;
    }

    /// <summary>
    /// The message is forwarded with CollisionCount, and only while InfoViewPanel.g_fShow is set.
    /// </summary>
    public void SetViewText(InfoViewManager.ViewText _viewText)
    {
        if (InfoViewPanel.g_fShow)
        {
            infoViewManager.SetViewerText(_viewText, CollisionCount);
        }
    }
#region VibroShake
    /// <summary>
    /// Starts a shake unless one is already running: saves Bet's pose for restoring, creates
    /// VibroSettings on first use and pauses the plate. Update then calls Vibrating each frame with
    /// VibroCollisionCount.
    /// </summary>
    public void VibrateMainBet()
    {
        if (vibroIsEnable == false)
        {
            // Vibro settings
            if (vibroSettings == null)
            {
                vibroSettings = new VibroSettings();
            }

            startBetPosition = Bet.position;

            startRotation = Bet.rotation;

            pausePlate = true;

            vibroIsEnable = true;
        }

    }

    /// <summary>
    /// Each call advances one step. While vibroCount is below count it adds a table row to Bet's
    /// current position, so offsets accumulate, and the first six steps also tilt Bet. When the
    /// steps run out it restores the saved pose and resumes the plate.
    /// </summary>
    private void Vibrating(int count)
    {
        if (vibroCount < count)
        {
            Vector3 pos = Bet.position;

            // Position
            if (count == 10)
            {
                // A count of 10 reads the giant table, scaled by 1/12 on x and z and 1/8 on y; any
                // other count reads the normal table scaled by 1/15.
                pos.x += vibroSettings.vibroOffsetGiant[vibroCount][0] / 12f;
                pos.y += vibroSettings.vibroOffsetGiant[vibroCount][1] / 8f;
                pos.z += vibroSettings.vibroOffsetGiant[vibroCount][2] / 12f;
            }
            else
            {
                pos.x += vibroSettings.vibroOffset[vibroCount][0] / 15f;
                pos.y += vibroSettings.vibroOffset[vibroCount][1] / 15f;
                pos.z += vibroSettings.vibroOffset[vibroCount][2] / 15f;
            }

            Bet.position = pos;

            // Rotation
            if (vibroCount <= 5)
            {
                // Steps 0 to 5 rotate Bet 0.4 degrees about a left-pointing axis through (0, 0,
                // -15), then by -1 degree about its own x.
                Bet.RotateAround(new Vector3(0, 0, -15f), Vector3.left, 0.4f);

                Bet.Rotate(-1, 0, 0);
            }
            vibroCount++;
        }
        else
        {
            vibroCount = 0;

            vibroIsEnable = false;

            Bet.position = startBetPosition;

            Bet.rotation = startRotation;

            pausePlate = false;
        }

        // Push coins back
        foreach (var coin in CoinsList)
        {
            // Every shake frame, including the restoring one, accelerates each coin toward -z: 8
            // when count is 20 and 3 otherwise.
            if (count == 20)
            {
                coin.transform.gameObject.rigidbody.AddForce(Vector3.back * 8f, ForceMode.Acceleration);
            }
            else
            {
                coin.transform.gameObject.rigidbody.AddForce(Vector3.back * 3f, ForceMode.Acceleration);
            }
        }
    }
#endregion
    public void ShopAlertView()
    {
        if (ShopAlert)
        {
            ShopAlert.SetActive(true);
        }
    }


    /// <summary>
    /// Ticks once more than a second has passed, counting time down from 30. At the tick that
    /// reaches 0 it calls SetCoinsCount and plays the regeneration sound, but only while the
    /// score's coin count is under 40. The next tick takes it to -1, which resets it to 30 before
    /// the label is written, so the label never shows -1.
    /// </summary>
    void Timer()
    {
        if ((Time.time - currentTime) > 1)
        {
            currentTime = Time.time;

            time--;

            if ((time == 0) && (scoreManager.GetCoinsCount() < gen_max_coins))
            {
                scoreManager.SetCoinsCount();

                if (SoundManager.instance)
                {
                    SoundManager.instance.PlayPointSound(SoundManager.SoundType.Sound_Regeneration, transform.position);
                }
            }

            if (time < 0)
            {
                time = gen_max_time;
            }

            TimerLabel.UI_Data.Text = time.ToString();


        }
    }
    // Update is called once per frame
    void Update()
    {
        // Once WaitTouchTime seconds (10 by default) have passed since startWaitTime,
        // SetTapZoneState(true) is called each frame while IsTouch stays true.
        if (tapZoneViewer != null && tapZoneViewer.IsTouch)
        {
            var wait = Time.time - startWaitTime;

            if (wait >= settings.WaitTouchTime)
            {
                SetTapZoneState(true);
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Saving through OnApplicationPause(true) before quitting keeps the board state when
            // leaving with Escape.
            OnApplicationPause(true);
            Application.Quit();
        }

        // wallView
        if (wallView)
        {
            // Lowers the wall once the time since it rose reaches the accumulated timeWallView,
            // then clears the total for the next raise.
            var pauseWallTime = Time.time - startTimeWallView;

            if (pauseWallTime >= timeWallView)
            {
                timeWallView = 0;

                wallView = false;

                SetWallPosition(false);
            }
        }

        // plateMove
        PlateMove();

        // While the alert is visible, holding the primary button over its panel hides it.
        if (ShopAlert && ShopAlert.activeSelf && Input.GetMouseButton(0))
        {
            var panel = ShopAlert.GetComponent<UIPanel>();

            if (panel != null && panel.ClickIsContains(Input.mousePosition))
            {
                ShopAlert.SetActive(false);
            }
        }

        Timer();

        //vibroShake
        if (vibroIsEnable)
        {
            Vibrating(VibroCollisionCount);
        }
        
        // Bells
        if (BellObject != null)
        {
            BellObject.CheckBell();
        }
    }

    /// <summary>
    /// once_pause makes a resume credit coins only after a recorded pause; paused_time is the real
    /// time at which that pause began.
    /// </summary>
    bool once_pause = false;
    float paused_time = 0.0f;

    /// <summary>
    /// gen_max_time is the online regeneration tick in seconds, gen_max_time_offline the seconds
    /// per coin credited while away, and gen_max_coins the cap for both.
    /// </summary>
    const float gen_max_time = 30.0f;

    const float gen_max_time_offline = 300.0f;

    const int gen_max_coins = 40;

    /// <summary>
    /// On resume, one coin per 300 seconds away is credited, up to the 40-coin cap: 1000 s away
    /// with 35 coins gives 3, while 7200 s gives 24, cut to 5.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            if (readWriteDataManager != null)
            {
                readWriteDataManager.SaveToUserData();
            }

            once_pause = true;

            paused_time = Time.realtimeSinceStartup;

            Debug.Log("Enter to background");
        }
        else
        {
            Debug.Log("Enter to forground");

            if (once_pause)
            {
                once_pause = false;

                var time_diff = Time.realtimeSinceStartup - paused_time;

                var coinsCount = ScoreManager.instance.GetCoinsCount();

                Debug.Log("== resume : Avaiable=" + coinsCount + "   MaxGen=" + gen_max_coins);

                if (coinsCount < gen_max_coins)
                {
                    var addCnt = (int) (time_diff / gen_max_time_offline);

                    if ((coinsCount + addCnt) > gen_max_coins)
                    {
                        addCnt = gen_max_coins - coinsCount;
                    }

                    Debug.Log("== Cnt =" + addCnt);

                    ScoreManager.instance.SetPartyCoinsCount(addCnt);
                }
            }
        }
    }

    /// <summary>
    /// Saves again when this component is disabled, such as when its scene unloads.
    /// </summary>
    void OnDisable()
    {
        if (readWriteDataManager != null)
        {
            readWriteDataManager.SaveToUserData();
        }
    }

    public static GameManager instance;
}

/// <summary>
/// Inspector-tunable values: StartCoinCount matches CoinManager's ten layout slots, MaxCoinCount
/// and MaxBonusCount cap random bonuses, CoinSize.x spaces the default grid, and CoinsShowerCount
/// sets the coins per shower.
/// </summary>
[Serializable]
public class Settings
{
    public int StartCoinCount = 10;
    public int MaxBonusCount = 5;
    public int MaxCoinCount = 55;
    public Vector2 CoinSize = new Vector2(1.75f, 1.75f);
    public float WaitTouchTime = 10f;
    public float SpeedPlateMove = 10f;
    public int MaxPrizeCount = 6;
    public int DefaultCoinsCount = 100;
    public int CoinsShowerCount = 6;
    public float GenerateTimeInteral = 100f;
    public int VibroCount = 20;
}

/// <summary>
/// Inspector data for the movable wall; InitWall overwrites StartYPosition with RootWall's height
/// at start, and isUp tracks whether it is raised.
/// </summary>
[Serializable]
public class Wall
{
    public float StartYPosition = 0;
    
    public GameObject RootWall;

    public float DeltaMove = 3.5f;

    public float MoveTime = 1f;

    public float WallTimeView = 5f;

    [HideInInspector]
    public bool isUp;
}
