/*
 * Polls the RewardedVideoStatus preference each frame while checkForReward is set. Status 1 adds
 * 10000 to TOTAL_CASH and status 5 adds nothing, but both notify the assigned manager and stop
 * polling until the component is enabled again.
 */
using UnityEngine;
using UnityEngine.UI;

public class CashReceive : MonoBehaviour 
{
	public MenuManager_2 m_ManagerScript;

	public ShopManager shopManager;

	public Text inappDiscriptionText;	
	
	public bool checkForReward = true;
	
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
		if (checkForReward) 
		{
			if (PlayerPrefs.GetInt ("RewardedVideoStatus", 0) == 1) 
			{
				PlayerPrefs.SetInt ("TOTAL_CASH", PlayerPrefs.GetInt ("TOTAL_CASH", 0) + 10000);
				// The MenuManager_2 reference takes precedence; shopManager is notified only when
				// no menu manager is assigned.
				if (m_ManagerScript != null)
				{
					m_ManagerScript.onSuccessfulPurchase ();
				}
				else if (shopManager != null)
				{
					shopManager.onSuccessfulPurchase();
				}
				checkForReward = false;

			} 
			else if (PlayerPrefs.GetInt ("RewardedVideoStatus", 0) == 5) 
			{
				if (m_ManagerScript != null)
				{
					m_ManagerScript.onSuccessfulPurchase ();
				}
				else if (shopManager != null)
				{
					shopManager.onSuccessfulPurchase();
				}
				checkForReward = false;
			} 
			else 
			{
			}
		}
	}
	/// <summary>
	/// Each enable re-arms polling, so one reward can be picked up per showing.
	/// </summary>
	void OnEnable()
	{
		checkForReward = true;
	}
}
