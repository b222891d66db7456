/*
 * Runs a pet shop and selection panel with six pet slots. Showing it looks up the buy-panel
 * widgets, restores the saved selection and refreshes every slot through Set_Pet. Set_Pet rewrites
 * the shared purchase record BaseGame.buyinfo[0] from the pet's level (-1 locked, 0 not yet
 * bought, above 0 owned). When it selects a slot, it also updates the highlight box, the buy panel
 * and the equip markers. Buying goes through menu_popup: Set_BuyPet asks for confirmation,
 * Success_BuyItem sends the shop request on confirm, and Event_NetWork opens the result popup,
 * whose confirmation refreshes the panel.
 */
using UnityEngine;

public class menu_pet : MonoBehaviour
{
    /// <summary>
    /// Indexed by pet number 0 to 5. Each slot must contain the named child widgets that Set_Pet
    /// and Set_SelectEquip look up.
    /// </summary>
    public GameObject[] pet_object;
    public Transform select_box1;

    /// <summary>
    /// These are found by name on the first InIt_Pet. A null m_buy_btn is the only check for
    /// whether that lookup has happened.
    /// </summary>
    UIButton m_buy_btn;
    UISprite m_buy_img_pay;
    UILabel m_buy_text_font;
    UILabel m_buy_text_sub;
    UILabel m_label_price;

    /// <summary>
    /// The highlighted slot, which may be a pet the player does not own. BaseGame.sel_pet and the
    /// saved selectpet change only for owned pets.
    /// </summary>
    int m_select_pet;
    // =====================================================
    #region GET_PET
    public void Show_Pet()
    {
        // Slots are refreshed before the panel moves in, so it never shows stale levels.
        InIt_Pet();
        Util.Move_Panel(gameObject, true);
        // When regame_state is none of the three menu states, the background, top and bottom bars
        // are brought in too. Otherwise only the bottom bar is re-initialized.
        if (BaseGame.regame_state != GAME_STATE.MENU_MAIN && BaseGame.regame_state != GAME_STATE.MENU_CHR && BaseGame.regame_state != GAME_STATE.MENU_PET)
        {
            Util.Move_Panel("13_menu_bg", true);
            Util.SendMessage_UiPanel("10_menu_top", "Show_Top");
            Util.SendMessage_UiPanel("11_menu_bottom", "Show_Bottom");
        }
        else
        {
            Util.SendMessage_UiPanel("11_menu_bottom", "Init_Bottom");
        }
        // This is paired with the removal in Hide_Pet, so popup results reach this panel only
        // between show and hide.
        menu_popup.instance.successEvent += Success_BuyItem;
    }

    void Hide_Pet()
    {
        menu_popup.instance.successEvent -= Success_BuyItem;
        Util.Move_Panel(gameObject, false);
        // The background and bottom bar are removed only when game_state is outside the menu
        // states. Moving between menu panels keeps them.
        if (BaseGame.game_state != GAME_STATE.MENU_MAIN && BaseGame.game_state != GAME_STATE.MENU_CHR && BaseGame.game_state != GAME_STATE.MENU_PET)
        {
            Util.Move_Panel("13_menu_bg", false);
            Util.SendMessage_UiPanel("11_menu_bottom", "Hide_Bottom");
        }
        // Only in scene index 2 is the panel also marked inactive through uicontrol.
        if (Application.loadedLevel == 2)
            BaseGame.uicontrol.Set_UiActive(gameObject.name, false);
    }


    // =====================================================
    void InIt_Pet()
    {
        if (m_buy_btn == null)
        {
            m_buy_btn = GameObject.Find("70_main_pet_btn").GetComponent<UIButton>();
            m_buy_img_pay = GameObject.Find("70_main_pet_item").GetComponent<UISprite>();
            m_buy_text_sub = GameObject.Find("21_main_pet_sub").GetComponent<UILabel>();
            m_label_price = GameObject.Find("70_main_pet_price").GetComponent<UILabel>();
            m_buy_text_font = GameObject.Find("70_main_pet_font").GetComponent<UILabel>();
        }

        m_select_pet = SaveLoad.instance.Get_Data().selectpet;

        // Each Set_Pet call overwrites buyinfo[0], so refreshing all slots first and selecting the
        // saved one last leaves the record describing the selected pet.
        for (int i = 0; i < 6; i++)
        {
            Set_Pet(i, false);
        }
        Set_Pet(m_select_pet, true);

    }

    #region BUY_PET_CLICK
    /// <summary>
    /// Slot click handlers select their slot and play that slot's sound. The handlers for 06 and 07
    /// do nothing.
    /// </summary>
    void Set_BuyPet_00()
    {
        Set_Pet(0, true);
        BaseGame.sound.Play_OneShot(CM_SOUND.EFF_BUTTON);
    }

    void Set_BuyPet_01()
    {
        Set_Pet(1, true);
        BaseGame.sound.Play_OneShot(CM_SOUND.EFF_HAK);
    }

    void Set_BuyPet_02()
    {
        Set_Pet(2, true);
        BaseGame.sound.Play_OneShot(CM_SOUND.EFF_JARA);
    }

    void Set_BuyPet_03()
    {
        Set_Pet(3, true);
        BaseGame.sound.Play_OneShot(CM_SOUND.EFF_TIGER);
    }

    void Set_BuyPet_04()
    {
        Set_Pet(4, true);
        BaseGame.sound.Play_OneShot(CM_SOUND.EFF_AGER);
    }

    void Set_BuyPet_05()
    {
        Set_Pet(5, true);
        BaseGame.sound.Play_OneShot(CM_SOUND.EFF_DRAGON);
    }

    void Set_BuyPet_06()
    {
    }

    void Set_BuyPet_07()
    {
    }
    #endregion

    /// <summary>
    /// Updates one slot's lock, level and description widgets from its level and fills buyinfo[0]
    /// for it. With _isSetIndex it also makes that slot the highlighted one.
    /// </summary>
    void Set_Pet(int _index, bool _isSetIndex)
    {
        UILabel tempSub = ObjectTools.findChild(pet_object[_index], "11_main_pet_sub_text", true).GetComponent<UILabel>();

        UILabel tempLevel = ObjectTools.findChild(pet_object[_index], "04_main_pet_lv_value", true).GetComponent<UILabel>();
        UISprite tempBack = ObjectTools.findChild(pet_object[_index], "04_main_pet_lv_back", true).GetComponent<UISprite>();
        UISprite tempLockImg = ObjectTools.findChild(pet_object[_index], "20_main_pet_lock", true).GetComponent<UISprite>();
        GameObject lockChain = ObjectTools.findChild(pet_object[_index], "20_main_pet_lock_chain", true);
        int tempItemLevel = Util_Game.Get_PetLevel(_index);

        // The item id is 700 plus the slot index, so slot 3 maps to SHOP_ITEM 703.
        int tempItemEnum = 700 + _index;

        // 아이템 결재 초기화 0번
        BaseGame.buy_select = 0;

        // Every field is reset here, so values from an earlier slot never leak into this one.
        BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.COIN;
        BaseGame.buyinfo[BaseGame.buy_select].buy_price = 0;
        BaseGame.buyinfo[BaseGame.buy_select].buy_count = 1;
        BaseGame.buyinfo[BaseGame.buy_select].buy_item = (SHOP_ITEM)tempItemEnum;
        BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.PET_BODY;
        BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = false;
        BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;

        // A locked pet is priced at the immediate-purchase price, paid in DRAGONBALL and flagged
        // buy_immediately. Its level widgets are hidden and the lock chain is shown.
        if (tempItemLevel == -1)
        {
            BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_Immediately_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
            BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.DRAGONBALL;
            tempLockImg.spriteName = "main_icon_lock";
            tempLevel.alpha = 0;
            tempBack.alpha = 0;
            BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = true;

            Util.Ngui_ChildAlpha(lockChain, true);
        }
        else if (tempItemLevel == 0)
        {
            // A pet that is not yet bought uses the normal coin price and the open-lock icon.
            BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
            tempLockImg.spriteName = "main_icon_lock_open";
            tempLevel.alpha = 0;
            tempBack.alpha = 0;
            tempLockImg.alpha = 1;

            Util.Ngui_ChildAlpha(lockChain, false);
        }
        else if (tempItemLevel > 0)
        {
            // An owned pet is priced for upgrading from its current level, and that level is shown
            // on the slot.
            BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_Upgrade_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item, tempItemLevel);
            tempLevel.alpha = 1;
            tempBack.alpha = 1;
            tempLockImg.alpha = 0;
            tempLevel.text = string.Format("{0}", tempItemLevel);
            Util.Ngui_ChildAlpha(lockChain, false);
        }

        string tempSubText = Text_Game.Get_PetBoxSub(_index, tempItemLevel);
        // The ability value is passed to the description only for level 0 and above. For a locked
        // pet the template is formatted with no arguments.
        if (tempItemLevel > -1)
            tempSub.text = string.Format(tempSubText, Util_Game.Get_Ability((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item, tempItemLevel));
        else
            tempSub.text = string.Format(tempSubText);

        if (_isSetIndex)
        {
            string tempSelSub = Text_Game.Get_PetSelSub(_index, tempItemLevel);
            m_select_pet = _index;

            // Only an owned pet becomes the equipped pet and is saved. Picking a locked or
            // unbought slot only moves the highlight and the buy panel.
            if (tempItemLevel > 0)
            {
                BaseGame.sel_pet = (PET_TYPE)_index;
                SaveLoad.instance.Get_Data().selectpet = _index;
            }

            Set_SelectBox(m_select_pet);
            Set_BuyInfo(BaseGame.buyinfo[BaseGame.buy_select].buy_pay, BaseGame.buyinfo[BaseGame.buy_select].buy_price, tempSelSub, tempItemLevel);
            Init_SelectEquip();
        }
    }

    /// <summary>
    /// 아이템 설정
    /// </summary>
    void Set_BuyInfo(PAY_TYPE _type, int _price, string _sub, int _level)
    {
        // The currency icon follows the pay type that Set_Pet chose.
        m_buy_img_pay.spriteName = Util_Game.Get_ItemSpriteName((int)_type);

        // The button caption follows the same level cases as Set_Pet: -1, 0, then any owned level.
        if (_level == -1)
        {
            m_buy_text_font.text = "즉시구매";
        }
        else if (_level == 0)
        {
            m_buy_text_font.text = "구매하기";
        }
        else
        {
            m_buy_text_font.text = "강화하기";
        }

        // At or above the maximum level the button is disabled and the price shows 0. With
        // pet_maxlevel 10, level 10 is disabled and level 9 is still upgradeable.
        if (_level > BaseGame.pet_maxlevel - 1)
        {
            _price = 0;
            m_buy_btn.isEnabled = false;
        }
        else
        {
            m_buy_btn.isEnabled = true;
        }
        m_label_price.text = string.Format("{0}", _price);
        m_buy_text_sub.text = _sub;
    }

    void Set_SelectBox(int _index)
    {
        select_box1.position = pet_object[_index].transform.position;
    }


    void Init_SelectEquip()
    {
        // Only the slot equal to BaseGame.sel_pet gets the equipped sprite; the other five show
        // the unequipped one.
        for (int i = 0; i < 6; i++)
        {
            if (BaseGame.sel_pet == (PET_TYPE)i)
            {
                Set_SelectEquip(i, true);
            }
            else
            {
                Set_SelectEquip(i, false);
            }
        }
    }

    void Set_SelectEquip(int _index, bool _isActive)
    {
        // Both sprites always exist, and equip state is shown by swapping their alpha between 0
        // and 1.
        UISprite unequip = ObjectTools.findChild(pet_object[_index], "10_main_pet_equip1", true).GetComponent<UISprite>();
        UISprite equip = ObjectTools.findChild(pet_object[_index], "10_main_pet_equip2", true).GetComponent<UISprite>();
        if (_isActive)
        {
            unequip.alpha = 0;
            equip.alpha = 1;
        }
        else
        {
            unequip.alpha = 1;
            equip.alpha = 0;
        }
    }

    void Set_BuyPet()
    {
        BaseGame.sound.Play_MultySound(CM_SOUND.EFF_BUTTON);

        // A level of 0 or below, meaning locked or not bought, asks to buy. Any owned level asks
        // to upgrade.
        int tempLevel = Util_Game.Get_PetLevel(m_select_pet);
        if (tempLevel <= 0)
        {
            menu_popup.instance.Check_PopupType(MESSAGE_PSTATE.PET_BUY_ASK);
        }
        else
        {
            menu_popup.instance.Check_PopupType(MESSAGE_PSTATE.PET_UP_ASK);
        }
    }

    #region 팝업_이벤트

    void Success_BuyItem(MESSAGE_PSTATE _state, bool _success)
    {
        Debug.Log(" Success_BuyItem  _state = " + _state + " _success =  " + _success);
        // Declined popups are ignored.
        if (_success == false)
            return;

        switch (_state)
        {
            case MESSAGE_PSTATE.PET_BUY_ASK:
            case MESSAGE_PSTATE.PET_UP_ASK:
                // Both confirmation prompts send the same shop request, and Event_NetWork handles
                // the reply.
                Network_Mgmt.Instance.Request_Process(NET_STATE.SHOP_BUY, Event_NetWork);
                break;

            case MESSAGE_PSTATE.PET_BUY_SUCCESS:
            case MESSAGE_PSTATE.PET_UP_SUCCESS:
                // After a success popup, the equip markers, top bar and selected slot are
                // refreshed so prices and labels match the new level.
                Init_SelectEquip();
                Util.SendMessage_UiPanel("10_menu_top", "Init_Top");
                Set_Pet(m_select_pet, true);
                break;
        }
    }
    #endregion

    #region NETWORK_EVENT

    void Event_NetWork(NET_STATE _state, NET_PROCESS _process)
    {
        // This runs first for every callback, whatever the state or outcome.
        Network_Mgmt.Instance.Event_Minus();

        int tempLevel;
        switch (_state)
        {
            case NET_STATE.SHOP_BUY:
                if (_process == NET_PROCESS.SUCCESS)
                {
                    tempLevel = Util_Game.Get_PetLevel(m_select_pet);
                    // The level is read as it stands when the callback runs. Going from 0 to 1
                    // counts as a purchase and opens PET_BUY_SUCCESS, while going from 3 to 4
                    // opens PET_UP_PROCESS. A failed request opens no popup here.
                    if (tempLevel <= 1)
                    {
                        menu_popup.instance.Set_Popup(MESSAGE_PSTATE.PET_BUY_SUCCESS);
                    }
                    else
                    {
                        menu_popup.instance.Set_Popup(MESSAGE_PSTATE.PET_UP_PROCESS);
                    }
                }
                break;
        }
    }
    #endregion

    #endregion
}
