using UnityEngine;

public class InitSocial : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Requests a banner and an interstitial on scene start. Both do nothing in paid builds.
		if(AdManager.instance)
		{
			AdManager.showBanner();
			AdManager.showInterstitial();
		}
	}
}
