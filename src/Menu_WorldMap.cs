/*
 * World map screen. Show_WorldMap rebuilds it each time: Check_User picks the best friend score
 * per world from mainrankinfo, and then each menu_stage gets its name, open or locked state up to
 * BaseGame.stage_index, star count from the save, and that friend's picture. The file also runs a
 * review reward flow: once stage_index is above 2 a confirm popup appears, accepting it saves the
 * LIMIT step and opens the store page, and later shows or app resumes request ACC_REVRW until a
 * success sets REV to true. m_state remembers the last state so Popup_EndEvent knows which popup
 * was answered.
 */
using UnityEngine;
using System.Collections;

public class menu_worldmap : MonoBehaviour {

	#region local variable

	WOLRDMAP_STATE	m_state = new WOLRDMAP_STATE();
    /// <summary>
    /// Created on first use with one entry per stage; it stays null while there is no rank data,
    /// and then every stage gets no picture.
    /// </summary>
    WorldInfo[] worldinfo;

	#endregion

	#region external object variable
	
    public GameObject stage_indicate;
    public menu_stage[] stage_info;
    public UIDraggablePanel draggable_panel = null;
    
    #endregion

    #region init functions

    public void Show_WorldMap() {
        Init_WorldMap();
		Util.Move_Panel(this.gameObject, new Vector3(0,0,-1.0f));
		Util.SendMessage_UiPanel("10_menu_top","Show_Top");
        Util.SendMessage_UiPanel("31_world_bottom", "Show_WorldBottom");
	}
	
	void Hide_WorldMap() {
        Util.Move_Panel(this.gameObject, new Vector3(0, 1000.0f, -1.0f));
        Util.SendMessage_UiPanel("10_menu_top", "Hide_Top");
        Util.SendMessage_UiPanel("31_world_bottom", "Hide_WorldBottom");
	}
	
    /// <summary>
    /// On resume, a saved LIMIT step means the store page was opened, so the reward is requested
    /// while REV is false.
    /// </summary>
    void OnApplicationPause(bool pause) {
        if(pause)
        {

        }
        else
        {
            if (Data_NetWork.Instance.logindata.REV == false && SaveLoad.instance.Get_Data().save[(int)SAVE_VALUE.SAVE_04_REVIEW] == (int)REVIEW_STEP.LIMIT) {
                Change_State(WOLRDMAP_STATE.REVIEW_SEVER);
            }
        }
    }

	void Init_WorldMap ()
	{
        Check_User();

		int max =BaseGame.stage_index;

        // Once progress reaches BaseGame.thema_change, the panel is scrolled all the way to the
        // horizontal end.
        if (max >= BaseGame.thema_change)
        {
            draggable_panel.SetDragAmount(1.0f, 0.0f, false);
        }

        // Assumes that stage_data in the save has at least stage_info.Length entries.
        for (int i = 0; i < stage_info.Length; i ++)
        {   //스테이지 번호
            stage_info[i].Set_StageName(i);

            //스테이지 오픈
            if (max >= i)
            {
                stage_info[i].Set_Stage(true);
            }
            else
            {
                stage_info[i].Set_Stage(false);

            }

            //스테이지 별 개수
            int starcnt = SaveLoad.instance.Get_Data().stage_data[i].star;
            stage_info[i].Set_StageStar(starcnt);

            //배경 이미지
            if(worldinfo != null && worldinfo[i].score > 0)
            {
                stage_info[i].Set_Picture(true,worldinfo[i].texture);
            }
            else
            {
                stage_info[i].Set_Picture(false, null);                
            }
        }

        Vector3 vec3 = new Vector3(0, -5.0f, 0);
        // Places the indicator under the current stage, so stage_index must be less than
        // stage_info.Length.
        stage_indicate.transform.parent = stage_info[max].gameObject.transform;
        stage_indicate.transform.localPosition = vec3;

        if (Data_NetWork.Instance.logindata.REV == false) 
        {
            if(SaveLoad.instance.Get_Data().save[(int)SAVE_VALUE.SAVE_04_REVIEW] == (int)REVIEW_STEP.FIRST) {
                // The popup appears only when REV is false, the saved step is FIRST and
                // stage_index is at least 3.
                if(BaseGame.stage_index > 2){ 
                    Change_State(WOLRDMAP_STATE.REVIEW_POPUP); 
                }
            }
            else if(SaveLoad.instance.Get_Data().save[(int)SAVE_VALUE.SAVE_04_REVIEW] == (int)REVIEW_STEP.LIMIT) {
                Change_State(WOLRDMAP_STATE.REVIEW_SEVER);
            }
        }
	}

    #endregion

    #region 사용자 설정

    void Check_User()
    {
        if (Data_NetWork.Instance.mainrankinfo.Count > 0)
        {
            int worldindex = 0;
            long score = 0;
           
            if (worldinfo == null)
            {
                worldinfo = new WorldInfo[stage_info.Length];
            }

            // Clears every entry first, so scores and pictures from an earlier show do not carry
            // over.
            for (int i = 0; i < worldinfo.Length; i++)
            {   //초기화
                worldinfo[i].score = 0;
                worldinfo[i].texture = null;
            }

            // cgn is used directly as the world index. Example: two friends on world 2 with 500
            // and 800 leave 800 and that friend's picture.
            for (int i = 0;  i <  Data_NetWork.Instance.mainrankinfo.Count; i ++)
            {
                worldindex = Data_NetWork.Instance.mainrankinfo[i].cgn;
                score = Data_NetWork.Instance.mainrankinfo[i].score;

                if (worldinfo[worldindex].score < score)
                {
                    worldinfo[worldindex].score = score;

                    if (Data_NetWork.Instance.mainrankinfo[i].texture == null)
                    {
                        // The download is written into worldinfo and the rank entry inside load_Image.
                        StartCoroutine(load_Image(worldindex, Data_NetWork.Instance.mainrankinfo[i]));
                    }
                    // A cached texture is used at once. A new download is still null here, so that
                    // stage gets Set_Picture(true, null) on this pass; the finished texture is
                    // stored in the rank entry and shown on a later Init_WorldMap.
                    worldinfo[worldindex].texture = Data_NetWork.Instance.mainrankinfo[i].texture;
                }
            }
        }

    }

    /// <summary>
    /// Gives up after 5 seconds of frame time. On failure the default image goes into both the
    /// world entry and the rank entry, so that entry is no longer null and is not downloaded again.
    /// </summary>
    IEnumerator load_Image(int _index, RankFrindInfo _info)
    {
        WWW www = new WWW(_info.imgurl);
        float elapsedTime = 0.0f;

        while (!www.isDone)
        {
            elapsedTime += Time.deltaTime;

            // Time out
            if (elapsedTime >= 5.0f) 
                break;

            yield return null;
        }

        // Error
        if ((!www.isDone) || (false == string.IsNullOrEmpty(www.error)))
        {
            worldinfo[_index].texture = _info.texture = Util_Game.Get_NormalImg();
            www.Dispose();
            yield break; // Error
        }

        worldinfo[_index].texture = _info.texture = www.texture;
        www.Dispose();
        www = null;

        yield return null;
    }

    #endregion

    #region change states

	public void Change_State(WOLRDMAP_STATE _state) {
		m_state = _state;

		switch(_state) {
		case WOLRDMAP_STATE.INIT:
			break;
		case WOLRDMAP_STATE.REVIEW_POPUP:
			// Subscribes to the popup's success event; Popup_EndEvent removes the subscription on
			// its first call.
			menu_popup.instance.successEvent += new menu_popup.EndEvent(Popup_EndEvent);
			Data_NetWork.Instance.popupmessagetext = string.Format(Text_Game.text[TEXT_DEF.TEXT_003]);
			menu_popup.instance.Set_PopupText(MESSAGE_PSTATE.CONFORM_MESSAGE,Data_NetWork.Instance.popupmessagetext);
			break;
		case WOLRDMAP_STATE.REVIEW_WEBVIEW:
			// The LIMIT step is saved before the store page opens, so the reward request runs when
			// the app resumes or the map is shown again.
			SaveLoad.instance.Get_Data ().save[(int)SAVE_VALUE.SAVE_04_REVIEW] = (int)REVIEW_STEP.LIMIT;
			SaveLoad.instance.Save_Data ();
			
			Application.OpenURL (Util_Setting.Get_ReviewUrl());
			break;
		case WOLRDMAP_STATE.REVIEW_SEVER:
			Network_Mgmt.Instance.Request_Process(NET_STATE.ACC_REVRW, Event_NetWork);
			break;
		case WOLRDMAP_STATE.REVIEW_SEVER_SUCCESS:
			// Setting REV to true stops both OnApplicationPause and Init_WorldMap from sending
			// further reward requests.
			Data_NetWork.Instance.logindata.REV = true;
			Util.SendMessage_UiPanel("10_menu_top","Init_Top");

			if(Data_NetWork.Instance.reviewdata.ITID > 0)
			{
				int itemid = Data_NetWork.Instance.reviewdata.ITID;
				int itemcnt = Data_NetWork.Instance.reviewdata.ITCNT;

				string temptext = string.Format(Text_Game.text[TEXT_DEF.TEXT_004],
				                                Util_Game.Get_ItemName(itemid),
				                                itemcnt, Text_Game.Get_Unit(itemid));
				
				menu_popup.instance.Set_PopupText(MESSAGE_PSTATE.ONLY_MESSAGE,temptext);
			}
			break;
		// A failure leaves REV false and the step at LIMIT, so the request is retried on the next
		// resume or show.
		case WOLRDMAP_STATE.REVIEW_SEVER_FAIL:
			break;
		}
	}
	#endregion

	#region event controller

	void Show_StageNow() {
		// Opens stage info for the furthest unlocked stage; Select_StageRank does the same for a
		// chosen index.
		BaseGame.game_stage = BaseGame.stage_index;
		BaseGame.sound.Play_OneShot (CM_SOUND.EFF_BUTTON);
		BaseGame.menucontrol.Change_MenuState (GAME_STATE.STAGE_INFO);
	}

	void Select_StageRank(int _index) {
        BaseGame.game_stage = _index;		
		BaseGame.menucontrol.Change_MenuState (GAME_STATE.STAGE_INFO);
    }
    #endregion
		
	#region callback

	void Event_NetWork(NET_STATE _state, NET_PROCESS _process) {
        // Event_Minus runs for every callback, before the state is checked.
        Network_Mgmt.Instance.Event_Minus();

		switch(_state) {
		case NET_STATE.ACC_REVRW :
			if(_process == NET_PROCESS.SUCCESS)
				Change_State(WOLRDMAP_STATE.REVIEW_SEVER_SUCCESS);
			else
				Change_State(WOLRDMAP_STATE.REVIEW_SEVER_FAIL);
			
			break;
		}
	}

	/// <summary>
	/// Uses m_state as it is when the answer arrives. Declining sets REV to true only in memory,
	/// and the saved step stays FIRST.
	/// </summary>
	void Popup_EndEvent(MESSAGE_PSTATE _state, bool _success) {
		menu_popup.instance.successEvent -= new menu_popup.EndEvent(Popup_EndEvent);
		
		switch(m_state) {
		case WOLRDMAP_STATE.REVIEW_POPUP :
			if(_success)
			{
				Change_State(WOLRDMAP_STATE.REVIEW_WEBVIEW);
			}
			else
			{
				Data_NetWork.Instance.logindata.REV = true;
			}
			break;
		}
	}
	#endregion
}
