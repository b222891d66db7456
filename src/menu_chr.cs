/*
 * Runs the character shop panel. Choosing a character, or one of that character's item or skill
 * slots, writes the purchase into the shared slot BaseGame.buyinfo[0] (item id, type, pay type,
 * price) and then refreshes the buy button, price and description through Set_BuyInfo. Buying is a
 * loop through the popup and the network: Set_Buy_Item hooks Success_BuyItem to the popup and
 * opens a question. Accepting it sends SHOP_BUY. Event_NetWork opens a result popup, whose answer
 * comes back to Success_BuyItem to redraw what changed. Init_Chracter must run before any
 * selection, because it caches the UI objects the other methods use.
 */
using UnityEngine;

public class menu_chr : MonoBehaviour {
		/// <summary>
		/// Character whose items and skills are shown. Set_Chr sets it before it refreshes the
		/// slots and calls Set_BuyInfo, and both of those read it.
		/// </summary>
		int m_select_chr;
		/// <summary>
		/// Index of the current selection within the kind held in buyinfo[0]: a character index for
		/// CHR_BODY, a slot index 0-3 for items and skills. Set_Indicator and the purchase
		/// callbacks read it that way.
		/// </summary>
		int m_select_index;
		
		/// <summary>
		/// Cleared when a buy request is sent and set again when the network answers, so
		/// Set_Buy_Item ignores taps while a request is pending.
		/// </summary>
		bool	m_isActivebuy = true;
		
		/// <summary>
		/// One button object per character, indexed by character number. Set_Chr also uses its
		/// position to place the info and back panels.
		/// </summary>
		public GameObject[]		chr_obj;
		/// <summary>
		/// Item slot objects indexed 0-3. Their child widgets are found by name each time a slot is
		/// drawn.
		/// </summary>
		public GameObject[]		item_obj;
		public GameObject[]		skill_obj;
		
		public UISprite		indicator_sprite;
		
		//Alram
		public UILabel		m_label_sub;
		public UILabel		m_label_price;
		/// <summary>
		/// The private widgets below stay null until Init_Chracter finds them by name.
		/// </summary>
		private UILabel		m_label_chr_lv;
		private UISprite	m_label_chr_lv_bg1;
		private UISprite	m_label_chr_lv_bg2;
		private UILabel		m_label_chr_hp;
		//info
		private	UISprite	m_buy_img_pay;
		private	UILabel		m_buy_img_font;
		private UISprite	m_info_lock;
		private UISprite	m_info_lvimg;
	
		private UIButton	m_buy_btn;
		
		/// <summary>
		/// Turns buying back on, then shows the panel for the saved character. If the previous
		/// state was not one of the three menu screens, the background, top bar and bottom bar are
		/// brought in as well; otherwise only the bottom bar is reset.
		/// </summary>
		public void	Show_Chracter(){
				Set_BuyActiveBtn(true);
				
				Init_Chracter();
				Util.Move_Panel(this.gameObject,true);
			
				if(BaseGame.regame_state != GAME_STATE.MENU_MAIN && BaseGame.regame_state != GAME_STATE.MENU_CHR	&& BaseGame.regame_state != GAME_STATE.MENU_PET)
				{
						Util.Move_Panel("13_menu_bg",true);
						Util.SendMessage_UiPanel("10_menu_top","Show_Top");
						Util.SendMessage_UiPanel("11_menu_bottom","Show_Bottom");
				}
				else
				{
						Util.SendMessage_UiPanel("11_menu_bottom","Init_Bottom");
				}	
		}
		
		/// <summary>
		/// Checks game_state, the state being entered, where Show_Chracter checks regame_state. The
		/// shared background and bottom bar are only taken away when the next screen is not a menu
		/// screen.
		/// </summary>
		void	Hide_Chracter(){
				Util.Move_Panel(this.gameObject,false);
				
				if(BaseGame.game_state != GAME_STATE.MENU_MAIN && BaseGame.game_state != GAME_STATE.MENU_CHR	&& BaseGame.game_state != GAME_STATE.MENU_PET)
				{
						Util.Move_Panel("13_menu_bg",false);
						Util.SendMessage_UiPanel("11_menu_bottom","Hide_Bottom");
				}
			
			
				if(Application.loadedLevel == (int)SCENE_INDEX.GAME_MENU)
				{
						BaseGame.uicontrol.Set_UiActive(this.gameObject.name,false);	
				}
		}
		
		/// <summary>
		/// The back panel follows the selected character's x only; the info panel follows both x
		/// and y.
		/// </summary>
		GameObject m_chr_back;
		GameObject m_chr_info;
		
		void	Init_Chracter(){
				// The lookups run once, keyed on m_buy_img_font still being null.
				if(m_buy_img_font == null)
				{
						m_buy_img_font = GameObject.Find("70_main_buy_font").GetComponent<UILabel>();
						m_buy_img_pay = GameObject.Find ("70_main_buy_item").GetComponent<UISprite>();
				
						m_label_chr_lv = GameObject.Find("06_chr_info_lv_value").GetComponent<UILabel>();
						m_label_chr_lv_bg1 = GameObject.Find("06_chr_info_lv_bg01").GetComponent<UISprite>();
						m_label_chr_lv_bg2 = GameObject.Find("06_chr_info_lv_bg02").GetComponent<UISprite>();
						m_label_chr_hp = GameObject.Find("07_chr_info_hp_value").GetComponent<UILabel>();
						m_info_lock = GameObject.Find("08_chr_icon_lock").GetComponent<UISprite>();
					
						m_info_lvimg = GameObject.Find("06_chr_info_lv_img").GetComponent<UISprite>();
						
						m_chr_back = GameObject.Find("00_menu_chr_back");
						m_chr_info = GameObject.Find("00_menu_chr_info");
						m_buy_btn = GameObject.Find("70_main_buy_btn").GetComponent<UIButton>();
				}
				// Reopens on the character stored in the save data.
				Set_Chr(SaveLoad.instance.Get_Data().selectchr);
				Set_ChrBtnColor(SaveLoad.instance.Get_Data().selectchr);
				Set_Indicator();
		}
		
		void	Set_Indicator(){
				// A character has no item or skill slot, so the indicator is hidden instead of placed.
				if(BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_BODY)
				{
						this.indicator_sprite.alpha = 0.0f;	
						return;
				}	
				
				Vector3	tmp_pos;
				// Any type other than CHR_ITEM, in practice CHR_SKILL, puts the indicator on the
				// skill slot with the same index.
				if(BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_ITEM)
				{
						tmp_pos = this.item_obj[this.m_select_index].transform.position;
				}
				else
				{
						tmp_pos = this.skill_obj[this.m_select_index].transform.position;	
				}
				// Only the slot's x and y are kept; z is forced to 0.
				tmp_pos.z = 0.0f;
				this.indicator_sprite.transform.position = tmp_pos;
				this.indicator_sprite.alpha = 1.0f;
		}
		
		
		void	Set_Pet(){
				Util.SendMessage_UiPanel("21_shop_pet","Show_Pet");
		}
		
		void	Set_Chr_00(){
				Set_Chr(0);	
				Set_Indicator();
			
				// Each character button plays its own voice clip.
				BaseGame.sound.Play_OneShot(CM_SOUND.VOI_ABYO);
		}
		
		void	Set_Chr_01(){
				Set_Chr(1);	
				Set_Indicator();

				BaseGame.sound.Play_OneShot(CM_SOUND.VOI_BOCA);
		}
		
		void	Set_Chr_02(){
				Set_Chr(2);		
				Set_Indicator();
			
				BaseGame.sound.Play_OneShot(CM_SOUND.VOI_ARYO);
		}
		
		/// <summary>
		/// Highlights the button at _index: it is moved to z -0.05, scaled to 0.9 and drawn in full
		/// white, while the others are scaled to 0.7 and greyed to 0.5. The pressed color stays
		/// white on all of them.
		/// </summary>
		void	Set_ChrBtnColor(int _index){
				UIButton tmp_btn;
				float	tmp_pos;
				Vector3 tmp_scal;
				for(int i = 0;i < chr_obj.Length-1;i++)
				{
						tmp_btn = chr_obj[i].GetComponentInChildren<UIButton>();
						if(i == _index)
						{
								tmp_pos = (-0.05f);
								tmp_scal = new Vector3(0.9f,0.9f,1.0f); 
								tmp_btn.defaultColor = new Color(1.0f,1.0f,1.0f);
								tmp_btn.hover = new Color(1.0f,1.0f,1.0f);
								tmp_btn.pressed = new Color(1.0f,1.0f,1.0f);
						}
						else
						{
								tmp_pos = (0.0f);	
								tmp_scal = new Vector3(0.7f,0.7f,1.0f); 
								tmp_btn.defaultColor = new Color(0.5f,0.5f,0.5f);
								tmp_btn.hover = new Color(0.5f,0.5f,0.5f);
								tmp_btn.pressed = new Color(1.0f,1.0f,1.0f);
						}
						chr_obj[i].transform.localPosition = new Vector3(chr_obj[i].transform.localPosition.x,chr_obj[i].transform.localPosition.y,tmp_pos);
						chr_obj[i].transform.localScale = tmp_scal;
						tmp_btn.UpdateColor(true,true);
				}
		}
		
		/// <summary>
		/// Makes _index the current purchase. An unowned character (level 0) is offered for
		/// DRAGONBALL at its base price and is not saved as the selection. An owned one is priced
		/// in coins for its next level and is stored in BaseGame.sel_chr and the save data. Every
		/// item and skill slot is then redrawn for this character without changing the selection.
		/// </summary>
		void	Set_Chr(int _index) {
				Set_ChrBtnColor(_index);
			
				int tmp_level = Util_Game.Get_Chrlevel(_index);
			
				// Indexes from 3 up get no info panel.
				if(_index >= 3/*잠금 캐릭터 와이엘*/)
				{
						m_chr_info.SetActive(false);
						m_buy_btn.isEnabled = false;
				}
				else
				{
						m_chr_info.SetActive(true);
						m_buy_btn.isEnabled = true;
						this.m_label_chr_hp.text = string.Format("{0}",Util_Game.Get_ChrHp(_index,tmp_level));
				
						m_chr_info.transform.position = new Vector3(chr_obj[_index].transform.position.x,chr_obj[_index].transform.position.y,m_chr_info.transform.position.z);
						this.m_label_chr_lv.text = string.Format("{0}",tmp_level);
						// Level 0 means not owned, so the level widgets are hidden and the lock
						// icon is shown.
						if(tmp_level < 1)
						{
								this.m_label_chr_lv.alpha = 0.0f;	
								m_label_chr_lv_bg1.alpha = 0.0f;
								m_label_chr_lv_bg2.alpha = 0.0f;
								m_info_lvimg.alpha = 0.0f;
								m_info_lock.alpha = 1.0f;
						}
						else
						{
								this.m_label_chr_lv.alpha = 1.0f;	
								m_label_chr_lv_bg1.alpha = 1.0f;
								m_label_chr_lv_bg2.alpha = 1.0f;
								m_info_lvimg.alpha = 1.0f;
								m_info_lock.alpha = 0.0f;
						}
			
				}
				m_chr_back.transform.position = new Vector3(chr_obj[_index].transform.position.x,m_chr_back.transform.position.y,m_chr_back.transform.position.z);
			
			
				
				// Character ids start at 600, so _index 2 becomes item 602.
				BaseGame.buy_select = 0;
				BaseGame.buyinfo[BaseGame.buy_select].buy_count = 1;
				BaseGame.buyinfo[BaseGame.buy_select].buy_item = (SHOP_ITEM)(600+(_index));
				BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.CHR_BODY;
				BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;
				BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = false;
				if(tmp_level > 0){
						BaseGame.buyinfo[BaseGame.buy_select].buy_pay = (PAY_TYPE)PAY_TYPE.COIN;
						BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_Upgrade_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item,tmp_level);
					BaseGame.sel_chr = _index;
					SaveLoad.instance.Get_Data().selectchr = _index;
				}
				else
				{
					BaseGame.buyinfo[BaseGame.buy_select].buy_pay = (PAY_TYPE)PAY_TYPE.DRAGONBALL;
					BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
				}
				// These must be set before Set_BuyInfo and the slot loop below, because both read
				// m_select_chr.
				m_select_index = _index;m_select_chr = _index;
				Set_BuyInfo(BaseGame.buyinfo[BaseGame.buy_select].buy_pay,BaseGame.buyinfo[BaseGame.buy_select].buy_price,Text_Game.Get_ItemSub(_index+600),tmp_level);
				
				for(int i = 0;i < BaseGame.shop_item_gap;i++)
				{
						Set_Item(i,false);
						Set_Skill(i,false);
				}
				
				
				
		}
		
		/// <summary>
		/// Sets the pay icon, button caption, enabled state, price and description for the purchase
		/// in buyinfo[0]. _level is the level of the selected thing, not always the character's.
		/// </summary>
		void	Set_BuyInfo(PAY_TYPE _type,int _price,string _sub,int _level){
				this.m_buy_img_pay.spriteName =  Util_Game.Get_ItemSpriteName((int)_type);
				int tmp_charlv = Util_Game.Get_Chrlevel(m_select_chr);	
				// Level 0 and skills read as buying, since skills use their own count rather than
				// a level. Owned characters read as training and owned items as upgrading.
				if(_level == 0 || BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_SKILL)
				{
						this.m_buy_img_font.text = Text_Game.text[TEXT_DEF.TEXT_BUY];
				}
				else if(BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_BODY)
				{
						this.m_buy_img_font.text = Text_Game.text[TEXT_DEF.TEXT_TRANING];
				}
				else
				{
						this.m_buy_img_font.text = Text_Game.text[TEXT_DEF.TEXT_UPGRADE];
				}
				
				if(BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_BODY)
				{
						// A character stays buyable up to item_lv_max-1. If that limit were 10,
						// level 9 keeps the button on and level 10 turns it off.
						if(_level > BaseGame.item_lv_max-1){
								this.m_buy_btn.isEnabled = false;
						}
						else
						{
								this.m_buy_btn.isEnabled = true;
						}
				}
				else if(tmp_charlv < 1)
				{
						this.m_buy_btn.isEnabled = false;
				}
				else if(_level > BaseGame.item_lv_max-1){
						// At the level cap skills stay buyable and items do not.
						if(BaseGame.buyinfo[BaseGame.buy_select].buy_item_type == SHOP_TYPE.CHR_SKILL)
						{
								this.m_buy_btn.isEnabled = true;
						}
						else
						{
								this.m_buy_btn.isEnabled = false;
						}
				}
				else
				{
						this.m_buy_btn.isEnabled = true;
				}
				
				m_label_price.text = string.Format("{0}",_price);
				m_label_sub.text = _sub;
		}
		void Set_Item_00(){
			Set_Item(0,true);	
			Set_Indicator();
		
			BaseGame.sound.Play_OneShot(CM_SOUND.EFF_BUTTON);
		}
		void Set_Item_01(){
			Set_Item(1,true);	
			Set_Indicator();
		
			BaseGame.sound.Play_OneShot(CM_SOUND.EFF_BUTTON);
		}
		void Set_Item_02(){
			Set_Item(2,true);
			Set_Indicator();
		
			BaseGame.sound.Play_OneShot(CM_SOUND.EFF_BUTTON);
		}
		void Set_Item_03(){
			Set_Item(3,true);	
			Set_Indicator();
		
			BaseGame.sound.Play_OneShot(CM_SOUND.EFF_BUTTON);
		}
		
		
		/// <summary>
		/// Redraws the currently selected slot as an item, so it assumes m_select_index is an item
		/// slot.
		/// </summary>
		public	void Set_Item(){
				Set_Item(m_select_index,true);	
				Set_Indicator();
		}
		
		/// <summary>
		/// Draws item slot _index for m_select_chr: the lock shows at level 0, the gauge is
		/// level/item_maxlevel (3 of 10 gives 0.3), and the label shows the level. Only when
		/// _isSetIndex is true does it also select the slot as a coin purchase and refresh the buy
		/// info. Set_Chr passes false so the character stays selected.
		/// </summary>
		void Set_Item(int _index,bool _isSetIndex){
			int tmp_level = Util_Game.Get_ChrItemlevel(m_select_chr,_index);
			// Item ids start at 500.
			int tmp_item_index = _index + 500;	
			
			GameObject tmp_lock = ObjectTools.findChild(item_obj[_index],"20_main_item_rock",true);
			
			UISlider	tmp_slider = ObjectTools.findChild(item_obj[_index],"10_main_item_gauge").GetComponent<UISlider>();
			UILabel		tmp_label = ObjectTools.findChild(item_obj[_index],"10_main_item_lv_value").GetComponent<UILabel>();
			UISprite	tmp_sprite = ObjectTools.findChild(item_obj[_index],"05_main_item_img").GetComponent<UISprite>();
			
			if(tmp_level == 0)
			{
				tmp_lock.SetActive(true);
			}
			else
			{
				tmp_lock.SetActive(false);
			}
			
			tmp_sprite.spriteName =  Util_Game.Get_ItemSpriteName(tmp_item_index,tmp_level);
			tmp_slider.sliderValue = ((float)tmp_level/(float)BaseGame.item_maxlevel);
			tmp_label.text = string.Format("{0}",tmp_level);
			
			if(_isSetIndex){
				m_select_index = _index;
				BaseGame.buy_select = 0;
				BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.COIN;
				BaseGame.buyinfo[BaseGame.buy_select].buy_item = (SHOP_ITEM)(500 + _index);
				BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.CHR_ITEM;
				BaseGame.buyinfo[BaseGame.buy_select].buy_count = 1;
				BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;
				BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = false;
				if(tmp_level > 0){
					BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_Upgrade_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item,tmp_level);
				}else{
					BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
				}
				// The description is the item text, then "+" and the use time for this level, then
				// the unit.
				string tmp_str = string.Format("{0} +{1}{2}", Text_Game.Get_ItemSub(tmp_item_index), Util_Game.Get_ItemUseTime(tmp_item_index,tmp_level) ,Text_Game.Get_AblityUnit(tmp_item_index));
				
				
				Set_BuyInfo(BaseGame.buyinfo[BaseGame.buy_select].buy_pay,BaseGame.buyinfo[BaseGame.buy_select].buy_price,tmp_str,tmp_level);
			}
		}
		
		void Set_Skill_00(){
			Set_Skill(0,true);
			Set_Indicator();
			// The voice clip is the first character's clip offset by the selected character's
			// sound index.
			BaseGame.sound.Play_OneShot((CM_SOUND)((int)CM_SOUND.VOI_ABYO_ABILITY+Util_Game.Get_ChrSoundIndex(m_select_chr)));
		}
		void Set_Skill_01(){
			Set_Skill(1,true);
			Set_Indicator();
			BaseGame.sound.Play_OneShot((CM_SOUND)((int)CM_SOUND.VOI_ABYO_DASH+Util_Game.Get_ChrSoundIndex(m_select_chr)));
		}
		void Set_Skill_02(){
			Set_Skill(2,true);
			Set_Indicator();
			BaseGame.sound.Play_OneShot((CM_SOUND)((int)CM_SOUND.VOI_ABYO_AIMING+Util_Game.Get_ChrSoundIndex(m_select_chr)));
		}
		void Set_Skill_03(){
			Set_Skill(3,true);
			Set_Indicator();
			BaseGame.sound.Play_OneShot((CM_SOUND)((int)CM_SOUND.VOI_ABYO_MAGNET+Util_Game.Get_ChrSoundIndex(m_select_chr)));
		}
		/// <summary>
		/// Draws skill slot _index from m_select_chr's data. The gauge uses the skill level over
		/// skill_maxlevel, while the label shows the owned count, not the level. With _isSetIndex
		/// it selects the skill as a coin purchase at its base price, which does not change with
		/// level.
		/// </summary>
		void Set_Skill(int _index,bool _isSetIndex){
				Chr_Info tmp_chr = Util_Game.Get_Chr(m_select_chr);
				
				int tmp_count = tmp_chr.skill_count[_index];
				int tmp_level = tmp_chr.skill_level[_index];
			
				GameObject tmp_lock = ObjectTools.findChild(skill_obj[_index],"20_main_skill_rock",true);
				UISlider	tmp_slider = ObjectTools.findChild(skill_obj[_index],"10_main_skill_gauge").GetComponent<UISlider>();
				UILabel		tmp_label = ObjectTools.findChild(skill_obj[_index],"10_main_skill_lv_value").GetComponent<UILabel>();
			
				if(tmp_level == 0)
				{
					tmp_lock.SetActive(true);
				}
				else
				{
					tmp_lock.SetActive(false);
				}
				
				tmp_slider.sliderValue = ((float)tmp_level/(float)BaseGame.skill_maxlevel);
				tmp_label.text = string.Format("{0}",tmp_count);
			
				if(_isSetIndex){
						BaseGame.buy_select = 0;
						BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.COIN;
						// Skill ids start at 400.
						BaseGame.buyinfo[BaseGame.buy_select].buy_item = (SHOP_ITEM)(400 + _index);
						BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.CHR_SKILL;
						BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
						BaseGame.buyinfo[BaseGame.buy_select].buy_count = 1;
						BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;
						BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = false;
						m_select_index = _index;
					
					
						int tmp_item_index = _index + 400;
						// The skill text itself is the format string, with the ability value for
						// this level and the unit filled into its placeholders.
						string tmp_str = string.Format(Text_Game.Get_ItemSub(tmp_item_index) , Util_Game.Get_Ability(tmp_item_index,tmp_level),Text_Game.Get_AblityUnit(tmp_item_index));
						Set_BuyInfo(BaseGame.buyinfo[BaseGame.buy_select].buy_pay,BaseGame.buyinfo[BaseGame.buy_select].buy_price,tmp_str,tmp_level);
				}
		}
		
		/// <summary>
		/// Opens the confirmation popup for whatever buyinfo[0] holds. The wording (buy or upgrade)
		/// depends on whether the current level is 0, and skills are always asked as a buy. Each
		/// branch subscribes Success_BuyItem just before opening the popup, and Success_BuyItem
		/// removes itself on every call, so each popup answer is handled once.
		/// </summary>
		void Set_Buy_Item () {
			if(!m_isActivebuy)return;
			BaseGame.sound.Play_MultySound(CM_SOUND.EFF_BUTTON);
			BaseGame.buy_select = 0;
			switch(BaseGame.buyinfo[BaseGame.buy_select].buy_item_type)
			{
				case SHOP_TYPE.CHR_BODY:
					int tmp_level;
					Chr_Info tmp_chr = Util_Game.Get_Chr(m_select_index);
					tmp_level = tmp_chr.level;
					if(tmp_level == 0){
						menu_popup.instance.successEvent += Success_BuyItem;
						menu_popup.instance.Check_PopupType(MESSAGE_PSTATE.CHR_BUY_ASK);						
					}else{
						menu_popup.instance.successEvent += Success_BuyItem;
						menu_popup.instance.Check_PopupType(MESSAGE_PSTATE.CHR_UP_ASK);
					}
					break;
				case SHOP_TYPE.CHR_ITEM:
					// Reads the item level through BaseGame.sel_chr, not m_select_chr.
					tmp_level = Util_Game.Get_ChrItemlevel(BaseGame.sel_chr,m_select_index);
					if(tmp_level == 0)
					{
						menu_popup.instance.successEvent += Success_BuyItem;
						menu_popup.instance.Check_PopupType(MESSAGE_PSTATE.ITEM_BUY_ASK);	
					}else{
						menu_popup.instance.successEvent += Success_BuyItem;
						menu_popup.instance.Check_PopupType(MESSAGE_PSTATE.ITEM_UP_ASK);
					}
					break;
				case SHOP_TYPE.CHR_SKILL:
					menu_popup.instance.successEvent += Success_BuyItem;
					menu_popup.instance.Check_PopupType(MESSAGE_PSTATE.ITEM_BUY_ASK);
					break;
			}
		}
		
		void	Set_BuyActiveBtn(bool _isActive){
				m_isActivebuy = _isActive;
		}
		
		/// <summary>
		/// Handles both the question popups and the result popups. It unsubscribes first, whatever
		/// the answer, so a declined or unhandled popup leaves no handler behind. An accepted
		/// question locks buying and sends SHOP_BUY. An acknowledged result unlocks buying, redraws
		/// the bought thing and refreshes the top bar. Other states, such as the _PROCESS popups,
		/// end after the unsubscribe.
		/// </summary>
		void Success_BuyItem(MESSAGE_PSTATE _state,bool _success){
				menu_popup.instance.successEvent -= Success_BuyItem;
				if(!_success)return;
				switch(_state)
				{
						case MESSAGE_PSTATE.CHR_BUY_ASK:
						case MESSAGE_PSTATE.CHR_UP_ASK:
						case MESSAGE_PSTATE.ITEM_BUY_ASK:
						case MESSAGE_PSTATE.ITEM_UP_ASK:
								Set_BuyActiveBtn(false);
								Network_Mgmt.Instance.Request_Process(NET_STATE.SHOP_BUY,Event_NetWork);
								break;	
						case MESSAGE_PSTATE.CHR_BUY_SUCCESS:
						case MESSAGE_PSTATE.CHR_UP_SUCCESS:
						case MESSAGE_PSTATE.ITEM_BUY_SUCCESS:
						case MESSAGE_PSTATE.ITEM_UP_SUCCESS:
								Set_BuyActiveBtn(true);
								switch(BaseGame.buyinfo[BaseGame.buy_select].buy_item_type)
								{
										case SHOP_TYPE.CHR_BODY:
												Set_Chr(m_select_index);
												Chr_Info tmp_chr = Util_Game.Get_Chr (m_select_index);
												// A new character level may unlock a pet.
												Util_Game.Check_PetUnlock (PCOUNT_TYPE.CHR_LEVEL,tmp_chr.level);
												break;
										case SHOP_TYPE.CHR_ITEM:
												Set_Item(m_select_index,true);
												break;
										case SHOP_TYPE.CHR_SKILL:
												Set_Skill(m_select_index,true);
												break;	
								}
								Util.SendMessage_UiPanel("10_menu_top","Init_Top");
							break;
				}
		}
		
		
		/// <summary>
		/// Network answer for SHOP_BUY. Buying is unlocked and the pending count is lowered on
		/// every outcome, but a popup opens only on success. A new level of exactly 1 means this
		/// purchase unlocked the character or item, so the buy-success popup is shown; any higher
		/// level shows the upgrade popup instead.
		/// </summary>
		void Event_NetWork (NET_STATE _state,NET_PROCESS _process)
		{
				Set_BuyActiveBtn(true);
				Network_Mgmt.Instance.Event_Minus();
				int tmp_level;
				Chr_Info tmp_chr;
				switch(_state)
				{
					case NET_STATE.SHOP_BUY:
						if(_process == NET_PROCESS.SUCCESS)
						{

							tmp_level = 0;
							switch(BaseGame.buyinfo[BaseGame.buy_select].buy_item_type)
							{
								case SHOP_TYPE.CHR_BODY:
									tmp_chr = Util_Game.Get_Chr(m_select_index);
									tmp_level = tmp_chr.level;									
									if( tmp_level == 1){											
										menu_popup.instance.successEvent += Success_BuyItem;
										menu_popup.instance.Check_PopupType(MESSAGE_PSTATE.CHR_BUY_SUCCESS);
									}else{
										menu_popup.instance.successEvent += Success_BuyItem;
										menu_popup.instance.Check_PopupType(MESSAGE_PSTATE.CHR_UP_PROCESS);
										// The LEVELUP counter counts only character upgrades, not
										// first purchases.
										Util_Game.Plus_WCount(WCOUNT_TYPE.LEVELUP,1);
									}
									break;
								case SHOP_TYPE.CHR_ITEM:
										tmp_level = Util_Game.Get_ChrItemlevel(BaseGame.sel_chr,m_select_index);
									
										if(tmp_level == 1){											
											menu_popup.instance.successEvent += Success_BuyItem;
											menu_popup.instance.Check_PopupType(MESSAGE_PSTATE.ITEM_BUY_SUCCESS);
										}else{
											menu_popup.instance.successEvent += Success_BuyItem;
											menu_popup.instance.Check_PopupType(MESSAGE_PSTATE.ITEM_UP_PROCESS);
										}
									// ITEM_UP is counted for first purchases and upgrades alike.
									Util_Game.Plus_WCount(WCOUNT_TYPE.ITEM_UP,1);
									break;
								case SHOP_TYPE.CHR_SKILL:
									menu_popup.instance.successEvent += Success_BuyItem;
									menu_popup.instance.Check_PopupType(MESSAGE_PSTATE.ITEM_BUY_SUCCESS);
									break;
							}
						}
						break;
				}
		}
}
