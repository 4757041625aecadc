using UnityEngine;

/// <summary>
/// Shows the head-shot text object for showTime seconds. Without a text object set, this object
/// itself is shown and hidden.
/// </summary>
public class HeadShotText : MonoBehaviour 
{
	public GameObject textObject;
	public float showTime=1.0f;

	public void showText()
	{
		textShown().SetActive(true);
		// A second head shot while the text is up restarts its time.
		CancelInvoke("hideText");
		Invoke("hideText" , showTime);
	}
	void hideText()
	{
		textShown().SetActive(false);
	}
	GameObject textShown()
	{
		if(textObject!=null)
		{
			return textObject;
		}
		return gameObject;
	}
}
