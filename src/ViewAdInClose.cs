/*
 * When this object is disabled and nothing was bought, it shows the free-coin alert, except the
 * first time; if something was bought, it clears the purchased flag instead.
 */
using UnityEngine;

public class ViewAdInClose : MonoBehaviour {


	public GameObject freeCoinAlert;
	public static bool g_firstRun = false;

	void OnDisable()
	{
		if(AdManager.instance)
		{
			if (!AdManager.instance.GetPurchased())
			{
				// g_firstRun is static, so only the first disable in the whole run is skipped, not
				// the first one for each instance.
				if(!g_firstRun)
				{
					g_firstRun = true;
					return;
				}
				freeCoinAlert.SetActive(true); 
			}
			else
			{
				AdManager.instance.SetPurchased(false);
			}

		}

	}
}
