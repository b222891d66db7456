/*
 * Shows the user's ranking row beside the next entry in mainrankinfo and animates the two rows
 * swapping places. It then offers to send a message to that other player. Change_State stores each
 * state and acts on it. The popup answer and the native message result come back through one-shot
 * handlers that unsubscribe themselves and then advance the state. Success or EXIT hides the
 * panel, while an error shows a popup and leaves the panel open.
 */
using UnityEngine;

public class menu_boast : MonoBehaviour
{
	private BOAST_STATE m_state;
	
	public GameObject[] m_item_obj;
	
	item_lastrank	my_data;
	item_lastrank	you_data;
	
	float[] m_item_posy = new float[2];
	
	private void Show_Boast()
	{	
		Util.Move_Panel(gameObject, true, true);
	}
	
	private void Hide_Boast()
	{
		Util.Move_Panel(gameObject, false, true);
		BaseGame.uicontrol.Set_UiActive(gameObject.name, false);
	}
	
	private void Init_Boast()
	{
		Change_State(BOAST_STATE.SET_DATA);
	}
	
	private void Exit_Boast()
	{
		Change_State(BOAST_STATE.EXIT);
	}
	
	private void Send_Boast()
	{
		Change_State(BOAST_STATE.POPUP_BOAST);
	}
	
	public void Change_State(BOAST_STATE _state)
	{	
		m_state = _state;
		
		switch(_state)
		{
			case BOAST_STATE.INIT:
				break;
				
			case BOAST_STATE.SET_DATA:
				m_item_posy[0] = -20.0f;
				m_item_posy[1] = 56.0f;
				
				m_item_obj[0].transform.localPosition = new Vector3(0, m_item_posy[0], 0);
				m_item_obj[1].transform.localPosition = new Vector3(0, m_item_posy[1], 0);
				
				my_data = m_item_obj[0].GetComponent<item_lastrank>();
				you_data = m_item_obj[1].GetComponent<item_lastrank>();
				
				// myrank is one-based: rank 3 reads index 2 for the user and index 3 for the next
				// entry. So myrank must be at least 1 and less than the list length.
				RankFrindInfo _mydata = Data_NetWork.Instance.mainrankinfo[BaseGame.myrank - 1];
				RankFrindInfo _yourdata = Data_NetWork.Instance.mainrankinfo[BaseGame.myrank];
				
				my_data.Set_RankItem(_mydata);
				you_data.Set_RankItem(_yourdata);
				Change_State(BOAST_STATE.ANI_MOVE);
				break;
				
			case BOAST_STATE.ANI_MOVE:
				Show_Boast();
			
				// Records the rank that this panel was shown for.
				BaseGame.mylastrank = BaseGame.myrank;
				// Each row moves to the other's start height over 0.6 seconds: row 0 from -20 up
				// to 56, row 1 from 56 down to -20.
				iTween.MoveTo(m_item_obj[0],iTween.Hash("islocal",true,"y",m_item_posy[1],"time",0.6f,"delay",0.1f,"easetype",iTween.EaseType.easeInOutExpo));
				iTween.MoveTo(m_item_obj[1],iTween.Hash("islocal",true,"y",m_item_posy[0],"time",0.6f,"delay",0.1f,"easetype",iTween.EaseType.easeInOutExpo));
				break;
				
			case BOAST_STATE.POPUP_BOAST:
				menu_popup.instance.successEvent += Popup_EndEvent;
				Data_NetWork.Instance.sendmessagetext = string.Format("[{0}]님이 당신을 제쳤어요. 지금 당장 접속하여 친구의 순위를 뛰어 넘어 볼까요?", SaveLoad.instance.Get_UserInfo().nickname);
				Data_NetWork.Instance.popupmessagetext = string.Format("[{0}]님에게 카카오톡으로 자랑해 볼까요?", you_data.m_data.nickname);
				menu_popup.instance.Set_PopupText(MESSAGE_PSTATE.CONFORM_MESSAGE, Data_NetWork.Instance.popupmessagetext);
				break;
				
			case BOAST_STATE.END_MOVE:
				break;
				
			case BOAST_STATE.KAKAO_MESSAGE:
				
				// Subscribed before the request is made; Event_Kakao removes itself on its first
				// call.
				NativeHelper.Instance.nativehelperEvent += Event_Kakao;
				
				Data_NetWork.Instance.selectedUserId = you_data.m_data.id;
				NativeHelper.Instance.Request(KakaoAction.SendMessage);
						
				break;
				
			case BOAST_STATE.KAKAO_COMPLETE:
				Change_State(BOAST_STATE.EXIT);
				break;
				
			case BOAST_STATE.KAKAO_ERROR:
				menu_popup.instance.Set_PopupText(MESSAGE_PSTATE.ONLY_MESSAGE, Text_Game.Kakao_ErrorMgs((KAKAO_STATUS)NativeHelper.error.status));
				break;
				
			case BOAST_STATE.EXIT:
				Hide_Boast();
				break;
		}
	}
	
	private void Event_Kakao(KAKAO_STATE _state, string _str)
	{
		NativeHelper.Instance.nativehelperEvent -= Event_Kakao;
		
		// A result is acted on only while the state is still KAKAO_MESSAGE; any other result only
		// ends the subscription.
		switch(m_state)
		{
			case BOAST_STATE.KAKAO_MESSAGE:
				if(_state == KAKAO_STATE.SUCCESS)
				{
					Change_State(BOAST_STATE.KAKAO_COMPLETE);	
				}
				else if(_state == KAKAO_STATE.FAIL)
				{
					Change_State(BOAST_STATE.KAKAO_ERROR);
				}
				break;	
		}
	}
	
	private void Popup_EndEvent(MESSAGE_PSTATE _state, bool _success)
	{
		menu_popup.instance.successEvent -= Popup_EndEvent;
		
		// A declined popup changes nothing, and the panel stays open.
		if(_success == true)
		{
			switch(m_state)
			{
				case BOAST_STATE.POPUP_BOAST:
					Change_State(BOAST_STATE.KAKAO_MESSAGE);
					break;
			}
		}
	}
}
