using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Issue 9: rewards and friends (jobs 19-26).
public class RewardTests : GameTest
{
	GameServer.User Me1 => server.UserOf("u1");

	static string PopupText() => Get<UILabel>("popup_message/00_popup_text_sub").text;

	[Fact]
	public void Job26_mailbox_lists_takes_a_gift_and_sends_a_fist_back()
	{
		GameServer.User ann1 = server.UserOf("f1");
		Me1.Mails.Add(new GameServer.Mail { KEY = 50, FID = "f1", ITID = 300, CNT = 1 });   // a fist from Ann
		Me1.Mails.Add(new GameServer.Mail { KEY = 51, FID = "f2", ITID = 300, CNT = 1 });   // and one from Bob, who blocks messages
		LoginIdle(Me.Replace("\"Bob\",", "\"Bob\",\"message_blocked\":true,"));
		Assert.Equal(5, Data_NetWork.Instance.logindata.MAILCNT);

		Find("11_menu_bottom").SendMessage("Set_Message");
		Until(() => Find("message_item_4") != null);
		Assert.True(Shown("16_menu_message"));
		item_message welcome = Get<item_message>("message_item_0"), ann = Get<item_message>("message_item_3");
		Assert.Equal("관리자", welcome.m_nickname.text);
		Assert.Equal("5", welcome.m_itemvalue.text);
		Assert.Equal("Ann", ann.m_nickname.text);
		Assert.True(ann.m_sendbtn.isEnabled);
		Assert.False(Get<item_message>("message_item_4").m_sendbtn.isEnabled);   // no fist back to Bob

		// Taking the first gift (5 fists): totals from the server, row gone, badge count lowered.
		welcome.Get_ItemBtn();
		Until(() => Find("message_item_0") == null);
		Assert.Equal(Me1.Fists, Util_Game.Get_Joomuck());
		Assert.Equal(10, Me1.Fists);
		Assert.Equal(4, Data_NetWork.Instance.logindata.MAILCNT);
		Until(() => menu_message.Instance.Get_State() == MESSAGE_STATE.WAIT);

		// A mail deleted on the server meanwhile: its popup, the row stays.
		Me1.Mails.RemoveAll(m => m.KEY == Get<item_message>("message_item_1").m_data.KEY);
		Get<item_message>("message_item_1").Get_ItemBtn();
		Until(() => menu_message.Instance.Get_State() == MESSAGE_STATE.WAIT && PopupText() == Text_Game.text[TEXT_DEF.NET_DELETED_MAIL]);
		Assert.NotNull(Find("message_item_1"));
		Popup("Set_Ok");

		// A fist back to Ann: confirm, server records it, the Kakao message goes, the button greys.
		ann.SendMessage("Send_ItemBtn");
		Assert.Contains("Ann", PopupText());
		Popup("Set_Yes");
		Until(() => KakaoSettings.sentMessages.Count == 1);
		Assert.Equal("f1", KakaoSettings.sentMessages[0].receiver);
		Assert.True(Me1.SentPunch.ContainsKey("f1"));
		Assert.Contains(ann1.Mails, m => m.FID == "u1" && m.ITID == 300);
		Assert.False(ann.m_sendbtn.isEnabled);
		Assert.Contains(SaveLoad.instance.Get_SendInfo(), s => s.id == "f1");
	}
	[Fact]
	public void Job22_daily_attendance_grants_the_day_and_unlocks_the_attendance_pet()
	{
		// Six days attended before today: today is the 7th (orbs x5), which unlocks pet slot 5.
		Me1.AttendCount = 6;
		Me1.AttendDay = server.Clock().Date.AddDays(-1);
		LoginToMenu();
		Until(() => Shown("20_menu_attend"));
		Assert.False(Data_NetWork.Instance.logindata.ATRW);
		Assert.Equal(6, Data_NetWork.Instance.attrwdata.ATDC);
		menu_attend attend = Get<menu_attend>("20_menu_attend");
		Assert.Equal(1f, attend.gameobj[6].transform.Find("00_invate_item_check").GetComponent<UISprite>().alpha);
		Assert.Equal("5", attend.gameobj[6].transform.Find("02_invate_item_value").GetComponent<UILabel>().text);
		Assert.Equal(15, Util_Game.Get_Dragonball());
		Assert.Equal(Me1.Orbs, Util_Game.Get_Dragonball());
		Assert.Contains(Util_Game.Get_ItemName(100), PopupText());
		Assert.Equal("15", Get<UILabel>("01_top_dragonball_num").text);

		// The attendance pet (slot 5) is unlocked, with its toast.
		Assert.Equal(1, SaveLoad.instance.Get_Data().pet_unlock[(int)PCOUNT_TYPE.ATTEND]);
		Assert.Equal(0, Util_Game.Get_PetLevel(5));
		Assert.Equal(Util_Game.Get_ItemName(705), Get<UILabel>("popup_achievement/02_popup_text_sub").text);

		// Closing it goes back to the main menu, which goes on to last week's ranking.
		Find("20_menu_attend").SendMessage("Exit_Attend");
		Until(() => SaveLoad.instance.Get_Data().lastweekData == Data_NetWork.Instance.logindata.WK);
		Assert.False(Shown("20_menu_attend"));
		Assert.Equal(GAME_STATE.MENU_MAIN, BaseGame.game_state);
	}
	[Fact]
	public void Job19_store_review_reward_after_the_store_visit()
	{
		for (int gn = 0; gn < 3; gn++) Me1.Best[gn] = Me1.BestPass[gn] = 10000;   // stages 1-3 cleared
		LoginIdle();
		Assert.Equal(3, BaseGame.stage_index);
		SaveLoad.instance.Get_Data().save[1] = 1;   // tutorial offered before

		// The world map asks for a review; yes opens the store and remembers it.
		Find("11_menu_bottom").SendMessage("Set_Start");
		Until(() => Shown("popup_message"));
		Assert.Equal(GAME_STATE.WORLD_MAP, BaseGame.game_state);
		Assert.Equal(Text_Game.text[TEXT_DEF.TEXT_003], PopupText());
		Popup("Set_Yes");
		Assert.Contains("Log: OpenURL " + Util_Setting.Get_ReviewUrl(), Debug.log);
		Assert.Equal((int)REVIEW_STEP.LIMIT, SaveLoad.instance.Get_Data().save[(int)SAVE_VALUE.SAVE_04_REVIEW]);

		// Back in the game, the reward is asked for and announced.
		Find("30_world_map").SendMessage("OnApplicationPause", false);
		Until(() => Data_NetWork.Instance.logindata.REV);
		Assert.True(Me1.Rev);
		Assert.Equal(13, Me1.Orbs);
		Assert.Equal(13, Util_Game.Get_Dragonball());
		Assert.Equal("13", Text("01_top_dragonball_num"));
		Assert.Contains(Util_Game.Get_ItemName(100), PopupText());
	}
	[Fact]
	public void Job20_weekly_missions_panel_and_reward_claim()
	{
		LoginIdle();
		Weekms_Info[] week = SaveLoad.instance.Get_WeekInfo();
		int slot = Array.FindIndex(week, w => w.data[1] != 200 + (int)WCOUNT_TYPE.WMISSION_1), other = (slot + 1) % 5;
		int[] goal = week[slot].data;   // title, count type, target, reward id, reward count

		// The game counts up to the goal's target: the goal is done, its reward not yet taken.
		Util_Game.Plus_WCount((WCOUNT_TYPE)(goal[1] - 200), goal[2]);
		Assert.Equal(-1, week[slot].check);

		Find("11_menu_bottom").SendMessage("Set_Mission");
		Assert.True(Shown("17_menu_wmission"));
		GameObject row = Get<menu_wmission>("17_menu_wmission").gameobj[slot];
		Assert.Equal(Text_Game.Get_WeekMissionTitle(goal[0]), row.transform.Find("03_mission_title_text").GetComponent<UILabel>().text);
		Assert.Equal(goal[2] + "/" + goal[2], row.transform.Find("05_mission_gauge_value").GetComponent<UILabel>().text);
		Assert.Equal("x" + goal[4], row.transform.Find("07_mission_item_value").GetComponent<UILabel>().text);
		Assert.True(row.transform.Find("10_mission_btn_get").GetComponent<UIButton>().isEnabled);
		Assert.False(Get<menu_wmission>("17_menu_wmission").gameobj[other].transform.Find("10_mission_btn_get").GetComponent<UIButton>().isEnabled);

		// Claiming: the server pays once, the totals follow it, the slot is closed.
		Find("17_menu_wmission").SendMessage("Set_GetBtn_0" + (slot + 1));
		Until(() => week[slot].check == -2);
		Assert.Contains(Data_NetWork.Instance.logindata.WK * 10 + slot, Me1.AchGot);
		Assert.Equal(Me1.Coins, Util_Game.Get_Coin());
		Assert.Equal(Me1.Orbs, Util_Game.Get_Dragonball());
		Assert.Equal(Me1.Fists, Util_Game.Get_Joomuck());
		Assert.Contains(Util_Game.Get_ItemName(goal[3]), PopupText());
		Assert.False(row.transform.Find("10_mission_btn_get").GetComponent<UIButton>().isEnabled);
	}
	// A weekly reward already taken (on another device): the server says so, nothing is paid, the slot closes.
	[Fact]
	public void Rules_a_weekly_reward_already_taken_is_not_paid_again()
	{
		LoginIdle();
		Weekms_Info[] week = SaveLoad.instance.Get_WeekInfo();
		int slot = Array.FindIndex(week, w => w.data[1] != 200 + (int)WCOUNT_TYPE.WMISSION_1);
		Util_Game.Plus_WCount((WCOUNT_TYPE)(week[slot].data[1] - 200), week[slot].data[2]);
		Me1.AchGot.Add(Data_NetWork.Instance.logindata.WK * 10 + slot);
		int coins = Me1.Coins, orbs = Me1.Orbs, fists = Me1.Fists;
		Find("11_menu_bottom").SendMessage("Set_Mission");
		Find("17_menu_wmission").SendMessage("Set_GetBtn_0" + (slot + 1));
		Until(() => week[slot].check == -2);
		Assert.Equal(Text_Game.text[TEXT_DEF.TEXT_005], PopupText());
		Assert.Equal((coins, orbs, fists), (Me1.Coins, Me1.Orbs, Me1.Fists));
		Assert.Equal((coins, orbs, fists), (Util_Game.Get_Coin(), Util_Game.Get_Dragonball(), Util_Game.Get_Joomuck()));
	}

	[Fact]
	public void Job21_weekly_goal_and_pet_unlock_toasts()
	{
		LoginIdle();
		Weekms_Info[] week = SaveLoad.instance.Get_WeekInfo();
		int slot = Array.FindIndex(week, w => w.data[1] != 200 + (int)WCOUNT_TYPE.WMISSION_1);
		int[] goal = week[slot].data;

		// Short of the target: progress only, no toast.
		Util_Game.Plus_WCount((WCOUNT_TYPE)(goal[1] - 200), goal[2] - 1);
		Assert.Equal(goal[2] - 1, week[slot].check);
		Assert.Equal(MESSAGE_PSTATE.INIT, menu_achievement.instance.Get_State());
		// Reaching it: the weekly goal toast names the goal.
		Util_Game.Plus_WCount((WCOUNT_TYPE)(goal[1] - 200), 1);
		Assert.Equal(MESSAGE_PSTATE.WEEK_GOAL, menu_achievement.instance.Get_State());
		UILabel title = Get<UILabel>("popup_achievement/04_popup_title"), sub = Get<UILabel>("popup_achievement/02_popup_text_sub");
		Assert.Equal("주간업적달성", title.text);
		Assert.Equal(Text_Game.Get_WeekMissionTitle(goal[0]), sub.text);
		Assert.True(SaveLoad.instance.Get_WeekInfo(slot).success);

		// Ten stages open unlocks the crane (pet 1) once, with its toast; it is then buyable (level 0).
		Util_Game.Check_PetUnlock(PCOUNT_TYPE.STAGE, 9);
		Assert.Equal(-1, Util_Game.Get_PetLevel(1));
		Util_Game.Check_PetUnlock(PCOUNT_TYPE.STAGE, 10);
		Assert.Equal(MESSAGE_PSTATE.PET_UNLOCK, menu_achievement.instance.Get_State());
		Assert.Equal("펫잠김해제", title.text);
		Assert.Equal(Util_Game.Get_ItemName(701), sub.text);
		Assert.Equal(0, Util_Game.Get_PetLevel(1));
		Assert.Equal(1, SaveLoad.instance.Get_Data().pet_unlock[(int)PCOUNT_TYPE.STAGE]);
	}
	[Fact]
	public void Job23_last_weeks_ranking_and_its_reward()
	{
		int last = server.Week() - 1;
		Me1.AttendDay = server.Clock().Date;
		Me1.WeekBest[last] = new int[40];
		Me1.WeekBest[last][0] = 8000;
		server.UserOf("f1").WeekBest[last] = new int[40];
		server.UserOf("f1").WeekBest[last][0] = 5000;
		server.UserOf("f2");   // plays, but not last week

		LoginToMenu();
		Until(() => Shown("18_menu_ranklast"));
		item_lastrank first = Get<item_lastrank>("001_item_lastrank_list"), second = Get<item_lastrank>("002_item_lastrank_list");
		Assert.Equal("Me", first.m_nickname.text);
		Assert.Equal("8000", first.m_scorevalue.text);
		Assert.Equal("Ann", second.m_nickname.text);
		Assert.Equal("2", second.m_ranktext.text);
		Assert.Equal("-", Get<item_lastrank>(string.Format("{0:000}_item_lastrank_list", BaseGame.Basic_Rank)).m_ranktext.text);

		// First place pays 10 orbs, once, and the reward slots show the tiers.
		Assert.Contains(last, Me1.WeekRwGot);
		Assert.Equal(20, Me1.Orbs);
		Assert.Equal(20, Util_Game.Get_Dragonball());
		Assert.Contains(Util_Game.Get_ItemName(100), PopupText());
		Assert.StartsWith(Util_Game.Get_ItemName(100) + " 10", Get<menu_lastrank>("18_menu_ranklast").m_itemlabel[0].text);
		Assert.Equal(Data_NetWork.Instance.logindata.WK, SaveLoad.instance.Get_Data().lastweekData);

		Find("18_menu_ranklast").SendMessage("Exit_Lastrank");
		Assert.False(Shown("18_menu_ranklast"));
		Assert.Equal(GAME_STATE.MENU_MAIN, BaseGame.game_state);
	}
	[Fact]
	public void Job24_boast_after_passing_a_friend()
	{
		int wk = server.Week();
		server.UserOf("f1").WeekBest[wk] = new int[40];
		server.UserOf("f1").WeekBest[wk][0] = 5000;
		Me1.WeekBest[wk] = new int[40];
		Me1.WeekBest[wk][0] = 3000;
		LoginIdle();
		Assert.Equal(2, BaseGame.myrank);

		// A game passes Ann; back in the menu the ranking is asked again and the boast opens.
		Me1.WeekBest[wk][0] = 9000;
		BaseGame.isRankingUpdate = true;
		Load(2);
		Until(() => Shown("09_menu_boast"));
		Assert.Equal(1, BaseGame.mylastrank);
		Assert.Equal("Me", Get<item_lastrank>("00_boast_my").m_nickname.text);
		Assert.Equal("Ann", Get<item_lastrank>("01_boast_you").m_nickname.text);

		Find("09_menu_boast").SendMessage("Send_Boast");
		Assert.Contains("Ann", PopupText());
		Popup("Set_Yes");
		Until(() => !Shown("09_menu_boast"));
		Assert.Equal("f1", KakaoSettings.sentMessages.Single().receiver);
		Assert.Contains("[Me]", KakaoSettings.sentMessages[0].text);
	}
	[Fact]
	public void Job25_invite_a_friend_and_reach_an_invite_tier()
	{
		Me1.InvCnt = 2;   // the first tier is 3 invites
		Me1.Invited["f5"] = server.Now() - 86400;   // Eve, the day before
		LoginIdle("{\"user\":{\"userid\":\"u1\",\"nickname\":\"Me\",\"hashed_talk_user_id\":\"h1\"},\"friends\":["
			+ "{\"userid\":\"f1\",\"nickname\":\"Ann\",\"app\":true},{\"userid\":\"f2\",\"nickname\":\"Bob\",\"app\":true},"
			+ "{\"userid\":\"f4\",\"nickname\":\"Dee\",\"message_blocked\":true},{\"userid\":\"f3\",\"nickname\":\"Cid\"},{\"userid\":\"f5\",\"nickname\":\"Eve\"}]}");
		Find("11_menu_bottom").SendMessage("Set_Invate");
		Assert.True(Shown("19_menu_invate"));
		menu_invate panel = Get<menu_invate>("19_menu_invate");
		Assert.Equal("초대한 친구: [ffff00]2명[-]", panel.m_invate_cnt.text);
		// Dee, who blocks messages and is listed before Eve, and the invited Eve are both left out.
		item_invate[] rows = Enumerable.Range(0, 5).Select(n => Find("invate_item_" + n)).TakeWhile(o => o != null).Select(o => o.GetComponent<item_invate>()).ToArray();
		Assert.Equal(new[] { "f1", "f2", "f3" }, rows.Select(r => r.m_data.userid));
		item_invate cid = rows.Single(r => r.m_data.userid == "f3");

		cid.Send_ItemBtn();
		Assert.Contains("Cid", PopupText());
		Popup("Set_Yes");
		Until(() => Data_NetWork.Instance.invate_cnt == 3);
		Assert.Equal("f3", KakaoSettings.sentMessages.Single().receiver);
		Assert.True(Me1.Invited.ContainsKey("f3"));
		// One fist per invite plus the first tier's 3 fists.
		Assert.Equal(9, Me1.Fists);
		Assert.Equal(9, Util_Game.Get_Joomuck());
		Assert.Equal("주먹과 보상을 받았습니다.\n[" + Util_Game.Get_InvateItemSub(Util.Get_Split(GameServer.Server.InvItems), 0) + "]", PopupText());
		Assert.Equal("초대한 친구: [ffff00]3명[-]", panel.m_invate_cnt.text);
		Assert.Equal("reward_font_finished", panel.m_complite_img[0].spriteName);
		Assert.False(cid.m_sendbtn.isEnabled);
		Assert.Contains(SaveLoad.instance.Get_InvateInfo(), v => v.id == "f3");

		// The gauge keeps rising past the second tier (5 invites).
		Data_NetWork.Instance.invate_cnt = 5;
		panel.Set_MenuInvate();
		float atTier = panel.m_invate_slider.sliderValue;
		Data_NetWork.Instance.invate_cnt = 6;
		panel.Set_MenuInvate();
		Assert.True(panel.m_invate_slider.sliderValue > atTier);
	}
}
