/*
 * Shows the saved TOTAL_CASH preference in mTextField once in Start, and also re-reads it every
 * frame when updateCash is InUpdate.
 */
using UnityEngine;
using UnityEngine.UI;

public class CashDisplay : MonoBehaviour 
{
	public processOptions updateCash;
	public Text mTextField;

	public enum processOptions
	{
		AtStart,
		InUpdate
	};

	void Start () 
	{
		mTextField.text = string.Empty + PlayerPrefs.GetInt ("TOTAL_CASH").ToString();
	}
	
	void Update () 
	{
		if (updateCash == processOptions.InUpdate) 
		{
			mTextField.text = string.Empty + PlayerPrefs.GetInt ("TOTAL_CASH").ToString ();
		}
	}
}
