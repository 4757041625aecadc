/*
 * Runs the main menu: it switches which panel group is active, records the matching MenuState,
 * plays click sounds gated by GameSound and adds gold bag rewards to TOTAL_CASH. Awake calls into
 * UnityCallSDK, clears RewardedVideoStatus and schedules InsertAD_01. Start locks purchase buttons
 * from UnityCallSDK flags, then either opens the weapon store or moves to Home after one second.
 * Update runs the free bag countdown held in UnityCallSDK.num and enables the free bag buttons
 * from the isWhiteOrBlack preference. Bag two and the free bag pay out only through callbacks
 * handed to UnityCallSDK.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuManager_2 : MonoBehaviour 
{
	[Header("Misc objects", order = 0)]
	[Space (10f, order = 1)]
	public GameObject fadeOutImage;
	public MenuState currentMenuState;

	[Space (15f, order = 2)]
	public GameObject homeObjects;
	public GameObject moreObjects;
	public GameObject settingsObjects;
	public GameObject infoObjects;
	public GameObject weaponStoreObjects;
	public GameObject quitObjects;
	public GameObject cashInappObjects;
	
	[Space (15f, order = 3)]
	public AudioClip buttonClickAudio;
	public AudioClip pButtonClickAudio;

	/// <summary>
	/// Fetched in Start from this object, so the click sound methods depend on Start having run.
	/// </summary>
	AudioSource m_Source;

	/// <summary>
	/// Makes loadMissionSelectionAfter schedule at most one scene load per instance, however often
	/// it is clicked.
	/// </summary>
	bool loadOnce;
	static bool oneTime = false;

	[Space (15f, order = 4)]
	public bool autoLoadMission3; 

	public enum MenuState
	{
		Loading,
		Home,
		MoreOpen,
		SettingsOpen,
		InfoOpen,
		WeaponStoreOpen,
		Exiting,
		CashInAppOpen
	}
	
	/// <summary>
	/// A static field survives scene loads, so the isWhiteOrBlack preference is reset to 0 only on
	/// the first Awake in a run of the app.
	/// </summary>
	static bool isFirst = true;
	void Awake()
	{
		UnityCallSDK.U3dCallSDK(ADsID.GetSth);
		UnityCallSDK.U3dCallSDK("500");
		// Starting from 0 means CashReceive and ReviveUI_Manager treat only a status set after
		// this point as a reward.
		PlayerPrefs.SetInt ("RewardedVideoStatus", 0);
		Singleton<UnityCallSDK>.Instance.index = 0;
		Singleton<UnityCallSDK>.Instance.OpenBanner ();
		if (isFirst) 
		{
			PlayerPrefs.SetInt ("isWhiteOrBlack", 0);
			isFirst = false;
		}
		// Invoke looks the method up by name, so renaming InsertAD_01 stops the 50-second call
		// without any error.
		Invoke ("InsertAD_01", 50);
	}
	void InsertAD_01()
	{
		Singleton<UnityCallSDK>.Instance.InsertAD_01 ();
	}

	void Start () 
	{
		m_Source = gameObject.GetComponent<AudioSource>();
		Singleton<UnityCallSDK>.Instance.GetGlodsBagsFree ();
		// While Buy_WEAPON is 0, the M1911 preference is forced back to 0 on every menu start.
		if(PlayerPrefs.GetInt("Buy_WEAPON") == 0)
		{
			PlayerPrefs.SetInt("M1911",0);
		}

		if(PlayerPrefs.GetInt("Can_Show_Ads",0) == 0)
		{

		}

		Singleton<UnityCallSDK>.Instance.GetGlodsBagsOne ();
		Singleton<UnityCallSDK>.Instance.GetGlodsBagsTwo ();
		// This reads the UnityCallSDK field isWhiteOrBlack, not the preference of the same name.
		// Value 1 without isWhiteOrBlackTwo disables every button in buys, and openInappStore
		// refuses to open on the same test.
		if(Singleton<UnityCallSDK>.Instance.isWhiteOrBlack == 1 && !Singleton<UnityCallSDK>.Instance.isWhiteOrBlackTwo)
		{
			foreach(Button buy in buys)
			{
				buy.gameObject.GetComponent<Button>().interactable = false;
			}
		}
		// OpenStore is a one-shot request: it is cleared right after the store opens, so only the
		// next menu start is affected.
		if (PlayerPrefs.GetInt ("OpenStore", 0) == 1) 
		{
			autoLoadMission3  = true;
			onWeaponStoreButtonClick();
			PlayerPrefs.SetInt("OpenStore",0);
		} 
		else 
		{
			// Until atHome runs, currentMenuState keeps whatever value it had, for one second.
			Invoke("atHome",1f);
		}
		if(Singleton<UnityCallSDK>.Instance.isStartTime)
		{
			time.transform.localScale = Vector3.one;
		}
	}
	void atHome()
	{
		currentMenuState = MenuState.Home;
	}

	void Update () 
	{
		Debug.Log(PlayerPrefs.GetInt("isWhiteOrBlack"));
		if(Singleton<UnityCallSDK>.Instance.isStartTime)
		{
			Debug.Log("aaaaaaaaaaaaaaaaa"+Singleton<UnityCallSDK>.Instance.num);
			time.text = Singleton<UnityCallSDK>.Instance.num.ToString();
			// At 0 or below the free bag cooldown ends: the preference returns to 0, the timer is
			// hidden by scaling it to zero, and counting stops.
			if(Singleton<UnityCallSDK>.Instance.num <= 0)
			{
				PlayerPrefs.SetInt("isWhiteOrBlack",0);
				time.transform.localScale = Vector3.zero;
				Singleton<UnityCallSDK>.Instance.isStartTime = false;
			}
		}
		// The preference is 1 during the cooldown that GetGlodsBagsFreeSuccessed starts; any value
		// other than 0 or 1 leaves the three buttons as they are.
		if(PlayerPrefs.GetInt("isWhiteOrBlack") == 1)
		{
			GlodsBagsFreeIco.GetComponent<Button>().interactable = false;
			GlodsBagsFreeIco1.GetComponent<Button>().interactable = false;
			GlodsBagsFree.GetComponent<Button>().interactable = false;
		}
		else if(PlayerPrefs.GetInt("isWhiteOrBlack") == 0)
		{
			GlodsBagsFreeIco.GetComponent<Button>().interactable = true;
			GlodsBagsFreeIco1.GetComponent<Button>().interactable = true;
			GlodsBagsFree.GetComponent<Button>().interactable = true;
		}
	}

	public void onSettingButtonClick()									//Called when setting button is clicked from home.
	{
		currentMenuState = MenuState.SettingsOpen;
		
		homeObjects.SetActive (false);
		settingsObjects.SetActive (true);
		infoObjects.SetActive (false);
		weaponStoreObjects.SetActive (false);
		quitObjects.SetActive (false);
		cashInappObjects.SetActive (false);
	}
	public void showHomeObjects()										//Called when back/home button is clicked from any other screen.
	{
		// With autoLoadMission3 set and Sniper unlocked, the scene loads instead of the menu
		// returning home, and none of the panels change.
		if (autoLoadMission3 && PlayerPrefs.GetInt("Sniper",0)==1)
		{

			Application.LoadLevelAsync("6_Mission3");
		} 
		else
		{

			currentMenuState = MenuState.Home;
		
			homeObjects.SetActive (true);
			moreObjects.SetActive (false);
			settingsObjects.SetActive (false);
			infoObjects.SetActive (false);
			weaponStoreObjects.SetActive (false);
			quitObjects.SetActive (false);
			cashInappObjects.SetActive (false);
			autoLoadMission3 = false;
		}
	}
	public void onMoreButtonClick()										//Called when more button is clicked from home.
	{
		currentMenuState = MenuState.MoreOpen;

		homeObjects.SetActive (false);
		moreObjects.SetActive (true);
		settingsObjects.SetActive (false);
		infoObjects.SetActive (false);
		weaponStoreObjects.SetActive (false);
		quitObjects.SetActive (false);
		cashInappObjects.SetActive (false);
	}
	public void openMoreLink()											//Called when any icon box in More page is clicked.
    {
        
    }
    public void onShareButtonClick()
    {
        
    } 		//Called when share button is clicked from home.
    public void onLikeButtonClick() 
    {
        
    } 	
	/// <summary>
	/// Only infoObjects is turned on, so it appears over the weapon store, which stays active.
	/// </summary>
	public void onInfoButtonClick()										//Called when info of weapons button is clicked from weapon store.
    {
        currentMenuState = MenuState.InfoOpen;
        infoObjects.SetActive(true);
    }
	public void onWeaponStoreButtonClick()								//Called when weapon store button is clicked from home.
	{
		currentMenuState = MenuState.WeaponStoreOpen;
		
		homeObjects.SetActive (false);
		moreObjects.SetActive (false);
		settingsObjects.SetActive (false);
		infoObjects.SetActive (false);
		weaponStoreObjects.SetActive (true);
		quitObjects.SetActive (false);
		cashInappObjects.SetActive (false);
	}
	public void onQuitButtonClick()										//Called when quit button is clicked from home.
	{
		currentMenuState = MenuState.Exiting;
		
		homeObjects.SetActive (false);
		moreObjects.SetActive (false);
		settingsObjects.SetActive (false);
		infoObjects.SetActive (false);
		weaponStoreObjects.SetActive (false);
		quitObjects.SetActive (true);
		cashInappObjects.SetActive (false);
	}
	public void openInappStore()										//Called when open In-App Store button is clicked from home.
	{
		// No panel or state changes when UnityCallSDK reports isWhiteOrBlack 1 without
		// isWhiteOrBlackTwo.
		if(Singleton<UnityCallSDK>.Instance.isWhiteOrBlack == 1 && !Singleton<UnityCallSDK>.Instance.isWhiteOrBlackTwo)
		{
			return;
		}
		currentMenuState = MenuState.CashInAppOpen;
		
		homeObjects.SetActive (false);
		moreObjects.SetActive (false);
		settingsObjects.SetActive (false);
		infoObjects.SetActive (false);
		weaponStoreObjects.SetActive (false);
		quitObjects.SetActive (false);
		cashInappObjects.SetActive (true);

		autoLoadMission3 = false;
		// GlodsBagsOne holds the last claim date as year|month|day, written by GetGlodsBagsOne.
		// Any mismatch with today's year, month or day clears GlodsBagsOneClick, so bag one can be
		// claimed once per calendar day. A claim stored yesterday fails the day test and
		// re-enables the button.
		if (Singleton<UnityCallSDK>.Instance.isWhiteOrBlack == 0)
		{
			if (!string.IsNullOrEmpty(PlayerPrefs.GetString("GlodsBagsOne")))
			{
				string s = PlayerPrefs.GetString("GlodsBagsOne");
				string[] ss = s.Split('|');
				Debug.Log("=========="+s);
				Debug.Log(PlayerPrefs.GetInt("GlodsBagsOneClick"));
				if (int.Parse(ss[0]) == System.DateTime.Now.Year)
				{
					if (int.Parse(ss[1]) == System.DateTime.Now.Month)
					{
						if (int.Parse(ss[2]) == System.DateTime.Now.Day)
						{
							
						}
						else
						{
							PlayerPrefs.SetInt("GlodsBagsOneClick",0);
						}
					}
					else
					{
						PlayerPrefs.SetInt("GlodsBagsOneClick",0);
					}
				}
				else
				{
					PlayerPrefs.SetInt("GlodsBagsOneClick",0);
				}
			}
			// While claimed, the button is disabled and GlodsBagsOne1 is shown over it.
			if(PlayerPrefs.GetInt("GlodsBagsOneClick") == 0)
			{
				
				GlodsBagsOne.GetComponent<Button>().interactable = true;
				GlodsBagsOne1.SetActive(false);
			}
			else
			{
				GlodsBagsOne.GetComponent<Button>().interactable = false;
				GlodsBagsOne1.SetActive(true);
			}
		}
	}

	public GameObject GlodsBagsOne;
	public GameObject GlodsBagsOne1;
	public GameObject ico;
	public GameObject GlodsBagsTwo;
	public GameObject GlodsBagsFree;
	public GameObject GlodsBagsFreeIco;
	public GameObject GlodsBagsFreeIco1;
	public GameObject GlodsBagsFreePanel;
	public GameObject GlodsBagsOnePanel;
	public GameObject GlodsBagsTwoPanel;
	public GameObject text;
	public static bool isShop;
	public Button[] buys;
	public Text time;
	/// <summary>
	/// Shows text for five seconds; the HideGetOnce call is scheduled by name.
	/// </summary>
	public void ShowGetOnce()
	{
		text.SetActive(true);
		Invoke("HideGetOnce",5f);
	}
	public void HideGetOnce()
	{
		text.SetActive(false);
	}

	public void quitApplication()										//Called to quit from the specific screen, if yes button is clicked.
	{
		Application.Quit ();
	}

	public void openAdGame1Link()										//Called when clicked on Ad of Game 1.
	{

	}

	public void openAdGame2Link()										//Called when clicked on Ad of Game 2.
	{

	}

	public void playButtonClickSound()									//Called when clicked on any button.
	{
		if (PlayerPrefs.GetInt ("GameSound",0) == 1) 
		{
			m_Source.PlayOneShot(buttonClickAudio);
		}
	}

	public void ButtonSound_play ()										//Called when clicked on any weapon or button.
	{
		if (PlayerPrefs.GetInt ("GameSound",0) == 1) 
		{
			m_Source.PlayOneShot(pButtonClickAudio);
		}
	}

	/// <summary>
	/// fadeOutImage is shown at once, and 1_Splash starts loading only after delay seconds through
	/// loadMS.
	/// </summary>
	public void loadMissionSelectionAfter(float delay)					//Called to load scene, if yes button is clicked.
	{
		if (loadOnce == false) 
		{
			if (oneTime == false) 
			{
				oneTime = true;
			}
			loadOnce = true;
			fadeOutImage.SetActive(true);
			Invoke ("loadMS",delay);
		}
	}

	void loadMS()
	{
		Application.LoadLevelAsync ("1_Splash");
	}

	public void showRewardedVideoForCash()
	{
	}

	public void ShowWindow(GameObject go)								//Called to show any specific window from the buttons.
	{
		go.SetActive (true);
	}

	/// <summary>
	/// Called by CashReceive after it sees status 1 or 5; resetting the status stops a later poll
	/// from treating the same video as a new reward.
	/// </summary>
	public void onSuccessfulPurchase()									//Called on success of getting reward from video.
	{
		onWeaponStoreButtonClick ();
		PlayerPrefs.SetInt ("RewardedVideoStatus", 0);
	}
	/// <summary>
	/// At isWhiteOrBlack 0 the 50000 is granted here and today's date is recorded. At 2 or 3 the
	/// grant waits for the UnityCallSDK callback, and any other value does nothing.
	/// </summary>
	public void GetGlodsBagsOne()
	{
		if(Singleton<UnityCallSDK>.Instance.isWhiteOrBlack == 0)
		{
			Debug.Log("AAAAAAAAAAAA");
			GlodsBagsOne.GetComponent<Button>().interactable = false;
			// This format must match the '|' split and the three int.Parse calls in
			// openInappStore.
			string s = System.DateTime.Now.Year+"|"+System.DateTime.Now.Month+"|"+System.DateTime.Now.Day;
			PlayerPrefs.SetString("GlodsBagsOne",s);
			int num = PlayerPrefs.GetInt("TOTAL_CASH");
			PlayerPrefs.SetInt("TOTAL_CASH",num+50000);
			GlodsBagsOnePanel.SetActive(false);
			PlayerPrefs.SetInt("GlodsBagsOneClick",1);
			GlodsBagsOne1.SetActive(true);
			// GlodsBagsFreePanel and tiShi serve as the result popup, which ReStart hides one
			// second later.
			GlodsBagsFreePanel.SetActive(true);
			tiShi.text = "恭喜您获得50000金币";
			Invoke("ReStart",1f);
		}
		else if(Singleton<UnityCallSDK>.Instance.isWhiteOrBlack == 2 || Singleton<UnityCallSDK>.Instance.isWhiteOrBlack == 3)
		{
			Singleton<UnityCallSDK>.Instance.GetGlodsBagsOneCallBack(GetGlodsBagsOneSuccessed);
		}
	}
	public void GetGlodsBagsOneSuccessed()
	{
		int num = PlayerPrefs.GetInt("TOTAL_CASH");
		PlayerPrefs.SetInt("TOTAL_CASH",num+50000);
		GlodsBagsOnePanel.SetActive(false);
	}
	public void GetGlodsBagsTwo()
	{
		Singleton<UnityCallSDK>.Instance.GetGlodsBagsTwoCallBack(GetGlodsBagsTwoSuccessed);
	}
	public void GetGlodsBagsTwoSuccessed()
	{
		int num = PlayerPrefs.GetInt("TOTAL_CASH");
		PlayerPrefs.SetInt("TOTAL_CASH",num+100000);
		GlodsBagsTwoPanel.SetActive(false);
	}
	public void GetGlodsBagsFree()
	{
		Singleton<UnityCallSDK>.Instance.GetGlodsBagsFreeCallBack(GetGlodsBagsFreeSuccessed);
	}
	/// <summary>
	/// Adds 10000, shows the popup for one second and starts a 60-count cooldown. The preference
	/// set to 1 keeps the free buttons disabled in Update until UnityCallSDK.num reaches 0.
	/// </summary>
	public void GetGlodsBagsFreeSuccessed()
	{
		int num = PlayerPrefs.GetInt("TOTAL_CASH");
		PlayerPrefs.SetInt("TOTAL_CASH",num+10000);
		GlodsBagsFreePanel.SetActive(true);
		tiShi.text = "恭喜您获得10000金币";
		PlayerPrefs.SetInt("isWhiteOrBlack",1);
		Invoke("ReStart",1f);
		Singleton<UnityCallSDK>.Instance.num = 60;
		time.transform.localScale = Vector3.one;
		Singleton<UnityCallSDK>.Instance.isStartTime = true;
		Singleton<UnityCallSDK>.Instance.StartTime();
	}
	public Text tiShi;
	void ReStart()
	{
		GlodsBagsFreePanel.SetActive(false);
	}
}
