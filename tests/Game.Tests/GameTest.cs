using System;
using System.IO;
using System.Reflection;
using ChartboostSDK;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Boots the game through the player's own calls, on saved settings and an album of its own, and keeps what it prints.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Directory.CreateDirectory(folder);
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(folder, "prefs.txt"));
		Environment.SetEnvironmentVariable("CAPTURE_ALBUM", Path.Combine(folder, "album"));
		Console.SetOut(output);
	}

	/// <summary>Boots and waits past the splash: the main menu is up.</summary>
	protected void Start(float wait = 5)
	{
		Player.Boot();
		Player.Wait(wait);
	}

	protected void Run(params string[] commands)
	{
		foreach (string command in commands)
			Player.Run(command);
	}

	/// <summary>What was printed since the last call.</summary>
	protected string Printed()
	{
		string text = output.ToString();
		output.GetStringBuilder().Clear();
		return text;
	}

	protected static GameObject Find(string name, int n = 0) { return Player.Find(name, n); }

	protected static T Find<T>(string name) { return Player.Find(name).GetComponent<T>(); }

	/// <summary>Equal in x and y, to a hundredth.</summary>
	protected static void Near(Vector3 e, Vector3 a) { Assert.True(Math.Abs(e.x - a.x) + Math.Abs(e.y - a.y) < 0.01f, $"{e.x},{e.y} != {a.x},{a.y}"); }

	/// <summary>Test-only: makes the ad network report a completed rewarded video.</summary>
	protected static void CompleteRewardedVideo()
	{
		FieldInfo field = typeof(Chartboost).GetField("didCompleteRewardedVideo", BindingFlags.Static | BindingFlags.NonPublic);
		((Action<CBLocation, int>)field.GetValue(null)).Invoke(CBLocation.Default, 1);
	}

	/// <summary>In the bedroom: taps a locked grid item and completes its video.</summary>
	protected void Unlock(int i)
	{
		Run("tap GridItem" + i, "tap Watch");
		CompleteRewardedVideo();
	}

	/// <summary>In the bedroom: places items 0 to 7, unlocking 6 and 7, and waits for Done to grow.</summary>
	protected void EightItems()
	{
		for (int i = 0; i < 6; i++)
			Run("tap GridItem" + i);
		Unlock(6);
		Unlock(7);
		Run("wait 2");
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Directory.Delete(folder, true);
	}
}
