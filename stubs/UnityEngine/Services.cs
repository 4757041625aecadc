// Stand-in for the Unity engine: time, input, PlayerPrefs, scene loading, quitting, the log and JSON.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode
	{
		B,
		C,
		K,
		L,
		M,
		N,
		V,
		X,
		Escape
	}

	public static class Input
	{
		internal static HashSet<KeyCode> queued = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}
	}

	/// <summary>Kept in memory; written through to a file when the host gives one.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		internal static string file;

		internal static void Open(string path)
		{
			values.Clear();
			file = path;
			if (path == null || !File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0)
					values[line.Substring(0, tab)] = line.Substring(tab + 1);
			}
		}

		static void Write()
		{
			if (file == null)
				return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in values)
				lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(file, lines.ToArray());
		}

		public static IEnumerable<string> Keys()
		{
			return values.Keys;
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			string v;
			int i;
			return values.TryGetValue(key, out v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value.ToString(CultureInfo.InvariantCulture);
			// In this stub every set writes the file straight away; Unity keeps changes in memory
			// until PlayerPrefs.Save is called or the application quits.
			Write();
		}

		public static string GetString(string key)
		{
			string v;
			return values.TryGetValue(key, out v) ? v : "";
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
			Write();
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		public float progress { get; internal set; }
	}

	public static class Application
	{
		public static void LoadLevel(string name)
		{
			Host.sceneToLoad = name;
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			Host.loading = new AsyncOperation { scene = name };
			return Host.loading;
		}

		public static void Quit()
		{
			// Here Quit only logs and sets the host's flag, while Unity's Quit ends the running
			// player.
			Debug.Log("Application.Quit");
			Host.QuitRequested = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Host.Log(message == null ? "Null" : message.ToString());
		}

		public static void LogError(object message)
		{
			Host.Log("ERROR: " + message);
		}

		/// <summary>
		/// Draws nothing in this stub, unlike Unity, which shows the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
		}
	}

	public static class JsonUtility
	{
		public static T FromJson<T>(string json)
		{
			return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Application.LoadLevel(sceneName);
		}
	}
}

namespace UnityEngine.Networking
{
	// Present so the scripts' using directive resolves; the scripts use nothing from it.
	static class NetworkingNamespace
	{
	}
}

namespace UnityEngine.SocialPlatforms
{
	// Present so the scripts' using directive resolves; the scripts use nothing from it.
	static class SocialPlatformsNamespace
	{
	}
}
