/*
 * Opens a mission at a stage through Play and sets health, revive mode or stored values. It then
 * drives hits, kills, frames and player moves through PlayTest's helpers. Finally it checks the
 * mission state, panels, texts, PlayerPrefs and the soldier's mode and pose. Each theory row is
 * one case, and its numbers are the values the rule must produce.
 */
using com.obritra.sdk;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using State = MissionManager.MissionState;
using Pose = SoldierAnimation.soldierAnimation;
using Mode = Enemy.currentState;

/// <summary>The rules the mission jobs rest on: fatal hits, stage values, revive window, reward, soldier states.</summary>
public class MissionRuleTests : PlayTest
{
	/// <summary>
	/// One hit does 100 damage, as 102 dropping to 2 shows. At 101 the hit would be fatal: with
	/// revive enabled, health stays at 101 and the fail panel opens; with it disabled, health drops
	/// to 0 and the death camera shows.
	/// </summary>
	[Theory]
	[InlineData(MissionManager.CanRevive.Enabled, 102f, 2f, State.Playing)]
	[InlineData(MissionManager.CanRevive.Enabled, 101f, 101f, State.Reviving)]
	[InlineData(MissionManager.CanRevive.Disabled, 101f, 0f, State.MissionFailed)]
	public void HitAtDamagePlusOneRevivesOrEndsInsteadOfHurting(MissionManager.CanRevive revival, float hp, float left, State state)
	{
		Play(2, 0);
		Mission.PlayerRevival = revival;
		Health.hitPoints = hp;
		Hits(1);
		Frames(1);
		Assert.Equal(left, Health.hitPoints);
		Assert.Equal(state, Mission.CurrentMissionState);
		Assert.Equal(state == State.Reviving, Shown("FailPanel"));
		Assert.Equal(state == State.MissionFailed, Shown("Death Camera"));
	}

	/// <summary>
	/// Stage 0 raises Level2 from 1 to 2, stage 1 raises it from 2 to 3, and 3 stays 3 from any
	/// stage. Only stage 0 sets Is_Level3_Locked and Level3 to 1; a next value of -1 skips that
	/// check.
	/// </summary>
	[Theory]
	[InlineData(0, 1, 2, 1)]
	[InlineData(1, 2, 3, 0)]
	[InlineData(0, 3, 3, -1)]
	[InlineData(1, 3, 3, 0)]
	[InlineData(2, 3, 3, 0)]
	public void CompletionRaisesTheStageValueAndUnlocksOnlyFromTheFirstStage(int stage, int before, int after, int next)
	{
		PlayerPrefs.SetInt("Level2", before);
		Play(2, stage);
		KillAll();
		Assert.Equal(State.MissionCompleted, Mission.CurrentMissionState);
		Assert.Equal(after, PlayerPrefs.GetInt("Level2"));
		if (next < 0)
			return;
		Assert.Equal(next, PlayerPrefs.GetInt("Is_Level3_Locked"));
		Assert.Equal(next, PlayerPrefs.GetInt("Level3"));
	}

	/// <summary>
	/// Statuses 0, 2, 3 and 4 keep the window open at 101 with their message and leave the status
	/// as it is. Status 1 revives with 500 health and status 5 with 1000; both clear the text and
	/// reset the status.
	/// </summary>
	[Theory]
	[InlineData(0, "You Are Dying. Watch Video To Gain An Extra Life.", 101f)]
	[InlineData(2, "Video Skipped! Watch Full Video.", 101f)]
	[InlineData(3, "Unable To Play! Try Again.", 101f)]
	[InlineData(4, "Failed To Load! Try Again.", 101f)]
	[InlineData(1, "", 500f)]
	[InlineData(5, "", 1000f)]
	public void ReviveWindowFollowsTheRewardedVideoStatus(int status, string text, float hp)
	{
		Play(2, 0);
		FatalHit();
		Tap("WatchVideo");
		PlayerPrefs.SetInt("RewardedVideoStatus", status);
		Frames(2);
		bool revived = hp != 101f;
		Assert.Equal(hp, Health.hitPoints);
		Assert.Equal(revived ? State.Playing : State.Reviving, Mission.CurrentMissionState);
		Assert.Equal(!revived, Shown("RevivingPanel"));
		Assert.Equal(text, TextOf("ReviveText"));
		Assert.Equal(revived ? 0 : status, PlayerPrefs.GetInt("RewardedVideoStatus"));
	}

	/// <summary>
	/// For 1234.5 health the reward is 1000 + 1234 = 2234, so health is cut to a whole number;
	/// mission 5 adds 1000 and mission 2 adds 11000. Two Double taps send a single request 56 and
	/// leave cash at twice the reward.
	/// </summary>
	[Theory]
	[InlineData(2, 0, 2000f, 13000)]
	[InlineData(5, 1, 1000f, 2000)]
	[InlineData(5, 0, 1234.5f, 2234)]
	public void RewardIsBasePlusHealthTimesTenOverTenAndDoublesOnce(int mission, int stage, float hp, int reward)
	{
		U3dPlugin.replies["56"] = "1";
		Play(mission, stage);
		Health.hitPoints = hp;
		KillAll();
		Wait(6);
		Assert.Equal("$" + reward, TextOf("RewardText"));
		U3dPlugin.paid = true;
		Tap("Double");
		Tap("Double");
		Frames(1);
		Assert.Single(U3dPlugin.requests, r => r.StartsWith("56,"));
		Assert.Equal(2 * reward, Cash);
		Assert.Equal("$" + 2 * reward, TextOf("RewardText"));
		Assert.True(Shown("DoubleTip"));
		Wait(1.1f);
		Assert.False(Shown("DoubleTip"));
	}

	[Fact]
	public void SoldierPatrolsWakesSideStepsWhileHiddenShootsWhenSeenChasesAndDies()
	{
		Play(2, 0);
		Enemy e = Soldier("Enemy1");
		// Patrol: it walks to a point, rests there, then walks on.
		int rests = 0;
		// Counts Walk-to-Idle changes over at most 300 frames, until the soldier has rested twice.
		for (int i = 0; i < 300 && rests < 2; i++)
		{
			Pose before = PoseOf("Enemy1");
			Frames(1);
			if (before == Pose.Walk && PoseOf("Enemy1") == Pose.Idle)
				rests++;
		}
		Assert.Equal(2, rests);
		Assert.Equal(Mode.Idle, e.enemyCurrentState);

		// The player inside its eyes: woken, but neither ray can see him.
		Find("Player").transform.position = e.transform.position;
		Frames(2);
		Assert.Equal(Mode.UnHiding, e.enemyCurrentState);
		Assert.Equal(Pose.Aim, PoseOf("Enemy1"));
		Assert.False(e.isPlayerCompleteVisible);
		Vector3 hidden = e.transform.position;
		Frames(1);
		Assert.Equal(Mode.Chasing, e.enemyCurrentState);
		Wait(1);
		Assert.NotEqual(hidden, e.transform.position);
		Assert.Equal(Mode.Attack, e.enemyCurrentState);
		Assert.True(e.isPlayerCompleteVisible);
		Assert.Equal(Pose.Shoot, PoseOf("Enemy1"));

		// Out of reach: it runs back into attack distance.
		GoTo(0, 0, -5);
		Frames(2);
		Assert.Equal(Mode.Chasing, e.enemyCurrentState);
		Assert.Equal(Pose.Run, PoseOf("Enemy1"));
		for (int i = 0; i < 90 && e.enemyCurrentState == Mode.Chasing; i++)
			Frames(1);
		Assert.Equal(Mode.Attack, e.enemyCurrentState);
		float distance = Vector3.Distance(e.transform.position, Find("Player").transform.position);
		// The soldier stops chasing at a distance between 14 units and its attackDistance from the
		// player.
		Assert.InRange(distance, 14f, e.attackDistance);

		Shoot("Enemy1");
		Assert.False(e.isAlive);
		Assert.Equal(Pose.Die, PoseOf("Enemy1"));
		Assert.False(e.GetComponent<NavMeshAgent>().enabled);
	}
}
