/*
 * Runs one mission. It keeps a MissionState and shows the UI group that belongs to it, and it
 * handles pausing with Escape, player damage, reviving, failure and completion. Enemy muzzle flash
 * scripts call reducePlayerHealth for each shot, and villain ones also read CurrentMissionState
 * before firing. Enemy deaths reach onEnemyDeath, and at zero the mission either completes or
 * activates the destination point. Most camera and UI changes are scheduled with Invoke delays so
 * they happen in sequence, and completion records progress in PlayerPrefs through OpenMapLevel.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class MissionManager : MonoBehaviour 
{

	/// <summary>
	/// PlayerPrefs key passed to OpenMapLevel as the next mission; a completion at level index 0
	/// sets it to 1.
	/// </summary>
	public string nextMissionToUnlockPref="Is_Level1_Locked";
	/// <summary>
	/// Seconds onMissionComplete waits before showing the completion UI and the main canvas.
	/// </summary>
	public float completionDelay=2.0f;

	/// <summary>
	/// Count of enemies still alive, lowered by onEnemyDeath. When it is 0, a revive also places
	/// the player at playerFightPosition instead of playerRespawnPosition.
	/// </summary>
	public int totalEnemies=5;

	[Space(10, order = 0)]
	[Header("General Options", order = 1)]
	[Space(5, order = 2)]
	public GameObject entryCamera;//The camera that is activated when the game first starts

	/// <summary>
	/// Filled by a scene search in Awake, and searched again once two or fewer enemies remain.
	/// </summary>
	public Enemy[] enemies;

	public float entryCameraLifeTime=4.0f;

	[Space(10, order = 3)]
	public Villain hasVillain=Villain.No;
	public GameObject villain;
	public GameObject villainEntryCamera;
	public GameObject destinationPoint;
	public Vector3 playerFightPosition;

	public float playerDamageAmount=100.0f;//The damage that the player receive. Its the damage that enemies cause, based on their firing times. Every certain number of frames, the player receive this damage

	[Space(10, order = 4)]
	[Header("UI Objects", order = 5)]
	[Space(5, order = 6)]
	public MissionState CurrentMissionState;

	[Space(10, order = 7)]
	public GameObject gamePlayObjects;//The object that has all UI elements and objects needed when the game is being Played
	public GameObject pauseObjects;//The object that has all UI elements and objects needed when the game is Paused
	public GameObject missionFailObjects;//The object that has all UI elements and objects needed when the Mission is Failed
	public GameObject missionCompleteObjects;//The object that has all UI elements and objects needed when the Mission is Completed
	public GameObject revivingObjects;//The object that has all UI elements and objects needed when the player wants to revive
	public GameObject radar;

	[Space(10, order = 8)]
	public GameObject mainCanvas;
	public GameObject playerHealthForeGround;
	public Text healthPercentageTextView;

	[Space(10, order = 9)]
	[Header("Player Related", order = 10)]
	[Space(5, order = 11)]
	public CanRevive PlayerRevival;
	public GameObject fps_player;//The player GameObject

	public Vector3 playerRespawnPosition;

	private FPSPlayer playerHealthScript;//The script that determines the player's health

	public GameObject deathCamera;
	public GameObject actionCamera;

	public bool isActionCam=true;
	public bool isMission1;
	private bool isPlayerAlive=true;

	[Space(10, order = 12)]
	[Header("For Mission1 Only", order = 13)]
	[Space(5, order = 14)]
	public Mission1HoMovePause hoMoveControllerScript;

	public enum MissionState
	{
		EntryScene,
		Playing,
		Paused,
		MissionFailed,
		MissionCompleted,
		Reviving
	};

	public enum CanRevive
	{
		Enabled,
		Disabled
	};

	public enum Villain
	{
		No,
		Yes
	};

	void Awake () 
	{
		// Each alive enemy overwrites the camera target, so the action camera ends up following
		// the last alive enemy in the array.
		enemies = FindObjectsOfType(typeof(Enemy)) as Enemy[] ;


		for (int i=0; i<enemies.Length; i++) 
		{
			if(enemies[i].isAlive==true)
			{
				actionCamera.GetComponent<SmoothFollowCS>().target=enemies[i].actionCamTarget;
			}	
		}

		playerHealthScript=fps_player.GetComponent<FPSPlayer>();

		// Clears the rewarded video flag at scene start; onSuccessfulRevive clears it again after
		// a revive.
		PlayerPrefs.SetInt("RewardedVideoStatus",0);
		if(PlayerPrefs.GetInt("Can_Show_Ads",0)==0)
		{
		}
			
	}

	public Text helthValue;

	public GameObject luckyBags;

	public GameObject resurgence;

	public GameObject spris;

	public GameObject tiShiPanel;
	
	// Use this for initialization
	void Start () 
	{
		Init();
		// Scheduled through Invoke rather than called directly, so the UI refresh runs after Start
		// has returned.
		Invoke("enableCurrentStateObjects",0);

		if(CurrentMissionState==MissionState.EntryScene)
		{
			showEntrySceneObjects();
		}
	}

	/// <summary>
	/// Hit points given back on a revive, set by Init from the difficulty.
	/// </summary>
	public float helth;

	/// <summary>
	/// Number of reducePlayerHealth calls per applied hit. With 20, call 1 deals damage, calls 2 to
	/// 19 do nothing, call 20 resets the counter, and call 21 deals damage again.
	/// </summary>
	int ratio;
	/// <summary>
	/// Sets up difficulty from MissionSelectionManager.level: 0, 1 or 2 choose the damage ratio,
	/// the player's hit points and revive health, and the hoMove speed of "FPS Main" and "Heli"
	/// when those objects exist. Any other value leaves ratio at 0, so the counter is never reset
	/// and only the first hit is applied.
	/// </summary>
	void Init()
	{
		GameObject mainFPS,HeliGO;
		switch (MissionSelectionManager.level) {
		case 0:
			ratio = 20;
			helth = 2000.0f;
			playerHealthScript.hitPoints = 2000.0f;
			playerHealthScript.maximumHitPoints = 2000.0f;
			mainFPS = GameObject.Find ("FPS Main");
			
			if (mainFPS != null) {
				hoMove hoScript = mainFPS.GetComponent<hoMove> ();
				if (hoScript != null) {
					hoScript.speed = 3.0f;
				}
			}
			HeliGO = GameObject.Find ("Heli");

			if (HeliGO != null) {
				hoMove hoScript = HeliGO.GetComponent<hoMove> ();
				if (hoScript != null) {
					hoScript.speed = 3.0f;
				}
			}

			break;
		case 1:
			ratio = 15;
			helth = 1000.0f;
			playerHealthScript.hitPoints = 1000.0f;
			playerHealthScript.maximumHitPoints = 1000.0f;
			mainFPS = GameObject.Find ("FPS Main");
			
			if (mainFPS != null) {
				hoMove hoScript = mainFPS.GetComponent<hoMove> ();
				if (hoScript != null) {
					hoScript.speed = 4.0f;
				}
			}
			HeliGO = GameObject.Find ("Heli");
			
			if (HeliGO != null) {
				hoMove hoScript = HeliGO.GetComponent<hoMove> ();
				if (hoScript != null) {
					hoScript.speed = 4.0f;
				}
			}

			break;
		case 2:
			ratio = 10;
			helth = 1000.0f;
			playerHealthScript.hitPoints = 1000.0f;
			playerHealthScript.maximumHitPoints = 1000.0f;
			mainFPS = GameObject.Find ("FPS Main");
			
			if (mainFPS != null) {
				hoMove hoScript = mainFPS.GetComponent<hoMove> ();
				if (hoScript != null) {
					hoScript.speed = 5.0f;
				}
			}
			HeliGO = GameObject.Find ("Heli");
			
			if (HeliGO != null) {
				hoMove hoScript = HeliGO.GetComponent<hoMove> ();
				if (hoScript != null) {
					hoScript.speed = 5.0f;
				}
			}
			
			break;
		
	}
	}



	// Update is called once per frame
	void Update()
	{

		// Health as a 0 to 1 fraction drives the bar; for example 1500 of 2000 gives a fill of
		// 0.75 and the text "75%".
		playerHealthForeGround.GetComponent<Image>().fillAmount=playerHealthScript.hitPoints/playerHealthScript.maximumHitPoints;
		healthPercentageTextView.text=string.Empty+((playerHealthScript.hitPoints/playerHealthScript.maximumHitPoints)*100)+"%";

		// Escape only switches between Playing and Paused; in every other state it does nothing.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(CurrentMissionState==MissionState.Playing)
			{
				onPause();
			}
			else if(CurrentMissionState==MissionState.Paused)
			{
				onResume();
			}
		}
	}



	/// <summary>
	/// Each state turns its own UI group on and the other groups off. The radar is shown only while
	/// Playing. The completed and reviving states also notify the SDK each time they are applied.
	/// </summary>
	private void enableCurrentStateObjects()
	{
		switch(CurrentMissionState)
		{
			
		case MissionState.EntryScene:
			gamePlayObjects.SetActive(false);
			pauseObjects.SetActive(false);
			missionFailObjects.SetActive(false);
			missionCompleteObjects.SetActive(false);
			revivingObjects.SetActive(false);

			radar.SetActive(false);

			break;
		case MissionState.Playing:
			gamePlayObjects.SetActive(true);
			pauseObjects.SetActive(false);
			missionFailObjects.SetActive(false);
			missionCompleteObjects.SetActive(false);
			revivingObjects.SetActive(false);

			radar.SetActive(true);

			break;
		case MissionState.Paused:
			gamePlayObjects.SetActive(false);
			pauseObjects.SetActive(true);
			missionFailObjects.SetActive(false);
			missionCompleteObjects.SetActive(false);
			revivingObjects.SetActive(false);

			radar.SetActive(false);

			break;
		case MissionState.MissionFailed:
			gamePlayObjects.SetActive(false);
			pauseObjects.SetActive(false);
			missionFailObjects.SetActive(true);
			missionCompleteObjects.SetActive(false);
			revivingObjects.SetActive(false);

			radar.SetActive(false);

			break;
		case MissionState.MissionCompleted:
			gamePlayObjects.SetActive(false);
			pauseObjects.SetActive(false);
			missionFailObjects.SetActive(false);
			missionCompleteObjects.SetActive(true);
			revivingObjects.SetActive(false);

			radar.SetActive(false);
			UnityCallSDK.Instance.GameSuccessed ();
			UnityCallSDK.Instance.LuckyBags ();
			break;
		// Reviving reuses the failure UI and asks the SDK to show its revive offer.
		case MissionState.Reviving:
			gamePlayObjects.SetActive(false);
			pauseObjects.SetActive(false);
			missionFailObjects.SetActive(true);
			missionCompleteObjects.SetActive(false);
			UnityCallSDK.Instance.GameFailedIsResurgence ();

			radar.SetActive(false);

			break;
		}

	}

	/// <summary>
	/// The revive only happens if the SDK later invokes ResurgenceSucced.
	/// </summary>
	public void Resurgence()
	{
		UnityCallSDK.Instance.GameFailedIsResurgenceCallBack (ResurgenceSucced);
	}

	/// <summary>
	/// Revives the player, then shows tiShiPanel with time frozen; ClosedTiShi sets timeScale back
	/// to 1.
	/// </summary>
	public void ResurgenceSucced()
	{
		this.SuccessfulRevive ();
		resurgence.SetActive (false);
		tiShiPanel.SetActive (true);
		Time.timeScale = 0;
	}

	public void ClosedTiShi()
	{
		Time.timeScale = 1;
		tiShiPanel.SetActive (false);
	}
	public void BuyLuckyGlods()
	{
		UnityCallSDK.Instance.LuckyBagCallBack (BuyLuckyGlodsSucced);
	}

	/// <summary>
	/// Adds 100000 to TOTAL_CASH; a missing key reads as 0, so the first purchase stores 100000.
	/// </summary>
	public void BuyLuckyGlodsSucced()
	{
		int currentGals=PlayerPrefs.GetInt("TOTAL_CASH");
		PlayerPrefs.SetInt("TOTAL_CASH",currentGals+100000);
		luckyBags.SetActive(false);
	}

	public void onPause()
	{
		print("Game Paused");

		// If the action camera is showing, it is closed and the player rig restored before
		// pausing.
		if(actionCamera.activeInHierarchy==true)
		{
			disableActionCamera();
			activateMainFPS();
		}
			
		// Cuts a running villain intro short so the pause menu isn't shown over it.
		if(hasVillain==Villain.Yes)
		{
			if(villainEntryCamera.activeInHierarchy==true)
			{
				disableVillainEntryObjects();
			}
		}

		// The state must be set before the refresh is scheduled so that it reads Paused.
		CurrentMissionState=MissionState.Paused;
		Invoke("enableCurrentStateObjects",0f);

		if(isMission1==true)
		{
			disableHeliAndFPSMovement();
		}
		UnityCallSDK.Instance.PushGame ();
	}

	public void onResume()
	{
		print("Game Resumed");

		CurrentMissionState=MissionState.Playing;
		Invoke("enableCurrentStateObjects",0);

		if(isMission1==true)
		{
			enableHeliAndFPSMovement();
		}

		if(PlayerPrefs.GetInt("Can_Show_Ads",0)==0)
		{
		}
	}

	/// <summary>
	/// Failure sequence: the death camera turns on at once, the player rig turns off after 0.2 s,
	/// and the failure UI and canvas appear at 4 s, followed by the ad method at 4.25 s.
	/// </summary>
	public void onMissionFail()
	{
		print("Mission Failed");
		deathCamera.SetActive(true);
		mainCanvas.SetActive(false);
		Invoke("deactivateMainFPS",0.2f);
		CurrentMissionState=MissionState.MissionFailed;
		Invoke("enableCurrentStateObjects",4f);
		Invoke("enableMainCanvas",4f);

		Invoke("showHeyzappAdAndBanner",4.25f);

	}


	/// <summary>
	/// Progress is recorded based on the scene name; an unlisted scene records nothing but still
	/// completes.
	/// </summary>
	public void onMissionComplete()
	{
	

		switch(MissionSelectionManager.sceneName)
		{
		case "4_Mission1":
			OpenMapLevel("4_Mission1", "Level1", nextMissionToUnlockPref,"Level2", MissionSelectionManager.level);
			break;
		case "5_Mission2":
			OpenMapLevel("5_Mission2","Level2" ,nextMissionToUnlockPref,"Level3",MissionSelectionManager.level);
			break;
		case "6_Mission3":
			OpenMapLevel("6_Mission3", "Level3",nextMissionToUnlockPref,"Level4", MissionSelectionManager.level);
			break;
		case "7_Mission4":
			OpenMapLevel("7_Mission4","Level4" ,nextMissionToUnlockPref,"Level5",MissionSelectionManager.level);
			break;
		case "8_Mission5":
			OpenMapLevel("8_Mission5","Level5" ,nextMissionToUnlockPref,"Level6" ,MissionSelectionManager.level);
			break;
		case "9_Mission6":
			OpenMapLevel("9_Mission6", "Level6",nextMissionToUnlockPref,"Level7",MissionSelectionManager.level);
			break;
		case "10_Mission7":
			// Null arguments mean the last mission unlocks nothing further.
			OpenMapLevel("10_Mission7", "Level7",null,null ,MissionSelectionManager.level);
			break;
		}


		CurrentMissionState=MissionState.MissionCompleted;
		Invoke("enableCurrentStateObjects",completionDelay);
		Invoke("enableMainCanvas",completionDelay);
	}


	/// <summary>
	/// Records completion of `level` in PlayerPrefs. Index 0 sets it to 2 and unlocks the next
	/// mission, unless it already holds 3. Index 1 sets it to 3. Index 2 writes nothing. For
	/// example, Level2 = 0 won at index 0 gives Level2 = 2, the next-mission key = 1, and Level3 =
	/// at least 1. A later win at index 0 with Level2 = 3 changes nothing.
	/// </summary>
	void OpenMapLevel(string currentScene, string level,string nextScene,string nextLevel,int indexLevel)
	{
		switch(indexLevel)
		{
		
		case 0:
			if(PlayerPrefs.GetInt(level) != 3)
			{
				PlayerPrefs.SetInt(level, 2);
				
				if(nextScene != null)
				{
					PlayerPrefs.SetInt(nextScene, 1);
					// A replay keeps the stages already opened in the next mission.
					PlayerPrefs.SetInt(nextLevel, Mathf.Max(1, PlayerPrefs.GetInt(nextLevel)));
				}
			}
		break;
		
		case 1:
			if(PlayerPrefs.GetInt(level) != 3)
			{
				PlayerPrefs.SetInt(level, 3);
			}
		break;

		case 2:
			if(nextScene != null)
			{
			}
			break;
		}
	}


	void showUnityAdAndBanner()
	{
		if(PlayerPrefs.GetInt("Can_Show_Ads",0)==0)
		{
		}
	}

	void showHeyzappAdAndBanner()
	{
		if(PlayerPrefs.GetInt("Can_Show_Ads",0)==0)
		{
		}
	}

	/// <summary>
	/// Entry cutscene: the entry camera is on and the canvas is hidden. The player rig is switched
	/// off everywhere except mission 1.
	/// </summary>
	void showEntrySceneObjects()
	{
		entryCamera.SetActive(true);
		mainCanvas.SetActive(false);

		if(isMission1==false)
		{
			Invoke("deactivateMainFPS",0f);
		}
	}


	/// <summary>
	/// Ends the entry cutscene. disableEntryCamera must run first because it sets Playing, which
	/// the UI refresh then shows.
	/// </summary>
	public void disableEntrySceneObjects()
	{
		disableEntryCamera();
		enableCurrentStateObjects();
		enableMainCanvas();
		activateMainFPS();
	}

	void disableEntryCamera()
	{
		entryCamera.SetActive(false);
		CurrentMissionState=MissionState.Playing;
	}


	/// <summary>
	/// Called for each enemy shot. Damage is counted through healthDecrementCounter, so only one
	/// call in every ratio calls reaches the player.
	/// </summary>
	public void reducePlayerHealth()
	{
		if(isPlayerAlive==true)
		{
			healthDecrementCounter++;
			if (healthDecrementCounter == 1) {
				// If this hit would leave the player at 1 point or less, the player revives or
				// dies instead of taking the damage; an open revive offer is not made again.
				if (playerHealthScript.hitPoints <= (playerDamageAmount + 1.0f)) {
					if (PlayerRevival == CanRevive.Enabled && CurrentMissionState != MissionState.Reviving) {
						giveReviveOption ();
					} else if (PlayerRevival == CanRevive.Disabled) {
						onDeath ();
					}
				} else {
					print ("REDUCE PLAYER HEALTH");
					playerHealthScript.ApplyDamage (playerDamageAmount, null, false);
				}
			} else if (healthDecrementCounter == ratio) {
				healthDecrementCounter = 0;
			}
		}

	}

	private int healthDecrementCounter;

	/// <summary>
	/// Resets input and enters Reviving. While in this state, further lethal hits do nothing until
	/// the player revives or dies.
	/// </summary>
	void giveReviveOption()
	{
		fps_player.GetComponent<InputControl>().resetAllControls();
		CurrentMissionState=MissionState.Reviving;
		Invoke("enableCurrentStateObjects",0);

		if(isMission1==true)
		{
			disableHeliAndFPSMovement();
		}
	}

	/// <summary>
	/// Clearing isPlayerAlive stops all later damage. From reducePlayerHealth, hit points are at
	/// most damage + 1, so damage + 2 always kills: for example 101 remaining against 100 + 2 =
	/// 102.
	/// </summary>
	public void onDeath()
	{
		isPlayerAlive=false;
		print("REDUCE PLAYER HEALTH");
		playerHealthScript.ApplyDamage(playerDamageAmount+2.0f,null,false);
		
		onMissionFail();
	}

	public void SuccessfulRevive()
	{
		onSuccessfulRevive (helth);
	}

	/// <summary>
	/// Restores health and moves the player back. Once no enemies remain, the player goes to the
	/// villain fight position.
	/// </summary>
	public void onSuccessfulRevive(float healthPoints)
	{
		print("Player Revived!");

		playerHealthScript.hitPoints=healthPoints;

		if(totalEnemies==0)
		{
			fps_player.transform.localPosition=playerFightPosition;
		}
		else
		{
			fps_player.transform.localPosition=playerRespawnPosition;
		}

		CurrentMissionState=MissionState.Playing;
		Invoke("enableCurrentStateObjects",0);
		PlayerPrefs.SetInt("RewardedVideoStatus",0);

		if(isMission1==true)
		{
			enableHeliAndFPSMovement();
		}
	}

	public void showRewardedVideoForHealth()
	{
	} 

	/// <summary>
	/// At two or fewer enemies the list is searched again and the action camera aimed at an alive
	/// one. At zero the action camera plays after 0.15 s. Then the mission completes, or with a
	/// villain the destination point appears. Every call at or below zero repeats that last step.
	/// </summary>
	public void onEnemyDeath()
	{
		totalEnemies--;
		if(totalEnemies<=2)
		{
			enemies = FindObjectsOfType(typeof(Enemy)) as Enemy[] ;
			for (int i=0; i<enemies.Length; i++) 
			{
				if(enemies[i].isAlive==true)
				{
					actionCamera.GetComponent<SmoothFollowCS>().target=enemies[i].actionCamTarget;
				}	
			}
		}

		if(totalEnemies==0)
		{
			if(isActionCam==true)
			{
				Invoke("enableActionCamera",0.15f);
			}
		}

		if(totalEnemies<=0)
		{

			if(hasVillain==Villain.No)
			{
				onMissionComplete();

			}
			else if(hasVillain==Villain.Yes)
			{
				//activate destination point

				destinationPoint.SetActive(true);
				

			}

		}
	}

	/// <summary>
	/// Villain intro: the villain, the intro camera and a hidden canvas replace the player rig
	/// until disableVillainEntryObjects runs after entryCameraLifeTime seconds.
	/// </summary>
	public void enableVillainFightObjects()
	{
		villain.SetActive(true);

		deactivateMainFPS();
		mainCanvas.SetActive(false);
		villainEntryCamera.SetActive(true);
		Invoke("disableVillainEntryObjects",entryCameraLifeTime);
	}

	/// <summary>
	/// Restores the canvas and player rig after the intro and places the player at
	/// playerFightPosition; onPause also calls it to cut the intro short.
	/// </summary>
	private void disableVillainEntryObjects()
	{

		mainCanvas.SetActive(true);

		activateMainFPS();
		mainCanvas.SetActive(true);
		villainEntryCamera.SetActive(false);
		fps_player.GetComponent<InputControl>().resetAllControls();
		fps_player.transform.localPosition=playerFightPosition;
	}

	private void enableMainCanvas()
	{
		mainCanvas.SetActive(true);
	}


	public void disableHeliAndFPSMovement()
	{
		hoMoveControllerScript.disable_hoMove();
	}

	public void enableHeliAndFPSMovement()
	{
		hoMoveControllerScript.enable_hoMove();
	}

	/// <summary>
	/// Input is reset before the root object is disabled, so no held control survives; disabling
	/// the root hides the whole player hierarchy.
	/// </summary>
	public void deactivateMainFPS()
	{
		if(isMission1==true)
		{
			disableHeliAndFPSMovement();
		}

		fps_player.GetComponent<InputControl>().resetAllControls();
		fps_player.transform.root.gameObject.SetActive(false);
		
	}

	public void activateMainFPS()
	{

		fps_player.GetComponent<InputControl>().resetAllControls();
		fps_player.transform.root.gameObject.SetActive(true);
	}

	/// <summary>
	/// Kill-cam timeline: the player rig turns off at once and back on at 2 s; at 3 s the camera
	/// closes and the canvas returns.
	/// </summary>
	private void enableActionCamera()
	{
		mainCanvas.SetActive(false);
		actionCamera.SetActive(true);
		Invoke("deactivateMainFPS",0);
		Invoke("activateMainFPS",2.0f);
		Invoke("disableActionCamera",3.0f);
	
	}

	private void disableActionCamera()
	{
		mainCanvas.SetActive(true);	
		actionCamera.SetActive(false);
		fps_player.GetComponent<InputControl>().resetAllControls();

	}


	public void loadScene(string sceneName)
	{
		if(PlayerPrefs.GetInt("Can_Show_Ads",0)==0)
		{
		}
		Application.LoadLevel(sceneName);

	}
}
