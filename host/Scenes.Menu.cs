// Scene 2, the menus: Ui_Control's panels in its name order, each with its script and references.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds scene 2 while every root is inactive. Each panel's arrays are set by hand and its
	/// remaining public references by Fill, and only then does Show() activate the roots in the
	/// order they were added: UI Root, Ui_Control, Sound_Control, Network_Control and Menu_Control.
	/// </summary>
	public static void Menu()
	{
		GameObject ui = Ui(out UIRoot root, out Camera camera);
		// This holder is made with Prefabs(), not Root(), so Show() never activates it; rows
		// placed under it stay asleep, and only the copies the scripts make run.
		GameObject rows = Prefabs();

		menu_boast boast = Panel<menu_boast>(ui, "09_menu_boast");
		// Unlike the other list rows, these two item_lastrank rows sit under the boast panel
		// itself, so they wake or sleep with that panel.
		boast.m_item_obj = new GameObject[] { Row<item_lastrank>(boast.gameObject, "00_boast_my"), Row<item_lastrank>(boast.gameObject, "01_boast_you") };

		menu_bottom bottom = Panel<menu_bottom>(ui, "11_menu_bottom");
		bottom.btn_back = Many<UISprite>(bottom.gameObject, "btn_back", 3);   // tabs: main, character, pet
		bottom.btn_new = Many<UISprite>(bottom.gameObject, "btn_new", 4);
		bottom.btn_waring = Many<UISprite>(bottom.gameObject, "btn_waring", 3);
		// Fill skips array fields, so the three tab arrays must be set by hand; Fill only adds a
		// child, named after the field, for each still-null GameObject, Transform or concrete
		// Component field.
		Fill(bottom);

		menu_chr chr = Panel<menu_chr>(ui, "14_menu_chr");
		chr.chr_obj = new GameObject[4];   // the characters, the 4th locked
		// Builds chr_obj0 to chr_obj3, each carrying a UIButton, while item_obj and skill_obj
		// below are bare objects made by Objs.
		for (int i = 0; i < 4; i++) chr.chr_obj[i] = Add<UIButton>(chr.gameObject, "chr_obj" + i).gameObject;
		chr.item_obj = Objs(chr.gameObject, "item_obj", 4);
		chr.skill_obj = Objs(chr.gameObject, "skill_obj", 4);
		Fill(chr);
		// What Init_Chracter finds by name (the buy button, the character's info) and each slot's widgets.
		GameObject chrInfo = Obj("00_menu_chr_info", chr.gameObject);
		Labels(chrInfo, "06_chr_info_lv_value", "07_chr_info_hp_value");
		Sprites(chrInfo, "06_chr_info_lv_bg01", "06_chr_info_lv_bg02", "06_chr_info_lv_img", "08_chr_icon_lock");
		Obj("00_menu_chr_back", chr.gameObject);
		Add<UIButton>(chr.gameObject, "70_main_buy_btn");
		Labels(chr.gameObject, "70_main_buy_font");
		Sprites(chr.gameObject, "70_main_buy_item");
		// Every slot gets the same child names, so a lookup by name inside one slot finds that
		// slot's widgets and not a neighbour's.
		foreach (GameObject slot in chr.item_obj)
		{
			Obj("20_main_item_rock", slot);
			Add<UISlider>(slot, "10_main_item_gauge");
			Labels(slot, "10_main_item_lv_value");
			Sprites(slot, "05_main_item_img");
		}
		foreach (GameObject slot in chr.skill_obj)
		{
			Obj("20_main_skill_rock", slot);
			Add<UISlider>(slot, "10_main_skill_gauge");
			Labels(slot, "10_main_skill_lv_value");
		}

		menu_message message = Panel<menu_message>(ui, "16_menu_message");
		message.m_item_obj = Row<item_message>(rows, "message_item");
		Fill(message);

		menu_wmission wmission = Panel<menu_wmission>(ui, "17_menu_wmission");
		// Sized by BaseGame.weekms_count (5), the constant that also sizes BaseGame.weekms_index,
		// so there is one goal object, gameobj0 to gameobj4, for each index.
		wmission.gameobj = Objs(wmission.gameObject, "gameobj", BaseGame.weekms_count);   // the weekly goals
		foreach (GameObject goal in wmission.gameobj)
		{
			Sprites(goal, "01_mission_state_check", "06_mission_btn_disable", "07_mission_item_img");
			Labels(goal, "03_mission_title_text", "04_mission_sub_text", "05_mission_gauge_value", "07_mission_item_value");
			Add<UIButton>(goal, "10_mission_btn_get");
			Add<UISlider>(goal, "05_mission_gauge");
		}

		menu_lastrank lastrank = Panel<menu_lastrank>(ui, "18_menu_ranklast");
		lastrank.m_item_obj = Row<item_lastrank>(rows, "lastrank_item");
		lastrank.m_itemsprite = Many<UISprite>(lastrank.gameObject, "m_itemsprite", 4);
		lastrank.m_itemlabel = Many<UILabel>(lastrank.gameObject, "m_itemlabel", 4);
		Fill(lastrank);

		menu_invate invate = Panel<menu_invate>(ui, "19_menu_invate");
		invate.m_item_obj = Row<item_invate>(rows, "invate_item");
		invate.m_complite_img = Many<UISprite>(invate.gameObject, "m_complite_img", 5);   // one per invite tier (INV.INFO)
		invate.m_gauge_label = Many<UILabel>(invate.gameObject, "m_gauge_label", 5);
		invate.m_item_label = Many<UILabel>(invate.gameObject, "m_item_label", 5);
		Fill(invate);

		menu_attend attend = Panel<menu_attend>(ui, "20_menu_attend");
		attend.gameobj = Objs(attend.gameObject, "gameobj", 7);   // the days of the week
		foreach (GameObject day in attend.gameobj)
		{
			Sprites(day, "01_invate_item_img", "00_invate_item_check");
			Labels(day, "02_invate_item_counttext", "02_invate_item_count", "02_invate_item_value");
		}
		Fill(attend);

		menu_pet pet = Panel<menu_pet>(ui, "21_shop_pet");
		pet.pet_object = Objs(pet.gameObject, "pet_object", 6);
		Fill(pet);
		// What InIt_Pet finds by name (the buy button and its texts) and each pet's widgets.
		Add<UIButton>(pet.gameObject, "70_main_pet_btn");
		Sprites(pet.gameObject, "70_main_pet_item");
		Labels(pet.gameObject, "21_main_pet_sub", "70_main_pet_price", "70_main_pet_font");
		foreach (GameObject p in pet.pet_object)
		{
			Labels(p, "11_main_pet_sub_text", "04_main_pet_lv_value");
			Sprites(p, "04_main_pet_lv_back", "20_main_pet_lock", "10_main_pet_equip1", "10_main_pet_equip2");
			Obj("20_main_pet_lock_chain", p);
		}

		menu_worldmap map = Panel<menu_worldmap>(ui, "30_world_map");
		// Sized by BaseGame.stage_max (40), giving stage_0 to stage_39; each menu_stage is filled
		// on its own, and because stage_info is already set, Fill(map) adds no child for it.
		map.stage_info = new menu_stage[BaseGame.stage_max];
		for (int i = 0; i < map.stage_info.Length; i++)
		{
			menu_stage s = map.stage_info[i] = Add<menu_stage>(map.gameObject, "stage_" + i);
			s.m_stage_star = Many<UISprite>(s.gameObject, "m_stage_star", 3);
			Fill(s);
		}
		Fill(map);

		menu_stageinfo info = Panel<menu_stageinfo>(ui, "34_stage_info");
		info.m_stage_star = Many<UISprite>(info.gameObject, "m_stage_star", 3);
		// Builds m_stage_item0 to m_stage_item6; each gets the same two labels below.
		info.m_stage_item = Objs(info.gameObject, "m_stage_item", 7);   // stage items 510-516
		info.m_item_obj = Row<item_person>(rows, "person_item");
		Fill(info);
		// What Init_StageInfo finds by name: record, star scores, the two missions, the item slots.
		Labels(info.gameObject, "10_stage_info_stage", "10_stage_info_score", "00_stage_star_value", "01_stage_star_value", "02_stage_star_value",
			"02_stage_mission_text", "03_stage_item_value", "12_stage_mission_text", "13_stage_item_value");
		Sprites(info.gameObject, "04_stage_item_img", "14_stage_item_img");
		Obj("50_stage_item_sel", info.gameObject);
		foreach (GameObject slot in info.m_stage_item) Labels(slot, "11_stage_item_count", "11_stage_item_value");

		menu_main main = Panel<menu_main>(ui, "12_menu_main");
		main.m_item_obj = Row<item_rank>(rows, "rank_item");
		Fill(main);

		menu_option option = Panel<menu_option>(ui, "15_menu_option");
		// Unlike the other panels, option is not passed to Fill, so m_check is the only reference
		// set on it here.
		option.m_check = Many<UISprite>(option.gameObject, "m_check", 4);   // on marks by option[] index

		GameObject[] shops = Shops(ui);
		Ui_Control uc = Root("Ui_Control").AddComponent<Ui_Control>();
		// A panel's position in this array is its index: boast 0, top 1, bottom 2, main 3,
		// background 4, chr 5, option 6, message 7, the shops 13 to 15, map 16, popup 19, loading
		// 20 and urlview 21. Inserting an entry shifts the index of every entry after it.
		uc.m_uiObj = new GameObject[]
		{
			boast.gameObject, Top(ui), bottom.gameObject,
			main.gameObject,
			Obj("13_menu_bg", ui),   // no script: moved by name, so it stays active
			chr.gameObject,
			option.gameObject,
			message.gameObject,
			wmission.gameObject, lastrank.gameObject, invate.gameObject, attend.gameObject, pet.gameObject,
			shops[0], shops[1], shops[2],
			map.gameObject, Panel<menu_worldbottom>(ui, "31_world_bottom").gameObject, info.gameObject,
			Popup(ui, false), LoadingPanel(ui, false), UrlView(ui, false)
		};
		// Added after Ui_Control, so Show() wakes these after it, and Menu_Control last of all.
		Sound();
		Network();
		Root("Menu_Control").AddComponent<Menu_Control>();
		Show();
	}

	// "10_menu_top" (scenes 2 and 4), with the two labels Init_Top reads.
	static GameObject Top(GameObject ui)
	{
		menu_top top = Panel<menu_top>(ui, "10_menu_top");
		top.m_Joomuck = Many<UISprite>(top.gameObject, "m_Joomuck", 5);
		Fill(top);
		// Added after Fill, so these children do not come from menu_top's fields; they are only
		// found by name.
		Labels(top.gameObject, "01_top_coin_num", "01_top_dragonball_num");
		return top.gameObject;
	}

	// The orb, fist and coin shops (scenes 2 and 4).
	static GameObject[] Shops(GameObject ui)
	{
		// Builds obj_item0 to obj_item5, each with three labels; the other two shop panels get
		// only their script, with no Fill.
		menu_dragonball orbs = Panel<menu_dragonball>(ui, "22_shop_dragonball");
		orbs.obj_item = Objs(orbs.gameObject, "obj_item", 6);   // orb packs 101-106
		foreach (GameObject o in orbs.obj_item) Labels(o, "00_shop_dragonball_text", "01_shop_dragonball_price", "02_shop_dragonball_cnt");
		// Both scenes place these three, in this order (orbs, fists, coins), next to each other in
		// their m_uiObj.
		return new GameObject[] { orbs.gameObject, Panel<menu_joomuck>(ui, "23_shop_joomuck").gameObject, Panel<menu_coin>(ui, "24_shop_coin").gameObject };
	}
}
