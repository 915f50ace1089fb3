/*
 * A buy button: it starts the purchase for its coin tier through AdManager and sets the purchased
 * flag at once, before any result comes back.
 */
using UnityEngine;

public class Pursh : MonoBehaviour {

	public PurchCoin purchCoin;
	
	public void SetPress()
	{
		if(AdManager.instance)
		{
			AdManager.instance.PurchCoins(purchCoin, true);
			AdManager.instance.SetPurchased(true);
		}
	}
}
