/*
 * When pressed, it activates every object in OpenMenu, then deactivates every object in
 * ClosedMenu, so an object in both lists ends up inactive.
 */
using UnityEngine;

public class DisableEnableMenu : MonoBehaviour {

	public enum ActionState
	{
		Enable,
		Disable
	}
	public ActionState actionState;
	public GameObject[] OpenMenu;
	public GameObject[] ClosedMenu;
	
	void SetPress()
	{
		if(OpenMenu.Length > 0)
		{
			foreach(GameObject _obj in OpenMenu)
			{
				_obj.SetActive(true);	
			}
		}
		if(ClosedMenu.Length > 0)
		{
			foreach(GameObject _obj in ClosedMenu)
			{
				_obj.SetActive(false);	
			}
		}
	}
}
