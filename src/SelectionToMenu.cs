/*
 * Sends the button named GetBack to the 2_Menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectionToMenu : BtnManager {

	protected override void OnStart ()
	{
		base.OnStart ();
	}

	protected override void OnBtnClick (GameObject go)
	{
		base.OnBtnClick (go);
		switch(go.name)
		{
		case "GetBack":
			SceneManager.LoadScene("2_Menu");
			break;
		}
	}
}
