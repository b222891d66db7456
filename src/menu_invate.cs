/*
 * Shows the friend invitation panel: reward tier gauges from the login data and a paged list of
 * friends to invite, and runs an invite through a confirm popup, a Kakao message and a server
 * request. Init_Invate resets the paging counters and enters SET_DATA, which builds the first page
 * and shows the panel; dragging the list past one end adds the next page. Send_Message from a list
 * row starts an invite, and Change_State moves it along as the popup, native and network callbacks
 * arrive, each callback unsubscribing itself on its first call. m_item holds the row being invited
 * for the whole flow.
 */
using UnityEngine;
using System.Collections.Generic;

public class menu_invate : MonoBehaviour {
	
	INVATE_STATE m_state;
	private List<GameObject> m_itemlist = new List<GameObject>();
	public GameObject m_item_obj;

	public UILabel m_invate_cnt;
	public UISlider m_invate_slider;
	public UISprite[] m_complite_img;
	public UILabel[] m_gauge_label;
	public UILabel[] m_item_label;
	
	public UIGrid m_grid;
	public UIDraggablePanel m_dragablepanel;
	private item_invate m_item;
	
	/// <summary>
	/// Page size; update_item_cnt is the end index of the page being built and current_item_cnt the
	/// number of rows built so far.
	/// </summary>
	private int updatemax_item_cnt = 10;
	private int update_item_cnt = 0;
	private int current_item_cnt = 0;

	private List<Friend> invatefriends;
	
	private static menu_invate _instance;
	/// <summary>
	/// Found lazily with FindObjectOfType; Hide_Invate clears it so the next access searches again.
	/// </summary>
	public static menu_invate Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(menu_invate)) as menu_invate;
			}
			return _instance;
		}
	}

	void OnDestroy()
	{
	}
	
	public void Show_Invate()
	{
		Util.Move_Panel(this.gameObject,true,true);
	}
	
	void Hide_Invate()
	{
		// Drops the handler Init_Invate added, so a later Init_Invate does not subscribe it twice.
		m_dragablepanel.onDragFinished -= onDragFinished;
		Util_Game.Init_itemList(m_itemlist);
		Util.Move_Panel(this.gameObject,false,true);
		
		_instance = null;
		
		if(Application.loadedLevel == (int)GAME_STATE.TITLE)
		{
			BaseGame.uicontrol.Set_UiActive(this.gameObject.name,false);
		}
	}

	void onDragFinished()
	{
		// Only a negative y offset loads more, and only once the page being built is complete,
		// that is, current_item_cnt has reached update_item_cnt.
		Vector3 constraint = m_dragablepanel.panel.CalculateConstrainOffset(m_dragablepanel.bounds.min, m_dragablepanel.bounds.max);
		if (constraint.y > 0f)
		{
			// 마지막 향해서 갈때
		}
		else if (constraint.y < 0f)
		{
			// 처음으로 향해서 갈때
			if(current_item_cnt == update_item_cnt)
				Create_Friitem();
		}
	}
	
	void Init_invatefriends()
	{
		// The list is built from the Kakao friends together with the saved invite records, which
		// ERROR_KAKAO extends on INVITE_OVERLIMIT.
		invatefriends = Util_Game.Get_Friend(KakaoFriends.Instance.friends, SaveLoad.instance.Get_InvateInfo());
	}

	public INVATE_STATE Get_State()
	{
		return m_state;
	}
	
	public void Send_Message(item_invate _item)
	{
		// The row is kept for the whole invite flow; later states read its user id and update its
		// send button.
		m_item = _item;
		Change_State(INVATE_STATE.POPUP_INVATE);
	}

	public void Init_Invate()
	{
		updatemax_item_cnt = 10;
		update_item_cnt = 0;
		current_item_cnt = 0;

		m_dragablepanel.onDragFinished += onDragFinished;
		m_dragablepanel.transform.localPosition = new Vector3(0,-13,-0.5f);
		m_dragablepanel.repositionClipping = true;
		
		Change_State(INVATE_STATE.SET_DATA);
	}
	
	public void Change_State(INVATE_STATE _state)
	{
		m_state = _state;
		switch(_state)
		{
		case INVATE_STATE.INIT :
			break;
		case INVATE_STATE.SET_DATA :
			Init_invatefriends();
			// Clears rows from an earlier opening before the first page is built.
			Util_Game.Init_itemList(m_itemlist);
			
			Set_MenuInvate();
			Create_Friitem();
			Change_State(INVATE_STATE.VIEW);
			break;
		case INVATE_STATE.POPUP_INVATE :
			// Popup_EndEvent removes itself when the popup answers, so it is added again for each
			// invite.
			menu_popup.instance.successEvent += Popup_EndEvent;
			Util_Game.Set_KaKaoPopupText(m_item.m_data.nickname,true);
			menu_popup.instance.Set_PopupText(MESSAGE_PSTATE.CONFORM_MESSAGE,Data_NetWork.Instance.popupmessagetext);
			break;
		case INVATE_STATE.KAKAO_SEND :
			NativeHelper.Instance.nativehelperEvent += Event_Kakao;
			// The target id is set here for the Kakao request and again in SERVER_SEND;
			// ERROR_KAKAO reads it when recording an over-limit invite.
			Data_NetWork.Instance.selectedUserId = m_item.m_data.userid;
			NativeHelper.Instance.Request(KakaoAction.SendMessage);
			break;
		case INVATE_STATE.SERVER_SEND :
			Data_NetWork.Instance.selectedUserId = m_item.m_data.userid;
			Network_Mgmt.Instance.Request_Process(NET_STATE.FR_INV,Event_NetWork);
			break;
		case INVATE_STATE.COMPLETE_SERVER :
			m_item.Set_SendBtn(false);
			Set_MenuInvate();
			Util.SendMessage_UiPanel("10_menu_top","Show_Top");
			// INVRIDX above -1 names the reward tier reached by this invite; its item text comes
			// from the same INV_ITINFO list as the gauge labels.
			if(Data_NetWork.Instance.frinvdata.INVRIDX > -1)
			{
				int index = Data_NetWork.Instance.frinvdata.INVRIDX;
				int[] invateitems = Util.Get_Split(Data_NetWork.Instance.logindata.INV_ITINFO);
				string message = string.Format("주먹과 보상을 받았습니다.\n[{0}]",Util_Game.Get_InvateItemSub(invateitems,index));
				menu_popup.instance.Set_PopupText(MESSAGE_PSTATE.ONLY_MESSAGE,message);
			}else
			{
				string message = string.Format("주먹을 받았습니다.");
				menu_popup.instance.Set_PopupText(MESSAGE_PSTATE.ONLY_MESSAGE,message);
			}
			Change_State(INVATE_STATE.INIT);
			break;
		case INVATE_STATE.COMPLETE_KAKAO :
			Change_State(INVATE_STATE.SERVER_SEND);
			break;
		case INVATE_STATE.ERROR_KAKAO :
			menu_popup.instance.Set_PopupText(MESSAGE_PSTATE.ONLY_MESSAGE,Text_Game.Kakao_ErrorMgs((KAKAO_STATUS)NativeHelper.error.status));
			// The send button is disabled for statuses from NO_FRIEND to NOT_FRIEND and for
			// INVITE_OVERLIMIT or above; only exactly INVITE_OVERLIMIT also records the user with
			// the current time in the saved invite info.
			if((NativeHelper.error.status <= (int)KAKAO_STATUS.NOT_FRIEND && NativeHelper.error.status >= (int)KAKAO_STATUS.NO_FRIEND)
			   || NativeHelper.error.status >= (int)KAKAO_STATUS.INVITE_OVERLIMIT)
		   	{
				m_item.Set_SendBtn(false);
			}
			
			if(NativeHelper.error.status == (int)KAKAO_STATUS.INVITE_OVERLIMIT){
				long nowTime = Util.Get_NowTime();
				Util_Game.ADD_InvateInfo(SaveLoad.instance.Get_InvateInfo(),Data_NetWork.Instance.selectedUserId,nowTime);
			}
			Change_State(INVATE_STATE.INIT);
			break;
		case INVATE_STATE.VIEW :
			Show_Invate();
			Change_State(INVATE_STATE.INIT);
			break;
		}
	}

	void Event_Kakao(KAKAO_STATE _state , string _str)
	{
		NativeHelper.Instance.nativehelperEvent -= Event_Kakao;
		// Acts only while in KAKAO_SEND; in any other state, or for another KAKAO_STATE, the state
		// is left unchanged.
		switch(m_state)
		{
		case INVATE_STATE.KAKAO_SEND :
			if(_state == KAKAO_STATE.SUCCESS)
			{
				Change_State(INVATE_STATE.COMPLETE_KAKAO);
			}
			else if(_state == KAKAO_STATE.FAIL)
			{
				Change_State(INVATE_STATE.ERROR_KAKAO);
			}
			break;
		}
	}

	void Event_NetWork(NET_STATE _state , NET_PROCESS _process)
	{
		Network_Mgmt.Instance.Event_Minus();
		
		switch(_state)
		{
			case NET_STATE.FR_INV :
			// Only success moves on; on any other result m_state stays SERVER_SEND.
			if(_process == NET_PROCESS.SUCCESS)
			{
				Change_State(INVATE_STATE.COMPLETE_SERVER);
			}
			break;
		}
	}

	void Popup_EndEvent(MESSAGE_PSTATE _state, bool _success)
	{
		menu_popup.instance.successEvent -= Popup_EndEvent;
		switch(m_state)
		{
		case INVATE_STATE.POPUP_INVATE:
			if(_success)
			{
				Change_State(INVATE_STATE.KAKAO_SEND);
			}
			else
			{
				Change_State(INVATE_STATE.INIT);
			}
			break;
		}
	}
	
	public void Set_MenuInvate()
	{
		// INV_INFO holds the friend count of each tier, the last taken as the maximum, and
		// INV_ITINFO the reward data; the label arrays need one entry per tier.
		int[] invates = Util.Get_Split(Data_NetWork.Instance.logindata.INV_INFO);
		int[] invateitems = Util.Get_Split(Data_NetWork.Instance.logindata.INV_ITINFO);
		
		for(int i = 0; i < invates.Length; i++)
		{
			m_gauge_label[i].text = string.Format("{0}명",invates[i]);
			m_item_label[i].text = string.Format("{0}명: {1}",invates[i],Util_Game.Get_InvateItemSub(invateitems,i));
		}
		
		int max = invates[invates.Length - 1];
		int current = Data_NetWork.Instance.invate_cnt;
		
		m_invate_cnt.text = string.Format("초대한 친구: [ffff00]{0}명[-]",current);
		if(current >= max)
			m_invate_slider.sliderValue = 1;
		else
		{ 
			// Up to the second tier the slider reads current/(max - second tier); above it, it rises
			// evenly from there to 1 at max. Worked example: with tiers 5,10,20,30, current 4 reads
			// 4/(30-10) = 0.2, 10 reads 0.5 and 20 reads 0.75.
			float low = (float)invates[1] / (float)(max - invates[1]);
			if(current > invates[1])
				m_invate_slider.sliderValue = low + (1f - low) * (current - invates[1]) / (float)(max - invates[1]);
			else
				m_invate_slider.sliderValue = (float)current / (float)(max - invates[1]);
		}
		
		// Four tiers are always marked, so INV_INFO needs at least four values.
		Set_InvateItem(0,current,invates[0]);
		Set_InvateItem(1,current,invates[1]);
		Set_InvateItem(2,current,invates[2]);
		Set_InvateItem(3,current,invates[3]);
	}

	bool Check_Friitem()
	{
		// Example: with 23 friends, pages end at 10, 20 and 23; once 23 rows exist it returns
		// false and Create_Friitem adds nothing.
		if(invatefriends.Count > current_item_cnt + updatemax_item_cnt)
		{
			update_item_cnt = current_item_cnt + updatemax_item_cnt;
		}
		else
		{
			update_item_cnt = invatefriends.Count;
		}
		
		if(invatefriends.Count > current_item_cnt)
		{
			return true;
		}
		return false;
	}
	
	void Create_Friitem()
	{
		bool complete = Check_Friitem();
		
		if(!complete)
			return;
		
	
		for(int i = current_item_cnt; i < update_item_cnt; i++)
		{
			GameObject item = (GameObject)Instantiate(m_item_obj);
			item.transform.parent = m_grid.transform;
			// Rows are placed by index times the cell height, and m_grid.Reposition lays the whole
			// grid out again after the page.
			item.transform.localPosition = new Vector3(0,i * m_grid.cellHeight,-0.1f);
			item.transform.localScale = Vector3.one;
			item.transform.name = string.Format("invate_item_{0}",m_itemlist.Count);
			item_invate item_script = item.GetComponent<item_invate>();
			item_script.Set_MessageItem(invatefriends[i]);
			m_itemlist.Add(item);
			
			current_item_cnt = m_itemlist.Count;
		}
		m_grid.Reposition();
	}
	
	void Set_InvateItem(int _index, int _current, int _invatecnt)
	{
		// A tier is finished once the invite count reaches its friend count; MakePixelPerfect
		// resizes the sprite to the newly set image.
		if(_current >= _invatecnt)
		{
			m_complite_img[_index].spriteName = "reward_font_finished";
			m_complite_img[_index].color = Util.Get_Color(123f,255f,44f);
		}
		else
		{
			m_complite_img[_index].spriteName = "reward_font_ing";
			m_complite_img[_index].color = Util.Get_Color(82f,237f,244f);
		}
		
		m_complite_img[_index].MakePixelPerfect();
	}
}
