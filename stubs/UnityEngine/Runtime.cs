// Stand-in for the Unity engine's runtime services: Time, Debug, Random, Application, Resources, Input, Screen.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Debug
	{
		// Everything logged, in order ("Log: ...", "Error: ..."), for tests to read.
		public static List<string> log = new List<string>();
		static void Write(string kind, object message)
		{
			string line = kind + ": " + message;
			lock (log) log.Add(line);
			Console.WriteLine(line);
		}
		public static void Log(object message) { Write("Log", message); }
		public static void LogError(object message) { Write("Error", message); }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		/// <summary>
		/// The result never reaches max here, unlike Unity's float Range, which can return both
		/// ends.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		/// <summary>
		/// This is always Android in the stub, unlike Unity, which reports the platform it runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		// GAME_DATA, read at each use (default <temp>/runner-data); created when missing.
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "runner-data");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		public static AsyncOperation LoadLevelAsync(int index) { Engine.pendingLevel = index; return Engine.levelOp = new AsyncOperation(); }
		/// <summary>
		/// This only logs here, unlike Unity, which opens the URL in the browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void Quit() { EngineHost.quit = true; }
	}

	public static class Resources
	{
		static readonly string[] text = { ".bytes", ".txt", ".json", ".xml", ".csv", ".htm", ".html" };
		static readonly string[] sound = { ".wav", ".mp3", ".ogg", ".aif", ".aiff" };
		static readonly string[] image = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".gif", ".bmp" };

		// Reads <build output>/Resources/<path>.* ; null where no file of a fitting kind is.
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			string full = Path.Combine(AppContext.BaseDirectory, "Resources", path.Replace('/', Path.DirectorySeparatorChar));
			string dir = Path.GetDirectoryName(full), stem = Path.GetFileName(full);
			if (!Directory.Exists(dir)) return null;
			foreach (string f in Directory.GetFiles(dir, stem + ".*"))
			{
				if (Path.GetFileNameWithoutExtension(f) != stem) continue;
				string ext = Path.GetExtension(f).ToLowerInvariant();
				Object o = null;
				// Sounds and images load blank here (an empty AudioClip or Texture2D), unlike
				// Unity, which loads their content.
				if (Array.IndexOf(text, ext) >= 0) o = new TextAsset(File.ReadAllBytes(f));
				else if (Array.IndexOf(sound, ext) >= 0) o = new AudioClip();
				else if (Array.IndexOf(image, ext) >= 0) o = new Texture2D();
				if (o != null && type.IsInstanceOfType(o)) { o.name = stem; return o; }
			}
			return null;
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public enum KeyCode { Escape = 27, Home = 278, Menu = 319 }

	public static class Input
	{
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), next = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}

	public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}
}
