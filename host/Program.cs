// The start: the Unity player's part. Builds the scene table, loads the splash scene and runs frames
// until the game quits or for the number of frames given (default 3000), printing each scene change;
// the game's log goes to the console. GAME_SERVER should point at the server stand-in (see README).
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
		Console.WriteLine("Scene 0");
		for (int i = 0; i < frames && !EngineHost.quit; i++)
		{
			int level = Application.loadedLevel;
			EngineHost.Frame();
			if (Application.loadedLevel != level) Console.WriteLine("Scene " + Application.loadedLevel + " at frame " + Time.frameCount);
			// The player's taps on the title: once the terms show, accept them and sign in with Kakao.
			GameObject terms = GameObject.Find("00_game_terms ");
			if (terms != null && terms.transform.localPosition.x == 0f)
			{
				GameObject title = GameObject.Find("Title_Control");
				title.SendMessage("Next_state_Terms");
				title.SendMessage("Login_Kakao");
			}
		}
		Console.WriteLine("Stopped at frame " + Time.frameCount + " in scene " + Application.loadedLevel + (EngineHost.quit ? " (quit)" : ""));
	}
}
