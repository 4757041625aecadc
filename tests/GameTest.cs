using System;
using System.Collections.Generic;
using com.obritra.sdk;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Base of every test: a fresh engine world, an empty service table, the example's scenes and
/// commands, and the log lines written during the test.
/// </summary>
[Collection("engine")]
public abstract class GameTest : IDisposable
{
	protected readonly Commands commands = new Commands();
	protected readonly List<string> log = new List<string>();

	protected GameTest()
	{
		Host.Reset();
		U3dPlugin.Reset();
		MissionSelectionManager.level = -1;
		MissionSelectionManager.sceneName = null;
		Host.Logged += Record;
	}

	void Record(string line)
	{
		log.Add(line);
	}

	public void Dispose()
	{
		Host.Logged -= Record;
	}

	protected void Open(string scene)
	{
		Scenes.Open(scene);
	}

	protected string Do(string line)
	{
		return commands.Do(line);
	}

	protected void Tap(string button)
	{
		Assert.Equal("tapped " + button, Do("tap " + button));
	}

	protected void Wait(float seconds)
	{
		Host.Wait(seconds);
	}

	/// <summary>The live object of that name, active or not.</summary>
	protected static GameObject Find(string name)
	{
		foreach (GameObject go in Host.Objects())
			if (go.name == name)
				return go;
		throw new InvalidOperationException("no object " + name + " in " + Host.SceneName);
	}

	protected static bool Shown(string name)
	{
		return Find(name).activeInHierarchy;
	}

	protected static bool Enabled(string button)
	{
		return Find(button).GetComponent<Button>().interactable;
	}

	protected static string TextOf(string name)
	{
		return Find(name).GetComponent<Text>().text;
	}

	protected static int Cash
	{
		get { return PlayerPrefs.GetInt("TOTAL_CASH"); }
	}

	protected static UnityCallSDK Sdk
	{
		get { return UnityCallSDK.Instance; }
	}

	protected static MissionManager Mission
	{
		get { return GameObject.FindGameObjectWithTag("MissionManager").GetComponent<MissionManager>(); }
	}

	/// <summary>Opens a mission at a stage, as the selection screen does, and waits past its entry camera.</summary>
	protected void Play(int mission, int stage)
	{
		MissionSelectionManager.level = stage;
		MissionSelectionManager.sceneName = Scenes.Mission(mission);
		Open(Scenes.Mission(mission));
		Wait(7);
	}
}

[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection
{
}
