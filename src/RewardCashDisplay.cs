/*
 * Computes a cash reward from the player's remaining hitPoints and either banks it once or asks
 * UnityCallSDK for a doubled payout through a callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardCashDisplay : MonoBehaviour 
{
	public float basicReward = 10000f;

	public int rewardMultiplier = 10;

	public Text mText;

	public FPSPlayer playerHealthScript;

	public GameObject DoubleIcon;

	void Start () 
	{
		Singleton<UnityCallSDK>.Instance.DoubleClick ();
		Singleton<UnityCallSDK>.Instance.isOnce = true;
		// For example, basicReward 10000, hitPoints 100 and multiplier 10 give 11000; integer
		// division by 10 leaves 1100, and in the three listed mission scenes the total becomes
		// 11100.
		rewardCash = (int)(basicReward + playerHealthScript.hitPoints * rewardMultiplier);
		rewardCash = rewardCash / 10;
		if (MissionSelectionManager.sceneName == "4_Mission1" || MissionSelectionManager.sceneName == "5_Mission2" || MissionSelectionManager.sceneName == "6_Mission3")
		{
			rewardCash = rewardCash +10000;
		}
		mText.text = "$" + rewardCash;
	}

	int rewardCash = 0;
	void Update () 
	{

	}

	public void SingleGlods()
	{
		PlayerPrefs.SetInt ("TOTAL_CASH", PlayerPrefs.GetInt ("TOTAL_CASH", 0) + rewardCash);
	}
	public void DoubleGlods()
	{
		// isOnce is set in Start, so only one doubling request can be made after each Start.
		if (Singleton<UnityCallSDK>.Instance.isOnce) 
		{
			Singleton<UnityCallSDK>.Instance.DoubleCallBack (DoubleGlodsCallBack);
			Singleton<UnityCallSDK>.Instance.isOnce = false;
		}
	}
	public GameObject doubleGlodsTiShi;
	public void DoubleGlodsCallBack()
	{
		// The doubled value replaces rewardCash, so a later SingleGlods call would bank the
		// doubled amount.
		rewardCash = rewardCash * 2;
		mText.text = "$" + rewardCash;
		PlayerPrefs.SetInt("TOTAL_CASH",PlayerPrefs.GetInt("TOTAL_CASH", 0) + rewardCash);
		doubleGlodsTiShi.SetActive (true);
		Invoke ("Closed",1f);
	}
	void Closed()
	{
		doubleGlodsTiShi.SetActive (false);
	}
}
