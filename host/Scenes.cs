/*
 * Builds each scene's objects in code. Register maps scene names to builder methods. MainGame
 * creates the screen's UI, the menus, the board's marker points and the managers, then fills the
 * managers' fields with them. Helpers make a named GameObject with one component, give a UI
 * element its rectangle, wire an open/close button, place a bare marker, and make coin prefabs and
 * blank sound clips. Register must run before the first LoadLevel, as Host.Start does.
 */
using UnityEngine;

/// <summary>
/// Builds the objects that the game's scenes hold, as the editor would have laid them out: the first
/// scene (splash), LoadGame and MainGame. Art and sound are blank placeholders.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.Scenes["Splash"] = Splash;
        Engine.Scenes["LoadGame"] = () => Add<AsyncLoader>("AsyncLoader");
        Engine.Scenes["MainGame"] = MainGame;
    }

    static void Splash()
    {
        Add<SplahScene>("Splash");
        Add<AdManager>("AdManager");
    }

    static void MainGame()
    {
        // Screen: the UI camera, labels and panels, in pixels from the top left of a 720 wide screen.
        Add<UIManager>("UICamera").gameObject.AddComponent<Camera>();
        Add<ChangeDimention>("Background");
        Add<ChangeDimention1>("Frame");
        Add<InitSocial>("Social");
        Add<TapjoySample>("Tapjoy");
        // The coins label is shared: ScoreManager writes the count to it and CoinsShake targets
        // the same object.
        var coinsLabel = UI<UILabel>("CoinsLabel", 20, 20, 200, 50);
        var score = Add<ScoreManager>("ScoreManager");
        score.CoinsLabel = coinsLabel;
        score.ScoreLabel = UI<UILabel>("ScoreLabel", 250, 20, 200, 50);
        score.LevelLabel = UI<UILabel>("LevelLabel", 480, 20, 100, 50);
        Add<ShakeReposition>("CoinsShake").Target = coinsLabel.gameObject;
        var infoPanel = UI<UIPanel>("InfoPanel", 0, 80, 720, 60);
        infoPanel.gameObject.AddComponent<InfoViewPanel>();
        // InfoLabel is a child of InfoPanel, so it is hidden whenever a menu button closes that
        // panel.
        Add<InfoViewManager>("InfoViewManager").InfoLabel = UI<UILabel>("InfoLabel", 20, 80, 680, 60, infoPanel);
        var tapZone = UI<UIPanel>("TapZone", 0, 140, 720, 260);
        // Alerts and menu panels start inactive (last argument false) and are shown by their
        // buttons or by the managers they are handed to.
        var shopAlert = UI<UIPanel>("ShopAlert", 160, 500, 400, 300, null, false);
        var coinAlert = UI<UIPanel>("CoinAlert", 160, 500, 400, 300, null, false);
        coinAlert.gameObject.AddComponent<CoinAlertPanel>();
        // A close button sits inside the panel it closes and has nothing to open.
        Menu("CloseCoinAlert", coinAlert, new UIPanel[0], new[] { coinAlert });
        var freeCoinAlert = UI<UIPanel>("FreeCoinAlert", 160, 500, 400, 300, null, false);
        Menu("CloseFreeCoinAlert", freeCoinAlert, new UIPanel[0], new[] { freeCoinAlert });
        Add<RightMenuButton>("FreeGamesButton").state = RightMenuButton.RB_State.FreeGames;
        Add<RightMenuButton>("MoreCoinsButton").state = RightMenuButton.RB_State.MoreCoins;

        // The menu: opening it hides the info texts.
        var menu = UI<UIPanel>("MenuPanel", 60, 400, 600, 700, null, false);
        menu.gameObject.AddComponent<SetGameMode>().setMode = SetGameMode.SetMode.ViewMenu;
        // MenuButton has no parent, so it stays pressable while the menu is open. CloseMenuButton
        // lives in the menu and can only be pressed while the menu is shown.
        Menu("MenuButton", null, new[] { menu }, new[] { infoPanel });
        Menu("CloseMenuButton", menu, new[] { infoPanel }, new[] { menu });
        Add<MenuPanelButton>("FacebookButton", menu).buttonState = MenuPanelButton.ButtonState.Facebook;
        Add<MenuPanelButton>("LeaderboardButton", menu).buttonState = MenuPanelButton.ButtonState.GameCenter;
        Add<MenuPanelButton>("MoreGamesButton", menu).buttonState = MenuPanelButton.ButtonState.MoreGames;
        Add<loadGameButton>("SelectGameButton", menu);
        Add<UnlockScene>("UnlockButton", menu).coinAlert = coinAlert.gameObject;
        var sellPrize = Add<SellPrize>("SellButton", menu);

        // The shop: closing it offers free coins, but not the first time nor after a purchase.
        var shop = UI<UIPanel>("ShopPanel", 60, 400, 600, 700, null, false);
        shop.gameObject.AddComponent<SetGameMode>().setMode = SetGameMode.SetMode.ViewMenu;
        shop.gameObject.AddComponent<ViewAdInClose>().freeCoinAlert = freeCoinAlert.gameObject;
        Menu("ShopButton", null, new[] { shop }, new UIPanel[0]);
        Menu("CloseShopButton", shop, new UIPanel[0], new[] { shop });
        Add<Pursh>("Buy100", shop).purchCoin = PurchCoin.One;
        Add<Pursh>("Buy350", shop).purchCoin = PurchCoin.Two;
        Add<Pursh>("Buy750", shop).purchCoin = PurchCoin.Three;
        Add<Pursh>("Buy1200", shop).purchCoin = PurchCoin.Four;

        var wheelView = UI<UIPanel>("WheelPanel", 60, 400, 600, 700, null, false);
        wheelView.gameObject.AddComponent<SpinWheelView>();
        // The wheel manager is a child of its own panel and is handed that panel's object as its
        // view.
        Add<SpinWeelManager>("Wheel", wheelView).WheelView = wheelView.gameObject;
        Menu("SpinButton", null, new[] { wheelView }, new UIPanel[0]);
        Add<WeelButton>("SpinStartButton", wheelView).init = WeelButton.Init.Start;
        Add<WeelButton>("SpinStopButton", wheelView).init = WeelButton.Init.Stop;

        var prizeView = UI<UIPanel>("PrizeView", 160, 450, 400, 400, null, false);
        var collectView = prizeView.gameObject.AddComponent<PrizeCollectView>();
        collectView.TargerTexture = UI<UIDrawTexture>("PrizeImage", 210, 500, 300, 300, prizeView);
        collectView.PrizeTexture = new ViewPrizeTexture();
        // Fills every public field of ViewPrizeTexture with a blank 1x1 texture named prize1,
        // prize2 and so on, in the order GetFields returns them, so look can show which prize
        // image is up.
        var textures = typeof(ViewPrizeTexture).GetFields();
        for (var i = 0; i < textures.Length; i++) textures[i].SetValue(collectView.PrizeTexture, new Texture2D(1, 1) { name = "prize" + (i + 1) });
        var prizeText = Add<InitPrizeText>("PrizeText");
        prizeText.gameObject.AddComponent<GUIText>();

        // The board.
        var bet = At("Bet", 0, 0, 5);
        var plate = At("Plate", 0, 1, 14);
        var wallRoot = At("Wall", 0, -3, 2).gameObject;
        // This collider is the one Host's fall command looks up by the name Tray and passes to a
        // coin's OnTriggerEnter.
        At("Tray", 0, -2, -2).gameObject.AddComponent<Collider>();
        var bell = Add<Bell>("Bell");
        bell.transform.position = new Vector3(0, 6, 16);

        // Randomizer reads settings in its Start, so settings is set here before the first frame
        // runs.
        var game = Add<GameManager>("GameManager");
        game.settings = new Settings();
        game.wall = new Wall { RootWall = wallRoot };
        game.Bet = bet;
        game.BellObject = bell;
        game.ShopAlert = shopAlert.gameObject;
        game.TimerLabel = UI<UILabel>("TimerLabel", 600, 20, 100, 50);
        game.randomizer = game.gameObject.AddComponent<Randomizer>();
        // The line and prize positions are bare marker transforms; Plate is the same transform
        // whose z look reports.
        game.targetObjects = new TargetObjects
        {
            Plate = plate,
            FirstLineCoinPosition = At("FirstLine", -1.75f, 1, 11),
            SecondLineCoinPosition = At("SecondLine", -4.4f, 1, 8),
            FirstPrizePosition = At("FirstPrize", 2, 1.5f, 4),
            FirstBonusPosition = At("FirstBonus", -2, 1.5f, 4)
        };

        // Each prefab comes from Prefab, so every coin copied from them carries a CoinBase.
        var coins = Add<CoinManager>("CoinManager");
        coins.Coinnormal = Prefab("Coinnormal");
        coins.Bonus1 = Prefab("Bonus1");
        coins.Coinwalls = Prefab("Coinwalls");
        coins.Coinshower = Prefab("Coinshower");
        coins.Coingift = Prefab("Coingift");
        coins.Coingiant = Prefab("Coingiant");
        coins.Coinxp15 = Prefab("Coinxp15");
        coins.Coinxp30 = Prefab("Coinxp30");
        coins.Coinxp50 = Prefab("Coinxp50");
        coins.Giantcoin = Prefab("Giantcoin");
        coins.CoinZeroPosition = At("CoinZero", -3, 10, 13);
        coins.ExtraCoinPosition = At("ExtraCoin", -2, 10, 13);

        var prizes = Add<PrizeManager>("PrizeManager");
        // Makes one prefab per prize type: Collection's first dimension is 10, so Prize1 to
        // Prize10 are made, matching the type - 1 index GenerateTypePrize uses.
        prizes.Prizes = new GameObject[prizes.Collection.GetLength(0)];
        for (var i = 0; i < prizes.Prizes.Length; i++) prizes.Prizes[i] = Prefab("Prize" + (i + 1));
        prizes.PrizeDropPosition = At("PrizeDrop", 0, 10, 13);
        prizes.prizeCollectView = collectView;
        prizes.prizeText = prizeText;
        prizes.sellPrize = sellPrize;

        Add<ReadWriteDataManager>("ReadWriteDataManager");
        var tap = Add<TapManager>("TapManager");
        tap.TapZone = tapZone;
        tap.DropPosition = At("DropLine", 0, 10, 13);
        Add<TapZoneViewer>("TapZoneViewer").Hint = UI<UIPanel>("TapZoneHint", 0, 140, 720, 260, null, false).gameObject;
        var sound = Add<SoundManager>("SoundManager");
        // The clip order follows SoundType (Regeneration, Coin, Prize, Bell), because SoundManager
        // indexes Clips by the enum's value.
        sound.Clips = new[] { Clip("regeneration", 1), Clip("coin", 0.5f), Clip("prize", 3), Clip("bell", 1) };
    }

    static T Add<T>(string name, Component parent = null, bool active = true) where T : Component, new()
    {
        var go = new GameObject(name);
        // A parented object is inactive in the hierarchy while its parent is, and that is what
        // hides buttons inside closed panels.
        if (parent) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go.AddComponent<T>();
    }

    static T UI<T>(string name, float x, float y, float width, float height, Component parent = null, bool active = true) where T : UIBase, new()
    {
        var ui = Add<T>(name, parent, active);
        ui.RectElement = new Rect(x, y, width, height);
        return ui;
    }

    static void Menu(string name, Component parent, UIPanel[] open, UIPanel[] close)
    {
        var menu = Add<DisableEnableMenu>(name, parent);
        // OpenMenu and ClosedMenu take the panels' GameObjects; an empty array means nothing to
        // open or close.
        menu.OpenMenu = System.Array.ConvertAll(open, p => p.gameObject);
        menu.ClosedMenu = System.Array.ConvertAll(close, p => p.gameObject);
    }

    static Transform At(string name, float x, float y, float z)
    {
        var t = new GameObject(name).transform;
        t.position = new Vector3(x, y, z);
        return t;
    }

    static GameObject Prefab(string name)
    {
        var go = Engine.Prefab(name);
        // CoinBase is added so that copies of the prefab give GetComponent<CoinBase> a result, as
        // PrizeManager.GenerateTypePrize needs; Rigidbody and MeshCollider come with it.
        go.AddComponent<CoinBase>();
        go.AddComponent<Rigidbody>();
        go.AddComponent<MeshCollider>();
        return go;
    }

    static AudioClip Clip(string name, float seconds)
    {
        // The sample count is seconds times 44100 at 44100 Hz mono, so the clip lasts the given
        // seconds. The coin clip is 22050 samples (0.5 s), and the prize clip's 3 s is what
        // GetPrizeSoundLength returns.
        return AudioClip.Create(name, (int) (seconds * 44100), 1, 44100, false);
    }
}
