/*
 * Drives the revive offer shown when a run ends: a paid revive, a free revive earned by sending a
 * friend an invite or a gift message, or exit to results. Init_Revival fills the view and shows
 * the panel. Every later step goes through Change_State, which stores the step in m_state and
 * often calls itself to chain to the next. The popup, native-send and network callbacks read
 * m_state or m_free_type to choose the next step, so these two fields are the state the flow
 * shares. The invite path sends the message first and then the server request, while the message
 * path does the server request first.
 */
using System;
using System.Collections;
using UnityEngine;

public class menu_revival : MonoBehaviour
{
	public UISprite m_icon_pay;

	public UILabel m_label_price;

	public UIButton m_free_btn;

	public UILabel m_free_name;

	public UILabel m_free_sub;

	public UITexture m_free_texture;

	/// <summary>
	/// Which free offer Set_RevivalView chose; NONE keeps the free button disabled and makes
	/// Set_FreeItem ignore taps.
	/// </summary>
	private FREEITEM_TYPE m_free_type;

	/// <summary>
	/// Current step, written on every Change_State call and checked by Event_Kakao and
	/// Popup_EndEvent to decide whether, and where, a callback continues.
	/// </summary>
	private REVIVAL_STATE m_state;

	public void Show_Revival()
	{
		Util.Move_Panel(base.gameObject, true, true);
	}

	/// <summary>
	/// Only in scene index 4 does it also tell the in-game UI control that this panel is inactive.
	/// </summary>
	private void Hide_Revival()
	{
		Util.Move_Panel(base.gameObject, false, true);
		if (Application.loadedLevel == 4)
		{
			BaseGame.uigamecontrol.Set_UiActive(base.gameObject.name, false);
		}
	}

	private void Init_Revival()
	{
		Change_State(REVIVAL_STATE.INIT_DATA);
	}

	/// <summary>
	/// Invite is offered while the invite count is below its limit; otherwise a message is offered
	/// when there are more app friends than entries in the saved send list. With PNABLE false
	/// neither is offered.
	/// </summary>
	private void Set_RevivalView()
	{
		m_icon_pay.spriteName = Util_Game.Get_ItemSpriteName(1);
		m_label_price.text = $"{Util_Game.Get_ItemPrice(599)}";
		int[] invInfoValues = Util.Get_Split(Data_NetWork.Instance.logindata.INV_INFO);
		// The invite limit is the second-to-last value of INV_INFO, so the split must yield at
		// least two values; for 1,5,0 the limit is 5.
		int invateMax = invInfoValues[invInfoValues.Length - 2];
		if (Data_NetWork.Instance.logindata.PNABLE)
		{
			if (Data_NetWork.Instance.invate_cnt < invateMax)
			{
				m_free_type = FREEITEM_TYPE.INVATE;
			}
			else if (KakaoFriends.Instance.appFriends.Count > SaveLoad.instance.Get_SendInfo().Count)
			{
				m_free_type = FREEITEM_TYPE.MESSAGE;
			}
			else
			{
				m_free_type = FREEITEM_TYPE.NONE;
			}
		}
		else
		{
			m_free_type = FREEITEM_TYPE.NONE;
		}
		if (m_free_type == FREEITEM_TYPE.NONE)
		{
			m_free_btn.isEnabled = false;
			Util.Ngui_ChildAlpha(m_free_btn.gameObject, false);
			return;
		}
		m_free_btn.isEnabled = true;
		Util.Ngui_ChildAlpha(m_free_btn.gameObject, true);
		System.Collections.Generic.List<Friend> friendList;
		if (m_free_type == FREEITEM_TYPE.INVATE)
		{
			friendList = Util_Game.Get_Friend(KakaoFriends.Instance.friends, SaveLoad.instance.Get_InvateInfo());
			m_free_sub.text = "초대보내고 무료부활하기\n초대이벤트 상품 지급";
		}
		else
		{
			// The saved send list goes through Remove_SaveFriend before it filters the app
			// friends.
			Util_Game.Remove_SaveFriend(SaveLoad.instance.Get_SendInfo());
			friendList = Util_Game.Get_Friend(KakaoFriends.Instance.appFriends, SaveLoad.instance.Get_SendInfo());
			m_free_sub.text = "친구에게 주먹 보내고\n무료부활하기";
		}
		// Random.Range with int bounds excludes the upper bound, so for 3 friends the index is 0,
		// 1 or 2. The id is kept in selectedUserId for the SERVER_SEND request. An empty list
		// turns the offer off after all.
		if (friendList.Count > 0)
		{
			int index = UnityEngine.Random.Range(0, friendList.Count);
			Data_NetWork.Instance.selectedUserId = friendList[index].userid;
			m_free_name.text = $"{friendList[index].nickname}";
			StartCoroutine(load_Image(m_free_texture, friendList[index].profile_image_url));
		}
		else
		{
			m_free_type = FREEITEM_TYPE.NONE;
			m_free_btn.isEnabled = false;
			Util.Ngui_ChildAlpha(m_free_btn.gameObject, false);
		}
	}

	/// <summary>
	/// Each state either waits for input or a callback, or chains at once to another state through
	/// a recursive call.
	/// </summary>
	public void Change_State(REVIVAL_STATE _state)
	{
		m_state = _state;
		switch (_state)
		{
		case REVIVAL_STATE.INIT:
			break;
		case REVIVAL_STATE.INIT_DATA:
			Set_RevivalView();
			Show_Revival();
			Change_State(REVIVAL_STATE.INIT);
			break;
		case REVIVAL_STATE.POPUP_CONFIRM:
			// Popup_EndEvent unsubscribes itself on its first call, so each popup shown here holds
			// one subscription.
			menu_popup.instance.successEvent += Popup_EndEvent;
			if (m_free_type == FREEITEM_TYPE.INVATE)
			{
				Util_Game.Set_KaKaoPopupText(m_free_name.text, true);
			}
			else
			{
				Util_Game.Set_KaKaoPopupText(m_free_name.text, false);
			}
			menu_popup.instance.Set_PopupText(MESSAGE_PSTATE.CONFORM_MESSAGE, Data_NetWork.Instance.popupmessagetext);
			break;
		case REVIVAL_STATE.POPUP_ITEMERROR:
		case REVIVAL_STATE.POPUP_ITEMFREE:
		{
			string message = string.Empty;
			// m_state already holds _state here, which tells the two shared case labels apart.
			if (m_state == REVIVAL_STATE.POPUP_ITEMERROR)
			{
				message = "상대방에게 초대나 주먹 선물을 이미 보낸 상태입니다.\n무료 부활 아이템 사용가능";
			}
			else if (m_free_type == FREEITEM_TYPE.INVATE)
			{
				// A reward index above -1 adds the item named from INV_ITINFO at that index to the
				// message.
				if (Data_NetWork.Instance.frinvdata.INVRIDX > -1)
				{
					int rewardIndex = Data_NetWork.Instance.frinvdata.INVRIDX;
					int[] items = Util.Get_Split(Data_NetWork.Instance.logindata.INV_ITINFO);
					message = string.Format("주먹과 {0}을 받았습니다.\n무료 부활 아이템 사용가능", Util_Game.Get_InvateItemSub(items, rewardIndex));
				}
				else
				{
					message = "주먹을 받았습니다.\n무료 부활 아이템 사용가능";
				}
			}
			else
			{
				message = "무료 부활 아이템 사용가능";
			}
			menu_popup.instance.successEvent += Popup_EndEvent;
			menu_popup.instance.Set_PopupText(MESSAGE_PSTATE.EVENT_MESSAGE, message);
			break;
		}
		case REVIVAL_STATE.POPUP_CHECK:
			if (m_free_type == FREEITEM_TYPE.INVATE)
			{
				Change_State(REVIVAL_STATE.KAKAO_SEND);
			}
			else
			{
				Change_State(REVIVAL_STATE.SERVER_SEND);
			}
			break;
		case REVIVAL_STATE.KAKAO_SEND:
			// Event_Kakao removes itself when it fires, so this subscription lasts for one native
			// result.
			NativeHelper.Instance.nativehelperEvent += Event_Kakao;
			if (m_free_type == FREEITEM_TYPE.INVATE)
			{
				NativeHelper.Instance.Request(KakaoAction.SendMessage);
			}
			else
			{
				NativeHelper.Instance.Request(KakaoAction.SendMessage);
			}
			break;
		case REVIVAL_STATE.KAKAO_COMPLETE:
			// The invite flow still needs its server call after the message, while the message
			// flow has already made it and goes straight to the reward popup.
			if (m_free_type == FREEITEM_TYPE.INVATE)
			{
				Change_State(REVIVAL_STATE.SERVER_SEND);
			}
			else
			{
				Change_State(REVIVAL_STATE.POPUP_ITEMFREE);
			}
			break;
		// Both failure states lead to POPUP_ITEMERROR, whose popup, once confirmed, still grants
		// the revive through Popup_EndEvent.
		case REVIVAL_STATE.KAKAO_ERROR:
			Change_State(REVIVAL_STATE.POPUP_ITEMERROR);
			break;
		case REVIVAL_STATE.SERVER_SEND:
			if (m_free_type == FREEITEM_TYPE.INVATE)
			{
				Network_Mgmt.Instance.param[0] = Data_NetWork.Instance.selectedUserId;
				Network_Mgmt.Instance.Request_Process(NET_STATE.FR_INV, Event_NetWork);
			}
			else
			{
				Network_Mgmt.Instance.param[0] = Data_NetWork.Instance.selectedUserId;
				Network_Mgmt.Instance.Request_Process(NET_STATE.MAIL_PUNCH, Event_NetWork);
			}
			break;
		case REVIVAL_STATE.SERVER_ERROR:
			Change_State(REVIVAL_STATE.POPUP_ITEMERROR);
			break;
		case REVIVAL_STATE.SERVER_COMPLETE:
			if (m_free_type == FREEITEM_TYPE.INVATE)
			{
				Change_State(REVIVAL_STATE.POPUP_ITEMFREE);
			}
			else
			{
				Change_State(REVIVAL_STATE.KAKAO_SEND);
			}
			break;
		case REVIVAL_STATE.ACTIVE_ITEM:
			Hide_Revival();
			BaseGame.chrscript.Set_Revival(1f);
			BaseGame.gamecontrol.Change_GameState(GAME_STATE.GAME);
			BaseGame.isRevival = true;
			BaseGame.sound.Play_MultySound(CM_SOUND.EFF_REVIVAL);
			Util_Game.Plus_WCount(WCOUNT_TYPE.REVIVAL, 1);
			break;
		case REVIVAL_STATE.INACTIVE_ITEM:
			Hide_Revival();
			BaseGame.gamecontrol.Change_GameState(GAME_STATE.GAME_RESULT);
			break;
		}
	}

	private void Set_FreeItem()
	{
		// Taps with no free offer do nothing.
		if (m_free_type != FREEITEM_TYPE.NONE)
		{
			Change_State(REVIVAL_STATE.POPUP_CONFIRM);
		}
	}

	/// <summary>
	/// Records one use of item 599, the item whose price the view shows, then revives.
	/// </summary>
	private void Set_RevivalBtn()
	{
		Util_Game.Plus_GameUseItem(599, 1);
		Change_State(REVIVAL_STATE.ACTIVE_ITEM);
	}

	private void Set_Exit()
	{
		Change_State(REVIVAL_STATE.INACTIVE_ITEM);
	}

	/// <summary>
	/// Event_Minus runs first on every response; success maps to SERVER_COMPLETE and any other
	/// outcome to SERVER_ERROR.
	/// </summary>
	private void Event_NetWork(NET_STATE _state, NET_PROCESS _process)
	{
		Network_Mgmt.Instance.Event_Minus();
		switch (_state)
		{
		case NET_STATE.FR_INV:
			if (_process == NET_PROCESS.SUCCESS)
			{
				Change_State(REVIVAL_STATE.SERVER_COMPLETE);
			}
			else
			{
				Change_State(REVIVAL_STATE.SERVER_ERROR);
			}
			break;
		case NET_STATE.MAIL_PUNCH:
			if (_process == NET_PROCESS.SUCCESS)
			{
				Change_State(REVIVAL_STATE.SERVER_COMPLETE);
			}
			else
			{
				Change_State(REVIVAL_STATE.SERVER_ERROR);
			}
			break;
		}
	}

	/// <summary>
	/// Acts only while the flow is in KAKAO_SEND; results other than SUCCESS or FAIL are dropped
	/// after unsubscribing.
	/// </summary>
	private void Event_Kakao(KAKAO_STATE _state, string _str)
	{
		NativeHelper.Instance.nativehelperEvent -= Event_Kakao;
		if (m_state == REVIVAL_STATE.KAKAO_SEND)
		{
			if (_state == KAKAO_STATE.SUCCESS)
			{
				Change_State(REVIVAL_STATE.KAKAO_COMPLETE);
			}
			else if (_state == KAKAO_STATE.FAIL)
			{
				Change_State(REVIVAL_STATE.KAKAO_ERROR);
			}
		}
	}

	/// <summary>
	/// A declined popup leaves m_state unchanged with no handler attached. Both reward popups add 1
	/// to cntFreeRevival before reviving.
	/// </summary>
	private void Popup_EndEvent(MESSAGE_PSTATE _state, bool _success)
	{
		menu_popup.instance.successEvent -= Popup_EndEvent;
		if (_success)
		{
			switch (m_state)
			{
			case REVIVAL_STATE.POPUP_CONFIRM:
				Change_State(REVIVAL_STATE.POPUP_CHECK);
				break;
			case REVIVAL_STATE.POPUP_ITEMERROR:
			case REVIVAL_STATE.POPUP_ITEMFREE:
				BaseGame.cntFreeRevival++;
				Change_State(REVIVAL_STATE.ACTIVE_ITEM);
				break;
			}
		}
	}

	/// <summary>
	/// Checks once per frame for up to 5 seconds of accumulated frame time; on timeout or error the
	/// image from Get_NormalImg is shown. The request is disposed on both paths.
	/// </summary>
	private IEnumerator load_Image(UITexture _obj, string _img_url)
	{
		WWW www = new WWW(_img_url);
		float elapsedTime = 0f;
		while (!www.isDone)
		{
			elapsedTime += Time.deltaTime;
			if (elapsedTime >= 5f)
			{
				break;
			}
			yield return null;
		}
		if (!www.isDone || !string.IsNullOrEmpty(www.error))
		{
			_obj.mainTexture = Util_Game.Get_NormalImg();
			www.Dispose();
			yield break;
		}
		_obj.mainTexture = www.texture;
		www.Dispose();
		www = null;
		yield return null;
	}
}
