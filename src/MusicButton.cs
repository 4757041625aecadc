/*
 * Shows and toggles the GameMusic preference through the attached Image: Start picks the sprite
 * from the stored value, and each click flips 0 and 1 and swaps the sprite to match. Any other
 * stored value matches neither branch, so clicks then change nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicButton : MonoBehaviour 
{
	public Sprite musicOnImage;
	public Sprite musicOffImage;

	// Use this for initialization
	void Start ()
	{
		if(PlayerPrefs.GetInt("GameMusic",0) == 1)
		{
			this.gameObject.GetComponent<Image>().sprite = musicOnImage;
		}
		else if (PlayerPrefs.GetInt("GameMusic",0) == 0)
		{
			this.gameObject.GetComponent<Image>().sprite = musicOffImage;
		}
	}

	public void onMyClick()
	{
		if(PlayerPrefs.GetInt("GameMusic",0) == 1)
		{
			this.gameObject.GetComponent<Image>().sprite = musicOffImage;
			PlayerPrefs.SetInt("GameMusic",0);
		}
		else if (PlayerPrefs.GetInt("GameMusic",0) == 0)
		{
			this.gameObject.GetComponent<Image>().sprite = musicOnImage;
			PlayerPrefs.SetInt("GameMusic",1);
		}
	}
}
