/*
 * Runs the end-of-game result screen as a state machine driven by Change_State. Init_Result enters
 * SET_RESULTDATA, which builds the discounted item slots, computes score, mission outcome and
 * stage unlock, then asks the server to finish the play. Event_NetWork turns each server reply
 * into the next state; RESULT_VIEW fills stars and coin totals from the server's game-end data,
 * saves, updates pet unlocks and achievements, and may open the reward popup. Retry goes through a
 * play-start request before GAME_START, and a slot purchase goes ITEM_BUY, server reply, then
 * ITEM_BUY_COMPLETE. Every path settles back in INIT, which is the only state that accepts the buy
 * button.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// One shop slot: use_item is the shop item id, where 0 means the slot is empty, and buy_state
/// picks its discount badge and whether it can still be bought.
/// </summary>
class resut_item
{
	public int use_item;
	public BUY_STATE buy_state;
	
	public resut_item()
	{
		use_item = 0;
		buy_state = BUY_STATE.INIT;
		
	}
	
	public void init()
	{
		use_item = 0;
		buy_state = BUY_STATE.INIT;
	}
}

public class menu_result : MonoBehaviour {
	
	public UISprite[] m_star_sprite;		
	
	private GameObject[] mission_obj;
	
	public Transform[] m_btn_Tranform;		
	public GameObject[] m_btn_Object;			
	private GameObject[] item_obj;
	public Transform m_select_obj;		
	public UILabel m_btn_retrylabel;
	
	private int m_select_item;
	public UILabel m_label_price;
	public UILabel m_buy_text_sub;
	public UILabel m_buy_text_title;
	
	public UIButton m_buy_btn;
	
	RESLUT_STATE m_state;
	
	
	/// <summary>
	/// One record per slot button, allocated once in Init_ItemShop with the same length as
	/// m_btn_Object.
	/// </summary>
	resut_item[] m_use_item;
	/// <summary>
	/// Number of leading slots filled from items the player owns or selected; a recommended item
	/// placed after them is not counted.
	/// </summary>
	int m_useitem_count;
	/// <summary>
	/// Copy of the filled-slot count, reported as the ITEM_USE achievement amount in
	/// Check_OtherData.
	/// </summary>
	int m_useitem_savecount;
	
	bool m_isNextStage;										// 관문 재도전에 사용됨. 클리어시 다음 스테이지로 바꿔주기 위한 값.
	
	void OnDestroy()
	{
		// Releases the slot records and the cached scene objects when the panel is destroyed.
		if ( m_use_item != null )
		{
			for ( int i = 0 ; i < m_use_item.Length ; i++ )
			{
				m_use_item[i] = null;
			}
		}
		m_use_item = null;
		
		mission_obj = null;
		item_obj = null;
	}
	
	// ==========================================================================================
	
	public void Show_Result()
	{
		// Slides in both this panel and the shared top menu panel.
		Util.Move_Panel ( this.gameObject, true, false );
		Util.Move_Panel ( "10_menu_top", true );
		

	}
	
	void Hide_Result()
	{	
		Util.Move_Panel ( this.gameObject, false, false );	
		Util.SendMessage_UiPanel ( "10_menu_top", "Hide_Top" );	
		
		// The two panels are also marked inactive through the UI controller, but only when the
		// loaded scene index is 4.
		if ( Application.loadedLevel == 4 )
		{
			BaseGame.uigamecontrol.Set_UiActive ( this.gameObject.name, false );
			BaseGame.uigamecontrol.Set_UiActive ( "10_menu_top", false );			
		}
	}
	
	// ==========================================================================================
	void Init_Result()
	{
		Change_State ( RESLUT_STATE.SET_RESULTDATA );
	}
	
	// ==========================================================================================
	void Init_ResultData()
	{
		// The mission and reward-item objects are looked up by name only on the first call and
		// cached for later results.
		if ( mission_obj == null )
		{
			mission_obj = new GameObject[2];
			item_obj = new GameObject[2];
			for ( int i = 0 ; i < 2 ; i++ )
			{
				mission_obj[i] = GameObject.Find ( string.Format ( "60_mission_{0}", i ) );
				item_obj[i] = GameObject.Find ( string.Format ( "61_item_{0}", i ) );
			}		
		}
		
		// ====================================================================================
		
		// 카운트 체크
		BaseGame.score_distance = Game_Mgmt.instance.Get_SCount ( SGAME_DATA.DISTANCE ) * BaseGame.score_distance_value;
		// The cast drops any fraction of the distance score before the sum; for example a distance
		// score of 1234.7, combo 500 and npc 100 give 1834.
		BaseGame.score_total = ( int ) ( BaseGame.score_distance ) + BaseGame.score_combo + BaseGame.score_npc;
		
		// 점수
		UILabel result_text_score 			= GameObject.Find ( "13_result_text_score" ).GetComponent<UILabel>();
		// Uses grouping separators, so 1234567 is shown as "1,234,567".
		result_text_score.text = string.Format ( "{0:###,###,###,###}", BaseGame.score_total );
		
		// 관문
		UILabel result_text_stage 			= GameObject.Find ( "12_result_text_stage" ).GetComponent<UILabel>();
		// game_stage is zero-based and is displayed one-based: stage 0 shows "1".
		result_text_stage.text = string.Format ( "{0}", BaseGame.game_stage + 1 );
		
		// 관문 미션 체크 해서 성공 실패에 따라
		Game_Mgmt.instance.Check_Mission ( true );
		
		// 보상
		UILabel label;
		UISprite sprite, sprite2;
		UISprite result_mission_mark 		= GameObject.Find ( "36_result_mission_mark" ).GetComponent <UISprite>();
		
		// Read only after the Check_Mission call above; the loop below then colors each mission by
		// its own stored state.
		bool isPass = Game_Mgmt.instance.Check_MissionResult();
		
		// Two mission slots: an S_NULL mission hides its row, and any other mission shows its
		// title, goal text and a green check or a red cross.
		for ( int i = 0 ; i < 2 ; i++ )
		{
			if ( BaseGame.mission[i].type == MISSION_TYPE.S_NULL )
			{
				mission_obj[i].SetActive ( false );
			}
			else
			{
				mission_obj[i].SetActive ( true );
				
				label = ObjectTools.findChild( mission_obj[i], "00_result_mission_sub1" ).GetComponent<UILabel>();
				label.text = Text_Game.Get_MissionTitle ( BaseGame.mission[i].type );
				
				label = ObjectTools.findChild( mission_obj[i], "00_result_mission_sub2" ).GetComponent<UILabel>();
				label.text = Util_Game.Get_MissionText ( BaseGame.mission[i].type, BaseGame.mission[i].type_goal );	

				sprite = ObjectTools.findChild ( mission_obj[i], "00_result_mission_check" ).GetComponent < UISprite >();	
				sprite2 = ObjectTools.findChild ( mission_obj[i], "21_mission_success_frame" ).GetComponent < UISprite >();	
				
				
				if ( BaseGame.mission[i].state == MISSION_STATE.SUCCESS )
				{
					sprite.spriteName = "com_icon_check";
					sprite.MakePixelPerfect();
					sprite.color = Util.Get_Color ( 72, 255, 0 );
					sprite2.color = Util.Get_Color ( 26, 215, 232 );
				}
				else
				{
					sprite.spriteName = "com_icon_cross";
					sprite.MakePixelPerfect();
					sprite.color = Util.Get_Color ( 225, 20, 20 );
					sprite2.color = Util.Get_Color ( 92, 96, 61 );
				}
			}
		}
		
		// 로컬에 스테이지 스코어 기록, 로컬 기록일때만 ...... 
		
		if ( SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].score < BaseGame.score_total )
		{
			// Only a strictly higher score replaces the stored stage score and plays the record
			// sound; an equal score changes nothing.
			SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].score = BaseGame.score_total;
			BaseGame.sound.Play_MultySound ( CM_SOUND.EFF_NEWRECORD );
		}
		// The star count is needed here only to decide whether the mission counts as cleared; the
		// stars drawn later come from the server.
		int totalStar = Util_Game.Get_ResultStarCount ( BaseGame.game_stage, BaseGame.score_total , isPass );
		
		BaseGame.result_coin  = ( int ) Game_Mgmt.instance.Get_SCount ( SGAME_DATA.COIN );
		BaseGame.result_orb = ( int ) Game_Mgmt.instance.Get_SCount ( SGAME_DATA.ORB );
		
		
		// 미션클리어, 미션 실패 데이터.
		if ( isPass && totalStar > 0 )
		{
			// A clear needs both a passed mission check and at least one star.
			result_mission_mark.spriteName =  "result_missuccess";
			BaseGame.result_ismission = true;
			
			// 다음스테이지로 넘어갈 수 있으니, 월드맵 인덱스 체크 및 관문 표시 ,
			m_isNextStage = true;
			// Raises the unlocked stage index to the next stage. With stage_max 10 and game_stage
			// 4 it becomes 5 and retry moves on; clearing stage 9 gives 10, which is clamped to 9
			// and turns retry back into replaying the same stage. If the index was already higher,
			// m_isNextStage stays true.
			if ( BaseGame.stage_index < BaseGame.game_stage + 1 )
			{
				BaseGame.stage_index = BaseGame.game_stage + 1;
				if ( BaseGame.stage_index > BaseGame.stage_max - 1 )
				{
					BaseGame.stage_index = BaseGame.stage_max - 1;
					m_isNextStage = false;
				}
			}
		}
		else
		{
			result_mission_mark.spriteName =  "result_misfail";
			BaseGame.result_ismission = false;
			m_isNextStage = false;
		}
		
		// 다음 관문으로 가능한지 표시 ... 다시하기 로 표시된 버튼 바꾸기.
		if ( m_isNextStage )
		{
			// The retry button's label reads "next gate" when the next stage is allowed, otherwise
			// "retry", matching what SERVER_START will do.
			m_btn_retrylabel.text = string.Format ( "다음관문" );	
		}
		else
		{
			m_btn_retrylabel.text = string.Format ( "다시하기" );	
		}
	}
	
	/// <summary>
	/// Draws the server's star result and stores it in the save data for this stage, shows the up
	/// to two reward items, and fills the coin and ball labels.
	/// </summary>
	void Set_ViewData()
	{
		// 별 데이터
		Set_Star ( Data_NetWork.Instance.gameenddata.ST );
		// 별 로컬 저장.
		SaveLoad.instance.Get_Data().stage_data[BaseGame.game_stage].star = Data_NetWork.Instance.gameenddata.ST;
		
		// 아이템 데이터.
		UISprite sprite;
		UILabel label;
		int itemTotalCount = 0;
		// Both arrays come from the server reply; an id of 0 or less hides that reward slot.
		int[] itemIndex 		= new int[2] { Data_NetWork.Instance.gameenddata.RWIT0ID, Data_NetWork.Instance.gameenddata.RWIT1ID };
		int[] itemCount 		= new int[2] { Data_NetWork.Instance.gameenddata.RWIT0CNT, Data_NetWork.Instance.gameenddata.RWIT1CNT };
		for ( int i = 0 ; i < itemIndex.Length ; i++ )
		{
			if ( itemIndex[i] > 0 )
			{
				item_obj [i].SetActive ( true );
				label = ObjectTools.findChild( item_obj [i], "00_result_clear_item_cnt" ).GetComponent <UILabel>();
				sprite = ObjectTools.findChild( item_obj [i], "00_result_clear_item" ).GetComponent<UISprite>();
				sprite.spriteName = Util_Game.Get_ItemSpriteName ( itemIndex[i] );			
				label.text = string.Format ( "{0}", itemCount[i] );
				// The seven ids from COIN_COMMON to COIN_COMMON + 6 are coin items, so their coin
				// value is added to the total: a per-unit value of 100 with a count of 3 adds 300.
				if ( itemIndex[i] >= ( int ) SHOP_ITEM.COIN_COMMON && itemIndex[i] <= ( int ) SHOP_ITEM.COIN_COMMON + 6 )
				{
					itemTotalCount += Util_Game.Get_ItemCount ( itemIndex[i] ) * itemCount [i];
				}
			}
			else
			{
				item_obj [i].SetActive ( false );
			}
		}
		
		// 게임에서 얻은 동전
		int gameCoin = ( int ) BaseGame.game_count[( int ) SGAME_TYPE.GET_COIN];
		label = GameObject.Find ( "32_result_get_game_coin" ).GetComponent <UILabel>();
		label.text = string.Format ( "{0}", gameCoin );
		
		// 게임에서 얻은 구슬
		int gameBall = ( int ) BaseGame.game_count[( int ) SGAME_TYPE.GET_BALL];
		label = GameObject.Find ( "31_result_get_game_dragonball" ).GetComponent <UILabel>();
		label.text = string.Format ( "{0}", gameBall );
		
		// 스테이지 별 미션 클리어시 얻은 동전.
		label = GameObject.Find ( "34_result_get_star_coin" ).GetComponent <UILabel>();
		int star_coin = Data_NetWork.Instance.gameenddata.SRWGD;
		label.text = string.Format ( "{0}", star_coin );
		
		// 스테이지 별 미션 클리어시 얻은 구슬.
		label = GameObject.Find ( "34_result_get_star_dragonball" ).GetComponent <UILabel>();
		int star_ball = Data_NetWork.Instance.gameenddata.SRWBL;
		label.text = string.Format ( "{0}", star_ball );
		
		// 총합 동전 보여주기.
		label = GameObject.Find ( "35_result_coin_total_value" ).GetComponent <UILabel>();
		// Only coins are summed: for example 300 from reward items, 120 picked up in play and 50
		// from stars show 470. Balls are shown separately and not totaled.
		int totalCoinValue = itemTotalCount +  gameCoin + star_coin;
		label.text = string.Format ( "{0}", totalCoinValue );		
	}
	
	/// <summary>
	/// Fills the first _count star sprites: with three sprites, a count of 2 gives full, full,
	/// empty; 0 or less leaves all empty, and values above the sprite count fill all.
	/// </summary>
	void Set_Star ( int _count )
	{
		for ( int i = 0 ; i < m_star_sprite.Length ; i++ )
		{
			if ( _count > i )
			{
				m_star_sprite[i].spriteName = "result_icon_starfull";
			}
			else
			{
				m_star_sprite[i].spriteName = "result_icon_starempty";
			}
		}
	}

	void Set_Result_MainMenu()
	{
		Hide_Result ( );
		BaseGame.gamecontrol.Change_GameState ( GAME_STATE.MENU_SCENE );
	}
	
	/// <summary>
	/// Goes through SERVER_START, which may first advance game_stage when the next stage is
	/// unlocked.
	/// </summary>
	void Set_Result_Retry()
	{
		Change_State(RESLUT_STATE.SERVER_START);
	}
	
	void Set_Result_WorldMap()
	{			
		Hide_Result ();
		BaseGame.gamecontrol.Change_GameState ( GAME_STATE.WORLD_SCENE );
	}
	
	// 아이템 구매 -------------------------------------------------
	
	void Set_BuyItem_01()
	{
		// The six buy-slot handlers select slots 0 to 5; Set_Item ignores an empty slot.
		Set_Item ( 0, true );
		BaseGame.sound.Play_OneShot ( CM_SOUND.EFF_BUTTON );
	}
	
	void Set_BuyItem_02()
	{
		Set_Item ( 1, true );
		BaseGame.sound.Play_OneShot ( CM_SOUND.EFF_BUTTON );
	}
	
	void Set_BuyItem_03()
	{
		Set_Item ( 2, true );
		BaseGame.sound.Play_OneShot ( CM_SOUND.EFF_BUTTON );
	}
	
	void Set_BuyItem_04()
	{
		Set_Item ( 3, true );
		BaseGame.sound.Play_OneShot ( CM_SOUND.EFF_BUTTON );
	}
	
	void Set_BuyItem_05()
	{
		Set_Item ( 4, true );
		BaseGame.sound.Play_OneShot ( CM_SOUND.EFF_BUTTON );
	}
	
	void Set_BuyItem_06()
	{
		Set_Item ( 5, true );
		BaseGame.sound.Play_OneShot ( CM_SOUND.EFF_BUTTON );
	}
	

	// 아이템 데이터를 체크하여 리스트를 만든다. ==========================
	void Check_UseItem()
	{
		// Both counts and every slot are reset before the refill, so slots from an earlier result
		// do not linger.
		m_useitem_count = 0;
		m_useitem_savecount = 0;
		
		for ( int i = 0 ; i < m_use_item.Length ; i++ )
		{
			m_use_item[i].init ();
		}
		
		for ( int i = 0 ; i < 6 ; i++ )
		{
			// Each of the six pet items enters the next slot if it was bought by network data or
			// selected in the save data, and is offered at 30% off; the item id is PET_FAIRY1 plus
			// the pet offset.
			if ( Data_NetWork.Instance.menuitem_buy[i] > 0 || SaveLoad.instance.Get_Data().menuitem_select[i] > 0 )
			{
				m_use_item[m_useitem_count].use_item = (int)SHOP_ITEM.PET_FAIRY1+i;
				m_use_item[m_useitem_count].buy_state = BUY_STATE.SALE_30;
				m_useitem_count++;
				
				if ( m_useitem_count > (m_btn_Object.Length - 1) )				// 장착할 아이템이 그리드 수를 넘어선다.
					break;
			}
		}
		m_useitem_savecount = m_useitem_count;
	}
	
	/// <summary>
	/// Runs after Set_ViewData has stored this stage's stars, so the star sum over all stage_max
	/// stages includes the current result.
	/// </summary>
	void Check_OtherData()
	{
		// 펫해금 
		Util_Game.Check_PetUnlock ( PCOUNT_TYPE.STAGE, BaseGame.stage_index );
		Util_Game.Check_PetUnlock ( PCOUNT_TYPE.SCORE, BaseGame.score_total );
		int starCount = 0;
		for ( int i = 0 ; i < BaseGame.stage_max ; i++ )
		{
			starCount += SaveLoad.instance.Get_Data().stage_data[i].star;
		}
		Util_Game.Check_PetUnlock ( PCOUNT_TYPE.STAR, starCount );
		
		// 업적
		Util_Game.Plus_WCount ( WCOUNT_TYPE.DISTANCE, ( int ) Game_Mgmt.instance.Get_SCount ( SGAME_DATA.DISTANCE ) );
		Util_Game.Plus_WCount ( WCOUNT_TYPE.SCORE, BaseGame.score_total );
		Util_Game.Plus_WCount ( WCOUNT_TYPE.STAR, starCount );
		Util_Game.Plus_WCount ( WCOUNT_TYPE.PLAY_GAME, 1 );
		if ( BaseGame.result_ismission )
			Util_Game.Plus_WCount ( WCOUNT_TYPE.MISSION, 1 );
		Util_Game.Plus_WCount ( WCOUNT_TYPE.ITEM_USE, m_useitem_savecount );
		Util_Game.Plus_WCount ( WCOUNT_TYPE.COMBO, ( int ) BaseGame.game_count[ ( int ) SGAME_TYPE.MAX_COMBO] );
	}
	
	/// <summary>
	/// Returns every candidate not already in one of the filled slots: the six pet ids from
	/// PET_FAIRY1 and the four skill ids from SKILL_DASH to SKILL_DASH + 3. Only the first
	/// m_useitem_count slots are compared.
	/// </summary>
	List<int> Check_RecommendItem()
	{
		List<int> result = new List<int>();
		bool isHave = false;
		for ( int i = ( int ) SHOP_ITEM.PET_FAIRY1 ; i < ( int ) SHOP_ITEM.PET_FAIRY1 + 6 ; i ++ )
		{
			isHave = false;
			for ( int j = 0 ; j < m_useitem_count ; j++ )
			{
				if ( i == m_use_item[j].use_item )
				{
					isHave = true;
					break;
				}
			}
			if ( !isHave )
			{
				result.Add ( i );
			}
		}
		
		for ( int i = ( int ) SHOP_ITEM.SKILL_DASH ; i <= ( int ) SHOP_ITEM.SKILL_DASH + 3 ; i ++ )
		{
			isHave = false;
			for ( int j = 0 ; j < m_useitem_count ; j++ )
			{
				if ( i == m_use_item[j].use_item )
				{
					isHave = true;
					break;
				}
			}
			if ( !isHave )
			{
				result.Add ( i );
			}
		}
		
		return result;
	}
	
	// 아이템 구매 ------------------------------------------------- 
	void Init_ItemShop()
	{
		// Slot records are created once, one per slot button.
		if ( m_use_item == null )
		{
			m_use_item = new resut_item[m_btn_Object.Length];
			for ( int i = 0 ; i < m_use_item.Length ; i++ )
			{
				m_use_item[i] = new resut_item ();
			}
		}
		Check_UseItem ();
		// A recommended item is added only while at least two slots are still free. With four
		// slots and two filled, slot 2 gets a random candidate at 20% off; with three filled, none
		// is added.
		if ( m_useitem_count < m_btn_Object.Length - 1 )
		{
			List<int> tempIndex = Check_RecommendItem ();
			m_use_item[m_useitem_count].use_item = tempIndex [UnityEngine.Random.Range ( 0, tempIndex.Count )];
			m_use_item[m_useitem_count].buy_state = BUY_STATE.SALE_20;
		}
		
		// Slots holding an item are enabled and drawn. Empty slots are disabled, Ngui_ChildAlpha
		// is called with false, and their pattern and popup sprites are set back to full alpha.
		for ( int i = 0 ; i < m_use_item.Length ; i++ )
		{
			if ( m_use_item[i].use_item > 0 )
			{
				m_btn_Object[i].GetComponent<UIButton>().isEnabled = true;
				Util.Ngui_ChildAlpha ( m_btn_Object [i], true );
				Set_ItemView ( i );
			}
			else
			{
				Util.Ngui_ChildAlpha ( m_btn_Object [i], false );
				m_btn_Object[i].GetComponent<UIButton>().isEnabled = false;
				
				ObjectTools.findChild ( m_btn_Object [i], "01_item_patton" ).GetComponent<UISprite>().alpha = 1.0f;
				ObjectTools.findChild ( m_btn_Object [i], "01_item_popup" ).GetComponent<UISprite>().alpha = 1.0f;
			}
		}
		// Slot 0 is selected by default; nothing happens if it is empty.
		Set_Item ( 0, true );
	}
	
	/// <summary>
	/// Fills one slot button. The owned count comes from menuitem_buy for pets and from the
	/// selected character's skill_count for skills, and the sale badge is colored and labeled by
	/// buy state. An INIT state leaves the badge as it was.
	/// </summary>
	void Set_ItemView ( int _slotindex )
	{
		int itemCount = 0;
		int useindex = 0;
		int index = m_use_item[_slotindex].use_item;
		BUY_STATE tempState = m_use_item[_slotindex].buy_state;
		
		UILabel _count = ObjectTools.findChild( m_btn_Object [_slotindex], "00_item_text_cnt", true ).GetComponent <UILabel>();
		UILabel _name = ObjectTools.findChild( m_btn_Object [_slotindex], "00_item_text_name", true ).GetComponent <UILabel>();
		UISprite _sprite = ObjectTools.findChild( m_btn_Object [_slotindex], "00_item_img", true ).GetComponent <UISprite>();
		
		UISprite _salebg = ObjectTools.findChild( m_btn_Object [_slotindex], "02_item_sale_bg", true ).GetComponent <UISprite>();
		UILabel _saleval = ObjectTools.findChild( m_btn_Object [_slotindex], "03_text_sales_value" , true ).GetComponent <UILabel>();
		
		// 아이템
		if ( index >= ( int ) SHOP_ITEM.PET_FAIRY1 && index <= ( int ) SHOP_ITEM.PET_FAIRY1 + 6 )
		{
			useindex = index - ( int ) SHOP_ITEM.PET_FAIRY1;
			itemCount = Data_NetWork.Instance.menuitem_buy[useindex];
		}
		else if ( index >= ( int ) SHOP_ITEM.SKILL_DASH && index <= ( int ) SHOP_ITEM.SKILL_DASH + 3 )
		{
			Chr_Info temp = Util_Game.Get_Chr ( BaseGame.sel_chr );
			useindex = index - ( int ) SHOP_ITEM.SKILL_DASH;
			itemCount = temp.skill_count[useindex];
		}
		
		_count.text = string.Format ( "{0}", itemCount );
		_name.text = Util_Game.Get_ItemName ( index );
		_sprite.spriteName = Util_Game.Get_ItemSpriteName ( index );
		
		if ( tempState == BUY_STATE.SALE_30 )
		{
			_salebg.color = Util.Get_Color ( 255, 5, 0 );
			_saleval.text = string.Format ( "30%할인" );
		}
		else if ( tempState == BUY_STATE.SALE_20 )
		{
			_salebg.color = Util.Get_Color ( 0, 76, 255 );
			_saleval.text = string.Format ( "20%할인" );
		}
		else if ( tempState == BUY_STATE.BUY )
		{
			_salebg.color = Util.Get_Color ( 1, 201, 11 );
			_saleval.text = string.Format ( "구매완료" );
		}
	}
	
	/// <summary>
	/// Returns early for an empty slot, and does nothing more when _isSetIndex is false.
	/// </summary>
	void Set_Item ( int _index, bool _isSetIndex )
	{
		if ( m_use_item[_index].use_item == 0 )
		{
			return;
		}
		if ( _isSetIndex )
		{
			m_select_item = _index;
			Set_SelectBox ( _index );
			// Always writes entry 0 of BaseGame.buyinfo, and ITEM_BUY_COMPLETE later reads the
			// bought item back from that same entry.
			BaseGame.buy_select = 0;
			BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.COIN;
			BaseGame.buyinfo[BaseGame.buy_select].buy_item = (SHOP_ITEM)m_use_item[_index].use_item;
			BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.DISPOSABLE_ITEM;
			BaseGame.buyinfo[BaseGame.buy_select].buy_count = 1;
			
			if ( m_use_item[_index].buy_state == BUY_STATE.SALE_30 )
			{
				BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 30;
				// The integer steps apply the discount and round down to tens: a base price of
				// 1250 gives 8750, then 875, then 87, then 870. The 20% branch gives 1250 * 8 =
				// 10000, then 1000, 100 and finally 1000.
				BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice( ( int ) BaseGame.buyinfo[BaseGame.buy_select].buy_item ) * 7 / 10 / 10  * 10;
			}
			else if ( m_use_item[_index].buy_state == BUY_STATE.SALE_20 )
			{			
				BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 20;
				BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice( ( int ) BaseGame.buyinfo[BaseGame.buy_select].buy_item ) * 8 / 10 / 10 * 10;
			}
			
			BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = false;
			
			Set_BuyInfo( BaseGame.buyinfo[BaseGame.buy_select].buy_pay, BaseGame.buyinfo[BaseGame.buy_select].buy_price, _index );
		}
	}
	
	/// <summary>
	/// Shows the price, title and description of the selected slot. For skill items, the
	/// description's format string receives the ability value at the selected character's skill
	/// level and its unit. The buy button is disabled once the slot is bought.
	/// </summary>
	void Set_BuyInfo ( PAY_TYPE _type, int _price, int _index )
	{
		int index = m_use_item[_index].use_item;
		
		m_label_price.text = string.Format ( "{0}", _price );
		
		string abilitytactic;
		if ( index >= ( int ) SHOP_ITEM.SKILL_DASH && index <= ( int ) SHOP_ITEM.SKILL_DASH + 3 )
		{
			int div = index - ( int ) SHOP_ITEM.SKILL_DASH;
			int level = Util_Game.Get_ChrSkilllevel ( BaseGame.sel_chr, div );
			
			abilitytactic = string.Format ( Text_Game.Get_ItemSub ( index ), Util_Game.Get_Ability ( index, level), Text_Game.Get_AblityUnit ( index ) );
		}
		else
		{
			abilitytactic = Text_Game.Get_ItemSub ( index );
		}
		m_buy_text_sub.text = abilitytactic;
		m_buy_text_title.text = Util_Game.Get_ItemName ( index );
		if ( m_use_item[_index].buy_state == BUY_STATE.BUY )
		{
			m_buy_btn.isEnabled = false;
		}
		else
		{
			m_buy_btn.isEnabled = true;
		}
	}
	
	void Set_SelectBox ( int _index )
	{
		// Moves the selection highlight to the world position of the chosen slot button.
		m_select_obj.position = m_btn_Tranform[_index].position;
	}
	
	void Set_BuyItem_Btn()
	{
		BaseGame.sound.Play_MultySound ( CM_SOUND.EFF_BUTTON );
		// Only INIT accepts a purchase, so pressing again while a purchase request is waiting is
		// ignored.
		if ( m_state == RESLUT_STATE.INIT )
		{
			BaseGame.buy_select = 0;
			Change_State ( RESLUT_STATE.ITEM_BUY );			
		}
	}
	
	// ---------------------------------------------------------------------------------------
	// ---------------------------------------------------------------------------------------
	
	public void Change_State ( RESLUT_STATE _state )
	{
		// The state is stored before dispatch, and nested Change_State calls overwrite it, so
		// m_state ends as the last state entered in the chain.
		m_state = _state;
		
		switch ( _state )
		{
		case RESLUT_STATE.INIT:
			break;
		case RESLUT_STATE.SET_RESULTDATA:
			// The slot list is built before the result data, and the server finish request is sent
			// last; its reply arrives in Event_NetWork.
			Init_ItemShop ();
			// 보상정리
			Init_ResultData ();
			// 게임 종료 서버 요청
			Change_State ( RESLUT_STATE.SERVER_FINISH );
			break;
		case RESLUT_STATE.ITEM_BUY:
			// A slot already bought skips the request and returns to INIT.
			if ( m_use_item[m_select_item].buy_state != BUY_STATE.BUY )
			{
				Network_Mgmt.Instance.Request_Process ( NET_STATE.SHOP_BUY, Event_NetWork );
			}
			else
			{
				Change_State ( RESLUT_STATE.INIT );
			}
			break;
		case RESLUT_STATE.ITEM_BUY_COMPLETE:
			// Copies the bought item back from the purchase entry, marks the slot bought and
			// redraws it. Selecting it again then disables the buy button, and the top panel is
			// refreshed.
			m_use_item[m_select_item].use_item = ( int ) BaseGame.buyinfo[BaseGame.buy_select].buy_item;
			m_use_item[m_select_item].buy_state = BUY_STATE.BUY;
			Set_ItemView ( m_select_item );
			
			Set_Item ( m_select_item, true ); 
			Util.SendMessage_UiPanel ( "10_menu_top", "Init_Top" );
			
			Change_State ( RESLUT_STATE.INIT );
			break;
		case RESLUT_STATE.SERVER_FINISH:
			Network_Mgmt.Instance.Request_Process ( NET_STATE.PLAY_FINISH, Event_NetWork );			
			break;
		case RESLUT_STATE.SERVER_FINISH_COMPLETE:
			Change_State ( RESLUT_STATE.RESULT_VIEW );
			break;
		case RESLUT_STATE.SERVER_FINISH_ERROR:
			// A WRONG_GAME error shows a popup whose confirmation leads to the main menu. The
			// return leaves m_state at SERVER_FINISH_ERROR.
			if ( Data_NetWork.Instance.errorMsg == RC_RESPONSE.WRONG_GAME )
			{
				menu_popup.instance.successEvent += Popup_EndEvent;
				Data_NetWork.Instance.popupmessagetext = string.Format ( Text_Game.text[TEXT_DEF.NET_WRONGGAME] );
				menu_popup.instance.Set_PopupText ( MESSAGE_PSTATE.EVENT_MESSAGE, Data_NetWork.Instance.popupmessagetext );
				return;
			}
			else
			{
				// For other errors the results are still shown when game-end data exists;
				// otherwise the state stays SERVER_FINISH_ERROR, so the buy button is ignored.
				if ( Data_NetWork.Instance.gameenddata != null )
				{
					Change_State ( RESLUT_STATE.RESULT_VIEW );
				}
			}
			break;
		case RESLUT_STATE.RESULT_VIEW:
			// Order matters here: view data stores the stars before Check_OtherData sums them, and
			// saving follows the unlock and achievement updates.
			Set_ViewData ();
			Util.SendMessage_UiPanel ( "10_menu_top", "Init_Top" );
			
			Show_Result ();
			
			// 결과사운드
			BaseGame.sound.Play_OneShot ( CM_SOUND.EFF_RESULT );
			
			Change_State ( RESLUT_STATE.INIT );
			BaseGame.isRankingUpdate = true;
			
			// 펫해금 , 업적 : 다른게임 데이터 체크
			Check_OtherData ();
			SaveLoad.instance.Save_Data();
			
			// A LASTGATE value of 0 or more opens the reward popup; -1 or less goes straight to
			// INIT.
			if ( Data_NetWork.Instance.gameenddata.LASTGATE > -1 )
				Change_State ( RESLUT_STATE.POPUP_STAGE_ITEM );
			else
				Change_State ( RESLUT_STATE.INIT );
			break;
		case RESLUT_STATE.POPUP_STAGE_ITEM:
			// Init_ResultReward fills the reward panel from the same game-end data and slides it
			// in.
			Util.SendMessage_UiPanel ( "04_result_reward", "Init_ResultReward" ); 
			Change_State ( RESLUT_STATE.INIT );
			break;
		case RESLUT_STATE.SERVER_START:
			// Retry becomes the stage after the one just cleared only when Init_ResultData allowed
			// it, and only once; otherwise the same stage is replayed.
			if ( m_isNextStage )
			{
				BaseGame.game_stage = BaseGame.game_stage + 1;
				m_isNextStage = false;
			}
			
			// The reply comes back through Event_NetWork, which moves to SERVER_START_COMPLETE on
			// success or to INIT otherwise.
			Network_Mgmt.Instance.Request_Process ( NET_STATE.PLAY_START, Event_NetWork );			
			break;
		case RESLUT_STATE.SERVER_START_COMPLETE:
			Change_State ( RESLUT_STATE.GAME_START );
			break;
		case RESLUT_STATE.GAME_START:
			// Clears the used-item list, hides the result panels and hands control back to the
			// game for a new round.
			BaseGame.Use_itemlist.Clear();
			Hide_Result ();
			BaseGame.gamecontrol.Change_GameState ( GAME_STATE.GAME_INIT );
			BaseGame.sound.Play_MultySound ( CM_SOUND.EFF_BUTTON );
			break;
		}
	}
	
	void Popup_EndEvent ( MESSAGE_PSTATE _state, bool _success )
	{
		// The handler is removed first, so it runs once for each popup it was attached to.
		menu_popup.instance.successEvent -= Popup_EndEvent;
		if ( _success )
		{
			switch ( _state )
			{
			case MESSAGE_PSTATE.EVENT_MESSAGE:
				// 정상적인 절차를 따르지 않은 클리어로, 메인메뉴로 . 
				Set_Result_MainMenu();
				break;
			}
		}
	}
	
	// 서버통신 이벤트 ====================================================================
	void Event_NetWork ( NET_STATE _state, NET_PROCESS _process )
	{
		// Event_Minus is called for every reply before routing. Each request type then maps
		// success to its completion state, and failure to an error state or INIT.
		Network_Mgmt.Instance.Event_Minus ();
		
		switch ( _state )
		{
		case NET_STATE.PLAY_FINISH:
			if ( _process == NET_PROCESS.SUCCESS )
			{
				Change_State ( RESLUT_STATE.SERVER_FINISH_COMPLETE );
			}
			else
			{
				Change_State ( RESLUT_STATE.SERVER_FINISH_ERROR );
			}
			break;
		case NET_STATE.PLAY_START:
			if ( _process == NET_PROCESS.SUCCESS )
			{
				Change_State ( RESLUT_STATE.SERVER_START_COMPLETE );
			}
			else
			{
				Change_State ( RESLUT_STATE.INIT );
			}
			break;
		case NET_STATE.SHOP_BUY:
			// 구매 성공.
			if ( _process == NET_PROCESS.SUCCESS )
			{
				// 보상 지급.
				Change_State ( RESLUT_STATE.ITEM_BUY_COMPLETE );
			}
			else
			{
				Change_State ( RESLUT_STATE.INIT );
			}
			break;
		}
	}
}
