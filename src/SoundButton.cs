/*
 * Shows and toggles the GameSound preference, which the click sound methods check for 1. Start
 * picks the sprite from the stored value, and each click flips 0 and 1 and swaps the sprite. Any
 * other stored value matches neither branch.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButton : MonoBehaviour 
{
	public Sprite soundOnImage;
	public Sprite soundOffImage;
	
	// Use this for initialization
	void Start () 
	{
		if(PlayerPrefs.GetInt("GameSound",0) == 1)
		{
			this.gameObject.GetComponent<Image>().sprite = soundOnImage;
		}
		else if (PlayerPrefs.GetInt("GameSound",0) == 0)
		{
			this.gameObject.GetComponent<Image>().sprite = soundOffImage;
		}
	}
	
	public void onMyClick()
	{
		if(PlayerPrefs.GetInt("GameSound",0) == 1)
		{
			this.gameObject.GetComponent<Image>().sprite = soundOffImage;
			PlayerPrefs.SetInt("GameSound",0);
		}
		else if (PlayerPrefs.GetInt("GameSound",0) == 0)
		{
			this.gameObject.GetComponent<Image>().sprite = soundOnImage;
			PlayerPrefs.SetInt("GameSound",1);
		}
	}
}
