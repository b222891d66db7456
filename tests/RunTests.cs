using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 29-42: scene 4, a run from its start to the hero's death.</summary>
public class RunTests : GameTest
{
	// The state the menu leaves for a run: the save (stage missions as the login stored them), the
	// stage and the hero; then the game scene.
	static void LoadRun(int wallGoal = 10)
	{
		BaseGame.Init();
		BaseGame.game_stage = 0;
		SaveLoad.instance.Get_Stage()[0].data = new[] { (int)MISSION_TYPE.S_WALL, wallGoal, 200, 100, (int)MISSION_TYPE.S_DISTANCE, 400, 200, 100 };
		Load(4);
		Until(() => BaseGame.game_state == GAME_STATE.GAME_MISSION);
	}

	// Closes the mission popup as its button does, and ends the ready countdown as its clip does.
	static void StartRun(int wallGoal = 10)
	{
		LoadRun(wallGoal);
		Find("05_game_mission").SendMessage("Hide_MissionPopup");
		Run(2);
		Get<menu_ready>("00_game_ready")._animation.FireUserTrigger("fx", "ready_end");
		Until(() => Hero.Chr_State == CHR_STATE.RUN);
	}

	static chr_script Hero => BaseGame.chrscript;

	static string Text(string name) => Get<UILabel>(name).text;

	[Fact]
	public void Job29_run_start_loads_the_map_shows_the_missions_counts_down_and_plays()
	{
		LoadRun();
		LoadInfo[] chunks = (LoadInfo[])typeof(Board_Control).GetField("m_loadinfo", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(BaseGame.boardcontrol);
		Assert.Equal(75, chunks.Count(c => c.isload));
		Assert.True(Find("Map_0/road_0").transform.childCount > 0);
		menu_mission popup = Get<menu_mission>("05_game_mission");
		Assert.Equal("벽 격파", popup.m_title_0.text);
		Assert.Equal("[ff0000]0[-]/10", popup.m_sub_0.text);
		Assert.Equal("거리 돌파", popup.m_title_1.text);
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

		// The warp button moves the hero to the back layer and counts a warp.
		Find("05_warp_gauge").SendMessage("OnPress");
		Until(() => Hero.Chr_State == CHR_STATE.JUMP_WARP2, 5);
		Assert.False(Hero.Chr_ForWordLayer);
		Assert.Equal(4.98f, Hero.transform.position.z, 3);
		Assert.Equal(1f, BaseGame.game_count[(int)MCOUNT_TYPE.WARP]);
		Until(() => Hero.Chr_State == CHR_STATE.RUN, 50);
	}

	// The bone collider the art gives the hero's hand, which breaks walls while punching.
	static Collider Hand() => Hero.hero_animation.GetBoneTransform("c_hand_R").gameObject.AddComponent<BoxCollider>();

	static game_wall[] Walls() => Find("Map_0/wall_0").GetComponentsInChildren<game_wall>().Where(w => w.State == WALL_STATE.ACTIVE).OrderBy(w => w.transform.position.x).ToArray();

	[Fact]
	public void Job32_punches_break_walls_and_score_a_combo()
	{
		StartRun();
		Collider hand = Hand();
		game_wall wall = Walls()[0];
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
		Run(2);
		Until(() => Walls().Length > 0, 300);
		Find("200_punch_btn").SendMessage("OnPress", true);
		Walls()[0].SendMessage("OnTriggerEnter", hand);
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
		Hero.hero_animation.FireColliderTrigger("body", Walls()[0].collider);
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
}
