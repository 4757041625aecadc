// The engine stand-in's own frame runner (not a Unity name): the example and the tests drive the engine through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Builds the named scene's objects; the engine calls it when a scene is loaded.</summary>
		public static Action<string> SceneBuilder;
		/// <summary>Each log line, as it is written to standard error.</summary>
		public static event Action<string> Logged;

		public static string SceneName { get; private set; }
		public static bool QuitRequested { get; internal set; }

		static List<GameObject> world = new List<GameObject>();
		static List<Pending> invokes = new List<Pending>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static int building;
		internal static string sceneToLoad;
		internal static AsyncOperation loading;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		class Pending
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
			public int frame;
		}

		public static string PrefsFile
		{
			get { return PlayerPrefs.file; }
			set { PlayerPrefs.Open(value); }
		}

		/// <summary>Every live object, active or not (prefab assets left out).</summary>
		public static List<GameObject> Objects()
		{
			List<GameObject> live = new List<GameObject>();
			foreach (GameObject go in world)
				if (!go.destroyed && !IsAsset(go))
					live.Add(go);
			return live;
		}

		/// <summary>A prefab asset: not in the scene, no lifecycle; Instantiate makes a live copy.</summary>
		public static GameObject Prefab(string name)
		{
			GameObject go = new GameObject(name);
			go.asset = true;
			return go;
		}

		public static void Press(KeyCode key)
		{
			Input.queued.Add(key);
		}

		/// <summary>Runs frames of 1/30 s until that much unscaled time has passed, or the game quits.</summary>
		public static void Wait(float seconds)
		{
			for (float t = 0; t < seconds - 0.0001f && !QuitRequested; t += 1f / 30f)
				Frame(1f / 30f);
		}

		/// <summary>One frame of dt unscaled seconds.</summary>
		public static void Frame(float dt)
		{
			Time.frameCount++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.down = Input.queued;
			Input.queued = new HashSet<KeyCode>();

			// Trigger messages come exactly once per frame here, before Update, while Unity sends
			// them from fixed-rate physics steps that may run zero, one or several times in a
			// frame.
			Physics.Step();
			// One list serves the frame: a behaviour made during it is not started before the next.
			List<MonoBehaviour> behaviours = Behaviours();
			foreach (MonoBehaviour b in behaviours)
				if (b.live && !b.started)
				{
					b.started = true;
					Call(b, "Start", null);
				}
			foreach (MonoBehaviour b in behaviours)
				if (b.live && b.started)
					Call(b, "Update", null);
			RunInvokes();
			RunCoroutines();
			Physics.Move();
			foreach (MonoBehaviour b in behaviours)
				if (b.live && b.started)
					Call(b, "LateUpdate", null);
			Render(behaviours);
			EndOfFrame();
			Input.down = new HashSet<KeyCode>();
		}

		/// <summary>Back to an empty world: no objects, memory-only PlayerPrefs, time scale 1 (for tests).</summary>
		public static void Reset()
		{
			foreach (GameObject go in world)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			world = new List<GameObject>();
			invokes.Clear();
			coroutines.Clear();
			doomed.Clear();
			Physics.pairs.Clear();
			building = 0;
			sceneToLoad = null;
			loading = null;
			SceneName = null;
			QuitRequested = false;
			Time.timeScale = 1;
			Time.time = 0;
			Time.deltaTime = 0;
			Time.frameCount = 0;
			Input.queued.Clear();
			Input.down.Clear();
			PlayerPrefs.Open(null);
			Random.source = new System.Random(1);
		}

		internal static void Log(string line)
		{
			Console.Error.WriteLine(line);
			Action<string> hook = Logged;
			if (hook != null)
				hook(line);
		}

		internal static void Register(GameObject go)
		{
			world.Add(go);
		}

		static bool IsAsset(GameObject go)
		{
			return go.transform.root.gameObject.asset;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in world.ToArray())
				if (!go.destroyed)
					foreach (Component c in go.components)
						if (c is MonoBehaviour)
							all.Add((MonoBehaviour)c);
			return all;
		}

		/// <summary>Brings Awake, OnEnable and OnDisable up to date for the object and its children.</summary>
		internal static void Refresh(GameObject go)
		{
			if (building > 0 || go.destroyed)
				return;
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null)
					continue;
				if (active && !b.awoken)
				{
					b.awoken = true;
					Call(b, "Awake", null);
				}
				bool live = active && b.enabledFlag && !b.destroyed && go.activeInHierarchy;
				if (live && !b.live)
				{
					b.live = true;
					Call(b, "OnEnable", null);
				}
				else if (!live && b.live)
				{
					b.live = false;
					if (!go.activeInHierarchy)
						coroutines.RemoveAll(r => r.owner == b);
					Call(b, "OnDisable", null);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				Refresh(child.gameObject);
		}

		/// <summary>Calls a script's method of that name (any visibility, no argument or one); an exception is logged and the frame goes on.</summary>
		internal static bool Call(Component target, string method, object arg)
		{
			MethodInfo m = Find(target.GetType(), method, arg != null);
			if (m == null && arg != null)
				m = Find(target.GetType(), method, false);
			if (m == null)
				return false;
			try
			{
				// A message method that returns IEnumerator, such as a Start written as an
				// iterator, is only called here, so its body never runs, while Unity starts such a
				// Start as a coroutine.
				m.Invoke(target, m.GetParameters().Length == 1 ? new object[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError("Exception in " + target.GetType().Name + "." + method + ": " + e.InnerException);
			}
			return true;
		}

		static MethodInfo Find(Type type, string method, bool withArg)
		{
			string key = type.FullName + ":" + method + ":" + withArg;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == method && m.GetParameters().Length == (withArg ? 1 : 0))
					{
						found = m;
						break;
					}
			methods[key] = found;
			return found;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
		{
			invokes.Add(new Pending { owner = owner, method = method, due = Time.time + Math.Max(0f, delay), frame = Time.frameCount });
		}

		internal static void CancelInvokes(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(p => p.owner == owner && (method == null || p.method == method));
		}

		static void RunInvokes()
		{
			foreach (Pending p in invokes.ToArray())
			{
				if (!invokes.Contains(p) || Time.time < p.due || p.frame >= Time.frameCount)
					continue;
				invokes.Remove(p);
				if (!p.owner.destroyed)
					Call(p.owner, p.method, null);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because " + owner.name + " is inactive");
				return c;
			}
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError("Exception in coroutine of " + c.owner.GetType().Name + ": " + e);
				more = false;
			}
			if (!more)
			{
				coroutines.Remove(c);
				return;
			}
			// Only WaitForSeconds is honoured: any other yielded value, such as a nested coroutine
			// or WaitForEndOfFrame, resumes the routine on the next frame, while Unity waits for
			// the nested routine to finish or for the end of the frame.
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeAt = wait != null ? Time.time + wait.seconds : Time.time;
			c.resumeFrame = Time.frameCount + 1;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (coroutines.Contains(c) && Time.frameCount >= c.resumeFrame && Time.time >= c.resumeAt)
					Step(c);
		}

		static void Render(List<MonoBehaviour> behaviours)
		{
			foreach (Camera cam in Object.FindObjectsOfType(typeof(Camera)))
				if (cam.enabled)
					foreach (Component c in cam.gameObject.components.ToArray())
						if (c is MonoBehaviour)
						{
							Call(c, "OnPreRender", null);
							Call(c, "OnPostRender", null);
						}
			// OnGUI gets one Repaint call a frame here, while Unity calls it several times a
			// frame, once for each layout, input and repaint event.
			Event.current = new Event { type = EventType.Repaint };
			foreach (MonoBehaviour b in behaviours)
				if (b.live && b.started)
					Call(b, "OnGUI", null);
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, float> d in doomed.ToArray())
				if (Time.time >= d.Value)
				{
					doomed.Remove(d);
					DestroyNow(d.Key);
				}
			if (loading != null)
			{
				// Progress climbs by a fixed 0.3 a frame, 0 to 0.3 to 0.6 to 0.9, and the scene
				// loads on the frame after it reaches 0.9, while in Unity the pace follows the
				// real loading work.
				if (loading.progress >= 0.9f)
					sceneToLoad = loading.scene;
				else
					loading.progress = Math.Min(0.9f, loading.progress + 0.3f);
			}
			if (sceneToLoad != null)
			{
				string scene = sceneToLoad;
				sceneToLoad = null;
				loading = null;
				foreach (GameObject go in world.ToArray())
					if (go.transform.parent == null && !go.keepOnLoad)
						DestroyNow(go);
				SceneName = scene;
				Build(scene);
			}
		}

		static void Build(string scene)
		{
			int first = world.Count;
			building++;
			try
			{
				if (SceneBuilder != null)
					SceneBuilder(scene);
			}
			finally
			{
				building--;
			}
			foreach (GameObject go in world.ToArray())
				if (!go.destroyed && go.transform.parent == null)
					Refresh(go);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				Retire(c);
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToArray())
				DestroyNow(child.gameObject);
			foreach (Component c in go.components)
				Retire(c);
			go.destroyed = true;
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
			world.Remove(go);
		}

		static void Retire(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.live)
			{
				b.live = false;
				// Only OnDisable is sent; Unity also sends OnDestroy to a destroyed script that
				// has been awoken, and this stub never sends it.
				Call(b, "OnDisable", null);
			}
			c.destroyed = true;
			if (b != null)
			{
				invokes.RemoveAll(p => p.owner == b);
				coroutines.RemoveAll(r => r.owner == b);
			}
		}

		/// <summary>Copies an object with its children and components; references inside the copy point at the copy.</summary>
		internal static GameObject Clone(GameObject source)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			building++;
			GameObject copy;
			try
			{
				copy = CloneTree(source, null, map);
				foreach (Object o in map.Values)
				{
					Component c = o as Component;
					if (c != null)
						Remap(c, map);
				}
			}
			finally
			{
				building--;
			}
			copy.name = source.name + "(Clone)";
			Refresh(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.activeFlag = source.activeFlag;
			map[source] = copy;
			copy.components.Clear();
			foreach (Component c in source.components)
			{
				Component k = c.Copy();
				k.gameObject = copy;
				copy.components.Add(k);
				map[c] = k;
			}
			Transform t = (Transform)map[source.transform];
			copy.ownTransform = t;
			if (parent != null)
			{
				t.parentTransform = parent;
				parent.children.Add(t);
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, t, map);
			return copy;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.Name == "parentTransform" || f.Name == "children")
						continue;
					object value = f.GetValue(c);
					Object o = value as Object;
					Object mapped;
					if (o != null && map.TryGetValue(o, out mapped))
						f.SetValue(c, mapped);
					// Only fields that hold an object or an array of objects are pointed at the
					// copy; a List of objects keeps pointing at the source's items, while Unity
					// remaps references held in serialized lists too.
					Array array = value as Array;
					if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
					{
						Array fresh = (Array)array.Clone();
						for (int i = 0; i < fresh.Length; i++)
						{
							Object e = fresh.GetValue(i) as Object;
							if (e != null && map.TryGetValue(e, out mapped))
								fresh.SetValue(mapped, i);
						}
						f.SetValue(c, fresh);
					}
				}
		}
	}
}
