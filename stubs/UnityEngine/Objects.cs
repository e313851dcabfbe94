// Stand-in for the game engine's object model (UnityEngine): objects, game objects, components,
// transforms and behaviours, with only the members the scripts and the player use. The frame loop,
// the lifecycle and the scenes are in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool IsDead { get { return destroyed; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.IsDead; }

		/// <summary>A destroyed object equals null, as in the engine.</summary>
		public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object obj, float t = 0) { Engine.Destroy(obj, t); }

		public static T Instantiate<T>(T original) where T : Object { return Engine.Instantiate(original); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = Engine.Instantiate(original);
			Transform t = copy is GameObject go ? go.transform : (copy as Component).transform;
			t.position = position;
			t.localRotation = rotation;
			return copy;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component).gameObject;
			go.keepOnLoad = true;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		bool active = true;

		public Transform transform { get; private set; }

		/// <summary>Makes an object outside any scene; rect gives it a RectTransform, as UI objects have.</summary>
		public GameObject(string name, bool rect = false)
		{
			this.name = name;
			transform = rect ? new RectTransform() : new Transform();
			transform.gameObject = this;
			components.Add(transform);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null ? Engine.InScene(this) : transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (!c.destroyed && c is T t)
					return t;
			return default(T);
		}

		public void SetActive(bool value)
		{
			if (active == value)
				return;
			if (!value)
				Engine.Deactivate(this);
			active = value;
			if (value)
				Engine.Activate(this);
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
			{
				// A method name that no component has is skipped silently in this stub, whereas
				// Unity's SendMessage by default logs an error when there is no receiver.
				MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m != null)
					m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal override bool IsDead { get { return destroyed || gameObject.destroyed; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPosition;

		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return parentTransform; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public Vector3 position
		{
			// World position here is the parent's world position plus this local offset, leaving
			// out the parents' rotation and scale, unlike Unity, where the parent's full transform
			// is applied.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>Moves this under parent (null: a scene root), keeping its world position.</summary>
		public void SetParent(Transform parent)
		{
			Vector3 world = position;
			bool inScene = Engine.InScene(gameObject);
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			else
				Engine.RemoveRoot(gameObject);
			parentTransform = parent;
			if (parent != null)
				parent.children.Add(this);
			else if (inScene)
				Engine.AddRoot(gameObject);
			position = world;
		}

		public void SetAsFirstSibling() { Siblings().Remove(this); Siblings().Insert(0, this); }

		public void SetAsLastSibling() { Siblings().Remove(this); Siblings().Add(this); }

		List<Transform> Siblings() { return parentTransform != null ? parentTransform.children : Engine.Roots(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		public Vector2 anchoredPosition
		{
			// Here the anchored position is just the x and y of the local position, with no
			// anchors or pivot, unlike Unity, where it is measured from the anchor reference
			// point.
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time); }

		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}
}
