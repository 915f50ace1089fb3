/*
 * While enabled, it puts the game in ViewMenu mode, and on disable it restores the mode it saved
 * when enabled.
 */
using UnityEngine;

public class SpinWheelView : MonoBehaviour {

	GameManager.GameMode mOldMode;
	
	// Use this for initialization
	void OnEnable () {
		mOldMode = GameManager.instance.gameMode;
		GameManager.instance.gameMode = GameManager.GameMode.ViewMenu;
	}
	void OnDisable()
	{
		 GameManager.instance.gameMode = mOldMode;
	}
}
