// Stand-in for Unity's UI and events: texts, images and buttons hold their values; a tap is the host's onClick.Invoke().
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void Invoke()
		{
			foreach (UnityAction a in listeners.ToArray())
				a();
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		static Material defaultMaterial;
		Material own;

		public static Material defaultGraphicMaterial
		{
			get
			{
				if (defaultMaterial == null)
					defaultMaterial = new Material { name = "Default UI Material" };
				return defaultMaterial;
			}
		}

		public Material material
		{
			get { return own ?? defaultGraphicMaterial; }
			set { own = value; }
		}
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : UnityEngine.Events.UnityEvent
		{
		}

		/// <summary>
		/// Nothing in this stub reads it, unlike Unity's Button, which ignores clicks while it is
		/// false.
		/// </summary>
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}
