/*
 * A menu button that sends its press to AdManager according to buttonState; NotifyOn and NotifyOff
 * match no case and do nothing.
 */
using UnityEngine;

public class MenuPanelButton : MonoBehaviour {

	public enum ButtonState
	{
		Facebook,
		MoreGames,
		GameCenter,
		NotifyOn,
		NotifyOff
	}
	
	public ButtonState buttonState;
	
	public void SetPress()
	{
		if(AdManager.instance)
		{
			switch(buttonState)
			{
				case ButtonState.Facebook:{
					AdManager.instance.PostFacebook();
				}break;
				case ButtonState.GameCenter:{
					// Submits the current count as a score before opening the leaderboard. This
					// line reads ScoreManager.instance directly.
					AdManager.instance.ReportData(ScoreManager.instance.GetCurCount());
					AdManager.instance.GetData();
				}break;
				case ButtonState.MoreGames:{
					AdManager.instance.SetMoreGames();
				}break;
				
			}
		}
	}
}
