/*
 * When pressed, it passes its Start or Stop setting to SpinWeelManager, if that manager exists.
 */
using UnityEngine;

public class WeelButton : MonoBehaviour {

	public enum Init{
		Start,
		Stop
	}
	
	public Init init;
	
	public void SetPress()
	{
		if(SpinWeelManager.instance)
		{
			SpinWeelManager.instance.SetState(init);
		}
	}
}
