/*
 * A press shows the coin alert object if one is assigned; nothing else happens.
 */
using UnityEngine;

public class UnlockScene : MonoBehaviour {

	public GameObject coinAlert;
	public void SetPress()
	{
		CoinAlertView();
	}
	
	public void CoinAlertView()
	{
		
		if(coinAlert)
		{
			coinAlert.SetActive(true);	
		}
	}
	

}
