// The player: plays the engine's and the phone's part. It boots build scene 0, runs the frames and
// reads typed commands, one a line, until `quit` or the end of input:
//   wait S            run S seconds of frames
//   tap NAME [N]      tap the N-th (from 0) active object called NAME that has a Button or a Toggle and a size
//   drag NAME DX DY   press on NAME and move DX, DY pixels in a few steps
//   screen            print what the screen shows
// A command other than `wait` is followed by one frame.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
	const string Usage = "Commands: wait S, tap NAME [N], drag NAME DX DY, screen, quit";

	public static void Main(string[] args)
	{
		Boot();
		string line;
		while (!Application.quitting && (line = Console.ReadLine()) != null && line.Trim() != "quit")
			Run(line);
	}

	/// <summary>Starts the phone afresh: reads the saved settings, lays out the assets, loads scene 0.</summary>
	public static void Boot()
	{
		Engine.Reset();
		Application.quitting = false;
		PlayerPrefs.Load();
		Assets.Build();
		SceneManager.LoadSceneAsync(0);
		Engine.Frame();
	}

	/// <summary>Runs one typed command.</summary>
	public static void Run(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		Console.WriteLine("> " + line.Trim());
		try
		{
			switch (words[0])
			{
				case "wait": Wait(Number(words[1])); return;
				case "tap": Tap(words[1], words.Length > 2 ? int.Parse(words[2]) : 0); break;
				case "drag": Drag(words[1], Number(words[2]), Number(words[3])); break;
				case "screen": Console.Write(Engine.Describe()); break;
				default: Console.WriteLine(Usage); return;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
		{
			Console.WriteLine(Usage);
			return;
		}
		Engine.Frame();
	}

	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	public static void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds * 30) && !Application.quitting; i++)
			Engine.Frame();
	}

	public static GameObject Find(string name, int n = 0, bool tappable = false)
	{
		return Engine.SceneObjects().Where(go => go.name == name && go.activeInHierarchy
			&& (!tappable || Engine.Tappable(go))).ElementAtOrDefault(n);
	}

	public static void Tap(string name, int n = 0)
	{
		GameObject go = Find(name, n, true);
		if (go == null)
			Console.WriteLine("Nothing to tap called " + name);
		else if (go.GetComponent<Button>() != null)
			go.GetComponent<Button>().onClick.Invoke();
		else
			go.GetComponent<Toggle>().isOn = !go.GetComponent<Toggle>().isOn;
	}

	public static void Drag(string name, float dx, float dy)
	{
		GameObject go = Find(name);
		if (go == null)
		{
			Console.WriteLine("Nothing to drag called " + name);
			return;
		}
		const int steps = 5;
		BaseEventData data = new BaseEventData();
		Input.mousePosition = go.transform.position;
		go.SendMessage("OnBeginDrag", data);
		for (int i = 0; i < steps; i++)
		{
			Input.mousePosition += new Vector3(dx / steps, dy / steps);
			go.SendMessage("OnDrag", data);
		}
	}
}
