using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 43-46: scene 4 after the hero's death: revival, result, result shop, retry.</summary>
public class ResultTests : GameTest
{
	// From the menu into a run of the given stage as the player goes: the day's popups closed, the
	// bottom bar's start (the tutorial seen before), the world map's stage, stage info's start
	// (PLAY_START), the loading scene, scene 4, the run under way.
	void StartRun(int stage = 0, string kakao = Me, System.Action inMenu = null)
	{
		LoginToMenu(kakao);
		Until(() => Data_NetWork.Instance.attrwdata != null);
		Find("50_menu_popup").SendMessage("Set_Ok");
		Find("20_menu_attend").SendMessage("Exit_Attend");
		Until(() => SaveLoad.instance.Get_Data().lastweekData == Data_NetWork.Instance.logindata.WK && BaseGame.game_state == GAME_STATE.MENU_MAIN);
		SaveLoad.instance.Get_Data().save[1] = 1;
		inMenu?.Invoke();
		Find("11_menu_bottom").SendMessage("Set_Start");
		Find("30_world_map").SendMessage("Select_StageRank", stage);
		Find("34_stage_info").SendMessage("Set_GameStart");
		Until(() => Application.loadedLevel == 4 && BaseGame.game_state == GAME_STATE.GAME_MISSION);
		Play();
	}

	// The mission popup closed and the countdown ended, as their button and clip do.
	static void Play()
	{
		Find("05_game_mission").SendMessage("Hide_MissionPopup");
		Run(2);
		Get<menu_ready>("00_game_ready")._animation.FireUserTrigger("fx", "ready_end");
		Until(() => Hero.Chr_State == CHR_STATE.RUN);
	}

	static chr_script Hero => BaseGame.chrscript;

	// The fall off the course: the end collider takes all the hero's energy.
	static void Die() => Hero.hero_animation.FireColliderTrigger("body", Find("GameEnd_Collier").GetComponent<Collider>());

	// The fall, and the revival offer (the player has coins for it) given up.
	static void DieToResult()
	{
		Die();
		Until(() => BaseGame.game_state == GAME_STATE.GAME_REVIVAL);
		Find("02_game_revival").SendMessage("Set_Exit");
	}

	// One friend, not yet playing: the invite offer picks him.
	const string OneFriend = "{\"user\":{\"userid\":\"u1\",\"nickname\":\"Me\",\"hashed_talk_user_id\":\"h1\"},\"friends\":[{\"userid\":\"f3\",\"nickname\":\"Cid\"}]}";

	static menu_revival Revival => Get<menu_revival>("02_game_revival");

	[Theory]
	[InlineData("paid")]
	[InlineData("invite")]
	[InlineData("fist")]
	public void Job43_revival_paid_or_free_by_invite_or_fist(string way)
	{
		if (way == "fist")
		{
			// Every invite used: the free offer is a fist to an app friend.
			server.UserOf("u1").InvCnt = 20;
			server.UserOf("f1"); server.UserOf("f2");
		}
		StartRun(0, way == "invite" ? OneFriend : Me);
		Die();
		Until(() => BaseGame.game_state == GAME_STATE.GAME_REVIVAL);
		Run(2);
		Assert.Equal(0f, Revival.transform.localPosition.x);
		Assert.Equal("1000", Revival.m_label_price.text);
		int coins = Util_Game.Get_Coin();
		switch (way)
		{
		case "paid":
			Revival.SendMessage("Set_RevivalBtn");
			break;
		default:
			Assert.Equal(way == "invite" ? "Cid" : Data_NetWork.Instance.selectedUserId == "f1" ? "Ann" : "Bob", Revival.m_free_name.text);
			Revival.SendMessage("Set_FreeItem");
			Assert.Equal(MESSAGE_PSTATE.CONFORM_MESSAGE, menu_popup.instance.Get_State());
			Find("50_menu_popup").SendMessage("Set_Yes");
			Until(() => menu_popup.instance.Get_State() == MESSAGE_PSTATE.EVENT_MESSAGE);
			Find("50_menu_popup").SendMessage("Set_Ok");
			break;
		}
		Run(2);
		Assert.Equal(GAME_STATE.GAME, BaseGame.game_state);
		Assert.True(BaseGame.isRevival);
		Assert.True(Get<UISlider>("01_hp_gauge").sliderValue > 0f);
		Assert.True(BaseGame.gamespeed > 0f);
		if (way == "invite")
		{
			Assert.Equal("f3", KakaoSettings.sentMessages.Single().receiver);
			Assert.Equal(1, server.UserOf("u1").InvCnt);
			Assert.True(server.UserOf("u1").Invited.ContainsKey("f3"));
			Assert.Equal(1, BaseGame.cntFreeRevival);
		}
		else if (way == "fist")
		{
			string to = Data_NetWork.Instance.selectedUserId;
			Assert.Equal(to, KakaoSettings.sentMessages.Single().receiver);
			Assert.Contains(server.UserOf(to).Mails, m => m.FID == "u1" && m.ITID == 300);
			Assert.Contains(SaveLoad.instance.Get_SendInfo(), s => s.id == to);
			Assert.Equal(1, BaseGame.cntFreeRevival);
		}
		// The second death: no second revival; the result sends the finish, with the paid revival
		// (item 599) for the server to charge.
		Die();
		Until(() => Data_NetWork.Instance.gameenddata != null);
		Assert.Equal(GAME_STATE.GAME_RESULT, BaseGame.game_state);
		Assert.Equal(way == "paid" ? coins - 1000 : coins, server.UserOf("u1").Coins);
		Assert.Equal(server.UserOf("u1").Coins, Util_Game.Get_Coin());
	}

	[Fact]
	public void Job43_no_free_revival_offer_when_the_only_friend_blocks_messages()
	{
		StartRun(0, OneFriend.Replace("\"Cid\"", "\"Cid\",\"message_blocked\":true"));
		Die();
		Until(() => BaseGame.game_state == GAME_STATE.GAME_REVIVAL);
		Run(2);
		Assert.False(Revival.m_free_btn.isEnabled);
		Revival.SendMessage("Set_FreeItem");
		Assert.False(Shown("popup_message"));
		Assert.Equal(GAME_STATE.GAME_REVIVAL, BaseGame.game_state);
	}

	// A run of the stage with a coin mission (30) as the week's stage missions hold it and a
	// double-glide item in stock: some 7000 run, three gold coins picked up when it should pass,
	// then the fall, the revival given up and the result shown.
	void RunToResult(int stage, bool pass)
	{
		server.UserOf("u1").Items[0] = 2;
		StartRun(stage, Me, () => SaveLoad.instance.Get_Stage()[stage].data = new[] { (int)MISSION_TYPE.S_COIN, 30, 200, 100 + 20 * stage, 0, 0, 0, 0 });
		Game_Mgmt.instance.Plus_SCount(SGAME_DATA.DISTANCE, 7000f);
		if (pass)
			for (int i = 0; i < 3; i++) Game_Mgmt.instance.Get_Coin(10);
		DieToResult();
		Until(() => Data_NetWork.Instance.gameenddata != null);
		Run(2);
	}

	[Fact]
	public void Job44_result_tallies_sends_the_finish_applies_stars_and_rewards_and_opens_the_gate_reward()
	{
		RunToResult(9, true);   // stage 10, the first gate
		GameServer.User me = server.UserOf("u1");
		int score = BaseGame.score_total;
		Assert.InRange(score, 14000, 15000);
		Assert.Equal(0f, Find("03_game_result").transform.localPosition.x);
		Assert.Equal(string.Format("{0:###,###,###,###}", score), Text("13_result_text_score"));
		Assert.Equal("10", Text("12_result_text_stage"));
		// The mission passed; the second slot (none) is hidden.
		Assert.Equal("result_missuccess", Get<UISprite>("36_result_mission_mark").spriteName);
		Assert.Equal(Text_Game.Get_MissionTitle(MISSION_TYPE.S_COIN), Text("60_mission_0/00_result_mission_sub1"));
		Assert.Equal("com_icon_check", Get<UISprite>("60_mission_0/00_result_mission_check").spriteName);
		Assert.Null(Find("60_mission_1"));
		// The server got the score, the coins, the pass and the item used, and answered 2 stars.
		Assert.Equal(score, me.Best[9]);
		Assert.Equal(score, me.BestPass[9]);
		Assert.Equal(1, me.Items[0]);
		Assert.Equal(2, Data_NetWork.Instance.gameenddata.ST);
		Assert.Equal(new[] { "result_icon_starfull", "result_icon_starfull", "result_icon_starempty" }, Get<menu_result>("03_game_result").m_star_sprite.Select(s => s.spriteName));
		Assert.Equal(2, SaveLoad.instance.Get_Data().stage_data[9].star);
		Assert.Equal(score, SaveLoad.instance.Get_Data().stage_data[9].score);
		// Rewards: the first clear's coins (280), the 2 stars' coins (200), the 30 picked up.
		Assert.Equal("280", Text("61_item_0/00_result_clear_item_cnt"));
		Assert.Equal("30", Text("32_result_get_game_coin"));
		Assert.Equal("200", Text("34_result_get_star_coin"));
		Assert.Equal("510", Text("35_result_coin_total_value"));
		Assert.Equal(me.Coins, Util_Game.Get_Coin());
		Assert.Equal(me.Orbs, Util_Game.Get_Dragonball());
		// The next stage is open, the retry button reads next; the first gate's reward shows.
		Assert.Equal(10, BaseGame.stage_index);
		Assert.Equal(0, Util_Game.Get_PetLevel((int)PCOUNT_TYPE.STAGE));   // ten gates passed: the crane unlocks
		Assert.Equal("다음관문", Get<menu_result>("03_game_result").m_btn_retrylabel.text);
		menu_resultreward gate = Get<menu_resultreward>("04_result_reward");
		Assert.Equal(0f, gate.transform.localPosition.x);
		Assert.Equal("10", gate.m_rank_value.text);
		Assert.Equal("5", gate.m_item_value.text);
		Assert.Equal(Util_Game.Get_ItemName(100), gate.m_item_name.text);
	}

	[Fact]
	public void Job44_next_after_an_earlier_stage_is_the_stage_after_it()
	{
		lock (server) for (int i = 0; i < 4; i++) server.UserOf("u1").Best[i] = server.UserOf("u1").BestPass[i] = 20000;
		RunToResult(1, true);
		Assert.Equal(4, BaseGame.stage_index);
		Assert.Equal("다음관문", Result.m_btn_retrylabel.text);
		Result.SendMessage("Set_Result_Retry");
		Assert.Equal(2, BaseGame.game_stage);
	}

	[Fact]
	public void Job44_a_wrong_game_key_shows_its_message_and_goes_to_the_menu()
	{
		StartRun();
		server.UserOf("u1").GameKey = 0;   // the server no longer knows this run
		DieToResult();
		Until(() => menu_popup.instance.Get_State() == MESSAGE_PSTATE.EVENT_MESSAGE);
		Assert.Equal(Text_Game.text[TEXT_DEF.NET_WRONGGAME], Text("50_menu_popup/popup_message/00_popup_text_sub"));
		Assert.Null(Data_NetWork.Instance.gameenddata);
		Find("50_menu_popup").SendMessage("Set_Ok");
		Until(InMenu);
		Assert.Equal(-1, server.UserOf("u1").Best[0]);
	}

	static menu_result Result => Get<menu_result>("03_game_result");

	static string Slot(int i, string name) => Text("03_game_result/m_btn_Object" + i + "/" + name);

	[Fact]
	public void Job45_result_shop_offers_the_run_items_at_30_and_a_pick_at_20_percent_off()
	{
		RunToResult(0, false);
		GameServer.User me = server.UserOf("u1");
		Assert.False(Shown("04_result_reward"));   // no gate reward (LASTGATE -1)
		// Slot 0: the item used in the run (300 coins) at 30% off, selected.
		Assert.Equal(Util_Game.Get_ItemName(510), Slot(0, "00_item_text_name"));
		Assert.Equal("30%할인", Slot(0, "03_text_sales_value"));
		Assert.Equal("210", Result.m_label_price.text);
		Assert.Equal(1, me.Items[0]);
		int coins = me.Coins;
		Result.SendMessage("Set_BuyItem_Btn");
		Until(() => Slot(0, "03_text_sales_value") == "구매완료");
		Assert.Equal(coins - 210, me.Coins);
		Assert.Equal(2, me.Items[0]);
		Assert.Equal(2, Data_NetWork.Instance.menuitem_buy[0]);
		Assert.False(Result.m_buy_btn.isEnabled);

		// Slot 1: a stage item or skill not in the grid, at 20% off; the others stay empty.
		Assert.Equal("20%할인", Slot(1, "03_text_sales_value"));
		Assert.False(Result.m_btn_Object[2].GetComponent<UIButton>().isEnabled);
		Result.SendMessage("Set_BuyItem_02");
		int id = (int)BaseGame.buyinfo[0].buy_item, price = int.Parse(Result.m_label_price.text);
		Assert.Equal(0, price % 10);   // 80 % of the price, cut to tens
		Assert.InRange(Util_Game.Get_ItemPrice(id) * 0.8 - price, 0, 9.99);
		Assert.Equal(Util_Game.Get_ItemName(id), Result.m_buy_text_title.text);
		Result.SendMessage("Set_BuyItem_Btn");
		Until(() => Slot(1, "03_text_sales_value") == "구매완료");
		Assert.Equal(coins - 210 - price, me.Coins);
		Assert.Equal(1, id < 510 ? me.SkillCount[0, id - 400] : me.Items[id - 510]);
		Assert.Equal(me.Coins, Util_Game.Get_Coin());
	}

	[Theory]
	[InlineData("retry")]
	[InlineData("next")]
	[InlineData("main menu")]
	[InlineData("world map")]
	public void Job46_after_the_result_retry_next_stage_main_menu_or_world_map(string way)
	{
		RunToResult(0, way == "next");
		GameServer.User me = server.UserOf("u1");
		Game_Control scene = BaseGame.gamecontrol;
		switch (way)
		{
		case "main menu":
			Result.SendMessage("Set_Result_MainMenu");
			Until(() => InMenu() && BaseGame.game_state == GAME_STATE.MENU_MAIN);
			return;
		case "world map":
			Result.SendMessage("Set_Result_WorldMap");
			Until(() => InMenu() && BaseGame.game_state == GAME_STATE.WORLD_MAP);
			return;
		}
		Assert.Equal(way == "next" ? "다음관문" : "다시하기", Result.m_btn_retrylabel.text);
		Result.SendMessage("Set_Result_Retry");
		// A new start on the server (a fist spent), then the run set up again in the same scene.
		Until(() => BaseGame.game_state == GAME_STATE.GAME_MISSION);
		Assert.Same(scene, BaseGame.gamecontrol);
		Assert.Equal(way == "next" ? 1 : 0, BaseGame.game_stage);
		Assert.Equal(3, me.Fists);
		Assert.Equal(me.GameKey, Data_NetWork.Instance.gamekey);
		Assert.Equal(0, BaseGame.score_total);
		Assert.Equal(1, BaseGame.Use_itemlist.Single(i => i.ID == 510).CNT);   // this run's item only
		Play();
		Assert.Equal(GAME_STATE.GAME, BaseGame.game_state);
	}

	[Fact]
	public void Job46_a_guests_run_ends_at_the_title()
	{
		Launch(Me, "Login_Guest");
		Until(() => Application.loadedLevel == 5 && BaseGame.tutorialcontrol != null, 600);
		Run(2);
		BaseGame.tutorialcontrol.Change_TutorialState(DefineType.TUTORIAL_STATE.TUTORIAL_END);   // the tutorial done
		Until(() => Application.loadedLevel == 4 && BaseGame.game_state == GAME_STATE.GAME_MISSION);
		Play();
		Die();
		Until(() => Application.loadedLevel == 1);
		lock (server) Assert.DoesNotContain("/play/finish", server.Paths);
	}
}
