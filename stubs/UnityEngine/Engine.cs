// Stand-in for the game engine's runtime: the scene, the frame loop, the behaviours' lifecycle
// (Awake, OnEnable, Start, Update, OnDisable, OnDestroy, found by name), Invoke, Destroy at the end
// of the frame, prefabs kept as the code that builds them, and the text picture of the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Engine
	{
		class Pending { public MonoBehaviour target; public string method; public float due; }

		static readonly List<Transform> roots = new List<Transform>();
		static readonly List<Pending> invokes = new List<Pending>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<GameObject, Func<GameObject>> prefabs = new Dictionary<GameObject, Func<GameObject>>();
		internal static int sceneToLoad = -1;

		/// <summary>Clears the scene, the timers and the tweens, for a fresh boot.</summary>
		public static void Reset()
		{
			foreach (Transform root in roots.ToArray())
				Kill(root.gameObject);
			roots.Clear();
			invokes.Clear();
			destroys.Clear();
			prefabs.Clear();
			sceneToLoad = -1;
			Time.time = 0;
			Time.timeScale = 1;
			DG.Tweening.DOTween.killAll();
		}

		/// <summary>Builds a prefab: the template it returns is kept with the code that builds it.</summary>
		public static GameObject Prefab(Func<GameObject> build)
		{
			GameObject template = build();
			prefabs[template] = build;
			return template;
		}

		internal static List<Transform> Roots() { return roots; }

		internal static void AddRoot(GameObject go) { roots.Add(go.transform); }

		internal static void RemoveRoot(GameObject go) { roots.Remove(go.transform); }

		internal static bool InScene(GameObject go)
		{
			Transform t = go.transform;
			while (t.parent != null)
				t = t.parent;
			return roots.Contains(t);
		}

		/// <summary>Puts a root object in the scene and runs Awake and OnEnable on its active behaviours.</summary>
		public static void AddToScene(GameObject go)
		{
			AddRoot(go);
			Activate(go);
		}

		public static IEnumerable<GameObject> SceneObjects()
		{
			return roots.ToArray().SelectMany(t => Tree(t.gameObject));
		}

		static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToArray())
				foreach (GameObject g in Tree(child.gameObject))
					yield return g;
		}

		static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> objects)
		{
			return objects.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
		}

		internal static void Call(MonoBehaviour b, string method)
		{
			for (Type type = b.GetType(); type != null; type = type.BaseType)
			{
				MethodInfo m = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null)
				{
					// A Start or other method that returns IEnumerator is only called here, so
					// none of its body runs; Unity runs such a Start as a coroutine.
					m.Invoke(b, null);
					return;
				}
			}
		}

		internal static void Activate(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (b.live || b.destroyed)
					continue;
				b.live = true;
				if (!b.awoken)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
				Call(b, "OnEnable");
			}
			foreach (Transform child in go.transform.children.ToArray())
				Activate(child.gameObject);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (MonoBehaviour b in Behaviours(Tree(go)))
			{
				if (!b.live)
					continue;
				b.live = false;
				Call(b, "OnDisable");
			}
		}

		/// <summary>
		/// Unity copies the object as it stands now, and can copy any object, with a copied child
		/// becoming a new root. This stub reruns the prefab's build code instead, so changes made
		/// to the template since it was built are lost. It throws for anything outside a prefab,
		/// and for a child it adds the whole prefab to the scene and returns the matching child, or
		/// the component of the same type and position on it.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			List<int> path = new List<int>();
			Transform root = source.transform;
			for (; root.parent != null; root = root.parent)
				path.Insert(0, root.parent.children.IndexOf(root));
			Func<GameObject> build;
			if (!prefabs.TryGetValue(root.gameObject, out build))
				throw new InvalidOperationException("Not a prefab: " + root.name);
			GameObject copy = build();
			copy.name = root.name + "(Clone)";
			Transform target = copy.transform;
			foreach (int i in path)
				target = target.GetChild(i);
			AddToScene(copy);
			if (original is GameObject)
				return target.gameObject as T;
			Type type = original.GetType();
			int nth = source.components.Where(c => c.GetType() == type).ToList().IndexOf(original as Component);
			return target.gameObject.components.Where(c => c.GetType() == type).ElementAt(nth) as T;
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj)
				destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void Kill(Object obj)
		{
			if (!obj)
				return;
			if (obj is GameObject go)
			{
				List<GameObject> tree = Tree(go).ToList();
				Deactivate(go);
				foreach (MonoBehaviour b in Behaviours(tree))
					if (b.awoken)
						Call(b, "OnDestroy");
				foreach (GameObject g in tree)
				{
					g.destroyed = true;
					foreach (Component c in g.components)
						c.destroyed = true;
				}
				if (go.transform.parent != null)
					go.transform.parent.children.Remove(go.transform);
				else
					RemoveRoot(go);
				return;
			}
			Component comp = (Component)obj;
			if (comp is MonoBehaviour mb)
			{
				if (mb.live)
					Call(mb, "OnDisable");
				mb.live = false;
				if (mb.awoken)
					Call(mb, "OnDestroy");
			}
			comp.destroyed = true;
			comp.gameObject.components.Remove(comp);
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float time)
		{
			invokes.Add(new Pending { target = target, method = method, due = Time.time + time });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			invokes.RemoveAll(p => p.target == target && p.method == method);
		}

		/// <summary>Runs one frame: Starts, Updates, due Invokes, tweens, then the end of the frame.</summary>
		public static void Frame()
		{
			Time.time += Time.deltaTime;
			List<MonoBehaviour> behaviours = Behaviours(SceneObjects());
			foreach (MonoBehaviour b in behaviours)
			{
				if (b.live && !b.started)
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in behaviours)
				if (b.live && b.started)
					Call(b, "Update");
			foreach (Pending p in invokes.Where(p => p.due <= Time.time).OrderBy(p => p.due).ToList())
			{
				invokes.Remove(p);
				if (p.target)
					Call(p.target, p.method);
			}
			DG.Tweening.DOTween.Step(Time.deltaTime);
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			if (sceneToLoad >= 0)
				LoadScene();
			List<KeyValuePair<Object, float>> due;
			while ((due = destroys.Where(d => d.Value <= Time.time).ToList()).Count > 0)
			{
				foreach (KeyValuePair<Object, float> d in due)
				{
					destroys.Remove(d);
					Kill(d.Key);
				}
			}
		}

		static void LoadScene()
		{
			int index = sceneToLoad;
			sceneToLoad = -1;
			foreach (Transform root in roots.ToArray())
				if (!root.gameObject.keepOnLoad)
					Kill(root.gameObject);
			SceneManager.active = index;
			Debug.Log("Scene loaded: " + SceneManager.buildList[index].Key);
			GameObject[] objects = SceneManager.buildList[index].Value();
			foreach (GameObject go in objects)
				AddRoot(go);
			foreach (GameObject go in objects)
				Activate(go);
		}

		/// <summary>The text picture of the screen: the scene, the orientation and what shows.</summary>
		public static string Describe()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("Scene ").Append(SceneManager.buildList[SceneManager.active].Key).Append(", ").Append(Screen.orientation).Append('\n');
			foreach (Transform root in roots)
				Describe(root.gameObject, 1, sb);
			return sb.ToString();
		}

		static void Describe(GameObject go, int depth, StringBuilder sb)
		{
			if (!go.activeSelf)
				return;
			sb.Append(new string(' ', 2 * depth)).Append(go.name);
			Vector3 s = go.transform.localScale;
			string scale = F(s.x) == F(s.y) ? F(s.x) : F(s.x) + "," + F(s.y);
			if (scale != "1")
				sb.Append("  scale ").Append(scale);
			float turn = go.transform.localRotation.eulerAngles.z;
			if (F(turn) != "0")
				sb.Append("  turned ").Append(F(turn > 180 ? turn - 360 : turn));
			foreach (Component c in go.components)
			{
				if (c is Image image && (image.sprite || image.color.a != 1))
					sb.Append("  image ").Append(image.sprite ? image.sprite.name : "-").Append(image.color.a != 1 ? " alpha " + F(image.color.a) : "");
				else if (c is Text text)
					sb.Append("  \"").Append(text.text.TrimEnd('\n').Replace("\n", " / ")).Append('"');
				else if (c is Toggle toggle)
					sb.Append(toggle.isOn ? "  on" : "  off");
				else if (c is AudioSource source)
					sb.Append("  audio ").Append(source.clip ? source.clip.name : "-").Append(source.isPlaying ? " playing" : "").Append(source.mute ? " muted" : "");
			}
			if (Tappable(go))
				sb.Append("  [tap]");
			sb.Append('\n');
			foreach (Transform child in go.transform.children)
				Describe(child.gameObject, depth + 1, sb);
		}

		/// <summary>A Button or a Toggle of some size: neither it nor a parent is scaled to 0.</summary>
		public static bool Tappable(GameObject go)
		{
			if (go.GetComponent<Button>() == null && go.GetComponent<Toggle>() == null)
				return false;
			for (Transform t = go.transform; t != null; t = t.parent)
				if (t.localScale.x == 0 || t.localScale.y == 0)
					return false;
			return true;
		}

		static string F(float v) { return v.ToString("0.##", CultureInfo.InvariantCulture); }
	}
}
