/*
 * Runs a health pickup. While the player stays in its trigger, it calls AddBlood on the
 * UnityCallSDK singleton and pauses the game. The SDK callback refills hit points and swaps
 * bloodWindows for bloodTiShi. AddBloodSucced then hides the pickup for 30 seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AddBlood : MonoBehaviour
{
	public float blood;
    public GameObject bloodWindows;
    public GameObject bloodTiShi;//看剧广告后的说

    /// <summary>
    /// Blocks a second prompt until Closed or ResBloodAdd clears it.
    /// </summary>
    bool isOpenBloodWindows;
	FPSPlayer player;
    bool isRes=true;
		
	void OnTriggerStay(Collider other)
	{
	  if (other.tag == "Player"&&isOpenBloodWindows==false)
        {
            Singleton<UnityCallSDK>.Instance.AddBlood();
            isOpenBloodWindows = true;
            player = other.GetComponent<FPSPlayer>();
            Time.timeScale = 0; 
        }
    }

    public void AddBloodClick()
    {
        Singleton<UnityCallSDK>.Instance.AddBloodCallBack(AddBloodCallBack);     
    } 
    public void AddBloodCallBack()
    {
        // Below 1 or at full health nothing happens; e.g. 40 of 100 becomes 100.
        if(player.hitPoints < 1)
        {
            return;
        }
        if(player.hitPoints >= player.maximumHitPoints)
        {
            return;
        }
        if (player.hitPoints < player.maximumHitPoints)
        {
            player.hitPoints = player.maximumHitPoints;
            isRes=false;
            bloodWindows.SetActive(false);
            bloodTiShi.SetActive(true);
        }
    }
    
    void OnTriggerExit(Collider other)
	{
	    if (other.tag == "Player")
	    {
                       
        }
	}
    void ResBloodAdd()
    {
        transform.localScale = new Vector3(0.5f,0.5f,0.5f);
        isOpenBloodWindows = false;
    }
    public void Closed()
    { 
       Time.timeScale = 1;
       // The flag clears one second later, so OnTriggerStay cannot prompt again at once.
       StartCoroutine(YanShi());
       bloodWindows.SetActive(false);
    }
    IEnumerator YanShi()
    {
        yield return new WaitForSeconds(1f);
        isOpenBloodWindows = false;
    }
    public void AddBloodSucced()
    {
        Time.timeScale = 1;
        // Scale zero hides the pickup, and ResBloodAdd restores it at half size after 30 unpaused
        // seconds.
        transform.localScale = Vector3.zero;
        bloodTiShi.SetActive(false);
        Invoke("ResBloodAdd",30f);
    }
}
