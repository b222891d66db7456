// Stand-in for the Unity engine's runtime services: Time, Debug, Random, Application, Resources, Input, Screen.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static Stopwatch clock = Stopwatch.StartNew();
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
	}

	public static class Debug
	{
		// Everything logged, in order ("Log: ...", "Warning: ...", "Error: ..."), for tests to read.
		public static List<string> log = new List<string>();
		static void Write(string kind, object message)
		{
			string line = kind + ": " + message;
			lock (log) log.Add(line);
			Console.WriteLine(line);
		}
		public static void Log(object message) { Write("Log", message); }
		public static void LogWarning(object message) { Write("Warning", message); }
		public static void LogError(object message) { Write("Error", message); }
	}

	public static class Random
	{
		static System.Random rng = new System.Random();
		public static int seed { set { rng = new System.Random(value); } }
		public static float value { get { return (float)rng.NextDouble(); } }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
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
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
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
				if (Array.IndexOf(text, ext) >= 0) o = new TextAsset(File.ReadAllBytes(f));
				else if (Array.IndexOf(sound, ext) >= 0) o = new AudioClip();
				else if (Array.IndexOf(image, ext) >= 0) o = new Texture2D(0, 0);
				if (o != null && type.IsInstanceOfType(o)) { o.name = stem; return o; }
			}
			return null;
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		LeftShift = 304, LeftControl = 306, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
	}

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
