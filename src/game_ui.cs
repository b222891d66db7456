/*
 * Drives the in-game HUD: the fever, energy, jump and mission gauges, the score label, the skill
 * buttons and the selected item icons. Init_GameUi should run first, because it caches the skill
 * sliders and loads the three star thresholds that Update_StarGauge divides by. The fever, score,
 * energy and jump widgets are looked up by object name on first use and then cached.
 * Update_GameScore rebuilds the score from shared BaseGame counters, writes it back there, and
 * then advances the star gauge.
 */
using UnityEngine;

public class game_ui : MonoBehaviour {
	UISlider m_fever_gauge;
	UILabel m_scoreLabel;
	UISlider m_energe_gauge;
	UISlider m_jump_gauge;
	public UISprite[] m_gameitem;
	public UIButton []m_gameskill;
	/// <summary>
	/// Built lazily in Init_UiGameSkill with one slider per skill button; until then
	/// Update_GaugeSkill does nothing.
	/// </summary>
	UISlider[] m_gaugeskill;

	public UISlider m_mission_gauge;
	public UISprite[] m_game_star;
	/// <summary>
	/// Index of the next star to light, from 0 to 3; at 3 no further thresholds are checked.
	/// </summary>
	private int m_current_star;
	/// <summary>
	/// Scores needed for stars one to three; the third one is also the score that fills the mission
	/// gauge.
	/// </summary>
	private float[] m_start3_value = new float[3];

	void OnDestroy(){
		if( m_gaugeskill !=null){
			for( int i = 0; i <m_gaugeskill.Length ; i ++){
				m_gaugeskill[i] = null;
			}
		}
		m_gaugeskill = null;
	}

	public void Show_GameUi(){
		Util.Move_Panel( gameObject,true,false);
	}
	void Hide_GameUi(){
		Util.Move_Panel( gameObject, false,false);
	}

	public void Init_GameUi(){
		Init_UiGameSkill();
		Init_UiGameItem();
		Init_SartGauge();
	}

	public void Init_UiGameItem(){
		// The tutorial level leaves the item icons untouched.
		if( Application.loadedLevel == (int)GAME_STAGE.TUTORIAL) return;
		int cnt = 0;
		// Every icon gets its alpha, but only selected items are repositioned, packed from the
		// left in index order. If items 1 and 3 are selected, item 1 goes to x = -230 and item 3
		// to x = -200.
		for( int i = 0; i < m_gameitem.Length; i++){
			Set_GameItem(i);
			if(Util_Game.Check_SelItem(i)){
				Set_GameItemPos(i, cnt);
				cnt++;
			}
		}
		
	}

	void Set_GameItemPos(int _index, int _count){
		m_gameitem[_index].transform.localPosition = new Vector3( (-230+_count*30),190,0);
	}


	void Set_GameItem(int _index){
		m_gameitem[_index].alpha = BaseGame.sel_item[_index];
	}

	public void Init_UiGameSkill(){
		if( m_gaugeskill == null){
			m_gaugeskill = new UISlider[m_gameskill.Length ];
			for( int i = 0; i < m_gameskill.Length; i ++){
				m_gaugeskill[i] = m_gameskill[i].gameObject.GetComponentInChildren(typeof(UISlider)) as UISlider;
			}
		}

		for( int i = 0; i < m_gameskill.Length; i++){
			// A skill slot is enabled only while the selected character still has a count above
			// zero for that slot.
			if( Data_NetWork.Instance.chr_data[BaseGame.sel_chr].skill_count[i]>0){
				Set_GameSkill(i,true);
			}
			else {
				Set_GameSkill(i, false);
			}
		}
	}

	public void Set_GameSkill(int _index, bool _isActive){
		UISprite[] skillsprite = m_gameskill[_index].gameObject.GetComponentsInChildren<UISprite>();
		if(_isActive) {
			m_gameskill[_index].isEnabled = true;
			// An enabled skill starts with its gauge full.
			Update_GaugeSkill(_index, 1f,1f);
		}
		else {
			m_gameskill[_index].isEnabled = false;
		}
		for(int i = 0; i <skillsprite.Length ; i ++){
			if( _isActive){
				skillsprite[i].alpha = 1f;
			}
			else{
				skillsprite[i].alpha = 0;
			}
		}
	}
	

	public void Update_GaugeSkill(int _index, float _current, float _max){
		if( m_gaugeskill == null) return;
		m_gaugeskill[_index].sliderValue = (_current/_max);
	}


	
	public void Update_GaugeFever(){
		if( m_fever_gauge == null){
			m_fever_gauge = GameObject.Find("03_fever_gauge").GetComponent("UISlider")as UISlider;
		}
		m_fever_gauge.sliderValue = BaseGame.fever_cnt / BaseGame.fever_cntMax;
	}
	
	
	public void Update_GameScore(){
		if(BaseGame.isTutorial) return;
		
		if( m_scoreLabel == null){
			m_scoreLabel = GameObject.Find("04_score_label").GetComponent("UILabel") as UILabel;
		}
		BaseGame.score_distance = BaseGame.game_count[(int)GAME_COUNT.GAME_DISTANCE] * BaseGame.score_distance_value;
		BaseGame.score = (int)BaseGame.score_distance + BaseGame.score_combo + BaseGame.score_npc;		
		BaseGame.game_count[(int)GAME_COUNT.GAME_SCORE] = BaseGame.score;
		// The pattern groups thousands, so 1234567 shows as "1,234,567"; with only # digits, a
		// score of 0 prints as an empty string.
		m_scoreLabel.text = string.Format( "{0:###,###,###}" ,BaseGame.score  );
		Update_StarGauge();
	}
	
	public void Update_EnergeGauge(float _current, float _max){
		if( m_energe_gauge == null){
			m_energe_gauge = GameObject.Find("01_hp_gauge").GetComponent("UISlider")as UISlider;
		}
		m_energe_gauge.sliderValue = _current/_max;
	}
	
	public void Update_JumpStay(float _current, float _max){
		if( m_jump_gauge == null){
			m_jump_gauge = GameObject.Find("02_jump_gauge").GetComponent("UISlider")as UISlider;
		}
		m_jump_gauge.sliderValue = _current/_max;
	}

	public void Init_SartGauge(){
		m_start3_value[0] = Util_Game.Get_StarScore(BaseGame.game_stage,1);
		m_start3_value[1] = Util_Game.Get_StarScore(BaseGame.game_stage,2);
		m_start3_value[2] = Util_Game.Get_StarScore(BaseGame.game_stage,3);
	
		// The first two star markers sit along a 190-unit track in proportion to the third
		// threshold. Thresholds 1000, 2000 and 4000 put them at 47.5 and 95; the third marker is
		// not moved.
		m_game_star[0].transform.localPosition = new Vector3( 190 * (m_start3_value[0]/m_start3_value[2]),0,0);
		m_game_star[1].transform.localPosition = new Vector3( 190 * (m_start3_value[1]/m_start3_value[2]),0,0);
		for( int i = 0; i <3 ; i++){
			Set_Gauge_Star(i,false);
		}
		m_mission_gauge.sliderValue = 0;
		m_current_star = 0;
	}

	void Set_Gauge_Star(int _index, bool _active){
		// MakePixelPerfect resizes the sprite after the swap, and lighting a star also plays a
		// punch-scale pop.
		m_game_star[_index].spriteName = _active ? "game_gauge_staron" : "game_gauge_star";
		m_game_star[_index].MakePixelPerfect();
		if(_active){
			iTween.PunchScale(m_game_star[_index].gameObject , iTween.Hash( "amount", new Vector3(50, 50, 0), "time", 0.5f));
		}
	}

	public void Update_StarGauge( ){
		m_mission_gauge.sliderValue = BaseGame.score /m_start3_value[2];
		if( m_current_star <3) {
			// At most one star lights per call, so a score that passes two thresholds at once
			// lights the second star on the next call.
			if(m_start3_value[m_current_star] <= BaseGame.score){
				Set_Gauge_Star(m_current_star, true);
				m_current_star++;
		}
		}
	}
}
