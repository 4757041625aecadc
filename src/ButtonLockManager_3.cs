using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mission button variant with several start buttons, each a stage that opens one by one.
/// </summary>
public class ButtonLockManager_3 : MonoBehaviour 
{
	[Space(15)]
	public GameObject lockImage;							//Object which is to be displayed if level is locked.

	[Space(15)]
	public Button[] mStartButton;
	
	public ImageAnimation_3 mDialogAnimationPlayer;		//Script present on a dialog box in every mission.
	
	[Space(15)]
	public AudioClip unlockedMissionAudio;				//This clip is played when any unlocked level is clicked.
	
	public AudioClip lockedMissionAudio;				//This clip is played when any locked level is clicked.
	
	[Space(15)]
	public string lockPrefrence = "Is_Level1_Locked";	//Unlock-State of current level.

	[Space(15)]
	public string level = "Level1";

	#region Functions
	
	void Awake()
	{
	}
	
	void Start () 
	{
		checkForLock ();
	}
	
	public void openDialogAndFocus()									//Called when any mission is clicked to open its dialog box.
	{
		mDialogAnimationPlayer.playOpenAnimation ();
	}

	public void closeDialogAndFocus()								//Called to close dialog box if any other mission is clicked.
	{
		mDialogAnimationPlayer.playCloseAnimation ();
	}
	
	private void checkForLock()										//Checks if corresponding button is locked and changes its sprite.
	{
		Debug.Log (lockPrefrence);
		if (PlayerPrefs.GetInt (lockPrefrence, 0) == 1) 
		{
			lockImage.SetActive (false);
			// A missing OpenAllMaps key reads as 0, so only the first PlayerPrefs.GetInt(level)
			// buttons are enabled.
			if(PlayerPrefs.GetInt("OpenAllMaps") == 0)
			{
				// The stored count must not exceed mStartButton.Length, or indexing throws; a
				// count of 0 enables none.
				for (int i = 0; i < PlayerPrefs.GetInt(level); i++)
				{
					mStartButton[i].interactable = true;
				}
			}
			else if(PlayerPrefs.GetInt("OpenAllMaps") == 1)
			{
				foreach(Button gameObj in mStartButton)
				{
					gameObj.interactable = true;
				}
			}

		} 
		else 
		{
			// A locked mission disables every start button whatever OpenAllMaps holds.
			lockImage.SetActive (true);
			foreach(Button gameObj in mStartButton)
			{
				gameObj.interactable = false;
			}
		}
	}
	
	public void playButtonClickAudio()								//Plays clicked mission's audio.
	{
		if (PlayerPrefs.GetInt ("GameSound", 0) == 1) 
		{													//Wether the audio should be played or not is taken into account here.
			if (PlayerPrefs.GetInt (lockPrefrence, 0) == 1) 
			{
				AudioSource.PlayClipAtPoint (unlockedMissionAudio, Camera.main.transform.position);
			} 
			else 
			{
				AudioSource.PlayClipAtPoint (lockedMissionAudio, Camera.main.transform.position);
			}
		}
	}
	
	#endregion
}
