// Stand-in for the game engine's UI, events, event data and scene loading (UnityEngine.UI,
// UnityEngine.Events, UnityEngine.EventSystems, UnityEngine.SceneManagement,
// UnityEngine.Serialization): only the members the scripts and the player use.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		event UnityAction listeners;

		public void AddListener(UnityAction call) { listeners += call; }

		public void Invoke() { listeners?.Invoke(); }
	}

	public class UnityEvent<T0>
	{
		event UnityAction<T0> listeners;

		public void AddListener(UnityAction<T0> call) { listeners += call; }

		public void Invoke(T0 arg0) { listeners?.Invoke(arg0); }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;

		/// <summary>Blank sprites have no size, so there is nothing to resize to.</summary>
		public void SetNativeSize() { }
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Button : Behaviour
	{
		public UnityEvent onClick = new UnityEvent();
	}

	public class Toggle : Behaviour
	{
		bool on;

		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

		/// <summary>Setting a new value raises onValueChanged.</summary>
		public bool isOn
		{
			get { return on; }
			set
			{
				if (on == value)
					return;
				on = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class ScrollRect : Behaviour
	{
		public RectTransform content;
		public Vector2 velocity;
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The build's scenes, in order: each name with the code that builds its root objects.</summary>
		public static readonly List<KeyValuePair<string, Func<GameObject[]>>> buildList = new List<KeyValuePair<string, Func<GameObject[]>>>();

		internal static int active;

		/// <summary>The scene is swapped at the end of the frame.</summary>
		public static void LoadSceneAsync(int sceneBuildIndex) { Engine.sceneToLoad = sceneBuildIndex; }

		public static void LoadSceneAsync(string sceneName) { LoadSceneAsync(buildList.FindIndex(s => s.Key == sceneName)); }
	}
}

namespace UnityEngine.Serialization
{
	/// <summary>Imported by uGUITools; no script uses it.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class FormerlySerializedAsAttribute : Attribute
	{
		public FormerlySerializedAsAttribute(string oldName) { }
	}
}
