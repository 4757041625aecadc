/*
 * Watches RewardedVideoStatus every frame while enabled and checkForReward is set. Status 1 or 5
 * calls onSuccessfulRevive once, with 500 or 1000, and stops polling. Statuses 0, 2, 3 and 4 set
 * the prompt text and keep polling.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReviveUI_Manager : MonoBehaviour 
{
	public MissionManager m_ManagerScript;

	public Text befRevInnerText;

	public bool checkForReward = true;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	/// <summary>
	/// Enabling the panel again re-arms polling, so each showing can grant one revive.
	/// </summary>
	void OnEnable()
	{
		checkForReward = true;
	}
	// Update is called once per frame
	void Update () 
	{
		if (checkForReward)
		{
			if (PlayerPrefs.GetInt("RewardedVideoStatus",0) == 1)
			{
				m_ManagerScript.onSuccessfulRevive(500f);
				checkForReward = false;
			}
			else if (PlayerPrefs.GetInt("RewardedVideoStatus",0) == 5)
			{
				m_ManagerScript.onSuccessfulRevive(1000f);
				checkForReward = false;
			}
			else if(PlayerPrefs.GetInt("RewardedVideoStatus",0) == 0)
			{
				befRevInnerText.text = "You Are Dying. Watch Video To Gain An Extra Life.";
			}
			else if (PlayerPrefs.GetInt("RewardedVideoStatus",0) == 2)
			{
				befRevInnerText.text = "Video Skipped! Watch Full Video.";
			}
			else if (PlayerPrefs.GetInt("RewardedVideoStatus",0) == 3)
			{
				befRevInnerText.text = "Unable To Play! Try Again.";
			}
			else if (PlayerPrefs.GetInt("RewardedVideoStatus",0) == 4)
			{
				befRevInnerText.text = "Failed To Load! Try Again.";
			}
		}		
	}
}
