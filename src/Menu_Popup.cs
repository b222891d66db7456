/*
 * A singleton NGUI popup that shows shop purchase, upgrade and currency dialogs as well as system
 * and network messages. Set_Popup maps a MESSAGE_PSTATE to a panel type, Init_TypePopup caches
 * that panel's widgets, Set_PopupType fills them from BaseGame.buyinfo[BaseGame.buy_select], and
 * then the panel slides in. Update spins the success effect and fills the upgrade progress bar,
 * and it switches to the matching success state when the bar is full. The OK, Yes and No handlers
 * act on message_state, report the user's choice through successEvent for confirmable states, and
 * hide the panel. Shop states read the selected buy info, so BaseGame.buy_select has to point at
 * the intended entry before they are shown.
 */
using UnityEngine;

public class menu_popup : MonoBehaviour
{
	/// <summary>
	/// Subscribers receive the state the popup was in and true for a confirmation or success, false
	/// for a decline; Set_Popup raises it with true as soon as a success state is displayed.
	/// </summary>
	public delegate void EndEvent(MESSAGE_PSTATE _state, bool _success);
	public event EndEvent successEvent;
	
	/// <summary>
	/// Indexed by (int)popup_type, so each POPUP_TYPE the popup can switch to needs a panel at that
	/// index.
	/// </summary>
	public GameObject[] popup_obj;
	/// <summary>
	/// These widget references are looked up in the current panel by Init_TypePopup, so they always
	/// point into whichever panel type was initialised last.
	/// </summary>
	UILabel popup_text_sub;
	UILabel popup_label_explain;
	UIButton button_ok;
	UIButton button_yes;
	UIButton button_no;
	UILabel ok_label;
	UILabel yes_label;
	UILabel no_label;
	
	/// <summary>
	/// INIT means no panel has been set up yet; Hide_Popup and Show_PopupPunch do nothing while it
	/// holds.
	/// </summary>
	POPUP_TYPE popup_type = POPUP_TYPE.INIT;
	/// <summary>
	/// Drives Update's animations, the labels chosen in Set_PopupParts and Set_ButtonType, and what
	/// the button handlers do; Hide_Popup resets it to INIT.
	/// </summary>
	MESSAGE_PSTATE message_state;
	
	UISprite popup_item_sprite;
	UISprite popup_title_sprite;
	UISprite popup_lock_sprite;
	UISprite popup_lock_text_sprite;
	UISprite popup_effect_font;
	UISprite popup_pay_sprite;
	
	UILabel popup_itemname_label;
	UISlider popup_process_bar;
	UILabel popup_price_label;
	UILabel popup_price_text_label;
	
	UILabel popup_lv_label;
	UILabel popup_hp_value_label;
	UILabel popup_mark_text_label;
	UILabel popup_mark_value_label;
	
	GameObject popup_hp_obj;
	GameObject popup_lv_obj;
	GameObject popup_mark_obj;
	
	/// <summary>
	/// Filled by Set_PopupType: m_item_number is the raw SHOP_ITEM value, m_item_index its offset
	/// within its category, and m_item_value the HP, use time, count or fever time shown for that
	/// category.
	/// </summary>
	int m_item_index = 0;
	int m_item_number = 0;
	int m_item_level = 0;
	float m_item_value = 0;
	
	/// <summary>
	/// Free text from Set_PopupText, shown only for ONLY_MESSAGE, CONFORM_MESSAGE and
	/// EVENT_MESSAGE.
	/// </summary>
	string m_other_Message;
	
	PAY_TYPE buy_pay;
	SHOP_ITEM buy_item;
	SHOP_TYPE buy_item_type;
	int buy_price = 0;
	int buy_count = 0;
	int buy_dc_percent = 0;
	bool buy_immediately = false;
	
	static menu_popup _instance;
	public static menu_popup instance {
		// Uses the menu_popup already in the scene if there is one; otherwise it calls
		// Util.Check_UiPanel with the panel name and takes the component from the GameObject of
		// that name. The result is cached in _instance.
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(menu_popup)) as menu_popup;

				if (_instance == null) {
					Util.Check_UiPanel("50_menu_popup");
					_instance = GameObject.Find("50_menu_popup").GetComponent<menu_popup>();
				}
			}
			return _instance;
		}
	}
	
	void OnEnable() {}
	void OnDisable() {}
	
	public MESSAGE_PSTATE Get_State()
	{
		return message_state;
	}
	
	/// <summary>
	/// popup_type is kept, so the cached widgets stay valid for the next show; resetting
	/// message_state to INIT stops Update from animating the hidden panel.
	/// </summary>
	void Hide_Popup()
	{
		if (popup_type != POPUP_TYPE.INIT)
		{
			Util.Move_Panel(popup_obj[(int)popup_type], false, false);
			message_state = MESSAGE_PSTATE.INIT;
		}
	}
	
	/// <summary>
	/// Returns early when the type is unchanged, which keeps the cached widgets and leaves the
	/// visible panel in place. Otherwise it hides the old panel before switching, then looks up
	/// named children, which each panel must contain.
	/// </summary>
	void Init_TypePopup(POPUP_TYPE _type)
	{
		if (popup_type == _type) {
			return;
		}
		
		if (popup_type != POPUP_TYPE.INIT) {
			Hide_Popup();
		}
		
		// Assigned before the lookups because every lookup below indexes popup_obj by the new
		// type.
		popup_type = _type;
		popup_text_sub = ObjectTools.findChild(popup_obj[(int)_type], "00_popup_text_sub").GetComponent<UILabel>();
		
		button_ok = ObjectTools.findChild(popup_obj[(int)_type], "10_popup_ok_btn").GetComponent<UIButton>();
		button_yes = ObjectTools.findChild(popup_obj[(int)_type], "11_popup_yes_btn").GetComponent<UIButton>();
		button_no = ObjectTools.findChild(popup_obj[(int)_type], "12_popup_no_btn").GetComponent<UIButton>();
		
		ok_label = ObjectTools.findChild(popup_obj[(int)_type], "popup_ok_Label").GetComponent<UILabel>();
		yes_label = ObjectTools.findChild(popup_obj[(int)_type], "popup_yes_Label").GetComponent<UILabel>();
		no_label = ObjectTools.findChild(popup_obj[(int)_type], "popup_no_Label").GetComponent<UILabel>();
		
		switch(_type)
		{
		// The message panel needs only the sub text and the three buttons found above.
		case POPUP_TYPE.MESSAGE:
			break;
			
		case POPUP_TYPE.SHOP_BUY:
		case POPUP_TYPE.SHOP_UPGRADE:
			popup_label_explain = ObjectTools.findChild(popup_obj[(int)_type], "00_popup_text_explain").GetComponent<UILabel>();
			popup_title_sprite = ObjectTools.findChild(popup_obj[(int)_type], "00_popup_title").GetComponent<UISprite>();
			popup_item_sprite = ObjectTools.findChild(popup_obj[(int)_type], "05_popup_item_img").GetComponent<UISprite>();
			popup_lock_sprite = ObjectTools.findChild(popup_obj[(int)_type], "20_popup_lock").GetComponent<UISprite>();
			popup_effect_font = ObjectTools.findChild(popup_obj[(int)_type], "05_popup_effect_img").GetComponent<UISprite>();
			
			popup_pay_sprite = ObjectTools.findChild(popup_obj[(int)_type], "20_popup_pay_img").GetComponent<UISprite>();
			popup_price_label = ObjectTools.findChild(popup_obj[(int)_type], "20_popup_price_value").GetComponent<UILabel>();
			popup_price_text_label = ObjectTools.findChild(popup_obj[(int)_type], "20_popup_item_text").GetComponent<UILabel>();
			
			popup_lv_label = ObjectTools.findChild(popup_obj[(int)_type], "06_popup_lv_value").GetComponent<UILabel>();
			popup_hp_value_label = ObjectTools.findChild(popup_obj[(int)_type], "20_popup_hp_value").GetComponent<UILabel>();
			popup_mark_text_label = ObjectTools.findChild(popup_obj[(int)_type], "10_popup_mark_text").GetComponent<UILabel>();
			
			popup_hp_obj = ObjectTools.findChild(popup_obj[(int)_type], "21_popup_hp");
			popup_lv_obj = ObjectTools.findChild(popup_obj[(int)_type], "22_popup_lv");
			popup_mark_obj = ObjectTools.findChild(popup_obj[(int)_type], "23_popup_mark");
			
			// Only the upgrade panel has the progress bar and its overlay sprite, which Update and
			// the GAUGE part use.
			if (_type == POPUP_TYPE.SHOP_UPGRADE){
				popup_process_bar = ObjectTools.findChild(popup_obj[(int)_type], "06_popup_prograssbar").GetComponent<UISlider>();
				popup_lock_text_sprite = ObjectTools.findChild(popup_obj[(int)_type], "06_popup_prograssbar_img").GetComponent<UISprite>();
			}
			
			popup_itemname_label = ObjectTools.findChild(popup_obj[(int)_type], "05_popup_item_name").GetComponent<UILabel>();
			
			break;
			
		// The pay panel has a mark value label for the amount, but no level, HP or item name
		// widgets.
		case POPUP_TYPE.PAY_ITEM:
			popup_label_explain = ObjectTools.findChild(popup_obj[(int)_type], "00_popup_text_explain").GetComponent<UILabel>();
			popup_title_sprite = ObjectTools.findChild(popup_obj[(int)_type], "00_popup_title").GetComponent<UISprite>();
			popup_item_sprite = ObjectTools.findChild(popup_obj[(int)_type], "05_popup_item_img").GetComponent<UISprite>();
			
			popup_mark_value_label = ObjectTools.findChild(popup_obj[(int)_type], "10_popup_mark_value").GetComponent<UILabel>();
			popup_mark_obj = ObjectTools.findChild(popup_obj[(int)_type], "23_popup_mark");
			
			popup_pay_sprite = ObjectTools.findChild(popup_obj[(int)_type], "20_popup_pay_img").GetComponent<UISprite>();
			popup_price_label = ObjectTools.findChild(popup_obj[(int)_type], "20_popup_price_value").GetComponent<UILabel>();
			popup_price_text_label = ObjectTools.findChild(popup_obj[(int)_type], "20_popup_item_text").GetComponent<UILabel>();
			break;
		}
	}
	
	/// <summary>
	/// Picks the panel from the state, for example PET_UP_PROCESS selects SHOP_UPGRADE and any
	/// state not listed selects MESSAGE, then initialises, fills and shows it in that order.
	/// </summary>
	public void Set_Popup(MESSAGE_PSTATE _state)
	{
		POPUP_TYPE temp_type = POPUP_TYPE.MESSAGE;
		
		switch(_state)
		{
		case MESSAGE_PSTATE.CHR_BUY_ASK:
		case MESSAGE_PSTATE.CHR_BUY_SUCCESS:
		case MESSAGE_PSTATE.ITEM_BUY_ASK:
		case MESSAGE_PSTATE.ITEM_BUY_SUCCESS:
		case MESSAGE_PSTATE.PET_BUY_ASK:
		case MESSAGE_PSTATE.PET_BUY_SUCCESS:
			temp_type = POPUP_TYPE.SHOP_BUY;
			break;
			
		case MESSAGE_PSTATE.CHR_UP_ASK:
		case MESSAGE_PSTATE.CHR_UP_PROCESS:
		case MESSAGE_PSTATE.CHR_UP_SUCCESS:
		case MESSAGE_PSTATE.ITEM_UP_ASK:
		case MESSAGE_PSTATE.ITEM_UP_PROCESS:
		case MESSAGE_PSTATE.ITEM_UP_SUCCESS:
		case MESSAGE_PSTATE.PET_UP_ASK:
		case MESSAGE_PSTATE.PET_UP_PROCESS:
		case MESSAGE_PSTATE.PET_UP_SUCCESS:
			temp_type = POPUP_TYPE.SHOP_UPGRADE;
			break;
			
		case MESSAGE_PSTATE.PAY_BUY_ASK:
		case MESSAGE_PSTATE.PAY_BUY_SUCCESS:
			temp_type = POPUP_TYPE.PAY_ITEM;
			break;
			
		default:
			temp_type = POPUP_TYPE.MESSAGE;
			break;
		}
		
		// A pending CONFORM_MESSAGE is declined through Set_No before GAME_EXIT replaces it, so
		// its subscriber receives false and the old panel is hidden first.
		if (popup_type != POPUP_TYPE.INIT && message_state == MESSAGE_PSTATE.CONFORM_MESSAGE && _state == MESSAGE_PSTATE.GAME_EXIT) {
			Set_No();
		}
		
		// Must run before Set_PopupType, which writes into the widgets this call caches.
		Init_TypePopup(temp_type);
		
		Set_PopupType(_state);
		// Progress states slide in without the punch effect; every other state uses it.
		if (_state == MESSAGE_PSTATE.CHR_UP_PROCESS
		    || _state == MESSAGE_PSTATE.ITEM_UP_PROCESS
		    || _state == MESSAGE_PSTATE.PET_UP_PROCESS
		    ) {
			Show_PopupPunch(false);
		}
		else {
			Show_PopupPunch(true);
			
			// Only the listed success states raise successEvent, and they do so as soon as the
			// popup appears rather than when OK is pressed.
			switch(_state)
			{
			case MESSAGE_PSTATE.CHR_UP_ASK:
			case MESSAGE_PSTATE.CHR_UP_PROCESS:
			case MESSAGE_PSTATE.ITEM_BUY_ASK:
				break;
				
			case MESSAGE_PSTATE.ITEM_UP_SUCCESS:
			case MESSAGE_PSTATE.PAY_BUY_SUCCESS:
			case MESSAGE_PSTATE.PET_BUY_SUCCESS:
			case MESSAGE_PSTATE.PET_UP_SUCCESS:
			case MESSAGE_PSTATE.CHR_BUY_SUCCESS:
			case MESSAGE_PSTATE.CHR_UP_SUCCESS:
			case MESSAGE_PSTATE.ITEM_BUY_SUCCESS:
				successEvent(_state, true);
				break;
				
			}			
		}
	}
	
	void Show_PopupPunch(bool _ispunch)
	{
		if (popup_type != POPUP_TYPE.INIT){
			Util.Move_Panel(popup_obj[(int)popup_type], true, _ispunch);
		}
	}
	
	/// <summary>
	/// The text is stored before Set_Popup so that the message branch of Set_PopupType can display
	/// it.
	/// </summary>
	public void Set_PopupText(MESSAGE_PSTATE _state, string _str)
	{
		m_other_Message = _str;
		Set_Popup(_state);
	}
	
	/// <summary>
	/// For ask states, Util_Game.Load_Pay checks the selected entry's price in its currency. When
	/// the check fails, the popup shows GOTO_COIN for COIN and GOTO_DRAGONBALL for any other
	/// currency instead of the ask; a DRAGONBALL-priced PET_BUY_ASK that fails shows
	/// GOTO_DRAGONBALL. All other states go straight to Set_Popup.
	/// </summary>
	public void Check_PopupType(MESSAGE_PSTATE _state)
	{
		bool check_suc = true;
		PAY_TYPE pay_type = PAY_TYPE.COIN;
		int pay_num = 0;
		
		switch(_state)
		{
		case MESSAGE_PSTATE.CHR_BUY_ASK:
		case MESSAGE_PSTATE.CHR_UP_ASK:
		case MESSAGE_PSTATE.ITEM_BUY_ASK:
		case MESSAGE_PSTATE.ITEM_UP_ASK:
		case MESSAGE_PSTATE.PAY_BUY_ASK:
		case MESSAGE_PSTATE.PET_BUY_ASK:
		case MESSAGE_PSTATE.PET_UP_ASK:
			pay_type = BaseGame.buyinfo[BaseGame.buy_select].buy_pay;
			pay_num = BaseGame.buyinfo[BaseGame.buy_select].buy_price;
			if (!Util_Game.Load_Pay(pay_type, pay_num)) {
				check_suc = false;
			}
			
			break;
			
		default:
			check_suc = true;
			break;
		}
		
		if (check_suc) {
			Set_Popup(_state);
		}
		else {
			if (pay_type == PAY_TYPE.COIN) {
				Set_Popup(MESSAGE_PSTATE.GOTO_COIN);
			}
			else {
				Set_Popup(MESSAGE_PSTATE.GOTO_DRAGONBALL);
			}
		}
	}
	
	void Set_PopupType(MESSAGE_PSTATE _state)
	{
		message_state = _state;
		
		// Shop and pay panels read the selected buy entry; message panels do not touch it.
		if (popup_type != POPUP_TYPE.MESSAGE) {
			
			m_item_number = (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item;
			
			if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_BODY) {
				// Each category subtracts its first SHOP_ITEM member to get a zero-based index; a
				// buy_item equal to VIEW_GINGERBREAD + 2 gives index 2 for Util_Game.Get_Chr.
				m_item_index = m_item_number-(int)SHOP_ITEM.VIEW_GINGERBREAD;
				Chr_Info chr_info = Util_Game.Get_Chr(m_item_index);
				m_item_level = chr_info.level;
				// For characters, the value shown is the HP at the current level.
				m_item_value = Util_Game.Get_ChrHp(m_item_index, m_item_level);
			}
			else if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_ITEM) {
				m_item_index = m_item_number-(int)SHOP_ITEM.VIEW_ITEM_SPLITITEM;
				// Item and skill levels come from the character in BaseGame.sel_chr, and the value
				// is the use time at that level.
				m_item_level = Util_Game.Get_ChrItemlevel(BaseGame.sel_chr, m_item_index);
				m_item_value = Util_Game.Get_ItemUseTime(m_item_number,m_item_level);
			}
			else if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_SKILL) {
				m_item_index = m_item_number-(int)SHOP_ITEM.VIEW_SKILL_3BLINK;
				m_item_level = Util_Game.Get_ChrSkilllevel(BaseGame.sel_chr, m_item_index);
				m_item_value = Util_Game.Get_SkillUseTime(m_item_number,m_item_level);
			}
			else if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.GAME_PAY) {
				// Currency packs keep the raw item as the index and show buy_count as the value.
				m_item_index = (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item;
				m_item_value = BaseGame.buyinfo[BaseGame.buy_select].buy_count;
			}
			else if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.PET_BODY) {
				m_item_index = m_item_number-(int)SHOP_ITEM.VIEW_PET_LUCKY_STAR;
				m_item_level = Util_Game.Get_PetLevel (m_item_index);
				m_item_value = Util_Game.Get_PetFeverTime (m_item_number);
			}
		}
		
		switch(_state)
		{
		case MESSAGE_PSTATE.CHR_BUY_ASK:
		case MESSAGE_PSTATE.ITEM_BUY_ASK:
		case MESSAGE_PSTATE.PET_BUY_ASK:
			// Buy asks show a closed lock at full alpha; the success case below swaps in the open
			// lock sprite and leaves the alpha as it is.
			popup_lock_sprite.alpha = 1.0f;
			popup_lock_sprite.spriteName = "main_icon_lock";

			Set_PopupParts(POPUP_PARTS.BASIC, true);
			Set_PopupParts(POPUP_PARTS.TEXT_SUB, false);
			// Set_HpView shows the HP row for characters and the mark row for every other
			// category.
			Set_HpView();
			Set_PopupParts(POPUP_PARTS.EFFECT, false);
			Set_PopupParts(POPUP_PARTS.LV, true);
			Set_PopupParts(POPUP_PARTS.PRICE, true);
			
			Set_ButtonType(POPUPBTN_TYPE.YES_NO);
			break;
		
		case MESSAGE_PSTATE.CHR_BUY_SUCCESS:
		case MESSAGE_PSTATE.ITEM_BUY_SUCCESS:
		case MESSAGE_PSTATE.PET_BUY_SUCCESS:
			popup_lock_sprite.spriteName = "main_icon_lock_open";
			
			Set_HpView();
			Set_PopupParts(POPUP_PARTS.TEXT_SUB, true);
			Set_PopupParts(POPUP_PARTS.EFFECT, true);
			Set_PopupParts(POPUP_PARTS.LV, true);
			Set_PopupParts(POPUP_PARTS.PRICE, false);
			
			Set_ButtonType(POPUPBTN_TYPE.OK);
			break;
		
		case MESSAGE_PSTATE.CHR_UP_ASK:
		case MESSAGE_PSTATE.ITEM_UP_ASK:
		case MESSAGE_PSTATE.PET_UP_ASK:
			// Upgrade asks hide the lock entirely.
			popup_lock_sprite.alpha = 0.0f;
			
			Set_PopupParts(POPUP_PARTS.BASIC, true);
			Set_PopupParts(POPUP_PARTS.TEXT_SUB, false);
			Set_HpView();
			Set_PopupParts(POPUP_PARTS.EFFECT, false);
			Set_PopupParts(POPUP_PARTS.GAUGE, false);
			Set_PopupParts(POPUP_PARTS.LV, true);
			Set_PopupParts(POPUP_PARTS.PRICE, true);
			
			Set_ButtonType(POPUPBTN_TYPE.YES_NO);
			break;
		
		case MESSAGE_PSTATE.CHR_UP_PROCESS:
		case MESSAGE_PSTATE.ITEM_UP_PROCESS:
		case MESSAGE_PSTATE.PET_UP_PROCESS:
			// The overlay text is the training font for characters and the in-progress font for
			// items and pets. Activating GAUGE resets the bar to 0 for Update to fill, and with no
			// buttons enabled the popup cannot be closed until the upgrade finishes.
			popup_lock_text_sprite.alpha = 1.0f;
			if (message_state == MESSAGE_PSTATE.CHR_UP_PROCESS) {
				popup_lock_text_sprite.spriteName = "shop_font_training";
			}
			else {
				popup_lock_text_sprite.spriteName = "shop_font_inprogress";
			}
			
			Set_PopupParts(POPUP_PARTS.GAUGE, true);

			Set_ButtonType(POPUPBTN_TYPE.NONE);
			break;
		
		case MESSAGE_PSTATE.CHR_UP_SUCCESS:
		case MESSAGE_PSTATE.ITEM_UP_SUCCESS:
		case MESSAGE_PSTATE.PET_UP_SUCCESS:
			Set_PopupParts(POPUP_PARTS.TEXT_SUB, true);
			Set_HpView();
			Set_PopupParts(POPUP_PARTS.EFFECT, true);
			Set_PopupParts(POPUP_PARTS.LV, true);
			Set_PopupParts(POPUP_PARTS.GAUGE, false);
			Set_PopupParts(POPUP_PARTS.PRICE, false);
			
			Set_ButtonType(POPUPBTN_TYPE.OK);
			break;
			
		case MESSAGE_PSTATE.PAY_BUY_ASK:
			Set_PopupParts(POPUP_PARTS.BASIC, true);
			Set_PopupParts(POPUP_PARTS.TEXT_SUB, false);
			Set_PopupParts(POPUP_PARTS.MARK, false);
			Set_PopupParts(POPUP_PARTS.PRICE, true);
			
			Set_ButtonType(POPUPBTN_TYPE.YES_NO);
			break;
			
		case MESSAGE_PSTATE.PAY_BUY_SUCCESS:
			// Title, icon and mark are reset only for COIN purchases; then the 10_menu_top panel
			// is sent Init_Top.
			if (BaseGame.buyinfo[BaseGame.buy_select].buy_pay == PAY_TYPE.COIN) {
				Set_PopupParts(POPUP_PARTS.BASIC, true);
				Set_PopupParts(POPUP_PARTS.MARK, false);
			}
			Set_PopupParts(POPUP_PARTS.TEXT_SUB, true);
			Set_PopupParts(POPUP_PARTS.PRICE, false);
			
			Set_ButtonType(POPUPBTN_TYPE.OK);
			
			Util.SendMessage_UiPanel("10_menu_top", "Init_Top");
			break;
			
			
		default:
			
			// States that ask the user something get Yes and No; every other message state gets a
			// single OK button.
			switch(_state)
			{
				case MESSAGE_PSTATE.CONFORM_MESSAGE:
				case MESSAGE_PSTATE.GOTO_DRAGONBALL:
				case MESSAGE_PSTATE.GOTO_COIN:
				case MESSAGE_PSTATE.GOTO_TUTORIAL:
				case MESSAGE_PSTATE.GAME_EXIT:
				case MESSAGE_PSTATE.GAME_LOGOUT:
				case MESSAGE_PSTATE.GAME_WITHDRAW:
					Set_ButtonType(POPUPBTN_TYPE.YES_NO);
					break;
				default:
					Set_ButtonType(POPUPBTN_TYPE.OK);
					break;
			}
			
			if (_state == MESSAGE_PSTATE.ONLY_MESSAGE
				|| _state == MESSAGE_PSTATE.CONFORM_MESSAGE
				|| _state == MESSAGE_PSTATE.EVENT_MESSAGE) 
			{
				popup_text_sub.text = m_other_Message;
			}
			else
			{
				// Other message states read their text at an offset from TEXT_ERROR_NONE equal to
				// the state's numeric value, so a state whose value is 5 shows
				// Text_Game.text[TEXT_ERROR_NONE + 5]; the text table must follow MESSAGE_PSTATE's
				// order.
				popup_text_sub.text = Text_Game.text[TEXT_DEF.TEXT_ERROR_NONE + (int)message_state];
			}
			break;
		}
	}
	
	void Set_HpView()
	{
		if (BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_BODY) {
			Set_PopupParts(POPUP_PARTS.HP, true);
			Set_PopupParts(POPUP_PARTS.MARK, false);
		}
		else {
			Set_PopupParts(POPUP_PARTS.HP, false);
			Set_PopupParts(POPUP_PARTS.MARK, true);
		}
	}
	
	/// <summary>
	/// Runs every frame but acts only in success and progress states; once Hide_Popup resets
	/// message_state to INIT, nothing happens here.
	/// </summary>
	void Update()
	{
		switch (message_state)
		{
			case MESSAGE_PSTATE.CHR_BUY_SUCCESS:
			case MESSAGE_PSTATE.CHR_UP_SUCCESS:
			case MESSAGE_PSTATE.ITEM_UP_SUCCESS:
			case MESSAGE_PSTATE.PET_BUY_SUCCESS:
			case MESSAGE_PSTATE.PET_UP_SUCCESS:
				// Time.time * 100 spins the effect at 100 degrees per second.
				popup_effect_font.transform.localRotation =  Quaternion.Euler (0,0, Time.time * 100.0f);
				break;
			case MESSAGE_PSTATE.CHR_UP_PROCESS:
			case MESSAGE_PSTATE.ITEM_UP_PROCESS:
			case MESSAGE_PSTATE.PET_UP_PROCESS:
				// The bar rises by one per second of frame time, so it fills from 0 in about one
				// second.
				popup_process_bar.sliderValue = popup_process_bar.sliderValue + Time.deltaTime * 1.0f;
				// Clamps to 1 and moves to the matching success state; that changes message_state,
				// which ends the filling on the next frame.
				if (popup_process_bar.sliderValue >= 1){
					popup_process_bar.sliderValue = 1.0f;
					if (message_state == MESSAGE_PSTATE.CHR_UP_PROCESS){
						Set_Popup(MESSAGE_PSTATE.CHR_UP_SUCCESS);
					}
					else if (message_state == MESSAGE_PSTATE.PET_UP_PROCESS) {
						Set_Popup(MESSAGE_PSTATE.PET_UP_SUCCESS);
					} 
					else {
						Set_Popup(MESSAGE_PSTATE.ITEM_UP_SUCCESS);
					}
				}
				break;

		}
	}
	
	/// <summary>
	/// parts_alpha is 1 when the part is requested and 0 otherwise. Each case shows or hides one
	/// group of widgets and fills its text from the fields Set_PopupType set.
	/// </summary>
	void Set_PopupParts(POPUP_PARTS _parts, bool _isActive)
	{
		int parts_alpha = 0;
		
		if (_isActive)		parts_alpha = 1;
		else				parts_alpha = 0; 
			
		switch(_parts)
		{
		case POPUP_PARTS.BASIC:
			// The title changes only for ask states, so success and progress states keep the title
			// of the ask before them.
			if (message_state == MESSAGE_PSTATE.CHR_BUY_ASK) {
				popup_title_sprite.spriteName = "main_font_chabuy";
			}
			else if (message_state == MESSAGE_PSTATE.CHR_UP_ASK) {
				popup_title_sprite.spriteName = "main_font_chaupgrade";
			}
			else if (message_state == MESSAGE_PSTATE.ITEM_BUY_ASK) {
				popup_title_sprite.spriteName = "main_font_equipbuy";
			}
			else if (message_state == MESSAGE_PSTATE.ITEM_UP_ASK) {
				popup_title_sprite.spriteName = "main_font_equipupgrade";
			}
			else if (message_state == MESSAGE_PSTATE.PET_BUY_ASK) {
				popup_title_sprite.spriteName = "main_font_summonbuy";
			}
			else if (message_state == MESSAGE_PSTATE.PET_UP_ASK) {
				popup_title_sprite.spriteName = "main_font_summonup";
			}
			
			int temp_sel = (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item;
			
			// The pay panel shows the amount in its mark label and the item name as its
			// explanation; shop panels have a separate name label.
			if (popup_type == POPUP_TYPE.PAY_ITEM) {
				popup_mark_value_label.text = string.Format("{0}",m_item_value);
				popup_label_explain.text = string.Format("{0}", Util_Game.Get_ItemName(temp_sel));
			}
			else {
				popup_itemname_label.text = Util_Game.Get_ItemName(temp_sel);
				popup_label_explain.text = Text_Game.Get_ItemDecoExplain(temp_sel);
			}
			
			popup_item_sprite.spriteName = Util_Game.Get_ItemSpriteName(temp_sel, m_item_level);
			// MakePixelPerfect resizes both sprites to their new images.
			popup_item_sprite.MakePixelPerfect();
			popup_title_sprite.MakePixelPerfect();
			break;
		case POPUP_PARTS.HP:
			if (_isActive) {
				Util.Ngui_ChildAlpha(popup_hp_obj, true);
				popup_hp_value_label.text = string.Format("{0}",m_item_value);
			}
			else {
				Util.Ngui_ChildAlpha(popup_hp_obj, false);
			}
			break;
		case POPUP_PARTS.MARK:
			if (_isActive) {
				Util.Ngui_ChildAlpha(popup_mark_obj, true);
				popup_mark_text_label.text = string.Format("{0}",Text_Game.Get_ChrMark(m_item_number));
			}
			else {
				Util.Ngui_ChildAlpha(popup_mark_obj, false);
			}
			break;
		case POPUP_PARTS.LV:
			// A level below 1 hides the level row even when it was requested, so a level 0 item
			// shows no level.
			if (m_item_level < 1) {
				parts_alpha = 0;
				_isActive = false;
			}
			if (_isActive) {
				Util.Ngui_ChildAlpha(popup_lv_obj, true);
				popup_lv_label.text = string.Format("{0}",m_item_level);
			}
			else {
				Util.Ngui_ChildAlpha(popup_lv_obj, false);
			}
			break;
		case POPUP_PARTS.EFFECT:
			popup_effect_font.alpha = parts_alpha;
			break;
		case POPUP_PARTS.PRICE:
			popup_pay_sprite.alpha = parts_alpha;
			popup_price_text_label.alpha = parts_alpha;
			popup_price_label.alpha = parts_alpha;
			
			if (_isActive) {
				// The single-argument Get_ItemSpriteName turns the PAY_TYPE value into the
				// currency icon.
				popup_pay_sprite.spriteName = Util_Game.Get_ItemSpriteName((int)BaseGame.buyinfo[BaseGame.buy_select].buy_pay);
				// The caption above the price is POPUP_10 for character upgrades, POPUP_11 for
				// item and pet upgrades, and POPUP_09 for any other state.
				if (message_state == MESSAGE_PSTATE.CHR_UP_ASK) {
					popup_price_text_label.text = string.Format("{0}",Text_Game.text[TEXT_DEF.POPUP_10]);
				}
				else if (message_state == MESSAGE_PSTATE.ITEM_UP_ASK || message_state == MESSAGE_PSTATE.PET_UP_ASK) {
					popup_price_text_label.text = string.Format("{0}",Text_Game.text[TEXT_DEF.POPUP_11]);
				}
				else {
					popup_price_text_label.text = string.Format("{0}",Text_Game.text[TEXT_DEF.POPUP_09]);
				}
				popup_price_label.text = string.Format("{0}",BaseGame.buyinfo[BaseGame.buy_select].buy_price);
			}
			break;
		case POPUP_PARTS.GAUGE:
			// The bar resets to 0 only when it is shown, so hiding it keeps its last value.
			if (_isActive) {
				popup_process_bar.sliderValue = 0;
			}
			Util.Ngui_ChildAlpha(popup_process_bar.gameObject, _isActive);
			popup_lock_text_sprite.alpha = parts_alpha;
			break;
		case POPUP_PARTS.TEXT_SUB:
			popup_text_sub.alpha = parts_alpha;
			// Only the success states set new text; in other states the label keeps its current
			// text and only its alpha changes.
			if (_isActive) {
				if (message_state == MESSAGE_PSTATE.CHR_UP_SUCCESS) {
					popup_text_sub.text = string.Format("{0}",Text_Game.text[TEXT_DEF.POPUP_07]);
				}
				else if (message_state == MESSAGE_PSTATE.ITEM_UP_SUCCESS || message_state == MESSAGE_PSTATE.PET_UP_SUCCESS) {
					popup_text_sub.text = string.Format("{0}",Text_Game.text[TEXT_DEF.POPUP_08]);
				}
				else if (message_state == MESSAGE_PSTATE.CHR_BUY_SUCCESS || message_state == MESSAGE_PSTATE.ITEM_BUY_SUCCESS
					|| message_state == MESSAGE_PSTATE.PET_BUY_SUCCESS) {
					popup_text_sub.text = string.Format("{0}", Text_Game.text[TEXT_DEF.POPUP_BUY_FINISH]);
				}
			}
			break;
		}
	}
	
	
	/// <summary>
	/// First sets the yes-label text for the panel type and state, with the GOTO states using
	/// POPUP_13, and then enables one layout: OK alone, Yes and No, or none. Disabled buttons get
	/// isEnabled false and their labels alpha 0.
	/// </summary>
	void Set_ButtonType(POPUPBTN_TYPE _btntype)
	{
		switch(popup_type)
		{
		case POPUP_TYPE.MESSAGE:
			if (message_state == MESSAGE_PSTATE.GOTO_DRAGONBALL
				|| message_state == MESSAGE_PSTATE.GOTO_COIN
				|| message_state == MESSAGE_PSTATE.GOTO_TUTORIAL
				) 
			{
				yes_label.text = Text_Game.text[TEXT_DEF.POPUP_13];
			}
			else {
				yes_label.text = Text_Game.text[TEXT_DEF.POPUP_BTN_OK];
			}
			break;
		case POPUP_TYPE.SHOP_BUY:
			if (message_state == MESSAGE_PSTATE.CHR_BUY_ASK
				|| message_state == MESSAGE_PSTATE.ITEM_BUY_ASK
				|| message_state == MESSAGE_PSTATE.PET_BUY_ASK
				) {
				yes_label.text = Text_Game.text[TEXT_DEF.TEXT_BUY];
			}
			else {
				// Shop buy states that are not asks only use the OK button, which hides this
				// label.
				yes_label.text = Text_Game.text[TEXT_DEF.TEXT_TRANING];
			}
			break;
		case POPUP_TYPE.SHOP_UPGRADE:
			if (message_state == MESSAGE_PSTATE.ITEM_UP_ASK || message_state == MESSAGE_PSTATE.PET_UP_ASK) {
				yes_label.text = Text_Game.text[TEXT_DEF.TEXT_UPGRADE];
			}
			else {
				yes_label.text = Text_Game.text[TEXT_DEF.TEXT_TRANING];
			}
			break;
			
		case POPUP_TYPE.PAY_ITEM:
			yes_label.text = Text_Game.text[TEXT_DEF.TEXT_BUY];
			break;
			
		}
		
		switch(_btntype)
		{
		case POPUPBTN_TYPE.OK:
			button_ok.isEnabled = true;
			button_yes.isEnabled = false;
			button_no.isEnabled = false;
			
			ok_label.alpha = 1.0f;
			yes_label.alpha = 0;
			no_label.alpha = 0;
			break;
		case POPUPBTN_TYPE.YES_NO:
			button_ok.isEnabled = false;
			button_yes.isEnabled = true;
			button_no.isEnabled = true;
			
			ok_label.alpha = 0;
			yes_label.alpha = 1.0f;
			no_label.alpha = 1.0f;
			break;
		case POPUPBTN_TYPE.NONE:
			button_ok.isEnabled = false;
			button_yes.isEnabled = false;
			button_no.isEnabled = false;
			
			ok_label.alpha = 0;
			yes_label.alpha = 0;
			no_label.alpha = 0;
			break;
		}
	}
	
	void Set_Ok()
	{
		switch(message_state)
		{
		// Network errors ask Network_Mgmt to retry before the popup hides.
		case MESSAGE_PSTATE.NET_ERROR:
		case MESSAGE_PSTATE.NET_NOTCONNECT:
			Network_Mgmt.Instance.Retry_netprocess();
			break;
		case MESSAGE_PSTATE.NET_WRONGWEEK:
			// A wrong-week reply sends the game back to the title scene.
			Util.Next_Scenes(SCENCE_TYPE.TITLE); 
			break;
		case MESSAGE_PSTATE.NET_VERSIONUP:
			Popup_NetNewVersionOk();
			break;
		// These states only close the popup.
		case MESSAGE_PSTATE.NET_ALREADYEND:
		case MESSAGE_PSTATE.NET_INVALID_KAKAOTOKEN:
		case MESSAGE_PSTATE.NET_DELETED_MAIL:
			break;
		case MESSAGE_PSTATE.NET_SESSIONFAIL:
			Util.Next_Scenes(SCENCE_TYPE.TITLE); 
			break;
		
		// The event message reports success only when its OK is pressed.
		case MESSAGE_PSTATE.EVENT_MESSAGE:
			successEvent(message_state, true); 
			break;
		}
		// Runs after every case, so OK always closes the popup.
		Hide_Popup();
	}
	
	/// <summary>
	/// Opens the download URL from Util_Setting with the platform's URL handler.
	/// </summary>
	void Popup_NetNewVersionOk()
	{
		string cur_store = Util_Setting.Get_DownLoadUrl();
		Application.OpenURL(cur_store);
	}
	
	void Set_Yes()
	{
		// Yes first performs any navigation: the GOTO states open the dragonball or coin shop
		// panels, and GAME_EXIT quits the application.
		switch(message_state)
		{
		case MESSAGE_PSTATE.GOTO_DRAGONBALL:
			Util.SendMessage_UiPanel("22_shop_dragonball", "Show_Dragonball");
			break;
		case MESSAGE_PSTATE.GOTO_COIN:
			Util.SendMessage_UiPanel("24_shop_coin", "Show_Coin");
			break;
		case MESSAGE_PSTATE.GAME_EXIT:
			Application.Quit ();
			break;
		}
		
		// Confirmable states then report true to subscribers; GOTO_COIN, GOTO_DRAGONBALL and
		// GAME_EXIT do not raise the event.
		switch(message_state)
		{
			case MESSAGE_PSTATE.CHR_BUY_ASK:
			case MESSAGE_PSTATE.CHR_UP_ASK:
			case MESSAGE_PSTATE.ITEM_BUY_ASK:
			case MESSAGE_PSTATE.ITEM_UP_ASK:
			case MESSAGE_PSTATE.PAY_BUY_ASK:
			case MESSAGE_PSTATE.PET_BUY_ASK:
			case MESSAGE_PSTATE.PET_UP_ASK:
			case MESSAGE_PSTATE.GOTO_TUTORIAL:
			case MESSAGE_PSTATE.GAME_LOGOUT:
			case MESSAGE_PSTATE.GAME_WITHDRAW:
			case MESSAGE_PSTATE.CONFORM_MESSAGE:
				successEvent(message_state, true);
				break;
			default:
				break;
		}
		
		Hide_Popup();
	}
	
	/// <summary>
	/// Declining reports false for purchase and upgrade asks and CONFORM_MESSAGE; all other states
	/// just close. Set_Popup also calls this to decline a pending confirmation when GAME_EXIT
	/// arrives.
	/// </summary>
	void Set_No()
	{
		switch(message_state)
		{
			case MESSAGE_PSTATE.CHR_BUY_ASK:
			case MESSAGE_PSTATE.CHR_UP_ASK:
			case MESSAGE_PSTATE.ITEM_BUY_ASK:
			case MESSAGE_PSTATE.ITEM_UP_ASK:
			case MESSAGE_PSTATE.PAY_BUY_ASK:
			case MESSAGE_PSTATE.PET_BUY_ASK:
			case MESSAGE_PSTATE.PET_UP_ASK:
			case MESSAGE_PSTATE.CONFORM_MESSAGE:
				successEvent(message_state, false);
				break;
			default:
				break;
		}
		
		Hide_Popup();
	}
}
