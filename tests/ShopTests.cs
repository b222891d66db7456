using UnityEngine;
using Xunit;

// Issue 8: shops and billing (jobs 13, 14, 16, 17) against the server and billing stand-ins.
// Job 16 also holds the popup's ask, result and close states (job 15); job 15 holds its redirects.
public class ShopTests : GameTest
{
	GameServer.User Me1 => server.UserOf("u1");

	static MESSAGE_PSTATE PopupState() => menu_popup.instance.Get_State();

	// Taps a buy button, answers yes to the ask popup and closes the popup that ends the purchase.
	static void Buy(GameObject panel, string button, MESSAGE_PSTATE done)
	{
		panel.SendMessage(button);
		Popup("Set_Yes");
		Until(() => PopupState() == done);
		Popup("Set_Ok");
	}

	[Fact]
	public void Job13_buys_and_trains_a_character_buys_equipment_and_skills()
	{
		Me1.Orbs = 100;
		Me1.Coins = 3750;   // 1500 training + 1000 + 750 equipment + 500 skill
		LoginIdle();
		Find("11_menu_bottom").SendMessage("Set_Chr");
		Assert.True(Shown("14_menu_chr"));
		menu_chr shop = Get<menu_chr>("14_menu_chr");
		UIButton buy = Get<UIButton>("70_main_buy_btn");

		// The owned starting character reads "train", at 1000 + 500 x level 1 coins.
		Assert.Equal(Text_Game.text[TEXT_DEF.TEXT_TRANING], Text("70_main_buy_font"));
		Assert.Equal("1500", shop.m_label_price.text);

		// An unowned character can be bought, for its orbs.
		shop.gameObject.SendMessage("Set_Chr_01");
		Assert.Equal(Text_Game.text[TEXT_DEF.TEXT_BUY], Text("70_main_buy_font"));
		Assert.Equal("100", shop.m_label_price.text);
		Assert.True(buy.isEnabled);
		Buy(shop.gameObject, "Set_Buy_Item", MESSAGE_PSTATE.CHR_BUY_SUCCESS);
		Assert.Equal(1, Me1.ChrLevel[1]);
		Assert.Equal(1, Util_Game.Get_Chrlevel(1));
		Assert.Equal(0, Util_Game.Get_Dragonball());
		Assert.Equal(1, SaveLoad.instance.Get_Data().selectchr);
		Assert.Equal(Text_Game.text[TEXT_DEF.TEXT_TRANING], Text("70_main_buy_font"));

		// Trained for coins; then equipment bought and upgraded, and a skill use bought, for the new character.
		Buy(shop.gameObject, "Set_Buy_Item", MESSAGE_PSTATE.CHR_UP_SUCCESS);
		Assert.Equal(2, Me1.ChrLevel[1]);
		Assert.Equal(2, Util_Game.Get_Chrlevel(1));
		shop.gameObject.SendMessage("Set_Item_00");
		Assert.Equal("1000", shop.m_label_price.text);
		Buy(shop.gameObject, "Set_Buy_Item", MESSAGE_PSTATE.ITEM_BUY_SUCCESS);
		Assert.Equal("750", shop.m_label_price.text);
		Assert.Equal(Text_Game.text[TEXT_DEF.TEXT_UPGRADE], Text("70_main_buy_font"));
		Buy(shop.gameObject, "Set_Buy_Item", MESSAGE_PSTATE.ITEM_UP_SUCCESS);
		Assert.Equal(2, Me1.Equip[1, 0]);
		Assert.Equal(2, Util_Game.Get_ChrItemlevel(1, 0));
		shop.gameObject.SendMessage("Set_Skill_00");
		Buy(shop.gameObject, "Set_Buy_Item", MESSAGE_PSTATE.ITEM_BUY_SUCCESS);
		Assert.Equal(1, Me1.SkillCount[1, 0]);
		Assert.Equal("1", ObjectTools.findChild(shop.skill_obj[0], "10_main_skill_lv_value").GetComponent<UILabel>().text);
		Assert.Equal(0, Me1.Coins);
		Assert.Equal(0, Util_Game.Get_Coin());
		Assert.Equal("0", Text("01_top_coin_num"));

		// No coins left: the popup offers the coin shop.
		shop.gameObject.SendMessage("Set_Buy_Item");
		Assert.Equal(MESSAGE_PSTATE.GOTO_COIN, PopupState());
		Popup("Set_Yes");
		Assert.True(Shown("24_shop_coin"));

		// At the level cap the character can no longer be trained.
		Data_NetWork.Instance.chr_data[1].level = BaseGame.item_lv_max;
		shop.gameObject.SendMessage("Set_Chr_01");
		Assert.False(buy.isEnabled);
	}

	// The buy button's rule: nothing for a character not owned; equipment stops at the level cap,
	// skill uses do not.
	[Fact]
	public void Rules_shop_refuses_an_unowned_characters_items_and_equipment_at_the_cap_but_not_skill_uses()
	{
		LoginIdle();
		Find("11_menu_bottom").SendMessage("Set_Chr");
		GameObject shop = Find("14_menu_chr");
		UIButton buy = Get<UIButton>("70_main_buy_btn");
		shop.SendMessage("Set_Chr_01");
		shop.SendMessage("Set_Item_00");
		Assert.False(buy.isEnabled);
		Chr_Info chr = Data_NetWork.Instance.chr_data[0];
		chr.item_level[0] = chr.skill_level[0] = BaseGame.item_lv_max;
		shop.SendMessage("Set_Chr_00");
		shop.SendMessage("Set_Item_00");
		Assert.False(buy.isEnabled);
		shop.SendMessage("Set_Skill_00");
		Assert.True(buy.isEnabled);
	}

	[Fact]
	public void Job14_buys_upgrades_and_equips_pets()
	{
		Me1.Orbs = 30;
		Me1.Coins = 6500;   // 5000 for the unlocked pet + 1500 upgrade
		Me1.Pet[2] = 0;     // the turtle unlocked, not bought
		LoginIdle();
		Find("11_menu_bottom").SendMessage("Set_Pet");
		Assert.True(Shown("21_shop_pet"));
		GameObject shop = Find("21_shop_pet");
		menu_pet pets = shop.GetComponent<menu_pet>();
		UISprite Equip(int i) => ObjectTools.findChild(pets.pet_object[i], "10_main_pet_equip2").GetComponent<UISprite>();

		// The saved (owned) pet: an upgrade at 1000 + 500 x level 1 coins.
		Assert.Equal("강화하기", Text("70_main_pet_font"));
		Assert.Equal("1500", Text("70_main_pet_price"));
		Assert.Equal(1, Equip(0).alpha);

		// A locked pet is bought at once for its orbs, and equipped.
		shop.SendMessage("Set_BuyPet_01");
		Assert.Equal("즉시구매", Text("70_main_pet_font"));
		Assert.Equal("30", Text("70_main_pet_price"));
		Assert.Equal("com_icon_orb", Get<UISprite>("70_main_pet_item").spriteName);
		Buy(shop, "Set_BuyPet", MESSAGE_PSTATE.PET_BUY_SUCCESS);
		Assert.Equal(1, Me1.Pet[1]);
		Assert.Equal(1, Util_Game.Get_PetLevel(1));
		Assert.Equal(0, Util_Game.Get_Dragonball());
		Assert.Equal(1, SaveLoad.instance.Get_Data().selectpet);
		Assert.Equal(PET_TYPE.HAK, BaseGame.sel_pet);
		Assert.Equal(1, Equip(1).alpha);
		Assert.Equal(0, Equip(0).alpha);

		// An unlocked pet is bought for coins, then upgraded.
		shop.SendMessage("Set_BuyPet_02");
		Assert.Equal("구매하기", Text("70_main_pet_font"));
		Assert.Equal("5000", Text("70_main_pet_price"));
		Buy(shop, "Set_BuyPet", MESSAGE_PSTATE.PET_BUY_SUCCESS);
		Assert.Equal("1500", Text("70_main_pet_price"));
		Buy(shop, "Set_BuyPet", MESSAGE_PSTATE.PET_UP_SUCCESS);
		Assert.Equal(2, Me1.Pet[2]);
		Assert.Equal(2, Util_Game.Get_PetLevel(2));
		Assert.Equal(0, Me1.Coins);
		Assert.Equal(0, Util_Game.Get_Coin());
		Assert.Equal(2, SaveLoad.instance.Get_Data().selectpet);

		// Picking an owned pet equips it; a pet at the level cap can no longer be upgraded.
		Util_Game.Set_PetLevel(0, BaseGame.pet_maxlevel);
		shop.SendMessage("Set_BuyPet_00");
		Assert.Equal(PET_TYPE.CLOUD, BaseGame.sel_pet);
		Assert.Equal(0, SaveLoad.instance.Get_Data().selectpet);
		Assert.Equal(1, Equip(0).alpha);
		Assert.False(Get<UIButton>("70_main_pet_btn").isEnabled);
		Assert.Equal("0", Text("70_main_pet_price"));
	}

	[Fact]
	public void Job16_buys_coin_and_fist_packs_with_orbs()
	{
		Me1.Orbs = 25;   // 20 for the second coin pack + 5 for the first fist pack
		LoginIdle();
		GameObject top = Find("10_menu_top");

		top.SendMessage("Shop_Coin");
		Assert.True(Shown("24_shop_coin"));
		Buy(Find("24_shop_coin"), "Set_CoinBuy_01", MESSAGE_PSTATE.PAY_BUY_SUCCESS);
		Assert.Equal(3000 + 4800, Me1.Coins);
		Assert.Equal(5, Me1.Orbs);
		Assert.Equal(Me1.Coins, Util_Game.Get_Coin());
		Assert.Equal("7800", Text("01_top_coin_num"));
		Assert.Equal("5", Text("01_top_dragonball_num"));
		Find("24_shop_coin").SendMessage("Hide_Coin");

		top.SendMessage("Shop_Joomuck");
		Assert.True(Shown("23_shop_joomuck"));
		Find("23_shop_joomuck").SendMessage("Set_joomuckBuy_00");
		Assert.Equal(MESSAGE_PSTATE.PAY_BUY_ASK, PopupState());
		Popup("Set_Yes");
		Until(() => PopupState() == MESSAGE_PSTATE.PAY_BUY_SUCCESS);
		Popup("Set_Ok");
		Assert.Equal(MESSAGE_PSTATE.INIT, PopupState());
		Assert.Equal(5 + 5, Me1.Fists);
		Assert.Equal(0, Me1.Orbs);
		Assert.Equal(10, Util_Game.Get_Joomuck());
		Assert.Equal("0", Text("01_top_dragonball_num"));
	}

	[Fact]
	public void Job17_orb_packs_through_google_billing()
	{
		LoginIdle();
		Find("10_menu_top").SendMessage("Shop_DragonBall");
		Assert.True(Shown("22_shop_dragonball"));
		GameObject shop = Find("22_shop_dragonball");
		GameObject pack = shop.GetComponent<menu_dragonball>().obj_item[2];
		Assert.Equal("10,000원", ObjectTools.findChild(pack, "00_shop_dragonball_text").GetComponent<UILabel>().text);
		Assert.Equal("110", ObjectTools.findChild(pack, "02_shop_dragonball_cnt").GetComponent<UILabel>().text);

		// The billing stand-in answers unpaid: the purchase fails, nothing is reported, no orbs.
		shop.SendMessage("Set_DragonballBuy_02");
		Assert.True(Shown("51_menu_loading"));
		Until(() => !Shown("51_menu_loading"));
		Assert.Equal(10, Util_Game.Get_Dragonball());
		Assert.Equal(10, Me1.Orbs);
		Assert.Empty(server.Receipts);

		// Paid: consumed, reported to the server, the orbs added.
		GoogleIAB.SetNextPurchasePaid();
		shop.SendMessage("Set_DragonballBuy_02");
		Until(() => PopupState() == MESSAGE_PSTATE.PAY_BUY_SUCCESS);
		Assert.Single(server.Receipts);
		Assert.Equal(10 + 110, Me1.Orbs);
		Assert.Equal(Me1.Orbs, Util_Game.Get_Dragonball());
		Assert.Equal("120", Text("01_top_dragonball_num"));
		Assert.Empty(SaveLoad.instance.Get_SendFail());
	}
}
