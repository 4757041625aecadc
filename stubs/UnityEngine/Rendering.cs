// Stand-in for the Unity engine: cameras, renderers, assets, animation and sound, with no renderer behind them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (Object o in FindObjectsOfType(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (c.enabled && c.gameObject.tag == "MainCamera")
						return c;
				}
				return null;
			}
		}
	}

	public class Texture : Object
	{
	}

	public class RenderTexture : Texture
	{
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AnimationClip : Object
	{
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			properties = new Dictionary<string, object>(source.properties);
		}

		public void SetInt(string propertyName, int value)
		{
			properties[propertyName] = value;
		}

		public void SetColor(string propertyName, Color value)
		{
			properties[propertyName] = value;
		}

		public Color GetColor(string propertyName)
		{
			object v;
			return properties.TryGetValue(propertyName, out v) && v is Color ? (Color)v : new Color(0, 0, 0, 0);
		}
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		Material own;
		public Material[] materials = new Material[0];

		/// <summary>This renderer's own copy of its material, made on first use as in Unity.</summary>
		public Material material
		{
			get
			{
				if (own == null)
					own = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
				return own;
			}
			set { own = value; }
		}

		internal override Component Copy()
		{
			// The copy starts from the material this renderer uses and makes its own on first use.
			Renderer r = (Renderer)base.Copy();
			r.sharedMaterial = own ?? sharedMaterial;
			r.own = null;
			return r;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public static class Graphics
	{
		/// <summary>
		/// Draws nothing in this stub, while Unity draws the texture into the given screen
		/// rectangle.
		/// </summary>
		public static void DrawTexture(Rect screenRect, Texture texture, Material mat)
		{
		}
	}

	public enum EventType
	{
		Repaint = 7
	}

	public class Event
	{
		public static Event current;
		public EventType type;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 in this stub, while Unity gives the current width of the screen or window
		/// in pixels.
		/// </summary>
		public static int width { get { return 1280; } }
	}

	public static class RenderSettings
	{
		public static bool fog;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public void SetInteger(string name, int value)
		{
			ints[name] = value;
		}

		public int GetInteger(string name)
		{
			int v;
			return ints.TryGetValue(name, out v) ? v : 0;
		}
	}

	public class Animation : Behaviour
	{
		public string playing;

		public bool Play(string animation)
		{
			playing = animation;
			// Always true in this stub, whatever the name, while Unity returns false when the
			// Animation has no clip of that name.
			return true;
		}
	}

	/// <summary>Plays nothing: each sound is a log line.</summary>
	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
			PlayOneShot(clip, 1f);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Debug.Log("[sound] " + (clip == null ? "none" : clip.name) + " on " + name);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			Debug.Log("[sound] " + (clip == null ? "none" : clip.name) + " at " + position);
		}
	}

	public class AndroidJavaClass
	{
		readonly System.Type type;

		/// <summary>Finds the C# stand-in whose full name is the Java class name; throws as Unity does off Android when there is none.</summary>
		public AndroidJavaClass(string className)
		{
			foreach (System.Reflection.Assembly a in System.AppDomain.CurrentDomain.GetAssemblies())
				if ((type = a.GetType(className)) != null)
					return;
			foreach (string dll in System.IO.Directory.GetFiles(System.AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
			{
				try
				{
					if ((type = System.Reflection.Assembly.LoadFrom(dll).GetType(className)) != null)
						return;
				}
				catch (System.BadImageFormatException)
				{
				}
			}
			throw new System.Exception("AndroidJavaClass: no Java class " + className + " off Android");
		}

		public void CallStatic(string methodName, params object[] args)
		{
			CallStatic<object>(methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			try
			{
				return (T)type.GetMethod(methodName).Invoke(null, args);
			}
			catch (System.Reflection.TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}
	}
}

namespace UnityEngine.Rendering
{
	public enum CompareFunction
	{
		Always = 8
	}
}
