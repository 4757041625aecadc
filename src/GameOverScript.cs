/*
 * Shows one end panel chosen by the stored isGameOver preference. OnActionUp switches on three
 * button names.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOverScript : MonoBehaviour 
{
	public GameObject gameOverPanel;//弹出游戏结束的面板
	public GameObject levelCompletePanel;//弹出游戏胜利的面板
	
	void Start ()
	{
		// 1 shows game over; 0, also read for an unset key, shows level complete; other values
		// change neither panel.
		if(PlayerPrefs.GetInt("isGameOver")==1){
			gameOverPanel.SetActive(true);
			levelCompletePanel.SetActive(false);
		}else if(PlayerPrefs.GetInt("isGameOver")==0){
			levelCompletePanel.SetActive(true);
			gameOverPanel.SetActive(false);
		}
	}

	void Update()
	{
		
	}

    public void OnActionUp(string btnName)
    {
        switch (btnName)
        {
            case "Replay":
                break;
            case "Home":
                break;
            case "Next":
                break;
        }
    }
}
