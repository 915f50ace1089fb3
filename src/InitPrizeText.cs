/*
 * Caches this object's GUIText at Start; SetText then writes a fixed prize message into it if one
 * was found.
 */
using UnityEngine;

public class InitPrizeText : MonoBehaviour {

	GUIText component;
	// Use this for initialization
	void Start () {
		component = GetComponent<GUIText>();
	}
	
	public void SetText()
	{
		if(component)
		{
			component.text = "You won XXXX prize! Collect them all";
		}
	}
}
