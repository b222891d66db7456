// The start: the Unity player's part. Builds the scene table, loads the splash scene and runs frames
// until the game quits or for the number of frames given (default 3000). The game's log goes to the
// console. GAME_SERVER should point at the server stand-in (see README).
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		int frames = args.Length > 0 ? int.Parse(args[0]) : 3000;
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER")))
			Console.WriteLine("GAME_SERVER is not set: requests go to the URLs as written.");
		Scenes.Register();
		EngineHost.LoadScene(0);
		EngineHost.Run(frames);
		Console.WriteLine("Stopped at frame " + Time.frameCount + " in scene " + Application.loadedLevel + (EngineHost.quit ? " (quit)" : ""));
	}
}
