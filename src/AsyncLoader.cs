/*
 * Once this object starts, it loads the MainGame scene in the background. Start is a coroutine, so
 * Unity resumes it when the load finishes.
 */
using UnityEngine;
using System.Collections;

public class AsyncLoader : MonoBehaviour {
	public GameObject PlayHavenManagerRequester;
	public GameObject PlayHavenManagerRequester_moregames;

	void Awake()
	{

	}
	IEnumerator Start (){
		AsyncOperation async = Application.LoadLevelAsync("MainGame");
		yield return async;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
