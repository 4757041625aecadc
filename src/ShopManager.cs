/*
 * Switches the menu between the weapon store and the cash in-app panels, recording which is open
 * in currentMenuState. When the SDK's isWhiteOrBlack is 1 and isWhiteOrBlackTwo is false, the buy
 * buttons are disabled and the in-app store refuses to open. When isWhiteOrBlack is 0, the
 * once-a-day gift bag button is enabled or locked from the date stamp and click flag written by
 * GetGlods.GetGlodsBagsOne.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShopManager : MonoBehaviour {
	public MenuManager_2.MenuState currentMenuState;
	public GameObject weaponStoreObjects;
	public GameObject cashInappObjects;
	public GameObject tiShiPanel;

	public Button buy;
	public Button buy2;

	public GameObject GlodsBagsOne;
	public GameObject GlodsBagsOne1;

	public void onWeaponStoreButtonClick(){
		currentMenuState = MenuManager_2.MenuState.WeaponStoreOpen;
		weaponStoreObjects.SetActive(true);
		tiShiPanel.SetActive(false);
		cashInappObjects.SetActive(false);
		if(Singleton<UnityCallSDK>.Instance.isWhiteOrBlack == 1){
			if(!Singleton<UnityCallSDK>.Instance.isWhiteOrBlackTwo){
				buy.GetComponent<Button>().interactable = false;
				buy2.GetComponent<Button>().interactable = false;
			}
			
		}
	}

	public void onSuccessfulPurchase(){
		// Reopening the store reapplies the buy-button gating before the rewarded video status is
		// reset to 0.
		onWeaponStoreButtonClick();
		PlayerPrefs.SetInt("RewardedVideoStatus",0);
	}
	
	public void showHomeObjects(){
		currentMenuState = MenuManager_2.MenuState.Loading;
		weaponStoreObjects.SetActive(false);
		cashInappObjects.SetActive(false);	
	}
	public void openInappStore(){
		// Returns before any panel changes, so whatever was open stays open.
		if(Singleton<UnityCallSDK>.Instance.isWhiteOrBlack == 1){
			if(!Singleton<UnityCallSDK>.Instance.isWhiteOrBlackTwo){
				return;
			}	
		}

		currentMenuState = MenuManager_2.MenuState.CashInAppOpen;
		weaponStoreObjects.SetActive(false);
		cashInappObjects.SetActive(true);

		if(Singleton<UnityCallSDK>.Instance.isWhiteOrBlack == 0) {
			// An empty stamp skips the date check and leaves the stored click flag, 0 if never
			// set.
			if(!string.IsNullOrEmpty(PlayerPrefs.GetString("GlodsBagsOne"))){				
				string riqi = PlayerPrefs.GetString("GlodsBagsOne");
				string[] ss = riqi.Split('|');
				print("=========="+riqi);
				print(PlayerPrefs.GetInt("GlodsBagsOneClick"));
				// Year, month and day are compared in turn; any mismatch, such as a stamp from
				// yesterday, resets the flag to 0 so the bag can be claimed again.
				if(int.Parse(ss[0]) == System.DateTime.Now.Year){
					if(int.Parse(ss[1]) == System.DateTime.Now.Month){
						if(int.Parse(ss[2]) == System.DateTime.Now.Day){
						}else{
							PlayerPrefs.SetInt("GlodsBagsOneClick", 0);
						}
					}else{
						PlayerPrefs.SetInt("GlodsBagsOneClick", 0);
					}
				}else{
					PlayerPrefs.SetInt("GlodsBagsOneClick", 0);
				}
			}
			// Flag 1 means already claimed today: the button is locked and GlodsBagsOne1 is shown.
			if(PlayerPrefs.GetInt("GlodsBagsOneClick") == 0){
				GlodsBagsOne.GetComponent<Button>().interactable = true;
				GlodsBagsOne1.SetActive(false);
			}else{
				GlodsBagsOne.GetComponent<Button>().interactable = false;
				GlodsBagsOne1.SetActive(true);
			}
		}
	}
}
