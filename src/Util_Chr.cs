/*
 * Drives the selected hero through the static BaseGame.chrscript: warping, casting skills, giving
 * movement and jump offsets, and dressing its bone animation in equipped item textures.
 * Action_Skill calls Uset_GameSkill and spends a stored skill count only when that returns true,
 * then logs the use through Util_Game. Movement values depend on whether the hero is on the
 * forward layer, whether the big skill (slot 2) is active and whether the hero is in the DIE
 * state. Every method reads BaseGame.chrscript or BaseGame.sel_chr, so these must be set before
 * any call.
 */
using UnityEngine;

public class Util_Chr : MonoBehaviour
{
    public static void Action_Warp()
    {
        // No warp starts while the hero is dying or dead. In fever the fever warp state is used
        // instead of the jump warp.
        if (BaseGame.chrscript.Chr_State != CHR_STATE.DIE_IDLE && BaseGame.chrscript.Chr_State != CHR_STATE.DIE)      
        {
            if (BaseGame.isfever)
                BaseGame.chrscript.Change_ChrState(CHR_STATE.FEVER_WARP1);
            else
                BaseGame.chrscript.Change_ChrState(CHR_STATE.JUMP_WARP1);
        }
    }

    //캐릭터 스킬 //light,call,big,fire
    public static void Action_Skill(int _index)
    {
        // Outside the GAME state, no skill count is spent, nor when Uset_GameSkill refuses because
        // the skill is already active or the hero is dead.
        if (BaseGame.game_state == GAME_STATE.GAME && Uset_GameSkill(_index))
        {
            // The count belongs to the selected hero's data in Data_NetWork. The item-use record
            // is keyed 400 plus the slot, so slot 2 is logged as 402 with a count of 1.
            Data_NetWork.Instance.chr_data[BaseGame.sel_chr].skill_count[_index]--;
            Util_Game.Plus_GameUseItem(_index+ 400,1);
        }
    }
    public static bool Uset_GameSkill(int _index)
    {
        // Blocks a second use while the same skill is active, and any use while the hero is dying
        // or dead; false then, so nothing is spent.
        if (BaseGame.chrscript.Get_chrSkill(_index) 
            || BaseGame.chrscript.Chr_State == CHR_STATE.DIE_IDLE 
            || BaseGame.chrscript.Chr_State == CHR_STATE.DIE)
            return false;

        // Slot 0 acts through a state change to the wide punch, while slots 1 to 3 set a skill
        // flag. Each plays a sound offset from the hero's sound index by 35, 36, 37 and 34 in
        // turn.
        if (_index == 0)        //light
        {
            BaseGame.chrscript.Change_ChrState(CHR_STATE.SKILL_WIDEPUNCH);
            BaseGame.sound.Play_MultySound((CM_SOUND)(35 + Util_Game.Get_ChrSoundIndex(BaseGame.sel_chr)));
        }
        else if (_index == 1) //call
        {
            BaseGame.chrscript.Set_ActiveChrSkill(CHR_SKILL.CALL, true);
            BaseGame.sound.Play_MultySound((CM_SOUND)(36 + Util_Game.Get_ChrSoundIndex(BaseGame.sel_chr)));
        }
        else if (_index == 2)   //big
        {
            BaseGame.chrscript.Set_ActiveChrSkill(CHR_SKILL.BIG, true);
            BaseGame.sound.Play_MultySound((CM_SOUND)(37 + Util_Game.Get_ChrSoundIndex(BaseGame.sel_chr)));
        }
        else if (_index == 3)   //far_attack
        {
            BaseGame.chrscript.Set_ActiveChrSkill(CHR_SKILL.FAR_ATTACK, true);
            BaseGame.sound.Play_MultySound((CM_SOUND)(34 + Util_Game.Get_ChrSoundIndex(BaseGame.sel_chr)));
        }
        return true;
    }
   
     /// <summary>
     /// Returns the hero's extra move from a four-value table: 0.25 on the forward layer, or 0.35
     /// when big; 0.1 on the other layer, or 0.15 when big. In the DIE state the value is scaled by
     /// 0.4, e.g. 0.25 becomes 0.1. Slot 2 of Get_chrSkill is the same big skill that
     /// Uset_GameSkill turns on.
     /// </summary>
     public static float Get_ChrPlusMove()
    {   
        float _plusvalue = 0f;

        if (BaseGame.chrscript.Chr_ForWordLayer)
        {
            if (BaseGame.chrscript.Get_chrSkill(2))   //big
                _plusvalue = 0.35f;
            else
                _plusvalue = 0.25f;
        }
        else
        {
            if (BaseGame.chrscript.Get_chrSkill(2))   //big
                _plusvalue = 0.15f;
            else
                _plusvalue = 0.1f;
        }

        if (BaseGame.chrscript.Chr_State == CHR_STATE.DIE)
            _plusvalue *= 0.4f;

        return _plusvalue;
     }
   
    public static float Get_JumpathSpeed(JUMP_STATE _jumpstate)
     {
         float _speed = 0;
         // Each jump phase has a fixed negative speed, and INIT or any unlisted phase gives 0. Off
         // the forward layer the speed is scaled by 0.4, so UP gives -0.005 on the forward layer
         // and -0.002 elsewhere.
         switch (_jumpstate)
         {
             case JUMP_STATE.INIT:
                 _speed = 0;
                 break;
             case JUMP_STATE.UP:
                 _speed = -0.005f;
                 break;
             case JUMP_STATE.DOWN:
                 _speed = -0.002f;
                 break;
             case JUMP_STATE.SLOW_DOWN:
                 _speed = -0.0001f;
                 break;
         }

         if (!BaseGame.chrscript.Chr_ForWordLayer)
             _speed *= 0.4f;
         return _speed;
     }

    /// <summary>
    /// / 영웅 skin hero skin 
    /// </summary>

// part = 0;head, 1;tail, 2;hand, 3;foot

    public static void Set_ChrItem(SmoothMoves.BoneAnimation _animation)
    {
        // Walks the four equipment parts (0 head, 1 tail, 2 hand, 3 foot), reading each part's
        // level for the selected hero.
        for (int part = 0; part < 4; part++)
        {
            int item_level = Util_Game.Get_ChrItemlevel(BaseGame.sel_chr, part);

            if (item_level > 0)
            {
                // Groups item levels into sets of BaseGame.item_nextlevel. With a group size of 5,
                // levels 1–5 use set 1 and levels 6–10 use set 2, and that set number picks the
                // item textures.
                int set_level = (item_level - 1) / BaseGame.item_nextlevel + 1;

                switch (part)
                {
                    case 0://머리
                        // The head always swaps from the set-01 head texture to the chosen set's
                        // texture, and the item_head bone is then shown.
                        _animation.SwapTexture("item_set", string.Format("c{0:00}_item{1:00}_head", BaseGame.sel_chr, 1),
                            "item_set", string.Format("c{0:00}_item{1:00}_head", BaseGame.sel_chr, set_level));
                        _animation.HideBone("item_head", false);
                        break;
                    case 1://꼬리

                        // Names are built from the hero index padded to two digits, so for hero 3
                        // and set 2, "c03_normal_tail" under "hero" is replaced by
                        // "item02_normal_tail" under "item_set".
                        _animation.SwapTexture("hero", string.Format("c{0:00}_normal_tail",BaseGame.sel_chr), 
                            "item_set", string.Format("item{0:00}_normal_tail", set_level));
                        break;
                    case 2://손
                        // Each hand pose is swapped on its own. The normal pose takes the item's
                        // run texture, only the right hand has a damage pose, and the right
                        // punchA1 pose maps to the item's plain punch texture.
                        _animation.SwapTexture("hero", string.Format("c{0:00}_normal_handL", BaseGame.sel_chr),
                            "item_set", string.Format("item{0:00}_run_handL", set_level));

                        _animation.SwapTexture("hero", string.Format("c{0:00}_ready_handL", BaseGame.sel_chr),
                            "item_set", string.Format("item{0:00}_ready_handL", set_level));

                        _animation.SwapTexture("hero", string.Format("c{0:00}_kick_handL", BaseGame.sel_chr),
                            "item_set", string.Format("item{0:00}_kick_handL", set_level));

                        _animation.SwapTexture("hero", string.Format("c{0:00}_damage_handR", BaseGame.sel_chr),
                            "item_set", string.Format("item{0:00}_damage_handR", set_level));

                        _animation.SwapTexture("hero", string.Format("c{0:00}_skill01_handL", BaseGame.sel_chr),
                            "item_set", string.Format("item{0:00}_skill01_handL", set_level));
                        _animation.SwapTexture("hero", string.Format("c{0:00}_punchA2_handL", BaseGame.sel_chr),
                            "item_set", string.Format("item{0:00}_punchA2_handL", set_level));

                        _animation.SwapTexture("hero", string.Format("c{0:00}_normal_handR", BaseGame.sel_chr),
                            "item_set", string.Format("item{0:00}_run_handR", set_level));

                        _animation.SwapTexture("hero", string.Format("c{0:00}_ready_handR", BaseGame.sel_chr),
                            "item_set", string.Format("item{0:00}_ready_handR", set_level));

                        _animation.SwapTexture("hero", string.Format("c{0:00}_kick_handR", BaseGame.sel_chr),
                            "item_set", string.Format("item{0:00}_kick_handR", set_level));

                        _animation.SwapTexture("hero", string.Format("c{0:00}_skill01_handR", BaseGame.sel_chr),
                            "item_set", string.Format("item{0:00}_skill01_handR", set_level));
                        _animation.SwapTexture("hero", string.Format("c{0:00}_punchA1_handR", BaseGame.sel_chr),
                            "item_set", string.Format("item{0:00}_punch_handR", set_level));

                        break;
                    case 3://발

                        _animation.SwapTexture("hero", string.Format("c{0:00}_normal_footL", BaseGame.sel_chr),
                          "item_set", string.Format("item{0:00}_normal_footL", set_level));

                        _animation.SwapTexture("hero", string.Format("c{0:00}_kick_footL", BaseGame.sel_chr),
                            "item_set", string.Format("item{0:00}_kick_footL", set_level));

                        _animation.SwapTexture("hero", string.Format("c{0:00}_normal_footR", BaseGame.sel_chr),
                            "item_set", string.Format("item{0:00}_normal_footR", set_level));

                        _animation.SwapTexture("hero", string.Format("c{0:00}_kick_footR", BaseGame.sel_chr),
                           "item_set", string.Format("item{0:00}_kick_footR", set_level));
                        break;
                }
            }
            else
            {
                // With no item, the part returns to its base look: the head bone is hidden and the
                // other parts restore their bone textures, so a swap from an earlier call does not
                // stay.
                switch (part)
                {
                    case 0://머리
                        _animation.HideBone("item_head", true);
                        break;
                    case 1://꼬리
                        _animation.RestoreBoneTexture("r_tail");
                        break;
                    case 2://손
                        _animation.RestoreBoneTexture("c_hand_L");
                        _animation.RestoreBoneTexture("c_hand_R");
                        break;
                    case 3://발
                        _animation.RestoreBoneTexture("r_foot_L");
                        _animation.RestoreBoneTexture("r_foot_R");
                        break;
                }
            }         
        }
    }    
}
