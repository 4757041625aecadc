/*
 * Drives the mission scenes through the shared GameTest host and checks game state, panels,
 * cameras, saved preferences and plugin traffic. PlayTest wraps the host's lookups, frame stepping
 * and console commands into helpers. MissionTests opens a mission, acts, advances simulated time
 * with Wait or Frames, and then asserts. Plugin replies are seeded in U3dPlugin.replies before
 * play, and U3dPlugin.paid is set just before the tap that should succeed. Health and soldiers are
 * looked up afresh on each call, so the helpers see the current scene's objects.
 */
using System.Globalization;
using System.Linq;
using com.obritra.sdk;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = MissionManager.MissionState;
using Pose = SoldierAnimation.soldierAnimation;

/// <summary>Helpers of the mission tests: the player, the soldiers, moves, kills and frames.</summary>
public abstract class PlayTest : GameTest
{
	/// <summary>
	/// Looks the player up again on every access, so it still works after a scene reload; the tests
	/// both read and assign hitPoints through it.
	/// </summary>
	protected static FPSPlayer Health
	{
		get { return Find("Player").GetComponent<FPSPlayer>(); }
	}

	protected static Enemy Soldier(string name)
	{
		return Find(name).GetComponent<Enemy>();
	}

	protected static Pose PoseOf(string name)
	{
		// Reads the soldier's current animation pose, which the asserts compare against Pose
		// values.
		return Find(name).GetComponent<SoldierAnimation>().soldierCurrentAnimationState;
	}

	/// <summary>
	/// Steps the host n frames of one thirtieth of a second each, so Frames(30) advances one
	/// simulated second.
	/// </summary>
	protected static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
			Host.Frame(1 / 30f);
	}

	protected void GoTo(float x, float y, float z)
	{
		// Formats with the invariant culture so fractional coordinates print with a period on any
		// locale; the command's reply must begin with "player at".
		Assert.StartsWith("player at", Do(string.Format(CultureInfo.InvariantCulture, "goto {0} {1} {2}", x, y, z)));
	}

	protected void Shoot(params string[] names)
	{
		// Each name must answer "hit", so a missing or already dead target fails the test at once.
		foreach (string name in names)
			Assert.StartsWith("hit", Do("shoot " + name));
	}

	/// <summary>Kills every soldier; a third one comes when the second dies.</summary>
	protected void KillAll()
	{
		Shoot("Enemy1", "Enemy2");
		// Two frames give the third soldier time to activate after the second death, before the
		// scan looks for it.
		Frames(2);
		// Scans every object because only some missions have a third soldier; where it is absent
		// or inactive, nothing more is shot.
		foreach (GameObject go in Host.Objects())
			if (go.name == "Enemy3" && go.activeInHierarchy)
				Shoot("Enemy3");
	}

	/// <summary>Enemy fire reaching the mission manager n times.</summary>
	protected static void Hits(int n)
	{
		// Calls the mission manager directly, with no soldier or animation involved.
		for (int i = 0; i < n; i++)
			Mission.reducePlayerHealth();
	}

	/// <summary>The first hit of a damage cycle with the player one point above the damage.</summary>
	protected static void FatalHit()
	{
		// 101 minus the 100-point damage leaves 1; the frame afterwards lets the manager react,
		// and the tests then expect the Reviving state.
		Health.hitPoints = 101;
		Hits(1);
		Frames(1);
	}
}

/// <summary>Jobs 18-29: the missions, 4_Mission1 ... 10_Mission7.</summary>
public class MissionTests : PlayTest
{
	/// <summary>
	/// Rows give stage, starting health, ride speed, hits per damage cycle and the expected HUD
	/// percent. Stage 1 traced: from 1000 health, 15 hits cost only 100 (900). The 16th opens a new
	/// cycle and costs 100 more (800), so the HUD shows "80%" and the fill is 0.8.
	/// </summary>
	[Theory]
	[InlineData(0, 2000f, 3f, 20, "90%")]
	[InlineData(1, 1000f, 4f, 15, "80%")]
	[InlineData(2, 1000f, 5f, 10, "80%")]
	public void StageSetsHealthDamageCycleAndRideAfterTheEntryCamera(int stage, float health, float speed, int ratio, string percent)
	{
		MissionSelectionManager.level = stage;
		MissionSelectionManager.sceneName = Scenes.Mission(1);
		Open(Scenes.Mission(1));
		Assert.Equal(State.EntryScene, Mission.CurrentMissionState);
		Assert.True(Shown("Entry Camera"));
		Assert.False(Shown("Canvas"));
		// The entry camera holds the EntryScene state for about six seconds; 6.2 leaves a margin
		// before Playing is checked.
		Wait(6.2f);
		Assert.Equal(State.Playing, Mission.CurrentMissionState);
		Assert.True(Shown("GamePlay"));
		Assert.Equal(health, Health.hitPoints);
		Assert.Equal(health, Health.maximumHitPoints);
		Assert.Equal("100%", TextOf("HealthPercent"));
		Assert.Equal(speed, Find("FPS Main").GetComponent<hoMove>().speed);
		Assert.Equal(speed, Find("Heli").GetComponent<hoMove>().speed);
		Hits(ratio);
		Assert.Equal(health - 100, Health.hitPoints);
		Hits(1);
		Assert.Equal(health - 200, Health.hitPoints);
		Frames(1);
		Assert.Equal(percent, TextOf("HealthPercent"));
		// Compared to four decimals because the fill is a float ratio.
		Assert.Equal((health - 200) / health, Find("HealthBar").GetComponent<Image>().fillAmount, 4);
	}

	[Fact]
	public void BackKeyPausesWithTheRideHeldAndResumes()
	{
		// Seeds the reply for request code 105; pausing must send it as "105,strNull,strNull".
		U3dPlugin.replies["105"] = "1";
		Play(1, 0);
		Transform ride = Find("FPS Main").transform;
		Host.Press(KeyCode.Escape);
		Frames(2);
		Assert.Equal(State.Paused, Mission.CurrentMissionState);
		Assert.True(Shown("PausePanel"));
		Assert.False(Shown("GamePlay"));
		Assert.Contains("105,strNull,strNull", U3dPlugin.requests);
		// Positions are captured after pausing; a second of waiting must then leave both the ride
		// and the helicopter unmoved.
		Vector3 held = ride.position;
		Vector3 heli = Find("Heli").transform.position;
		Wait(1);
		Assert.Equal(held, ride.position);
		Assert.Equal(heli, Find("Heli").transform.position);
		Host.Press(KeyCode.Escape);
		Frames(2);
		Assert.Equal(State.Playing, Mission.CurrentMissionState);
		Assert.True(Shown("GamePlay"));
		Assert.False(Shown("PausePanel"));
		Wait(0.5f);
		// Half a second after resuming, the ride must have moved again, which shows the hold was
		// released.
		Assert.NotEqual(held, ride.position);
	}

	[Fact]
	public void SightingWakesTheSoldierAndItsLinkAndTheSecondDeathBringsTheThird()
	{
		Play(3, 0);
		Assert.False(Shown("Enemy3"));
		Vector3 first = Find("Enemy1").transform.position;
		// Places the player eight units behind the first soldier on the z axis, inside its sight.
		GoTo(first.x, 0, first.z - 8);
		Frames(1);
		// Both soldiers leave Idle, so sighting one also wakes its linked partner.
		Assert.NotEqual(Enemy.currentState.Idle, Soldier("Enemy1").enemyCurrentState);
		Assert.NotEqual(Enemy.currentState.Idle, Soldier("Enemy2").enemyCurrentState);
		// The sighting trigger is inactive once the sighting has happened.
		Assert.False(Soldier("Enemy1").GetComponentsInChildren<EnemySightingIntelligence>(true)[0].gameObject.activeSelf);
		Wait(1.5f);
		Assert.Equal(Pose.Shoot, PoseOf("Enemy1"));
		Assert.Equal(Pose.Shoot, PoseOf("Enemy2"));
		// The animator parameter value 5 goes with the Shoot pose.
		Assert.Equal(5, Find("Enemy1").GetComponent<Animator>().GetInteger("CurrentState"));
		Shoot("Enemy2");
		Frames(1);
		// Killing the second soldier activates the hidden third one on the next frame.
		Assert.True(Shown("Enemy3"));
	}

	[Fact]
	public void SoldierFireHurtsOnTheFirstOfEveryTenShotsAndItsFlashesFade()
	{
		// Stage 2 damages on one hit in ten, so 1000 health drops to 900 in the first three
		// seconds of fire and stays there for the next three.
		Play(2, 2);
		Shoot("Enemy2");
		Wait(3);
		Assert.Equal(Pose.Shoot, PoseOf("Enemy1"));
		Assert.Equal(900f, Health.hitPoints);
		Wait(3);
		Assert.Equal(900f, Health.hitPoints);
		MuzzleFlash[] flashes = Soldier("Enemy1").GetComponentsInChildren<MuzzleFlash>();
		Assert.True(flashes.Length > 5);
		// The first flash has faded to zero alpha while the newest one is still visible.
		Assert.Equal(0f, flashes[0].GetComponent<MeshRenderer>().material.GetColor("_TintColor").a);
		Assert.True(flashes[flashes.Length - 1].GetComponent<MeshRenderer>().material.GetColor("_TintColor").a > 0);
		// With 101 left, the next damaging hit within two seconds must bring up the revive offer.
		Health.hitPoints = 101;
		Wait(2);
		Assert.Equal(State.Reviving, Mission.CurrentMissionState);
		Assert.True(Shown("FailPanel"));
	}

	[Fact]
	public void KillsCountDownToTheSlowMotionActionCameraAndCompletion()
	{
		// Sound must be on for the death sound to appear in the log.
		PlayerPrefs.SetInt("GameSound", 1);
		Play(2, 0);
		Enemy first = Soldier("Enemy1");
		Assert.StartsWith("head shot", Do("headshot Enemy1"));
		Assert.False(first.isAlive);
		Assert.Equal(Pose.Die, PoseOf("Enemy1"));
		Assert.False(first.GetComponent<Animator>().enabled);
		Assert.Contains(log, l => l.StartsWith("[sound] Death1 on Enemy1"));
		// The gun is detached from the body and dropped to the ground plane.
		Assert.Null(first.M4GunRef.transform.parent);
		Assert.Equal(0f, first.M4GunRef.transform.position.y);
		Assert.True(first.myHeadTextScript.textObject.activeSelf);
		// One soldier remains. totalEnemies counts down with each kill, and reaching zero
		// completes the mission on that same call.
		Assert.Equal(1, Mission.totalEnemies);
		Wait(1.1f);
		Assert.False(first.myHeadTextScript.textObject.activeSelf);
		Shoot("Enemy2");
		Assert.Equal(State.MissionCompleted, Mission.CurrentMissionState);
		Wait(0.3f);
		Assert.True(Shown("Action Camera"));
		Assert.False(Shown("FPS Main"));
		// Within 0.3 s the action camera replaces the player view and time slows below 0.2.
		Assert.True(Time.timeScale < 0.2f);
		Assert.False(Shown("CompletePanel"));
		// After about six more seconds the complete panel shows and normal speed returns; six
		// seconds after that, the dead soldier is removed.
		Wait(6);
		Assert.True(Shown("CompletePanel"));
		Assert.Equal(1f, Time.timeScale);
		Wait(6);
		Assert.DoesNotContain(Host.Objects(), go => go.name == "Enemy1");
	}

	/// <summary>
	/// Missions 4 and 7 expect a muzzle flash from the villain, mission 6 a bullet.
	/// </summary>
	[Theory]
	[InlineData(4, "Muzzle Flash(Clone)")]
	[InlineData(6, "Bullet(Clone)")]
	[InlineData(7, "Muzzle Flash(Clone)")]
	public void VillainComesAtTheDestinationAndShootsFromItsPost(int mission, string shot)
	{
		Play(mission, 0);
		KillAll();
		Frames(1);
		Assert.True(Shown("Destination"));
		// The wait shows that time alone does not end the mission; the player has to reach the
		// destination.
		Wait(5);
		Assert.Equal(State.Playing, Mission.CurrentMissionState);
		// z 44 lies inside the destination trigger; the villain cutscene then runs about four
		// seconds and leaves the player at z 50.
		GoTo(0, 0, 44);
		Frames(2);
		Assert.True(Shown("Villain"));
		Assert.True(Shown("Villain Camera"));
		Assert.False(Shown("FPS Main"));
		Assert.False(Shown("Canvas"));
		Wait(4.1f);
		Assert.False(Shown("Villain Camera"));
		Assert.True(Shown("GamePlay"));
		Assert.Equal(new Vector3(0, 0, 50), Find("Player").transform.position);
		float before = Health.hitPoints;
		Wait(10);
		// Ten seconds of villain fire must reduce health.
		Assert.True(Health.hitPoints < before);
		Assert.Contains(Host.Objects(), go => go.name == shot && go.activeInHierarchy);
	}

	[Fact]
	public void CompletionUnlocksTheNextMissionAndPaysTheReward()
	{
		U3dPlugin.replies["114"] = "1";
		U3dPlugin.replies["2"] = "2";
		Play(2, 0);
		KillAll();
		// Finishing stage 0 of mission 2 stores 2 in Level2 and opens mission 3 with one stage;
		// Is_Level3_Locked holds 1 once the mission is open.
		Assert.Equal(2, PlayerPrefs.GetInt("Level2"));
		Assert.Equal(1, PlayerPrefs.GetInt("Is_Level3_Locked"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level3"));
		Wait(6);
		Assert.True(Shown("LevelCompletePanel"));
		Assert.Contains("114,strNull,strNull", U3dPlugin.requests);
		Assert.Equal("$13000", TextOf("RewardText"));
		U3dPlugin.paid = true;
		Tap("LuckyBag");
		Frames(1);
		// The lucky bag pays 100000 at once; collecting then adds the 13000 reward, giving 113000,
		// and returns to the selection scene.
		Assert.Equal(100000, Cash);
		Assert.False(Shown("LuckyBag"));
		Tap("Collect");
		Frames(2);
		Assert.Equal(113000, Cash);
		Assert.Equal(Scenes.Selection, Host.SceneName);

		// Replaying an earlier mission must not lower a later mission's stored stage count of 2.
		PlayerPrefs.SetInt("Level3", 2);
		Play(2, 0);
		KillAll();
		Assert.Equal(2, PlayerPrefs.GetInt("Level3"));
	}

	[Fact]
	public void FatalHitOffersARevivePaidByTheServiceAndGivingUpFails()
	{
		// Stage 1 damages on one hit in fifteen.
		U3dPlugin.replies["5"] = "2";
		Play(2, 1);
		FatalHit();
		Assert.Equal(State.Reviving, Mission.CurrentMissionState);
		Assert.True(Shown("FailPanel"));
		Assert.True(Shown("ReviveVideoIcon"));
		// Further hits while reviving must not log the failure message a second time.
		Hits(15);
		Frames(1);
		Assert.Equal(1, log.Count(l => l == "闯关失败"));
		U3dPlugin.paid = true;
		Tap("Revive");
		Frames(1);
		Assert.Contains("5,strNull,strNull", U3dPlugin.requests);
		// A paid revive restores the full 1000 and freezes time until the tip is dismissed.
		Assert.Equal(1000f, Health.hitPoints);
		Assert.True(Shown("ReviveTip"));
		Assert.Equal(0f, Time.timeScale);
		Tap("ReviveTipOk");
		Frames(1);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(State.Playing, Mission.CurrentMissionState);
		Assert.True(Shown("GamePlay"));
		Assert.False(Shown("ReviveTip"));

		// Fifteen hits span a whole cycle, so one of them lands the damage whatever the cycle
		// counter held.
		Health.hitPoints = 101;
		Hits(15);
		Frames(1);
		Assert.Equal(State.Reviving, Mission.CurrentMissionState);
		Tap("GiveUp");
		// Giving up fails the mission at once and hides the HUD; the death camera follows within a
		// second, and the fail panel returns about three seconds later.
		Assert.Equal(State.MissionFailed, Mission.CurrentMissionState);
		Assert.False(Shown("Canvas"));
		Wait(1);
		Assert.False(Shown("FPS Main"));
		Assert.True(Shown("Death Camera"));
		Assert.False(Shown("FailPanel"));
		Wait(3.2f);
		Assert.True(Shown("FailPanel"));
	}

	[Fact]
	public void HealthPackPausesRefillsOnThePaidReplyAndHidesForThirtySeconds()
	{
		// Seeds the reply for the health pack purchase, code 57.
		U3dPlugin.replies["57"] = "1";
		Play(2, 0);
		Health.hitPoints = 500;
		// The pack sits at (12, 0, -6); standing there opens its window and pauses time.
		GoTo(12, 0, -6);
		Frames(2);
		Assert.True(Shown("BloodWindow"));
		Assert.Equal(0f, Time.timeScale);
		Tap("BloodClose");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Shown("BloodWindow"));
		// While the player is still on the pack, the window reopens after being closed.
		Wait(1.2f);
		Assert.True(Shown("BloodWindow"));
		U3dPlugin.paid = true;
		Tap("BloodAdd");
		Frames(1);
		Assert.Contains("57,strNull,strNull", U3dPlugin.requests);
		// The refill sets health to this stage's maximum of 2000 and hides the pack by scaling it
		// to zero.
		Assert.Equal(2000f, Health.hitPoints);
		Assert.False(Shown("BloodWindow"));
		Tap("BloodTipOk");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Shown("BloodTip"));
		Transform pack = Find("HealthPack").transform;
		Assert.Equal(Vector3.zero, pack.localScale);
		// The player moves off the pack; it stays hidden at 29 s and is back at half scale by 30.5
		// s.
		GoTo(0, 0, 0);
		Wait(29);
		Assert.Equal(Vector3.zero, pack.localScale);
		Wait(1.5f);
		Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), pack.localScale);
	}

	[Fact]
	public void HudShowsAmmoTheNearbyGunCrouchImageAndLeaves()
	{
		Play(2, 0);
		Assert.Equal("7", TextOf("AmmoNum"));
		// The starting weapon shows 7 rounds with an unlimited reserve; the knife shows zeros and
		// the M4 shows 30 of 90.
		Assert.Equal("∞", TextOf("AmmoAll"));
		Tap("WeaponKnife");
		Frames(1);
		Assert.Equal("0", TextOf("AmmoNum"));
		Assert.Equal("0", TextOf("AmmoAll"));
		Tap("WeaponM4");
		Frames(1);
		Assert.Equal("30", TextOf("AmmoNum"));
		Assert.Equal("90", TextOf("AmmoAll"));
		Assert.False(Shown("M4 Shown"));
		// Near (-10, 0, 5) the pickup marker appears, and moving away hides it.
		GoTo(-10, 0, 5);
		Frames(1);
		Assert.True(Shown("M4 Shown"));
		GoTo(0, 0, 0);
		Frames(1);
		Assert.False(Shown("M4 Shown"));
		Tap("Crouch");
		// The button shows the action it would take next, so it reads "Stand" while crouched.
		Assert.Equal("Stand", Find("Crouch").GetComponent<Image>().sprite.name);
		Tap("Crouch");
		Assert.Equal("Crouch", Find("Crouch").GetComponent<Image>().sprite.name);
		Tap("Pause");
		Frames(1);
		Tap("PauseSelect");
		Frames(2);
		Assert.Equal(Scenes.Selection, Host.SceneName);
	}

	[Fact]
	public void CamerasAndEffectsFollowThePlay()
	{
		MissionSelectionManager.level = 0;
		MissionSelectionManager.sceneName = Scenes.Mission(2);
		Open(Scenes.Mission(2));
		Transform entry = Find("Entry Camera").transform;
		// The entry camera turns during its run; it hides after about 5.5 s while the state is
		// still EntryScene.
		float turn = entry.localEulerAngles.y;
		Wait(1);
		Assert.NotEqual(turn, entry.localEulerAngles.y);
		Wait(4.5f);
		Assert.False(Shown("Entry Camera"));
		Assert.Equal(State.EntryScene, Mission.CurrentMissionState);
		Wait(1);
		RandomMaterial crate = Find("Crate").GetComponent<RandomMaterial>();
		// The crate has taken one of its listed materials.
		Assert.Contains(crate.GetComponent<MeshRenderer>().materials[0], crate.allMaterials);
		Assert.Equal(0.25f, Soldier("Enemy1").bloodPlane.transform.localScale.x, 3);
		GoTo(3, 0, 5);
		Frames(1);
		// The minimap camera follows the player's x and z at a height of 40.
		Assert.Equal(new Vector3(3, 40, 5), Find("Minimap Camera").transform.position);
		Transform head = Soldier("Enemy1").myHeadTextScript.transform;
		Transform view = Camera.main.transform;
		Assert.Equal(view.rotation, head.rotation);
		// The head text faces the camera and scales by 0.01 per unit of depth along the view, so a
		// soldier 10 units ahead gets a scale of 0.1.
		Assert.Equal(0.01f * Vector3.Dot(view.forward, head.position - view.position), head.localScale.x, 4);
		Shoot("Enemy1", "Enemy2");
		Wait(0.3f);
		GameObject action = Find("Action Camera");
		Assert.True(action.activeSelf);
		Assert.Equal(5f, action.GetComponent<SmoothFollowCS>().distance);
		// The action camera follows the last soldier killed at distance 5. Time stays below 0.2,
		// then rises, and is back at 1 when the camera closes about six seconds later.
		Assert.Same(Soldier("Enemy2").actionCamTarget, action.GetComponent<SmoothFollowCS>().target);
		float slow = Time.timeScale;
		Assert.True(slow < 0.2f);
		Wait(1);
		Assert.True(Time.timeScale > slow);
		Wait(5);
		Assert.False(action.activeSelf);
		Assert.Equal(1f, Time.timeScale);
	}

	[Theory]
	[InlineData(0, "LevelCompletePanel", "GameOverPanel")]
	[InlineData(1, "GameOverPanel", "LevelCompletePanel")]
	public void ResultsShowThePanelOfIsGameOver(int gameOver, string shown, string hidden)
	{
		// isGameOver set to 1 shows the game over panel instead of the level complete panel.
		PlayerPrefs.SetInt("isGameOver", gameOver);
		Play(2, 0);
		KillAll();
		Wait(6);
		Assert.True(Shown(shown));
		Assert.False(Shown(hidden));
	}
}
