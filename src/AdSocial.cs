/*
 * Passes the game's calls through to the store, sign-in and ad plugins. On the first InitPurch it
 * subscribes to billing events that forward each outcome to AdManager. A finished purchase is
 * credited through AdManager and then consumed, and a consumed product is removed from
 * CSGlobal.google_purchases.
 */
using UnityEngine;

// Joins AdManager to the store, ad, sign-in and review services.
public class AdSocial {

	// The billing events are static: they are joined once and answer whichever AdManager is current.
	static bool billingJoined;

	public void InitGameCenter()
	{
		PlayGameServices.authenticate();
	}
	
	public void InitPurch(string[] products)
	{
		// Without this static guard, every InitPurch would add another set of handlers, and one
		// purchase would then be credited once per call.
		if(!billingJoined)
		{
			billingJoined = true;
			GoogleIAB.billingSupportedEvent += () => AdManager.instance.IAB_billingSupportedEvent();
			GoogleIAB.queryInventorySucceededEvent += (purchases) => CSGlobal.google_purchases = purchases;
			GoogleIAB.purchaseSucceededEvent += (purchase) =>
			{
				AdManager.instance.PurchaseSuccessed(purchase.productId);
				GoogleIAB.consumeProduct(purchase.productId);
			};
			GoogleIAB.consumePurchaseSucceededEvent += (purchase) =>
			{
				if(CSGlobal.google_purchases != null)
				{
					CSGlobal.google_purchases.RemoveAll(p => p.productId == purchase.productId);
				}
			};
			GoogleIAB.purchaseFailedEvent += (error, response) =>
			{
				if(response == GoogleIAB.UserCancelled)
				{
					AdManager.instance.PurchaseCancelled(error);
				}
				else
				{
					AdManager.instance.PurchaseFailed(error);
				}
			};
		}
		Debug.Log("InitPurch: " + string.Join(",", products));
		GoogleIAB.init();
	}
	
	public void Purch(string id)
	{
		// On any other platform the call does nothing; Host sets Android, so purchases reach
		// AdManager.ConsumeGoogleIABProduct.
		if(Application.platform == RuntimePlatform.Android)
		{
			AdManager.instance.ConsumeGoogleIABProduct(id);
		}
	}
	
	public void AppReview(string appId, string message)
	{
		Debug.Log("Review prompt: " + message);
	}
	
	public void ChartBoostInit()
	{
		Chartboost.init();
	}
	
	public void AppLovinInit()
	{
		AppLovin.init();
	}
	
	public void ShowAppLovinBanner()
	{
		AppLovin.showBanner();
	}
	
	public void ShowChartBoostInterstitial()
	{
		Chartboost.showInterstitial();
	}
	
	public void ShowAppLovinInterstitial()
	{
		AppLovin.showInterstitial();
	}
	
	public void ShowChartBoostMoreApps()
	{
		Chartboost.showMoreApps();
	}
	
	public void enableChartboost()
	{
		Chartboost.setActive(true);
	}
	
	public void disableChartboost()
	{
		Chartboost.setActive(false);
	}
}
