/*
 * Fills a SaveLoad's data, user info, invite list, failed-report list and weekly missions, writes
 * save.xml under dataPath, then drops the singleton and calls BaseGame.Init again so a fresh
 * instance reads the file back for every check.
 */
using System.IO;
using Xunit;

// Job 49: progress is saved on the device (GAME_DATA, a fresh folder per test) and loaded back.
public class SaveLoadTests : GameTest
{
	[Fact]
	public void Job49_progress_saved_is_read_back_by_a_new_SaveLoad()
	{
		BaseGame.Init();
		SaveLoad save = SaveLoad.instance;
		SaveData d = save.Get_Data();
		d.option[0] = false;
		d.selectchr = 2;
		d.selectpet = 3;
		d.stage_data[5].star = 3;
		d.stage_data[5].score = 12345;
		d.save[1] = 1;
		d.weekData = 7;
		d.week_missionk[4] = 9;
		KakaoLocalUser.Instance = new KakaoLocalUser { userid = "u1", nickname = "Me", profile_image_url = "", hashed_talk_user_id = "h1" };
		save.setUser_Info();
		save.Get_InvateInfo().Add(new Invate_Info { id = "f1", time = 1700000000 });
		save.Get_SendFail().Add(new SendFail_Info { param0 = "{\"orderId\":\"1\"}", param1 = "sig" });
		WEEK_DATA week = new WEEK_DATA();
		week.MS.Add(new MS_DATA { GN = 1, MID = 100, VL = 30, RWID = 200, RWVL = 50 });
		week.AC.Add(new AC_DATA { AIDX = 2, TID = 12, AID = 205, VL = 1000, RWID = 300, RWVL = 3 });
		save.Set_MissionData(week);
		// Set_MissionData resets the weekly progress counters, so the 9 written above is already 0
		// before saving.
		Assert.Equal(0, d.week_missionk[4]);
		save.Save_Data();
		Assert.True(File.Exists(Path.Combine(dataPath, "save.xml")));

		// Clearing the singleton makes the next Init build a new instance, so the checks below run
		// against what was read back.
		SaveLoad.instance = null;
		BaseGame.Init();
		d = SaveLoad.instance.Get_Data();
		Assert.False(d.option[0]);
		Assert.True(d.option[1]);
		// Init copies the saved character and pet picks into BaseGame, 2 and 3 here.
		Assert.Equal(2, BaseGame.sel_chr);
		Assert.Equal((PET_TYPE)3, BaseGame.sel_pet);
		Assert.Equal(3, d.stage_data[5].star);
		Assert.Equal(12345, d.stage_data[5].score);
		Assert.Equal(1, d.save[1]);
		Assert.Equal(7, d.weekData);
		Assert.Equal("u1", SaveLoad.instance.Get_UserInfo().userid);
		Assert.Equal("h1", SaveLoad.instance.Get_UserInfo().hashed_talk_user_id);
		Assert.Equal("f1", SaveLoad.instance.Get_InvateInfo()[0].id);
		Assert.Equal(1700000000, SaveLoad.instance.Get_InvateInfo()[0].time);
		Assert.Equal("sig", SaveLoad.instance.Get_SendFail()[0].param1);
		// Mission group 1 lands in stage slot 1 as MID, VL, RWID, RWVL padded with zeros to eight
		// values; goal AIDX 2 is read back as week info 2 holding TID, AID, VL, RWID, RWVL.
		Assert.Equal(new[] { 100, 30, 200, 50, 0, 0, 0, 0 }, SaveLoad.instance.Get_Stage()[1].data);
		Assert.Equal(new[] { 12, 205, 1000, 300, 3 }, SaveLoad.instance.Get_WeekInfo(2).data);
	}
}
