using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

// The rules the jobs rest on, called where they live: reply parsing, items granted, stars, the
// login's open stage and kept choices, mission counters, popup texts and the map chunks.
public class RuleTests : GameTest
{
	// Every reply parser: a non-zero RC is kept for the error popup and gives no data; a reply with
	// no keys at all (RC missing) is a success read as defaults.
	public static IEnumerable<object[]> Parsers => typeof(NWParser).GetMethods()
		.Where(m => m.Name.EndsWith("FromJsonString") && m.Name != "parseRcFromJsonString").Select(m => new object[] { m.Name });

	[Theory]
	[MemberData(nameof(Parsers))]
	public void Rules_each_reply_parser_keeps_a_non_zero_RC_and_reads_missing_keys_as_defaults(string parser)
	{
		Func<string, object> parse = json => typeof(NWParser).GetMethod(parser).Invoke(new NWParser(), new object[] { json });
		Assert.Null(parse("{\"RC\":103}"));
		Assert.Equal(RC_RESPONSE.NOT_ENOUGH_MONEY, Data_NetWork.Instance.errorMsg);
		Assert.NotNull(parse("{}"));
		Assert.Equal(RC_RESPONSE.SUCCESS, Data_NetWork.Instance.errorMsg);
	}

	// An item granted outside the shop block's totals (attendance, mail, finish rewards), per id range;
	// base ids (0, 100-106, 200-206, 300-306) are left to the shop block, whose totals include them.
	[Theory]
	[InlineData(100, 5, "orbs", 15)]
	[InlineData(203, 700, "coins", 3700)]
	[InlineData(300, 3, "fists", 8)]
	[InlineData(402, 3, "skill", 3)]       // count +3, level +1 (below)
	[InlineData(501, 4, "equipment", 1)]   // level +1 whatever the count
	[InlineData(513, 2, "stock", 2)]
	[InlineData(601, 1, "character", 1)]
	[InlineData(703, 1, "pet", 1)]         // locked (-1) becomes owned at 1
	[InlineData(2, 9, "orbs", 10)]         // not an item: nothing
	public void Rules_a_granted_item_is_applied_by_its_id_range(int id, int count, string what, int expected)
	{
		BaseGame.Init();
		Util_Game.Set_Coin(3000); Util_Game.Set_Dragonball(10); Util_Game.Set_Joomuck(5);
		Assert.Equal(id < 400 && id % 100 <= 6 && id >= 100, Util_Game.Check_BaseItem(id));
		Util_Game.Plus_GetItem(id, count);
		Data_NetWork d = Data_NetWork.Instance;
		Chr_Info chr = d.chr_data[0];
		int value = what switch
		{
			"orbs" => Util_Game.Get_Dragonball(),
			"coins" => Util_Game.Get_Coin(),
			"fists" => Util_Game.Get_Joomuck(),
			"skill" => chr.skill_count[2],
			"equipment" => chr.item_level[1],
			"stock" => d.menuitem_buy[3],
			"character" => d.chr_data[1].level,
			_ => Util_Game.Get_PetLevel(3),
		};
		Assert.Equal(expected, value);
		Assert.Equal(what == "skill" ? 1 : 0, chr.skill_level[2]);
	}

	// Stars per stage: 2000/4000/8000 plus 500/1000/2000 a stage, none when the missions failed.
	[Theory]
	[InlineData(0, 1999, true, 0)]
	[InlineData(4, 7999, true, 1)]
	[InlineData(4, 8000, true, 2)]
	[InlineData(4, 16000, true, 3)]
	[InlineData(4, 99999, false, 0)]
	public void Rules_stars_by_stage_thresholds(int stage, int score, bool passed, int stars)
	{
		Assert.Equal(stars, Util_Game.Get_ResultStarCount(stage, score, passed));
	}

	// The login: stars from the server's rows, and the open stage is the first with no star; none
	// played (a failed try only) opens the first, all cleared the last (3 cleared: job 19).
	[Theory]
	[InlineData(0, 0)]
	[InlineData(40, 39)]
	public void Rules_login_sets_stars_and_opens_the_first_stage_without_a_star(int cleared, int open)
	{
		GameServer.User me = server.UserOf("u1");
		me.AttendDay = server.Clock().Date;
		me.Best[0] = 50000;
		for (int gn = 0; gn < cleared; gn++) me.BestPass[gn] = me.Best[gn] = 8000 + 2000 * gn - (gn == 1 ? 1 : 0);
		LoginToMenu();
		Assert.Equal(open, BaseGame.stage_index);
		Assert.Equal(cleared == 0 ? new[] { 0, 0, 0 } : new[] { 3, 2, 3 }, SaveLoad.instance.Get_Stage().Take(3).Select(x => x.star));
	}

	// The login keeps the saved character and pet only when the server says they are owned.
	[Theory]
	[InlineData(true, 2)]
	[InlineData(false, 0)]
	public void Rules_login_keeps_the_saved_character_and_pet_only_when_owned(bool owned, int kept)
	{
		SaveLoad save = new SaveLoad();
		save.Get_Data().selectchr = save.Get_Data().selectpet = 2;
		save.Save_Data();
		GameServer.User me = server.UserOf("u1");
		me.AttendDay = server.Clock().Date;
		if (owned) me.ChrLevel[2] = me.Pet[2] = 1;
		LoginToMenu();
		Assert.Equal((kept, kept), (SaveLoad.instance.Get_Data().selectchr, SaveLoad.instance.Get_Data().selectpet));
	}

	// Each stage mission reads the run counter the game adds to, and each weekly goal its counter.
	[Fact]
	public void Rules_missions_read_their_own_counters()
	{
		var stage = new Dictionary<MISSION_TYPE, MCOUNT_TYPE>
		{
			{ MISSION_TYPE.S_WALL, MCOUNT_TYPE.WALL }, { MISSION_TYPE.S_NPC, MCOUNT_TYPE.NPC }, { MISSION_TYPE.S_DISTANCE, MCOUNT_TYPE.DISTANCE },
			{ MISSION_TYPE.S_COMBO, MCOUNT_TYPE.COMBO }, { MISSION_TYPE.S_FEVER, MCOUNT_TYPE.FEVER }, { MISSION_TYPE.S_TRAP, MCOUNT_TYPE.TRAP },
			{ MISSION_TYPE.S_COIN, MCOUNT_TYPE.COIN }, { MISSION_TYPE.S_TIME_LIMITE, MCOUNT_TYPE.TIME }, { MISSION_TYPE.S_JUMP, MCOUNT_TYPE.JUMP },
			{ MISSION_TYPE.S_WARP, MCOUNT_TYPE.WARP }, { MISSION_TYPE.S_LUCKBAG, MCOUNT_TYPE.LUCKBAG },
			{ MISSION_TYPE.S_DISTANCE_LIMITE, MCOUNT_TYPE.DISTANCE_LIMITE }, { MISSION_TYPE.S_JUMPSTAY, MCOUNT_TYPE.JUMPSTAY },
		};
		Assert.All(stage, p => Assert.Equal((int)p.Value, Util.Index_Mission(p.Key)));
		Assert.All(Enum.GetValues<WEEKMISSION_TYPE>(), w => Assert.Equal((int)Enum.Parse<WCOUNT_TYPE>(w.ToString().Substring(2)), Util.Index_WeekMission(w)));
	}

	// Each popup state that shows a fixed text lands on its own text.
	[Fact]
	public void Rules_each_fixed_popup_shows_its_own_text()
	{
		Load(1);
		var texts = new Dictionary<MESSAGE_PSTATE, TEXT_DEF>
		{
			{ MESSAGE_PSTATE.GOTO_DRAGONBALL, TEXT_DEF.POPUP_03 }, { MESSAGE_PSTATE.GOTO_COIN, TEXT_DEF.POPUP_04 },
			{ MESSAGE_PSTATE.GOTO_TUTORIAL, TEXT_DEF.POPUP_05 }, { MESSAGE_PSTATE.GAME_EXIT, TEXT_DEF.POPUP_EXIT },
			{ MESSAGE_PSTATE.GAME_LOGOUT, TEXT_DEF.POPUP_LOGOUT }, { MESSAGE_PSTATE.GAME_WITHDRAW, TEXT_DEF.POPUP_WITHDRAW },
		};
		for (MESSAGE_PSTATE s = MESSAGE_PSTATE.NET_ERROR; s <= MESSAGE_PSTATE.NET_DELETED_MAIL; s++)
			texts[s] = Enum.Parse<TEXT_DEF>(s.ToString());
		foreach (var (state, text) in texts)
		{
			menu_popup.instance.Set_Popup(state);
			Assert.Equal(Text_Game.text[text], Text("50_menu_popup/popup_message/00_popup_text_sub"));
		}
	}

	// Every shipped map chunk reads whole: read errors are swallowed, so a short or long file, a
	// wrong kind or sub-part count would pass unnoticed into the run.
	[Fact]
	public void Rules_every_map_chunk_reads_whole()
	{
		for (int level = 0; level < 5; level++)
			for (int type = 0; type < 15; type++)
			{
				string name = string.Format("map_{0:000}", level * 100 + type);
				LoadInfo c = Util_Map.Load_fileData(name, true);
				long size = new FileInfo(Path.Combine(AppContext.BaseDirectory, "Resources", "map", name + ".bytes")).Length;
				Assert.True(c.count > 0, name);
				int subs = 0;
				for (int i = 0; i < c.count; i++)
				{
					var kind = (OBJ_KIND)c.data[i, 0];
					Assert.True(Enum.IsDefined(kind) && c.data[i, 2] <= 3, name);
					Assert.True(c.data[i, 2] == 0 || kind == OBJ_KIND.TRAP || kind == OBJ_KIND.CANNON, name);
					subs += c.data[i, 2];
				}
				Assert.Equal(2 + c.count * 27 + subs * 24, size);
				Assert.Contains(Enumerable.Range(0, c.count), i => c.data[i, 0] == (byte)OBJ_KIND.ROAD);
			}
	}
}
