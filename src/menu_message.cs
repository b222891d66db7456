/*
 * Runs the mailbox as a small state machine in which Change_State records m_state and starts that
 * step's network request, popup or Kakao message. Init_Message asks for the mail list, and its
 * reply builds the rows and slides the panel in. Get_Message and Send_Message store the pressed
 * row in m_item, which the later steps and callbacks read, so a second action started before the
 * first ends replaces it. Replying runs POPUP_SEND, Popup_EndEvent, SERVER_PUNCH, Event_NetWork,
 * KAKAO_SEND and then Event_Kakao. Each callback unsubscribes itself, and the chain ends in WAIT.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Mailbox panel: lists the mails from the server as item_message rows, takes a mail's gift, and
/// sends a fist back to the friend who sent it.
/// </summary>
public class menu_message : MonoBehaviour {
	
	/// <summary>
	/// The current step. Popup_EndEvent and Event_Kakao act only while it still matches their step,
	/// so a report that arrives after the state has moved on changes nothing.
	/// </summary>
	MESSAGE_STATE m_state;
	/// <summary>
	/// Rows made by Create_Messageitem; its Count at each insertion gives a new row's position and
	/// name suffix.
	/// </summary>
	private List<GameObject> m_itemlist = new List<GameObject>();
	public GameObject m_item_obj;
	public UIGrid m_grid;
	/// <summary>
	/// Row of the mail being taken or answered; it must be set before SERVER_RECV, POPUP_SEND,
	/// SERVER_PUNCH or KAKAO_SEND reads it.
	/// </summary>
	private item_message m_item;
	
	private static menu_message _instance;
	public static menu_message Instance {
		get {
			if (_instance == null) {
				// Looked up only while no instance is cached.
				_instance = FindObjectOfType(typeof(menu_message)) as menu_message;
			}
			return _instance;
		}
	}
	
	public void Show_Message()
	{
		Util.Move_Panel(this.gameObject,true,true);
	}
	
	void Hide_Message()
	{
		Util_Game.Init_itemList(m_itemlist);
		Util.Move_Panel(this.gameObject,false,true);
		BaseGame.uicontrol.Set_UiActive(this.gameObject.name,false);
	}
	
	public MESSAGE_STATE Get_State()
	{
		return m_state;
	}
	
	public void Init_Message()
	{
		Change_State(MESSAGE_STATE.SERVER_LIST);
	}
	
	public void Get_Message(item_message _item)
	{
		m_item = _item;
		Change_State(MESSAGE_STATE.SERVER_RECV);
	}
	
	public void Send_Message(item_message _item)
	{
		m_item = _item;
		Change_State(MESSAGE_STATE.POPUP_SEND);
	}
	
	public void Change_State(MESSAGE_STATE _state)
	{
		m_state = _state;
		switch(_state)
		{
		case MESSAGE_STATE.WAIT :
			break;
		case MESSAGE_STATE.SERVER_LIST :
			Network_Mgmt.Instance.Request_Process(NET_STATE.MAIL_LIST,Event_NetWork);
			break;
		case MESSAGE_STATE.SERVER_RECV :
			// The mail's KEY tells the server which mail to take.
			Network_Mgmt.Instance.param[0] = m_item.m_data.KEY.ToString();
			Network_Mgmt.Instance.Request_Process(NET_STATE.MAIL_RECV,Event_NetWork);
			break;
		case MESSAGE_STATE.POPUP_SEND :
			// Subscribed before the popup opens; Popup_EndEvent removes itself on its first call.
			menu_popup.instance.successEvent += Popup_EndEvent;
			Util_Game.Set_KaKaoPopupText(m_item.m_nickname.text,false);
			menu_popup.instance.Set_PopupText(MESSAGE_PSTATE.CONFORM_MESSAGE,Data_NetWork.Instance.popupmessagetext);
			break;
		case MESSAGE_STATE.SERVER_PUNCH :
			// The MAIL_PUNCH callback records selectedUserId as the friend sent to.
			Data_NetWork.Instance.selectedUserId = m_item.m_data.FID;
			Network_Mgmt.Instance.param[0] = m_item.m_data.FID;
			Network_Mgmt.Instance.Request_Process(NET_STATE.MAIL_PUNCH,Event_NetWork);
			break;
		case MESSAGE_STATE.KAKAO_SEND :
			// The row's send button is turned off before the Kakao request is made.
			m_item.Set_SendBtn(false);
			// Event_Kakao unsubscribes on the first report it gets.
			NativeHelper.Instance.nativehelperEvent += Event_Kakao;
			NativeHelper.Instance.Request(KakaoAction.SendMessage);
			break;
		}
	}
	
	void Create_Messageitem()
	{
		Util_Game.Init_itemList(m_itemlist);
		
		foreach(MAIL_DATA _data in Data_NetWork.Instance.maillist.M)
		{
			GameObject item = (GameObject)Instantiate(m_item_obj);
			item.transform.parent = m_grid.transform;
			// Rows stack by index: the third mail (Count 2) is placed at y = 2 * cellHeight, and
			// Reposition then lays out the grid.
			item.transform.localPosition = new Vector3(0,m_itemlist.Count * m_grid.cellHeight,-0.1f);
			item.transform.localScale = Vector3.one;
			item.transform.name = string.Format("message_item_{0}",m_itemlist.Count);
			item.GetComponent<item_message>().Set_MessageItem(_data);
			m_itemlist.Add(item);
		}
		m_grid.Reposition();
	}
	
	void Remove_Messageitem()
	{
		// Only the row of the mail just taken is dropped; the rest of the list stays.
		m_itemlist.Remove(m_item.gameObject);
		Destroy(m_item.gameObject);
		m_grid.Reposition();
		
		Util.SendMessage_UiPanel("10_menu_top","Init_Top");
		// The bottom bar's mail badge follows MAILCNT.
		Data_NetWork.Instance.logindata.MAILCNT--;
		Util.SendMessage_UiPanel("11_menu_bottom","Init_Bottom");
	}
	
	void Event_NetWork(NET_STATE _state , NET_PROCESS _process)
	{
		// Runs for every reply, whatever its state or result.
		Network_Mgmt.Instance.Event_Minus();
		
		switch(_state)
		{
		case NET_STATE.MAIL_LIST :
			if(_process == NET_PROCESS.SUCCESS)
			{
				Create_Messageitem();
				Show_Message();
			}
			// A failed list request still returns to WAIT, but the panel is not shown.
			Change_State(MESSAGE_STATE.WAIT);
			break;
		case NET_STATE.MAIL_RECV :
			if(_process == NET_PROCESS.SUCCESS)
			{
				Remove_Messageitem();
			}
			Change_State(MESSAGE_STATE.WAIT);
			break;
		case NET_STATE.MAIL_PUNCH :
			if(_process == NET_PROCESS.SUCCESS)
			{
				// The Kakao message is sent only after the server accepts the fist.
				Change_State(MESSAGE_STATE.KAKAO_SEND);
			}
			else
			{
				Change_State(MESSAGE_STATE.WAIT);
			}
			break;
		}
	}
	
	void Event_Kakao(KAKAO_STATE _state , string _str)
	{
		NativeHelper.Instance.nativehelperEvent -= Event_Kakao;
		if(m_state == MESSAGE_STATE.KAKAO_SEND)
		{
			if(_state == KAKAO_STATE.FAIL)
			{
				// The Kakao error status becomes the text of a message-only popup.
				menu_popup.instance.Set_PopupText(MESSAGE_PSTATE.ONLY_MESSAGE,Text_Game.Kakao_ErrorMgs((KAKAO_STATUS)NativeHelper.error.status));
			}
			Change_State(MESSAGE_STATE.WAIT);
		}
	}
	
	void Popup_EndEvent(MESSAGE_PSTATE _state, bool _success)
	{
		menu_popup.instance.successEvent -= Popup_EndEvent;
		// A popup answer that arrives after the state has left POPUP_SEND is ignored.
		if(m_state == MESSAGE_STATE.POPUP_SEND)
		{
			if(_success)
			{
				Change_State(MESSAGE_STATE.SERVER_PUNCH);
			}
			else
			{
				Change_State(MESSAGE_STATE.WAIT);
			}
		}
	}
}
