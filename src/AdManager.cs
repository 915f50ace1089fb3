/*
 * Keeps one object alive across scenes that connects the game to ad, purchase, review, leaderboard
 * and analytics services, mostly through an AdSocial helper made in Awake. Awake sets the static
 * instance and the platform in appIs, and the product, leaderboard and ad-id lookups switch on
 * that platform. Start then starts each service. PurchCoins turns a coin tier into the platform's
 * product id and can start the buy, while PurchaseSuccessed turns a returned id back into a coin
 * amount for ScoreManager. The static showBanner and showInterstitial show ads only while isPaid
 * is No.
 */
using UnityEngine;

public class AdManager : MonoBehaviour {
	
	public enum AppIs{
		iPhone,
		Android,
		Amazon 
	}
	
	public enum IsPaid{
		No,
		Yes
	}
	
	public static AdManager  instance;
	AdSocial adSocialController;
	
	/// <summary>
	/// No lets showBanner and showInterstitial show ads; Yes makes both do nothing.
	/// </summary>
	public IsPaid isPaid; 
	
	[HideInInspector] public  AppIs appIs; 
	
	
	/// <summary>
	/// Written only through SetPurchased and read through GetPurchased.
	/// </summary>
	bool isPurchased;
	
		
	[HideInInspector]public bool googleIAB_enabled;
		
	
	// Use this for initialization
	void Awake () {
		// Made in Awake because Unity calls OnEnable right after Awake, so enableChartboost in
		// OnEnable already finds the helper.
		if(adSocialController == null)
		{
			adSocialController = new AdSocial();
		}
		instance = this;
		// Keeps this object when a new scene loads. Each later AdManager's Awake takes over
		// instance.
		DontDestroyOnLoad(this);
		// appIs must be set here, before Start, because InitializeInAppPurchase in Start reads it
		// through PurchCoins.
		InitApp();
	}
	
	void Start()
	{
		// Each service starts in its own try block, so one that throws doesn't stop the others.
		// The Upsight calls below have no try block, so an exception there ends Start.
		try
		{
			Debug.Log ("@@@@@@ AdManager : InitChartBoost()");
			InitChartBoost();
		}
		catch (System.Exception ex)
		{
			Debug.Log ("@@@@@@ AdManagerError : InitChartBoost");
		}
		try
		{
			Debug.Log ("@@@@@@ AdManager : InitAppLovin()");
			InitAppLovin();
		}
		catch (System.Exception ex)
		{
			Debug.Log ("@@@@@@ AdManagerError : InitAppLovin");
		}
		try
		{
			Debug.Log ("@@@@@@ AdManager : InitializeInAppPurchase()");
			InitializeInAppPurchase();
		}
		catch (System.Exception ex)
		{
		}
		
		try{
			adSocialController.InitGameCenter();
		}
		    catch (System.Exception ex)
		{
		}

		// Upsight is set up first, because the push registration and the app-open request below
		// depend on it.
		Upsight.init(Playhaven_API.playhaven_appid_android, Playhaven_API.playhaven_signature_android, null);

		
		UpsightManager.badgeCountRequestSucceededEvent += (int badgeCount) =>
		{
		};

		Upsight.registerForPushNotifications();
		
		// Track first app open
		Upsight.requestAppOpen();
	}


	private void OnApplicationPause(bool pauseStatus)
	{
		// pauseStatus is false when the app resumes. Start tracks the first open, so this tracks
		// each later one.
		if (!pauseStatus)
		{
			// Track subsequent app opens
			Upsight.requestAppOpen();
		}
	}


	public bool GetPurchased()
	{
		return isPurchased;
	}
	void InitializeInAppPurchase()
	{
		
		System.Collections.Generic.List<string> dataList = new System.Collections.Generic.List<string>();
		// Registers the product ids of the four tiers for the current platform, in order One to
		// Four.
		dataList.Add(PurchCoins(PurchCoin.One, false)); 
		dataList.Add(PurchCoins(PurchCoin.Two, false));
		dataList.Add(PurchCoins(PurchCoin.Three, false));
		dataList.Add(PurchCoins(PurchCoin.Four, false));
		if(adSocialController != null)
		{
			Debug.Log ("@@@@@@ initIAP");
			adSocialController.InitPurch(dataList.ToArray());
		}
	}
	public void SetPurchased(bool _isPurchased)
	{
		isPurchased = _isPurchased;
	}
	
	/// <summary>
	/// Returns the tier's id for the current appIs; for example, Two on Android gives
	/// Inapp_API.inapp_350coins_google. A tier other than One to Four returns an empty string. With
	/// purch true it also starts buying that id.
	/// </summary>
	public string PurchCoins(PurchCoin purchCoin, bool purch)
	{
		string strPurch = string.Empty;
		switch(purchCoin)
		{
			case PurchCoin.One:
			{
				switch(appIs)
				{
					case AppIs.iPhone:{
						strPurch = Inapp_API.inapp_100coins_iphone;
					}break;
					case AppIs.Android:{
						strPurch = Inapp_API.inapp_100coins_google;
					}break;
					case AppIs.Amazon:{
						strPurch = Inapp_API.inapp_100coins_amazon;
					}break;
				}
				
			}break;
			case PurchCoin.Two:
			{
				switch(appIs)
				{
					case AppIs.iPhone:{
						strPurch = Inapp_API.inapp_350coins_iphone;
					}break;
					case AppIs.Android:{
						strPurch = Inapp_API.inapp_350coins_google;
					}break;
					case AppIs.Amazon:{
						strPurch = Inapp_API.inapp_350coins_amazon;
					}break;
				}	
			}break;
			
			case PurchCoin.Three:
			{
				switch(appIs)
				{
					case AppIs.iPhone:{
						strPurch = Inapp_API.inapp_750coins_iphone;
					}break;
					case AppIs.Android:{
						strPurch = Inapp_API.inapp_750coins_google;
					}break;
					case AppIs.Amazon:{
						strPurch = Inapp_API.inapp_750coins_amazon;
					}break;
				}
			}break;
			case PurchCoin.Four:
			{
				switch(appIs)
				{
					case AppIs.iPhone:{
						strPurch = Inapp_API.inapp_1200coins_iphone;
					}break;
					case AppIs.Android:{
						strPurch = Inapp_API.inapp_1200coins_google;
					}break;
					case AppIs.Amazon:{
						strPurch = Inapp_API.inapp_1200coins_amazon;
					}break;
				}
			}break;
			
		}
		if(purch)
		{
			Purch(strPurch);
		}
		return strPurch;
	}
	void Purch(string id)
	{
		if(adSocialController != null)
		{
			adSocialController.Purch(id);
		}
	}
	
	/// <summary>
	/// With no purchase list yet, it buys straight away. Otherwise it consumes the id once for each
	/// Purchased entry that matches it, and starts a new buy only when no entry matched.
	/// </summary>
	public void ConsumeGoogleIABProduct(string _id)
	{
		if(CSGlobal.google_purchases == null)
		{
			GoogleIAB.purchaseProduct(_id);
			Debug.Log("@@@@ purchaseProduct : " + _id);
		}
		else
		{
			bool hasAlreadyOwn = false;
			for (int i = 0; i < CSGlobal.google_purchases.Count; i++)
			{
				GooglePurchase gp = CSGlobal.google_purchases[i];
				if (gp.productId.CompareTo(_id) == 0 && gp.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
				{
					hasAlreadyOwn = true;
					Debug.Log("@@@@ cosumeIAP : " + _id);
					GoogleIAB.consumeProduct(_id);
				}
			}
			if (!hasAlreadyOwn)
			{
				GoogleIAB.purchaseProduct(_id);
				Debug.Log("@@@@ purchaseProduct : " + _id);
			}
		}
	}
	public void PurchaseSuccessed(string id)
	{
		int _coin = 0;
		Debug.Log("purchase Successed called with id = " + id);
		string strPurchFor100Coins = PurchCoins(PurchCoin.One, false);
		string strPurchFor350Coins = PurchCoins(PurchCoin.Two, false);
		string strPurchFor750Coins = PurchCoins(PurchCoin.Three, false);
		string strPurchFor1200Coins = PurchCoins(PurchCoin.Four, false);

		// Pays more coins than the tier name: 100 gives 120, 350 gives 455, 750 gives 1050 and
		// 1200 gives 1800. An id that matches none leaves 0, which is still passed on. A null id
		// throws at this first CompareTo.
		if(id.CompareTo(strPurchFor100Coins) == 0)
		{
			_coin = 120;
		}
		else if(id.CompareTo(strPurchFor350Coins) == 0)
		{
			_coin = 455;
		}
		else if(id.CompareTo(strPurchFor750Coins) == 0)
		{
			_coin = 1050;
		}
		else if(id.CompareTo(strPurchFor1200Coins) == 0)
		{
			_coin = 1800;
		}
		if(ScoreManager.instance)
		{
			ScoreManager.instance.SetPartyCoinsCount(_coin);
		}

	}
	/// <summary>
	/// Marks Google billing as usable and queries the inventory for the same four ids that
	/// InitializeInAppPurchase registers.
	/// </summary>
	public void IAB_billingSupportedEvent()
	{
		googleIAB_enabled = true;
		System.Collections.Generic.List<string> dataList = new System.Collections.Generic.List<string>();
		dataList.Add(PurchCoins(PurchCoin.One, false)); 
		dataList.Add(PurchCoins(PurchCoin.Two, false));
		dataList.Add(PurchCoins(PurchCoin.Three, false));
		dataList.Add(PurchCoins(PurchCoin.Four, false));	
		GoogleIAB.queryInventory(dataList.ToArray());
	}
	

	public void PurchaseCancelled(string error)
	{
		Debug.Log("purchase cancelled called with error = " + error);
	}
	public void PurchaseFailed(string error)
	{
		Debug.Log("purchase failed called with error = " + error);
	}
	void InitApp()
	{
		// On other platforms appIs keeps the value it already had.
		if(Application.platform == RuntimePlatform.Android)
		{	
			appIs = AppIs.Android;
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			appIs = AppIs.iPhone;
		}
	}
	public void AppReview()
	{
		if(ScoreManager.instance)
		{
			ScoreData sData = ScoreManager.instance.GetScoreData();
			string _message = "Congratulations! You made it to Level " + sData.Level + "! Please rate or review " + StringData.gameName + " to give us valuable feedback!";
			string _appId = GetReviewValByPlatform();
			if(adSocialController != null)
			{
				adSocialController.AppReview(_appId, _message);
			}
		}

	}
	public bool isAmazon()
	{
		if(appIs == AppIs.Amazon)
		{
			return true;
		}
		return false;

	}
	

	/// <summary>
	/// Only iPhone has a review id; every other platform gets an empty string.
	/// </summary>
	string GetReviewValByPlatform()
	{
		string strRes = string.Empty;
		switch(appIs)
		{
			case AppIs.iPhone:
			{
				strRes = Inapp_API.appid_iphone;
			}break;
		}
		return strRes;
	}
	string GetLeaderboardValByPlatform()
	{
		string strRes = string.Empty;
		switch(appIs)
		{
			case AppIs.iPhone:
			{
				strRes = Leaderboard_API.leaderboard_iphone;
			}break;
			case AppIs.Android:
			{
				strRes = Leaderboard_API.leaderboard_android;
			}break;
			case AppIs.Amazon:
			{
				strRes = Leaderboard_API.leaderboard_amazon;
			}break;
		}
		return strRes;
	}
	public string GetMoPubByPlatform()
	{
		// Every platform other than iPhone, Amazon included, gets the Android id.
		if(appIs == AppIs.iPhone)
		{
			return Mopub_API.mopub_appid_iphone; 
		}
		return Mopub_API.mopub_appid_android;
	}
	
	public void PostFacebook()
	{
		if(ScoreManager.instance)
		{
			ScoreData sData = ScoreManager.instance.GetScoreData();
			// Keeps the part of Score before the first '/'; for example, "1500/3000" gives "1500".
			// A Score with no '/' makes IndexOf return -1, and Substring then throws.
			string _score = sData.Score.Substring(0, sData.Score.IndexOf("/"));
			string _level = sData.Level;
			string _msg = "My current score on " + StringData.gameName + " is " + _score + " in level " + _level; 
			if(adSocialController != null)
			{
				Debug.Log("~~~~ FacebookPostMessage : {" + _msg +"}");
				// The message built above is only logged; the browser opens the fixed Facebook_API
				// URL.
				Application.OpenURL(Facebook_API.osx_facebook_url);
			}
		}		
	}
		
	public void GetData()
	{
		PlayGameServices.showLeaderboards();
	}
	public void ReportData(int score)
	{
		PlayGameServices.submitScore(GetLeaderboardValByPlatform(), score);
	}
	public void SetFreeGames()
	{
		if(adSocialController != null)
		{
			// The helper check only decides whether to send. The request itself goes to Upsight.
			Upsight.sendContentRequest("more_games", true, true, null);
		}
	}
	void InitChartBoost()
	{
		if(adSocialController != null)
		{
			adSocialController.ChartBoostInit();
		}
	}
	void InitAppLovin()
	{
		if(adSocialController != null)
		{
			adSocialController.AppLovinInit();
		}
	}
	public static void showBanner()
	{
		if(instance != null)
		{
			if(instance.isPaid == IsPaid.No)
			{
				instance.adSocialController.ShowAppLovinBanner();
			}
		}	
	}
	public static void showInterstitial()
	{
		if(instance != null)
		{
			if(instance.isPaid == IsPaid.No)
			{
				// Random.Range with ints leaves out the maximum, so rnd is 0 to 9. Values 0 to 4
				// pick ChartBoost and 5 to 9 pick AppLovin, an even split.
				int rnd = Random.Range(0,10);
				if(rnd < 5)
				{
					instance.adSocialController.ShowChartBoostInterstitial();
				}
				else
				{
					instance.adSocialController.ShowAppLovinInterstitial();
				}
			}
		}
		
	}
	public void SetMoreGames()
	{	if(adSocialController != null)
		{
			adSocialController.ShowChartBoostMoreApps();
		}
	}
	
	private static System.Action<int> intCallback;

	/// <summary>
	/// Chartboost is turned on and off together with this component.
	/// </summary>
	void OnEnable()
	{
		if(adSocialController != null)
		{
			adSocialController.enableChartboost();
		}
	}
	
	void OnDisable()
	{
		if(adSocialController != null)
		{
			adSocialController.disableChartboost();
		}
	}
}
