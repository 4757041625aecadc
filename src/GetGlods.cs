/*
 * Runs the free-gold and gift-bag screen, crediting coins into the TOTAL_CASH PlayerPrefs entry
 * and showing a short reward message. Claiming free gold starts a 60-step countdown held on the
 * UnityCallSDK singleton (num, isStartTime), and Update polls it each frame, keeping the three
 * free-gold icons disabled while the isWhiteOrBlack pref is 1. The daily bag writes a date stamp
 * and click flag that ShopManager reads to decide whether the bag can be claimed again.
 */
using UnityEngine;
using UnityEngine.UI;
public class GetGlods : MonoBehaviour {

	public GameObject FreeGlods;
	public GameObject openAllMaps;
	public GameObject luckyBags;

	public GameObject FreeGlodsIco;
	public GameObject FreeGlodsIco1;
	public GameObject FreeGlodsIco2;

	public Text tiShi;
	public GameObject tiShiPanel;

	public GameObject GlodsBagsOne;
	public GameObject text;
	public Text time;
	public GameObject GlodsBagsOne1;

	// Use this for initialization
	void Start () {

		Singleton<UnityCallSDK>.Instance.GetGlodsBagsFree();
		// A missing pref reads as 0, so a first run asks about maps; values other than 0 and 1
		// trigger neither call.
		if(PlayerPrefs.GetInt("OpenAllMaps") == 0){
			Singleton<UnityCallSDK>.Instance.IsOpenAllMap();
		}
		if(PlayerPrefs.GetInt("OpenAllMaps") == 1){
			Singleton<UnityCallSDK>.Instance.LuckyBags();
		}
		// The timer is shown and hidden through its scale.
		if(Singleton<UnityCallSDK>.Instance.isStartTime == true){
			time.transform.localScale = Vector3.one;
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(Singleton<UnityCallSDK>.Instance.isStartTime == true){
			
			time.text = Singleton<UnityCallSDK>.Instance.num.ToString();
			// Reaching 0 clears the pref, so the branch below re-enables the icons on the same
			// frame.
			if(Singleton<UnityCallSDK>.Instance.num <= 0){
				PlayerPrefs.SetInt("isWhiteOrBlack", 0);
				time.transform.localScale = Vector3.zero;
				Singleton<UnityCallSDK>.Instance.isStartTime = false;
			}
		}
		// This is the PlayerPrefs key, not the SDK field of the same name that GetGlodsBagsOne
		// tests.
		if(PlayerPrefs.GetInt("isWhiteOrBlack")==1){
			FreeGlodsIco.GetComponent<Button>().interactable = false;
			FreeGlodsIco1.GetComponent<Button>().interactable = false;
			FreeGlodsIco2.GetComponent<Button>().interactable = false;
		}else if(PlayerPrefs.GetInt("isWhiteOrBlack")==0){
			FreeGlodsIco.GetComponent<Button>().interactable = true;
			FreeGlodsIco1.GetComponent<Button>().interactable = true;
			FreeGlodsIco2.GetComponent<Button>().interactable = true;

		}
	}
	public void ShowWindow(GameObject go){
		go.SetActive(true);
	}
	//获得免费金币
	public void GetGlodFree(){
		// Passes GetGlodFreeed as the callback to run once the SDK step succeeds.
		Singleton<UnityCallSDK>.Instance.GetGlodsBagsFreeCallBack(GetGlodFreeed);
	}
	public void GetGlodFreeed(){
		int money = PlayerPrefs.GetInt("TOTAL_CASH");
		PlayerPrefs.SetInt("TOTAL_CASH", money+10000);
		FreeGlods.SetActive(false);
		tiShiPanel.SetActive(true);
		tiShi.text = "恭喜您获得10000金币";
		PlayerPrefs.SetInt("isWhiteOrBlack", 1);
		// The message panel is hidden again one second later by ReStart.
		Invoke("ReStart",1f);
		//倒计时
		Singleton<UnityCallSDK>.Instance.num = 60;
		time.transform.localScale = Vector3.one;
		Singleton<UnityCallSDK>.Instance.isStartTime = true;
		Singleton<UnityCallSDK>.Instance.StartTime();
	}
	public void GetGlodsBagsOne(){
		// SDK value 0 grants the bag locally; 2 or 3 defer to an SDK callback; any other value
		// does nothing.
		if(Singleton<UnityCallSDK>.Instance.isWhiteOrBlack == 0){
			GlodsBagsOne.GetComponent<Button>().interactable = false;
			string riqi = System.DateTime.Now.Year+"|"+System.DateTime.Now.Month+"|"+System.DateTime.Now.Day;
			PlayerPrefs.SetString("GlodsBagsOne",riqi);
			int money = PlayerPrefs.GetInt("TOTAL_CASH");
			PlayerPrefs.SetInt("TOTAL_CASH", money+50000);
			// Together with the "Year|Month|Day" stamp, this flag keeps the bag claimed until
			// ShopManager sees a different date.
			PlayerPrefs.SetInt("GlodsBagsOneClick", 1);
			GlodsBagsOne1.SetActive(true);
			tiShiPanel.SetActive(true);
			tiShi.text = "恭喜您获得50000金币";
			Invoke("ReStart",1f);
		}else if(Singleton<UnityCallSDK>.Instance.isWhiteOrBlack == 2||
			Singleton<UnityCallSDK>.Instance.isWhiteOrBlack == 3){			
			Singleton<UnityCallSDK>.Instance.GetGlodsBagsOneCallBack(GetGlodsBagsOneSuccessed);//获得礼包
		}
	}
	public void GetGlodsBagsOneSuccessed(){
		int money = PlayerPrefs.GetInt("TOTAL_CASH");
		PlayerPrefs.SetInt("TOTAL_CASH", money+50000);
	}
	public void ShowGetOnce(){
		text.SetActive(true);
		// Invoke finds the method by name, so renaming HideGetOnce silently breaks the hide.
		Invoke("HideGetOnce",5);
	}
	public void HideGetOnce(){
		text.SetActive(false);
	}

	/// <summary>
	/// Target of the one-second Invoke calls after each reward.
	/// </summary>
	void ReStart(){
		tiShiPanel.SetActive(false);
	}
}
