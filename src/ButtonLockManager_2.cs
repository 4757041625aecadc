using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives one mission button: its sprite, focus sprite and play button follow the unlock flag
/// stored under lockPrefrence.
/// </summary>
public class ButtonLockManager_2 : MonoBehaviour 
{
	[Space(15)]
	public Image m_Image;								//Main image which is displayed.
	public Sprite normalSprite;							//Sprite which is to be displayed if level is unlocked.
	public Sprite lockSprite;							//Sprite which is to be displayed if level is locked.

	[Space(15)]
	public Image m_FocusImage;							//Focus image which is displayed on clicking any mission.
	public Sprite focusImageNormalSprite;				//Sprite which is to be displayed if level is unlocked.
	public Sprite focusImageLockSprite;					//Sprite which is to be displayed if level is locked.

	[Space(15)]
	public Button mPlayButton;

	public ImageAnimation mFocusAnimationPlayer;		//Script present on focus image.

	public ImageAnimation mDialogAnimationPlayer;		//Script present on a dialog box in every mission.

	public AudioClip unlockedMissionAudio;				//This clip is played when any unlocked level is clicked.

	public AudioClip lockedMissionAudio;				//This clip is played when any locked level is clicked.

	[Space(15)]
	public string lockPrefrence = "Is_Level1_Locked";	//Unlock-State of current level.

	#region Functions

	void Awake()
	{
	}

	void Start () 
	{
		// The lock state is read once at start, so a flag changed while this screen is open is not
		// shown until the scene reloads.
		checkForLock ();
	}
	
	void Update () 
	{
	}

	/// <summary>
	/// Focus and dialog animations are driven together so the highlight never outlives its dialog.
	/// </summary>
	public void openDialogAndFocus()									//Called when any mission is clicked to open its dialog box.
	{
		mFocusAnimationPlayer.playOpenAnimation ();
		mDialogAnimationPlayer.playOpenAnimation ();
	}

	public void closeDialogAndFocus()								//Called to close dialog box if any other mission is clicked.
	{
		mFocusAnimationPlayer.playCloseAnimation ();
		mDialogAnimationPlayer.playCloseAnimation ();
	}

	private void checkForLock()										//Checks if corresponding button is locked and changes its sprite.
	{
		// Only exactly 1 unlocks; any other stored value, including 2 or negative numbers, leaves
		// the mission locked.
		if (PlayerPrefs.GetInt (lockPrefrence, 0) == 1) 
		{
			m_Image.sprite = normalSprite;
			m_FocusImage.sprite = focusImageNormalSprite;
			mPlayButton.interactable = true;
		} 
		else 
		{
			m_Image.sprite = lockSprite;
			m_FocusImage.sprite = focusImageLockSprite;
			mPlayButton.interactable = false;
		}
	}

	public void playButtonClickAudio()								//Plays clicked mission's audio.
	{
		// Sound is off unless GameSound is 1, so a fresh install with no key plays nothing.
		if (PlayerPrefs.GetInt ("GameSound", 0) == 1) 
		{													//Wether the audio should be played or not is taken into account here.
			if (PlayerPrefs.GetInt (lockPrefrence, 0) == 1) 
			{
				// PlayClipAtPoint spawns a temporary source at the main camera, so a scene without
				// a camera tagged MainCamera throws here.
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
