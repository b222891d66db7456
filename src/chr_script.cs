/*
 * Runs the player character of a side-scrolling runner. Change_ChrState is the state machine: it
 * plays the animation for each state and applies its effects on game speed, camera, sound, fever,
 * death and revival. Update moves the ready states forward with BaseGame.game_state and chains
 * one-shot animations into their next state. LateUpdate ticks the energy, glide ("jump stay"),
 * shield, magnet, pet and skill timers, but only while the game state is GAME. FixedUpdate snaps
 * the character to the road by raycast and integrates jumps, unless it is flying on the pet during
 * fever. Init_Chr must run first, because it caches the transform and creates the skill arrays
 * that later code indexes. Hits and pickups arrive through the trigger delegate that Init_Chr
 * registers.
 */
using UnityEngine;

public class chr_script : MonoBehaviour
{
    
    /// <summary>
    /// Set during punch and kick states and cleared on run, jump, crash and death; Get_Power counts
    /// it as one of the reasons a hit does no damage.
    /// </summary>
    private bool m_isPower;

    /// <summary>
    /// Vertical phase of movement: INIT means grounded and snapped to the road, while UP, DOWN and
    /// SLOW_DOWN add m_gravity to m_jumpforce on each physics step.
    /// </summary>
    JUMP_STATE m_jumpstate;
    CHR_STATE m_state;

    Transform myTransform;
    Transform Chr_Parent;
    Transform Pet_Parent;

    /// <summary>
    /// True for the front lane. Each warp flips it, and it selects position, scale, camera zoom and
    /// jump strength.
    /// </summary>
    private bool m_forwordlayer = true;
    
    /// <summary>
    /// Indexed by (int)CHR_STATE, so the order must match the enum declaration order; a new state
    /// needs an entry at the same index. Several states share a clip name.
    /// </summary>
    private string[] ani_name = new string[] { "idle_A1", "idle_A1", "ready_A1", "run_A1", "punch_A1", "punch_A2", "kick_A1", "jump_warp_A1", "ready_A1", "jump_normal_A1", "jump_warp_A1", "jump_warp_A2", "jump_normal_A1", "jump_land_A1", "jump_warp_A1", "jump_warp_A2", "damage_A1", "die_A1", "skill_punch_A1", "skill_scream_A1", "skill_scream_A2"};

    /// <summary>
    /// Prefixes the clip with the selected character number, padded to two digits; for example
    /// sel_chr 3 with the entry "run_A1" gives "c03_run_A1".
    /// </summary>
    private string Get_AniName(CHR_STATE _type)
    {
        return string.Format("c{0:00}_{1}", BaseGame.sel_chr, ani_name[(int)_type]);
    }

    public CHR_STATE Chr_State
    {
        set { m_state = value; }
        get { return m_state; }
    }

    public bool Chr_Power
    {
        set { m_isPower = value; }
        get { return m_isPower; }
    }

    public bool Chr_Invincible
    {
        set { m_isInvincible = value; }
        get { return m_isInvincible; }
    }

    public bool Chr_JumpPress
    {
        set { m_isjumpPress = value; }
        get { return m_isjumpPress; }
    }

    public bool Chr_ForWordLayer
    {
        set { m_forwordlayer = value; }
        get { return m_forwordlayer; }
    }

    /// <summary>
    /// Caches the transform lazily so the position can be read even before Init_Chr has run.
    /// </summary>
    public Vector3 Get_Position()
    {
        if (myTransform == null)
            myTransform = this.transform;
        return myTransform.position;
    }

    /// <summary>
    /// The stronger check, used against cannon bombs and pedal balls: only invincibility or an
    /// active auto-attack skill counts, and a plain punch does not.
    /// </summary>
    public bool Get_PowerFull()
    {
        if (Chr_Invincible || m_isAutoAttack)
        {
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// The weaker check for ordinary obstacles: a punch or kick in progress is also enough.
    /// </summary>
    public bool Get_Power()
    {
        if (Chr_Power || Chr_Invincible || m_isAutoAttack)
        {
            return true;
        }
        else
            return false;
    }


    /// <summary>
    /// The getter scales the base speed by 10% per speed level below 5 and caps it at 1.5x from
    /// level 5 on, then adds 0.0001 per item level. For example, base 0.25 at level 2 gives 0.3,
    /// and item level 3 makes it 0.3003. The setter stores only the base.
    /// </summary>
    public float Chr_Speed
    {
        set { m_gamespeed = value; }
        get {
            float _value = 0;
            int _chrItemlevel = Util_Game.Get_ChrItemlevel(BaseGame.sel_chr, 3);

            if(BaseGame.gamespeed_level<5)
            {
                _value = m_gamespeed * (1+BaseGame.gamespeed_level*0.1f);
            }
            else
            {
                _value = m_gamespeed * 1.5f;
            }
            _value += _chrItemlevel * 0.0001f;
            return _value;
        }
    }

    /// <summary>
    /// Base speed, settable in the inspector; every speed assigned to BaseGame.gamespeed is derived
    /// from it through Chr_Speed.
    /// </summary>
    public float m_gamespeed = 0.25f;

    /// <summary>
    /// Resets the character for a new run. With _isSetUi false, the UI lookups and the energy,
    /// glide and shield setup are skipped, and those values keep what they held before.
    /// </summary>
    public void Init_Chr(bool _isSetUi)
    {
        m_chr_life = 1;
        Chr_JumpPress = false;

        Chr_ForWordLayer = true;
        Chr_Power = false;

        myTransform = this.transform;
        myTransform.localScale = Vector3.one;

        // The first call records the scene position as the start; later calls move the character
        // back to it. A zero vector means "not yet recorded".
        if (start_pos == Vector3.zero)
        {
            start_pos = new Vector3(myTransform.position.x, myTransform.position.y, myTransform.position.z);
        }
        else
        {
            myTransform.position = start_pos;
        }
        // Allocated once with four slots each and reused on later runs; Set_ActiveChrSkill(INIT)
        // further down fills them with fresh values.
        if (m_chrSkill == null)
        {
            m_chrSkill = new bool[4];
            m_Time_ChrSkill = new float[4];
            m_TimeMax_ChrSkill = new float[4];
        }
                

        if (_isSetUi)
        {
            // Runs only while the sprite array is still null, so the warning sprites are found and
            // the trigger delegate is registered only on the first call with _isSetUi.
            if (m_enurge_waring == null)
            {
                m_enurge_waring = new UISprite[3];
                m_enurge_waring[0] = GameObject.Find("game_gauge_main_fx1").GetComponent<UISprite>();
                m_enurge_waring[1] = GameObject.Find("game_gauge_main_fx2").GetComponent<UISprite>();
                m_enurge_waring[2] = GameObject.Find("game_gauge_main_fx3").GetComponent<UISprite>();

                hero_animation.RegisterColliderTriggerDelegate(Chr_CollderTriggerEvent);
            }

            if (Pet_Parent == null)
            {
                Chr_Parent = GameObject.Find("Chr_Control").GetComponent<Transform>();
                Pet_Parent = GameObject.Find("pivot").GetComponent<Transform>();
            }

            // Maximum energy comes from the character's level, and the run starts at full energy.
            int _chr_level = Util_Game.Get_Chrlevel(BaseGame.sel_chr);
            m_energe_Max = Util_Game.Get_ChrHp(BaseGame.sel_chr, _chr_level);
            m_energe = m_energe_Max;
            BaseGame.gameui.Update_EnergeGauge(m_energe, m_energe_Max);
            Set_EnergyWaring(false);


            // Glide stock starts at a maximum of 110 units, doubled to 220 when item 0 is
            // selected. Update_Jump spends one unit per physics step while gliding.
            m_jumpstay_Max = 110;
            if(Util_Game.Check_SelItem(0))
            {
                m_jumpstay_Max *= 2;
            }
            m_jumpstay = (int)m_jumpstay_Max;
            BaseGame.gameui.Update_JumpStay(m_jumpstay, m_jumpstay_Max);
            
            
            if(Util_Game.Check_SelItem(5)) // shield
            {
                Set_Shild(SHILD_TYPE.ITEM, 0);
            }
            else
            {
                Set_Shild(SHILD_TYPE.NONE, 0);
            }
        }

        // A selected dragon pet grants one free revival per run; DIE_IDLE clears the flag once it
        // is used.
        m_isDragonItem = false;
        if (BaseGame.sel_pet == PET_TYPE.DRAGONE)
            m_isDragonItem = true;

        BaseGame.isRevival = false;
        Chr_ForWordLayer = true;
        Set_ChrPosition(false);

        // Character 2 starts with the magnet on, and Update_Magnet never counts it down for that
        // character.
        if (BaseGame.sel_chr == 2)
        {
            Set_Magnet(true);
        }
        else
        {
            Set_Magnet(false);
        }
        // INIT clears every skill flag, reloads the skill durations and turns off the skill
        // colliders and effects.
        Set_ActiveChrSkill(CHR_SKILL.INIT, false);
        
        // Pet setting
        gamepet.Set_Pet(BaseGame.sel_pet);
        
        // Pet ability value, read from table id pet + 700 at the pet's level. Depending on the pet
        // it is used as a percentage (revival, refill, heal) or as shield seconds.
        m_petlevel = Util_Game.Get_PetLevel((int)BaseGame.sel_pet);
        m_petvalue = Util_Game.Get_Ability((int)BaseGame.sel_pet + 700, m_petlevel);

        Util_Chr.Set_ChrItem(hero_animation);

        Change_ChrState(CHR_STATE.READY_IDLE);
        // Change_ChrState returns early while the game is paused or ended, so this direct Play
        // still starts the idle clip in those cases.
        hero_animation.Play(Get_AniName(CHR_STATE.READY_IDLE));
    }

    public bool Get_chrSkill(int _index)
    {
        return m_chrSkill[_index];
    }

    /// <summary>
    /// The single entry point for state changes. Nothing changes while the game is paused or ended.
    /// Once in JUMP_WARP1, only JUMP_WARP2 is accepted, so hits, punches and landings cannot
    /// interrupt a warp. Several cases call back into this method, so a transition can end in a
    /// different state than the one requested.
    /// </summary>
    public void Change_ChrState(CHR_STATE _state)
    {
        if (BaseGame.isPause || BaseGame.isGameEnd)
            return;

        if(m_state == CHR_STATE.JUMP_WARP1)
        {
            if(_state != CHR_STATE.JUMP_WARP2)
                return;
        }
        m_state = _state;

        // DIE_IDLE plays nothing, so the last frame of the die animation stays on screen while a
        // revival or the results screen is decided.
        if (_state != CHR_STATE.DIE_IDLE)
            hero_animation.Play(Get_AniName(_state));

        switch (_state)
        {
            case CHR_STATE.IDLE:
                break;
            case CHR_STATE.READY_IDLE:
                BaseGame.gamespeed = 0;
                break;
            case CHR_STATE.READY:
                BaseGame.gamespeed = 0;
                camera_script.instance.Change_State(CAMERA_STATE.ZOOM_OUT);
                break;
            // Attacks turn power on and slow the game to 70% of the current speed. In the game
            // scene each attack costs 1 energy, unless item 1 is selected or skill slot 2 is
            // active.
            case CHR_STATE.PUNCH1:
            case CHR_STATE.PUNCH2:
            case CHR_STATE.KICK:
                Chr_Power = true;
                BaseGame.gamespeed = Chr_Speed*0.7f;
                if ((Application.loadedLevel == (int)SCENCE_TYPE.GAME)&&(Util_Game.Check_SelItem(1)==false)&&(m_chrSkill[2] == false))
                    Change_Energe(-1);
                break;
            case CHR_STATE.SKILL_WIDEPUNCH:
                Set_ActiveChrSkill(CHR_SKILL.NEAR_ATTACK, true);
                break;
            // The speed level rises only when RUN is entered. Level n moves up once the distance
            // reaches (n+1)*50; for example level 2 becomes 3 at distance 150. It stops rising at
            // 5.
            case CHR_STATE.RUN:
                if (Application.loadedLevel == (int)SCENCE_TYPE.GAME)
                {
                    if(BaseGame.gamespeed_level<5)
                    {
                        if (BaseGame.game_count[(int)MCOUNT_TYPE.DISTANCE] >= (BaseGame.gamespeed_level + 1) * 50)
                        {
                            BaseGame.gamespeed_level++;
                            BaseGame.effectfont.Set_SpeedEffect(true);
                        }
                    }
                }
                BaseGame.effectfont.Set_ChrEffect(CHR_EFFECT.NULL);
                Chr_Power = false;
                // Reads Chr_Speed after the possible level increase, so the new level applies
                // immediately.
                BaseGame.gamespeed = Chr_Speed;
                int chr_jumpstay = Util_Game.Get_ChrItemlevel(BaseGame.sel_chr, 1);
                // Glide refill per physics step while running: 0.1 plus 0.001 per item level, for
                // example 0.105 at level 5.
                m_jumpstay_plus = 0.1f+0.001f*chr_jumpstay;
                Set_JumpathData(JUMP_STATE.INIT);
                
                break;
            // With item 4, the game only stops here, and DIE_IDLE revives later. With item 3,
            // death becomes a full fever instead: m_chr_life -1 marks this rescue for the fever
            // end, and the item is consumed. Otherwise the death is played out.
            case CHR_STATE.DIE:
                if (Util_Game.Check_SelItem(4))
                {
                    BaseGame.gamespeed = 0;
                }
                else if (Util_Game.Check_SelItem(3))
                {
                    BaseGame.gamespeed = 0;
                    m_chr_life = -1;
                    Change_ChrState(CHR_STATE.FEVER_START);
                    Game_Mgmt.instance.Set_FeverValue(BaseGame.fever_cntMax);
                    Util_Game.Set_SelItem(3, false);
                    BaseGame.gameui.Init_UiGameItem();
                }
                else
                {
                    BaseGame.effectfont.Set_ChrEffect(CHR_EFFECT.INIT);
                    BaseGame.gamespeed = 0;
                    Chr_Power = false;
                    Set_JumpathData(JUMP_STATE.INIT);
                    camera_script.instance.Set_Shake(CAMERA_STATE.SHAKE_BIG);
                    BaseGame.sound.Play_MultySound(CM_SOUND.VOI_ABYO_DIE + Util_Game.Get_ChrSoundIndex(BaseGame.sel_chr));
                }
                
                break;
            // Reached when the die animation finishes. Rescues are tried in this order: revival
            // item at 50% energy, a one-time dragon pet revival at m_petvalue percent, a paid
            // revival offer if coins cover the price of item 599 and none was used this run, and
            // finally the results screen.
            case CHR_STATE.DIE_IDLE:
                if (Util_Game.Check_SelItem(4))
                {
                    Set_Revival(0.5f);
                    Util_Game.Set_SelItem(4, false);
                    BaseGame.gameui.Init_UiGameItem();
                }
                else if ((BaseGame.sel_pet == PET_TYPE.DRAGONE) && m_isDragonItem)
                {
                    Set_Revival(m_petvalue*0.01f);
                    m_isDragonItem = false;
                }
                else if ((Util_Game.Get_Coin() >= Util_Game.Get_ItemPrice(599))&&(! BaseGame.isRevival))
                {
                    BaseGame.gamecontrol.Change_GameState(GAME_STATE.GAME_REVIVAL);
                }
                else
                {
                    Set_Magnet(false);
                    BaseGame.gamecontrol.Change_GameState(GAME_STATE.GAME_RESULT);
                }
                break;
            // Counts the jump and gives an upward force; Process_ChrMove turns it into a landing
            // at the top of the arc.
            case CHR_STATE.JUMP_UP:
                if (Game_Mgmt.instance != null)
                    Game_Mgmt.instance.Plus_Count(MCOUNT_TYPE.JUMP, 1);
                BaseGame.sound.Play_MultySound(CM_SOUND.EFF_JUMP);
                Chr_Power = false;
                
                Set_JumpathData(JUMP_STATE.UP);
                break;
            case CHR_STATE.JUMP_LAND:
                Chr_Power = false;
                Set_JumpathData(JUMP_STATE.DOWN);
                break;
            // A hit slows the game to 60% of the current speed. If the character is airborne it
            // starts falling at once instead of still rising.
            case CHR_STATE.CRASH:
                Chr_Power = false;
                BaseGame.gamespeed = Chr_Speed*0.6f;
                if(m_jumpstate != JUMP_STATE.INIT)
                    Set_JumpathData(JUMP_STATE.DOWN);
                camera_script.instance.Set_Shake(CAMERA_STATE.SHAKE_SMALL);
                BaseGame.sound.Play_MultySound(CM_SOUND.VOI_ABYO_DAMAGE + Util_Game.Get_ChrSoundIndex(BaseGame.sel_chr));
                break;
            // Starts fever; Check_AnimationState moves on to FEVER_MOVE when this clip ends.
            case CHR_STATE.FEVER_START:
                BaseGame.sound.Play_OneShot(CM_SOUND.EFF_FEVER);
                BaseGame.sound.Play_MultySound(CM_SOUND.VOI_ABYO_FEVER + Util_Game.Get_ChrSoundIndex(BaseGame.sel_chr));
                Set_Fever(true);
                gamepet.Change_State(PET_STATE.APPEAR);

                
                Game_Mgmt.instance.Plus_Count(MCOUNT_TYPE.FEVER, 1);
                break;
            // The parent check makes this setup run once per fever. The character is put under the
            // pet pivot, the power collider is sized per pet (HAK gets a wider box further
            // forward), and speed doubles. The scale tween is stopped so it cannot overwrite the
            // scale set directly.
            case CHR_STATE.FEVER_MOVE:
                if(myTransform.parent != Pet_Parent)
                {
                    power_collider.enabled = true;
                    if (BaseGame.sel_pet == PET_TYPE.HAK)
                    {
                        power_collider.center = new Vector3(0.76f, -0.22f, 0f);
                        power_collider.size = new Vector3(0.2f, 0.9f, 0.4f);
                    }
                    else
                    {
                        power_collider.center = new Vector3(0.28f, -0.33f, 0f);
                        power_collider.size = new Vector3(0.13f, 0.9f, 0.4f);
                    }
                    BaseGame.gamespeed = Chr_Speed * 2f;
                    gamepet.Change_State(PET_STATE.MOVE);
                    myTransform.parent = Pet_Parent;
                    myTransform.localPosition = new Vector3(0, 0.2f, 0);
                    iTween.Stop(this.gameObject);
                    myTransform.localScale = Util_Game.Get_ChrScale(true, m_chrSkill[2]);
                    effect_sprite.Instance.Set_FixedEffect(FIXED_EFFEC.FEVER, true);
                }
                break;
            // Undoes the fever setup and puts the character back under its usual parent. After an
            // item 3 rescue (m_chr_life < 0), it is placed at the last-item position with no
            // shield. Otherwise it gets a timed shield: m_petvalue seconds with the crocodile pet,
            // 3 seconds with any other pet. A jump then drops it back onto the road.
            case CHR_STATE.FIVER_END:
                Set_Fever(false);
                power_collider.enabled = false;
                power_collider.center = new Vector3(0.4f, 0.2f, 0f);

                BaseGame.gamespeed = Chr_Speed * 1f;
                myTransform.parent = Chr_Parent;
                myTransform.localRotation = Quaternion.Euler(Vector3.zero);
                iTween.Stop(this.gameObject);
                myTransform.localScale = Util_Game.Get_ChrScale(Chr_ForWordLayer, m_chrSkill[2]);
                if (m_chr_life < 0)
                    Set_ChrPosition(true);
                else
                {
                    if (BaseGame.sel_pet == PET_TYPE.CROCODILE)
                        Set_Shild(SHILD_TYPE.TIME, m_petvalue);
                    else
                        Set_Shild(SHILD_TYPE.TIME, 3);
                }
                gamepet.Change_State(PET_STATE.INACTIVE);
                Change_ChrState(CHR_STATE.JUMP_UP);
                effect_sprite.Instance.Set_FixedEffect(FIXED_EFFEC.FEVER, false);
                break;
            case CHR_STATE.FEVER_WARP1:
                break;
            case CHR_STATE.FEVER_WARP2:
                // During fever, each warp swaps lanes while the pet carries the character.
                Chr_ForWordLayer = (Chr_ForWordLayer) ? false : true;
                gamepet.Change_State(PET_STATE.WARP);
                if (Game_Mgmt.instance != null)
                    Game_Mgmt.instance.Plus_Count(MCOUNT_TYPE.WARP, 1);
                break;
            // Starting a warp locks the state machine until JUMP_WARP2, as the guard at the top of
            // this method enforces.
            case CHR_STATE.JUMP_WARP1:
                Chr_Power = false;
                effect_sprite.Instance.Set_Effect(EFFECT_BLOCK.SKILL_WARP, myTransform.position, true);
                BaseGame.sound.Play_MultySound(CM_SOUND.EFF_WARF);
                break;
            case CHR_STATE.JUMP_WARP2:
                Chr_Power = false;
                effect_sprite.Instance.Set_Effect(EFFECT_BLOCK.SKILL_WARP, myTransform.position, true);
                // Swaps lanes, then places the character, zooms the camera and sets the scale for
                // the new lane.
                Chr_ForWordLayer = (Chr_ForWordLayer) ? false : true;
                if (m_chr_life < 0)
                    Set_ChrPosition(true);
                else
                    Set_ChrPosition(false);

                if (Chr_ForWordLayer)
                    camera_script.instance.Change_State(CAMERA_STATE.ZOOM_OUT);
                else
                    camera_script.instance.Change_State(CAMERA_STATE.ZOOM_IN);

                myTransform.localScale = Util_Game.Get_ChrScale(Chr_ForWordLayer, m_chrSkill[2]);
                if (Game_Mgmt.instance != null)
                    Game_Mgmt.instance.Plus_Count(MCOUNT_TYPE.WARP, 1);
                break;
        }
    }



    /// <summary>
    /// Turns fever on or off. Setting m_isfly stops FixedUpdate movement while the pet carries the
    /// character. When skill slot 2 is active, invincibility stays on even after fever ends, until
    /// that skill expires. The pet tick counter starts again from zero.
    /// </summary>
    private void Set_Fever(bool _isActive)
    {
        BaseGame.isfever = _isActive;
        m_isfly = _isActive;
        pet_value_count = 0;
        if (m_chrSkill[2] == false)
            Chr_Invincible = _isActive;
        else
        {
            Chr_Invincible = true;
        }
        BaseGame.bgcontrol.Set_SkyColor(BaseGame.bgcontrol.Get_SkyIndex(), true);

        if ((_isActive)&&(Application.loadedLevel != (int)SCENCE_TYPE.TUTORIAL))
        {
            Util.SendMessage_UiPanel("00_game_ready", "Show_Fever");
        }
    }

    /// <summary>
    /// An item shield cannot be replaced by a timed one, so picking up a protective item or ending
    /// fever keeps it. NONE also clears selected item 5, so an item shield that breaks does not
    /// come back. _time is used only for TIME.
    /// </summary>
    public void Set_Shild(SHILD_TYPE _type, float _time)
    {
        if ((m_shild == SHILD_TYPE.ITEM)&&(_type == SHILD_TYPE.TIME))
        {
            return;
        }

        m_shild = _type;
        switch (_type)
        {
            case SHILD_TYPE.NONE:
                m_Time_shild = 0;
                Util_Game.Set_SelItem(5, false);
                BaseGame.gameui.Init_UiGameItem();
                effect_sprite.Instance.Set_FixedEffect(FIXED_EFFEC.SHIELD, false);
                break;
            case SHILD_TYPE.TIME:
                Util_Game.Set_SelItem(5, true);
                BaseGame.gameui.Init_UiGameItem();
                m_Time_shild = _time;
                effect_sprite.Instance.Set_FixedEffect(FIXED_EFFEC.SHIELD, true);
                break;
            case SHILD_TYPE.ITEM:
                m_Time_shild = 0;
                Util_Game.Set_SelItem(5, true);
                BaseGame.gameui.Init_UiGameItem();
                effect_sprite.Instance.Set_FixedEffect(FIXED_EFFEC.SHIELD, true);
                break;
        }
    }
    /// <summary>
    /// Counts down only a timed shield; for example a 5-second pickup is removed about 5 seconds of
    /// GAME-state frames later.
    /// </summary>
    private void Update_TimeShild()
    {
        if (m_shild != SHILD_TYPE.TIME)
            return;
        
        m_Time_shild -= Time.deltaTime;
        if(m_Time_shild<=0)
        {
            m_Time_shild = 0;
            Set_Shild(SHILD_TYPE.NONE, 0);
        }
    }

    /// <summary>
    /// Front lane: start x and y -0.1, at the start z, or one unit closer (z - 1) when _islastitem
    /// is true. Back lane: the current x is kept, with y 0.35 and z 4.98, or z 4 when _islastitem
    /// is true.
    /// </summary>
    private void Set_ChrPosition(bool _islastitem)
    {
        if(Chr_ForWordLayer)
        {
            if (_islastitem)
                myTransform.position = new Vector3(start_pos.x, -0.1f, start_pos.z-1);
            else
            {
                myTransform.position = new Vector3(start_pos.x, -0.1f, start_pos.z);
            }
        }            
        else
        {
            if (_islastitem)
                myTransform.position = new Vector3(myTransform.position.x, 0.35f, 4);
            else
                myTransform.position = new Vector3(myTransform.position.x, 0.35f, 4.98f);
        }
    }

    /// <summary>
    /// Moves READY_IDLE to READY to RUN in step with BaseGame.game_state, at most one step per
    /// frame.
    /// </summary>
    private void Check_ChrState()
    {
        
        switch (m_state)
        {
            case CHR_STATE.READY_IDLE:
                
                if (BaseGame.game_state == GAME_STATE.GAME_READY)
                {
                    Change_ChrState(CHR_STATE.READY);
                }
                break;
            case CHR_STATE.READY:
                
                if (BaseGame.game_state == GAME_STATE.GAME)
                {
                    Change_ChrState(CHR_STATE.RUN);
                }
                break;
        }
    }

    /// <summary>
    /// Handles one-shot states. When the clip stops playing, the next state is chosen: warps and
    /// fever chain forward, a death goes to DIE_IDLE, an action that ends mid-fall goes to
    /// JUMP_LAND, and anything else goes back to RUN.
    /// </summary>
    public void Check_AnimationState()
    {
        // Animation Control.
        bool _ischeckstate = false;


        switch (m_state)
        {
            case CHR_STATE.PUNCH1:
            case CHR_STATE.PUNCH2:
            case CHR_STATE.KICK:
            case CHR_STATE.FEVER_START:
            case CHR_STATE.FEVER_WARP1:
            case CHR_STATE.FEVER_WARP2:
            case CHR_STATE.JUMP_WARP1:
            case CHR_STATE.JUMP_WARP2:
            case CHR_STATE.CRASH:
            case CHR_STATE.DIE:
                _ischeckstate = true;
                break;
        }

        if (_ischeckstate)
        {
            string _aniname = Get_AniName(m_state);

            if (!hero_animation.IsPlaying(_aniname))
            {
                if (m_state == CHR_STATE.JUMP_WARP1)
                {
                    Change_ChrState(CHR_STATE.JUMP_WARP2);
                }
                else if (m_state == CHR_STATE.FEVER_WARP1)
                {
                    Change_ChrState(CHR_STATE.FEVER_WARP2);
                }
                else if (m_state == CHR_STATE.FEVER_WARP2)
                {
                    Change_ChrState(CHR_STATE.FEVER_MOVE);
                }
                else if (m_state == CHR_STATE.FEVER_START )
                {
                    Change_ChrState(CHR_STATE.FEVER_MOVE);
                }
                else if (m_state == CHR_STATE.DIE)
                {
                    Change_ChrState(CHR_STATE.DIE_IDLE);
                }
                else if (m_jumpstate == JUMP_STATE.DOWN)
                {
                    Change_ChrState(CHR_STATE.JUMP_LAND);
                }
                else
                {
                    Change_ChrState(CHR_STATE.RUN);
                }
            }
        }
    }



    /// <summary>
    /// UP starts with a force of 0.07 per physics step, or 0.028 in the back lane (0.07 * 0.4).
    /// Every other phase starts with zero force. The per-step gravity for the phase comes from
    /// Util_Chr.
    /// </summary>
    private void Set_JumpathData(JUMP_STATE _jumpstate)
    {
        
        switch (_jumpstate)
        {
            case JUMP_STATE.UP:
                m_jumpforce = 0.07f;
                if (Chr_ForWordLayer == false)
                    m_jumpforce *= 0.4f;
                break;
            case JUMP_STATE.INIT:
            case JUMP_STATE.DOWN:
            case JUMP_STATE.SLOW_DOWN:
                m_jumpforce = 0;
                break;
        }
        m_gravity = Util_Chr.Get_JumpathSpeed(_jumpstate);
        m_jumpstate = _jumpstate;
    }

    /// <summary>
    /// Casts down from the character, as far as its height, against the road layer only. On a hit,
    /// the standing height is the hit point plus 95% of that height.
    /// </summary>
    private void Process_ChrMove()
    {
        if (myTransform == null)
            return;
        if (m_state == CHR_STATE.DIE_IDLE)
            return;
        
        float _slideMoveY = 0f;
        bool _isRoad = false;
        float _chr_height = Util_Chr.Get_ChrPlusMove();
        int _layerMask = 1 << LayerMask.NameToLayer("Road_Layer");

        if (Physics.Raycast(myTransform.position, Vector3.down, out m_hit, _chr_height, _layerMask))
        {
            
            _isRoad = true;
            m_roadposy = m_hit.point.y + _chr_height*0.95f;
        }


        if (m_jumpstate == JUMP_STATE.INIT)
        {
            if (_isRoad)
            {
                if(m_roadposy != myTransform.position.y)
                    myTransform.position = new Vector3(myTransform.position.x, m_roadposy, myTransform.position.z);
            }
            else
            {
                if (m_state == CHR_STATE.DIE)
                    _slideMoveY = -0.03f;
                else
                    _slideMoveY = -0.001f;
                myTransform.Translate(new Vector3(0, _slideMoveY, 0));
                if (m_state != CHR_STATE.JUMP_LAND && m_state != CHR_STATE.IDLE
                    && m_state != CHR_STATE.DIE && m_state != CHR_STATE.PUNCH1 && m_state != CHR_STATE.PUNCH2 && m_state != CHR_STATE.KICK)
                {
                    Change_ChrState(CHR_STATE.JUMP_LAND);
                    
                }
            }
        }
        else
        {
            // Airborne: gravity is added to the force, and the force is the displacement for this
            // step. Translate moves in the character's own space.
            m_jumpforce += m_gravity;
            _slideMoveY = m_jumpforce;

            if (m_jumpstate == JUMP_STATE.UP)
            {
                // At the top of the arc, when the force turns negative, it switches to landing.
                // During an attack, only the phase changes to DOWN, so the attack clip can finish;
                // Check_AnimationState then picks JUMP_LAND.
                if (m_jumpforce < 0)
                {
                    if (m_state != CHR_STATE.PUNCH1 && m_state != CHR_STATE.PUNCH2 && m_state != CHR_STATE.KICK)
                    {
                        Change_ChrState(CHR_STATE.JUMP_LAND);
                    }
                    else
                    {
                        Set_JumpathData(JUMP_STATE.DOWN);
                    }
                }


            }
            else if ((m_jumpstate == JUMP_STATE.DOWN)|| (m_jumpstate == JUMP_STATE.SLOW_DOWN))
            {

                // Because the ray only reaches one character height, touching down happens within
                // that distance of the road. Entering RUN resets the phase to INIT, and the snap
                // happens on the next step.
                if (_isRoad)
                {
                    if (BaseGame.game_state == GAME_STATE.GAME_READY)
                    {
                        if (m_state != CHR_STATE.READY)
                            Change_ChrState(CHR_STATE.READY);
                    }
                    else if (m_state != CHR_STATE.PUNCH1 && m_state != CHR_STATE.PUNCH2 && m_state != CHR_STATE.KICK)
                    {
                        Change_ChrState(CHR_STATE.RUN);
                    }
                    
                    _slideMoveY = 0;
                }
            }
            if (_slideMoveY != 0)
                myTransform.Translate(new Vector3(0, _slideMoveY, 0));
        }
    }
    /// <summary>
    /// Recomputed each time RUN is entered; Update_Jump adds it to the glide stock on each physics
    /// step while running.
    /// </summary>
    float m_jumpstay_plus = 0.1f;
    
    /// <summary>
    /// Update handles state and animation changes, LateUpdate the timers, and FixedUpdate movement;
    /// all three stop while paused or once the game has ended.
    /// </summary>
    void Update()
    {
        if (BaseGame.isPause || BaseGame.isGameEnd)
            return;


        Check_ChrState();
        Check_AnimationState();
    }

    void LateUpdate()
    {
        if (BaseGame.isPause || BaseGame.isGameEnd)
            return;

        // The timers only advance in the GAME state, so skills, shield, magnet, pet effects and
        // healing freeze during the ready, revival and result states.
        if (BaseGame.game_state == GAME_STATE.GAME)
        {
            Update_Magnet();
            Update_ChrSkill();
            Update_PetAttribute();
            Update_TimeShild();
            Update_EnergyChange();
        }
    }

    void FixedUpdate()
    {
        if (BaseGame.isPause || BaseGame.isGameEnd)
            return;

        // While flying in fever, the pet carries the character, so neither road snapping nor jump
        // input is processed.
        if(m_isfly == false)
        {
            Process_ChrMove();
            Update_Jump();
        }
    }

    /// <summary>
    /// Holding the jump button starts a jump from RUN or SKILL_WIDEPUNCH, and also from READY when
    /// the tutorial allows it. Holding while falling in JUMP_LAND switches to a slow glide, which
    /// spends one unit of stock per physics step until the stock is empty. Releasing the button
    /// makes the character fall normally. While running, the stock refills.
    /// </summary>
    private void Update_Jump()
    {
        if (Chr_JumpPress)
        {
            if ((m_state == CHR_STATE.RUN)||(m_state == CHR_STATE.SKILL_WIDEPUNCH)||(Util.Check_TutorialAction(CHR_STATE.JUMP_UP)&&((m_state == CHR_STATE.RUN)||(m_state == CHR_STATE.READY))))
            {
                Change_ChrState(CHR_STATE.JUMP_UP);
            }else if (m_state == CHR_STATE.JUMP_LAND)
            {
                if(m_jumpstate != JUMP_STATE.SLOW_DOWN)
                {
                    if (m_jumpstay>0)
                    {
                        Set_JumpathData(JUMP_STATE.SLOW_DOWN);
                    }
                }
                else
                {
                    if (m_jumpstay > 0)
                    {
                        Change_JumpStay(-1);
                        if (Game_Mgmt.instance != null)
                            Game_Mgmt.instance.Plus_Count(MCOUNT_TYPE.JUMPSTAY, Time.deltaTime);
                    }
                    else
                    {
                        Set_JumpathData(JUMP_STATE.DOWN);
                    }

                }
            }            
        }
        else
        {
            if (m_state == CHR_STATE.JUMP_LAND)
            {
                if (m_jumpstate != JUMP_STATE.DOWN)
                {
                    Set_JumpathData(JUMP_STATE.DOWN);
                }
            }
            else if (m_state == CHR_STATE.RUN)
            {
                // Refill example: with the default 0.1 per step, a stock emptied from 110 needs
                // 1100 running steps to fill again; Change_JumpStay clamps any overshoot.
                if (m_jumpstay < m_jumpstay_Max)
                {
                    Change_JumpStay(m_jumpstay_plus);
                }
            }
        }
    }

    /// <summary>
    /// Outside the tutorial, picks PUNCH1, PUNCH2 or KICK at random; Range(0, 3) gives 0 to 2, so
    /// these three enum values must be consecutive. No attack is allowed while dead or in fever.
    /// The tutorial allows only PUNCH1, and only when it asks for it.
    /// </summary>
    public void Action_Punch()
    {
        if (BaseGame.isTutorial)
        {
            if(Util.Check_TutorialAction(CHR_STATE.PUNCH1))
            {
                Change_ChrState(CHR_STATE.PUNCH1);
            }
        }
        else if ((m_state != CHR_STATE.DIE) && (m_state != CHR_STATE.DIE_IDLE) && (BaseGame.isfever == false))
        {
            Change_ChrState(CHR_STATE.PUNCH1 + UnityEngine.Random.Range(0, 3));
        }
    }

    /// <summary>
    /// Only sets the held flag; the jump itself happens in the next FixedUpdate. In FEVER_MOVE the
    /// flag is set, but Update_Jump does not run until flying ends.
    /// </summary>
    public void Action_Jump_Up()
    {
        if (BaseGame.isTutorial)
        {
            if (Util.Check_TutorialAction(CHR_STATE.JUMP_UP))
            {
                if ((m_state == CHR_STATE.JUMP_LAND) || (m_state == CHR_STATE.RUN)||(m_state == CHR_STATE.READY))
                {
                    Chr_JumpPress = true;
                }
            }
        }
        else if ((m_state == CHR_STATE.RUN) || (m_state == CHR_STATE.JUMP_LAND) || (m_state == CHR_STATE.SKILL_WIDEPUNCH)||(m_state == CHR_STATE.FEVER_MOVE))
        {
            Chr_JumpPress = true;
        }
    }

    public void Action_Jump_Down()
    {
        Chr_JumpPress = false;
    }

    /// <summary>
    /// The four skill buttons pass slots 0 to 3 on to Util_Chr.Action_Skill.
    /// </summary>
    public void Action_Skill_1()
    {
        Util_Chr.Action_Skill(0);
    }

    public void Action_Skill_2()
    {
        Util_Chr.Action_Skill(1);
    }

    public void Action_Skill_3()
    {
        Util_Chr.Action_Skill(2);
    }

    public void Action_Skill_4()
    {
        Util_Chr.Action_Skill(3);
    }

    /// <summary>
    /// For any skill other than INIT, the flag is stored at the skill's enum value, so those values
    /// must lie between 0 and 3 to match the arrays, and the skill UI refreshes when a skill turns
    /// off. Activating a skill also resets its timer to the full duration.
    /// </summary>
    public void Set_ActiveChrSkill(CHR_SKILL _skill,  bool _isActive)
    {
    
        if (_skill != CHR_SKILL.INIT)
        {
            m_chrSkill[(int)_skill] = _isActive;
            if(_isActive == false)
                BaseGame.gameui.Init_UiGameSkill();
        }
        switch (_skill)
        {
            // Durations come from table ids 400 to 403 at each skill's level, and every timer
            // starts full.
            case CHR_SKILL.INIT:
                int _skilllevel;
                int _skillindex;
                for(int i=0; i<4; i++)
                {
                    _skilllevel = Util_Game.Get_ChrSkilllevel(BaseGame.sel_chr, i);
                    _skillindex = i+400;
                    m_chrSkill[i] = false;
                    m_TimeMax_ChrSkill[i] = Util_Game.Get_SkillUseTime(_skillindex, _skilllevel);
                    m_Time_ChrSkill[i] = m_TimeMax_ChrSkill[i];
                }
                
                m_isAutoAttack = false;
                power_collider.enabled = false;
                break_collider.enabled = false;
                BaseGame.effectfont.Set_ChrEachEffect(CHR_EFFECT.KWANG_ATTACK, false);
                effect_sprite.Instance.Set_FixedEffect(FIXED_EFFEC.SKILL_HAND1, false);
                break;
            case CHR_SKILL.NEAR_ATTACK:
                
                // Near attack widens the power collider in front of the character and enables
                // auto-attack, which makes Get_Power and Get_PowerFull true.
                if(_isActive)
                {
                    power_collider.center = new Vector3(0.4f, 0.2f, 0f);
                    power_collider.size = new Vector3(0.4f, 0.6f, 0.4f);
                    m_Time_ChrSkill[(int)_skill] = m_TimeMax_ChrSkill[(int)_skill];
                    BaseGame.effectfont.Set_ChrEachEffect(CHR_EFFECT.KWANG_ATTACK, true);
                    
                }
                else
                {
                    BaseGame.effectfont.Set_ChrEachEffect(CHR_EFFECT.KWANG_ATTACK, false);
                }
                power_collider.enabled = _isActive;
                m_isAutoAttack = _isActive;
                break;
            // The call skill starts fever time, and its duration becomes the fever maximum instead
            // of the table value.
            case CHR_SKILL.CALL:
                if (_isActive)
                {
                    Game_Mgmt.instance.Set_FeverTime(true);
                    m_TimeMax_ChrSkill[(int)_skill] = BaseGame.fever_cntMax;
                    m_Time_ChrSkill[(int)_skill] = m_TimeMax_ChrSkill[(int)_skill];
                }
                break;
            case CHR_SKILL.FAR_ATTACK:
                if (_isActive)
                {
                    m_Time_ChrSkill[(int)_skill] = m_TimeMax_ChrSkill[(int)_skill];
                    effect_sprite.Instance.Set_FixedEffect(FIXED_EFFEC.SKILL_HAND1, true);
                }
                else
                {
                    effect_sprite.Instance.Set_FixedEffect(FIXED_EFFEC.SKILL_HAND1, false);
                }
                    
                m_isAutoAttack = _isActive;
                break_collider.enabled = _isActive;
                break;
            // The big skill grants invincibility and grows the character with a one-second spring
            // tween. When it ends during fever, invincibility stays because fever still needs it,
            // and the front-lane scale is used because fever rides on the pet.
            case CHR_SKILL.BIG:
                if (_isActive)
                {
                    Chr_Invincible = true;
                    m_Time_ChrSkill[(int)_skill] = m_TimeMax_ChrSkill[(int)_skill];
                }
                else if (BaseGame.isfever == false)
                {
                    Chr_Invincible = false;
                }
                if (BaseGame.isfever)
                {
                    iTween.ScaleTo(this.gameObject, iTween.Hash("scale", Util_Game.Get_ChrScale(true, _isActive), "time", 1, "easeType", iTween.EaseType.spring));
                }
                else
                {
                    iTween.ScaleTo(this.gameObject, iTween.Hash("scale", Util_Game.Get_ChrScale(Chr_ForWordLayer, _isActive), "time", 1, "easeType", iTween.EaseType.spring));
                }
                break;
        }
    }

    /// <summary>
    /// Each active skill's timer runs down by frame time. Once it drops below zero, the skill is
    /// turned off; otherwise its gauge is updated.
    /// </summary>
    void Update_ChrSkill()
    {
        for (int i = 0; i < 4; i++)
        {
            if (m_chrSkill[i] == false)
                continue;
            m_Time_ChrSkill[i] -= Time.deltaTime;

            
            

            if (m_Time_ChrSkill[i] < 0)
            {
                Set_ActiveChrSkill((CHR_SKILL)i, false);
            }
            else
            {
                BaseGame.gameui.Update_GaugeSkill(i, m_Time_ChrSkill[i], m_TimeMax_ChrSkill[i]);
            }
        
            // While active, the attack collider's local position alternates each frame between
            // zero and 0.01 up. This also happens on the frame the skill turns off.
            switch ((CHR_SKILL)i)
            {
                case CHR_SKILL.NEAR_ATTACK:
                    if (power_collider.transform.localPosition != Vector3.zero)
                    {
                        power_collider.transform.localPosition = Vector3.zero;
                    }
                    else
                    {
                        power_collider.transform.localPosition = new Vector3(0, 0.01f, 0);
                    }
                    break;
                case CHR_SKILL.FAR_ATTACK:
                    if (break_collider.transform.localPosition != Vector3.zero)
                    {
                        break_collider.transform.localPosition = Vector3.zero;
                    }
                    else
                    {
                        break_collider.transform.localPosition = new Vector3(0, 0.01f, 0);
                    }
                    break;
            }
        }
    }

    void Update_PetAttribute()
    {
        if(BaseGame.isfever)
        {
            // The counter resets to zero instead of subtracting, so any time past 0.95 is dropped
            // at each tick. Example: HAK with m_petvalue 5 and a glide maximum of 110 refills 5.5
            // units per tick.
            pet_value_count += Time.deltaTime;

            // Pet effects trigger about once per second of fever: the crane refills m_petvalue
            // percent of the glide maximum, and the tiger heals m_petvalue percent of the energy
            // maximum.
            if(pet_value_count>=0.95f)
            {
                pet_value_count = 0;
                switch(BaseGame.sel_pet)
                {
                    case PET_TYPE.HAK:
                        Change_JumpStay(Get_JumpStayMax() * m_petvalue * 0.01f);
                        break;
                    case PET_TYPE.TIGER:
                        Change_Energe(m_energe_Max * m_petvalue * 0.01f);
                        break;
                }
            }
        }
    }


    /// <summary>
    /// Turning the magnet on sets a 10-second timer; a second pickup restarts it at 10 rather than
    /// adding to it. Turning it off also disables its collider and effect.
    /// </summary>
    public void Set_Magnet(bool _isActive)
    {
        m_ismagnet = _isActive;

        magnet_collider.enabled = _isActive;

        if (m_ismagnet)
        {
            m_Time_magnet = 10;
            effect_sprite.Instance.Set_FixedEffect(FIXED_EFFEC.MAGNET, true);
        }
        else
        {
            m_Time_magnet = 0;
            effect_sprite.Instance.Set_FixedEffect(FIXED_EFFEC.MAGNET, false);
        }
            
    }
    /// <summary>
    /// Character 2 keeps the magnet with no time limit. While the magnet is on, its collider
    /// alternates each frame between zero and 0.01 up, like the skill colliders.
    /// </summary>
    private void Update_Magnet()
    {
        if (m_ismagnet == false)
            return;

        if (BaseGame.sel_chr != 2)
        {
            m_Time_magnet -= Time.deltaTime;
            if (m_Time_magnet < 0)
            {
                Set_Magnet(false);
            }
        }


        if (magnet_collider.transform.localPosition != Vector3.zero)
        {
            magnet_collider.transform.localPosition = Vector3.zero;
        }
        else
        {
            magnet_collider.transform.localPosition = new Vector3(0, 0.01f, 0);
        }
    }

    public float Get_JumpStayMax()
    {
        return m_jumpstay_Max;
    }

    public float Get_JumpStay()
    {
        return m_jumpstay;
    }

    /// <summary>
    /// Adds the amount (negative to spend) and clamps the result to [0, maximum]. The UI is updated
    /// on every call.
    /// </summary>
    public void Change_JumpStay(float _plus)
    {
        m_jumpstay += _plus;
        if (m_jumpstay > m_jumpstay_Max)
        {
            m_jumpstay = m_jumpstay_Max;
        }
        else if (m_jumpstay < 0)
        {
            m_jumpstay = 0;
        }
        BaseGame.gameui.Update_JumpStay(m_jumpstay, m_jumpstay_Max);
    }

    /// <summary>
    /// Turning the warning off hides the three sprites at once; turning it on leaves the sprites to
    /// Update_EnergyChange, which pulses them.
    /// </summary>
    void Set_EnergyWaring(bool _isActive)
    {
        if (_isActive == false)
        {
            for (int i = 0; i < m_enurge_waring.Length; i++)
                m_enurge_waring[i].alpha = 0;
        }

        m_isEnergyWaring = _isActive;
    }

    void Update_EnergyChange()
    {
        if(m_isEnergyWaring)
        {
            for (int i = 0; i < m_enurge_waring.Length; i++)
                m_enurge_waring[i].alpha = 0.2f + Mathf.Sin(Time.time*3) * 0.3f;
        }

        // 빨강이 치료.
        if(BaseGame.sel_chr == 1)
        {
            // Heals character 1 while in states from RUN through KICK in enum order, so this
            // relies on that ordering. Time builds up only while energy is below maximum. Every 7
            // seconds it restores 6% of the maximum, for example 6 out of 100. The delay is kept,
            // not reset, in other states.
            if ((m_state >= CHR_STATE.RUN) && (m_state <= CHR_STATE.KICK))
            {
                if (m_energe < m_energe_Max)
                {
                    hp_plus_Delay += Time.deltaTime;
                    if (hp_plus_Delay > 7f)
                    {
                        hp_plus_Delay = 0;
                        Change_Energe(Get_EnergeMax() * 0.06f);
                    }
                }
            }
        }
    }

    public float Get_EnergeMax()
    {
        return m_energe_Max;
    }

    /// <summary>
    /// Adds the value and clamps it. Reaching zero kills the character. At or below 20% of the
    /// maximum, the warning turns on; for example, with a maximum of 150 that is at 30 or less.
    /// Rising above 20% turns it off. The gauge is updated on every call.
    /// </summary>
    public void Change_Energe(float _value)
    {
        m_energe += _value;
        if (m_energe > m_energe_Max)
        {
            m_energe = m_energe_Max;
            
        }
        else if (m_energe <= 0)
        {
            m_energe = 0;
            Change_ChrState(CHR_STATE.DIE);
            if(m_isEnergyWaring)
                Set_EnergyWaring(false);
        }
        else if (m_energe <= m_energe_Max*0.2f)
        {
            if (m_isEnergyWaring == false)
                Set_EnergyWaring(true);
        }
        else if((m_energe>m_energe_Max*0.2f)&&(m_isEnergyWaring == true))
        {
            Set_EnergyWaring(false);
        }

        BaseGame.gameui.Update_EnergeGauge(m_energe, m_energe_Max);
    }
    
    /// <summary>
    /// Damage depends on the tag, with 20 as the default. GameEnd_Collier deals the full maximum,
    /// so it always kills. The crash state plays only if the character survives, and any hit resets
    /// the combo.
    /// </summary>
    private void Process_ChrCrash(string _tag)
    {
        float _plus_value = 20;

        switch (_tag)
        {
            case "wall":
                _plus_value = 30;
                break;
            case "ball":
                _plus_value = 50;
                break;
            case "canon_bomb":
                _plus_value = 40;
                break;
            case "npc_body":
                _plus_value = 20;
                break;
            case "GameEnd_Collier":
                _plus_value = m_energe_Max;
                break;
        }
        Change_Energe(-_plus_value);
        if (m_energe > 0)
            Change_ChrState(CHR_STATE.CRASH);

        Game_Mgmt.instance.Init_Combo();
    }

    /// <summary>
    /// Revives through a fever start. Energy goes back to the given fraction of its maximum (0.5
    /// with a maximum of 200 gives 100, since energy was 0), the fever gauge is filled to the same
    /// fraction, and the glide stock is filled to the top.
    /// </summary>
    public void Set_Revival(float _percent)
    {
        m_chr_life = 1;
        Change_ChrState(CHR_STATE.FEVER_START);
        Change_Energe(Get_EnergeMax() * _percent);
        BaseGame.gamespeed = Chr_Speed;
        Game_Mgmt.instance.Set_FeverValue(BaseGame.fever_cntMax * _percent);
        Change_JumpStay((int)Get_JumpStayMax());
    }

    /// <summary>
    /// Reacts only to ENTER events. A damage object is matched by tag first, then by name. Any
    /// other collider whose tag marks a pickup is handled in the pickup branch below.
    /// </summary>
    void Chr_CollderTriggerEvent(SmoothMoves.ColliderTriggerEvent triggerEvent)
    {
        if (triggerEvent.triggerType != SmoothMoves.ColliderTriggerEvent.TRIGGER_TYPE.ENTER || BaseGame.isPause || BaseGame.isGameEnd)
            return;
        if (Util.Check_DamageObj(triggerEvent.otherCollider.tag) || Util.Check_DamageObj(triggerEvent.otherCollider.name))
        {
            string _tag;
            if (Util.Check_DamageObj(triggerEvent.otherCollider.tag))
            {
                _tag = triggerEvent.otherCollider.tag;
            }
            else
            {
                _tag = triggerEvent.otherCollider.name;
            }
            bool _isDamage = false;
            switch (_tag)
            {
                case "GameEnd_Collier":
                    if ((m_state != CHR_STATE.FEVER_START)&&(m_state != CHR_STATE.DIE_IDLE)&&(m_state != CHR_STATE.DIE))
                        Process_ChrCrash(_tag);
                    break;
                case "canon_bomb":
                    if (! Get_PowerFull())
                        _isDamage = true;
                    break;
                case "ball":
                    if(NGUITools.FindInParents<game_trap>(triggerEvent.otherCollider.gameObject).m_isPedal)
                    {
                        if (! Get_PowerFull())
                            _isDamage = true;
                    }else if(! Get_Power())
                        _isDamage = true;
                    break;
                default:
                    if (! Get_Power())
                        _isDamage = true;
                    break;
            }
            
            
            // A shield absorbs the hit and is used up, whether it was an item shield or a timed
            // one. Skill slot 2 turns the hit into a 2% heal. Otherwise the crash is processed.
            if (_isDamage)
            {
                if (m_shild!=SHILD_TYPE.NONE)
                {
                    Set_Shild(SHILD_TYPE.NONE, 0);
                }
                else if (m_chrSkill[2])
                {
                    Change_Energe(Get_EnergeMax()*0.02f);
                }
                else
                {
                    Process_ChrCrash(_tag);
                    BaseGame.effectfont.Set_FontEffect(false, myTransform.position, true);
                }
            }
            else if (m_chrSkill[2] && _tag != "GameEnd_Collier")
            {
                Change_Energe(Get_EnergeMax() * 0.02f);
            }
        }
        else if (Util.Check_GetItemObj(triggerEvent.otherCollider.tag))
        {
            // The coin sound plays for every pickup type. Coin and orb rewards are given only
            // while Game_Mgmt.instance exists: silver 1, gold 10, jewel 20, orb 1 orb.
            BaseGame.sound.Play_MultySound(CM_SOUND.EFF_COIN);
            game_item _game_item = triggerEvent.otherCollider.gameObject.GetComponent<game_item>();
            switch (_game_item.Type)
            {
                case MAPITEM_TYPE.GAME_ITEM_SLIVER:
                case MAPITEM_TYPE.GAME_ITEM_GOLD:
                case MAPITEM_TYPE.GAME_ITEM_JEWEL:
                case MAPITEM_TYPE.GAME_ITEM_ORB:
                    if (Game_Mgmt.instance != null)
                    {
                        if(_game_item.Type == MAPITEM_TYPE.GAME_ITEM_SLIVER)
                        {
                            Game_Mgmt.instance.Get_Coin(1);
                            Util_Game.Plus_WCount(WCOUNT_TYPE.SLIVER_COIN, 1);
                        }
                        else if (_game_item.Type == MAPITEM_TYPE.GAME_ITEM_GOLD)
                        {
                            Game_Mgmt.instance.Get_Coin(10);
                            Util_Game.Plus_WCount(WCOUNT_TYPE.GOLD_COIN, 1);
                        }
                        else if (_game_item.Type == MAPITEM_TYPE.GAME_ITEM_JEWEL)
                        {
                            Game_Mgmt.instance.Get_Coin(20);
                        }
                        else if (_game_item.Type == MAPITEM_TYPE.GAME_ITEM_ORB)
                        {
                            Game_Mgmt.instance.Get_Orb(1);
                        }
                    }
                        
                    break;
                case MAPITEM_TYPE.GAME_ITEM_FEATHER:
                    // A feather refills 30% of the glide maximum, food restores 40 energy, and a
                    // protective item gives a 5-second shield unless an item shield is already on.
                    Change_JumpStay(Get_JumpStayMax()*0.3f);
                    Util_Game.Plus_WCount(WCOUNT_TYPE.FEATHER, 1);
                    break;
                case MAPITEM_TYPE.GAME_ITEM_MAGNET:
                    Set_Magnet(true);
                    Util_Game.Plus_WCount(WCOUNT_TYPE.MAGNET, 1);
                    break;
                case MAPITEM_TYPE.GAME_ITEM_FOOD:
                    Change_Energe(40);
                    Util_Game.Plus_WCount(WCOUNT_TYPE.FOOD, 1);
                    break;
                case MAPITEM_TYPE.GAME_ITEM_PROTECTIVE:
                    Set_Shild(SHILD_TYPE.TIME, 5);
                    break;

            }
            
        }
    }

    int m_petlevel;
    /// <summary>
    /// Holds the ability value from the table; it is read as a percentage or as seconds, depending
    /// on the pet.
    /// </summary>
    float m_petvalue;
    bool m_isEnergyWaring;
    /// <summary>
    /// 1 in normal play, and -1 after an item 3 rescue. It decides placement when fever ends and
    /// after a warp, and Set_Revival puts it back to 1.
    /// </summary>
    int m_chr_life;
    /// <summary>
    /// Seconds of fever since the last pet effect tick.
    /// </summary>
    float pet_value_count;
    /// <summary>
    /// Seconds counted toward character 1's next 7-second heal.
    /// </summary>
    float hp_plus_Delay;

    public game_pet gamepet;
    /// <summary>
    /// True during fever; FixedUpdate skips movement while it is set.
    /// </summary>
    public bool m_isfly = false;
    public bool m_isInvincible = false;

    public SmoothMoves.BoneAnimation hero_animation;
    bool m_isAutoAttack = false;
    bool m_isDragonItem = false;
    CHR_EFFECT m_autoAttackEffecf;
    bool m_ismagnet = false;

    SHILD_TYPE m_shild = SHILD_TYPE.NONE;


    UISprite[] m_enurge_waring;

    /// <summary>
    /// Four slots, indexed by the CHR_SKILL value; slot 2 is the one that also drives scale,
    /// invincibility and healing on hits.
    /// </summary>
    bool[] m_chrSkill;
    float[] m_Time_ChrSkill;
    float[] m_TimeMax_ChrSkill;
    float m_Time_magnet;
    float m_Time_shild;

    float m_energe;
    float m_energe_Max;
    /// <summary>
    /// Stored as a float because running refills it in fractions of a unit, while gliding spends
    /// whole units.
    /// </summary>
    float m_jumpstay;
    float m_jumpstay_Max;

    public BoxCollider magnet_collider;
    public BoxCollider break_collider;
    /// <summary>
    /// The power collider changes size and position between near attack and fever, and its center
    /// is reset when fever ends.
    /// </summary>
    public BoxCollider power_collider;

    bool m_isjumpPress = false;

    /// <summary>
    /// Vertical displacement for the next physics step; it becomes negative after the top of a
    /// jump.
    /// </summary>
    float m_jumpforce = 0;
    float m_gravity = 0;

    /// <summary>
    /// Standing height from the last raycast that hit the road.
    /// </summary>
    float m_roadposy;
    RaycastHit m_hit;
    /// <summary>
    /// Zero until the first Init_Chr records the scene position.
    /// </summary>
    Vector3 start_pos = Vector3.zero;
}
