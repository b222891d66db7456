using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Issue 9: rewards and friends (jobs 19-26).
public class RewardTests : GameTest
{
	GameServer.User Me1 => server.UserOf("u1");

	// Logs in with today's attendance already taken, and waits until the main menu is idle
	// (last week's ranking checked and closed).
	void LoginIdle()
	{
		Me1.AttendDay = server.Clock().Date;
		LoginToMenu();
		Until(() => SaveLoad.instance.Get_Data().lastweekData == Data_NetWork.Instance.logindata.WK && menu_main.Instance.Get_State() == MAINMENU_STATE.WAIT);
	}

	static string PopupText() => Get<UILabel>("popup_message/00_popup_text_sub").text;
	static void Popup(string button) => Find("50_menu_popup").SendMessage(button);

	[Fact]
	public void Job26_mailbox_lists_takes_a_gift_and_sends_a_fist_back()
	{
		Me1.Mails.Add(new GameServer.Mail { KEY = 50, FID = "f1", ITID = 300, CNT = 1 });   // a fist from Ann
		LoginIdle();
		Assert.Equal(4, Data_NetWork.Instance.logindata.MAILCNT);

		Find("11_menu_bottom").SendMessage("Set_Message");
		Until(() => Find("message_item_3") != null);
		Assert.True(Shown("16_menu_message"));
		item_message welcome = Get<item_message>("message_item_0"), ann = Get<item_message>("message_item_3");
		Assert.Equal("관리자", welcome.m_nickname.text);
		Assert.Equal("5", welcome.m_itemvalue.text);
		Assert.Equal("Ann", ann.m_nickname.text);

		// Taking the first gift (5 fists): totals from the server, row gone, badge count lowered.
		welcome.Get_ItemBtn();
		Until(() => Find("message_item_0") == null);
		Assert.Equal(Me1.Fists, Util_Game.Get_Joomuck());
		Assert.Equal(10, Me1.Fists);
		Assert.Equal(3, Data_NetWork.Instance.logindata.MAILCNT);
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
		Assert.Contains(server.UserOf("f1").Mails, m => m.FID == "u1" && m.ITID == 300);
		Assert.False(ann.m_sendbtn.isEnabled);
		Assert.Contains(SaveLoad.instance.Get_SendInfo(), s => s.id == "f1");
	}
}
