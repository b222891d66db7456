/*
 * Static helpers shared across the game: they turn numeric item IDs into sprite, font and display
 * names, and compute star thresholds, prices, ability values, HP and fever time from the
 * Data_Game.instance.datagame table. They also read and change the player's currencies, character,
 * skill, item and pet levels held in Data_NetWork.Instance. Item IDs are grouped by hundreds
 * (100–106 dragonball, 200–206 coin, 300–306 joomuck, 400s skills, 500s character items, 510s menu
 * items, 600s characters, 700s pets), and that grouping drives Plus_GetItem, the name lookups and
 * Check_BaseItem. Purchases go through Use_Pay, which deducts only when the balance covers the
 * price, and granted items go through Plus_GetItem, which then saves through SaveLoad.instance.
 * Invite records keep an expiry time that the invite helpers compare with the current time, and
 * weekly-goal counters advance through Plus_WCount using the slot table Init_WCountIndex fills.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using VO;
using SimpleJSON;

/// <summary>
/// Every member is static, so callers use the class directly and no instance state is involved.
/// </summary>
public class Util_Game : MonoBehaviour
{
	
	// Z 좌표로 뒷레이어 확인
	public static bool Get_BackLayer ( float _z)
	{
		// A z strictly greater than BaseGame.backlayer_value counts as the back layer; a z equal
		// to the threshold stays on the front layer.
		if (BaseGame.backlayer_value < _z)
			return true;
		else
			return false;
	}

	// z좌표로 앞 뒷레이어 캐릭터 크기 확인
	public static Vector3 Get_ChrScale(bool _forwordlayer, bool _isskillbig)
	{
		// The four cases give 1.5 for a front skill-enlarged character, 1 for front normal, 0.6
		// for back enlarged and 0.4 for back normal; z stays 1 in each case.
		Vector3 scale = Vector3.one;
		if (_forwordlayer) {
			if (_isskillbig)
				scale = new Vector3(1.5f, 1.5f, 1f);
			else
				scale = new Vector3(1f, 1f, 1f);
		} else {
			if (_isskillbig)
				scale = new Vector3(0.6f, 0.6f, 1f);
			else
				scale = new Vector3(0.4f, 0.4f, 1f);
		}
		return scale;
	}
	
	// 스테이지 별 별 계산
	public static int Get_StarScore(int _stage, int _star ){
		int cnt = 1;
		// Each star tier's threshold grows linearly with the stage. Example: stage 3 with two
		// stars gives 4000 + 3 * 1000 = 7000. A star value outside 1–3 leaves cnt at 1.
		switch(_star){
		case 1: cnt = ( 2000 + _stage * 500 );break;
		case 2: cnt = ( 4000 + _stage * 1000 );break;
		case 3: cnt = ( 8000 + _stage * 2000 );break;
		}
		return cnt;
	}
	
	public static int Get_ResultStarCount( int _stage, int _socre, bool _ismission  )
	{
		int count = 0;
		// Without the mission flag the result is 0 stars whatever the score. Otherwise the tiers
		// are tested from 3 down, so the highest threshold reached wins. Example: stage 2 has
		// thresholds 3000, 6000 and 12000, so a score of 7000 gives 2 stars.
		if(!_ismission)
			count = 0;
		else if( Get_StarScore( _stage, 3 ) <= _socre )
			count = 3;
		else if( Get_StarScore( _stage, 2 ) <= _socre )
			count = 2;
		else if( Get_StarScore( _stage, 1 ) <= _socre )
			count = 1;

		return count;
	}

	// 배경 제한 스테이지
	public static void Set_GameThema()
	{
		// Stages below BaseGame.thema_change use theme 0; that stage and every later one use theme
		// 1.
		if(BaseGame.game_stage < BaseGame.thema_change)
			BaseGame.game_thema = 0;
		else 
			BaseGame.game_thema = 1;
	}
	
	// 캐릭터 이름 가저오기
	
	public static string Get_ChrName(int _index )
	{
		string[] cs = { "abyo", "boka", "aryo" };
		
		// Only indexes 0–2 are valid; any other index throws IndexOutOfRangeException.
		return cs[_index];
	}

	public static int[][] Get_MissionData()
	{
		// Get_Stage must return at least BaseGame.stage_max entries, or the loop throws on the
		// first index past its end.
		Stage_Info[] temp_info = SaveLoad.instance.Get_Stage();
		int[][] mission_data = new int[BaseGame.stage_max][];
		for(int i = 0; i < BaseGame.stage_max; i++)
		{
			mission_data[i] = temp_info[i].data;
		}
		
		return mission_data;
	}
	
	// 아틈 스프라이트 이름으로 가저오기
	
	public static string Get_ItemSpriteName(int _index, int _level)
	{
		string name = "error";
		switch(_index)
		{
		case 500: case 501: case 502: case 503:
			// A level below 1 is forced to 0, and then (0-1) divided by item_nextlevel truncates
			// toward zero. That gives 0 whenever item_nextlevel is above 1, so the suffix becomes
			// "01".
			if(_level < 1)
				_level = 0;
			// The base sprite name gets a two-digit tier that rises once every item_nextlevel
			// levels. Example: with item_nextlevel 5, level 7 gives (6/5)+1 = 2, so the suffix is
			// "02"; levels 1–5 give "01".
			name = string.Format("{0}{1:00}", Get_ItemSpriteName(_index), (_level-1)/BaseGame.item_nextlevel+1);
			break;
		default :
			name = Get_ItemSpriteName(_index);break;
		}		
		return name;
	}

	public static string Get_TitleItemName(int _index)
	{
		string name = "error";
		// Unlisted indexes return the literal "error".
		switch(_index)
		{
		case 1: name = "com_icon_coin";break;
		case 2: name = "com_icon_orb";break;
		case 3: name = "com_icon_fist";break;
		case 200: case 201: case 202: case 203: case 204: case 205: case 206 : name = "shop_font_coin";break;
		case 300: case 301: case 302: case 303: case 304: case 305: case 306 : name = "shop_font_fist";break;
		case 100: case 101: case 102: case 103: case 104: case 105: case 106 : name = "shop_font_orb";break;
		}		
		return name;
	}

	public static int Get_Upgrade_ItemPrice( int _index , int _level )
	{
		// The price is a base plus a per-level step. Example: upspirce 100, upepirce 50 and level
		// 3 give 100 + 150 = 250.
		return Data_Game.instance.datagame[_index].upspirce + Data_Game.instance.datagame[_index].upepirce * _level;
	}

	// 아틈 즉시 구매 가격
	public static int Get_Immediately_ItemPrice(int _index)
	{
		return Data_Game.instance.datagame[_index].nowprice;
	}
	
	// 아틈 개수 
	public static int Get_ItemCount(int _index)
	{
		return Data_Game.instance.datagame[_index].ea;
	}
	
	// 아틈 가격
	public static int Get_ItemNowPrice ( int _index )
	{
		return Data_Game.instance.datagame[_index].nowprice;
	}

	// 아틈 가격
	public static int Get_ItemPrice ( int _index )
	{
		return Data_Game.instance.datagame[_index].price;
	}

	// 아틈 1개
	public static string Get_ItemSpriteName(int _index)
	{
		// Several IDs share one sprite (401, 513 and 700 all use the cloud icon), and any unlisted
		// ID returns "error".
		string name = "error";
		switch(_index)
		{
		case 1:							name = "com_icon_coin";break;
		case 2:							name = "com_icon_orb";break;
		case 3:							name = "com_icon_fist";break;
		case 200:						name = "com_icon_coin";break;
		case 201:						name = "shop_icon_coin01";break;
		case 202:						name = "shop_icon_coin02";break;
		case 203:						name = "shop_icon_coin03";break;
		case 204:						name = "shop_icon_coin04";break;
		case 205:						name = "shop_icon_coin05";break;
		case 206:						name = "shop_icon_coin06";break;
		case 300:						name = "com_icon_fist";break;
		case 301:						name = "shop_icon_fist01";break;
		case 302:						name = "shop_icon_fist02";break;
		case 303:						name = "shop_icon_fist03";break;
		case 304:						name = "shop_icon_fist04";break;
		case 305:						name = "shop_icon_fist05";break;
		case 306:						name = "shop_icon_fist06";break;		
		case 100:						name = "com_icon_orb";break;
		case 101:						name = "shop_icon_orb01";break;
		case 102: 						name = "shop_icon_orb02";break;
		case 103: 						name = "shop_icon_orb03";break;
		case 104: 						name = "shop_icon_orb04";break;
		case 105: 						name = "shop_icon_orb05";break;
		case 106: 						name = "shop_icon_orb06";break;
		case 500: 						name = "shop_icon_mask";break;
		case 501: 						name = "shop_icon_tail";break;
		case 502: 						name = "shop_icon_glove";break;
		case 503: 						name = "shop_icon_shoe";break;
		case 400: 						name = "shop_icon_crpunch";break;
		case 401: 						name = "shop_icon_cloud";break;
		case 402: 						name = "shop_icon_bigbody";break;
		case 403: 						name = "shop_icon_palm";break;
		case 510: 						name = "shop_icon_jump";break;
		case 511: 						name = "shop_icon_hp";break;
		case 512: 						name = "shop_icon_fever";break;
		case 513: 						name = "shop_icon_cloud";break;
		case 514: 						name = "shop_icon_continue";break;
		case 515: 						name = "shop_icon_shield";break;
		case 600:						name = "main_cht_abyo";break;
		case 601:						name = "main_cht_boka";break;
		case 602:						name = "main_cht_aryo";break;
		case 700:						name = "shop_icon_cloud";break;
		case 701:						name = "shop_icon_hak";break;
		case 702:						name = "shop_icon_turtle";break;
		case 703:						name = "shop_icon_tiger";break;
		case 704:						name = "shop_icon_croc";break;
		case 705:						name = "shop_icon_dragon";break;
		}		
		return name;
	}

	public static string Get_ItemFontName(int _index)
	{
		string name = "com_icon_coin";
		switch(_index)
		{
		case 100: case 101: case 102: case 103: case 104: case 105: case 106 : name = "shop_font_orb";break;
		case 200: case 201: case 202: case 203: case 204: case 205: case 206 : name = "shop_font_coin";break;
		case 300: case 301: case 302: case 303: case 304: case 305: case 306 : name = "shop_font_fist";break;
		case 600 :						name = "main_font_abyo";break;
		case 601 :						name = "main_font_boka";break;
		case 602 :						name = "main_font_aryo";break;
		case 700: name = "shop_font_cloud";break;
		case 701: name = "shop_font_hak";break;
		case 702: name = "shop_font_turtle";break;
		case 703: name = "shop_font_tiger";break;
		case 704: name = "shop_font_croc";break;
		case 705: name = "shop_font_dragon";break;
		// IDs without a fixed font sprite fall back to the item's name from the data table, so the
		// result may be display text rather than a sprite name.
		default: name = Get_ItemName(_index);break;
		}		
		return name;
	}

	
	// 아틈 이름 가저오기
	public static string Get_ItemName(int _index)
	{
		return Data_Game.instance.datagame[_index].name;
	}
	
	// 아틈 구매 가능한지 알리기
	public static bool Check_BuyGetItem(PAY_TYPE _type, int _price)
	{		
		bool isopen = false;
		
		// Use_Pay already deducts the price on success. On failure, only dragonball and coin open
		// their shop panel, so a failed joomuck payment just returns false.
		if(Use_Pay(_type,_price))
		{
			isopen = true;
		}
		else
		{
			switch(_type)
			{
			case PAY_TYPE.DRAGONBALL: Util.SendMessage_UiPanel("22_shop_dragonball", "Show_Dragonball");break;
			case PAY_TYPE.COIN: Util.SendMessage_UiPanel("24_shop_coin", "Show_Coin");break;
			}
		}
		
		return isopen;
	}
	
	// 기본 구입 아틈 인지 체크
	public static bool Check_BaseItem(int _index)
	{
		bool isopen = false;
		switch(_index)
		{
		case 100: case 101: case 102: case 103: case 104: case 105: case 106: 
		case 200: case 201: case 202: case 203: case 204: case 205: case 206:
		case 300: case 301: case 302: case 303: case 304: case 305: case 306:
		// Index 0 and the three currency bundle ranges count as base purchases; every other ID
		// returns false.
		case 0:
			isopen = true;
			break;
		default: isopen = false;break;
		}	
		return isopen;
	}
	
	// 아이템 가지고 있는 데이터 증가
	
	public static void Plus_GetItem(int _index, int _count)
	{
		int temp;
		int temp_index;
		switch(_index)
		{
		case 100: case 101: case 102: case 103: case 104: case 105: case 106:
			Plus_Dragonball(_count);
			break;
		case 200: case 201: case 202: case 203: case 204: case 205: case 206:	
			Plus_Coin( _count );
			break;
		case 300: case 301: case 302: case 303: case 304: case 305: case 306:			
			Plus_Joomuck( _count );
			break;
			
			// 에이블 증가 
		case 400: case 401: case 402: case 403:
			temp_index = _index - 400;
			// For the 400s the skill slot is the ID minus 400. The use count grows by _count, but
			// the level rises by exactly one per call, and only while it is below
			// BaseGame.skill_maxlevel.
			Data_NetWork.Instance.chr_data[BaseGame.sel_chr].skill_count[temp_index]+= _count;
			if(Data_NetWork.Instance.chr_data[BaseGame.sel_chr].skill_level[temp_index] < BaseGame.skill_maxlevel)
			{
				// temp re-reads the same skill level just compared, so the new level is the old
				// one plus one.
				temp = Get_ChrSkilllevel(BaseGame.sel_chr, temp_index);
				Data_NetWork.Instance.chr_data[BaseGame.sel_chr].skill_level[temp_index] = temp+1;
			}
			break;
			
// 아이템 레벨 증가
		case 500: case 501: case 502: case 503:
			// The 500s raise the selected character's item level by one per call; _count is not
			// used for these IDs.
			temp_index = _index-500;
			temp = Data_NetWork.Instance.chr_data[BaseGame.sel_chr].item_level[temp_index];
			Data_NetWork.Instance.chr_data[BaseGame.sel_chr].item_level[temp_index] = temp+1;
			break;
		case 510: case 511: case 512: case 513: case 514: case 515: case 516:
			// IDs 510–516 map to menuitem_buy slots 0–6, which must exist in that array.
			Data_NetWork.Instance.menuitem_buy[_index-510] += _count;
			break;
		case 600: case 601: case 602:
			temp_index = _index-600;
			// The 600s target the character given by the ID (600 is character 0), not
			// BaseGame.sel_chr. The level-up sound plays only when the previous level was above 0,
			// so raising a level from 0 is silent.
			temp = Data_NetWork.Instance.chr_data[temp_index].level;
			Data_NetWork.Instance.chr_data[temp_index].level = temp + 1;
			if( temp > 0 )
				BaseGame.sound.Play_MultySound( CM_SOUND.EFF_LEVELUP );
			break;
		case 700: case 701: case 702: case 703: case 704: case 705: case 706:
			temp_index = _index-700;
			temp = Get_PetLevel( temp_index );
			// A pet level of -1 goes straight to 1, any other level rises by one, and the revival
			// sound plays only when the previous level was above 1.
			if( temp == -1){
				Set_PetLevel( temp_index, 1 );
			}
			else{
				Set_PetLevel( temp_index, temp+1 );
			}
			if( temp > 1 )
				BaseGame.sound.Play_MultySound( CM_SOUND.EFF_REVIVAL );
			break;
		}	
		// The save runs after every call, including IDs that matched no case.
		SaveLoad.instance.Save_Data();
	}
	
	// 이하 사용자 데이터
	
	public static int Get_ChrSoundIndex (int _index )
	{
		// Each character owns a block of eight sound indexes. Example: character 2 starts at 16.
		return _index * 8;
	}

	// 미션 진행 표시
	public static string Get_MissionSub(MISSION_TYPE _type, float _count, float _max)
	{
		string text;
		switch(_type)
		{
		case MISSION_TYPE.S_WALL: case MISSION_TYPE.S_NPC: case MISSION_TYPE.S_COMBO: case MISSION_TYPE.S_FEVER:
		case MISSION_TYPE.S_SCORE: case MISSION_TYPE.S_TRAP: case MISSION_TYPE.S_COIN: case MISSION_TYPE.S_JUMP:
		case MISSION_TYPE.S_WARP: case MISSION_TYPE.S_LUCKBAG:
			// Progress reads "current/max", with the current value wrapped in the red colour tags.
			// The casts to int truncate, so 3.9 shows as 3.
			text = string.Format("[ff0000]{0}[-]/{1}", (int)_count, (int)_max);break;
		case MISSION_TYPE.S_JUMPSTAY:
			text = string.Format("[ff0000]{0:##0.00}[-]/{1:##0.00}", _count, _max);break;
		case MISSION_TYPE.S_DISTANCE:
			text = string.Format("[ff0000]{0:##0.00}m[-]/{1:##0}m", _count, _max);break;
		case MISSION_TYPE.S_DISTANCE_LIMITE:
			// Time- and distance-limited missions show only the current value with no maximum, and
			// the time limit reuses Util's time formatter.
			text = string.Format("[ff0000]{0:##0.00}m[-]", _count);break;
		case MISSION_TYPE.S_TIME_LIMITE:
			text = Util.Convert_MiliTimeText(_count);break;
		// Mission types not listed here produce an empty string.
		default:
			text = string.Empty;break;
		}
		return text;
	}

	// 미션 텍스트
	public static string Get_MissionText(MISSION_TYPE _type, float _count)
	{
		string text;
		switch(_type)
		{
		case MISSION_TYPE.S_WALL:
			// Each mission type pairs the red-tagged target value with its own unit suffix.
			// Integer-valued types truncate the float, and jump-stay and distance keep two
			// decimals.
			text = string.Format("[ff0000]{0}[-]개", (int)_count);break;
		case MISSION_TYPE.S_NPC:
			text = string.Format("[ff0000]{0}[-]마리", (int)_count);break;
		case MISSION_TYPE.S_COMBO: case MISSION_TYPE.S_FEVER: case MISSION_TYPE.S_JUMP: case MISSION_TYPE.S_WARP:
			text = string.Format("[ff0000]{0}[-]회", (int)_count);break;
		case MISSION_TYPE.S_SCORE:
			text = string.Format("[ff0000]{0}[-]점", (int)_count);break;
		case MISSION_TYPE.S_LUCKBAG:
			text = string.Format("[ff0000]{0}[-]번 치기", (int)_count);break;
		case MISSION_TYPE.S_TRAP:
			text = string.Format("[ff0000]{0}[-]번", (int)_count);break;
		case MISSION_TYPE.S_COIN:
			text = string.Format("[ff0000]{0}[-]전", (int)_count);break;
		case MISSION_TYPE.S_JUMPSTAY:
			text = string.Format("[ff0000]{0:##0.00}[-]초", _count);break;
		case MISSION_TYPE.S_DISTANCE: case MISSION_TYPE.S_DISTANCE_LIMITE:
			text = string.Format("[ff0000]{0:##0.00}[-]m", _count);break;
		case MISSION_TYPE.S_TIME_LIMITE:
			text = Util.Convert_MiliTimeText(_count);break;
		default:
			text = string.Empty;break;
		}
		return text;
	}
	
	// 아이템 레벨
	public static int Get_ChrItemlevel(int _selchr, int _index)
	{
		return Data_NetWork.Instance.chr_data[_selchr].item_level[_index];
	}
	
	// 스킬 레벨
	public static int Get_ChrSkilllevel(int _selchr, int _index)
	{
		return Data_NetWork.Instance.chr_data[_selchr].skill_level[_index];
	}
	
	// 펫 레벨
	public static int Get_PetLevel( int _index )
	{
		return Data_NetWork.Instance.pet_level[_index];
	}
	public static void Set_PetLevel( int _index, int _value )
	{
		Data_NetWork.Instance.pet_level[_index] = _value;
	}

	// 캐릭터 정보
	public static Chr_Info Get_Chr(int _selchr)
	{
		return Data_NetWork.Instance.chr_data[_selchr];
	}
	
	// 레벨
	public static int Get_Chrlevel(int _selchr)
	{
		return Data_NetWork.Instance.chr_data[_selchr].level;
	}
	
	// 선택 아이템 얻기
	public static bool Check_SelItem(int _selchr)
	{
		// Any value above 0 counts as selected; Set_SelItem below stores only 1 or 0.
		if( BaseGame.sel_item[ _selchr ]  > 0 )
		return true;
		
		return false;
	}

	// 선택 아이템 설정
	public static void Set_SelItem(int _selchr, bool _isActive)
	{
		BaseGame.sel_item[ _selchr ] =  _isActive?1:0;
	}

	// 아이템 사용 시간
	
	public static float Get_ItemUseTime(int _index, int _level)
	{
		// Item and skill durations both use the same level formula in Get_Ability.
		return Get_Ability(_index,_level);
	}
	
	// 스킬 
	public static float Get_SkillUseTime(int _index, int _level)
	{
		return Get_Ability(_index,_level);
	}

	public static int Get_UseTime(int _itemindex)
	{
		return Data_Game.instance.datagame[_itemindex].usetime;
	}

	public static float Get_BasicAbility( int _itemindex )
	{
		return Data_Game.instance.datagame[_itemindex].ability;
	}

	public static float Get_plusAbility( int _itemindex )
	{
		return Data_Game.instance.datagame[_itemindex].plus;
	}

	// 아틈 사용시간
	public static float Get_Ability(int _itemindex, int _level)
	{
		// A level of 1 or below gives just the base ability, and each level above 1 adds one plus
		// step. Example: base 5, plus 0.5 and level 4 give 5 + 0.5 * 3 = 6.5.
		int temp_level = _level-1;
		
		if(temp_level < 0)
			temp_level = 0;

		return Get_BasicAbility(_itemindex) + (Get_plusAbility(_itemindex) * temp_level);
	}
	public static float Get_PetFeverTime(int _itemindex)
	{
		// temp is the pet slot (index minus 700); the cloud pet (slot 0) lengthens fever by its
		// level's ability.
		int temp = _itemindex - 700;
		// Non-cloud pets keep their fixed usetime from the table.
		float time = Get_UseTime(_itemindex);

		if( temp == 0)
			time = Get_Ability(_itemindex, Get_PetLevel(temp));

		// The selected character's item slot 0, which matches ID 500, adds its ability on top of
		// the pet time for every pet, but only when that item has a level above 0.
		int temp_level = Get_ChrItemlevel( BaseGame.sel_chr, 0 );
		if(temp_level > 0)
			time += Get_Ability(500,temp_level);

		return time;
	}

	public static int Get_ChrHp(int _index, int _level)
	{
		int hp = 0;
		// HP comes from the character's table row (600 plus the character index) at the given
		// level. In the tutorial scene it is replaced by 1000 regardless of level.
		hp = (int)Get_Ability(600+_index, _level);

		if( Application.loadedLevel == (int)LOADLEVEL.TUTORIAL )
			hp = 1000;

		return hp;
	}

	// 리스트 해제
	public static void Init_itemList( List<GameObject> _itemlist )
	{
		foreach(GameObject a in _itemlist )
		{
			// Each object is destroyed at once rather than at frame end. The list is cleared
			// afterwards so it holds no references to destroyed objects.
			GameObject.DestroyImmediate( a );
		}
		_itemlist.Clear();
	}
	

	// 리스트 해제
	public static void Init_ListInfo( List<Invate_Info> _listinfo )
	{
		for(int i=0;i<_listinfo.Count;i++){
			// Each slot is nulled before the clear, which empties the list in place for the caller
			// that owns it.
			_listinfo[i] = null;
		}
		
		_listinfo.Clear();
	}

	// 로딩 이미지
	public static void Set_LoadingImg( bool _isActive )
	{
		if(_isActive)
			Util.SendMessage_UiPanel("51_menu_loading", "Show_Loading" );
		else
			Util.SendMessage_UiPanel("51_menu_loading", "Hide_Loading" );
	}

	// 자기 사진 가저오기
	public static Texture2D Get_NormalImg( )
	{
		// The texture is loaded from the Resources folder; if no Texture2D is found there, the
		// cast yields null.
		return Resources.Load("img/kb_icon", typeof(Texture2D)) as Texture2D;
	}

	// 닉네임 8글자 이냐 ?짜르기
	public static string Get_NickName(string _nickname)
	{
		string name;
		
		// Names longer than eight characters keep their first eight plus "...". Example:
		// "abcdefghij" becomes "abcdefgh...". Names of eight characters or fewer are returned
		// unchanged.
		if(_nickname.Length > 8)
			name = string.Format("{0}...",_nickname.Substring(0,8));
		else
			name = _nickname;
		
		return name;
	}

	// 게임 에서 보여줄 아틈 계산
	public static void Plus_GameUseItem(int _itemid, int _count)
	{
		bool isset = false;
		
		// Entries are unique by ID: a matching entry has its count increased, and only an
		// unmatched ID appends a new entry through Set_GameUseItem.
		for(int i=0;i<BaseGame.Use_itemlist.Count;i++)
		{
			if(BaseGame.Use_itemlist[i].ID == _itemid)
			{
				isset = true;
				BaseGame.Use_itemlist[i].CNT += _count;
				break;
			}
		}
		
		if(!isset)
			Set_GameUseItem(_itemid,_count);
	}
	
	// 게임에서 보여줄 아이템 설정
	public static void Set_GameUseItem(int _itemid, int _count)
	{
		IDLV_INFO temp_info = new IDLV_INFO();
		temp_info.ID = _itemid;
		temp_info.CNT = _count;
		
		BaseGame.Use_itemlist.Add(temp_info);
	}

	// 게임 쓰는 아이템 초기화
	public static void Init_GameUseItem()
	{
		BaseGame.Use_itemlist.Clear( );
	}



	// 아틈 샀는지 체크
	public static bool Load_Pay(PAY_TYPE _type, int _count )
	{
		bool check = false;
		
		// Load_Pay only checks the balance and changes nothing. PAY_TYPE.NONE always passes, and
		// any other type fails.
		if( _type == PAY_TYPE.COIN)
		{
			if(Get_Coin() >= _count)
				check = true;
		}
		else  if( _type == PAY_TYPE.DRAGONBALL)
		{
			if(Get_Dragonball() >= _count)
				check = true;
		}
		else  if( _type == PAY_TYPE.JOOMUCK)
		{
			if(Get_Joomuck() >= _count)
				check = true;
		}
		else if(_type == PAY_TYPE.NONE)
			check = true;
		
		return check;
	}
	
	// 아틈 사기 
	public static bool Use_Pay(PAY_TYPE _type, int _use )
	{
		int temp;
		
		bool isok = false;
		
		if(_type == PAY_TYPE.COIN)
		{
			// The balance is written back only if it stays at or above zero. Example: 100 coins
			// and a price of 30 leave 70; a price of 120 leaves 100 and returns false. Nothing is
			// saved here.
			temp = Get_Coin() - _use;
			if(temp >= 0)
			{
				Set_Coin(temp);
				isok = true;
			}
			else isok = false;
		}
		else if(_type == PAY_TYPE.DRAGONBALL)
		{
			temp = Get_Dragonball() - _use;
			if(temp >= 0)
			{
				Set_Dragonball(temp);
				isok = true;
			}
			else isok = false;
		}
		else if(_type == PAY_TYPE.JOOMUCK)
		{
			temp = Get_Joomuck() - _use;
			if(temp >= 0)
			{
				Set_Joomuck(temp);
				isok = true;
			}
			else isok = false;
		}
		else if(_type == PAY_TYPE.NONE)
			isok = true;
		
		return isok;
	}
	
	public static void Set_Coin( int _coin )
	{
		Data_NetWork.Instance.coin = _coin;
	}
	public static int Get_Coin( )
	{
		return Data_NetWork.Instance.coin;
	}
	
	public static void Plus_Coin( int _plus )
	{
		// Each Plus_ helper reads the current balance, adds the amount and writes the total back
		// through the matching setter.
		int temp = Get_Coin() + _plus;
		Set_Coin(temp);
	}
	
	public static void Set_Dragonball( int _dragonball )
	{
		Data_NetWork.Instance.dragonball = _dragonball;
	}
	
	public static int Get_Dragonball()
	{
		return Data_NetWork.Instance.dragonball;
	}
	
	public static void Plus_Dragonball( int _plus )
	{
		int temp = Get_Dragonball() + _plus;
		Set_Dragonball(temp);
	}

	public static int Get_Joomuck()
	{
		return Data_NetWork.Instance.joomuck;
	}
	
	public static void Set_Joomuck( int _value )
	{
		 Data_NetWork.Instance.joomuck = _value;
	}
	
	public static void Plus_Joomuck( int _plus )
	{
		int temp = Get_Joomuck() + _plus;
		Set_Joomuck(temp);
	}
	

	
	// 보낸 시간 체크해서 판별
	public static bool Check_InvateFri(List<Invate_Info> _info, string _id, long _nowtime)
	{
		// Only the first record with this id is checked. The stored time acts as an expiry: true
		// means the current time is still before it, and a friend with no record gives false.
		Invate_Info check_info = _info.Find( _invateinfo => _invateinfo.id == _id);
		
		if(check_info != null)
		{
			if(_nowtime < check_info.time)
				return true;
			else return false;
		}
		return false;
	}
	
	// 펫 해금 
	
	public static void Check_PetUnlock( PCOUNT_TYPE _type, int _value )
	{
		int temp_level = Get_PetLevel( (int)_type );
		
		// An already levelled pet (level 0 or above) or one whose unlock flag is set ends the
		// check before anything is saved.
		if( temp_level > -1 || SaveLoad.instance.Get_Data().pet_unlock[(int)_type] > 0 )
			return;
		
		// The threshold is picked by the pet type's numeric value, so PCOUNT_TYPE values must stay
		// within 0–5. Type 0's threshold of 0 unlocks on any non-negative value.
		int[] temp_cnt = { 0, 10, 50000, 50, 10, 7 };
		
		if(_value >= temp_cnt[(int)_type])
		{
			SaveLoad.instance.Get_Data().pet_unlock[ (int)_type ] = 1;
			if( temp_level < 0 )
			{
				// On unlock the pet gets level 0 (not -1), which later lets Plus_GetItem raise it
				// to 1. The save below runs whether or not the threshold was met.
				Set_PetLevel((int)_type, 0);
				menu_achievement.instance.Set_AchievementPopup( MESSAGE_PSTATE.PET_UNLOCK, (int)_type );
			}
		}
		SaveLoad.instance.Save_Data();
	}
	
	// 초대 메시지 보낼것 
	
	public static void Set_KaKaoPopupText( string _nickname, bool _isInvate  )
	{
		if(_isInvate)
		{
			Data_NetWork.Instance.popupmessagetext = string.Format( Text_Game.text[TEXT_DEF.KAKAO_INVATE_POP], _nickname );
			// Random.Range with int bounds returns 0, 1 or 2, so one of three consecutive TEXT_DEF
			// entries starting at the invite text is chosen. A notice_event of 100 replaces that
			// choice with the event text.
			string text = Text_Game.text[ (TEXT_DEF)((int)TEXT_DEF.KAKAO_INVATE + UnityEngine.Random.Range(0,3))];
			if(Data_NetWork.Instance.notice_event == 100)
				text = Text_Game.text[ TEXT_DEF.KAKAO_INVATE_EVENT ];
			// The popup text is filled with the friend's nickname, while the outgoing message is
			// filled with the player's own nickname from the saved user info.
			Data_NetWork.Instance.sendmessagetext = string.Format( text, SaveLoad.instance.Get_UserInfo().nickname );
		}
		else{
			Data_NetWork.Instance.popupmessagetext = string.Format( Text_Game.text[TEXT_DEF.KAKAO_MESSAGE_POP], _nickname );
			string text = Text_Game.text[ (TEXT_DEF)((int)TEXT_DEF.KAKAO_MESSAGE + UnityEngine.Random.Range(0,3))];
			Data_NetWork.Instance.sendmessagetext = string.Format( text, SaveLoad.instance.Get_UserInfo().nickname );
		}
	}

	// 초대장 보내기
	public static void ADD_InvateInfo(List<Invate_Info> _info, string _id, long _time)
	{
		Invate_Info check_info = _info.Find( _invateinfo => _invateinfo.id == _id);
		
		if(check_info != null)
		{
			// The first existing record for the id is removed before the new one is appended, so a
			// resend replaces that record's expiry instead of adding a second one.
			_info.Remove( check_info );
		}
		
		Invate_Info temp = new Invate_Info( );
		temp.id = _id;
		temp.time = _time;
		
		_info.Add( temp );
		SaveLoad.instance.Save_Data();
	}
	
	// 아직 보낸적이 없는 친구 고르기
	public static List<Friend> Get_Friend(List<Friend> _item, List<Invate_Info> _invate)
	{
		// The input list is copied first, so removing entries never changes the caller's list.
		List<Friend> friend_list = new List<Friend>();		
		
		foreach(Friend a  in _item )
			friend_list.Add(a);
		
		// Every message-blocked friend and every friend in the saved list is left out.
		friend_list.RemoveAll(_invateinfo => _invateinfo.message_blocked == true || _invate.Exists(_info => _info.id == _invateinfo.userid));
		
		return friend_list;
	}

	// 보낸적이 없고 로컬 시간 지난것 지우기
	public static void Remove_SaveFriend(List<Invate_Info> _info)
	{
		long temp_timestamp = Util.Get_NowTime( );
		
		// Records whose expiry time has already passed are dropped, which makes those friends
		// eligible in Get_Friend again.
		_info.RemoveAll(_invateinfo => temp_timestamp > _invateinfo.time);
	}

	// 주간 목표 증가
	public static void Plus_WCount( WCOUNT_TYPE _type, int _value )
	{
		// The weekly slot is found by the counter type plus 200. If the counter is not one of this
		// week's goals, nothing is counted.
		int temp = Check_WCountIndex((int)(_type + 200));
		
		if(temp < 0)
			return;
		
		switch(_type)
		{
		case WCOUNT_TYPE.WALL:
		case WCOUNT_TYPE.NPC:
		case WCOUNT_TYPE.DISTANCE:
		case WCOUNT_TYPE.COMBO:
		case WCOUNT_TYPE.FEVER:
		case WCOUNT_TYPE.SCORE:
		case WCOUNT_TYPE.TRAP:
		case WCOUNT_TYPE.COIN:
		case WCOUNT_TYPE.LEVELUP:
		case WCOUNT_TYPE.STAR:
		case WCOUNT_TYPE.SENDPUNCH:
		case WCOUNT_TYPE.CHANGE_COIN:
		case WCOUNT_TYPE.CHANGE_PUNCH:
		case WCOUNT_TYPE.PLAY_GAME:
		case WCOUNT_TYPE.MISSION:
		case WCOUNT_TYPE.ITEM_USE:
		case WCOUNT_TYPE.ITEM_UP:
		case WCOUNT_TYPE.REVIVAL:
		case WCOUNT_TYPE.LUCKBAG:
		case WCOUNT_TYPE.MAGNET:
		case WCOUNT_TYPE.GOLD_COIN:
		case WCOUNT_TYPE.SLIVER_COIN:
		case WCOUNT_TYPE.FOOD:
		case WCOUNT_TYPE.FEATHER:
			SaveLoad.instance.Get_Data().week_missionk[ (int)_type ] += _value;
			break;
		case WCOUNT_TYPE.WMISSION_1:
			// The goal-count counter is overwritten rather than added to, because it receives the
			// current total of completed goals.
			SaveLoad.instance.Get_Data().week_missionk[ (int)_type ] = _value;
			break;
		}
		
		if( !SaveLoad.instance.Get_WeekInfo(temp).success )
		{
			// The slot's check value mirrors the counter only while the goal is unfinished. Once a
			// goal succeeds, check is set to -1 and the success flag stops further updates.
			SaveLoad.instance.Get_WeekInfo(temp).check = SaveLoad.instance.Get_Data().week_missionk[ (int)_type ];
			
			if(Check_WMission(temp))
			{
				SaveLoad.instance.Get_WeekInfo(temp).check = -1;
				SaveLoad.instance.Get_WeekInfo(temp).success = true;
				menu_achievement.instance.Set_AchievementPopup( MESSAGE_PSTATE.WEEK_GOAL, temp );
				
				// After any goal completes, the completed goals are counted and reported as the
				// WMISSION_1 counter. This recursion ends because a slot already marked successful
				// is skipped. The save happens only on a completion.
				int count = 0;
				for(int i=0;i<BaseGame.weekms_count;i++)
				{
					if(SaveLoad.instance.Get_WeekInfo(i).success)
						count++;
				}
				Plus_WCount(WCOUNT_TYPE.WMISSION_1,count);
				
				SaveLoad.instance.Save_Data();
			}
		}
	}

	public static void Init_WCountIndex( )
	{
		Weekms_Info[] temp_info = SaveLoad.instance.Get_WeekInfo();
		for(int i=0;i<temp_info.Length;i++)
		{
			// Element 1 of each week entry is the goal's counter key, which Check_WCountIndex
			// compares with the counter type plus 200. weekms_index must be at least as long as
			// the saved week info.
			BaseGame.weekms_index[i] = temp_info[i].data[1];
		}
	}

	// 주간 목표에서 카운트 확인
	public static int Check_WCountIndex( int _index )
	{
		// The result is -1 when the slot table is null or no slot among the first
		// BaseGame.weekms_count matches the key.
		int temp = -1;
		if(BaseGame.weekms_index == null)
			return temp;
		
		for(int i=0;i<BaseGame.weekms_count;i++)
		{
			if(BaseGame.weekms_index[i] == _index)
			{
				temp = i;
				break;
			}
		}
	
		return temp;
	}

	// 주간 목표 클리어 
	public static bool Check_WMission( int _index )
	{
		// Element 2 of the week entry is the target. Reaching it exactly counts as clearing the
		// goal.
		if( SaveLoad.instance.Get_WeekInfo(_index).check >= SaveLoad.instance.Get_WeekInfo(_index).data[2] )
		{
			return true;
		}

		return false;
	}	

	// 초대 외쳐 아틈 이름 구하기
	public static string Get_InvateItemSub( int[] _baseItemIdCnt, int _index )
	{
		// The array holds flattened id/count pairs. Example: index 1 reads elements 2 and 3. The
		// text is the item name, a space, then the count immediately followed by its unit.
		int id = _baseItemIdCnt[ _index*2 ];
		int cnt = _baseItemIdCnt[ _index*2+1 ];

		return string.Format( "{0} {1}{2}", Get_ItemName(id), cnt, Text_Game.Get_Unit(id) );

	}
}
