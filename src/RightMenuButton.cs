/*
 * Sends a press to the free-games request or to the TapjoySample promotion. Both need an AdManager
 * to exist, even MoreCoins.
 */
using UnityEngine;

public class RightMenuButton : MonoBehaviour {
	
	public enum RB_State
	{
		FreeGames,
		MoreCoins
	}
	
	public RB_State state;
	
	public void SetPress()
	{
		if(AdManager.instance)
		{
			switch(state)
			{
				case RB_State.FreeGames:{
					AdManager.instance.SetFreeGames();
				}break;
				case RB_State.MoreCoins:{
					TapjoySample.instance.ShowPromotion();
				}break;
				
			}
		}
	}
}
