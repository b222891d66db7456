using UnityEngine;

/// <summary>
/// Keys of Text_Game.text, in its order. Menu_Popup reads TEXT_ERROR_NONE + (int)MESSAGE_PSTATE,
/// so POPUP_03 .. NET_DELETED_MAIL sit at the values of GOTO_DRAGONBALL .. NET_DELETED_MAIL.
/// Loading_Control picks a tip as 131-164.
/// </summary>
public enum TEXT_DEF {
  INIT0,
  INIT1,
  INIT2,
  INIT3,
  INIT4,
  INIT5,
  INIT6,
  POPUP_BUY_FINISH,
  POPUP_BUYFAIL,
  POPUP_BUYLOCK,
  POPUP_03,
  POPUP_04,
  POPUP_05,
  POPUP_EXIT,
  POPUP_LOGOUT,
  POPUP_WITHDRAW,
  NET_ERROR,
  NET_NOTCONNECT,
  NET_VERSIONUP,
  NET_WRONGWEEK,
  NET_NOPUNCH,
  NET_NOMONEY,
  NET_SENDFAIL,
  NET_SESSIONFAIL,
  NET_ALREADYEND,
  NET_INVALID_KAKAOTOKEN,
  NET_DELETED_MAIL,
  NET_WRONGGAME,
  POPUP_07,
  POPUP_08,
  POPUP_09,
  POPUP_10,
  POPUP_11,
  POPUP_12,
  POPUP_13,
  POPUP_BTN_OK,
  POPUP_14,
  TEXT_BUY,
  TEXT_UPGRADE,
  TEXT_TRANING,
  TIP_1 = 131,
  TIP_2,
  TIP_3,
  TIP_4,
  TIP_5,
  TIP_6,
  TIP_7,
  TIP_8,
  TIP_9,
  TIP_10,
  TIP_11,
  TIP_12,
  TIP_13,
  TIP_14,
  TIP_15,
  TIP_16,
  TIP_17,
  TIP_18,
  TIP_19,
  TIP_20,
  TIP_21,
  TIP_22,
  TIP_23,
  TIP_24,
  TIP_25,
  TIP_26,
  TIP_27,
  TIP_28,
  TIP_29,
  TIP_30,
  TIP_31,
  TIP_32,
  TIP_33,
  TIP_34,
  KAKAO_MESSAGE_POP,
  KAKAO_MESSAGE_TEXT00,
  KAKAO_MESSAGE_TEXT01,
  KAKAO_MESSAGE_TEXT02,
  KAKAO_INVATE_POP,
  KAKAO_INVATE_TEXT00,
  KAKAO_INVATE_TEXT01,
  KAKAO_INVATE_TEXT02,
  KAKAO_INVATE_EVENT,
  TEXT_001,
  TEXT_002,
  TEXT_003,
  TEXT_004,
  TEXT_005,
  // Aliases: the base of the popup text offset, and the first of three random message texts.
  TEXT_ERROR_NONE = INIT0,
  KAKAO_MESSAGE = KAKAO_MESSAGE_TEXT00,
  KAKAO_INVATE = KAKAO_INVATE_TEXT00,
}
/// <summary>
/// Popup states. GOTO_DRAGONBALL .. NET_DELETED_MAIL show Text_Game.text[TEXT_ERROR_NONE + state],
/// so they carry the values of their TEXT_DEF keys (POPUP_03 = 10 ..).
/// </summary>
public enum MESSAGE_PSTATE {
  INIT,
  ONLY_MESSAGE,
  CONFORM_MESSAGE,
  EVENT_MESSAGE,
  GOTO_DRAGONBALL = 10,
  GOTO_COIN,
  GOTO_TUTORIAL,
  GAME_EXIT,
  GAME_LOGOUT,
  GAME_WITHDRAW,
  NET_ERROR,
  NET_NOTCONNECT,
  NET_VERSIONUP,
  NET_WRONGWEEK,
  NET_NOPUNCH,
  NET_NOMONEY,
  NET_SENDFAIL,
  NET_SESSIONFAIL,
  NET_ALREADYEND,
  NET_INVALID_KAKAOTOKEN,
  NET_DELETED_MAIL,
  CHR_BUY_ASK,
  CHR_BUY_SUCCESS,
  CHR_UP_ASK,
  CHR_UP_PROCESS,
  CHR_UP_SUCCESS,
  ITEM_BUY_ASK,
  ITEM_BUY_SUCCESS,
  ITEM_UP_ASK,
  ITEM_UP_PROCESS,
  ITEM_UP_SUCCESS,
  PET_BUY_ASK,
  PET_BUY_SUCCESS,
  PET_UP_ASK,
  PET_UP_PROCESS,
  PET_UP_SUCCESS,
  PAY_BUY_ASK,
  PAY_BUY_SUCCESS,
  PET_UNLOCK,
  WEEK_GOAL,
}
/// <summary>
/// Index in menu_popup.popup_obj.
/// </summary>
public enum POPUP_TYPE {
  INIT,
  MESSAGE,
  SHOP_BUY,
  SHOP_UPGRADE,
  PAY_ITEM,
}
public enum TITLE_STATE {
  INIT,
  NOTICE_INIT,
  NOTICE_VIEW,
  KAKAO_INIT,
  KAKAO_TRYGETTOKEN,
  KAKAO_LOGIN_SUCCESS,
  KAKAO_LOGIN_FAIL,
  KAKAO_LOCALUSER,
  TERMS_INIT,
  POPUP_LOGIN,
  KAKAO_LOGIN,
  KAKAO_FRIEND,
  SERVER_TOKEN,
  SERVER_LOGIN,
  SERVER_NOTICE,
  SERVER_WEEK,
  SERVER_FRINVLIST,
  SERVER_FRINVLIST_END,
  SERVER_CHECK_SENDFAIL,
  SERVER_REMOVE_SENDFAIL,
  PUSH_CHECK,
  PUSH_REGISTER,
  NEXT_MAINMENU,
}
public enum WOLRDMAP_STATE {
  INIT,
  REVIEW_POPUP,
  REVIEW_WEBVIEW,
  REVIEW_SEVER,
  REVIEW_SEVER_SUCCESS,
  REVIEW_SEVER_FAIL,
}
public enum WMISSION_STATE {
  SERVER_GETITEM,
  SERVER_SUCCESS,
  SERVER_FAIL,
}
public enum ATTEND_STATE {
  INIT,
  SERVER_LOAD,
  VIEW,
  EXIT,
}
public enum BOAST_STATE {
  INIT,
  SET_DATA,
  ANI_MOVE,
  END_MOVE,
  POPUP_BOAST,
  KAKAO_MESSAGE,
  KAKAO_COMPLETE,
  KAKAO_ERROR,
  EXIT,
}
/// <summary>
/// INIT is the idle state in which a friend row may send.
/// </summary>
public enum INVATE_STATE {
  INIT,
  SET_DATA,
  VIEW,
  POPUP_INVATE,
  KAKAO_SEND,
  COMPLETE_KAKAO,
  ERROR_KAKAO,
  SERVER_SEND,
  COMPLETE_SERVER,
}
public enum ORB_TYPE {
  INIT,
  STORE_SEND,
  STORE_RESULT,
  STORE_FAIL,
  STORE_INVENTORY,
  STORE_COMSUME,
  SERVER_SEND,
  SERVER_SUCCESS,
  SERVER_FAIL,
}
public enum COMSUME_TYPE {
  INIT,
  BUY_SUCCESS,
  BUY_FAIL,
}
public enum STAGEINFO_STATE {
  INIT,
  NET_BUY,
  NET_BUY_COMPLETE,
  NET_START,
  NET_START_COMPLETE,
}
public enum RESLUT_STATE {
  INIT,
  SET_RESULTDATA,
  ITEM_BUY,
  ITEM_BUY_COMPLETE,
  SERVER_FINISH,
  SERVER_FINISH_COMPLETE,
  SERVER_FINISH_ERROR,
  RESULT_VIEW,
  POPUP_STAGE_ITEM,
  SERVER_START,
  SERVER_START_COMPLETE,
  GAME_START,
}
public enum REVIVAL_STATE {
  INIT,
  INIT_DATA,
  POPUP_CHECK,
  POPUP_CONFIRM,
  POPUP_ITEMFREE,
  POPUP_ITEMERROR,
  KAKAO_SEND,
  KAKAO_COMPLETE,
  KAKAO_ERROR,
  SERVER_SEND,
  SERVER_COMPLETE,
  SERVER_ERROR,
  ACTIVE_ITEM,
  INACTIVE_ITEM,
}
public enum BUY_STATE {
  INIT,
  SALE_30,
  SALE_20,
  BUY,
}
/// <summary>
/// WAIT = the mailbox is idle.
/// </summary>
public enum MESSAGE_STATE {
  WAIT,
  SERVER_LIST,
  SERVER_RECV,
  POPUP_SEND,
  SERVER_PUNCH,
  KAKAO_SEND,
}
/// <summary>
/// WAIT = the main menu is idle.
/// </summary>
public enum MAINMENU_STATE {
  WAIT,
  SERVER_RANK,
  SERVER_FRINFO,
  POPUP_SEND,
  SERVER_PUNCH,
  KAKAO_SEND,
}
public enum FREEITEM_TYPE {
  NONE,
  INVATE,
  MESSAGE,
}
/// <summary>
/// Index in the saved data's save[].
/// </summary>
public enum SAVE_VALUE {
  SAVE_04_REVIEW = 4,
}
/// <summary>
/// FIRST is 0, the value of a fresh save.
/// </summary>
public enum REVIEW_STEP {
  FIRST,
  LIMIT,
}
/// <summary>
/// Parameter type of the Set_UiActive overloads; no member is used.
/// </summary>
public enum UI_STATE {
}
/// <summary>
/// Index in the saved data's option[]; an int, used without a cast.
/// </summary>
public class OPTION_IDX {
  public const int PUSH = 2;
}

/// <summary>
/// Best score and picture shown on a world map stage. A struct: Menu_WorldMap writes elements of
/// a new array.
/// </summary>
public struct WorldInfo {
  public long score;
  public Texture2D texture;
}
