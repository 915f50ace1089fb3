/*
 * At start, moves this object so its x and y in the world match the screen position of Target's UI
 * element under the UIManager camera; it keeps its own z.
 */
using UnityEngine;

public class ShakeReposition : MonoBehaviour {

	public GameObject Target;
	
	// Use this for initialization
	void Start () {
		if(UIManager.instance)
		{
			Camera _cam = UIManager.instance.transform.gameObject.GetComponent<Camera>();
			if(_cam != null && Target)
			{
				UIBase _uiBase = Target.GetComponent<UIBase>();
				if(_uiBase != null)
				{
					Vector2 _screenPos =  new Vector2(_uiBase.RectElement.x,_uiBase.RectElement.y);
					// y becomes Screen.height minus y, which turns a GUI coordinate measured from
					// the top into Unity's screen space measured from the bottom. For example,
					// y=100 on a 1920-pixel screen becomes 1820.
					Vector3 _pos = _cam.ScreenToWorldPoint(new Vector3(_screenPos.x, Screen.height - _screenPos.y, _cam.nearClipPlane));
					this.transform.position = new Vector3(_pos.x, _pos.y, this.transform.position.z);
					
				}
			}
		}
	}
}
