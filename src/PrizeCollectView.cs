/*
 * Shows a collected prize. ViewPrizeTexture picks one of ten textures for the target UI element
 * and a rotation for that prize, places a bare display copy of the prize object, and schedules
 * CloseView after the prize sound's length. Update keeps the view inactive while the game is in
 * ViewMenu mode and active otherwise. CloseView destroys the copy and hides the view.
 */
using UnityEngine;

public class PrizeCollectView : MonoBehaviour {

	public ViewPrizeTexture PrizeTexture;
	
	public UIDrawTexture TargerTexture;
	
	GameObject prize = null;
	
	// Use this for initialization
	void OnEnable() {
		if (TargerTexture == null) {
			Debug.LogError("TargerTexture is not assigned!");
		}
	}

	/// <summary>
	/// number runs from 1 to 10. Any other value keeps the current image and uses the identity
	/// rotation set just below.
	/// </summary>
	public void ViewPrizeTexture(int number, GameObject _prize)
	{
		Quaternion _rotate = Quaternion.identity;
		 switch(number)
		 {
		 	case 1:
						TargerTexture.UI_Data.Image = PrizeTexture.TexturePrize1;
		 				_rotate = Quaternion.identity; 
		 	break;
		 	case 2:
		 				TargerTexture.UI_Data.Image = PrizeTexture.TexturePrize2;
		 				_rotate = Quaternion.Euler(0, 0, 90);
		 	break;
		 	case 3:
		 				TargerTexture.UI_Data.Image = PrizeTexture.TexturePrize3;
		 				_rotate = Quaternion.identity; 
		 	break;
		 	case 4:
		 				TargerTexture.UI_Data.Image = PrizeTexture.TexturePrize4;
		 				_rotate = Quaternion.identity; 
		 	break;
		 	case 5:
		 				TargerTexture.UI_Data.Image = PrizeTexture.TexturePrize5;
		 				_rotate = Quaternion.Euler(-90, 90, 0);
		 	break;
		 	case 6:
		 				TargerTexture.UI_Data.Image = PrizeTexture.TexturePrize6;
		 				_rotate = Quaternion.Euler(-90, 180, 0);
		 	break;
		 	case 7:
		 				TargerTexture.UI_Data.Image = PrizeTexture.TexturePrize7;
		 				_rotate = Quaternion.Euler(-90, 180, 0); 
		 	break;
		 	case 8:
		 				TargerTexture.UI_Data.Image = PrizeTexture.TexturePrize8;
		 				_rotate = Quaternion.identity; 
		 	break;
		 	case 9:
		 				TargerTexture.UI_Data.Image = PrizeTexture.TexturePrize9;
		 				_rotate = Quaternion.identity; 
		 	break;
		 	case 10:
		 				TargerTexture.UI_Data.Image = PrizeTexture.TexturePrize10;
		 				_rotate = Quaternion.Euler(0, 180, 0); 
		 	break;
		 }
		 // Only one copy exists at a time, because any earlier copy is destroyed before the new
		 // one is made.
		 if(_prize)
		 {
			 if(prize) Destroy(prize);
			 prize = (GameObject)Instantiate(_prize);
			 prize.transform.position = new Vector3(0, 12, 13);
			 prize.transform.rotation = _rotate;
			 // The copy loses its CoinBase script, Rigidbody and MeshCollider, and every child
			 // object is destroyed. Destroy waits until the end of the frame, so destroying
			 // children while looping over prize.transform doesn't change the loop.
			 if(prize.GetComponent<CoinBase>() != null)
			 {
			 	Destroy(prize.GetComponent<CoinBase>());
			 }
			 if(prize.GetComponent<Rigidbody>() != null)
			 {
			 	Destroy(prize.GetComponent<Rigidbody>());
			 }
			 if(prize.GetComponent<MeshCollider>() != null)
			 {
			 	Destroy(prize.GetComponent<MeshCollider>()); 
			 }
			 foreach(Transform _child in prize.transform)
			 {
			 		Destroy(_child.gameObject);
			 }
		 }
		 // Uses 3 seconds when no SoundManager exists.
		 float _length = SoundManager.instance != null ? SoundManager.instance.GetPrizeSoundLength() : 3;
		 // A second call inside the delay leaves the first Invoke pending, so CloseView still runs
		 // on the earlier timer.
		 Invoke("CloseView", _length);
	}
	void Update()
	{
		if(GameManager.instance.gameMode == GameManager.GameMode.ViewMenu)
		{
			this.gameObject.SetActive(false);
		}	
		else
		{
			this.gameObject.SetActive(true);
		}
	}
	void CloseView()
	{
		if(prize) Destroy(prize);
		this.gameObject.SetActive(false);
	}
}

/// <summary>
/// Holds the ten prize textures, set in the Inspector, that ViewPrizeTexture chooses between by
/// number.
/// </summary>
[System.Serializable]
public class ViewPrizeTexture
{
	public Texture2D TexturePrize1;
	public Texture2D TexturePrize2;
	public Texture2D TexturePrize3;
	public Texture2D TexturePrize4;
	public Texture2D TexturePrize5;
	public Texture2D TexturePrize6;
	public Texture2D TexturePrize7;
	public Texture2D TexturePrize8;
	public Texture2D TexturePrize9;
	public Texture2D TexturePrize10;
}
