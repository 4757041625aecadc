/*
 * Swaps the attached Image between two sprites on each click; isCrouched starts false, so the
 * first click shows standImage and sets it true.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrouchImageManager : MonoBehaviour 
{
	public Sprite crouchImage;
	public Sprite standImage;
	private bool isCrouched;

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	public void changeButtonImage()
	{
		if (isCrouched) {
			this.gameObject.GetComponent<Image> ().sprite = crouchImage;
			isCrouched = false;
		} 
		else 
		{
			this.gameObject.GetComponent<Image> ().sprite = standImage;
			isCrouched = true;
		}

	}
}
