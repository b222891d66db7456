using UnityEngine;

/// <summary>
/// Option panel ("15_menu_option"): music, effect, push and visual switches (saved option[]),
/// the tutorial replay, logout and withdrawal. Menu_Popup reports only the Yes of those three
/// asks, so the panel listens while it is shown.
/// </summary>
public class menu_option : MonoBehaviour
{
	// 켜짐 표시, option[] 순서: [0] 음악, [1] 효과음, [2] 푸시, [3] 연출
	public UISprite[] m_check;

	public void Show_Option()
	{
		Init_Option();
		menu_popup.instance.successEvent += Popup_EndEvent;
		Util.Move_Panel(this.gameObject, true, true);
	}

	void Hide_Option()
	{
		menu_popup.instance.successEvent -= Popup_EndEvent;
		Util.Move_Panel(this.gameObject, false, true);
		BaseGame.uicontrol.Set_UiActive(this.gameObject.name, false);
	}

	void Init_Option()
	{
		for (int i = 0; i < m_check.Length; i++)
		{
			m_check[i].alpha = SaveLoad.instance.Get_Data().option[i] ? 1.0f : 0.0f;
		}
	}

	void Set_Switch(int _index)
	{
		SaveLoad.instance.Get_Data().option[_index] = !SaveLoad.instance.Get_Data().option[_index];
		SaveLoad.instance.Save_Data();
		Init_Option();
		BaseGame.sound.Play_OneShot(CM_SOUND.EFF_BUTTON);
	}

	void Set_Music()
	{
		Set_Switch(0);
		if (SaveLoad.instance.Get_Data().option[0]) BaseGame.sound.Play_Music(CM_SOUND.BGM_MENU, true);
		else BaseGame.sound.Stop_Music();
	}

	void Set_Effect()
	{
		Set_Switch(1);
	}

	void Set_Visual()
	{
		Set_Switch(3);
	}

	// 서버에 알린 뒤 저장
	void Set_Push()
	{
		Network_Mgmt.Instance.param[0] = (!SaveLoad.instance.Get_Data().option[OPTION_IDX.PUSH]).ToString();
		Network_Mgmt.Instance.Request_Process(NET_STATE.ACC_OPTPUSH, Event_NetWork);
	}

	void Set_Tutorial()
	{
		menu_popup.instance.Set_Popup(MESSAGE_PSTATE.GOTO_TUTORIAL);
	}

	void Set_Logout()
	{
		menu_popup.instance.Set_Popup(MESSAGE_PSTATE.GAME_LOGOUT);
	}

	void Set_Withdraw()
	{
		menu_popup.instance.Set_Popup(MESSAGE_PSTATE.GAME_WITHDRAW);
	}

	void Exit_Option()
	{
		Hide_Option();
	}

	// No Kakao logout exists: the saved user is forgotten and the title starts over.
	void Go_Title()
	{
		SaveLoad.instance.Init_UserInfo();
		SaveLoad.instance.Save_Data();
		Util.Next_Scenes(SCENCE_TYPE.TITLE);
	}

	void Event_NetWork(NET_STATE _state, NET_PROCESS _process)
	{
		Network_Mgmt.Instance.Event_Minus();
		if (_process != NET_PROCESS.SUCCESS) return;

		switch (_state)
		{
		case NET_STATE.ACC_OPTPUSH:
			Set_Switch(OPTION_IDX.PUSH);
			break;
		case NET_STATE.ACC_WITHDRAW:
			SaveLoad.instance.Init_Data();
			Go_Title();
			break;
		}
	}

	void Popup_EndEvent(MESSAGE_PSTATE _state, bool _success)
	{
		switch (_state)
		{
		case MESSAGE_PSTATE.GOTO_TUTORIAL:
			Util.Next_Scenes(SCENCE_TYPE.TUTORIAL);
			break;
		case MESSAGE_PSTATE.GAME_LOGOUT:
			Go_Title();
			break;
		case MESSAGE_PSTATE.GAME_WITHDRAW:
			Network_Mgmt.Instance.Request_Process(NET_STATE.ACC_WITHDRAW, Event_NetWork);
			break;
		}
	}
}
