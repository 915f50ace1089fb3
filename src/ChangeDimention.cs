using UnityEngine;

public class ChangeDimention : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// Both thresholds are strict, so a height of exactly 2000 gets the middle scale. X and Y
		// scale differently.
		if(Screen.height > 2000)
		{
			this.gameObject.transform.localScale = new Vector3(1.670485f, 1.94f, 1);
		}
		else if(Screen.height > 1600)
		{
			this.gameObject.transform.localScale = new Vector3(1.4199123f,1.6490f, 1);
		}
		else
		{
			this.gameObject.transform.localScale = new Vector3(0.8352425f, 0.97f, 1);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
