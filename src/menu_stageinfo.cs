/*
 * Fills and runs the stage detail panel: best score and star thresholds, the two missions with
 * rewards, the item shop row and a friend ranking list. Show_StageRank hooks the drag callback and
 * calls Init_StageInfo before the panel moves in, and Hide_StageRank removes the hook. The ranking
 * list is built in batches of ten, the first at init and the next each time a drag ends past the
 * loaded rows. Buying and starting go through Change_State, which sends a request and waits until
 * Event_NetWork returns the panel to INIT or moves it on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class menu_stageinfo : MonoBehaviour
{
	private UILabel m_label_title;

	private UILabel m_label_score;

	private UILabel m_star_score0;

	private UILabel m_star_score1;

	private UILabel m_star_score2;

	/// <summary>
	/// Index into m_stage_item of the selected shop item, kept so NET_BUY_COMPLETE refreshes the
	/// same one.
	/// </summary>
	private int m_select_item;

	public UISprite[] m_stage_star;

	public GameObject[] m_stage_item;

	public UILabel m_buy_text_sub;

	public UILabel m_buy_item_name;

	public GameObject m_item_obj;

	public UIGrid m_grid;

	public UIDraggablePanel m_dragablepanel;

	/// <summary>
	/// End index of the batch being loaded; it equals current_item_cnt once that batch is built.
	/// </summary>
	private int update_item_cnt;

	private int current_item_cnt;

	private List<RankFrindInfo> m_stagefri = new List<RankFrindInfo>();

	private List<GameObject> m_itemlist = new List<GameObject>();

	private int updatemax_item_cnt = 10;

	private Transform select_box;

	private STAGEINFO_STATE m_state;

	private void OnDestroy()
	{
		m_stagefri.Clear();
		m_stagefri = null;
	}

	/// <summary>
	/// Hide_StageRank removes this subscription, so the two must stay paired or the handler runs
	/// once per extra subscription.
	/// </summary>
	public void Show_StageRank()
	{
		m_dragablepanel.onDragFinished += onDragFinished;
		Init_StageInfo();
		Util.Move_Panel(base.gameObject, true, true);
	}

	private void Hide_StageRank()
	{
		m_dragablepanel.onDragFinished -= onDragFinished;
		BaseGame.sound.Play_OneShot(CM_SOUND.EFF_BUTTON);
		Util_Game.Init_itemList(m_itemlist);
		Util.Move_Panel(base.gameObject, false, true);
		if (Application.loadedLevel == 2)
		{
			BaseGame.uicontrol.Set_UiActive(base.gameObject.name, false);
		}
	}

	private void Init_StageInfo()
	{
		// Labels are found by object name once, the first time the panel opens.
		if (m_label_title == null)
		{
			m_label_title = GameObject.Find("10_stage_info_stage").GetComponent<UILabel>();
			m_label_score = GameObject.Find("10_stage_info_score").GetComponent<UILabel>();
			m_star_score0 = GameObject.Find("00_stage_star_value").GetComponent<UILabel>();
			m_star_score1 = GameObject.Find("01_stage_star_value").GetComponent<UILabel>();
			m_star_score2 = GameObject.Find("02_stage_star_value").GetComponent<UILabel>();
			select_box = GameObject.Find("50_stage_item_sel").GetComponent<Transform>();
		}
		int score = SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].score;
		int star = SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].star;
		m_label_title.text = $"{BaseGame.game_stage + 1}";
		// The all-# format prints 1234567 as 1,234,567 and prints 0 as an empty string.
		m_label_score.text = $"{score:###,###,###}";
		Set_Star(star);
		m_star_score0.text = $"{Util_Game.Get_StarScore(BaseGame.game_stage, 1):###,###,###}";
		m_star_score1.text = $"{Util_Game.Get_StarScore(BaseGame.game_stage, 2):###,###,###}";
		m_star_score2.text = $"{Util_Game.Get_StarScore(BaseGame.game_stage, 3):###,###,###}";
		int stage = BaseGame.game_stage;
		int[][] missionData = Util_Game.Get_MissionData();
		// Each stage row of the mission table holds two groups of four values: type, target,
		// reward item, reward count. Mission 1 reads indices 4 to 7 and uses the objects whose
		// names begin with 1.
		for (int i = 0; i < 2; i++)
		{
			MISSION_TYPE missionType = (MISSION_TYPE)missionData[stage][0 + i * 4];
			float missionValue = missionData[stage][1 + i * 4];
			int rewardItem = missionData[stage][2 + i * 4];
			int rewardCount = missionData[stage][3 + i * 4];
			UILabel missionLabel = GameObject.Find($"{i}2_stage_mission_text").GetComponent<UILabel>();
			UILabel rewardLabel = GameObject.Find($"{i}3_stage_item_value").GetComponent<UILabel>();
			UISprite rewardSprite = GameObject.Find($"{i}4_stage_item_img").GetComponent<UISprite>();
			// The reward is hidden when the mission has no reward item or the stage already has a
			// star.
			if (rewardItem == 0 || star > 0)
			{
				rewardLabel.text = string.Format($"");
				rewardSprite.alpha = 0f;
			}
			else
			{
				rewardLabel.text = string.Format("+{0}", rewardCount);
				rewardSprite.alpha = 1f;
				rewardSprite.spriteName = Util_Game.Get_ItemSpriteName(rewardItem);
			}
			if (missionType == MISSION_TYPE.NONE)
			{
				missionLabel.text = string.Format($" ");
			}
			else
			{
				missionLabel.text = string.Format("{0} {1}", Text_Game.Get_MissionTitle(missionType), Util_Game.Get_MissionText(missionType, missionValue));
			}
		}
		// Copies the saved item selection into BaseGame.sel_item and refreshes each item's count
		// and price, then selects item 0.
		for (int j = 0; j < m_stage_item.Length; j++)
		{
			BaseGame.sel_item[j] = SaveLoad.instance.Get_Data().menuitem_select[j];
			Set_BuyItem(j, _isSetIndex: false);
		}
		Set_BuyItem(0, _isSetIndex: true);
		update_item_cnt = 0;
		current_item_cnt = 0;
		updatemax_item_cnt = 10;
		// Paging and scroll position are reset before the first batch of rows is made.
		m_stagefri = Get_StageFriendInfo(BaseGame.game_stage);
		m_dragablepanel.transform.localPosition = new Vector3(0f, 0f, -0.5f);
		m_dragablepanel.repositionClipping = true;
		Create_StageFriitem();
		Change_State(STAGEINFO_STATE.INIT);
	}

	private void Set_BuyItem_00()
	{
		Set_BuyItem(0, _isSetIndex: true);
		BaseGame.sound.Play_OneShot(CM_SOUND.EFF_BUTTON);
	}

	private void Set_BuyItem_01()
	{
		Set_BuyItem(1, _isSetIndex: true);
		BaseGame.sound.Play_OneShot(CM_SOUND.EFF_BUTTON);
	}

	private void Set_BuyItem_02()
	{
		Set_BuyItem(2, _isSetIndex: true);
		BaseGame.sound.Play_OneShot(CM_SOUND.EFF_BUTTON);
	}

	private void Set_BuyItem_03()
	{
		Set_BuyItem(3, _isSetIndex: true);
		BaseGame.sound.Play_OneShot(CM_SOUND.EFF_BUTTON);
	}

	private void Set_BuyItem_04()
	{
		Set_BuyItem(4, _isSetIndex: true);
		BaseGame.sound.Play_OneShot(CM_SOUND.EFF_BUTTON);
	}

	private void Set_BuyItem_05()
	{
		Set_BuyItem(5, _isSetIndex: true);
		BaseGame.sound.Play_OneShot(CM_SOUND.EFF_BUTTON);
	}

	private void Set_BuyItem_06()
	{
		Set_BuyItem(6, _isSetIndex: true);
		BaseGame.sound.Play_OneShot(CM_SOUND.EFF_BUTTON);
	}

	private void Set_BuyItem_07()
	{
	}

	private void Set_Exit()
	{
		Hide_StageRank();
		BaseGame.menucontrol.Change_MenuState(GAME_STATE.WORLD_MAP);
	}

	/// <summary>
	/// Shop item ids are index plus 510, so slot 2 shows the price of item 512. With _isSetIndex it
	/// also moves the selection box and refills shared buy record 0 as a single coin purchase of
	/// that item.
	/// </summary>
	private void Set_BuyItem(int _index, bool _isSetIndex)
	{
		UILabel countLabel = ObjectTools.findChild(m_stage_item[_index], "11_stage_item_count", true).GetComponent<UILabel>();
		UILabel priceLabel = ObjectTools.findChild(m_stage_item[_index], "11_stage_item_value", true).GetComponent<UILabel>();
		countLabel.text = $"{Data_NetWork.Instance.menuitem_buy[_index]}";
		priceLabel.text = $"{Util_Game.Get_ItemPrice(_index + 510)}";
		if (_isSetIndex)
		{
			m_select_item = _index;
			Set_SelectBox(m_select_item);
			BaseGame.buy_select = 0;
			BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;
			BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.COIN;
			BaseGame.buyinfo[BaseGame.buy_select].buy_item = (SHOP_ITEM)(510 + _index);
			BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.DISPOSABLE_ITEM;
			BaseGame.buyinfo[BaseGame.buy_select].buy_count = 1;
			BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
			Set_BuyInfo(BaseGame.buyinfo[BaseGame.buy_select].buy_pay, BaseGame.buyinfo[BaseGame.buy_select].buy_price, (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
		}
	}

	private void Set_BuyInfo(PAY_TYPE _type, int _price, int _itemindex)
	{
		m_buy_item_name.text = Util_Game.Get_ItemName(_itemindex);
		m_buy_text_sub.text = Text_Game.Get_ItemSub(_itemindex);
	}

	private void Set_SelectBox(int _index)
	{
		select_box.position = m_stage_item[_index].transform.position;
	}

	/// <summary>
	/// Buying and starting act only in INIT, so taps while a request is pending are ignored.
	/// </summary>
	private void Set_BuyItem_Btn()
	{
		if (m_state == STAGEINFO_STATE.INIT)
		{
			Change_State(STAGEINFO_STATE.NET_BUY);
			BaseGame.sound.Play_MultySound(CM_SOUND.EFF_BUTTON);
		}
	}

	private void Set_GameStart()
	{
		if (m_state == STAGEINFO_STATE.INIT)
		{
			Change_State(STAGEINFO_STATE.NET_START);
			BaseGame.sound.Play_MultySound(CM_SOUND.EFF_BUTTON);
		}
	}

	public void Set_StageNow()
	{
		Show_StageRank();
	}

	private void Set_Star(int _count)
	{
		for (int i = 0; i < m_stage_star.Length; i++)
		{
			if (_count > i)
			{
				m_stage_star[i].spriteName = "result_icon_starfull";
			}
			else
			{
				m_stage_star[i].spriteName = "result_icon_starempty";
			}
		}
	}

	public void Change_State(STAGEINFO_STATE _state)
	{
		m_state = _state;
		switch (_state)
		{
		case STAGEINFO_STATE.INIT:
			break;
		// Clears the used-item list before asking the server to start play.
		case STAGEINFO_STATE.NET_START:
			BaseGame.Use_itemlist.Clear();
			Network_Mgmt.Instance.Request_Process(NET_STATE.PLAY_START, Event_NetWork);
			break;
		case STAGEINFO_STATE.NET_START_COMPLETE:
			BaseGame.menucontrol.Change_MenuState(GAME_STATE.GAME_SCENE);
			break;
		case STAGEINFO_STATE.NET_BUY:
			Network_Mgmt.Instance.Request_Process(NET_STATE.SHOP_BUY, Event_NetWork);
			break;
		case STAGEINFO_STATE.NET_BUY_COMPLETE:
			// Refreshes the bought item's count, saves, and has the top bar run Init_Top so its
			// balances redraw.
			Set_BuyItem(m_select_item, _isSetIndex: true);
			SaveLoad.instance.Save_Data();
			Util.SendMessage_UiPanel("10_menu_top", "Init_Top");
			Change_State(STAGEINFO_STATE.INIT);
			break;
		}
	}

	/// <summary>
	/// A negative y constrain offset after a drag loads the next batch, but only once the last
	/// batch is complete.
	/// </summary>
	private void onDragFinished()
	{
		Vector3 offset = m_dragablepanel.panel.CalculateConstrainOffset(m_dragablepanel.bounds.min, m_dragablepanel.bounds.max);
		if (offset.y > 0f)
		{
			return;
		}
		if (offset.y < 0f && current_item_cnt == update_item_cnt)
		{
			Create_StageFriitem();
		}
	}

	private List<RankFrindInfo> Get_StageFriendInfo(int _stage)
	{
		return Data_NetWork.Instance.mainrankinfo.FindAll((RankFrindInfo _info) => _info.cgn == _stage);
	}

	/// <summary>
	/// Sets the end of the next batch and reports whether rows remain; with 23 friends the ends go
	/// 10, 20, then 23, after which it returns false.
	/// </summary>
	private bool Check_Friitem()
	{
		if (m_stagefri.Count > current_item_cnt + updatemax_item_cnt)
		{
			update_item_cnt = current_item_cnt + updatemax_item_cnt;
		}
		else
		{
			update_item_cnt = m_stagefri.Count;
		}
		if (m_stagefri.Count > current_item_cnt)
		{
			return true;
		}
		return false;
	}

	private void Create_StageFriitem()
	{
		if (!Check_Friitem())
		{
			return;
		}
		for (int i = current_item_cnt; i < update_item_cnt; i++)
		{
			// Each row starts at its index times the cell height until Reposition lays the grid
			// out; current_item_cnt follows the list size as rows are added.
			GameObject itemObject = (GameObject)UnityEngine.Object.Instantiate(m_item_obj);
			itemObject.transform.parent = m_grid.transform;
			itemObject.transform.localPosition = new Vector3(0f, i * m_grid.cellHeight, -0.1f);
			itemObject.transform.localScale = Vector3.one;
			itemObject.transform.name = $"item_person_{m_itemlist.Count}";
			itemObject.GetComponent<item_person>().Set_RankItem(m_stagefri[i]);
			m_itemlist.Add(itemObject);
			current_item_cnt = m_itemlist.Count;
		}
		m_grid.Reposition();
	}

	/// <summary>
	/// Success moves on to the game scene or the buy refresh; any failure returns to INIT so the
	/// buttons work again.
	/// </summary>
	private void Event_NetWork(NET_STATE _state, NET_PROCESS _process)
	{
		Network_Mgmt.Instance.Event_Minus();
		switch (_state)
		{
		case NET_STATE.PLAY_START:
			if (_process == NET_PROCESS.SUCCESS)
			{
				Change_State(STAGEINFO_STATE.NET_START_COMPLETE);
			}
			else
			{
				Change_State(STAGEINFO_STATE.INIT);
			}
			break;
		case NET_STATE.SHOP_BUY:
			if (_process == NET_PROCESS.SUCCESS)
			{
				Change_State(STAGEINFO_STATE.NET_BUY_COMPLETE);
			}
			else
			{
				Change_State(STAGEINFO_STATE.INIT);
			}
			break;
		}
	}
}
