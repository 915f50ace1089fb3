/*
 * While enabled, it sets GameManager's mode to setMode, and it sets Playing when disabled. The
 * cast works by value, so SetMode's order must match GameManager.GameMode.
 */
using UnityEngine;

public class SetGameMode : MonoBehaviour {

	public enum SetMode{
		Welcome,
		Playing,
		ViewMenu
	}
	
	public SetMode setMode;
	
	// Use this for initialization
	void OnEnable () {
		if(GameManager.instance)
		{
			GameManager.instance.gameMode = (GameManager.GameMode)setMode;
		}
	}
	void OnDisable()
	{
		if(GameManager.instance)
		{
			GameManager.instance.gameMode = GameManager.GameMode.Playing;
		}
	}
}
