/*
 * Drives the launch and title scenes frame by frame against a local GameServer. Before launching,
 * each test sets the server's refusals, hangs, clock or minimum version. Each test then checks the
 * recorded request paths, the popup state, the scene reached, and what the save file or
 * Data_NetWork holds. Server state carries over a Restart, so a test can change users or refusals
 * between launches. Reads and changes of server state take its lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using GameServer;

// Jobs 1-8 and 50: the start, the title flow and the request service, against the server stand-in.
public class TitleTests : GameTest
{
	/// <summary>
	/// Copies the recorded paths under the server's lock so later checks work on a fixed snapshot.
	/// </summary>
	List<string> Paths()
	{
		lock (server) return server.Paths.ToList();
	}

	static MESSAGE_PSTATE Popup() => menu_popup.instance.Get_State();

	[Fact]
	public void Job1_splash_opens_the_title_and_loading_shows_a_tip_then_the_scene_asked_for()
	{
		// Loads scene 0 by itself to see the splash still showing after 45 frames.
		Load(0);
		Run(45);
		Assert.Equal(0, Application.loadedLevel);   // the splash stays a second
		Restart();
		Launch();   // splash, title, terms, Kakao login
		Until(() => Application.loadedLevel == 3);
		Assert.Equal(SCENCE_TYPE.MAIN_MENU, BaseGame.loadState);
		UILabel tip = Get<Loading_Control>("Loading_Control").label_tip;
		Run(1);
		// Range(131, 34) covers text entries 131 through 164; the tip must be one of them.
		Assert.Contains(tip.text, Enumerable.Range(131, 34).Select(i => Text_Game.text[(TEXT_DEF)i]));
		Assert.True(InMenu());
	}

	[Fact]
	public void Job2_notice_job_opens_the_notice_else_Kakao_follows()
	{
		server.Notice.JOB = true;
		server.Notice.TX = "Closed for works";
		KakaoSettings.Set(Me);
		Load(0);
		// The ?. keeps polling while the url view panel does not exist yet.
		Until(() => Find("52_menu_urlview")?.GetComponent<menu_urlview>().m_label.text == "Closed for works");
		Run(100);
		Assert.False(Shown("00_game_terms "));
		// With the notice job set, the notice is the only request sent: no login follows.
		Assert.Equal(new[] { "/acc/notice" }, Paths());
		Find("52_menu_urlview").SendMessage("Close_View");
		Assert.True(EngineHost.quit);

		// A refused notice: the error popup, then Kakao as with JOB false.
		Restart();
		server.Notice.JOB = false;
		// Refuse answers this path with the given error code instead of its normal reply.
		server.Refuse["/acc/notice"] = Server.UNKNOWN_ERROR;
		Launch();
		Assert.Equal(MESSAGE_PSTATE.NET_ERROR, Popup());
	}

	[Fact]
	public void Job3_Kakao_login_after_the_terms_saves_the_local_user()
	{
		Launch();   // not logged in: terms, then the login panel, then Kakao login
		Until(InMenu);
		User_Info user = new SaveLoad().Get_UserInfo();   // read back from the device
		Assert.Equal("u1", user.userid);
		Assert.Equal("Me", user.nickname);
		Assert.Equal("h1", user.hashed_talk_user_id);
		Assert.DoesNotContain("/acc/kakaotkn", Paths());   // no token check on a first login
		Assert.Contains("/acc/login", Paths());
	}

	[Fact]
	public void Job4_token_check_friends_and_login_apply_the_profile_version_up_stops()
	{
		LoginToMenu();
		lock (server)
		{
			User u = server.Users["u1"];
			u.Coins = 4321;
			u.Orbs = 77;
			u.ChrLevel[1] = 3;
			u.Pet[2] = 2;
			u.Items[3] = 4;
			// Scores of 6000 on stage 1; the next login is expected to write score 6000 and star 2
			// into the saved stage.
			u.Best[1] = u.BestPass[1] = 6000;
		}
		Restart();
		// Counting the paths first lets Skip(sent) look only at requests from this launch.
		int sent = Paths().Count;
		LoginToMenu();   // logged in before: no terms
		Assert.Equal(new[] { "/acc/notice", "/acc/kakaotkn", "/acc/login" }, Paths().Skip(sent).Take(3));
		Assert.Equal(2, KakaoFriends.Instance.appFriends.Count);
		Data_NetWork d = Data_NetWork.Instance;
		Assert.Equal(server.Users["u1"].SK, d.logindata.SK);
		Assert.Equal(4321, d.coin);
		Assert.Equal(77, d.dragonball);
		Assert.Equal(3, d.chr_data[1].level);
		Assert.Equal(2, d.pet_level[2]);
		Assert.Equal(4, d.menuitem_buy[3]);
		Stage_Info stage = SaveLoad.instance.Get_Stage()[1];
		Assert.Equal(6000, stage.score);
		Assert.Equal(2, stage.star);

		// A refused token check: Kakao again, then friends and login without a second check.
		Restart();
		server.Refuse["/acc/kakaotkn"] = Server.INVALID_KAKAO_TOKEN;
		sent = Paths().Count;
		LoginToMenu();
		Assert.Equal(new[] { "/acc/notice", "/acc/kakaotkn", "/acc/login" }, Paths().Skip(sent).Take(3));
		server.Refuse.Clear();

		Restart();
		// A minimum version of 9.0.0 raises the version-up popup after login, and the app stays in
		// scene 1 with login as the last request.
		server.MinVersion = new Version(9, 0, 0);
		sent = Paths().Count;
		Launch();
		Until(() => Popup() == MESSAGE_PSTATE.NET_VERSIONUP);
		Run(100);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("/acc/login", Paths().Last());
	}

	[Fact]
	public void Job5_weekly_missions_are_refreshed_when_the_week_changes()
	{
		LoginToMenu();
		int wk = server.Week();
		SaveData save = SaveLoad.instance.Get_Data();
		Assert.Equal(wk, save.weekData);
		Assert.Equal(Server.StageMissions(wk, 0), save.stage_data[0].data);
		Assert.Equal(Server.WeekGoals(wk)[0], save.weekinfo[0].data);
		save.week_missionk[3] = 5;
		SaveLoad.instance.Save_Data();

		Restart();
		LoginToMenu();   // same week: kept
		// Assert.Single with a value counts matches in the whole list, so one getWeek over both
		// launches means the second launch fetched none.
		Assert.Single(Paths(), "/week/getWeek");
		Assert.Equal(5, SaveLoad.instance.Get_Data().week_missionk[3]);

		// Moving the server clock a week ahead makes Week() return wk + 1.
		server.Clock = () => DateTime.Now.AddDays(7);
		Restart();
		LoginToMenu();   // a new week: fetched and saved
		// A new SaveLoad reads from the device, so the new week was saved and not only held in
		// memory.
		save = new SaveLoad().Get_Data();
		Assert.Equal(wk + 1, save.weekData);
		Assert.Equal(Server.StageMissions(wk + 1, 0), save.stage_data[0].data);
		Assert.Equal(Server.WeekGoals(wk + 1)[4], save.weekinfo[4].data);
		Assert.Equal(0, save.week_missionk[3]);
	}

	[Fact]
	public void Job6_invite_history_is_replaced_from_the_server()
	{
		LoginToMenu();
		SaveLoad.instance.Get_InvateInfo().Add(new Invate_Info { id = "f9", time = 1 });
		SaveLoad.instance.Save_Data();
		// The server records f1 as invited a day ago; the local f9 entry must give way to it.
		lock (server) server.Users["u1"].Invited["f1"] = server.Now() - 86400;
		Restart();
		LoginToMenu();
		Invate_Info inv = Assert.Single(new SaveLoad().Get_InvateInfo());
		Assert.Equal("f1", inv.id);
		// The stored time must lie within 60 s either side of now plus InviteGap minus one day.
		Assert.InRange(inv.time - Util.Get_NowTime(), Server.InviteGap - 86400 - 60, Server.InviteGap - 86400 + 60);
	}

	[Fact]
	public void Job7_failed_purchase_reports_are_resent_head_first_and_kept_on_failure()
	{
		LoginToMenu();
		// Refusing the report makes the paid purchase's report fail, which raises NET_SENDFAIL and
		// queues the report on the device.
		server.Refuse["/shop/buyGoogleProd"] = Server.UNKNOWN_ERROR;
		Util.SendMessage_UiPanel("22_shop_dragonball", "Show_Dragonball");
		GoogleIAB.SetNextPurchasePaid();
		Find("22_shop_dragonball").SendMessage("Set_DragonballBuy_00");
		Until(() => Popup() == MESSAGE_PSTATE.NET_SENDFAIL);
		SendFail_Info paid = Assert.Single(new SaveLoad().Get_SendFail());
		Assert.Contains("_01", paid.param0);
		// An older report the server will not take, queued behind it.
		SaveLoad.instance.Get_SendFail().Add(new SendFail_Info { param0 = "{\"productId\":\"none\"}", param1 = "x" });
		SaveLoad.instance.Save_Data();

		server.Refuse.Clear();
		int orbs = server.Users["u1"].Orbs;
		Restart();
		LoginToMenu();
		// The resent report is accepted and credits 10 orbs; the queued one behind it is refused
		// and stays.
		Assert.Equal(orbs + 10, server.Users["u1"].Orbs);
		Assert.Equal(3, Paths().Count(p => p == "/shop/buyGoogleProd"));   // the purchase, then the two reports
		Assert.Equal("x", Assert.Single(SaveLoad.instance.Get_SendFail()).param1);   // still queued after the title closed
		SaveLoad.instance.Save_Data();
		Assert.Equal("x", Assert.Single(new SaveLoad().Get_SendFail()).param1);
	}

	[Fact]
	public void Job8_guest_play_loads_the_tutorial()
	{
		Launch(Me, "Login_Guest");
		Until(() => Application.loadedLevel == 5);
		Assert.True(BaseGame.isGuest);
		Assert.NotNull(Find("Tutorial_Control"));
		Assert.DoesNotContain("/acc/login", Paths());
	}

	[Fact]
	public void Job50_a_request_shows_the_spinner_times_out_at_9_s_retries_once_then_OK_retries()
	{
		// Hang keeps the login request open so it never answers.
		server.Hang.Add("/acc/login");
		Launch();
		// The hung request holds every frame for wwwWait: short waits, and half-second frames while it hangs.
		float wait = EngineHost.wwwWait;
		EngineHost.wwwWait = 0.05f;
		EngineHost.step = 0.5f;
		try
		{
			Until(() => Network_Mgmt.Instance.net_state == NET_STATE.ACC_LOGIN && Network_Mgmt.Instance.get_netprocess() == NET_PROCESS.START);
			Assert.True(Shown("51_menu_loading"));
			// At half-second frames, 16 frames is 8 s: under the 9 s timeout, so the spinner still
			// turns and no popup is up.
			Run(16);
			Assert.True(Shown("51_menu_loading"));
			Assert.Equal(MESSAGE_PSTATE.INIT, Popup());
			// At 9 s the request is sent once more by itself, the spinner still turning; it too times out.
			Run(4);
			Assert.True(Shown("51_menu_loading"));
			Assert.Equal(MESSAGE_PSTATE.INIT, Popup());
			// Another 14 frames is 7 s more, past the resent request's timeout, after which
			// NET_NOTCONNECT is awaited.
			Run(14);
			Until(() => Popup() == MESSAGE_PSTATE.NET_NOTCONNECT, 3);
			Assert.False(Shown("51_menu_loading"));
			EngineHost.step = 0.02f;
			lock (server) server.Hang.Clear();
			// With the hang cleared, OK sends login again and the menu loads: three logins in all,
			// the first, the automatic resend and this retry.
			Find("50_menu_popup").SendMessage("Set_Ok");
			Assert.True(Shown("51_menu_loading"));
			Until(InMenu);
			Assert.Equal(3, Paths().Count(p => p == "/acc/login"));
		}
		finally
		{
			// Restoring the wait and frame step keeps later tests on normal timing even when an
			// assert fails.
			EngineHost.wwwWait = wait;
			EngineHost.step = 0.02f;
		}
	}

	/// <summary>
	/// Each row refuses the week fetch with one code and names the popup state it must leave;
	/// WRONG_GAME leaves it at INIT.
	/// </summary>
	[Theory]
	[InlineData(Server.WRONG_SESSION_KEY, MESSAGE_PSTATE.NET_SESSIONFAIL)]
	[InlineData(Server.WRONG_WEEK, MESSAGE_PSTATE.NET_WRONGWEEK)]
	[InlineData(Server.CANNOT_START_NO_PUNCH, MESSAGE_PSTATE.NET_NOPUNCH)]
	[InlineData(Server.NOT_ENOUGH_MONEY, MESSAGE_PSTATE.NET_NOMONEY)]
	[InlineData(Server.DELETED_MAIL, MESSAGE_PSTATE.NET_DELETED_MAIL)]
	[InlineData(Server.WRONG_GAME, MESSAGE_PSTATE.INIT)]
	[InlineData(Server.UNKNOWN_ERROR, MESSAGE_PSTATE.NET_ERROR)]
	public void Job50_each_error_code_picks_its_popup(int rc, MESSAGE_PSTATE popup)
	{
		server.Refuse["/week/getWeek"] = rc;
		Launch();
		Until(() => Paths().Contains("/week/getWeek"));
		Run(20);
		Assert.Equal(popup, Popup());
		Assert.Equal(1, Application.loadedLevel);   // a failed week fetch stops the title
	}
}
