using System.Collections.Generic;
using VO;

/// <summary>
/// A purchase staged by a shop panel and read by the buy popup and the SHOP_BUY request.
/// </summary>
public class BuyInfo
{
	public SHOP_ITEM buy_item;
	public SHOP_TYPE buy_item_type;
	public PAY_TYPE buy_pay;
	public int buy_price;
	public int buy_count;
	public int buy_dc_percent;
	public bool buy_immediately;
}

/// <summary>
/// Globals shared by every scene: scene objects, game state, selections, run scores and limits.
/// </summary>
public static class BaseGame
{
	// 씬 객체
	public static Sound_Control sound;
	public static Menu_Control menucontrol;
	public static Ui_Control uicontrol;
	public static UiGame_Control uigamecontrol;
	public static Game_Control gamecontrol;
	public static game_ui gameui;
	public static Bg_Control bgcontrol;
	public static Board_Control boardcontrol;
	public static Garbage_Control garbagecontrol;
	public static LuckBag_Control luckbagcontrol;
	public static effect_font effectfont;
	public static chr_script chrscript;
	public static Tutorial_Control tutorialcontrol;

	// 상태
	public static GAME_STATE game_state, regame_state;
	public static GAME_STATE next_state = GAME_STATE.MENU_INIT;
	public static SCENCE_TYPE loadState;
	public static bool isGuest, isPause, isGameEnd, isTutorial, isfever, isRevival, isViewNotice, isLoadActive;
	public static bool isRankingUpdate;

	// 구매 ([0] 캐릭터/장비/무공/소환수/아이템, [1] 여의주로 엽전/주먹, [2] 현금 여의주)
	public static readonly BuyInfo[] buyinfo = { new BuyInfo(), new BuyInfo(), new BuyInfo() };
	public static int buy_select = 0;

	// 한계값
	public const int shop_count = 15;
	public const int shop_item_gap = 4;
	public const int item_lv_max = 20;
	public const int item_maxlevel = 20;
	public const int item_nextlevel = 5;
	public const int skill_maxlevel = 20;
	public const int pet_maxlevel = 10;
	public const int stage_max = 40;
	public const int thema_change = 20;
	public const int Basic_Rank = 9999;
	public const int weekms_count = 5;

	// 선택
	public static int stage_index, game_stage, game_thema;
	public static int sel_chr;
	public static PET_TYPE sel_pet;
	public static readonly int[] sel_item = new int[shop_count];
	public static readonly List<IDLV_INFO> Use_itemlist = new List<IDLV_INFO>();
	public static int myrank, mylastrank;
	public static readonly int[] weekms_index = new int[weekms_count];

	// 게임 진행
	public static Mission[] mission;
	public static float[] game_count;
	public static readonly float[] game_sdata = new float[6];
	public static int score, score_combo, score_npc, score_total;
	public static float score_distance;
	public const float score_distance_value = 2f;
	public static int combo_cnt;
	public static float combo_time, combo_timeMax = 5f;
	public static float fever_cnt, fever_cntMax;
	public static int fever_active_cnt;
	public static float gamespeed;
	public static int gamespeed_level, load_map_level;
	public const float ditancespeed = 0.4f;
	public const float backlayer_value = 3f;
	public static int result_coin, result_orb;
	public static bool result_ismission;
	public static int cntFreeRevival;

	// 타이틀, 메뉴 시작: 저장 데이터와 아이템 표를 준비하고 선택을 불러온다
	public static void Init()
	{
		if(SaveLoad.instance == null) SaveLoad.instance = new SaveLoad();
		if(Data_Game.instance == null) Data_Game.instance = new Data_Game();
		sel_chr = SaveLoad.instance.Get_Data().selectchr;
		sel_pet = (PET_TYPE)SaveLoad.instance.Get_Data().selectpet;
	}

	// 씬 변경 전: 지난 판의 상태를 지운다 (지난 씬의 객체는 파괴되어 null로 읽힌다)
	public static void clearGlobalData()
	{
		isPause = false;
		isfever = false;
		gamespeed = 0;
	}
}
