using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Base of every test: a fresh engine, a fresh data folder, the game's statics back to their start
/// values, the server stand-in on a free port of 127.0.0.1 and the host's scene table.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly GameServer.Server server = new GameServer.Server();
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "runner-test-" + Guid.NewGuid().ToString("N"));

	public const string Me = "{\"user\":{\"userid\":\"u1\",\"nickname\":\"Me\",\"hashed_talk_user_id\":\"h1\"},\"friends\":["
		+ "{\"userid\":\"f1\",\"nickname\":\"Ann\",\"app\":true},{\"userid\":\"f2\",\"nickname\":\"Bob\",\"app\":true},"
		+ "{\"userid\":\"f3\",\"nickname\":\"Cid\"},{\"userid\":\"f4\",\"nickname\":\"Dee\",\"message_blocked\":true}]}";

	protected GameTest()
	{
		EngineHost.Reset();
		ResetStatics();
		Directory.CreateDirectory(dataPath);
		Environment.SetEnvironmentVariable("GAME_DATA", dataPath);
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		server.Start(port);
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
		Scenes.Register();
	}

	public void Dispose()
	{
		EngineHost.Reset();
		server.Stop();
		try { Directory.Delete(dataPath, true); } catch (IOException) { }
	}

	/// <summary>Every static of the game's assembly as it stood before the first test, as at a new launch.</summary>
	static readonly List<(FieldInfo field, object value)> start = Snapshot();

	static List<(FieldInfo, object)> Snapshot()
	{
		var list = new List<(FieldInfo, object)>();
		foreach (Type t in typeof(BaseGame).Assembly.GetTypes())
			if (!t.ContainsGenericParameters && !t.Name.StartsWith("<"))
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral)
						list.Add((f, Copy(f.GetValue(null))));
		return list;
	}

	static object Copy(object value) => value is Array a ? a.Clone() : value is IList l && value.GetType().IsGenericType
		? Activator.CreateInstance(value.GetType(), l) : value;

	static void ResetStatics()
	{
		foreach (var (f, value) in start)
		{
			if (!f.IsInitOnly)
				f.SetValue(null, Copy(value));
			else if (value is Array a)
				Array.Copy(a, (Array)f.GetValue(null), a.Length);
			else if (value is IList l && f.GetValue(null) is IList now && now != l)
			{
				now.Clear();
				foreach (object o in l) now.Add(o);
			}
		}
	}

	/// <summary>Loads a scene from the host's table, as Application.LoadLevel does, and runs a frame.</summary>
	protected static void Load(int scene)
	{
		EngineHost.LoadScene(scene);
		EngineHost.Frame();
	}

	protected static void Run(int frames) => EngineHost.Run(frames);

	protected static void Until(Func<bool> condition, int maxFrames = 3000)
	{
		Xunit.Assert.True(EngineHost.RunUntil(condition, maxFrames), "condition not met in " + maxFrames + " frames");
	}

	/// <summary>Launches the game from the splash with the given Kakao settings and goes through the title as a
	/// player does (terms accepted, Kakao login pressed; skipped when logged in before) until the menu scene opens
	/// and its first requests (ranking, friends, attendance) are answered.</summary>
	protected static void LoginToMenu(string kakao = Me)
	{
		Launch(kakao);
		Until(InMenu, 6000);
		Run(1);
		Until(() => Network_Mgmt.Instance.get_netprocess() != NET_PROCESS.START);
	}

	/// <summary>Launches the game from the splash; when the title shows the terms (not logged in before), accepts
	/// them and presses Kakao login (or the button given: "Login_Guest"), as the panels' buttons do.</summary>
	protected static void Launch(string kakao = Me, string button = "Login_Kakao")
	{
		KakaoSettings.Set(kakao);
		Load(0);
		Until(() => Shown("00_game_terms ") || (UnityEngine.Object.FindObjectOfType(typeof(NativeHelper)) as NativeHelper)?.authorized == true, 6000);
		if (Shown("00_game_terms "))
		{
			Find("Title_Control").SendMessage("Next_state_Terms");
			Until(() => Shown("01_kakao_login"));
			Find("Title_Control").SendMessage(button);
		}
	}

	/// <summary>Closes the game: the next Launch or LoginToMenu starts it again on the same data folder and server.</summary>
	protected static void Restart()
	{
		EngineHost.Reset();
		ResetStatics();
	}

	protected static bool InMenu() => Application.loadedLevel == 2 && BaseGame.menucontrol != null;

	/// <summary>A panel that Util.Move_Panel moved on screen (x 0).</summary>
	protected static bool Shown(string path)
	{
		GameObject go = Find(path);
		return go != null && go.transform.localPosition.x == 0;
	}

	/// <summary>Logs in with today's attendance taken and waits until the main menu is idle (last week's ranking checked).</summary>
	protected void LoginIdle(string kakao = Me)
	{
		server.UserOf("u1").AttendDay = server.Clock().Date;
		LoginToMenu(kakao);
		Until(() => SaveLoad.instance.Get_Data().lastweekData == Data_NetWork.Instance.logindata.WK && menu_main.Instance.Get_State() == MAINMENU_STATE.WAIT);
	}

	protected static void Popup(string button) => Find("50_menu_popup").SendMessage(button);

	protected static string Text(string path) => Get<UILabel>(path).text;

	protected static GameObject Find(string path) => GameObject.Find(path);

	protected static T Get<T>(string path) where T : Component => GameObject.Find(path).GetComponent<T>();
}
