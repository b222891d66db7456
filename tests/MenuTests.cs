using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Issue 7: the menu scene (scene 2) against the server stand-in.
public class MenuTests : GameTest
{
	// Two friends who play: Ann (f1) leads the week and has passed stages 0-1, Bob (f2) trails.
	void Friends()
	{
		GameServer.User ann = server.UserOf("f1");
		// WeekBest is keyed by the server's week number, so this puts 9000 in Ann's entry for the
		// current week only; the last-week test writes to Week() - 1 instead.
		ann.WeekBest[server.Week()] = Scores(9000);
		// Passing stage indexes 0 and 1 places Ann on stage index 2, which the world map test
		// expects to see as her picture on stage 3.
		ann.BestPass[0] = ann.BestPass[1] = 5000;
		server.UserOf("f2").WeekBest[server.Week()] = Scores(100);
	}

	// A week's best scores per stage: the first stage's given, the rest unplayed.
	static int[] Scores(int first)
	{
		// There is one slot per stage, and index 0 is the first stage: Scores(9000) gives { 9000,
		// 0, 0, ... }, which is the 9000 that Ann's row shows as "9,000".
		int[] b = new int[40];
		b[0] = first;
		return b;
	}

	// The main menu once the day's first popups are done: attendance closed as the player would,
	// last week's ranking (nobody played) closing itself.
	void ToMain()
	{
		LoginToMenu();
		// Waits until the attendance reward has arrived from the server, so that the popup and the
		// attendance panel exist before their buttons are pressed.
		Until(() => Data_NetWork.Instance.attrwdata != null);
		// The popup is closed first and the attendance panel second, in the order the player meets
		// them.
		Find("50_menu_popup").SendMessage("Set_Ok");
		Find("20_menu_attend").SendMessage("Exit_Attend");
		Settle();
	}

	// Attendance already taken today: no popup over the menu.
	void Today() => server.UserOf("u1").AttendDay = server.Clock().Date;

	// The main menu once its ranking is shown and last week's ranking (nobody played) has closed itself.
	static void Settle() => Until(() => SaveLoad.instance.Get_Data().lastweekData == Data_NetWork.Instance.logindata.WK && Find("000_item_rank_list") != null);


	[Fact]
	public void Job10_main_menu_ranks_friends_and_sends_a_fist()
	{
		Friends();
		ToMain();

		// The main ranking is ordered by this week's score: Ann with 9000, then Bob with 100, then
		// the player with none. That puts the player third.
		Assert.Equal(new[] { "f1", "f2", "u1" }, Data_NetWork.Instance.mainrankinfo.Select(r => r.id));
		Assert.Equal(3, BaseGame.myrank);
		// Row objects are named by position: 000 is the first row (Ann) and 002 is the third (the
		// player).
		item_rank ann = Get<item_rank>("000_item_rank_list"), me = Get<item_rank>("002_item_rank_list");
		Assert.Equal("1", ann.m_ranktext.text);
		Assert.Equal("9,000", ann.m_scorevalue.text);
		Assert.Equal("Ann", ann.m_nickname.text);
		// The player has no score this week, so the rank label shows "-" even though myrank is 3.
		Assert.Equal("-", me.m_ranktext.text);
		Assert.True(ann.m_sendbtn.isEnabled);
		// Only a friend's row can send a fist; the player's own button is off from the start.
		Assert.False(me.m_sendbtn.isEnabled);

		// Sending first raises a confirmation popup that names the receiver; nothing is sent until
		// Set_Yes.
		ann.SendMessage("Send_PunchBtn");
		Assert.Equal(MESSAGE_PSTATE.CONFORM_MESSAGE, menu_popup.instance.Get_State());
		Assert.Contains("Ann", Text("50_menu_popup/popup_message/00_popup_text_sub"));
		Find("50_menu_popup").SendMessage("Set_Yes");
		// The main menu returns to WAIT once the send request has been answered, so every check
		// below sees the finished round trip.
		Until(() => menu_main.Instance.Get_State() == MAINMENU_STATE.WAIT);

		// One send is checked in four places: the Kakao message to f1, the server mail from u1
		// with item 300 in Ann's box, the local send record for f1, and Ann's button turned off.
		Assert.Equal("f1", KakaoSettings.sentMessages[0].receiver);
		Assert.Contains(server.UserOf("f1").Mails, m => m.FID == "u1" && m.ITID == 300);
		Assert.Contains(SaveLoad.instance.Get_SendInfo(), s => s.id == "f1");
		Assert.False(ann.m_sendbtn.isEnabled);
	}

	// A fist sent from another device: the server's wait (FR_INFO's PNDT, seconds from now) keeps
	// that friend's send button off on a fresh install.
	[Fact]
	public void Rules_the_servers_fist_wait_keeps_a_friends_send_button_off()
	{
		Friends();
		Today();
		// The server records a fist to Bob that has 600 s left to wait; the local send records
		// start empty on this data folder.
		server.UserOf("u1").SentPunch["f2"] = server.Now() + 600;
		LoginToMenu();
		Settle();
		// Row 000 is Ann, who has no wait, and row 001 is Bob, who is held by the server's wait.
		Assert.True(Get<item_rank>("000_item_rank_list").m_sendbtn.isEnabled);
		Assert.False(Get<item_rank>("001_item_rank_list").m_sendbtn.isEnabled);
		// Logging in takes some seconds between the server's Now() and this check, so a stored due
		// time anywhere from 590 to 600 s ahead is accepted.
		Assert.InRange(SaveLoad.instance.Get_SendInfo().Single(i => i.id == "f2").time - Util.Get_NowTime(), 590, 600);
	}

	[Fact]
	public void Job10_main_menu_opens_attendance_then_last_weeks_ranking_and_no_boast_unpassed()
	{
		Friends();
		// Ann scored 700 on stage 1 last week, so last week's ranking has a row to show once
		// attendance is closed.
		server.UserOf("f1").WeekBest[server.Week() - 1] = Scores(700);
		LoginToMenu();
		Until(() => Data_NetWork.Instance.attrwdata != null);
		Assert.NotNull(Find("20_menu_attend"));
		// Last week's ranking waits behind attendance and is not open yet.
		Assert.Null(Find("18_menu_ranklast"));

		Find("20_menu_attend").SendMessage("Exit_Attend");
		// Closing attendance starts the load of last week's ranking; the panel is checked only
		// after its rows have arrived.
		Until(() => Data_NetWork.Instance.lastrankinfo.Count > 0);
		Assert.NotNull(Find("18_menu_ranklast"));
		Find("18_menu_ranklast").SendMessage("Exit_Lastrank");
		Run(5);
		// The boast panel stays shut after last week's ranking closes: the player passed no stage.
		Assert.Null(Find("09_menu_boast"));
		// Last week only Ann scored, so the player ranks third of the three, behind Ann and Bob.
		Assert.Equal(3, BaseGame.mylastrank);
	}

	[Fact]
	public void Job9_menu_states_panels_back_key_and_notice_pages()
	{
		// Two notice pages with no event index or link; the menu shows them one after another
		// before the main menu.
		foreach (string page in new[] { "page one", "page two" })
			server.Notice.NT.Add(new Dictionary<string, object> { { "TYP", 0 }, { "EIDX", -1 }, { "TX", page }, { "LINK", "" } });
		Today();
		LoginToMenu();
		Run(1);
		// With attendance already taken, the first state after login is the notice view, showing
		// the first page.
		Assert.Equal(GAME_STATE.NOTICE, BaseGame.game_state);
		Assert.Equal("page one", Text("52_menu_urlview/m_label"));
		Find("52_menu_urlview").SendMessage("Close_View");
		Assert.Equal("page two", Text("52_menu_urlview/m_label"));
		// Closing the last page hands control back to the main menu.
		Find("52_menu_urlview").SendMessage("Close_View");
		Assert.Equal(GAME_STATE.MENU_MAIN, BaseGame.game_state);
		Settle();

		// Each bottom tab swaps the panel: the one it opens is present and the one it left is
		// gone.
		Find("11_menu_bottom").SendMessage("Set_Chr");
		Run(1);
		Assert.Equal(GAME_STATE.MENU_CHR, BaseGame.game_state);
		Assert.NotNull(Find("14_menu_chr"));
		Assert.Null(Find("12_menu_main"));
		Find("11_menu_bottom").SendMessage("Set_Pet");
		Run(1);
		Assert.Equal(GAME_STATE.MENU_PET, BaseGame.game_state);
		Assert.NotNull(Find("21_shop_pet"));
		Assert.Null(Find("14_menu_chr"));
		// Escape from a sub-panel goes back to the main panel and removes the pet shop.
		EngineHost.PressKey(KeyCode.Escape);
		Run(1);
		Assert.Equal(GAME_STATE.MENU_MAIN, BaseGame.game_state);
		Assert.NotNull(Find("12_menu_main"));
		Assert.Null(Find("21_shop_pet"));

		// Without this, Set_Start loads the tutorial scene instead of opening the map, as the
		// bottom bar test checks.
		SaveLoad.instance.Get_Data().save[1] = 1;   // the tutorial was played
		Find("11_menu_bottom").SendMessage("Set_Start");
		Assert.Equal(GAME_STATE.WORLD_MAP, BaseGame.game_state);
		Assert.NotNull(Find("30_world_map"));
		Find("stage_0").SendMessage("Select_StageRank");
		Assert.Equal(GAME_STATE.STAGE_INFO, BaseGame.game_state);
		Assert.NotNull(Find("34_stage_info"));
		// Escape from stage info returns straight to the main menu, not to the world map.
		EngineHost.PressKey(KeyCode.Escape);
		Run(1);
		Assert.Equal(GAME_STATE.MENU_MAIN, BaseGame.game_state);
		Assert.Null(Find("34_stage_info"));
		// Escape on the main menu asks before leaving, and Set_Yes ends in Application.Quit, which
		// sets EngineHost.quit.
		EngineHost.PressKey(KeyCode.Escape);
		Run(1);
		Assert.Equal(MESSAGE_PSTATE.GAME_EXIT, menu_popup.instance.Get_State());
		Find("50_menu_popup").SendMessage("Set_Yes");
		Assert.True(EngineHost.quit);

		// Back from a game the menu opens on the world map.
		BaseGame.next_state = GAME_STATE.WORLD_MAP;
		// Reloading scene 2 with next_state set stands in for coming back from a game.
		Load(2);
		Run(1);
		Assert.Equal(GAME_STATE.WORLD_MAP, BaseGame.game_state);
		Assert.NotNull(Find("30_world_map"));
		Assert.Null(Find("12_menu_main"));
	}

	[Fact]
	public void Job11_top_bar_counts_coins_orbs_fists_and_refills_fists()
	{
		GameServer.User me = server.UserOf("u1");
		me.AttendDay = server.Clock().Date;
		// Two fists, with the next one due 100 s from the server's Now().
		me.Fists = 2;
		me.FistDue = server.Now() + 100;
		LoginToMenu();
		Settle();
		menu_top top = Get<menu_top>("10_menu_top");
		// The coin and orb counts come from the server's default user, since only fists were
		// changed here.
		Assert.Equal("3000", Text("01_top_coin_num"));
		Assert.Equal("10", Text("01_top_dragonball_num"));
		// There are five fist slots; the two that are held show the on sprite and the rest show
		// the off sprite.
		Assert.Equal(new[] { "com_icon_fist", "com_icon_fist", "com_icon_fist_off", "com_icon_fist_off", "com_icon_fist_off" }, top.m_Joomuck.Select(s => s.spriteName));
		Assert.Matches("^1:([0-3][0-9]|40)$", top.m_joomuck_plus.text);   // the 100 s wait, less the seconds logging in took

		// The countdown runs out: a fist is added and the wait for the next one (3 fists: 300 s) starts.
		Data_NetWork.Instance.joomucktime = Util.Set_BeforeTime(0);
		Run(25);
		Assert.Equal(3, Util_Game.Get_Joomuck());
		Assert.Equal("com_icon_fist", top.m_Joomuck[2].spriteName);
		// "4:58" to "5:00" leaves up to two seconds for the frames run since the refill.
		Assert.Matches("^(4:5[89]|5:00)$", top.m_joomuck_plus.text);

		// Long overdue: the 4th due 400 s ago, the 5th 360 s after it: both come at once.
		Data_NetWork.Instance.joomucktime = Util.Set_BeforeTime(-400);
		// Trace: the 4th fist came due 400 s ago, and the 5th 360 s later, which is 40 s ago. Both
		// are past, so the count goes from 3 to 5 in one pass.
		Run(12);
		Assert.Equal(5, Util_Game.Get_Joomuck());

		// 150 s overdue with none: one fist, and 30 s of the 180 s wait at 1 fist are left.
		Util_Game.Set_Joomuck(0);
		// Trace: at 0 fists, one fist lands 150 s ago, and the 180 s wait at 1 fist then ends 30 s
		// from now, which shows as "0:30", or "0:29" once a second has passed.
		Data_NetWork.Instance.joomucktime = Util.Set_BeforeTime(-150);
		// The count was set directly, so the top bar is refreshed by hand before the frames run.
		top.Update_Paddle();
		Run(12);
		Assert.Equal(1, Util_Game.Get_Joomuck());
		Assert.Matches("^0:(29|30)$", top.m_joomuck_plus.text);
	}

	[Fact]
	public void Job12_bottom_bar_tabs_badges_and_first_start_opens_the_tutorial()
	{
		Today();
		LoginToMenu();
		Settle();
		menu_bottom bottom = Get<menu_bottom>("11_menu_bottom");
		// Each back button is placed at x equal to its index, so the indicator's x tells which tab
		// it moved to: Pet is 2 and Main is 0.
		for (int i = 0; i < bottom.btn_back.Length; i++) bottom.btn_back[i].transform.position = new Vector3(i, 0, 0);
		Assert.Equal(1f, bottom.btn_waring[1].alpha);   // 3 welcome mails
		Assert.Equal(0f, bottom.btn_waring[2].alpha);   // fists may be sent

		bottom.SendMessage("Set_Pet");
		Assert.Equal(2f, bottom.indicate_sprite.transform.position.x);
		bottom.SendMessage("Set_Main");
		Assert.Equal(0f, bottom.indicate_sprite.transform.position.x);

		// On a first start, save[1] is still 0, so Set_Start marks it 1 and loads the tutorial
		// scene instead of opening the world map.
		bottom.SendMessage("Set_Start");
		Assert.Equal(1, SaveLoad.instance.Get_Data().save[1]);
		Assert.Equal(SCENCE_TYPE.TUTORIAL, BaseGame.loadState);
		Until(() => Application.loadedLevel == (int)SCENCE_TYPE.TUTORIAL);
	}

	[Fact]
	public void Job15_popups_send_the_player_short_of_orbs_or_coins_to_their_shop()
	{
		Today();
		// 1000 coins is below the pet upgrade's price of 1500, which sends the second ask toward
		// the coin shop.
		server.UserOf("u1").Coins = 1000;
		LoginToMenu();
		Settle();
		Find("10_menu_top").SendMessage("Shop_Joomuck");
		GameObject shop = Find("23_shop_joomuck");
		shop.SendMessage("Set_joomuckBuy_05");   // 300 fists for 200 orbs: not enough
		Assert.Equal(MESSAGE_PSTATE.GOTO_DRAGONBALL, menu_popup.instance.Get_State());
		Find("50_menu_popup").SendMessage("Set_Yes");
		Assert.NotNull(Find("22_shop_dragonball"));
		// Nothing was bought, so the server's orbs stay at 10.
		Assert.Equal(10, server.UserOf("u1").Orbs);

		// Coins short of the pet's upgrade (1500): the ask turns into the way to the coin shop.
		Find("11_menu_bottom").SendMessage("Set_Pet");
		Find("21_shop_pet").SendMessage("Set_BuyPet_00");
		Find("21_shop_pet").SendMessage("Set_BuyPet");
		Assert.Equal(MESSAGE_PSTATE.GOTO_COIN, menu_popup.instance.Get_State());
		Find("50_menu_popup").SendMessage("Set_Yes");
		Assert.NotNull(Find("24_shop_coin"));
		// The coins stay at 1000 on the server: the player was only sent to the shop.
		Assert.Equal(1000, server.UserOf("u1").Coins);
	}

	[Fact]
	public void Job18_world_map_stages_and_friends_best_stage_pictures()
	{
		Friends();
		Today();
		GameServer.User me = server.UserOf("u1");
		// 20000 on stage index 0 counts as both a pass and three stars in the checks below.
		me.Best[0] = me.BestPass[0] = 20000;   // stage 1 passed with three stars
		LoginToMenu();
		Settle();
		// Pictures not downloaded yet (the rows closed before their downloads ended).
		foreach (RankFrindInfo r in Data_NetWork.Instance.mainrankinfo) r.texture = null;
		SaveLoad.instance.Get_Data().save[1] = 1;
		Find("11_menu_bottom").SendMessage("Set_Start");
		Assert.Equal(GAME_STATE.WORLD_MAP, BaseGame.game_state);

		menu_stage[] stages = Get<menu_worldmap>("30_world_map").stage_info;
		// The passed stage and the one after it are open; stage 3 is still closed.
		Assert.Equal(new[] { "pic_frame_open", "pic_frame_open", "pic_frame_close" }, stages.Take(3).Select(st => st.m_stage_btn_img.spriteName));
		Assert.Equal("2", stages[1].m_stage_btn_text.text);
		Assert.Equal(new[] { 1f, 1f, 1f }, stages[0].m_stage_star.Select(st => st.alpha));
		Assert.Equal(1f, stages[0].m_stage_clear.alpha);
		Assert.Equal(0f, stages[1].m_stage_clear.alpha);
		Assert.Equal(1f, stages[2].m_stage_pic.alpha);   // Ann's best is on stage 3
		Assert.Equal(0f, stages[3].m_stage_pic.alpha);

		// The map's own download is kept for Ann, and shown when the map opens again after a game.
		RankFrindInfo ann = Data_NetWork.Instance.mainrankinfo.Find(r => r.id == "f1");
		// Waits up to 400 frames for the map's own download of Ann's picture to be stored back on
		// her rank entry.
		Until(() => ann.texture != null, 400);
		BaseGame.next_state = GAME_STATE.WORLD_MAP;
		Load(2);
		Run(1);
		stages = Get<menu_worldmap>("30_world_map").stage_info;
		// The same texture object is reused when the map reopens, not fetched again.
		Assert.Same(ann.texture, stages[2].m_stage_pic.mainTexture);

		stages[1].SendMessage("Select_StageRank");
		Assert.Equal(GAME_STATE.STAGE_INFO, BaseGame.game_state);
		// game_stage counts from 0, so the second stage's button gives 1.
		Assert.Equal(1, BaseGame.game_stage);
		Find("34_stage_info").SendMessage("Set_Exit");
		Assert.Equal(GAME_STATE.WORLD_MAP, BaseGame.game_state);
		// Set_Exit returns to the map, and the map's bottom bar leads to the main menu.
		Find("31_world_bottom").SendMessage("Set_MainMenu");
		Assert.Equal(GAME_STATE.MENU_MAIN, BaseGame.game_state);
		Assert.NotNull(Find("12_menu_main"));
	}

	[Fact]
	public void Job27_options_switch_music_effects_visuals_and_push()
	{
		Today();
		LoginToMenu();
		Settle();
		Find("11_menu_bottom").SendMessage("Set_Option");
		menu_option option = Get<menu_option>("15_menu_option");
		// All four switches (music, effects, visuals, push) start on.
		Assert.Equal(new[] { 1f, 1f, 1f, 1f }, option.m_check.Select(c => c.alpha));
		Assert.True(BaseGame.sound.Play_MusicIsPlaying(CM_SOUND.BGM_MENU));

		option.SendMessage("Set_Music");
		option.SendMessage("Set_Effect");
		option.SendMessage("Set_Visual");
		option.SendMessage("Set_Push");
		// The push switch is saved through a request, so the test waits until the server has
		// recorded it before checking anything else.
		Until(() => !server.UserOf("u1").Push);
		Run(1);
		Assert.False(BaseGame.sound.Play_MusicIsPlaying(CM_SOUND.BGM_MENU));
		Assert.Equal(new[] { 0f, 0f, 0f, 0f }, option.m_check.Select(c => c.alpha));
		// A new SaveLoad is created here rather than reusing the running instance, so the check
		// shows that the four values reached the save.
		Assert.Equal(new[] { false, false, false, false }, new SaveLoad().Get_Data().option);   // saved

		option.SendMessage("Set_Music");
		// Switching music back on starts the menu music again at once, without waiting for a
		// frame.
		Assert.True(BaseGame.sound.Play_MusicIsPlaying(CM_SOUND.BGM_MENU));
		option.SendMessage("Exit_Option");
		Assert.Null(Find("15_menu_option"));
	}

	[Theory]
	[InlineData("Set_Tutorial", MESSAGE_PSTATE.GOTO_TUTORIAL, SCENCE_TYPE.TUTORIAL)]
	[InlineData("Set_Logout", MESSAGE_PSTATE.GAME_LOGOUT, SCENCE_TYPE.TITLE)]
	[InlineData("Set_Withdraw", MESSAGE_PSTATE.GAME_WITHDRAW, SCENCE_TYPE.TITLE)]
	public void Job27_option_asks_tutorial_logout_and_withdrawal(string button, MESSAGE_PSTATE ask, SCENCE_TYPE next)
	{
		Today();
		LoginToMenu();
		Settle();
		Find("11_menu_bottom").SendMessage("Set_Option");
		Find("15_menu_option").SendMessage(button);
		Assert.Equal(ask, menu_popup.instance.Get_State());
		Find("50_menu_popup").SendMessage("Set_Yes");
		Until(() => BaseGame.loadState == next);
		Until(() => Application.loadedLevel == (int)next);
		// After a logout or a withdrawal the stored user id becomes the string "NULL"; only the
		// tutorial keeps "u1".
		Assert.Equal(ask == MESSAGE_PSTATE.GOTO_TUTORIAL ? "u1" : "NULL", new SaveLoad().Get_UserInfo().userid);
		// Only a withdrawal removes u1 from the server.
		Assert.Equal(ask != MESSAGE_PSTATE.GAME_WITHDRAW, server.Users.ContainsKey("u1"));
		Assert.Equal(ask == MESSAGE_PSTATE.GAME_WITHDRAW, new SaveLoad().Get_Data().lastweekData == -1);   // a withdrawal clears the save
	}

	[Fact]
	public void Job28_stage_info_record_missions_item_shop_friends_and_start()
	{
		Friends();
		Today();
		GameServer.User me = server.UserOf("u1");
		me.Best[0] = me.BestPass[0] = 20000;
		// Bob has passed stage index 0 only, so he is on stage 2 alongside the player, while Ann
		// is further on.
		server.UserOf("f2").BestPass[0] = 100;   // Bob is on stage 2 with the player
		LoginToMenu();
		Settle();
		SaveLoad.instance.Get_Data().save[1] = 1;
		Find("11_menu_bottom").SendMessage("Set_Start");
		Find("stage_1").SendMessage("Select_StageRank");
		Assert.Equal(GAME_STATE.STAGE_INFO, BaseGame.game_state);

		int[] m = SaveLoad.instance.Get_Stage()[1].data;   // this week's missions of stage 2
		Assert.Equal("2", Text("10_stage_info_stage"));
		// The player has no score on stage 2 yet, so the record label is empty and all three stars
		// show empty.
		Assert.Equal("", Text("10_stage_info_score"));
		Assert.All(Get<menu_stageinfo>("34_stage_info").m_stage_star, st => Assert.Equal("result_icon_starempty", st.spriteName));
		// The label is the three-star score for stage index 1, with thousands separators.
		Assert.Equal($"{Util_Game.Get_StarScore(1, 3):###,###,###}", Text("02_stage_star_value"));
		Assert.Equal($"{Text_Game.Get_MissionTitle((MISSION_TYPE)m[0])} {Util_Game.Get_MissionText((MISSION_TYPE)m[0], m[1])}", Text("02_stage_mission_text"));
		Assert.Equal("+" + m[3], Text("03_stage_item_value"));
		// Only the people on stage 2 (Bob and the player) get a person item; names are sorted
		// because their order is not checked.
		Assert.Equal(new[] { "Bob", "Me" }, UnityEngine.Object.FindObjectsOfType(typeof(item_person)).Cast<item_person>().Select(p => p.m_nickname.text).OrderBy(n => n));

		GameObject info = Find("34_stage_info");
		info.SendMessage("Set_BuyItem_02");
		// Item slot 2 is item 512, and its name is shown in the buy panel.
		Assert.Equal(Util_Game.Get_ItemName(512), info.GetComponent<menu_stageinfo>().m_buy_item_name.text);
		info.SendMessage("Set_BuyItem_Btn");
		Until(() => Text("34_stage_info/m_stage_item2/11_stage_item_count") == "1");
		Assert.Equal(1, server.UserOf("u1").Items[2]);
		Assert.Equal($"{server.UserOf("u1").Coins}", Text("01_top_coin_num"));
		// 2600 is the default 3000 coins (see the top bar test) less 400 for the item.
		Assert.Equal(2600, server.UserOf("u1").Coins);

		info.SendMessage("Set_GameStart");
		// Starting loads the game scene on the selected stage, index 1, and the server's fist
		// count is then checked.
		Until(() => Application.loadedLevel == (int)SCENCE_TYPE.GAME);
		Assert.Equal(1, BaseGame.game_stage);
		Assert.Equal(4, server.UserOf("u1").Fists);
	}
}
