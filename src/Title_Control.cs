/*
 * Runs the title-scene startup as a state machine: Change_State acts for each TITLE_STATE and
 * often calls itself to move straight on. Native-helper requests finish in Event_Kakao, which
 * picks the next state from m_state, and server requests finish in Event_NetWork, which picks it
 * from the request kind. The usual path runs init, notice, native login check (or terms and login
 * popup), local user, optional server token check, friends, server login, week data, friend
 * invitations, resend of stored failed sends, then the main-menu scene. Login_Guest leaves for the
 * tutorial, while Login_Kakao and Next_state_Terms advance only from the states they check.
 */
using UnityEngine;
using System.Collections.Generic;

public class Title_Control : MonoBehaviour {
	public UIRoot root;
	public Camera camera;
	public UISprite back_img;
	TITLE_STATE m_state;
	List<SendFail_Info> m_sendfail;
	void Start () {
		float _ratio =  (float)Screen.height / (float)Screen.width;
		// Height over width; 768 by 1024 gives 0.75, which falls in range, so the background's y
		// scale becomes 620.
		if(_ratio >= 0.745f && _ratio <= 0.755f){
			back_img.transform.localScale = new Vector3(back_img.transform.localScale.x, 620, 1);
		}
		Util_Setting.Set_GuiStting(root, camera);
		// Keeps the screen from dimming during the startup sequence.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Network_Mgmt.Instance.Event_Empty();
		Change_State (TITLE_STATE.INIT);
	}
	void OnApplicationPause(bool pause){
	}
	void Set_KakaoDelegate()
	{
		// Event_Kakao unsubscribes itself on each callback, so every native request subscribes
		// again just before it is sent.
		NativeHelper.Instance.nativehelperEvent += new NativeHelper.EndNativeHelperEvent(Event_Kakao);
	}
	public void Change_State(TITLE_STATE _state){
		m_state = _state;
		switch(m_state){
		case TITLE_STATE.INIT:
			BaseGame.Init ();
			// The title music plays once without looping.
			BaseGame.sound.Play_Music(CM_SOUND.BGM_TITLE,false);
			Change_State(TITLE_STATE.NOTICE_INIT);
			break;
		case TITLE_STATE.NOTICE_INIT:
			Network_Mgmt.Instance.Request_Process(NET_STATE.ACC_NOTICE,Event_NetWork);
			break;
		case TITLE_STATE.NOTICE_VIEW:
			Util.SendMessage_UiPanel("52_menu_urlview","Init_UrlView");
			break;
		case TITLE_STATE.KAKAO_INIT:
			// The first pass initializes the helper and waits for Event_Kakao; once initialized,
			// the authorized flag decides at once.
			if(NativeHelper.Instance.initialized == false){
				Set_KakaoDelegate();
				NativeHelper.Instance.Request(KakaoAction.Init);
			}else{
				if(NativeHelper.Instance.authorized){
					Change_State (TITLE_STATE.KAKAO_LOGIN_SUCCESS);
				}
				else {
					Change_State(TITLE_STATE.KAKAO_LOGIN_FAIL);
				}
			}
			break;
		case TITLE_STATE.KAKAO_TRYGETTOKEN:
			_isTokenCheck = false;
			// Goes back through KAKAO_INIT, which on an initialized helper moves straight to
			// success or fail.
			Change_State(TITLE_STATE.KAKAO_INIT);
			break;
		case TITLE_STATE.KAKAO_LOCALUSER:
			Util.Move_Panel("01_kakao_login",false);
			Set_KakaoDelegate();
			NativeHelper.Instance.Request(KakaoAction.LocalUser);
			break;
		case TITLE_STATE.KAKAO_LOGIN_SUCCESS:
			// _isTokenCheck starts true and is cleared by KAKAO_TRYGETTOKEN, so a retry after a
			// refused token check goes on to friends and login without checking again.
			Change_State(TITLE_STATE.KAKAO_LOCALUSER);
			break;
		case TITLE_STATE.KAKAO_LOGIN_FAIL:
			// A failed login also turns the token check off, so after terms and login,
			// SERVER_TOKEN goes straight to friends.
			_isTokenCheck = false;
			Change_State(TITLE_STATE.TERMS_INIT);

			break;
		case TITLE_STATE.TERMS_INIT:
			//약관 보여주기
			Util.Move_Panel("00_game_terms ",true);
			break;
		case TITLE_STATE.POPUP_LOGIN:
			Util.Move_Panel("00_game_terms ",false);
			Util.Move_Panel("01_kakao_login",true);
			break;
		case TITLE_STATE.KAKAO_LOGIN:
			Set_KakaoDelegate();
			NativeHelper.Instance.Request(KakaoAction.Login);
			break;
		case TITLE_STATE.KAKAO_FRIEND:
			Set_KakaoDelegate();
			NativeHelper.Instance.Request(KakaoAction.Friends);
            break;
        case TITLE_STATE.SERVER_TOKEN:
            // With the token check on, the server validates the token first; otherwise friends are
            // fetched directly.
            if (_isTokenCheck)
            {
                Network_Mgmt.Instance.Request_Process(NET_STATE.ACC_KAKAOTKN, Event_NetWork);
            }
            else
            {
                Change_State(TITLE_STATE.KAKAO_FRIEND);
            }
            break;
		case TITLE_STATE.SERVER_LOGIN:
			Network_Mgmt.Instance.Request_Process(NET_STATE.ACC_LOGIN,Event_NetWork);
			SaveLoad.instance.Get_Data().save[2] = 13;
			SaveLoad.instance.Save_Data();
			break;
		case TITLE_STATE.SERVER_NOTICE:break;
		case TITLE_STATE.SERVER_WEEK:
			Network_Mgmt.Instance.Request_Process(NET_STATE.WEEK_GETWEEK, Event_NetWork);
			break;
		case TITLE_STATE.SERVER_FRINVLIST:
			Network_Mgmt.Instance.Request_Process(NET_STATE.FR_INVLIST,Event_NetWork);
			break;
		case TITLE_STATE.SERVER_FRINVLIST_END:
			Change_State(TITLE_STATE.SERVER_CHECK_SENDFAIL);
			break;
		case TITLE_STATE.SERVER_CHECK_SENDFAIL:
			m_sendfail = SaveLoad.instance.Get_SendFail();
			// Stored failed sends are resent one at a time, first entry first; success removes it
			// and loops here, and any failure skips the rest and leaves for the main menu.
			if(m_sendfail.Count > 0){
				Network_Mgmt.Instance.param[0] = m_sendfail[0].param0;
				Network_Mgmt.Instance.param[1] = m_sendfail[0].param1;
				Network_Mgmt.Instance.Request_Process(NET_STATE.SHOP_BUYGOOGLEPROD,Event_NetWork);
			}else{
				Change_State(TITLE_STATE.NEXT_MAINMENU);
			}
			break;
		case TITLE_STATE.SERVER_REMOVE_SENDFAIL:
			// Removes the entry just resent and saves before checking the next one.
			m_sendfail.RemoveAt(0);
			SaveLoad.instance.Save_Data();
			Change_State(TITLE_STATE.SERVER_CHECK_SENDFAIL);
			break;
		case TITLE_STATE.PUSH_CHECK:
			string id = unityplugin.Instance.Get_GCMID();
			// A non-empty id is registered with the server first; both ways end in NEXT_MAINMENU.
			if(!id.Equals(string.Empty)){
				Change_State(TITLE_STATE.PUSH_REGISTER);
			}else{
				Change_State(TITLE_STATE.NEXT_MAINMENU);
			}
			break;
		case TITLE_STATE.PUSH_REGISTER:
			Network_Mgmt.Instance.Request_Process(NET_STATE.ACC_PUSHTOKEN, Event_NetWork);
			break;
		case TITLE_STATE.NEXT_MAINMENU:
			BaseGame.isRankingUpdate = true;
			// Makes Menu_Control's GAME_CHECK continue to MENU_INIT instead of the world map.
			BaseGame.next_state = GAME_STATE.MENU_INIT;
			Util.Next_Scenes(SCENCE_TYPE.MAIN_MENU);
			break;
		}
	}
	void Login_Guest(){
		BaseGame.isGuest = true;
		Util.Next_Scenes(SCENCE_TYPE.TUTORIAL);
	}
	void Login_Kakao(){
		// Acts only from the login popup or a repeat of KAKAO_LOGIN, so a failed login can be
		// tried again.
		if(m_state == TITLE_STATE.POPUP_LOGIN){
			Change_State(TITLE_STATE.KAKAO_LOGIN);
		}else if(m_state == TITLE_STATE.KAKAO_LOGIN){
			Change_State(TITLE_STATE.KAKAO_LOGIN);
		}
	}
	void Next_state_Terms(){
		if(m_state == TITLE_STATE.TERMS_INIT) {
			Change_State(TITLE_STATE.POPUP_LOGIN);
		}
	}
	public void Next_Scene(){
	}
	bool _isTokenCheck = true;
	void Event_Kakao(KAKAO_STATE _state, string _string){
		// Unsubscribing first keeps one request from being answered twice.
		NativeHelper.Instance.nativehelperEvent -= new NativeHelper.EndNativeHelperEvent(Event_Kakao);
		switch(m_state){
		case TITLE_STATE.KAKAO_INIT: 
			if(_state == KAKAO_STATE.SUCCESS){
				Change_State (TITLE_STATE.KAKAO_LOGIN_SUCCESS);
			}
			else {
				Change_State(TITLE_STATE.KAKAO_LOGIN_FAIL);
			}

			break;
		case TITLE_STATE.KAKAO_LOGIN: 
			// On failure the state stays KAKAO_LOGIN and nothing moves on until Login_Kakao is
			// called again.
			if(_state == KAKAO_STATE.SUCCESS){
				Change_State(TITLE_STATE.KAKAO_LOCALUSER);
			}
			break;
		case TITLE_STATE.KAKAO_LOCALUSER: 
			if(_state == KAKAO_STATE.SUCCESS){
				SaveLoad.instance.setUser_Info();
				SaveLoad.instance.Get_Data().save[2] = 10;
				SaveLoad.instance.Save_Data();
				// With no hashed user id the token check is skipped and server login follows
				// directly.
				if(SaveLoad.instance.Get_UserInfo().hashed_talk_user_id == string.Empty)
					Change_State(TITLE_STATE.SERVER_LOGIN);
				else Change_State(TITLE_STATE.SERVER_TOKEN);
			}else if(NativeHelper.error.status == (int)KAKAO_STATUS.KAServerErrorNotAuthorized)Change_State(TITLE_STATE.KAKAO_TRYGETTOKEN);
			else if(NativeHelper.error.status == (int)KAKAO_STATUS.KAServerErrorInvaildGrant){
				// Keeps only the user id across the reset of user info, then sends the player back
				// to the terms.
				string userid = SaveLoad.instance.Get_UserInfo().userid;
				SaveLoad.instance.Init_UserInfo();
				SaveLoad.instance.Get_UserInfo().userid = userid;
				Change_State(TITLE_STATE.TERMS_INIT);
			}else{
				Change_State(TITLE_STATE.KAKAO_TRYGETTOKEN);
			}
			break;
		case TITLE_STATE.KAKAO_FRIEND:
			// The friends result is not checked; server login follows either way.
			Change_State(TITLE_STATE.SERVER_LOGIN);
			break;
		}
	}
	void Event_NetWork(NET_STATE _state, NET_PROCESS _process){
		// Event_Minus runs first for every server reply, before the reply kind is examined.
		Network_Mgmt.Instance.Event_Minus();
		switch(_state){
		case NET_STATE.ACC_LOGIN:
			if(_process == NET_PROCESS.SUCCESS){
				unityplugin.Instance.AddPop_Set();
				if(Data_NetWork.Instance.logindata != null){
					//버전 체크
					if(Data_NetWork.Instance.logindata.VR){
						// A version flag shows the update popup and halts here; a failed login or
						// missing login data also leaves the state unchanged.
						menu_popup.instance.Set_Popup(MESSAGE_PSTATE.NET_VERSIONUP);
					}else{
						// Week data is fetched only when the saved week differs from the server's
						// value.
						if(SaveLoad.instance.Get_Data().weekData != Data_NetWork.Instance.logindata.WK)
							Change_State(TITLE_STATE.SERVER_WEEK);
						else Change_State(TITLE_STATE.SERVER_FRINVLIST);
					}
				}
			}
			break;
		case NET_STATE.ACC_NOTICE:
			if(_process == NET_PROCESS.SUCCESS){
				// A failed notice request still continues to the native login check.
				if(Data_NetWork.Instance.noticedata.MAIN.JOB) Change_State(TITLE_STATE.NOTICE_VIEW);
				else Change_State(TITLE_STATE.KAKAO_INIT);
			}else Change_State(TITLE_STATE.KAKAO_INIT);
			break;
		case NET_STATE.ACC_KAKAOTKN:
            if (_process == NET_PROCESS.SUCCESS)
            {
                // Only status 0 is accepted; it clears the token data and fetches friends, while
                // any other status or a failed request retries the token.
                if (Data_NetWork.Instance.tokendata.STATUS == 0)
                {
                    Data_NetWork.Instance.tokendata = null;
                    Change_State(TITLE_STATE.KAKAO_FRIEND);
                }
                else
                {
                    Change_State(TITLE_STATE.KAKAO_TRYGETTOKEN);
                }
            }else
            {
                Change_State(TITLE_STATE.KAKAO_TRYGETTOKEN);
            }
			break;
		case NET_STATE.WEEK_GETWEEK:
			if(_process == NET_PROCESS.SUCCESS){
				// Saves after the week data arrives; a failed fetch stops the sequence here.
				SaveLoad.instance.Save_Data();
				Change_State(TITLE_STATE.SERVER_FRINVLIST);
			}
			break;
		case NET_STATE.SHOP_BUYAPPPROD:
		case NET_STATE.SHOP_BUYGOOGLEPROD:
			if(_process == NET_PROCESS.SUCCESS){
				Change_State(TITLE_STATE.SERVER_REMOVE_SENDFAIL);
			}else{
				Change_State(TITLE_STATE.NEXT_MAINMENU);
			}
			break;
		case NET_STATE.FR_INVLIST:
			// The invitation result is not checked before moving on.
			Change_State(TITLE_STATE.SERVER_FRINVLIST_END);
			break;
		case NET_STATE.ACC_PUSHTOKEN:
			Change_State(TITLE_STATE.NEXT_MAINMENU);
			break;
		}
	}
	public void Get_GCMID(string _id){
        // Receives an id and only writes a log line.
        UnityEngine.Debug.Log("1111111 SET  GCMID");
	}
}
