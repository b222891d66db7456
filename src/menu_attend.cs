/*
 * Runs the daily attendance panel as a small state machine. Init_Attend asks the server for
 * attendance data, and a successful reply moves to VIEW. VIEW fills the day slots, shows the panel
 * and refreshes the top panel. When a reward is due it also shows a popup and checks pet unlocks,
 * then settles in INIT. Exit_Attend leads to EXIT, which hides the panel, drops the attendance
 * data and returns to the main menu.
 */
using UnityEngine;

public class menu_attend : MonoBehaviour
{
	public GameObject[] gameobj;
	public GameObject intdicateobj;
	
	public void Show_Attend()
	{
		Util.Move_Panel(gameObject, true, false);
	}
	
	private void Exit_Attend()
	{
		Change_State(ATTEND_STATE.EXIT);
	}
	
	private void Hide_Attend()
	{
		Util.Move_Panel(gameObject, false, false);
		Data_NetWork.Instance.attrwdata = null;
		
		if(Application.loadedLevel == (int)LEVEL_TYPE.MAIN)
		{
			BaseGame.uicontrol.Set_UiActive(gameObject.name, false);
		}
	}
	
	private void Init_Attend()
	{
		Change_State(ATTEND_STATE.SERVER_LOAD);
	}
	
	private void Set_Attend()
	{
		// Clears the login flag, then reads ATDC, today's zero-based slot index.
		Data_NetWork.Instance.logindata.ATRW = false;
		int _Index = Data_NetWork.Instance.attrwdata.ATDC;
		
		AT_INFO[] _ATInfo = new AT_INFO[Data_NetWork.Instance.attrwdata.AT.Count];
		
		int i = 0;
		// Entries are placed by their DAY value, not by list order, so each DAY must lie in
		// 0..Count-1 and gameobj may not hold more slots than there are entries.
		foreach(var info in Data_NetWork.Instance.attrwdata.AT)
		{
			i = info.DAY;
			_ATInfo[i] = info;
		}
		
		for(i = 0;i < gameobj.Length;i++)
		{
			UISprite _sprite = ObjectTools.findChild(gameobj[i], "01_invate_item_img").GetComponent<UISprite>();
			UISprite _check = ObjectTools.findChild(gameobj[i], "00_invate_item_check").GetComponent<UISprite>();
			UILabel _text = ObjectTools.findChild(gameobj[i], "02_invate_item_counttext").GetComponent<UILabel>();
			UILabel _count = ObjectTools.findChild(gameobj[i], "02_invate_item_count").GetComponent<UILabel>();
			UILabel _value = ObjectTools.findChild(gameobj[i], "02_invate_item_value").GetComponent<UILabel>();
			
			_sprite.spriteName = Util_Game.Get_ItemSpriteName(_ATInfo[i].ID);
			_value.text = string.Format("{0}", _ATInfo[i].CNT);
			
			// Days up to and including today show the check mark. E.g. ATDC 2 checks slots 0, 1
			// and 2, and the branch below highlights slot 2.
			if(i > _Index)
			{
				_check.alpha = 0;
			}
			else 
			{
				_check.alpha = 1;
			}
			
			if(i == _Index)
			{
				_count.color = Util.Get_Color(54.0f, 53.0f, 12.0f);
				_text.color = Util.Get_Color(54.0f, 53.0f, 12.0f);
				_value.color = Util.Get_Color(54.0f, 53.0f, 12.0f);
			}
			else 
			{
				_count.color = Color.white;
				_text.color = Color.white;
				_value.color = Util.Get_Color(3.0f, 224.0f, 250.0f);
			}
		}
		
		Vector3 _pos = gameobj[_Index].transform.localPosition;
		// The indicator sits 100 units above today's slot.
		_pos.y += 100;
		intdicateobj.transform.localPosition = _pos;
		
		if(Data_NetWork.Instance.attrwdata.ATRW)
		{
			// The reward item is added locally only when the attendance reply's ATRW flag is set.
			Util_Game.Plus_GetItem(_ATInfo[_Index].ID, _ATInfo[_Index].CNT);
		}
	}
	
	public void Change_State(ATTEND_STATE _state)
	{
		switch(_state)
		{
			case ATTEND_STATE.INIT:
				break;
				
			case ATTEND_STATE.SERVER_LOAD:
				Network_Mgmt.Instance.Request_Process(NET_STATE.ACC_ATTRW, Event_NetWork);
				break;
				
			case ATTEND_STATE.VIEW:
				Set_Attend();
				Show_Attend();
				Util.SendMessage_UiPanel("10_menu_top","Init_Top");	
				if(Data_NetWork.Instance.attrwdata.ATRW)
				{
					int _Index = Data_NetWork.Instance.attrwdata.ATDC;
					int _itemid = Data_NetWork.Instance.attrwdata.AT[_Index].ID;
					int _itemvalue = Data_NetWork.Instance.attrwdata.AT[_Index].CNT;
					
					string _str = string.Format(Text_Game.text[TEXT_DEF.TEXT_004], Util_Game.Get_ItemName(_itemid), _itemvalue, Text_Game.Get_Unit(_itemid));
					menu_popup.instance.Set_PopupText(MESSAGE_PSTATE.ONLY_MESSAGE, _str);
					// The pet unlock check receives the number of attended days, one more than the
					// zero-based index.
					Util_Game.Check_PetUnlock(PCOUNT_TYPE.ATTEND, _Index + 1);
				}
				Change_State(ATTEND_STATE.INIT);
				break;
				
			case ATTEND_STATE.EXIT:
				Hide_Attend();
				BaseGame.menucontrol.Change_MenuState(GAME_STATE.MENU_MAIN);
				break;
		}
	}
	
	private void Event_NetWork(NET_STATE _state, NET_PROCESS _process)
	{
		// The pending-request count is lowered for every reply, whatever its state or result. On
		// failure the panel is never shown.
		Network_Mgmt.Instance.Event_Minus();
		switch(_state)
		{
			case NET_STATE.ACC_ATTRW:
				if(_process == NET_PROCESS.SUCCESS)
				{
					Change_State(ATTEND_STATE.VIEW);
				}
				break;
		}
	}
} // class_end
