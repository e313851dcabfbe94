// Stand-in for the screen-capture plug-in (CaptureAndSaveLib). There is no renderer, so the photo is
// the text picture of the screen (what the player's `screen` prints), written to a new file named
// with FILENAME_PREFIX in the album folder named by CAPTURE_ALBUM (default: album).
using System;
using System.IO;
using UnityEngine;

namespace CaptureAndSaveLib
{
	public static class CaptureAndSaveEventListener
	{
		public static event Action<string> onSuccess;
		public static event Action<string> onError;

		internal static void Success(string path) { onSuccess?.Invoke(path); }

		internal static void Error(string reason) { onError?.Invoke(reason); }
	}

	public class CaptureAndSave : MonoBehaviour
	{
		public string FILENAME_PREFIX = "";

		public void CaptureAndSaveToAlbum()
		{
			try
			{
				string album = Environment.GetEnvironmentVariable("CAPTURE_ALBUM") ?? "album";
				Directory.CreateDirectory(album);
				string path;
				int n = 0;
				do
					path = Path.Combine(album, FILENAME_PREFIX + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + (n++ > 0 ? "_" + n : "") + ".txt");
				while (File.Exists(path));
				File.WriteAllText(path, Engine.Describe());
				CaptureAndSaveEventListener.Success(path);
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				CaptureAndSaveEventListener.Error(e.Message);
			}
		}
	}
}
