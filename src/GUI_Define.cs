/// <summary>
/// Enumerations shared by the GUI code for joystick modes, shop categories, currencies, popup
/// parts, button layouts, gauges and shop states. menu_popup switches on SHOP_TYPE, POPUP_PARTS and
/// POPUPBTN_TYPE values to choose which popup widgets it fills and which buttons it enables.
/// </summary>
public enum JOYSTICK_TYPE {
  NONE,
  FIX,
  FOLLOW,
  MAX,
}
public enum SHOP_TYPE {
  /// <summary>
  /// NONE is -1, so CHR_BODY starts at 0; menu_popup compares buy_item_type with these members by
  /// name, not by number.
  /// </summary>
  NONE = -1,
  CHR_BODY,
  CHR_ITEM,
  CHR_SKILL,
  GAME_PAY,
  PET_BODY,
  DISPOSABLE_ITEM,
}
/// <summary>
/// COIN, DRAGONBALL and JOOMUCK are 1, 2 and 3: (int)pay picks the currency icon in
/// Util_Game.Get_ItemSpriteName.
/// </summary>
public enum PAY_TYPE {
  NONE,
  COIN,
  DRAGONBALL,
  JOOMUCK,
  CASH,
}
public enum PAY_ATTRIBUTE {
  NONE,
  EMPTY_COIN,
  INIT_BODY,
  INIT_SKILL,
  INIT_ITEM,
  TIME,
  NORMAL_COIN,
  NORMAL_RUBY,
  CHR_ITEM_RUBY,
  PET_NORMAL_FEVER,
  GAME_TIME_COIN,
  PET_EMPTY_PUZZLE,
}
public enum SPRITE_TYPE {
  NONE,
  INSTANCE_TILE,
  INSTANCE_DEL_TILE,
  INSTANCE_CHANGE_TILE,
  SWAP_ITEM_TILE,
  GAME_TIME_TILE,
}
public enum GAUGE_TYPE {
  HP,
  SP,
  BONUS_TIME,
  BONUS_SCORE,
}
public enum POPUP_PARTS {
  BASIC,
  HP,
  MARK,
  LV,
  EFFECT,
  GAUGE,
  PRICE,
  TEXT_SUB,
}
public enum POPUPBTN_TYPE {
  NONE,
  OK,
  YES_NO,
}
public enum ITEM_BUY_INOF {
  NONE,
  NO_OWN,
  OWN,
  BASKET,
}
public enum READY_STATUS {
  NONE,
  EMPTY,
  BLOCK,
}
public enum SHOP_UPDATE_STATE {
  NONE,
  TOP,
  LIST,
  BUY,
  GOTO_TUTORIAL,
}
public enum SHOP_CHANGE_STATE {
  NONE,
  CHR,
  SKILL,
  ITEM,
  PAY,
  PET,
}
