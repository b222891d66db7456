/*
 * Fills the weekly mission panel and claims its rewards. Init_Mission reads one saved entry per
 * row in gameobj and sets the title, subtitle, progress gauge, reward icon and count, check mark,
 * and whether the get button works. The saved check value encodes progress: zero or more is the
 * current count, -1 means complete with a reward to claim, and any other negative value shows a
 * full gauge with the button disabled. Pressing a row's get button sends ACC_ACHRW for that row.
 * On success the code shows a popup, sets the row's check to -2, saves, and redraws.
 */
using UnityEngine;

public class menu_wmission : MonoBehaviour {

	#region local variable

	int m_select_section = 0;
	bool m_wmission_active = false;

	#endregion

	#region external object variable

    public GameObject[] gameobj;

	#endregion

	#region init functions
	
	public void Show_Mission() {
		m_wmission_active = true;
		Init_Mission ();
		Util.Move_Panel(this.gameObject, true);
	}
	
	void Hide_Mission() {
		m_wmission_active = false;
		BaseGame.sound.Play_MultySound(CM_SOUND.EFF_BUTTON);
		Util.Move_Panel(this.gameObject, false);

		// Scene 2 is the in-game scene, where closing the panel must also tell uicontrol that it
		// is no longer active.
		if (Application.loadedLevel == 2) // InGame
		{
			BaseGame.uicontrol.Set_UiActive(this.gameObject.name, false);
		}
	}

	void Init_Mission() {

        UISprite check_sprite, disable_sprite;     UILabel title_label, sub_label, gauge_label;  UISlider sld;
        UISprite item_sprite; UILabel item_label;   UIButton btn;

		bool isSuccess = false;	int[] arr;
		Weekms_Info[] info = SaveLoad.instance.Get_WeekInfo();

		int max_check = 0;
		// The loop runs to gameobj.Length, so Get_WeekInfo must return at least that many entries.
		for(int i = 0;  i <  gameobj.Length ; i ++)
		{
			// As used below: arr[0] picks the title, arr[1] the subtitle, arr[2] is the target
			// count, arr[3] the reward item and arr[4] the reward count.
			arr = info[i].data;			max_check = arr[2]; 
			check_sprite = ObjectTools.findChild( gameobj[i],"01_mission_state_check").GetComponent<UISprite>();
			btn = ObjectTools.findChild( gameobj[i],"10_mission_btn_get").GetComponent<UIButton>();
			disable_sprite = ObjectTools.findChild( gameobj[i],"06_mission_btn_disable").GetComponent<UISprite>();

			title_label = ObjectTools.findChild( gameobj[i],"03_mission_title_text").GetComponent<UILabel>();
			sub_label = ObjectTools.findChild( gameobj[i],"04_mission_sub_text").GetComponent<UILabel>();
			gauge_label = ObjectTools.findChild( gameobj[i],"05_mission_gauge_value").GetComponent<UILabel>();
			sld = ObjectTools.findChild( gameobj[i],"05_mission_gauge").GetComponent<UISlider>();

			item_sprite = ObjectTools.findChild( gameobj[i],"07_mission_item_img").GetComponent<UISprite>();
			item_label = ObjectTools.findChild(gameobj[i],"07_mission_item_value").GetComponent<UILabel>();
			
			title_label.text =	Text_Game.Get_WeekMissionTitle(arr[0]); 
			sub_label.text = Text_Game.Get_WeekMissionSub(arr[1], max_check);

			// Examples with a target of 10: check 3 shows "3/10" with the slider at 0.3 and the
			// button disabled; check -1 shows "10/10" with the button enabled; check -2 shows
			// "10/10" with the button disabled.
			if(info[i].check < 0)
			{
				gauge_label.text = string.Format("{0}/{1}",max_check,max_check);
				sld.sliderValue = (float)max_check/ (float)max_check;
				
				if(info[i].check == -1)
				{	isSuccess = true;
					Set_GetBtnData(btn,disable_sprite,isSuccess);
				}
				else
				{	Set_GetBtnData(btn,disable_sprite,false);
				}
			}
			else
			{
				gauge_label.text = string.Format("{0}/{1}",info[i].check,max_check);
				sld.sliderValue = (float)info[i].check/ (float)max_check;
				Set_GetBtnData(btn,disable_sprite,false);
			}

			// The check mark follows the saved success flag on its own, separately from the check
			// value that drives the gauge and button.
			Set_SuccessData(check_sprite, info[i].success);	

			item_sprite.spriteName = Util_Game.Get_ItemSpriteName(arr[3]);	
			item_label.text = string.Format("x{0}",arr[4]);
		}
	}
	
	void Set_Button()
	{
	}

	void Set_SuccessData(UISprite _img, bool _isSuccess)
	{
		if(_isSuccess)
		{	_img.alpha = 1.0f;
		}
		else
		{	_img.alpha = 0.0f;
		}

		_img.MakePixelPerfect();
	}

	/// <summary>
	/// A disabled button gets a half-transparent overlay; an enabled one has its overlay fully
	/// hidden.
	/// </summary>
	void Set_GetBtnData(UIButton _button,UISprite _disable_img, bool _isActive)
	{
		if(_isActive)
		{
			_disable_img.alpha = 0.0f;
			_button.isEnabled = true;
		}
		else
		{
			_disable_img.alpha = 0.5f;
			 _button.isEnabled = false;
		}
	}


	#endregion
	
	#region event contorller

	/// <summary>
	/// These five handlers map rows 0 to 4 onto Set_GetBtn.
	/// </summary>
	void Set_GetBtn_01() { Set_GetBtn (0); }
	void Set_GetBtn_02() { Set_GetBtn (1); }
	void Set_GetBtn_03() { Set_GetBtn (2); }
	void Set_GetBtn_04() { Set_GetBtn (3); }
	void Set_GetBtn_05() { Set_GetBtn (4); }

    /// <summary>
    /// Only a row whose check is -1 sends a request. Clicks on rows still in progress, or on rows
    /// already claimed (-2), are ignored.
    /// </summary>
    void Set_GetBtn(int _index)
    {
        if( SaveLoad.instance.Get_WeekInfo(_index).check == -1)
        {   m_select_section = _index;
            Change_State ( WMISSION_STATE.SERVER_GETITEM);   }
    }

	#endregion

	#region change states

	public void Change_State(WMISSION_STATE _state) {
		switch(_state) 
		{
		case WMISSION_STATE.SERVER_GETITEM :
            // The server receives the row index as text in param[0].
            Network_Mgmt.Instance.param[0] = m_select_section.ToString();
			Network_Mgmt.Instance.Request_Process(NET_STATE.ACC_ACHRW, Event_NetWork);
			break;
			
		case WMISSION_STATE.SERVER_SUCCESS :
			// If GOT is true, TEXT_005 is shown. Otherwise, if an item with ITID above 0 came
			// back, its name, count and unit fill TEXT_004 and the top bar is refreshed. In every
			// success case the row becomes -2 and is saved, so it cannot be claimed again.
			if(Data_NetWork.Instance.achrwdata.GOT)
			{
				menu_popup.instance.Set_PopupText(MESSAGE_PSTATE.ONLY_MESSAGE,Text_Game.text[TEXT_DEF.TEXT_005]);
			}
			else if(Data_NetWork.Instance.achrwdata.SHOPDATA.ITID > 0)
			{
				string temptext = string.Format(Text_Game.text[TEXT_DEF.TEXT_004],
				                                Util_Game.Get_ItemName(Data_NetWork.Instance.achrwdata.SHOPDATA.ITID),
				                                Data_NetWork.Instance.achrwdata.SHOPDATA.ITCNT,
				                                Text_Game.Get_Unit(Data_NetWork.Instance.achrwdata.SHOPDATA.ITID));
				
				menu_popup.instance.Set_PopupText(MESSAGE_PSTATE.ONLY_MESSAGE,temptext);
				Util.SendMessage_UiPanel("10_menu_top","Init_Top");
			}
			SaveLoad.instance.Get_WeekInfo(m_select_section).check = -2;
			SaveLoad.instance.Save_Data();

            Init_Mission();

			break;
		// A failed request changes nothing, so the row stays at -1 and can be claimed again.
		case WMISSION_STATE.SERVER_FAIL :
			break;
		}
	}

	#endregion

	#region callback

	void Event_NetWork(NET_STATE _state, NET_PROCESS _process)
	{
        // Event_Minus runs for every callback, before the state is checked.
        Network_Mgmt.Instance.Event_Minus();

		switch (_state) {
		case NET_STATE.ACC_ACHRW:
			if(_process == NET_PROCESS.SUCCESS)
				Change_State (WMISSION_STATE.SERVER_SUCCESS);
			else
				Change_State (WMISSION_STATE.SERVER_FAIL);
			
			break;
		}
	}
	#endregion
}
