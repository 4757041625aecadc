/*
 * Keeps at most one mission dialog open: Missions_Btn and glowImages are paired by index, so
 * opening one entry closes every other dialog and turns off its glow.
 */
using UnityEngine;

public class CloseDialogs : MonoBehaviour 
{
	public ButtonLockManager_3[] Missions_Btn;
	public GameObject[]			 glowImages;
	public GameObject tiShiPanel;

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	public void closeAllDialogs()
	{
		for (int i = 0; i < Missions_Btn.Length; i++) 
		{
			Missions_Btn [i].closeDialogAndFocus ();
			glowImages [i].SetActive (false);
		} 
		}

	public void openDialog(int number)
	{
		// Mission 4 is gated on the Sniper preference; while it is 0, tiShiPanel is shown and no
		// dialog changes.
		if(number == 4 && PlayerPrefs.GetInt("Sniper") == 0)
		{
			tiShiPanel.SetActive(true);
			return;
		}
		// The argument is 1-based, so openDialog(2) opens index 1.
		number -= 1;
		for (int i = 0; i < Missions_Btn.Length; i++) 
		{
			if (i == number) 
			{
				Missions_Btn [i].openDialogAndFocus ();
				glowImages [i].SetActive (true);
			}
			else
			{
				Missions_Btn[i].closeDialogAndFocus();
				glowImages [i].SetActive (false);
			}
		}
	}
}
