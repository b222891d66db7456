/*
 * Runs the bookkeeping for one game run. It is a singleton that is found in the scene or created
 * on first access. Each unpaused frame, in GAME state or in the tutorial, it adds distance, runs
 * the timed mission and drains fever, and every few frames it refreshes the score UI and the
 * distance and score missions. Init_Game must run before a run: it binds the character, the two
 * mission slots and their labels, uses up bought menu items, and resets counters, combo and fever.
 * Per-run counters live in BaseGame.game_count, indexed by MCOUNT_TYPE, and in paired
 * BaseGame.game_sdata slots. Plus_Count feeds world counters and mission progress, Check_Mission
 * turns counters into success or fail marks, and crash events from Set_GameScore add combo, score
 * and fever gauge.
 */
using UnityEngine;
using System;

public class Game_Mgmt : MonoBehaviour {

    private int         m_reviewCnt;
    private game_combo  m_gamecombo;

    private static Game_Mgmt _instance;

    /// <summary>
    /// Lazy lookup: it reuses a Game_Mgmt already in the scene, else creates a new GameObject
    /// carrying one, so callers never get null.
    /// </summary>
    public static Game_Mgmt instance {
        get { 
            if( _instance == null ) {
                _instance = FindObjectOfType( typeof( Game_Mgmt )) as Game_Mgmt;
                if( _instance == null ) {
                    _instance = new GameObject( "Game_Mgmt" ).AddComponent<Game_Mgmt>();
                }
            }
            return _instance;
        }
    }

    public void Local_Start() {

    }

    private void Update() {
        if( BaseGame.isPause ) { return; }
        if( BaseGame.game_state == GAME_STATE.GAME || BaseGame.isTutorial ) {
            // Frame counter that staggers work. Distance updates every 3rd frame, the time mission
            // every frame. The score UI and the distance/score missions refresh once the counter
            // passes 5, which then resets it to 0.
            m_reviewCnt++;
            // The counter runs 1 to 6 before the reset, so distance is added on counts 3 and 6
            // (twice per six frames), while time and fever advance every frame.
            if( m_reviewCnt%3 == 0 ) {
                Update_DistanceScore();
            }
            Update_MissionTime();
            Update_FeverTime();
            if( m_reviewCnt > 5 ) {
                BaseGame.gameui.Update_GameScore();
                m_reviewCnt = 0;
                Update_Mission_Other( MISSION_TYPE.S_DISTANCE );
                Update_Mission_Other( MISSION_TYPE.S_DISTANCE_LIMITE );
                Update_Mission_Other( MISSION_TYPE.S_SCORE );
            }
        }
    }

    private void Update_DistanceScore() {
        if( BaseGame.game_count != null && BaseGame.gamespeed > 0f ) {
            // One frame's distance is speed times deltaTime times 130; e.g. speed 2 at 0.02 s adds
            // 5.2 to the mission counter, the paired stat slots and the limited-distance counter
            // alike. It is skipped until Init_Game has allocated game_count, and while speed is
            // zero or below.
            float _distance = BaseGame.gamespeed*Time.deltaTime*130f;
            Plus_Count( MCOUNT_TYPE.DISTANCE, _distance );
            Plus_SCount( SGAME_DATA.DISTANCE, _distance );
            Plus_Count( MCOUNT_TYPE.DISTANCE_LIMITE, _distance );
        }
    }

    /// <summary>
    /// Prepares a run; _isSetmission chooses stage missions from the mission table or two empty
    /// missions. Mission setup, item use and counter reset happen only outside the tutorial scene.
    /// </summary>
    public void Init_Game( bool _isSetmission ) {
        // One-time binding, guarded by chrscript being unset: later calls keep the same character,
        // mission slots and counter array.
        if( BaseGame.chrscript == null ) {
            BaseGame.chrscript = GameObject.Find( "Chr" ).GetComponent<chr_script>();
            BaseGame.mission = new Mission[2];
            for( int i = 0; i < BaseGame.mission.Length; i++ ) {
                BaseGame.mission[i].init();
                if( Application.loadedLevel != (int)SCENCE_TYPE.TUTORIAL) {
                    // Slot i binds labels by name, e.g. "03_mission_text_title" for slot 0 and
                    // "13_mission_text_title" for slot 1; in the tutorial these references stay
                    // unbound.
                    BaseGame.mission[i].title = GameObject.Find( System.String.Format("{0}3_mission_text_title", i )).GetComponent<UILabel>();
                    BaseGame.mission[i].label = GameObject.Find( System.String.Format("{0}4_mission_text_sub", i )).GetComponent<UILabel>();
                    BaseGame.mission[i].mark = GameObject.Find( System.String.Format("{0}5_mission_mark", i )).GetComponent<UISprite>();
                }
            }
            // Fifteen counters, matching the fifteen indexes zeroed by Init_GameData.
            BaseGame.game_count = new float[15];
        }
        BaseGame.sel_pet = (PET_TYPE)SaveLoad.instance.Get_Data().selectpet;
        BaseGame.gamespeed_level = 0;

        BaseGame.score = 0;
        BaseGame.score_total = 0;
        BaseGame.score_distance = 0;
        BaseGame.score_npc = 0;
        BaseGame.score_combo=0;

        BaseGame.cntFreeRevival = 0;

        if( Application.loadedLevel != (int)SCENCE_TYPE.TUTORIAL) {
            Set_MissionData( _isSetmission );
            Util_Game.Init_GameUseItem();
            Set_mission( BaseGame.mission );
            // For each of the 15 menu items, a bought count above zero is reduced by one and the
            // item is selected for this run and added as game-use item id i+510 (item 0 gives
            // 510); otherwise it is deselected.
            for( int i = 0; i < 15; i++ ) {
                if( Data_NetWork.Instance.menuitem_buy[i] > 0 ) {
                    Data_NetWork.Instance.menuitem_buy[i] = (byte)(Data_NetWork.Instance.menuitem_buy[i]-1);
                    Util_Game.Set_SelItem( i, true );
                    SaveLoad.instance.Get_Data().menuitem_select[i] = 1;
                    Util_Game.Plus_GameUseItem( i+510, 1 );
                } else {
                    Util_Game.Set_SelItem( i, false );
                    SaveLoad.instance.Get_Data().menuitem_select[i] = 0;
                }
            }
            // Saving after the loop persists the menuitem_select flags written above.
            SaveLoad.instance.Save_Data();

            effect_sprite.Instance.Set_Effect( EFFECT_BLOCK.WALL_NOR, Vector3.zero, false );
            effect_sprite.Instance.Init_FixedEffect();
            // Counters are zeroed only here, so in the tutorial they keep whatever they already
            // held.
            Init_GameData();
        }
        BaseGame.chrscript.Init_Chr( true );
        if( m_gamecombo == null ) { m_gamecombo = GameObject.Find( "100_combo_gauge" ).GetComponent<game_combo>(); }
        m_gamecombo.Init_Combo();
        BaseGame.fever_active_cnt = 0;
        // Runs after fever_active_cnt is reset; it clears the gauge and ends the fever character
        // state if fever was on.
        Set_FeverTime( false );
        BaseGame.gameui.Update_GameScore();
        BaseGame.gameui.Update_GaugeFever();
    }


    #region MCount func
    /// <summary>
    /// Overwrites a counter without any world-counter or mission side effects, unlike Plus_Count.
    /// </summary>
    public void Set_Count( MCOUNT_TYPE _type, float _value ) {
        BaseGame.game_count[(int)_type] = _value;
    }

    public void Init_GameData() {
        for( int i = 0; i < 15; i++ ) {
            Set_Count( (MCOUNT_TYPE)i, 0 );
        }
        // Clears the six game_sdata slots that Plus_SCount and Get_SCount use as pairs.
        for( int i = 0; i < 6; i++ ) {
            BaseGame.game_sdata[i] = 0;
        }
    }

    /// <summary>
    /// Each stat is split across slots itype and itype+1; a value goes to the second slot only
    /// while the first is larger. E.g. [5,0] +3 gives [5,3], +4 gives [5,7], +1 gives [6,7], total
    /// 13. itype+1 must stay inside game_sdata.
    /// </summary>
    public void Plus_SCount( SGAME_DATA _type, float _value ) {
        if( BaseGame.game_sdata == null ) { return; }
        int itype = (int)_type;
        if( BaseGame.game_sdata[itype] > BaseGame.game_sdata[itype+1] ) {
            BaseGame.game_sdata[itype+1] += _value;
        } else {
            BaseGame.game_sdata[itype] += _value;
        }
    }

    /// <summary>
    /// Returns the sum of the pair at _type and _type+1, which is the true stat total.
    /// </summary>
    public float Get_SCount( SGAME_DATA _type ) {
        float _result = 0;
        for( int i = (int)_type; i < (int)_type+2; i++ ) {
            _result += BaseGame.game_sdata[i];
        }
        return _result;
    }

    /// <summary>
    /// Adds to the counter, then forwards the amount, truncated to int, to the matching world
    /// counter and refreshes the matching mission. A 0.9 increment adds nothing to the world count.
    /// Types with no case, such as DISTANCE, TIME or ORB, only change the counter.
    /// </summary>
    public void Plus_Count( MCOUNT_TYPE _type, float _value ) {
        BaseGame.game_count[(int)_type] += _value;
        switch( _type ) {
            case MCOUNT_TYPE.FEVER:
                Util_Game.Plus_WCount( WCOUNT_TYPE.FEVER, (int)_value );
                Update_Mission_Other( MISSION_TYPE.S_FEVER );
                break;
            case MCOUNT_TYPE.WALL:
                Util_Game.Plus_WCount( WCOUNT_TYPE.WALL, (int)_value );
                Update_Mission_Other( MISSION_TYPE.S_WALL );
                break;
            case MCOUNT_TYPE.TRAP:
                Util_Game.Plus_WCount( WCOUNT_TYPE.TRAP, (int)_value );
                Update_Mission_Other( MISSION_TYPE.S_TRAP );
                break;
            case MCOUNT_TYPE.NPC:
                Util_Game.Plus_WCount( WCOUNT_TYPE.NPC, (int)_value );
                Update_Mission_Other( MISSION_TYPE.S_NPC );
                break;
            // COIN refreshes no mission here; Get_Coin does that itself.
            case MCOUNT_TYPE.COIN:
                Util_Game.Plus_WCount( WCOUNT_TYPE.COIN, (int)_value );
                break;
            case MCOUNT_TYPE.JUMP:
                Update_Mission_Other( MISSION_TYPE.S_JUMP );
                break;
            case MCOUNT_TYPE.WARP:
                Update_Mission_Other( MISSION_TYPE.S_WARP );
                break;
            case MCOUNT_TYPE.LUCKBAG:
                Update_Mission_Other( MISSION_TYPE.S_LUCKBAG );
                Util_Game.Plus_WCount( WCOUNT_TYPE.LUCKBAG, (int)_value );
                break;
            case MCOUNT_TYPE.JUMPSTAY:
                Update_Mission_Other( MISSION_TYPE.S_JUMPSTAY );
                break;
        }
    }
    #endregion

    #region Mission
    /// <summary>
    /// Picks a random mission for slot _index. Slot 1 never keeps a time-limit mission and is
    /// steered away from repeating slot 0's type.
    /// </summary>
    private void Set_MissionRandom( int _index ) {
        int _goal = 0;
        // Integer Random.Range excludes the upper bound, so types 100 to 113 can be drawn.
        MISSION_TYPE _type = (MISSION_TYPE)UnityEngine.Random.Range(100, 114);
        if( _index == 1 ) {
            if( _type == MISSION_TYPE.S_TIME_LIMITE ) {
                // A time-limit roll or re-roll for slot 1 becomes an empty mission with goal 0.
                _type = MISSION_TYPE.S_NULL;
            } else if( BaseGame.mission[0].type == _type ) {
                // A re-roll that excludes slot 0's type can still come up as time-limit, hence the
                // second check.
                _type = (MISSION_TYPE)Util.Except_Random( 100, 114, (int)BaseGame.mission[0].type );
                if( _type == MISSION_TYPE.S_TIME_LIMITE ) _type = MISSION_TYPE.S_NULL;
            }
        }
        switch( _type ) {
            case MISSION_TYPE.S_NULL:
                _goal = 0;
                break;
            case MISSION_TYPE.S_COMBO:
                // Goals are multiples: combo 15 to 25, distance 4000 to 7600, score 1000 to 2900,
                // time 90 to 270.
                _goal = UnityEngine.Random.Range( 3, 6 )*5;
                break;
            case MISSION_TYPE.S_DISTANCE:
                _goal = UnityEngine.Random.Range( 10, 20 )*400;
                break;
            case MISSION_TYPE.S_SCORE:
                _goal = UnityEngine.Random.Range( 10, 30 )*100;
                break;
            case MISSION_TYPE.S_TIME_LIMITE:
                _goal = UnityEngine.Random.Range( 3, 10 )*30;
                break;
            case MISSION_TYPE.S_WALL:
            case MISSION_TYPE.S_NPC:
            case MISSION_TYPE.S_FEVER:
            case MISSION_TYPE.S_TRAP:
            case MISSION_TYPE.S_COIN:
                // The count missions share goals of 30 to 90 in steps of 10.
                _goal = UnityEngine.Random.Range( 3, 10 )*10;
                break;
        }
        // Types without a case keep goal 0, the same as an empty mission.
        BaseGame.mission[_index].Set_Data( _type, _goal, SHOP_ITEM.NULL, 0 );
    }

    private void Set_MissionData( bool _isSetmission ) {
        int _stage = BaseGame.game_stage;
        int[][] _arraymission = Util_Game.Get_MissionData();
        if( _isSetmission ) {
            // Each stage row holds eight values: type, goal, shop item and a fourth value for slot
            // 0, then the same four for slot 1.
            BaseGame.mission[0].Set_Data( (MISSION_TYPE)(_arraymission[_stage][0]), _arraymission[_stage][1], (SHOP_ITEM)_arraymission[_stage][2], _arraymission[_stage][3] );
            BaseGame.mission[1].Set_Data( (MISSION_TYPE)(_arraymission[_stage][4]), _arraymission[_stage][5], (SHOP_ITEM)_arraymission[_stage][6], _arraymission[_stage][7] );
        } else {
            BaseGame.mission[0].Set_Data( MISSION_TYPE.S_NULL, 0, SHOP_ITEM.NULL, 0 );
            BaseGame.mission[1].Set_Data( MISSION_TYPE.S_NULL, 0, SHOP_ITEM.NULL, 0 );
        }
    }
    
    /// <summary>
    /// Reports whether either slot holds the type; false when the mission array is not yet created.
    /// </summary>
    public bool Check_Set_Mission( MISSION_TYPE _mission ) {
        if( BaseGame.mission == null ) { return false; }
        if( BaseGame.mission[0].type == _mission || BaseGame.mission[1].type == _mission ) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the first slot holding the type, or -1; callers check Check_Set_Mission first so the
    /// index is valid.
    /// </summary>
    public int Index_Mission( MISSION_TYPE _mission ) {
        int _result = -1;
        for( int i = 0; i < 2; i++ ) {
            if( BaseGame.mission[i].type == _mission ) {
                _result = i;
                break;
            }
        }
        return _result;
    }

    /// <summary>
    /// Only the y position of each slot's title, label and mark is changed; x and z are kept.
    /// </summary>
    private void Set_mission_pos(Mission[] _mission) {
        int _cnt = 0;
        Vector3 _pos;
        float _posy = 0;
        for( int i = 0; i < 2; i++ ) {
            if( BaseGame.mission[i].type != 0 ) {
                _cnt++;
            }
        }
        // With two non-zero types the slots sit at y 11 and -11; in every other case _posy is 0
        // for both slots, so the single mission is centered.
        for( int i = 0; i < 2; i++ ) {
            if( _cnt == 1 && i == 0 ) {
                _posy = 0;
            } else if( _cnt == 2 ) {
                if( i == 0 ) {
                    _posy = 11;
                } else {
                    _posy = -11;
                }
            }
            _pos = BaseGame.mission[i].title.transform.localPosition;
            BaseGame.mission[i].title.transform.localPosition = new Vector3( _pos.x, _posy, _pos.z );
            _pos = BaseGame.mission[i].label.transform.localPosition;
            BaseGame.mission[i].label.transform.localPosition = new Vector3( _pos.x, _posy, _pos.z );
            _pos = BaseGame.mission[i].mark.transform.localPosition;
            BaseGame.mission[i].mark.transform.localPosition = new Vector3( _pos.x, _posy, _pos.z );
        }
    }

    /// <summary>
    /// Positions, shows or hides and labels both slots; it needs the UI references bound in
    /// Init_Game, so it runs only outside the tutorial.
    /// </summary>
    private void Set_mission(Mission[] _mission) {
        Set_mission_pos( _mission );
        for( int i = 0; i < 2; i++ ) {
            if( (int)BaseGame.mission[i].type == 0 ) {
                BaseGame.mission[i].title.alpha = 0;
                BaseGame.mission[i].label.alpha = 0;
                BaseGame.mission[i].mark.alpha = 0;
            } else {
                BaseGame.mission[i].title.alpha = 1;
                BaseGame.mission[i].label.alpha = 1;
                BaseGame.mission[i].mark.alpha = 1;
                BaseGame.mission[i].state = MISSION_STATE.PLAY;
                // The result mark stays hidden until Check_Mission sets success or fail.
                BaseGame.mission[i].mark.enabled = false;
                BaseGame.mission[i].title.text = Text_Game.Get_MissionTitle( BaseGame.mission[i].type );
                // Limit missions show the goal as both values at start, i.e. the full amount still
                // left; other missions start at 0 of the goal.
                if( BaseGame.mission[i].type == MISSION_TYPE.S_TIME_LIMITE || BaseGame.mission[i].type == MISSION_TYPE.S_DISTANCE_LIMITE) {
                    BaseGame.mission[i].label.text = Util_Game.Get_MissionSub( BaseGame.mission[i].type, BaseGame.mission[i].type_goal, BaseGame.mission[i].type_goal );
                } else {
                    BaseGame.mission[i].label.text = Util_Game.Get_MissionSub( BaseGame.mission[i].type, 0, BaseGame.mission[i].type_goal );
                }
            }
        }
    }

    /// <summary>
    /// Time adds to the TIME counter only while the time-limit mission is in PLAY, so the clock
    /// stops once it is decided.
    /// </summary>
    private void Update_MissionTime() {
        if( Check_Set_Mission( MISSION_TYPE.S_TIME_LIMITE ) ) {
            int _index = Index_Mission( MISSION_TYPE.S_TIME_LIMITE );            
            if( BaseGame.mission[_index].state == MISSION_STATE.PLAY ) {
                Plus_Count( MCOUNT_TYPE.TIME, Time.deltaTime );
                // Remaining time is goal minus elapsed; e.g. goal 90 and elapsed 90.01 gives below
                // zero, shown as 0, and settles the missions.
                float _result = BaseGame.mission[_index].type_goal-BaseGame.game_count[(int)MCOUNT_TYPE.TIME];
                if( _result <= 0 ) {
                    _result = 0;
                    Check_Mission( false );
                }
                BaseGame.mission[_index].label.text = Util_Game.Get_MissionSub( BaseGame.mission[_index].type, _result, 0 );
            }
        }
    }

    /// <summary>
    /// Refreshes progress text for a counted mission and settles missions when its goal is reached.
    /// Nothing happens when the type is not set or is already decided.
    /// </summary>
    public void Update_Mission_Other( MISSION_TYPE _type ) {
        if( Check_Set_Mission( _type ) ) {
            int _index = Index_Mission( _type );
            if( BaseGame.mission[_index].state == MISSION_STATE.PLAY ) {
                // Util.Index_Mission maps the mission type to its game_count index; it differs
                // from this class's slot lookup.
                float _resultsub = BaseGame.mission[_index].type_goal-BaseGame.game_count[Util.Index_Mission(_type)];
                float _resultnoset = BaseGame.game_count[Util.Index_Mission(_type)];
                // Progress shown is capped at the goal; e.g. goal 4000 with 4100 counted shows
                // 4000, and remaining 0 triggers Check_Mission.
                if( _resultnoset > BaseGame.mission[_index].type_goal ) {
                    _resultnoset = BaseGame.mission[_index].type_goal;
                }
                if( _resultsub <= 0 ) {
                    _resultsub = 0;
                    Check_Mission( false );
                }
                // The limited-distance mission shows how much is left; all others show progress
                // toward the goal.
                if( _type == MISSION_TYPE.S_DISTANCE_LIMITE ) {
                     BaseGame.mission[_index].label.text = Util_Game.Get_MissionSub( BaseGame.mission[_index].type, _resultsub, BaseGame.mission[_index].type_goal );
                } else {
                    BaseGame.mission[_index].label.text = Util_Game.Get_MissionSub( BaseGame.mission[_index].type, _resultnoset, BaseGame.mission[_index].type_goal ); 
                }
            }
        }
    }

    /// <summary>
    /// Decides PLAY missions from their counters and then shows a check or cross mark on every
    /// decided slot. _isgameend controls whether unmet goals fail and whether the success voice
    /// plays.
    /// </summary>
    public void Check_Mission( bool _isgameend ) {
        // When a time or distance limit is set, every PLAY mission is decided at once, even
        // mid-game; if both limits were set, the distance one is the slot treated as the limit.
        if( Check_Set_Mission( MISSION_TYPE.S_TIME_LIMITE ) || Check_Set_Mission( MISSION_TYPE.S_DISTANCE_LIMITE ) ) {
            for( int i = 0; i < 2; i++ ) {
                if( BaseGame.mission[i].state == MISSION_STATE.PLAY ) {
                    int _index = Index_Mission( MISSION_TYPE.S_TIME_LIMITE );
                    if( Check_Set_Mission( MISSION_TYPE.S_DISTANCE_LIMITE ) ) {
                        _index = Index_Mission( MISSION_TYPE.S_DISTANCE_LIMITE );
                    }
                    if( i == _index ) {
                        // The limit mission succeeds only while its counter is still strictly
                        // under the goal; reaching the goal fails it.
                        if( BaseGame.mission[i].type_goal > BaseGame.game_count[Util.Index_Mission(BaseGame.mission[i].type)] ) {
                            BaseGame.mission[i].state = MISSION_STATE.SUCCESS;
                        } else {
                            BaseGame.mission[i].state = MISSION_STATE.FAIL;
                        }
                    } else {
                        if( BaseGame.mission[i].type_goal <= BaseGame.game_count[Util.Index_Mission(BaseGame.mission[i].type)] ) {
                            BaseGame.mission[i].state = MISSION_STATE.SUCCESS;
                        } else {
                            BaseGame.mission[i].state = MISSION_STATE.FAIL;
                        }
                    }
                }
            }
        } else {
            // Without a limit, missions succeed as soon as the goal is reached, with the voice
            // only mid-game.
            for( int i = 0; i < 2; i++ ) {
                if( BaseGame.mission[i].type != 0 && BaseGame.mission[i].state == MISSION_STATE.PLAY ) {
                    if( BaseGame.mission[i].type_goal <= BaseGame.game_count[Util.Index_Mission(BaseGame.mission[i].type)] ) {
                        BaseGame.mission[i].state = MISSION_STATE.SUCCESS;
                        if( ! _isgameend ) {
                            BaseGame.sound.Play_MultySound( CM_SOUND.VOI_MISSION );
                        }
                    } else {
                        // An unmet goal fails only at game end; mid-game it stays in PLAY.
                        if( _isgameend ) {
                            BaseGame.mission[i].state = MISSION_STATE.FAIL;
                        }
                    }
                }
            }
        }

        for( int i = 0; i < 2; i++ ) {
            if( BaseGame.mission[i].state == MISSION_STATE.SUCCESS || BaseGame.mission[i].state == MISSION_STATE.FAIL ) {
                BaseGame.mission[i].mark.enabled = true;
                if( BaseGame.mission[i].state == MISSION_STATE.SUCCESS ) {
                    BaseGame.mission[i].mark.spriteName = "com_icon_check";
                    BaseGame.mission[i].mark.color = Util.Get_Color( 26, 215, 232 );
                } else {
                    BaseGame.mission[i].mark.spriteName = "com_icon_cross";
                    BaseGame.mission[i].mark.color = Util.Get_Color( 92, 96, 61 );
                }
            }
        }
    }

    /// <summary>
    /// True when enough missions succeeded: one success if a slot is S_NULL, otherwise both slots.
    /// </summary>
    public bool Check_MissionResult() {
        int _result = 0;
        for( int i = 0; i < 2; i++ ) {
            if( BaseGame.mission[i].state == MISSION_STATE.SUCCESS ) {
                _result++;
            }
        }
        if( Check_Set_Mission( MISSION_TYPE.S_NULL ) ) {
            if( _result > 0 ) {
                return true;
            }
        } else {
            if( _result > 1 ) {
                return true;
            }
        }
        return false;
    }
    #endregion

    /// <summary>
    /// Asks the pause panel to pause, only during GAME and when not already paused.
    /// </summary>
    public void Set_Pause() {
        if( BaseGame.game_state == GAME_STATE.GAME && ! BaseGame.isPause ) {
            Util.SendMessage_UiPanel( "01_game_pause", "Set_Pause" );
        }
    }

    #region Combo
    /// <summary>
    /// m_gamecombo is bound in Init_Game, so these forwards depend on it having run.
    /// </summary>
    public void Init_Combo() {
        m_gamecombo.Init_Combo();
    }

    public void Plus_Combo() {
        m_gamecombo.Plus_Combo();
    }
    #endregion

    #region Fever
    /// <summary>
    /// The fever length comes from the selected pet's id plus 700. Turning fever on fills the
    /// gauge; turning it off empties it.
    /// </summary>
    public void Set_FeverTime( bool _isSet ) {
        BaseGame.fever_cntMax = Util_Game.Get_PetFeverTime( ((int)BaseGame.sel_pet)+700 );
        if( _isSet ) {
            BaseGame.sound.Play_OneShot( CM_SOUND.VOI_SUPERTIME );
            BaseGame.fever_cnt = BaseGame.fever_cntMax;
            BaseGame.chrscript.Change_ChrState( CHR_STATE.FEVER_START );
        } else {
            BaseGame.fever_cnt = 0;
            // Checked before isfever is overwritten below, so the end state plays only when fever
            // was actually on.
            if( BaseGame.isfever ) {
                BaseGame.chrscript.Change_ChrState( CHR_STATE.FIVER_END );
            }
        }
        BaseGame.isfever = _isSet;
        BaseGame.gameui.Update_GaugeFever();
    }

    public void Set_FeverValue( float _value ) {
        BaseGame.fever_cnt = _value;
        BaseGame.gameui.Update_GaugeFever();
    }

    /// <summary>
    /// Drains fever by real frame time; when it drops below zero the fever ends and the activation
    /// count rises, capped at 9.
    /// </summary>
    public void Update_FeverTime() {
        if( BaseGame.isfever ) {
            BaseGame.fever_cnt -= Time.deltaTime;
            if( BaseGame.fever_cnt < 0 ) {
                Set_FeverTime( false );
                BaseGame.fever_active_cnt++;
                if( BaseGame.fever_active_cnt > 9 ) {
                    BaseGame.fever_active_cnt = 9;
                }
            }
            BaseGame.gameui.Update_GaugeFever();
        }
    }

    #endregion

    #region GameScore
    /// <summary>
    /// Handles a crash by name: it updates counters, combo and NPC score, grows the fever gauge
    /// outside fever, and plays the font and score effects. An unknown name gives only a fever gain
    /// of 1 and the effects.
    /// </summary>
    public void Set_GameScore( string _crashname ) {
        float _feverplus = 1;
        switch( _crashname ) {
            case "wall":
                _feverplus = BaseGame.fever_cntMax/10;
                Plus_Count( MCOUNT_TYPE.WALL, 1 );
                Plus_Combo();
                BaseGame.score_combo += instance.Get_ComboScore();
                break;
            case "ball":
                _feverplus = BaseGame.fever_cntMax/5;
                Plus_Count( MCOUNT_TYPE.TRAP, 1 );
                break;
            case "bomb_01":
                _feverplus = BaseGame.fever_cntMax/5;
                break;
            case "npc_body":
                _feverplus = BaseGame.fever_cntMax/5;
                Plus_Count( MCOUNT_TYPE.NPC, 1 );
                // The first NPC hit is worth 80 and later ones 40, since the counter was just
                // increased; both are scaled by the pet multiplier.
                BaseGame.score_npc += (int)((BaseGame.game_count[(int)MCOUNT_TYPE.NPC]==1?80:40)*Get_PetScore());
                break;

        }
        // Outside fever the gain is divided by activations plus one; e.g. max 10 on a wall gives
        // 1, and after two fevers 1/3. During fever the gauge is not fed.
        float _res = 1;
        if( ! BaseGame.isfever ) {
            if( BaseGame.fever_active_cnt > 0 ) {
                _res = _feverplus/(BaseGame.fever_active_cnt+1);
            } else {
                _res = _feverplus;
            }
            // A selected item slot 2 doubles the gain.
            if( Util_Game.Check_SelItem( 2 ) ) {
                Plus_Fever( _res*2 );
            } else {
                Plus_Fever( _res );
            }
        }
        BaseGame.effectfont.Set_FontEffect( true, BaseGame.chrscript.Get_Position(), true );
        BaseGame.effectfont.Set_ScoreEffect( BaseGame.chrscript.Get_Position(), instance.Get_ComboScore(), true );
    }

    /// <summary>
    /// Reaching the maximum clamps the gauge and starts fever, which refills it to the maximum.
    /// </summary>
    public void Plus_Fever( float _value ) {
        BaseGame.fever_cnt += _value;
        if( BaseGame.fever_cnt >= BaseGame.fever_cntMax ) {
            BaseGame.fever_cnt = BaseGame.fever_cntMax;
            Set_FeverTime( true );
        }
        BaseGame.gameui.Update_GaugeFever();
    }

    /// <summary>
    /// Base is 10 plus (combo+1)*5, times the pet multiplier, plus 10% per character item level.
    /// E.g. combo 3 gives 30, and level 2 adds int(30*0.2) = 6 for 36.
    /// </summary>
    public int Get_ComboScore() {
        int _value = (int)((10+(BaseGame.combo_cnt+1)*5)*Get_PetScore());
        int _level = Util_Game.Get_ChrItemlevel( BaseGame.sel_chr, 2 );
        if( _level > 0 ) {
            _value += (int)(_value *(0.1f*_level));
        }
        return _value;
    }

    /// <summary>
    /// Multiplier is 1 except for the TURTLE pet during fever, which uses its ability value at the
    /// pet's level.
    /// </summary>
    private float Get_PetScore() {
        float _result = 1;
        if( BaseGame.isfever ) {
            if( BaseGame.sel_pet == PET_TYPE.TURTLE ) {
                int _petlevel = Util_Game.Get_PetLevel( (int)BaseGame.sel_pet );
                _result = Util_Game.Get_Ability( (int)BaseGame.sel_pet+700, _petlevel );
            }
        }
        return _result;
    }
    #endregion

    #region Item Event
    /// <summary>
    /// The coin mission is refreshed here because Plus_Count's COIN case does not do it.
    /// </summary>
    public void Get_Coin( int _count ) {
        Plus_Count( MCOUNT_TYPE.COIN, _count );
        Plus_SCount( SGAME_DATA.COIN, _count );
        Update_Mission_Other( MISSION_TYPE.S_COIN );
    }

    /// <summary>
    /// Orbs update only the counter and the paired stats; no mission uses them here.
    /// </summary>
    public void Get_Orb( int _count ) {
        Plus_Count( MCOUNT_TYPE.ORB, _count );
        Plus_SCount( SGAME_DATA.ORB, _count );
    }
    #endregion



}
