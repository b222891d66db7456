using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Main menu panel: shows the top and bottom bars and this week's friend ranking, opens the
/// attendance, last week's ranking and boast popups, and sends a fist with a messenger message.
/// </summary>
public class menu_main : MonoBehaviour
{
	MAINMENU_STATE m_state = MAINMENU_STATE.WAIT;
	private List<GameObject> m_itemlist = new List<GameObject>();
	public GameObject m_item_obj;
	public UIGrid m_grid;
	private item_rank m_item;

	private static menu_main _instance;
	public static menu_main Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(menu_main)) as menu_main;
			}
			return _instance;
		}
	}

	public MAINMENU_STATE Get_State()
	{
		return m_state;
	}

	/// <summary>
	/// The ranking is asked again only after a game (isRankingUpdate) or when none is held yet.
	/// </summary>
	public void Init_MainMenu()
	{
		Util.Move_Panel(this.gameObject, true);
		Util.Move_Panel("13_menu_bg", true);
		Util.SendMessage_UiPanel("10_menu_top", "Show_Top");
		Util.SendMessage_UiPanel("11_menu_bottom", "Show_Bottom");

		if (BaseGame.isRankingUpdate || Data_NetWork.Instance.mainrankinfo.Count == 0)
			Change_State(MAINMENU_STATE.SERVER_RANK);
		else
		{
			Create_Rankitem();
			Check_Popup();
		}
	}

	void Hide_MainMenu()
	{
		Util_Game.Init_itemList(m_itemlist);
		Util.Move_Panel(this.gameObject, false);
		// The bars stay up for the character and pet tabs, as menu_chr does.
		if (BaseGame.game_state != GAME_STATE.MENU_MAIN && BaseGame.game_state != GAME_STATE.MENU_CHR && BaseGame.game_state != GAME_STATE.MENU_PET)
		{
			Util.Move_Panel("13_menu_bg", false);
			Util.SendMessage_UiPanel("11_menu_bottom", "Hide_Bottom");
		}
		BaseGame.uicontrol.Set_UiActive(this.gameObject.name, false);
	}

	public void Send_Message(item_rank _item)
	{
		m_item = _item;
		Change_State(MAINMENU_STATE.POPUP_SEND);
	}

	public void Change_State(MAINMENU_STATE _state)
	{
		m_state = _state;
		switch (_state)
		{
		case MAINMENU_STATE.WAIT:
			break;
		case MAINMENU_STATE.SERVER_RANK:
			Network_Mgmt.Instance.Request_Process(NET_STATE.RANK_TOTAL, Event_NetWork);
			break;
		case MAINMENU_STATE.SERVER_FRINFO:
			Network_Mgmt.Instance.Request_Process(NET_STATE.FR_INFO, Event_NetWork);
			break;
		case MAINMENU_STATE.POPUP_SEND:
			menu_popup.instance.successEvent += Popup_EndEvent;
			Util_Game.Set_KaKaoPopupText(m_item.m_data.nickname, false);
			menu_popup.instance.Set_PopupText(MESSAGE_PSTATE.CONFORM_MESSAGE, Data_NetWork.Instance.popupmessagetext);
			break;
		case MAINMENU_STATE.SERVER_PUNCH:
			// The MAIL_PUNCH callback records selectedUserId as the friend sent to.
			Data_NetWork.Instance.selectedUserId = m_item.m_data.id;
			Network_Mgmt.Instance.param[0] = m_item.m_data.id;
			Network_Mgmt.Instance.Request_Process(NET_STATE.MAIL_PUNCH, Event_NetWork);
			break;
		case MAINMENU_STATE.KAKAO_SEND:
			m_item.m_data.push = false;
			m_item.Set_SendBtn(false);
			NativeHelper.Instance.nativehelperEvent += Event_Kakao;
			NativeHelper.Instance.Request(KakaoAction.SendMessage);
			break;
		}
	}

	/// <summary>
	/// One popup at a time: attendance and last week's ranking go back to MENU_MAIN when closed,
	/// which lands here again for the next one.
	/// </summary>
	void Check_Popup()
	{
		if (Data_NetWork.Instance.logindata.ATRW)
			Util.SendMessage_UiPanel("20_menu_attend", "Init_Attend");
		else if (Data_NetWork.Instance.logindata.WK != SaveLoad.instance.Get_Data().lastweekData)
			Util.SendMessage_UiPanel("18_menu_ranklast", "Init_lastrank");
		else if (BaseGame.myrank < BaseGame.mylastrank && BaseGame.myrank < Data_NetWork.Instance.mainrankinfo.Count)
			Util.SendMessage_UiPanel("09_menu_boast", "Init_Boast");
	}

	void Create_Rankitem()
	{
		Util_Game.Init_itemList(m_itemlist);

		foreach (RankFrindInfo _data in Data_NetWork.Instance.mainrankinfo)
		{
			GameObject item = (GameObject)Instantiate(m_item_obj);
			item.transform.parent = m_grid.transform;
			item.transform.localPosition = new Vector3(0, m_itemlist.Count * m_grid.cellHeight, -0.1f);
			item.transform.localScale = Vector3.one;
			item.transform.name = string.Format("{0:000}_item_rank_list", m_itemlist.Count);
			item.GetComponent<item_rank>().Set_RankItem(_data);
			m_itemlist.Add(item);
		}
		m_grid.Reposition();
	}

	// 앱 친구와 나를 순위대로 (menu_lastrank.Create_FrData 와 같이)
	void Create_FrData()
	{
		List<RankFrindInfo> list = Data_NetWork.Instance.mainrankinfo;
		list.Clear();

		foreach (FRIEND_DATA _fr in Data_NetWork.Instance.frdata.F)
		{
			Friend frinfo = KakaoFriends.Instance.appFriends.Find((Friend _f) => { return _f.userid == _fr.FID; });
			if (frinfo == null) continue;

			RankFrindInfo _rank = Get_RankInfo(_fr.FID);
			_rank.chid = _fr.CHID;
			_rank.clv = _fr.CLV;
			_rank.pid = _fr.PID;
			_rank.nickname = frinfo.nickname;
			_rank.imgurl = frinfo.profile_image_url;
			// The send button is on while a fist may be sent (PNDT: seconds until it may).
			_rank.push = !frinfo.message_blocked && _fr.PNDT <= 0;
			list.Add(_rank);
		}

		RankFrindInfo _my = Get_RankInfo(Util_Setting.Get_UserId());
		int chid = SaveLoad.instance.Get_Data().selectchr;
		_my.chid = chid + 600;
		_my.clv = Util_Game.Get_Chr(chid).level;
		_my.pid = SaveLoad.instance.Get_Data().selectpet + 700;
		_my.nickname = SaveLoad.instance.Get_UserInfo().nickname;
		_my.imgurl = SaveLoad.instance.Get_UserInfo().picurl;
		list.Add(_my);

		list.Sort((RankFrindInfo p1, RankFrindInfo p2) => { return p1.rank.CompareTo(p2.rank); });

		// 1-based place of the player: menu_boast reads [myrank-1] (me) and [myrank] (the friend passed).
		BaseGame.myrank = list.IndexOf(_my) + 1;
		if (BaseGame.mylastrank == 0) BaseGame.mylastrank = BaseGame.myrank;
	}

	RankFrindInfo Get_RankInfo(string _id)
	{
		RankFrindInfo _rank = new RankFrindInfo();
		WF_DATA _rankdata = Data_NetWork.Instance.ranktotaldata.F.Find((WF_DATA _wf) => { return _wf.FID == _id; });
		_rank.id = _id;
		_rank.rank = BaseGame.Basic_Rank;
		if (_rankdata != null)
		{
			_rank.rank = _rankdata.RK;
			_rank.score = _rankdata.CPT;
			_rank.cgn = _rankdata.CGN;
		}
		return _rank;
	}

	void Event_NetWork(NET_STATE _state, NET_PROCESS _process)
	{
		Network_Mgmt.Instance.Event_Minus();

		switch (_state)
		{
		case NET_STATE.RANK_TOTAL:
			if (_process == NET_PROCESS.SUCCESS) Change_State(MAINMENU_STATE.SERVER_FRINFO);
			else Change_State(MAINMENU_STATE.WAIT);
			break;
		case NET_STATE.FR_INFO:
			if (_process == NET_PROCESS.SUCCESS)
			{
				Create_FrData();
				BaseGame.isRankingUpdate = false;
				Create_Rankitem();
				Change_State(MAINMENU_STATE.WAIT);
				Check_Popup();
			}
			else Change_State(MAINMENU_STATE.WAIT);
			break;
		case NET_STATE.MAIL_PUNCH:
			if (_process == NET_PROCESS.SUCCESS) Change_State(MAINMENU_STATE.KAKAO_SEND);
			else Change_State(MAINMENU_STATE.WAIT);
			break;
		}
	}

	void Event_Kakao(KAKAO_STATE _state, string _str)
	{
		NativeHelper.Instance.nativehelperEvent -= Event_Kakao;
		if (m_state != MAINMENU_STATE.KAKAO_SEND) return;

		if (_state == KAKAO_STATE.FAIL)
			menu_popup.instance.Set_PopupText(MESSAGE_PSTATE.ONLY_MESSAGE, Text_Game.Kakao_ErrorMgs((KAKAO_STATUS)NativeHelper.error.status));
		Change_State(MAINMENU_STATE.WAIT);
	}

	void Popup_EndEvent(MESSAGE_PSTATE _state, bool _success)
	{
		menu_popup.instance.successEvent -= Popup_EndEvent;
		if (m_state != MAINMENU_STATE.POPUP_SEND) return;

		if (_success) Change_State(MAINMENU_STATE.SERVER_PUNCH);
		else Change_State(MAINMENU_STATE.WAIT);
	}
}
