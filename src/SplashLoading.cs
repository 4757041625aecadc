using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading screen of scene 1_Splash. It asks the service for its loading ad and, once loading
/// is done, goes on to the mission selection, only once.
/// </summary>
public class SplashLoading : MonoBehaviour 
{
	private bool loaded=false;

	// Use this for initialization
	void Start () 
	{
		// Loading calls back at once when the loading ad is off, else on message 113 or after
		// its 10-second fallback.
		Singleton<UnityCallSDK>.Instance.Loading(onLoaded);
	}
	void onLoaded()
	{
		if(loaded)
		{
			return;
		}
		loaded=true;
		SceneManager.LoadScene("3_MissionSelection");
	}
}
