/*
 * Runs the last-week ranking panel as a state machine. Init_lastrank resets the paging counters,
 * hooks the drag event and requests the weekly reward data. Network callbacks then request friend
 * info and build a rank-sorted list in Data_NetWork.lastrankinfo from friend data, weekly rank
 * data and the player's own entry. Rows are instantiated from a prefab in pages of up to
 * updatemax_item_cnt, and a drag past the bottom adds the next page. VIEW_ITEM fills the reward
 * slots, shows the panel and saves the week, and EXIT saves the week, hides the panel and returns
 * to the main menu.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// lastrank_state
public enum LASTRANK_STATE
{
    INIT = 0,
    SERVER_LASTRANK,
    SERVER_FIRINFO,
    CREATE_ITEM,
    VIEW_ITEM,
    EXIT
}

public class menu_lastrank : MonoBehaviour {

    private LASTRANK_STATE m_state = LASTRANK_STATE.INIT;

    public GameObject m_item_obj = null;
    public UIGrid m_grid = null;
    public UIDraggablePanel m_dragablepanel = null;
    public UISprite[] m_itemsprite = null;
    public UILabel[] m_itemlabel = null;

    private item_invate m_item = null;
    /// <summary>
    /// Exclusive end index of the page being created, set by Check_Friitem to at most
    /// current_item_cnt plus updatemax_item_cnt.
    /// </summary>
    private int update_item_cnt = 0;
    /// <summary>
    /// Count of rows already instantiated, kept equal to m_itemlist.Count after each row is
    /// created.
    /// </summary>
    private int current_item_cnt = 0;
    private List<GameObject> m_itemlist = new List<GameObject>();
    /// <summary>
    /// Page size, set back to 10 by every Init_lastrank call.
    /// </summary>
    private int updatemax_item_cnt = 10;

    void OnDestroy()
    {
    }

    void Exit_Lastrank()
    {
        Change_State(LASTRANK_STATE.EXIT);
    }

    public void Show_lastrank()
    {
		Util.Move_Panel(this.gameObject, true, true);
    }

    void Hide_lastrank()
    {
        // RemoveEvent
        m_dragablepanel.onDragFinished -= onDragFinished;

        Util_Game.Init_itemList(m_itemlist);
        Util.Move_Panel(this.gameObject, false, true);

        // Only the menu scene's UI controller is told the panel is inactive.
        if (Application.loadedLevel == (int)GAME_TYPE.MENU)
        {
            BaseGame.uicontrol.Set_UiActive(this.gameObject.name, false);
        }
    }

    // onDragFinished
    void onDragFinished()
    {
        // A negative y offset is treated as dragging past the bottom edge of the list, which loads
        // the next page.
        Vector3 constraint = m_dragablepanel.panel.CalculateConstrainOffset(m_dragablepanel.bounds.min, m_dragablepanel.bounds.max);

        if (constraint.y > 0)
        {
            // dragtop
        }
        else if (constraint.y < 0)
        {
            // dragbottom
            if (current_item_cnt == update_item_cnt)
            {
                Create_Friitem();
            }
        }
    }

    public LASTRANK_STATE Get_State()
    {
        return m_state;
    }


    /// <summary>
	/// init lastrank
	/// </summary>
    public void Init_lastrank()
    {
        update_item_cnt = 0;
        current_item_cnt = 0;
        updatemax_item_cnt = 10;

        m_dragablepanel.onDragFinished += onDragFinished;
        m_dragablepanel.transform.localPosition = new Vector3(13.5f, -30.5f, -0.5f);
        m_dragablepanel.repositionClipping = true;

        Util_Game.Init_itemList(m_itemlist);

        // Starts the chain: weekly rewards, then friend info, then row creation.
        Change_State(LASTRANK_STATE.SERVER_LASTRANK);
    }

    void Set_lastrankItem()
    {
        int idx, itemid, itemcnt;
        // Each reward's IDX picks the sprite and label slot to fill, so IDX must be a valid index
        // into both m_itemsprite and m_itemlabel.
        for (int i = 0; i < Data_NetWork.Instance.weekrwdata.RW.Count; i++)
        {
            idx = Data_NetWork.Instance.weekrwdata.RW[i].IDX;
            itemid = Data_NetWork.Instance.weekrwdata.RW[i].ITID;
            itemcnt = Data_NetWork.Instance.weekrwdata.RW[i].ITCNT;

            // sprite
            m_itemsprite[idx].spriteName = Util_Game.Get_ItemSpriteName(itemid);

            // label
            m_itemlabel[idx].text = string.Format("{0} {1}{2}", Util_Game.Get_ItemName(itemid), itemcnt, Text_Game.Get_Unit(itemid));
        }
    }

    public void Change_State(LASTRANK_STATE _state)
    {
        m_state = _state;

        // The states chain by recursion: CREATE_ITEM calls VIEW_ITEM, which calls INIT, so one
        // call with CREATE_ITEM leaves m_state at INIT.
        switch (_state)
        {
            case LASTRANK_STATE.SERVER_LASTRANK:
                // Clears the previous list before a new weekly request.
                Destroy_FriData();
                Network_Mgmt.Instance.Request_Process(NET_STATE.RANK_WEEKRW, Event_NetWork);
                break;
            case LASTRANK_STATE.SERVER_FIRINFO:
                Network_Mgmt.Instance.Request_Process(NET_STATE.FR_INFO, Event_NetWork);
                break;
            case LASTRANK_STATE.CREATE_ITEM:
                Create_FrData();
                Create_Friitem();
                BaseGame.isRankingUpdate = false;
                Change_State(LASTRANK_STATE.VIEW_ITEM);
                break;
            case LASTRANK_STATE.VIEW_ITEM:
                Set_lastrankItem();
                Show_lastrank();

                // Stores the login week as the last week viewed, in the same way as the EXIT path.
                SaveLoad.instance.Get_Data().lastweekData = Data_NetWork.Instance.logindata.WK;
                SaveLoad.instance.Save_Data();

                // popup
                if (Data_NetWork.Instance.weekrwdata.SHOPDATA.ITID > 0)
                {
                    string message = string.Format(Text_Game.text[TEXT_DEF.TEXT_004], Util_Game.Get_ItemName(Data_NetWork.Instance.weekrwdata.SHOPDATA.ITID), Data_NetWork.Instance.weekrwdata.SHOPDATA.ITCNT, Text_Game.Get_Unit(Data_NetWork.Instance.weekrwdata.SHOPDATA.ITID));
                    menu_popup.instance.Set_PopupText(MESSAGE_PSTATE.ONLY_MESSAGE, message);
                }

                // INIT has no case, so this only resets m_state.
                Change_State(LASTRANK_STATE.INIT);
                break;
            case LASTRANK_STATE.EXIT:
                SaveLoad.instance.Get_Data().lastweekData = Data_NetWork.Instance.logindata.WK;
                SaveLoad.instance.Save_Data();

                Hide_lastrank();
                BaseGame.menucontrol.Change_MenuState(GAME_STATE.MENU_MAIN);
                break;
        }
    }

    // event_network
    void Event_NetWork(NET_STATE _state, NET_PROCESS _process)
    {
        // Event_Minus runs before the switch, so it runs for every response, whatever its state or
        // result.
        Network_Mgmt.Instance.Event_Minus();

        switch (_state)
        {
            case NET_STATE.RANK_WEEKRW:
                if (_process == NET_PROCESS.SUCCESS)
                {
                    // With no ranked friends in weekrwdata.F, the panel exits without requesting
                    // friend info; a weekly request that does not succeed leaves the state
                    // unchanged.
                    int cnt = Data_NetWork.Instance.weekrwdata.F.Count;

                    if (cnt > 0)
                    {
                        Change_State(LASTRANK_STATE.SERVER_FIRINFO);
                    }
                    else
                    {
                        Change_State(LASTRANK_STATE.EXIT);
                    }
                }
                break;
            case NET_STATE.FR_INFO:
                if (_process == NET_PROCESS.SUCCESS)
                {
                    Change_State(LASTRANK_STATE.CREATE_ITEM);
                }
                else
                {
                    Change_State(LASTRANK_STATE.EXIT);
                }
                break;
            default : break;
        }
    }

    void Destroy_FriData()
    {
        Data_NetWork.Instance.lastrankinfo.Clear();
    }

    // loging 친구정보에서  랭킹정보로
    int Create_FrData()
    {
        Destroy_FriData();

        List<FRIEND_DATA> frdata = Data_NetWork.Instance.frdata.F;
        Friend frinfo;

        for (int i = 0; i < Data_NetWork.Instance.frdata.F.Count; i++) // loging 친구정보
        {
            frinfo = Get_FriendInfo(frdata[i].FID);
			
			// Friends who are not in KakaoFriends.appFriends get no ranking entry.
			if (frinfo == null)
			{
				// 카카오 프렌드 없음. skip.
				continue;
			}
			
            RankFrindInfo _rank = new RankFrindInfo();
            // 랭킹 정보
            WF_DATA _rankdata = Get_RankInfo(frdata[i].FID);
            if (_rankdata != null)
            {
                _rank.rank = _rankdata.RK;
                _rank.score = _rankdata.CPT;
                _rank.cgn = _rankdata.CGN;
            }
            else
            {
                _rank.rank = BaseGame.Basic_Rank;
                _rank.score = 0;
                _rank.cgn = 0;
            }

            _rank.chid = frdata[i].CHID;
            _rank.clv = frdata[i].CLV;
            _rank.pid = frdata[i].PID;
            _rank.id = frinfo.userid;
            _rank.nickname = frinfo.nickname;
            _rank.imgurl = frinfo.profile_image_url;
			// The entry is flagged when the friend blocks messages or the server's PUSH flag is
			// set.
			_rank.push = frinfo.message_blocked || frdata[i].PUSH ? true : false;

            Data_NetWork.Instance.lastrankinfo.Add(_rank);
        }

        Create_MyData();

        // sort
        Data_NetWork.Instance.lastrankinfo.Sort(SortList);
        return Data_NetWork.Instance.lastrankinfo.Count;
    }

    /// <summary>
    /// Sorts by ascending rank and treats equal ranks as equal; List.Sort is not stable, so entries
    /// with the same rank, such as several at Basic_Rank, may come out in any order.
    /// </summary>
    int SortList(RankFrindInfo p1, RankFrindInfo p2)
    {
        int result = 0;
        if (p1.rank < p2.rank)
            result = -1;
        else if (p1.rank > p2.rank)
            result = 1;
        return result;
    }

    // my info add
    void Create_MyData()
    {
        RankFrindInfo _rank = new RankFrindInfo();
        // The player is looked up in the same weekly list as the friends, by the user id.
        WF_DATA _rankdata = Get_RankInfo(Util_Setting.Get_UserId());

        if (_rankdata != null)
        {
            _rank.rank = _rankdata.RK;
            _rank.score = _rankdata.CPT;
            _rank.cgn = _rankdata.CGN;
        }
        else
        {
            _rank.rank = BaseGame.Basic_Rank;
            _rank.score = 0;
            _rank.cgn = 0;
        }

        int chid = SaveLoad.instance.Get_Data().selectchr;
        Chr_Info chrinfo = Util_Game.Get_Chr(chid);

        _rank.chid = chid + 600;
        _rank.clv = chrinfo.level;
        _rank.pid = SaveLoad.instance.Get_Data().selectpet + 700;
        _rank.id = Util_Setting.Get_UserId();
        _rank.nickname = SaveLoad.instance.Get_UserInfo().nickname;
        _rank.imgurl = SaveLoad.instance.Get_UserInfo().picurl;
        _rank.push = false;

        Data_NetWork.Instance.lastrankinfo.Add(_rank);
    }

    bool Check_Friitem()
    {
        // Example with 25 entries and a page size of 10: from 0 rows the target is 10, then 20,
        // then 25; at 25 rows this returns false and no rows are added.
        if (Data_NetWork.Instance.lastrankinfo.Count > current_item_cnt + updatemax_item_cnt)
        {
            update_item_cnt = current_item_cnt + updatemax_item_cnt;
        }		
        else
        {
            update_item_cnt = Data_NetWork.Instance.lastrankinfo.Count;
        }

        if (Data_NetWork.Instance.lastrankinfo.Count > current_item_cnt)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    void Create_Friitem()
    {
        if (Check_Friitem() == false) return;

        for (int i = current_item_cnt; i < update_item_cnt; i++)
        {
            GameObject _item = (GameObject)Instantiate(m_item_obj);
            _item.transform.parent = m_grid.transform;
            // The y position comes from the row index times the cell height, and m_grid.Reposition
            // then lays out all rows once the loop ends.
            _item.transform.localPosition = new Vector3(0.0f, i * m_grid.cellHeight, -0.1f);
            _item.transform.localScale = Vector3.one;
            // The rank is zero-padded to three digits, so rank 7 gives "007_item_lastrank_list".
            _item.transform.name = string.Format("{0:000}_item_lastrank_list", Data_NetWork.Instance.lastrankinfo[i].rank);

            item_lastrank _item_script = _item.GetComponent<item_lastrank>();
            
            _item_script.Set_RankItem(Data_NetWork.Instance.lastrankinfo[i]);

            m_itemlist.Add(_item);
            // This is updated inside the loop, so the count stays correct even if creation stops
            // partway.
            current_item_cnt = m_itemlist.Count;
        }

        m_grid.Reposition();
    }

    WF_DATA Get_RankInfo(string _id)
    {
        List<WF_DATA> rankinfo = Data_NetWork.Instance.weekrwdata.F;
        // Returns the first entry whose FID equals the id, or null when none matches; both
        // branches below return that value unchanged.
        WF_DATA _rank = rankinfo.Find((WF_DATA _wfdata) => { return _wfdata.FID == _id; });
        if (_rank != null)
        {
            return _rank;
        }
        else
        {
            return null;
        }
    }

    Friend Get_FriendInfo(string _id)
    {
        List<Friend> frinfo = KakaoFriends.Instance.appFriends;
        // Matches the first app friend whose userid equals the id; null means the friend is
        // skipped in Create_FrData.
        Friend _fr = frinfo.Find((Friend _listfr) => { return _listfr.userid == _id; });
        if (_fr != null)
        {
            return _fr;
        }
        else
        {
            return null;
        }
    }
}
