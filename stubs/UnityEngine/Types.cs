// Stand-in for the game engine's value types and services (UnityEngine): vectors, colours, time,
// random numbers, the log, the screen, the application, saved settings, resources, input, camera,
// blank sprites and clips, a printing speaker and the particle components. Only what is called.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 right { get { return new Vector2(1, 0); } }
		public static Vector2 down { get { return new Vector2(0, -1); } }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	/// <summary>A rotation, kept as its Euler angles.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion(); } }

		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }

		public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color black { get { return new Color(0, 0, 0); } }
		public static Color white { get { return new Color(1, 1, 1); } }
	}

	public static class Mathf
	{
		public static float Clamp01(float value) { return value < 0 ? 0 : value > 1 ? 1 : value; }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>From min up to max, max left out; min itself when the range is empty, and no throw when min &gt; max.</summary>
		public static int Range(int min, int max) { return min + (int)(random.NextDouble() * (max - min)); }

		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Time
	{
		public static float timeScale = 1;

		/// <summary>Scaled game time since boot.</summary>
		public static float time;

		/// <summary>One fixed frame of 1/30 s, scaled by timeScale.</summary>
		public static float deltaTime { get { return timeScale / 30f; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("[log] " + message); }

		public static void LogError(object message) { Console.WriteLine("[error] " + message); }
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft }

	public static class Screen
	{
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
	}

	public enum RuntimePlatform { OSXEditor, WindowsEditor, LinuxEditor, IPhonePlayer, Android }

	public static class Application
	{
		/// <summary>Set by Quit; the player stops when it sees it.</summary>
		public static bool quitting;

		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static void OpenURL(string url) { Console.WriteLine("[open] " + url); }

		public static void Quit()
		{
			Console.WriteLine("[quit]");
			quitting = true;
		}
	}

	/// <summary>Saved settings, kept as "key=value" lines in the file named by PLAYERPREFS_FILE (default playerprefs.txt).</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; } }

		/// <summary>Reads the file, as the phone does when the game starts.</summary>
		public static void Load()
		{
			values.Clear();
			if (!File.Exists(FilePath))
				return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				int eq = line.LastIndexOf('=');
				if (eq > 0)
					values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1), CultureInfo.InvariantCulture);
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
			File.WriteAllLines(FilePath, values.Select(kv => kv.Key + "=" + kv.Value));
		}
	}

	/// <summary>Assets by path, as the player lays them out.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static void Add(string path, Object asset) { assets[path] = asset; }

		public static Object Load(string path)
		{
			Object asset;
			return assets.TryGetValue(path, out asset) ? asset : null;
		}

		public static T Load<T>(string path) where T : Object { return As<T>(Load(path)); }

		public static T[] LoadAll<T>(string path) where T : Object
		{
			string folder = path.TrimEnd('/') + "/";
			return assets.Where(kv => kv.Key.StartsWith(folder) && kv.Key.IndexOf('/', folder.Length) < 0)
				.Select(kv => As<T>(kv.Value)).Where(a => a != null).ToArray();
		}

		static T As<T>(Object asset) where T : Object
		{
			return asset as T ?? (asset is GameObject go ? go.GetComponent<T>() : null);
		}

		/// <summary>Nothing is ever loaded that could be freed.</summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class Input
	{
		public static Vector3 mousePosition;
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return Engine.SceneObjects().Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

		/// <summary>A pixel to a unit of the layout.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return new Vector3(position.x, position.y, 0); }
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>Plays nothing: the speaker prints each clip started on a source that is not muted.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1;

		public bool isPlaying { get; private set; }

		void Speak(AudioClip c)
		{
			if (!mute && c)
				Console.WriteLine("[sound] " + c.name + " on " + name);
		}

		public void Play()
		{
			isPlaying = true;
			Speak(clip);
		}

		public void PlayDelayed(float delay) { Play(); }

		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip clip, float volumeScale = 1) { Speak(clip); }
	}

	public class ParticleSystem : Behaviour
	{
		public float startDelay;
	}

	public class ParticleSystemRenderer : Behaviour
	{
		public int sortingOrder;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}
}
