/*
 * A press waits one second, then loads the SelectGame scene in the background. The coroutine stops
 * if this object is deactivated or destroyed first.
 */
using UnityEngine;
using System.Collections;

public class loadGameButton : MonoBehaviour {

	public void SetPress()
	{
		StartCoroutine(LoadGame());
	}
	
	IEnumerator LoadGame(){
		yield return new WaitForSeconds(1);
		AsyncOperation async = Application.LoadLevelAsync("SelectGame");
		yield return async;
	}
}
