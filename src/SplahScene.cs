/*
 * Waits 2.5 seconds of scaled time after start, then loads the LoadGame scene in the background.
 */
using UnityEngine;
using System.Collections;

public class SplahScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(LoadLevel());
	}
	
	IEnumerator LoadLevel(){
		yield return new WaitForSeconds(2.5f);
		AsyncOperation async = Application.LoadLevelAsync("LoadGame");
		yield return async;
	}

}
