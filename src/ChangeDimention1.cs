using UnityEngine;

public class ChangeDimention1 : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// Uniform X/Y scale by screen height: over 2000 gives 2, over 1600 gives 1.7, otherwise 1.
		if(Screen.height > 2000)
		{
			this.gameObject.transform.localScale = new Vector3(2f, 2f, 1);
		}
		else if(Screen.height > 1600)
		{
			this.gameObject.transform.localScale = new Vector3(1.7f, 1.7f, 1);
		}
		else
		{
			this.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
