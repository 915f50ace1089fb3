using UnityEngine;

public class InfoViewPanel : MonoBehaviour {
	/// <summary>
	/// Mirrors whether this panel is enabled. It stays true until the panel is first disabled.
	/// </summary>
	public static bool g_fShow = true;	
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (this);
	}
	
	// Update is called once per frame
	void Update () {		
	}
	void OnEnable()
	{
		g_fShow = true;
	}
	
	void OnDisable()
	{
		g_fShow = false;
	}
}
