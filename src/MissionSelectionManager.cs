/*
 * Runs the mission selection screen. Awake writes unlock flags to PlayerPrefs, loadScene starts
 * one asynchronous scene load whose progress Update shows on paired images and texts, and SDK
 * callbacks unlock all maps or add cash. The chosen scene and level are kept in static fields.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MissionSelectionManager : MonoBehaviour 
{
	[Space(10)]
	public Image[] loadingImage;
	public Text[] loadingText;
	/// <summary>
	/// Makes loadScene act only on its first call for this instance.
	/// </summary>
	bool loadOnce;
	public GameObject tiShiPanel;
	void Awake()
	{
		// Level 1 always gets 1, and each Is_LevelN_Locked key also gets 1 once all maps are
		// opened.
		PlayerPrefs.SetInt("Is_Level1_Locked", 1);
		if (PlayerPrefs.GetInt("Level1")==0) {
			
			PlayerPrefs.SetInt("Level1",1);

		    }
		if (PlayerPrefs.GetInt("OpenAllMaps")==1)
		{
			PlayerPrefs.SetInt("Is_Level2_Locked", 1);
			PlayerPrefs.SetInt("Is_Level3_Locked", 1);    
			PlayerPrefs.SetInt("Is_Level4_Locked", 1);   
			PlayerPrefs.SetInt("Is_Level5_Locked", 1);  
			PlayerPrefs.SetInt("Is_Level6_Locked", 1);  
			PlayerPrefs.SetInt("Is_Level7_Locked", 1);  
			PlayerPrefs.SetInt("Is_Level8_Locked", 1);
		}

	}
	AsyncOperation loadingObject;
	[Header("Misc objects")]
	[Space(10)]
	public GameObject fadeOutImage;
	public GameObject clickDisableImage;
	public AudioClip buttonClickAudio;

	string sceneToLoad="SceneName";
	public static string sceneName;


	// Use this for initialization
	void Start () 
	{
		Time.timeScale=1;
		Singleton<UnityCallSDK>.Instance.OpenMap();
	}
	
	// Update is called once per frame
	void Update () 
	{ 
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			
				}
		if(loadingObject!=null)
		{
			for(int i=0; i<loadingImage.Length; i++)
			{
				// Each image pairs with the text at the same index, so loadingText must be at
				// least as long as loadingImage; a progress of 0.5 shows 54% and a fill of 0.54.
				loadingImage[i].fillAmount=loadingObject.progress*1.08f;
				loadingText[i].text=""+ (int) (loadingObject.progress*108) +"%";
			}
		}
	}
	public static int level = -1;
	/// <summary>
	/// Only indexes 0 to 2 are stored; any other value leaves level unchanged.
	/// </summary>
	public void LoadLevel(int index)
	{
		switch (index) 
		{
		case 0:
			level=0;
			break;
		case 1:
			level=1;
			break;
		case 2:
			level=2;
			break;
				}
	}

	public void loadScene(string sceneName)
	{
		if(!loadOnce)
		{
			loadOnce=true;
			this.sceneToLoad=sceneName;
			
			// The menu scene fades out and loads after 0.75 s; any other scene blocks clicks and
			// starts loading at once with a click sound.
			if(sceneToLoad == "2_Menu")
			{
				fadeOutImage.SetActive(true);
				Invoke("loadSce", 0.75f);
			}
			
			else
			{
				clickDisableImage.SetActive(true);
				loadSce();
				playButtonClickSound();
			}
			if (PlayerPrefs.GetInt("Can_Show_Ads",0)==0) {
				
			}
		}
	}

	void loadSce()
	{
		// The static name is set as loading starts, so it holds the scene being loaded.
		sceneName=sceneToLoad;
		loadingObject = Application.LoadLevelAsync(sceneToLoad);
	}
	
	public void playButtonClickSound()
	{
		if(PlayerPrefs.GetInt("GameSound", 0) == 1)
		{
			AudioSource.PlayClipAtPoint(buttonClickAudio, Camera.main.transform.position);
		}
	}

	public void OpenAllMaps()
	{
		Singleton<UnityCallSDK>.Instance.OpenAllMapCallBack(OpenAllMapsSuccess);

	}
	public void OpenAllMapsSuccess()
	{
		PlayerPrefs.SetInt("OpenAllMaps",1);

		if (PlayerPrefs.GetInt("OpenAllMaps")==1)
		{
			
			PlayerPrefs.SetInt("Is_Level2_Locked", 1);
			PlayerPrefs.SetInt("Is_Level3_Locked", 1);    
			PlayerPrefs.SetInt("Is_Level4_Locked", 1);   
			PlayerPrefs.SetInt("Is_Level5_Locked", 1);  
			PlayerPrefs.SetInt("Is_Level6_Locked", 1);  
			PlayerPrefs.SetInt("Is_Level7_Locked", 1);  
			PlayerPrefs.SetInt("Is_Level8_Locked", 1);
		}
		// Reloading the selection scene runs Awake again with the new flags.
		SceneManager.LoadScene("3_MissionSelection");
	}

	public void BuyLuckyGlods()
	{
		Singleton<UnityCallSDK>.Instance.LuckyBagCallBack(BuyLuckyGlodsSucced);
	}
	public void BuyLuckyGlodsSucced()
	{
		
		int tmpCoin=PlayerPrefs.GetInt("TOTAL_CASH");
		// A missing TOTAL_CASH key reads as 0, so the first purchase stores 100000.
		PlayerPrefs.SetInt("TOTAL_CASH",tmpCoin+100000);
		print(PlayerPrefs.GetInt("TOTAL_CASH"));
		
		
		// Needs an object named MissionSelectionManager that carries a GetGlods component; the
		// lucky bag is hidden after the purchase.
		GameObject.Find("MissionSelectionManager").GetComponent<GetGlods>().luckyBags.SetActive(false);
	}
}
