// Scenes 4 (game) and 5 (tutorial): the world both share (camera, hero and pet, board with the
// templates of its pooled objects, background, effects) and the game UI.
using SmoothMoves;
using UnityEngine;

public static partial class Scenes
{
	public static void Game()
	{
		GameObject ui = Ui(out UIRoot root, out Camera camera);
		World(camera, false);
		UiGame_Control uc = Root("UiGame_Control").AddComponent<UiGame_Control>();
		menu_result result = Panel<menu_result>(ui, "03_game_result");
		result.m_star_sprite = Many<UISprite>(result.gameObject, "m_star_sprite", 3);
		result.m_btn_Object = new GameObject[4];   // the result shop's item slots
		result.m_btn_Tranform = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject slot = result.m_btn_Object[i] = Add<UIButton>(result.gameObject, "m_btn_Object" + i).gameObject;
			result.m_btn_Tranform[i] = slot.transform;
			Sprites(slot, "01_item_patton", "01_item_popup", "00_item_img", "02_item_sale_bg");
			Labels(slot, "00_item_text_cnt", "00_item_text_name", "03_text_sales_value");
		}
		Fill(result);
		// What every run's result reads by name: score, stage, missions, rewards and coin totals.
		Labels(result.gameObject, "13_result_text_score", "12_result_text_stage", "32_result_get_game_coin", "31_result_get_game_dragonball",
			"34_result_get_star_coin", "34_result_get_star_dragonball", "35_result_coin_total_value");
		Sprites(result.gameObject, "36_result_mission_mark");
		for (int i = 0; i < 2; i++)
		{
			GameObject mission = Obj("60_mission_" + i, result.gameObject);
			Labels(mission, "00_result_mission_sub1", "00_result_mission_sub2");
			Sprites(mission, "00_result_mission_check", "21_mission_success_frame");
			GameObject item = Obj("61_item_" + i, result.gameObject);
			Labels(item, "00_result_clear_item_cnt");
			Sprites(item, "00_result_clear_item");
		}
		GameObject[] shops = Shops(ui);
		uc.m_uiObj = new GameObject[]
		{
			Fill(Panel<menu_ready>(ui, "00_game_ready")).gameObject,
			GameUi(ui).gameObject,
			Panel<menu_pause>(ui, "01_game_pause").gameObject,
			Fill(Panel<menu_revival>(ui, "02_game_revival")).gameObject,
			result.gameObject,
			Fill(Panel<menu_resultreward>(ui, "04_result_reward")).gameObject,
			Fill(Panel<menu_mission>(ui, "05_game_mission")).gameObject,
			Top(ui), shops[0], shops[1], shops[2],
			Popup(ui, false), LoadingPanel(ui, false)
		};
		Sound();
		Network();
		Root("Game_Mgmt").AddComponent<Game_Mgmt>();
		Root("Game_Control").AddComponent<Game_Control>();
		Show();
	}

	// The tutorial: the same world with a course laid in the scene, the game UI, the teacher's popup
	// and the pointing hand; Tutorial_Control wakes last, since its Awake finds the others.
	public static void Tutorial()
	{
		GameObject ui = Ui(out UIRoot root, out Camera camera);
		World(camera, true);
		GameUi(ui);
		tutorial_popup teacher = Fill(Panel<tutorial_popup>(ui, "50_tutorial_popup", true));
		Add<tutorial_touch>(teacher.gameObject, "00_tutorial_touch");   // OnClick sends Set_NextEvnet
		Add<UISprite>(Obj("00_com_hand", ui), "00_com_hand_sprite");
		Popup(ui, true);
		LoadingPanel(ui, true);
		Course();
		Sound();
		Network();
		Root("Game_Mgmt").AddComponent<Game_Mgmt>();
		Root("Tutorial_Control").AddComponent<Tutorial_Control>();
		Show();
	}

	static void World(Camera guiCamera, bool tutorial)
	{
		GameObject prefabs = Prefabs();
		GameObject cam = Root("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(1.1f, -0.03f, -10f);
		Camera main = cam.AddComponent<Camera>();
		cam.AddComponent<camera_script>();

		// The hero: its own colliders (body, and the magnet, power and break colliders it switches)
		// and the effects that follow it.
		GameObject chr = Obj("Chr", Root("Chr_Control"), new Vector3(0f, -0.1f, 0f));
		chr.tag = "chr";
		chr_script hero = chr.AddComponent<chr_script>();
		hero.hero_animation = chr.AddComponent<BoneAnimation>();
		chr.AddComponent<Renderer>();
		Box(chr, "body", Vector3.zero, new Vector3(0.3f, 0.5f, 0.4f)).tag = "chr";
		hero.magnet_collider = Box(chr, "00_magnet_collider", Vector3.zero, new Vector3(2f, 2f, 1f));
		hero.power_collider = Box(chr, "01_power_collider", new Vector3(0.4f, 0.2f, 0f), new Vector3(0.4f, 0.6f, 0.4f));
		hero.break_collider = Box(chr, "00_break_collider", new Vector3(1.5f, 0.2f, 0f), new Vector3(3f, 0.6f, 0.4f));
		Obj("cloud_line", chr);
		Obj("kwangguan_attack", chr);
		GameObject pet = Root("Pet");
		pet.transform.position = new Vector3(0f, -0.1f, 0f);
		hero.gamepet = pet.AddComponent<game_pet>();
		hero.gamepet.pet_animation = pet.AddComponent<BoneAnimation>();
		pet.AddComponent<Renderer>();
		Obj("pivot", pet);   // the hero rides here during fever

		GameObject fx = Root("GameEffect_Manager");
		effect_font font = fx.AddComponent<effect_font>();
		font.main_camera = main;
		font.gui_camera = guiCamera;
		effect_sprite sprites = fx.AddComponent<effect_sprite>();
		sprites.Effect_Prefabs = Obj("effect", prefabs);
		sprites.Effect_Prefabs.AddComponent<tk2dSpriteAnimator>();
		sprites.Effect_Fixed = Many<tk2dSpriteAnimator>(chr, "fx_fixed", 5);   // [0] hand's partner, then FIXED_EFFEC 1-4
		foreach (tk2dSpriteAnimator a in sprites.Effect_Fixed) a.gameObject.AddComponent<Renderer>();

		Board_Control board = Root("Board_Control").AddComponent<Board_Control>();
		board.create_road = Road(prefabs, "road");
		board.create_deco = Tagged(prefabs, "deco", "deco");
		board.create_deco.AddComponent<game_deco>();
		board.create_deco.AddComponent<tk2dSprite>();
		board.create_item = Item(prefabs);
		board.create_event = Tagged(prefabs, "event", "event");
		board.create_event.AddComponent<game_event>();
		board.create_event.AddComponent<BoxCollider>().isTrigger = true;
		board.create_wall = new GameObject[] { Wall(prefabs, "wall") };
		board.create_trap = new GameObject[] { Trap(prefabs) };
		board.create_cannon = new GameObject[] { Cannon(prefabs) };
		if (!tutorial) board.MapLoad_Collier = Root("MapLoad_Collier").AddComponent<game_mapload_collier>();

		// Pooled objects are parked under these, by tag, out of the hero's way.
		Garbage_Control garbage = Root("Garbage_Control").AddComponent<Garbage_Control>();
		garbage.transform.position = new Vector3(0f, 100f, 0f);
		string[] tags = Util_Map.Get_ObjectArrayTag();
		garbage.root_obj = new GameObject[tags.Length];
		for (int i = 0; i < tags.Length; i++) garbage.root_obj[i] = Obj(tags[i] + "_pool", garbage.gameObject);

		Bg_Control bg = Root("Bg_Control").AddComponent<Bg_Control>();
		bg.m_layer_sprite = Many<tk2dSprite>(bg.gameObject, "m_layer_sprite", 12);   // 4 wave rows of 3
		Fill(bg);

		LuckBag_Control bags = Root("LuckBag_Control").AddComponent<LuckBag_Control>();
		bags.m_luckbag_list = new game_luckbag[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject b = Obj("luckbag" + i, bags.gameObject);
			bags.m_luckbag_list[i] = b.AddComponent<game_luckbag>();
			bags.m_luckbag_list[i].animSprite = b.AddComponent<tk2dSpriteAnimator>();
			b.AddComponent<Renderer>();
			b.AddComponent<BoxCollider>().isTrigger = true;
		}

		// The cannon bomb's target and the fall that ends a run.
		Box(Root("Bomb_Collier"), null, Vector3.zero, new Vector3(0.5f, 2f, 1f)).transform.position = new Vector3(2f, 0f, 0f);
		Box(Root("GameEnd_Collier"), null, Vector3.zero, new Vector3(40f, 0.5f, 20f)).transform.position = new Vector3(0f, -1.5f, 0f);
	}

	// The game UI panel with the gauges, labels and buttons the hero, effects and missions read.
	static game_ui GameUi(GameObject ui)
	{
		game_ui g = Panel<game_ui>(ui, "00_game_ui_panel", true);
		GameObject p = g.gameObject;
		g.m_gameitem = Many<UISprite>(p, "m_gameitem", 7);   // stage items 510-516
		g.m_gameskill = Many<UIButton>(p, "m_gameskill", 4);
		GameObject hero = roots.Find(r => r.name == "Chr_Control").transform.Find("Chr").gameObject;
		for (int i = 0; i < 4; i++)
		{
			Add<UISlider>(g.m_gameskill[i].gameObject, "gauge");
			// A skill button's tap calls the hero's skill of its slot.
			UIButtonMessage message = g.m_gameskill[i].gameObject.AddComponent<UIButtonMessage>();
			message.target = hero;
			message.functionName = "Action_Skill_" + (i + 1);
		}
		g.m_game_star = Many<UISprite>(p, "m_game_star", 3);
		Fill(g);
		foreach (string n in new[] { "01_hp_gauge", "02_jump_gauge", "03_fever_gauge" }) Add<UISlider>(p, n);
		Labels(p, "04_score_label", "00_font_score", "01_font_score", "02_font_score", "03_font_score", "04_font_score");
		Sprites(p, "game_gauge_main_fx1", "game_gauge_main_fx2", "game_gauge_main_fx3", "10_font_text", "20_speed_text");
		Labels(p, "03_mission_text_title", "04_mission_text_sub", "13_mission_text_title", "14_mission_text_sub");
		Sprites(p, "05_mission_mark", "15_mission_mark");
		game_combo combo = Add<game_combo>(p, "100_combo_gauge");
		combo.m_combo_gauge = combo.gameObject.AddComponent<UISlider>();
		combo.m_combo_Label = Add<UILabel>(combo.gameObject, "00_combo_count");
		Add<game_touch>(p, "201_jump_btn").m_isleft = true;
		Add<game_touch>(p, "200_punch_btn");
		GameObject warp = Obj("05_warp_gauge", p);
		warp.AddComponent<UISlider>();
		warp.AddComponent<skill_warp>();
		return g;
	}

	// ---- the board's objects ----

	static GameObject Tagged(GameObject parent, string name, string tag)
	{
		GameObject go = Obj(name, parent);
		go.tag = tag;
		return go;
	}

	public static BoxCollider Box(GameObject parent, string name, Vector3 center, Vector3 size)
	{
		BoxCollider box = name == null ? parent.AddComponent<BoxCollider>() : Add<BoxCollider>(parent, name);
		box.center = center;
		box.size = size;
		box.isTrigger = true;
		return box;
	}

	// A road piece: the hero stands on its box (Road_Layer), 3 wide and 0.2 high, so pieces 2 apart
	// and chunks 2.45 apart join up.
	public static GameObject Road(GameObject parent, string name)
	{
		GameObject go = Tagged(parent, name, "road");
		go.layer = LayerMask.NameToLayer("Road_Layer");
		go.AddComponent<game_road>();
		go.AddComponent<tk2dSprite>();
		Box(go, null, Vector3.zero, new Vector3(3f, 0.2f, 1f)).isTrigger = false;
		return go;
	}

	static GameObject Item(GameObject parent)
	{
		GameObject go = Tagged(parent, "item", "item");
		go.AddComponent<game_item>().sprite = Add<tk2dSprite>(go, "sprite");
		Box(go, null, Vector3.zero, new Vector3(0.2f, 0.2f, 1f));
		return go;
	}

	// A wall: its own trigger box, and three pieces (sprite, body, box) that fly apart when it
	// breaks; the pieces' names end in their slot number, as game_wall reads them.
	public static GameObject Wall(GameObject parent, string name)
	{
		GameObject go = Tagged(parent, name, "wall");
		game_wall wall = go.AddComponent<game_wall>();
		Box(go, null, Vector3.zero, new Vector3(0.4f, 1f, 1f));
		wall.sub_transform = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject piece = Obj("wall_" + (i + 1), go, new Vector3(0f, 0.3f * i, 0f));
			piece.AddComponent<tk2dSprite>();
			piece.AddComponent<Rigidbody>();
			piece.AddComponent<BoxCollider>();
			wall.sub_transform[i] = piece.transform;
		}
		return go;
	}

	// A ball trap: pedal, ball trap and broken ball animations, with the bones their triggers name.
	static GameObject Trap(GameObject parent)
	{
		GameObject go = Tagged(parent, "trap", "trap");
		game_trap trap = go.AddComponent<game_trap>();
		trap.tap_ani = Many<BoneAnimation>(go, "tap_ani", 3);
		foreach (BoneAnimation a in trap.tap_ani) a.gameObject.AddComponent<Renderer>();
		Box(trap.tap_ani[0].gameObject, "trigger_ledge_01", Vector3.zero, new Vector3(0.3f, 0.1f, 1f));
		Box(trap.tap_ani[1].gameObject, "ball", Vector3.zero, new Vector3(0.3f, 0.3f, 1f)).tag = "ball";
		return go;
	}

	// A cannon: the npc and the barrel animations, with the bones their triggers name, and the
	// bomb it fires.
	static GameObject Cannon(GameObject parent)
	{
		GameObject go = Tagged(parent, "cannon", "cannon");
		game_cannon cannon = go.AddComponent<game_cannon>();
		cannon.cannon_ani = new BoneAnimation[] { Add<BoneAnimation>(go, "npc"), Add<BoneAnimation>(go, "cannon") };
		Box(cannon.cannon_ani[0].gameObject, "npc_body", Vector3.zero, new Vector3(0.3f, 0.5f, 1f));
		Box(cannon.cannon_ani[1].gameObject, "holl", Vector3.zero, new Vector3(0.2f, 0.2f, 1f));
		GameObject bomb = Tagged(parent, "bomb", "canon_bomb");
		bomb.AddComponent<game_cannonbomb>().animSprite = bomb.AddComponent<BoneAnimation>();
		bomb.AddComponent<Renderer>();
		bomb.AddComponent<SphereCollider>();
		bomb.AddComponent<Rigidbody>();
		cannon.cannon_boom = bomb;
		return go;
	}

	// The tutorial's course, laid in the scene (the tutorial loads no map chunks): front and back
	// roads, the walls of the punch lesson, and the zones named as Tutorial_Control.Set_ChaneEvnet
	// takes them, spaced for a run of about 0.25 per step. The last two lie on the back road, where
	// the warp lesson leads; missing the warp meets the warp lesson's zone again.
	static void Course()
	{
		GameObject course = Root("Tutorial_Map");
		for (int x = -2; x <= 150; x += 2) Road(course, "road").transform.localPosition = new Vector3(x, -0.3f, 0f);
		for (int x = -2; x <= 70; x += 2) Road(course, "road").transform.localPosition = new Vector3(x, 0.2f, 5f);
		Wall(course, "wall").transform.localPosition = new Vector3(40f, 0f, 0f);
		Wall(course, "wall").transform.localPosition = new Vector3(43f, 0f, 0f);
		string[] zones = { "TUTORIAL_2_0", "TUTORIAL_5", "TUTORIAL_6", "TUTORIAL_8", "TUTORIAL_9", "TUTORIAL_14", "TUTORIAL_17", "TUTORIAL_18" };
		float[] at = { 36f, 47f, 54f, 62f, 72f, 92f, 42f, 46f };
		for (int i = 0; i < zones.Length; i++)
		{
			GameObject zone = Tagged(course, zones[i], "event");
			zone.transform.localPosition = new Vector3(at[i], 0f, i < 6 ? 0f : 5f);
			zone.AddComponent<game_event>();
			Box(zone, null, Vector3.zero, new Vector3(0.5f, 2f, 12f));   // deep enough for both layers
		}
	}
}
