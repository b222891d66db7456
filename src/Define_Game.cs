/// <summary>
/// Scene build indexes: 0 splash, 1 title, 2 menu, 3 loading, 4 game, 5 tutorial.
/// </summary>
public enum SCENCE_TYPE {
  TITLE = 1,
  MAIN_MENU = 2,
  GAME = 4,
  TUTORIAL = 5,
}
public enum SCENE_INDEX {
  GAME_MENU = 2,
  GAME_MAIN = 4,
}
public enum GAME_TYPE {
  MENU = 2,
  GAME = 4,
}
public enum LEVEL_TYPE {
  MAIN = 2,
}
/// <summary>
/// Compared with the loaded scene index: walls score only in scene BOSS.
/// </summary>
public enum GAME_STAGE {
  BOSS = 4,
  TUTORIAL = 5,
}
/// <summary>
/// TITLE and GAMESTART are compared with scene indexes (2, 4); MENU_MAIN, MENU_CHR, MENU_PET and
/// WORLD_MAP are the bottom tabs (state - 5).
/// </summary>
public enum GAME_STATE {
  NULL,
  NOTICE,
  TITLE = 2,
  MENU_INIT,
  GAMESTART = 4,
  MENU_MAIN = 5,
  MENU_CHR = 6,
  MENU_PET = 7,
  WORLD_MAP,
  MENU_SCENE,
  WORLD_SCENE,
  STAGE_INFO,
  GAME_CHECK,
  GAME_SCENE,
  GAME_INIT,
  GAME_LOAD,
  GAME_READY,
  GAME_MISSION,
  GAME,
  GAME_REVIVAL,
  GAME_RESULT,
}
/// <summary>
/// Item ids: 101-106 orb packs, 200-206 coins, 301-306 fists, 400-403 skills, 500-503 equipment,
/// 510-516 stage items, 600-602 characters, 700-705 pets. Other ids arrive by cast.
/// </summary>
public enum SHOP_ITEM {
  NULL = 0,
  WHOLE_ITEM_1 = 101,
  COIN_COMMON = 200,
  PUNCH_ITEM_1 = 301,
  SKILL_DASH = 400,
  VIEW_SKILL_3BLINK = 400,
  VIEW_ITEM_SPLITITEM = 500,
  PET_FAIRY1 = 510,
  VIEW_GINGERBREAD = 600,
  VIEW_PET_LUCKY_STAR = 700,
}
/// <summary>
/// Pet id = value + 700; 0 is the cloud.
/// </summary>
public enum PET_TYPE {
  CLOUD,
  HAK,
  TURTLE,
  TIGER,
  CROCODILE,
  DRAGONE,
}
/// <summary>
/// Pet slot whose unlock condition is counted (thresholds in Util_Game.Check_PetUnlock).
/// </summary>
public enum PCOUNT_TYPE {
  STAGE = 1,
  SCORE,
  STAR,
  CHR_LEVEL,
  ATTEND,
}
/// <summary>
/// Stage missions start at 100: value - 100 is the title and counter slot.
/// </summary>
public enum MISSION_TYPE {
  S_NULL = 0,
  NONE = 0,
  S_WALL = 100,
  S_NPC,
  S_DISTANCE,
  S_COMBO,
  S_FEVER,
  S_SCORE,
  S_TRAP,
  S_COIN,
  S_TIME_LIMITE,
  S_JUMP,
  S_WARP,
  S_LUCKBAG,
  S_DISTANCE_LIMITE,
  S_JUMPSTAY,
}
/// <summary>
/// Slot in BaseGame.game_count; 5 is the score (GAME_COUNT.GAME_SCORE).
/// </summary>
public enum MCOUNT_TYPE {
  WALL,
  NPC,
  DISTANCE,
  COMBO,
  FEVER,
  TRAP = 6,
  COIN,
  TIME,
  JUMP,
  WARP,
  LUCKBAG,
  DISTANCE_LIMITE,
  JUMPSTAY,
  ORB,
}
public enum GAME_COUNT {
  GAME_DISTANCE = 2,
  GAME_SCORE = 5,
}
public enum SGAME_TYPE {
  MAX_COMBO = 3,
  GET_COIN = 7,
  GET_BALL = 14,
}
/// <summary>
/// First slot of a pair in BaseGame.game_sdata.
/// </summary>
public enum SGAME_DATA {
  DISTANCE = 0,
  COIN = 2,
  ORB = 4,
}
public enum MISSION_STATE {
  NULL,
  PLAY,
  SUCCESS,
  FAIL,
}
/// <summary>
/// Slot in the weekly counters; the weekly goal type is value + 200.
/// </summary>
public enum WCOUNT_TYPE {
  WALL,
  NPC,
  DISTANCE,
  COMBO,
  FEVER,
  SCORE,
  TRAP,
  COIN,
  LEVELUP,
  STAR,
  SENDPUNCH,
  CHANGE_COIN,
  CHANGE_PUNCH,
  PLAY_GAME,
  MISSION,
  ITEM_USE,
  ITEM_UP,
  WMISSION_1,
  REVIVAL,
  LUCKBAG,
  MAGNET,
  GOLD_COIN,
  SLIVER_COIN,
  FOOD,
  FEATHER,
}
/// <summary>
/// Weekly goal types start at 200, in WCOUNT_TYPE order.
/// </summary>
public enum WEEKMISSION_TYPE {
  W_WALL = 200,
  W_NPC,
  W_DISTANCE,
  W_COMBO,
  W_FEVER,
  W_SCORE,
  W_TRAP,
  W_COIN,
  W_LEVELUP,
  W_STAR,
  W_SENDPUNCH,
  W_CHANGE_COIN,
  W_CHANGE_PUNCH,
  W_PLAY_GAME,
  W_MISSION,
  W_ITEM_USE,
  W_ITEM_UP,
  W_WMISSION_1,
  W_REVIVAL,
  W_LUCKBAG,
  W_MAGNET,
  W_GOLD_COIN,
  W_SLIVER_COIN,
  W_FOOD,
  W_FEATHER,
}
/// <summary>
/// Index in Sound_Control's clip list. Character voices come in blocks of 8 from 33.
/// </summary>
public enum CM_SOUND {
  BGM_MENU,
  BGM_GAMEOVER,
  BGM_INGAME1,
  BGM_INGAME2,
  BGM_TITLE,
  EFF_SUCCESS,
  EFF_RESULT,
  EFF_COIN,
  EFF_NPC,
  EFF_BALL,
  EFF_TRIGER,
  EFF_CANNON,
  EFF_BOMB,
  EFF_BUTTON,
  EFF_LEVELUP,
  EFF_MISSION,
  EFF_JUMP,
  EFF_NUMBER,
  EFF_NEWRECORD,
  EFF_FEVER,
  EFF_BOKJOO,
  EFF_WARF,
  EFF_REVIVAL,
  EFF_HAK,
  EFF_JARA,
  EFF_TIGER,
  EFF_AGER,
  EFF_DRAGON,
  VOI_MISSION,
  VOI_READY,
  VOI_START,
  VOI_SUPERTIME,
  VOI_SPEEDUP,
  VOI_ABYO,
  VOI_ABYO_MAGNET,
  VOI_ABYO_ABILITY,
  VOI_ABYO_DASH,
  VOI_ABYO_AIMING,
  VOI_ABYO_DAMAGE,
  VOI_ABYO_FEVER,
  VOI_ABYO_DIE,
  VOI_BOCA,
  VOI_BOCA_MAGNET,
  VOI_BOCA_ABILITY,
  VOI_BOCA_DASH,
  VOI_BOCA_AIMING,
  VOI_BOCA_DAMAGE,
  VOI_BOCA_FEVER,
  VOI_BOCA_DIE,
  VOI_ARYO,
  VOI_ARYO_MAGNET,
  VOI_ARYO_ABILITY,
  VOI_ARYO_DASH,
  VOI_ARYO_AIMING,
  VOI_ARYO_DAMAGE,
  VOI_ARYO_FEVER,
  VOI_ARYO_DIE,
}
/// <summary>
/// Index in chr_script.ani_name. PUNCH1, PUNCH2, KICK must be 4, 5, 6 and follow RUN.
/// </summary>
public enum CHR_STATE {
  IDLE,
  READY_IDLE,
  READY,
  RUN,
  PUNCH1,
  PUNCH2,
  KICK,
  FEVER_START,
  FEVER_MOVE,
  JUMP_UP,
  JUMP_WARP1,
  JUMP_WARP2,
  FIVER_END,
  JUMP_LAND,
  FEVER_WARP1,
  FEVER_WARP2,
  CRASH,
  DIE,
  SKILL_WIDEPUNCH,
  DIE_IDLE,
}
/// <summary>
/// Skill slot (id = value + 400); INIT resets every slot.
/// </summary>
public enum CHR_SKILL {
  INIT = -1,
  NEAR_ATTACK,
  CALL,
  BIG,
  FAR_ATTACK,
}
/// <summary>
/// Index in effect_font's effect list; INIT and NULL are negative (no effect).
/// </summary>
public enum CHR_EFFECT {
  INIT = -2,
  NULL = -1,
  CLOUD_LINE,
  KWANG_ATTACK,
}
public enum EFFECT_FONT {
  GOOD1,
  GOOD2,
  BAD1,
  BAD2,
  INIT,
}
/// <summary>
/// Index in effect_sprite.Effect_Fixed (1-4); slot 0 is SKILL_HAND1's partner.
/// </summary>
public enum FIXED_EFFEC {
  SKILL_HAND1 = 1,
  FEVER,
  MAGNET,
  SHIELD,
}
/// <summary>
/// APPEAR, MOVE, INACTIVE index game_pet's clip names.
/// </summary>
public enum PET_STATE {
  APPEAR,
  MOVE,
  INACTIVE,
  INIT,
  WARP,
}
/// <summary>
/// The first four index game_cannonbomb's clip names.
/// </summary>
public enum BOMB_STATE {
  DROP,
  IDLE,
  REMOVE,
  BURST,
  INACTIVE,
}
/// <summary>
/// Index in game_luckbag's clip names (HIT = 2).
/// </summary>
public enum LUCKBAG_STATE {
  INIT,
  ACTIVE,
  HIT,
  INACTIVE,
}
/// <summary>
/// First byte of each map record.
/// </summary>
public enum OBJ_KIND {
  ROAD,
  DECO,
  WALL,
  TRAP,
  CANNON,
  ITEM,
  EVENT,
}
public enum OBJ_STATE {
  INIT,
  ACTIVE,
  INACTIVE,
}
/// <summary>
/// INACTIVE is 0: pooled items never created stay still.
/// </summary>
public enum ITEM_STATE {
  INACTIVE,
  INIT,
  CREATE,
  ACTIVE,
  GET,
}
/// <summary>
/// Map subtypes arrive by cast from the map byte; _01 is 0.
/// </summary>
public enum ROAD_TYPE {
  ROAD_TYPE_01,
}
public enum DECO_TYPE {
  DECO_TYPE_01,
}
public enum TRAP_TYPE {
  TRAP_TYPE_01,
}
public enum CANNON_TYPE {
  CANNON_TYPE_01,
}
public enum EVENT_TYPE {
  EVENT_TYPE_01,
}
/// <summary>
/// Index in game_item's sprite names.
/// </summary>
public enum MAPITEM_TYPE {
  GAME_ITEM_SLIVER,
  GAME_ITEM_GOLD,
  GAME_ITEM_FEATHER,
  GAME_ITEM_MAGNET,
  GAME_ITEM_FOOD,
  GAME_ITEM_PROTECTIVE,
  GAME_ITEM_JEWEL,
  GAME_ITEM_ORB,
}
public enum JUMP_STATE {
  INIT,
  UP,
  DOWN,
  SLOW_DOWN,
}
public enum SHILD_TYPE {
  NONE,
  ITEM,
  TIME,
}
public enum CAMERA_STATE {
  INIT,
  IDLE,
  ACTIVE,
  INACTIVE,
  FOCUS,
  ZOOM_IN,
  ZOOM_OUT,
  SHAKE_SMALL,
  SHAKE_BIG,
}
public enum EFFECT_BLOCK {
  WALL_NOR,
  WALL_FEVER,
  WALL_DUST,
  ITEM_NOR,
  ITEM_COIN,
  ITEM_HP,
  ITEM_JUMP,
  TRAP_BOOM,
  SKILL_WARP,
}
public enum TRAP_STATE {
  INIT,
  INIT_CRASH,
  DROP,
  DROP_CRASH,
  BREAK,
  INACTIVE,
}
public enum CANNON_STATE {
  INIT,
  ACTIVE,
  OPEN,
  FIRE,
  REMOVE,
  INACTIVE,
}

/// <summary>
/// Map chunk read by Util_Map.Load_fileData. A struct: Board_Control reads .isload of unfilled
/// array elements.
/// </summary>
public struct LoadInfo {
  public int count;
  public byte[,] data;
  public float[,] pos;
  public float[,] scale;
  public float[,,] subpos;
  public float[,,] subscale;
  public bool isload;
}

namespace DefineType {
  /// <summary>
  /// Tutorial steps. Tutorial_Control tests ordinals (punch 5-8, jump 9-12 and 15-18) and
  /// advances by value + 1; the unreferenced TUTORIAL_7 puts TUTORIAL_10 in a jump window.
  /// </summary>
  public enum TUTORIAL_STATE {
    LOAD,
    VIEW,
    TUTORIAL_1,
    TUTORIAL_1_2,
    TUTORIAL_2_0,
    TUTORIAL_2_2,
    TUTORIAL_5,
    TUTORIAL_5_2,
    TUTORIAL_6,
    TUTORIAL_6_2,
    TUTORIAL_7,
    TUTORIAL_8,
    TUTORIAL_8_2,
    TUTORIAL_8_3,
    TUTORIAL_9,
    TUTORIAL_10,
    TUTORIAL_11,
    TUTORIAL_12,
    TUTORIAL_12_1,
    TUTORIAL_14,
    TUTORIAL_15,
    TUTORIAL_15_2,
    TUTORIAL_17,
    TUTORIAL_18,
    TUTORIAL_19,
    TUTORIAL_20,
    TUTORIAL_21,
    TUTORIAL_22,
    TUTORIAL_23,
    TUTORIAL_24,
    TUTORIAL_25,
    TUTORIAL_26,
    TUTORIAL_27,
    TUTORIAL_28,
    TUTORIAL_29,
    TUTORIAL_SEVER_COMPLETE,
    TUTORIAL_END,
  }
}

// Imported by Tutorial_Control; holds no type.
namespace NetWork.Define {
}

namespace VO {
  public enum LOADLEVEL {
    TUTORIAL = 5,
  }
}
