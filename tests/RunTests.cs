using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 29-42: scene 4, a run from its start to the hero's death.</summary>
public class RunTests : GameTest
{
	// The state the menu leaves for a run: the save (stage missions as the login stored them), the
	// stage and the hero; then the game scene.
	static void LoadRun(MISSION_TYPE first = MISSION_TYPE.S_WALL, int goal = 10)
	{
		BaseGame.Init();
		BaseGame.game_stage = 0;
		SaveLoad.instance.Get_Stage()[0].data = new[] { (int)first, goal, 200, 100, (int)MISSION_TYPE.S_DISTANCE, 400, 200, 100 };
		Load(4);
		Until(() => BaseGame.game_state == GAME_STATE.GAME_MISSION);
	}

	// Closes the mission popup as its button does, and ends the ready countdown as its clip does.
	static void StartRun(MISSION_TYPE first = MISSION_TYPE.S_WALL, int goal = 10)
	{
		LoadRun(first, goal);
		Find("05_game_mission").SendMessage("Hide_MissionPopup");
		Run(2);
		Get<menu_ready>("00_game_ready")._animation.FireUserTrigger("fx", "ready_end");
		Until(() => Hero.Chr_State == CHR_STATE.RUN);
	}

	static chr_script Hero => BaseGame.chrscript;


	[Fact]
	public void Job29_run_start_loads_the_map_shows_the_missions_counts_down_and_plays()
	{
		// From the menu: the stage's info panel and its start button (the server takes a fist).
		LoginToMenu();
		SaveLoad.instance.Get_Data().save[1] = 1;   // the tutorial was played
		Find("11_menu_bottom").SendMessage("Set_Start");
		Find("stage_0").SendMessage("Select_StageRank");
		Find("34_stage_info").SendMessage("Set_GameStart");
		Until(() => BaseGame.game_state == GAME_STATE.GAME_MISSION, 300);
		Assert.Equal(4, Application.loadedLevel);
		LoadInfo[] chunks = (LoadInfo[])typeof(Board_Control).GetField("m_loadinfo", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(BaseGame.boardcontrol);
		Assert.Equal(75, chunks.Count(c => c.isload));
		Assert.True(Find("Map_0/road_0").transform.childCount > 0);
		menu_mission popup = Get<menu_mission>("05_game_mission");
		Mission[] m = BaseGame.mission;
		Assert.Equal((int)m[0].type, SaveLoad.instance.Get_Stage()[0].data[0]);
		Assert.Equal(Text_Game.Get_MissionTitle(m[0].type), popup.m_title_0.text);
		Assert.Equal(Text("04_mission_text_sub"), popup.m_sub_0.text);   // as the HUD shows it at the start
		Assert.Equal(m[1].type != MISSION_TYPE.S_NULL, popup.m_title_1.gameObject.activeSelf);
		Assert.Equal(0f, BaseGame.gamespeed);

		popup.SendMessage("Hide_MissionPopup");
		Run(2);
		Assert.Equal(GAME_STATE.GAME_READY, BaseGame.game_state);
		Assert.Null(Find("05_game_mission"));
		menu_ready ready = Get<menu_ready>("00_game_ready");
		Assert.Equal("fx_rd_new", ready._animation.clip);
		Assert.Equal(CHR_STATE.READY, Hero.Chr_State);

		ready._animation.FireUserTrigger("fx", "ready_end");
		Run(2);
		Assert.Equal(GAME_STATE.GAME, BaseGame.game_state);
		Assert.Equal(CHR_STATE.RUN, Hero.Chr_State);
		Assert.True(BaseGame.gamespeed > 0f);
	}

	[Fact]
	public void Job30_auto_run_speeds_up_counts_distance_streams_chunks_and_moves_the_background()
	{
		StartRun();
		float speed = BaseGame.gamespeed;
		Transform wave = Get<Bg_Control>("Bg_Control").m_layer_sprite[2].transform;
		float waveX = wave.position.x;
		Transform roads = Find("Map_0/road_0").transform;
		Transform first = roads.GetComponentsInChildren<game_road>().OrderBy(r => r.transform.position.x).First().transform;
		// The first road leaves the screen and goes back to the pool; chunks keep coming ahead.
		Until(() => first.parent.name == "road_pool", 400);
		Assert.NotEqual(waveX, wave.position.x);
		// Past 50 of distance the next return to running raises the speed level.
		Until(() => BaseGame.game_count[(int)MCOUNT_TYPE.DISTANCE] >= 50f, 400);
		Assert.Equal(0, BaseGame.gamespeed_level);
		// The course has moved some 60 units; the chunks loaded ahead still lie in front.
		Assert.True(roads.GetComponentsInChildren<game_road>().Max(r => r.transform.position.x) > 4f);
		Find("200_punch_btn").SendMessage("OnPress", true);
		Until(() => Hero.Chr_State == CHR_STATE.RUN, 10);
		Assert.Equal(1, BaseGame.gamespeed_level);
		Assert.True(BaseGame.gamespeed > speed);
	}

	[Fact]
	public void Job31_jump_glide_and_warp()
	{
		StartRun();
		float ground = Hero.transform.position.y;
		GameObject jump = Find("201_jump_btn");
		jump.SendMessage("OnPress", true);
		Until(() => Hero.Chr_State == CHR_STATE.JUMP_UP, 5);
		Until(() => Hero.Chr_State == CHR_STATE.JUMP_LAND, 60);
		Assert.True(Hero.transform.position.y > ground + 0.3f);
		Assert.Equal(1f, BaseGame.game_count[(int)MCOUNT_TYPE.JUMP]);
		// Held past the top of the jump, the hero glides on the glide gauge.
		float glide = Hero.Get_JumpStay();
		Run(20);
		Assert.True(Hero.Get_JumpStay() < glide - 15f);
		Assert.True(Get<UISlider>("02_jump_gauge").sliderValue < 1f);
		Assert.True(BaseGame.game_count[(int)MCOUNT_TYPE.JUMPSTAY] > 0.3f);
		jump.SendMessage("OnPress", false);
		Until(() => Hero.Chr_State == CHR_STATE.RUN, 200);
		Assert.Equal(ground, Hero.transform.position.y, 2);

		// Once its gauge has filled, the warp button moves the hero to the back layer.
		Until(() => Get<UISlider>("05_warp_gauge").sliderValue >= 1f, 150);
		Find("05_warp_gauge").SendMessage("OnPress");
		Until(() => Hero.Chr_State == CHR_STATE.JUMP_WARP2, 5);
		Assert.False(Hero.Chr_ForWordLayer);
		Assert.Equal(4.98f, Hero.transform.position.z, 3);
		Assert.Equal(1f, BaseGame.game_count[(int)MCOUNT_TYPE.WARP]);
		Until(() => Hero.Chr_State == CHR_STATE.RUN, 50);
	}

	// The bone collider the art gives the hero's hand, which breaks walls while punching.
	static Collider Hand()
	{
		GameObject hand = Hero.hero_animation.GetBoneTransform("c_hand_R").gameObject;
		return hand.GetComponent<Collider>() != null ? hand.GetComponent<Collider>() : hand.AddComponent<BoxCollider>();
	}

	// A wall ahead, placed as a chunk record places one.
	static game_wall Wall()
	{
		BaseGame.boardcontrol.Create_GameObject(OBJ_KIND.WALL, 0, new Vector3(2f, 0f, 0f), Vector3.one, null, null);
		return Find("Map_0/wall_0").GetComponentsInChildren<game_wall>().Last(w => w.State == WALL_STATE.ACTIVE && w.transform.position.x == 2f);
	}

	[Fact]
	public void Job32_punches_break_walls_and_score_a_combo()
	{
		StartRun();
		Collider hand = Hand();
		game_wall wall = Wall();
		Find("200_punch_btn").SendMessage("OnPress", true);
		Assert.True(Hero.Chr_Power);
		// The punch reaches the wall: its trigger and the hero's bone trigger fire.
		wall.SendMessage("OnTriggerEnter", hand);
		Hero.hero_animation.FireColliderTrigger("c_hand_R", wall.collider);
		Assert.Equal(WALL_STATE.BREAK, wall.State);
		Assert.Equal(1f, BaseGame.game_count[(int)MCOUNT_TYPE.WALL]);
		Assert.Equal(1, BaseGame.combo_cnt);
		Assert.Equal("1", Text("00_combo_count"));
		Assert.Equal(20, BaseGame.score_combo);
		Assert.True(BaseGame.fever_cnt > 0f);
		Assert.Equal(Hero.Get_EnergeMax() - 1, Get<UISlider>("01_hp_gauge").sliderValue * Hero.Get_EnergeMax(), 3);

		// A second wall within the combo time adds to the combo, and the combo raises its score.
		Until(() => Hero.Chr_State == CHR_STATE.RUN, 10);
		Find("200_punch_btn").SendMessage("OnPress", true);
		Wall().SendMessage("OnTriggerEnter", hand);
		Assert.Equal(2, BaseGame.combo_cnt);
		Assert.Equal(45, BaseGame.score_combo);
		Assert.Equal(2f, BaseGame.game_count[(int)MCOUNT_TYPE.COMBO]);
		Run(6);
		Assert.Equal(string.Format("{0:###,###,###}", BaseGame.score), Text("04_score_label"));
		Assert.True(BaseGame.score >= 45);
	}

	[Fact]
	public void Job33_hits_drain_energy_and_the_fall_kills()
	{
		StartRun();
		float max = Hero.Get_EnergeMax();
		// Running into a wall without punching: 30 energy, a stagger, the combo lost.
		BaseGame.combo_cnt = 3;
		Hero.hero_animation.FireColliderTrigger("body", Wall().collider);
		Assert.Equal(CHR_STATE.CRASH, Hero.Chr_State);
		Assert.Equal((max - 30) / max, Get<UISlider>("01_hp_gauge").sliderValue, 4);
		Assert.Equal(0, BaseGame.combo_cnt);
		Until(() => Hero.Chr_State == CHR_STATE.RUN, 10);

		// Falling off the course takes all the energy: the hero dies and, with no coins for a
		// revival, the run ends in the result.
		Hero.hero_animation.FireColliderTrigger("body", Find("GameEnd_Collier").GetComponent<Collider>());
		Assert.Equal(CHR_STATE.DIE, Hero.Chr_State);
		Assert.Equal(0f, Get<UISlider>("01_hp_gauge").sliderValue);
		Assert.Equal(0f, BaseGame.gamespeed);
		Until(() => BaseGame.game_state == GAME_STATE.GAME_RESULT, 10);
		Assert.Equal(CHR_STATE.DIE_IDLE, Hero.Chr_State);
	}

	static Collider Body() => Find("Chr/body").GetComponent<Collider>();

	static float Energy() => Get<UISlider>("01_hp_gauge").sliderValue * Hero.Get_EnergeMax();

	// The last wall of a full fever gauge: the punch fills it.
	static void PunchIntoFever()
	{
		BaseGame.fever_cnt = BaseGame.fever_cntMax - 0.01f;
		Find("200_punch_btn").SendMessage("OnPress", true);
		Wall().SendMessage("OnTriggerEnter", Hand());
	}

	[Fact]
	public void Job34_fever_rides_the_pet_for_the_cloud_pets_time()
	{
		Data_NetWork.Instance.pet_level[0] = 5;   // the cloud pet at level 5: 5 + 4 x 0.5 s
		StartRun();
		Assert.Equal(7f, BaseGame.fever_cntMax);
		PunchIntoFever();
		Assert.True(BaseGame.isfever);
		Assert.Equal(1f, BaseGame.game_count[(int)MCOUNT_TYPE.FEVER]);
		Assert.Equal("fx_fever", Get<menu_ready>("00_game_ready")._animation.clip);
		game_pet pet = Hero.gamepet;
		Assert.True(pet.renderer.enabled);
		Assert.Equal("cloud_start", pet.pet_animation.clip);
		Until(() => Hero.Chr_State == CHR_STATE.FEVER_MOVE, 5);
		Assert.Same(Find("Pet/pivot").transform, Hero.transform.parent);
		Assert.Equal(Hero.Chr_Speed * 2f, BaseGame.gamespeed);
		Run(5);
		Assert.Equal("cloud_idle", pet.pet_animation.clip);
		// Invincible on the ride: walls do no harm.
		float energy = Energy();
		Hero.hero_animation.FireColliderTrigger("body", Wall().collider);
		Assert.Equal(energy, Energy());

		// The fever lasts its time (here on a fast clock), then the hero jumps off and the pet leaves.
		Time.timeScale = 5f;
		Until(() => !BaseGame.isfever, 100);
		Assert.True(Time.time > 6.9f);
		Assert.Same(Find("Chr_Control").transform, Hero.transform.parent);
		Assert.Equal(CHR_STATE.JUMP_UP, Hero.Chr_State);
		Assert.Equal("cloud_end", pet.pet_animation.clip);
		Assert.Equal(1, BaseGame.fever_active_cnt);
		Assert.Equal(0f, Get<UISlider>("03_fever_gauge").sliderValue);
	}

	[Fact]
	public void Job34_the_tiger_pet_heals_a_share_of_energy_each_second_of_fever()
	{
		BaseGame.Init();
		SaveLoad.instance.Get_Data().selectpet = (int)PET_TYPE.TIGER;
		Data_NetWork.Instance.pet_level[(int)PET_TYPE.TIGER] = 1;   // 2 % a second
		StartRun();
		Hero.hero_animation.FireColliderTrigger("body", Wall().collider);
		Until(() => Hero.Chr_State == CHR_STATE.RUN, 10);
		PunchIntoFever();
		float energy = Energy(), glide = Hero.Get_JumpStay();
		Run(50);
		Assert.Equal(energy + Hero.Get_EnergeMax() * 0.02f, Energy(), 3);
		Assert.Equal(glide, Hero.Get_JumpStay());
	}

	[Fact]
	public void Job35_ball_traps_cannons_and_bombs()
	{
		StartRun();
		float max = Hero.Get_EnergeMax();
		// A ball trap, placed as a chunk record places it. Stepping on its pedal drops the ball,
		// which hits the running hero.
		BaseGame.boardcontrol.Create_GameObject(OBJ_KIND.TRAP, 0, new Vector3(3f, 0f, 0f), Vector3.one, null, null);
		game_trap trap = Find("Map_0/trap_0").GetComponentsInChildren<game_trap>().Last();
		trap.tap_ani[0].FireColliderTrigger("trigger_ledge_01", Body());
		Assert.Equal(TRAP_STATE.DROP, trap.State);
		Assert.Equal("balltrap_drop", trap.tap_ani[1].clip);
		Collider ball = trap.tap_ani[1].transform.Find("ball").GetComponent<Collider>();
		trap.tap_ani[1].FireColliderTrigger("ball", Body());
		Hero.hero_animation.FireColliderTrigger("body", ball);
		Assert.Equal(TRAP_STATE.DROP_CRASH, trap.State);
		Assert.Equal(max - 50, Energy(), 3);
		Until(() => Hero.Chr_State == CHR_STATE.RUN, 10);

		// A ball still hanging breaks on a punch and scores.
		BaseGame.boardcontrol.Create_GameObject(OBJ_KIND.TRAP, 0, new Vector3(3f, 0f, 0f), Vector3.one, null, null);
		trap = Find("Map_0/trap_0").GetComponentsInChildren<game_trap>().Last(t => t.State == TRAP_STATE.INIT);
		Find("200_punch_btn").SendMessage("OnPress", true);
		trap.tap_ani[1].FireColliderTrigger("ball", Hand());
		Assert.Equal(TRAP_STATE.BREAK, trap.State);
		Assert.Equal("ball_end", trap.tap_ani[2].clip);
		Assert.Equal(1f, BaseGame.game_count[(int)MCOUNT_TYPE.TRAP]);
		Until(() => Hero.Chr_State == CHR_STATE.RUN, 10);

		// A cannon, placed, passed (back to the pool) and placed again as the course does, opens when
		// the bomb marker reaches its mouth, fires, and its clip's trigger drops one bomb that bursts
		// on the road and hurts the hero.
		BaseGame.boardcontrol.Create_GameObject(OBJ_KIND.CANNON, 0, new Vector3(3f, -0.2f, 0f), Vector3.one, null, null);
		game_cannon cannon = Find("Map_0/cannon_0").GetComponentsInChildren<game_cannon>().Last(c => c.State == CANNON_STATE.ACTIVE);
		BaseGame.boardcontrol.Clear_GameObject(cannon.gameObject);
		BaseGame.boardcontrol.Create_GameObject(OBJ_KIND.CANNON, 0, new Vector3(3f, -0.2f, 0f), Vector3.one, null, null);
		Assert.Equal(CANNON_STATE.ACTIVE, cannon.State);
		cannon.cannon_ani[1].FireColliderTrigger("holl", Find("Bomb_Collier").GetComponent<Collider>());
		Assert.Equal(CANNON_STATE.OPEN, cannon.State);
		Until(() => cannon.State == CANNON_STATE.FIRE, 5);
		Assert.Equal("cannon_fire", cannon.cannon_ani[1].clip);
		cannon.cannon_ani[1].FireUserTrigger("holl", "cannon_fire");
		Run(1);
		game_cannonbomb bomb = Object.FindObjectsOfType(typeof(game_cannonbomb)).Cast<game_cannonbomb>().Single(b => b.gameObject.activeInHierarchy);
		Assert.Equal("bomb_drop", bomb.animSprite.clip);
		float energy = Energy();
		bomb.SendMessage("OnCollisionEnter", new Collision { collider = Find("Map_0/road_0").GetComponentInChildren<Collider>() });
		Assert.Equal("bomb_burst", bomb.animSprite.clip);
		Hero.hero_animation.FireColliderTrigger("body", bomb.collider);
		Assert.Equal(energy - 40, Energy(), 3);
		Until(() => Hero.Chr_State == CHR_STATE.RUN, 10);

		// Its gunner, punched, is knocked out for the npc score.
		Find("200_punch_btn").SendMessage("OnPress", true);
		cannon.cannon_ani[0].FireColliderTrigger("npc_body", Hand());
		Assert.Equal(CANNON_STATE.REMOVE, cannon.State);
		Assert.Equal("npc_hit", cannon.cannon_ani[0].clip);
		Assert.Equal(1f, BaseGame.game_count[(int)MCOUNT_TYPE.NPC]);
		Assert.Equal(80, BaseGame.score_npc);
	}

	[Fact]
	public void Job42_back_key_pauses_resume_counts_down_exit_leaves()
	{
		StartRun();
		EngineHost.PressKey(KeyCode.Escape);
		Run(1);
		Assert.True(BaseGame.isPause);
		Assert.NotNull(Find("01_game_pause"));
		float distance = BaseGame.game_count[(int)MCOUNT_TYPE.DISTANCE], x = Hero.transform.position.x;
		Transform road = Find("Map_0/road_0").transform.GetChild(0);
		float roadX = road.position.x;
		Run(20);
		Assert.Equal(distance, BaseGame.game_count[(int)MCOUNT_TYPE.DISTANCE]);
		Assert.Equal(roadX, road.position.x);

		// Resume: the panel goes and the ready panel counts down; its clip's end lets the run go on.
		Find("01_game_pause").SendMessage("Set_Resume");
		Run(1);
		Assert.Null(Find("01_game_pause"));
		menu_ready ready = Get<menu_ready>("00_game_ready");
		Assert.Equal("pause_count", ready._animation.clip);
		Assert.True(BaseGame.isPause);
		ready._animation.FireUserTrigger("fx", "ready_end");
		Assert.False(BaseGame.isPause);
		Run(10);
		Assert.True(BaseGame.game_count[(int)MCOUNT_TYPE.DISTANCE] > distance);

		// Exit: back to the menu scene through the loading scene.
		EngineHost.PressKey(KeyCode.Escape);
		Run(1);
		Find("01_game_pause").SendMessage("Set_Exit");
		Assert.False(BaseGame.isPause);
		Assert.Equal(GAME_STATE.MENU_MAIN, BaseGame.next_state);
		Until(() => Application.loadedLevel == 2, 100);
	}

	[Fact]
	public void Job40_a_mission_succeeds_when_reached_and_the_other_fails_at_the_end()
	{
		StartRun(MISSION_TYPE.S_WALL, 1);
		Find("200_punch_btn").SendMessage("OnPress", true);
		Wall().SendMessage("OnTriggerEnter", Hand());
		Assert.Equal(MISSION_STATE.SUCCESS, BaseGame.mission[0].state);
		Assert.Equal("[ff0000]1[-]/1", Text("04_mission_text_sub"));
		Assert.Equal("com_icon_check", Get<UISprite>("05_mission_mark").spriteName);
		Assert.Equal(MISSION_STATE.PLAY, BaseGame.mission[1].state);

		Hero.hero_animation.FireColliderTrigger("body", Find("GameEnd_Collier").GetComponent<Collider>());
		Until(() => BaseGame.game_state == GAME_STATE.GAME_RESULT, 10);
		Run(2);
		Assert.Equal(MISSION_STATE.FAIL, BaseGame.mission[1].state);
		Assert.Equal("com_icon_cross", BaseGame.mission[1].mark.spriteName);
		Assert.False(Game_Mgmt.instance.Check_MissionResult());
	}

	[Fact]
	public void Job40_the_time_limit_runs_on_real_time_and_settles_both_missions()
	{
		LoadRun(MISSION_TYPE.S_TIME_LIMITE, 2);
		Assert.Equal("0:02.00", Get<menu_mission>("05_game_mission").m_sub_0.text);
		Find("05_game_mission").SendMessage("Hide_MissionPopup");
		Run(2);
		Get<menu_ready>("00_game_ready")._animation.FireUserTrigger("fx", "ready_end");
		Run(50);
		Assert.Equal(1f, BaseGame.game_count[(int)MCOUNT_TYPE.TIME], 1);
		Assert.Equal("0:01.0", Text("04_mission_text_sub").Substring(0, 6));
		Until(() => BaseGame.mission[0].state != MISSION_STATE.PLAY, 60);
		Assert.Equal(MISSION_STATE.FAIL, BaseGame.mission[0].state);
		Assert.Equal(MISSION_STATE.FAIL, BaseGame.mission[1].state);
		Assert.Equal("0:00.00", Text("04_mission_text_sub"));
	}

	// A long run: the course climbs a level after the stage's count of chunks, and after the last
	// level (4) cycles through levels 2-4; there is no chunk file past level 4.
	[Fact]
	public void Rules_the_course_climbs_its_levels_then_cycles_the_upper_ones()
	{
		StartRun();
		var levels = new System.Collections.Generic.List<int> { BaseGame.load_map_level };
		for (int i = 0; i < 20; i++)
		{
			BaseGame.boardcontrol.Add_MapData();
			levels.Add(BaseGame.load_map_level);
		}
		Assert.All(levels.Zip(levels.Skip(1)), p => Assert.Contains(p.Second - p.First, p.First == 4 ? new[] { 0, -2 } : new[] { 0, 1 }));
		Assert.Contains((4, 2), levels.Zip(levels.Skip(1)));
	}

	// The other side of a limit: the other mission reached within the time settles both as passed.
	[Fact]
	public void Rules_a_time_limit_passes_when_the_other_mission_is_reached_in_time()
	{
		StartRun(MISSION_TYPE.S_TIME_LIMITE, 10);
		Game_Mgmt.instance.Plus_Count(MCOUNT_TYPE.DISTANCE, 400f);   // the second mission's distance
		Run(7);
		Assert.Equal(MISSION_STATE.SUCCESS, BaseGame.mission[0].state);
		Assert.Equal(MISSION_STATE.SUCCESS, BaseGame.mission[1].state);
		Assert.True(Game_Mgmt.instance.Check_MissionResult());
	}

	// An item ahead, placed as a chunk record places one.
	static game_item Item(MAPITEM_TYPE type, float x = 2f, float y = 0.1f)
	{
		BaseGame.boardcontrol.Create_GameObject(OBJ_KIND.ITEM, (int)type, new Vector3(x, y, 0f), Vector3.one, null, null);
		return Find("Map_0/item_0").GetComponentsInChildren<game_item>().Last(i => i.State == ITEM_STATE.ACTIVE && i.Type == type && i.transform.position.x == x);
	}

	// The hero touches the item: its trigger and the hero's bone trigger fire.
	static void Pick(game_item item)
	{
		item.SendMessage("OnTriggerEnter", Body());
		Hero.hero_animation.FireColliderTrigger("body", item.collider);
	}

	[Fact]
	public void Job36_coins_and_items_are_picked_up_and_the_magnet_pulls_them_in()
	{
		StartRun();
		game_item silver = Item(MAPITEM_TYPE.GAME_ITEM_SLIVER);
		Pick(silver);
		Pick(Item(MAPITEM_TYPE.GAME_ITEM_GOLD));
		Pick(Item(MAPITEM_TYPE.GAME_ITEM_JEWEL));
		Pick(Item(MAPITEM_TYPE.GAME_ITEM_ORB));
		Assert.Equal(31f, BaseGame.game_count[(int)MCOUNT_TYPE.COIN]);
		Assert.Equal(31f, Game_Mgmt.instance.Get_SCount(SGAME_DATA.COIN));
		Assert.Equal(1f, BaseGame.game_count[(int)MCOUNT_TYPE.ORB]);
		Assert.Equal(ITEM_STATE.GET, silver.State);
		Until(() => silver.transform.parent.name == "item_pool", 40);

		// Food heals 40; the protective charm is a shield that takes the next hit.
		float max = Hero.Get_EnergeMax();
		Hero.hero_animation.FireColliderTrigger("body", Wall().collider);
		Until(() => Hero.Chr_State == CHR_STATE.RUN, 10);
		Pick(Item(MAPITEM_TYPE.GAME_ITEM_FOOD));
		Assert.Equal(max, Energy(), 3);
		Pick(Item(MAPITEM_TYPE.GAME_ITEM_PROTECTIVE));
		Assert.True(Util_Game.Check_SelItem(5));
		Hero.hero_animation.FireColliderTrigger("body", Wall().collider);
		Assert.Equal(max, Energy(), 3);
		Assert.False(Util_Game.Check_SelItem(5));

		// The magnet: a coin high overhead that reaches its collider flies down to the hero; it
		// works for 10 seconds.
		Pick(Item(MAPITEM_TYPE.GAME_ITEM_MAGNET));
		Assert.True(Hero.magnet_collider.enabled);
		game_item coin = Item(MAPITEM_TYPE.GAME_ITEM_SLIVER, 1f, 1.5f);
		coin.SendMessage("OnTriggerEnter", Hero.magnet_collider);
		Run(10);
		Assert.True(coin.transform.position.y < 1.4f);
		Time.timeScale = 10f;
		Until(() => !Hero.magnet_collider.enabled, 60);
		Assert.True(Time.time > 10f);
	}

	[Fact]
	public void Job37_a_lucky_bag_comes_by_and_drops_an_item_when_punched()
	{
		StartRun();
		game_luckbag bag = Get<LuckBag_Control>("LuckBag_Control").m_luckbag_list[0];
		Assert.True(bag.Get_Idle());
		Time.timeScale = 10f;   // the first bag comes 17 to 29 seconds into the run
		Until(() => !bag.Get_Idle(), 160);
		Time.timeScale = 1f;
		Assert.True(bag.collider.enabled);
		Assert.Equal("luckbag_idle", bag.animSprite.CurrentClip.name);

		Find("200_punch_btn").SendMessage("OnPress", true);
		bag.SendMessage("OnTriggerEnter", Hand());
		Assert.Equal("luckbag_hit", bag.animSprite.CurrentClip.name);
		Assert.False(bag.collider.enabled);
		Assert.Equal(1f, BaseGame.game_count[(int)MCOUNT_TYPE.LUCKBAG]);
		// The hit clip's frame event drops an item, which pops out of the bag.
		int before = Object.FindObjectsOfType(typeof(game_item)).Length;
		bag.animSprite.FireEvent(2, "drop_item");
		game_item drop = Object.FindObjectsOfType(typeof(game_item)).Cast<game_item>().Single(i => i.State == ITEM_STATE.CREATE);
		Run(1);
		Assert.True(bag.collider.enabled);
		Until(() => drop.State == ITEM_STATE.ACTIVE, 20);
	}

	// The skill buttons send their skill to the hero, as their button messages in the scene do.
	static GameObject SkillButton(int i) => Get<game_ui>("00_game_ui_panel").m_gameskill[i].gameObject;

	[Fact]
	public void Job38_the_four_skills()
	{
		for (int i = 0; i < 4; i++) Data_NetWork.Instance.chr_data[0].skill_count[i] = 1;   // bought in the menu
		Data_NetWork.Instance.chr_data[0].skill_count[2] = 2;
		StartRun();
		game_ui ui = Get<game_ui>("00_game_ui_panel");
		Assert.All(ui.m_gameskill, b => Assert.True(b.isEnabled));

		// Far attack: the long break collider and the hand effect; walls ahead break by themselves.
		SkillButton(3).SendMessage("OnClick");
		Assert.True(Hero.break_collider.enabled);
		Assert.True(Hero.Get_PowerFull());
		Assert.True(Get<effect_sprite>("GameEffect_Manager").Effect_Fixed[(int)FIXED_EFFEC.SKILL_HAND1].renderer.enabled);
		game_wall wall = Wall();
		wall.SendMessage("OnTriggerEnter", Hero.break_collider);
		Assert.Equal(WALL_STATE.BREAK, wall.State);
		// Big body: invincible, and hits heal.
		SkillButton(2).SendMessage("OnClick");
		Assert.True(Hero.Chr_Invincible);
		// A second tap while it lasts starts nothing and spends nothing.
		SkillButton(2).SendMessage("OnClick");
		Assert.Equal(1, Data_NetWork.Instance.chr_data[0].skill_count[2]);
		// Wide punch: its own state and the power collider.
		SkillButton(0).SendMessage("OnClick");
		Assert.Equal(CHR_STATE.SKILL_WIDEPUNCH, Hero.Chr_State);
		Assert.True(Hero.power_collider.enabled);
		Assert.NotNull(Find("Chr/kwangguan_attack"));
		// Call: the pet comes, a fever.
		SkillButton(1).SendMessage("OnClick");
		Assert.True(BaseGame.isfever);
		Assert.Equal(new[] { 0, 0, 1, 0 }, Data_NetWork.Instance.chr_data[0].skill_count.Take(4));
		Assert.Equal(new[] { 400, 401, 402, 403 }, BaseGame.Use_itemlist.Select(u => u.ID).OrderBy(id => id));
		Assert.All(BaseGame.Use_itemlist, u => Assert.Equal(1, u.CNT));

		// Each lasts its time (5 s at level 0), then ends, and the spent buttons go dark; big keeps its charge.
		Time.timeScale = 5f;
		Until(() => !Hero.Get_chrSkill(3) && !Hero.Get_chrSkill(0), 80);
		Assert.False(Hero.break_collider.enabled);
		Assert.False(Hero.power_collider.enabled);
		Assert.Equal(new[] { false, false, true, false }, ui.m_gameskill.Select(b => b.isEnabled));
		// A dark button takes no tap: no skill, no charge spent.
		SkillButton(3).SendMessage("OnClick");
		Assert.False(Hero.Get_chrSkill(3));
		Assert.Equal(0, Data_NetWork.Instance.chr_data[0].skill_count[3]);
	}

	[Fact]
	public void Job39_items_bought_in_the_menu_are_spent_on_the_run()
	{
		BaseGame.Init();
		foreach (int i in new[] { 0, 1, 2, 5 }) Data_NetWork.Instance.menuitem_buy[i] = 1;
		StartRun();
		Assert.Equal(new[] { 1, 1, 1, 0, 0, 1, 0 }, BaseGame.sel_item.Take(7));
		Assert.Equal(0, Data_NetWork.Instance.menuitem_buy[0]);
		Assert.Equal(1, new SaveLoad().Get_Data().menuitem_select[5]);
		Assert.Equal(new[] { 510, 511, 512, 515 }, BaseGame.Use_itemlist.Select(u => u.ID));
		game_ui ui = Get<game_ui>("00_game_ui_panel");
		Assert.Equal(1f, ui.m_gameitem[5].alpha);
		// 0: a double glide gauge; 1: punches cost no energy; 2: double fever gain; 5: a shield.
		Assert.Equal(220f, Hero.Get_JumpStayMax());
		float max = Hero.Get_EnergeMax();
		Find("200_punch_btn").SendMessage("OnPress", true);
		Wall().SendMessage("OnTriggerEnter", Hand());
		Assert.Equal(max, Energy(), 3);
		Assert.Equal(BaseGame.fever_cntMax / 10 * 2, BaseGame.fever_cnt, 3);
		Until(() => Hero.Chr_State == CHR_STATE.RUN, 10);
		Hero.hero_animation.FireColliderTrigger("body", Wall().collider);
		Assert.Equal(max, Energy(), 3);
		Assert.Equal(0f, ui.m_gameitem[5].alpha);
	}

	[Fact]
	public void Job39_the_revival_item_then_the_last_fever_item_save_the_hero_from_death()
	{
		BaseGame.Init();
		Data_NetWork.Instance.menuitem_buy[3] = 1;
		Data_NetWork.Instance.menuitem_buy[4] = 1;
		StartRun();
		float max = Hero.Get_EnergeMax();
		Hero.hero_animation.FireColliderTrigger("body", Find("GameEnd_Collier").GetComponent<Collider>());
		Assert.Equal(CHR_STATE.DIE, Hero.Chr_State);
		Until(() => Hero.Chr_State == CHR_STATE.FEVER_START, 5);
		Assert.Equal(max / 2, Energy(), 3);
		Assert.False(Util_Game.Check_SelItem(4));
		Assert.Equal(GAME_STATE.GAME, BaseGame.game_state);

		Time.timeScale = 5f;
		Until(() => !BaseGame.isfever && Hero.Chr_State == CHR_STATE.RUN, 200);
		Time.timeScale = 1f;
		Hero.hero_animation.FireColliderTrigger("body", Find("GameEnd_Collier").GetComponent<Collider>());
		Assert.Equal(CHR_STATE.FEVER_START, Hero.Chr_State);
		Assert.True(BaseGame.isfever);
		Assert.False(Util_Game.Check_SelItem(3));
		Assert.Equal(GAME_STATE.GAME, BaseGame.game_state);
	}

	[Fact]
	public void Job41_score_hud_and_effects()
	{
		StartRun();
		Find("200_punch_btn").SendMessage("OnPress", true);
		game_wall wall = Wall();
		wall.SendMessage("OnTriggerEnter", Hand());
		// The cheer over the hero, the points that rise from it, and the hit and dust on the wall.
		UISprite cheer = Get<UISprite>("10_font_text");
		Assert.Equal(1f, cheer.alpha);
		Assert.Contains(cheer.spriteName, new[] { "fx_font_aja", "fx_font_yap" });
		Assert.Equal("+20", Text("00_font_score"));
		tk2dSpriteAnimator[] effects = Find("GameEffect_Manager").GetComponentsInChildren<tk2dSpriteAnimator>().Where(a => a.CurrentClip != null).ToArray();
		Assert.Equal(new[] { "hit_dust", "normal_hit" }, effects.Select(a => a.CurrentClip.name).OrderBy(n => n));
		Assert.All(effects, a => Assert.InRange(a.transform.position.x, 1.9f, 2.3f));
		Run(1);
		Assert.All(effects, a => Assert.Equal(Board_Control.endPosition, a.transform.position));
		// The score: distance x 2 plus the combo and npc points, and the star gauge.
		Run(12);
		Assert.Equal(string.Format("{0:###,###,###}", BaseGame.score), Text("04_score_label"));
		Assert.Equal((int)(BaseGame.game_count[(int)MCOUNT_TYPE.DISTANCE] * 2) + 20, BaseGame.score);
		Assert.Equal((float)BaseGame.score / Util_Game.Get_StarScore(0, 3), Get<game_ui>("00_game_ui_panel").m_mission_gauge.sliderValue, 4);
		// A hit shows a groan instead.
		Until(() => Hero.Chr_State == CHR_STATE.RUN, 10);
		Hero.hero_animation.FireColliderTrigger("body", Wall().collider);
		Assert.Contains(cheer.spriteName, new[] { "fx_font_kek", "fx_font_wuk" });
	}
}
