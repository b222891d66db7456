using System.Linq;
using UnityEngine;
using Xunit;

// Issue 7: the menu scene (scene 2) against the server stand-in.
public class MenuTests : GameTest
{
	// Two friends who play: Ann (f1) leads the week and has passed stages 0-1, Bob (f2) trails.
	void Friends()
	{
		int wk = server.Week();
		GameServer.User ann = server.UserOf("f1"), bob = server.UserOf("f2");
		ann.WeekBest[wk] = new int[40];
		ann.WeekBest[wk][0] = 9000;
		ann.BestPass[0] = ann.BestPass[1] = 5000;
		bob.WeekBest[wk] = new int[40];
		bob.WeekBest[wk][0] = 100;
	}

	// The main menu once the day's first popups are done: attendance closed as the player would,
	// last week's ranking (nobody played) closing itself.
	void ToMain()
	{
		LoginToMenu();
		Until(() => Data_NetWork.Instance.attrwdata != null);
		Find("50_menu_popup").SendMessage("Set_Ok");
		Find("20_menu_attend").SendMessage("Exit_Attend");
		Until(() => SaveLoad.instance.Get_Data().lastweekData == Data_NetWork.Instance.logindata.WK && Find("000_item_rank_list") != null);
	}

	static string Text(string path) => Get<UILabel>(path).text;

	[Fact]
	public void Job10_main_menu_ranks_friends_and_sends_a_fist()
	{
		Friends();
		ToMain();

		Assert.Equal(new[] { "f1", "f2", "u1" }, Data_NetWork.Instance.mainrankinfo.Select(r => r.id));
		Assert.Equal(3, BaseGame.myrank);
		item_rank ann = Get<item_rank>("000_item_rank_list"), me = Get<item_rank>("002_item_rank_list");
		Assert.Equal("1", ann.m_ranktext.text);
		Assert.Equal("9,000", ann.m_scorevalue.text);
		Assert.Equal("Ann", ann.m_nickname.text);
		Assert.Equal("-", me.m_ranktext.text);
		Assert.True(ann.m_sendbtn.isEnabled);
		Assert.False(me.m_sendbtn.isEnabled);

		ann.SendMessage("Send_PunchBtn");
		Assert.Equal(MESSAGE_PSTATE.CONFORM_MESSAGE, menu_popup.instance.Get_State());
		Assert.Contains("Ann", Text("50_menu_popup/popup_message/00_popup_text_sub"));
		Find("50_menu_popup").SendMessage("Set_Yes");
		Until(() => KakaoSettings.sentMessages.Count > 0);

		Assert.Equal("f1", KakaoSettings.sentMessages[0].receiver);
		Assert.Contains(server.UserOf("f1").Mails, m => m.FID == "u1" && m.ITID == 300);
		Assert.Contains(SaveLoad.instance.Get_SendInfo(), s => s.id == "f1");
		Assert.False(ann.m_sendbtn.isEnabled);
		Assert.Equal(MAINMENU_STATE.WAIT, menu_main.Instance.Get_State());
	}
}
