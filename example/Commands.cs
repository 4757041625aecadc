/*
 * Parses one typed line into a command word and its arguments, dispatches it to a handler that
 * acts on the running game, and returns the text to print. Handlers find what they need by
 * scanning Host.Objects() afresh on each call, so nothing found is kept between commands. Show
 * also reads the Panels, Marks and Places lists that Scenes refills on every scene build. Tap,
 * Shoot and Goto answer with a reason instead of acting when their target is missing, inactive or
 * not ready. Quit is the only instance state, and the caller checks it after each Do.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The typed commands of the start, one a line: each runs and returns what it prints.
/// </summary>
public class Commands
{
	/// <summary>
	/// Returned after an unknown command word, so it should list the same words the switch in Do
	/// handles.
	/// </summary>
	const string Help = "commands: show, tap NAME, back, wait SECONDS, goto X Y Z, shoot NAME, headshot NAME, ads ID REPLY, prefs, quit";

	/// <summary>PlayerPrefs keys the game reads or writes.</summary>
	static readonly string[] GameKeys =
	{
		"TOTAL_CASH", "GameSound", "GameMusic",
		"Is_Level1_Locked", "Is_Level2_Locked", "Is_Level3_Locked", "Is_Level4_Locked", "Is_Level5_Locked", "Is_Level6_Locked", "Is_Level7_Locked", "Is_Level8_Locked",
		"Level1", "Level2", "Level3", "Level4", "Level5", "Level6", "Level7",
		"OpenAllMaps", "Sniper", "OpenStore", "Buy_WEAPON", "M1911", "RewardedVideoStatus",
		"isWhiteOrBlack", "GlodsBagsOneClick", "isGameOver", "Can_Show_Ads"
	};

	/// <summary>Set by the quit command.</summary>
	public bool Quit;

	/// <summary>
	/// All parsing and formatting use the invariant culture, so "wait 2.5" parses and numbers print
	/// with a dot whatever the machine's locale.
	/// </summary>
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	/// <summary>
	/// Splits on spaces and tabs and drops empty entries, so "tap   Play" gives the words tap and
	/// Play. Only the command word is lower-cased; the arguments keep their case because button and
	/// enemy names are compared exactly. A null or blank line returns an empty string, which the
	/// caller does not print.
	/// </summary>
	public string Do(string line)
	{
		string[] words = (line ?? "").Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return "";
		}
		// The arguments are rejoined with single spaces, so a name such as "Minimap Camera"
		// survives as one argument, but a run of spaces inside a name collapses to one. For a
		// one-word line this is empty.
		string rest = string.Join(" ", words, 1, words.Length - 1);
		switch (words[0].ToLowerInvariant())
		{
		case "show":
			return Show();
		case "tap":
			return Tap(rest);
		case "back":
			// After the simulated back key, one frame of 1/30 s is run (the same step the main
			// loop uses), so scripts running that frame can react before the reply is printed.
			Host.Press(KeyCode.Escape);
			Host.Frame(1 / 30f);
			return "back key pressed";
		case "wait":
			return Wait(rest);
		case "goto":
			// Goto gets the whole word array because it needs exactly three separate numbers, not
			// one joined argument.
			return Goto(words);
		case "shoot":
			return Shoot(rest, false);
		case "headshot":
			return Shoot(rest, true);
		case "ads":
			return Ads(words);
		case "prefs":
			return Prefs();
		case "quit":
			Quit = true;
			return "bye";
		default:
			return "unknown command: " + words[0] + "\n" + Help;
		}
	}

	/// <summary>
	/// Prints up to two decimals with trailing zeros dropped: 0.5f prints "0.5", 1f prints "1", and
	/// 0.333f prints "0.33".
	/// </summary>
	static string F(float f)
	{
		return f.ToString("0.##", Inv);
	}

	/// <summary>
	/// Each axis is printed with exactly one decimal, so (1, 0.25, 18) prints as "(1.0, 0.3,
	/// 18.0)".
	/// </summary>
	static string V(Vector3 v)
	{
		return "(" + v.x.ToString("0.0", Inv) + ", " + v.y.ToString("0.0", Inv) + ", " + v.z.ToString("0.0", Inv) + ")";
	}

	/// <summary>Scaled to nothing: hidden without being deactivated.</summary>
	static bool Flat(Transform t)
	{
		// Only this transform's own localScale is tested, and all three axes must be exactly zero.
		// A parent scaled to zero does not make its children count as flat.
		Vector3 v = t.localScale;
		return v.x == 0 && v.y == 0 && v.z == 0;
	}

	/// <summary>
	/// Collects the first T on each object that is active in the hierarchy, so an object with two
	/// components of type T adds only one. The list follows the order of Host.Objects(), and that
	/// order decides which same-named button or enemy Tap and Shoot reach first.
	/// </summary>
	static List<T> Live<T>() where T : Component
	{
		List<T> found = new List<T>();
		foreach (GameObject go in Host.Objects())
		{
			if (go != null && go.activeInHierarchy)
			{
				T c = go.GetComponent<T>();
				if (c != null)
				{
					found.Add(c);
				}
			}
		}
		return found;
	}

	/// <summary>
	/// Returns the first object tagged Player whether it is active or not. Show and Goto test
	/// activeInHierarchy themselves.
	/// </summary>
	static GameObject Player()
	{
		foreach (GameObject go in Host.Objects())
		{
			if (go != null && go.tag == "Player")
			{
				return go;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the first MissionManager found, active or not. It is null in the splash, menu and
	/// selection scenes, and Show uses that to leave out the mission lines.
	/// </summary>
	static MissionManager Mission()
	{
		foreach (GameObject go in Host.Objects())
		{
			if (go != null && go.GetComponent<MissionManager>() != null)
			{
				return go.GetComponent<MissionManager>();
			}
		}
		return null;
	}

	/// <summary>
	/// Builds a multi-line snapshot: a status line, the open panels and dialogs, the active marks,
	/// then (only when a MissionManager exists) cameras, player, enemies and places, and last the
	/// visible texts and active buttons. An empty list prints "-" so each line is still present.
	/// The one exception is "shown:", which is left out entirely when no mark is active.
	/// </summary>
	string Show()
	{
		StringBuilder s = new StringBuilder();
		s.Append("scene " + Host.SceneName + " | cash " + PlayerPrefs.GetInt("TOTAL_CASH") + " | time scale " + F(Time.timeScale));
		MissionManager mm = Mission();
		if (mm != null)
		{
			s.Append(" | mission " + mm.CurrentMissionState + " | enemies left " + mm.totalEnemies);
		}
		s.AppendLine();

		List<string> open = new List<string>();
		foreach (GameObject p in Scenes.Panels)
		{
			if (p != null && p.activeInHierarchy)
			{
				open.Add(p.name);
			}
		}
		// Animator-driven dialogs count as open when the animator's integer CurrentState is 1.
		// ImageAnimation and ImageAnimation_3 are separate types, so each gets its own scan.
		foreach (ImageAnimation a in Live<ImageAnimation>())
		{
			if (a.mAnimator != null && a.mAnimator.GetInteger("CurrentState") == 1)
			{
				open.Add(a.gameObject.name);
			}
		}
		foreach (ImageAnimation_3 a in Live<ImageAnimation_3>())
		{
			if (a.mAnimator != null && a.mAnimator.GetInteger("CurrentState") == 1)
			{
				open.Add(a.gameObject.name);
			}
		}
		s.AppendLine("open: " + (open.Count == 0 ? "-" : string.Join(", ", open.ToArray())));
		List<string> marks = new List<string>();
		foreach (GameObject m in Scenes.Marks)
		{
			if (m != null && m.activeInHierarchy)
			{
				Image i = m.GetComponent<Image>();
				// Picture names a sprite after its object. A mark whose sprite still carries that
				// name prints bare, as "M1_Lock". One whose sprite was swapped prints the new
				// sprite name in brackets after it.
				marks.Add(m.name + (i != null && i.sprite != null && i.sprite.name != m.name ? " [" + i.sprite.name + "]" : ""));
			}
		}
		if (marks.Count > 0)
		{
			s.AppendLine("shown: " + string.Join(", ", marks.ToArray()));
		}

		if (mm != null)
		{
			List<string> cameras = new List<string>();
			foreach (Camera c in Live<Camera>())
			{
				// Cameras are filtered by enabled as well as active, and the minimap camera is
				// left out by its exact object name.
				if (c.enabled && c.gameObject.name != "Minimap Camera")
				{
					cameras.Add(c.gameObject.name);
				}
			}
			s.AppendLine("view: " + (cameras.Count == 0 ? "-" : string.Join(", ", cameras.ToArray())));
			GameObject player = Player();
			FPSPlayer hp = player != null ? player.GetComponent<FPSPlayer>() : null;
			if (hp != null)
			{
				// Hit points go through F, so 75.5 of 100 prints "hp 75.5/100". A player object
				// that exists but is inactive is still printed, marked "(hidden)".
				s.AppendLine("player: " + V(player.transform.position) + " hp " + F(hp.hitPoints) + "/" + F(hp.maximumHitPoints) + (player.activeInHierarchy ? "" : " (hidden)"));
			}
			List<string> enemies = new List<string>();
			foreach (GameObject go in Host.Objects())
			{
				Enemy e = go != null ? go.GetComponent<Enemy>() : null;
				// Inactive enemies are skipped. Dead enemies whose objects are still active stay
				// listed as "dead". The distance is given only when a player object exists.
				if (e == null || !go.activeInHierarchy)
				{
					continue;
				}
				string state = e.isAlive ? e.enemyCurrentState.ToString() : "dead";
				string distance = player != null ? " " + F(Vector3.Distance(player.transform.position, go.transform.position)) + " m" : "";
				enemies.Add(go.name + " " + state + " " + V(go.transform.position) + distance);
			}
			// A villain with no Enemy component is listed on its own, because Shoot only reaches
			// Enemy components and cannot target it.
			if (mm.villain != null && mm.villain.activeInHierarchy && mm.villain.GetComponent<Enemy>() == null)
			{
				enemies.Add(mm.villain.name + " (cannot be shot) " + V(mm.villain.transform.position));
			}
			s.AppendLine("enemies: " + (enemies.Count == 0 ? "-" : string.Join("; ", enemies.ToArray())));
			List<string> places = new List<string>();
			foreach (GameObject p in Scenes.Places)
			{
				// Places scaled to zero count as hidden even while active, the same test used for
				// texts.
				if (p != null && p.activeInHierarchy && !Flat(p.transform))
				{
					places.Add(p.name + " " + V(p.transform.position));
				}
			}
			s.AppendLine("places: " + (places.Count == 0 ? "-" : string.Join("; ", places.ToArray())));
		}

		List<string> texts = new List<string>();
		foreach (Text t in Live<Text>())
		{
			// Texts that are disabled, flat or only whitespace are skipped, so a zero-scaled timer
			// label never shows up here.
			if (t.enabled && !Flat(t.transform) && t.text != null && t.text.Trim().Length > 0)
			{
				texts.Add(t.gameObject.name + ": " + t.text);
			}
		}
		s.AppendLine("texts: " + (texts.Count == 0 ? "-" : string.Join(" | ", texts.ToArray())));

		List<string> buttons = new List<string>();
		foreach (Button b in Live<Button>())
		{
			Image i = b.GetComponent<Image>();
			// Same rule as for marks: a sprite swapped away from the button's own name is printed
			// in brackets, so a state change of the button shows up as a new bracketed name.
			string look = i != null && i.sprite != null && i.sprite.name != b.gameObject.name ? " [" + i.sprite.name + "]" : "";
			buttons.Add(b.gameObject.name + look + (b.interactable ? "" : " (disabled)"));
		}
		s.Append("buttons: " + (buttons.Count == 0 ? "-" : string.Join(", ", buttons.ToArray())));
		return s.ToString();
	}

	/// <summary>
	/// Matches the full argument exactly and case-sensitively against object names. The first
	/// interactable match has its onClick listeners invoked directly, with no pointer event. A
	/// disabled match is remembered, so when no enabled button has the name the reply is "is
	/// disabled" rather than "no button".
	/// </summary>
	string Tap(string name)
	{
		if (name.Length == 0)
		{
			return "tap which button? (see show)";
		}
		Button disabled = null;
		foreach (Button b in Live<Button>())
		{
			if (b.gameObject.name != name)
			{
				continue;
			}
			if (b.interactable)
			{
				b.onClick.Invoke();
				return "tapped " + name;
			}
			disabled = b;
		}
		if (disabled != null)
		{
			return name + " is disabled";
		}
		return "no button named " + name + " on the screen";
	}

	string Wait(string text)
	{
		float seconds;
		// Unparseable, negative and infinite values are refused with the usage text, so "wait -1"
		// waits for nothing.
		if (!float.TryParse(text, NumberStyles.Float, Inv, out seconds) || seconds < 0 || float.IsInfinity(seconds))
		{
			return "wait how many seconds? e.g. wait 2.5";
		}
		Host.Wait(seconds);
		return "waited " + F(seconds) + " s";
	}

	string Goto(string[] words)
	{
		float x, y, z;
		// Exactly four words are required, so "goto 1 2" and "goto 1 2 3 4" both get the usage
		// text.
		if (words.Length != 4
			|| !float.TryParse(words[1], NumberStyles.Float, Inv, out x)
			|| !float.TryParse(words[2], NumberStyles.Float, Inv, out y)
			|| !float.TryParse(words[3], NumberStyles.Float, Inv, out z))
		{
			return "goto X Y Z, e.g. goto 0 0 18";
		}
		GameObject player = Player();
		if (player == null)
		{
			return "there is no player in this scene";
		}
		MissionManager mm = Mission();
		// Moving is refused while the player is inactive, while time is stopped (timeScale 0),
		// outside a mission scene, or when the mission is not in its Playing state.
		if (!player.activeInHierarchy || Time.timeScale == 0 || mm == null || mm.CurrentMissionState != MissionManager.MissionState.Playing)
		{
			return "the player cannot move now";
		}
		// The world position is set directly, as a teleport, so neither a NavMesh nor colliders
		// stand in the way. The reply reads the position back.
		player.transform.position = new Vector3(x, y, z);
		return "player at " + V(player.transform.position);
	}

	string Shoot(string name, bool head)
	{
		if (name.Length == 0)
		{
			return "shoot which enemy? (see show)";
		}
		Enemy target = null;
		// Only active enemies are searched, so an enemy whose object is still inactive gets "not
		// in sight" even though it exists.
		foreach (Enemy e in Live<Enemy>())
		{
			if (e.gameObject.name == name)
			{
				target = e;
				break;
			}
		}
		if (target == null)
		{
			return "no enemy named " + name + " in sight";
		}
		MissionManager mm = Mission();
		GameObject player = Player();
		// Shooting needs the same conditions as moving, except that time scale is not checked
		// here.
		if (mm == null || player == null || !player.activeInHierarchy || mm.CurrentMissionState != MissionManager.MissionState.Playing)
		{
			return "the player cannot shoot now";
		}
		if (!target.isAlive)
		{
			return name + " is already dead";
		}
		// A head shot calls onHeadShot and then the same onHit a body shot uses, so onHit runs in
		// both cases.
		if (head)
		{
			target.onHeadShot();
		}
		target.onHit();
		return (head ? "head shot: " : "hit: ") + name;
	}

	string Ads(string[] words)
	{
		if (words.Length != 3)
		{
			return "ads ID REPLY, e.g. ads 113 1,0,0,0";
		}
		// Stores REPLY under ID in the service plugin's replies table and overwrites any earlier
		// reply for that ID. REPLY is kept as text and is not parsed here.
		com.obritra.sdk.U3dPlugin.replies[words[1]] = words[2];
		return "service: state of " + words[1] + " is " + words[2];
	}

	string Prefs()
	{
		// The known game keys come first, in their fixed order, followed by any other stored key.
		// Every key is read with GetInt, so a key that was never stored prints 0. GlodsBagsOne is
		// left out of the loop and printed last with GetString instead.
		List<string> keys = new List<string>(GameKeys);
		foreach (string k in PlayerPrefs.Keys())
		{
			if (!keys.Contains(k) && k != "GlodsBagsOne")
			{
				keys.Add(k);
			}
		}
		StringBuilder s = new StringBuilder();
		foreach (string k in keys)
		{
			s.AppendLine(k + " = " + PlayerPrefs.GetInt(k));
		}
		s.Append("GlodsBagsOne = " + PlayerPrefs.GetString("GlodsBagsOne"));
		return s.ToString();
	}
}
