/*
 * Drives the in-game flow as a state machine held in BaseGame. Change_GameState records the
 * previous state and lets Regame_state hide that state's UI. It then runs the new state's entry
 * action, and some entry actions chain straight into the next state, so Start moves through
 * GAME_CHECK, GAME_LOAD and GAME_INIT to GAME_MISSION in one call. Load_GameData caches scene
 * controllers into BaseGame fields that OnDestroy clears. The back, home and menu keys pause play
 * or raise the exit popup.
 */
using UnityEngine;

public class Game_Control : MonoBehaviour
{
    /// <summary>
    /// Registers only when no instance is set, so an earlier registration is kept.
    /// </summary>
    private void Awake()
    {
        if (BaseGame.gamecontrol == null)
        {
            BaseGame.gamecontrol = GetComponent<Game_Control>();
        }
    }

    private void Start()
    {
        if (BaseGame.gamecontrol == null)
        {
            BaseGame.gamecontrol = GetComponent<Game_Control>();
        }
        // Resetting to NULL first stops the same-state guard in Change_GameState from ignoring
        // GAME_CHECK when the static state still holds it.
        BaseGame.game_state = GAME_STATE.NULL;
        Change_GameState(GAME_STATE.GAME_CHECK);
    }

    private void OnDestroy()
    {
        Destroy_GameData();
    }

    /// <summary>
    /// A request for the current state returns at once, so entry actions never rerun for a repeated
    /// state.
    /// </summary>
    public void Change_GameState(GAME_STATE _game_state)
    {
        if (BaseGame.game_state == _game_state)
        {
            return;
        }

        BaseGame.regame_state = BaseGame.game_state;
        BaseGame.game_state = _game_state;
        // Exit handling for the old state runs before the new state's entry actions.
        Regame_state(BaseGame.regame_state);

        switch (_game_state)
        {
            case GAME_STATE.GAME_CHECK:
                Change_GameState(GAME_STATE.GAME_LOAD);
                break;
            case GAME_STATE.GAME_LOAD:
                // GAME_LOAD must come before GAME_INIT, because Init_Board creates chunk objects
                // through BaseGame.garbagecontrol and the other controllers used below are looked
                // up here.
                Load_GameData();
                camera_script.instance.Change_State(CAMERA_STATE.INIT);
                BaseGame.gameui.Show_GameUi();
                Change_GameState(GAME_STATE.GAME_INIT);
                break;
            case GAME_STATE.GAME_INIT:
                BaseGame.isGameEnd = false;
                camera_script.instance.Change_State(CAMERA_STATE.ACTIVE);
                if (BaseGame.sound.Play_MusicIsPlaying())
                {
                    BaseGame.sound.Stop_Music();
                }
                BaseGame.effectfont.Init_Effect();
                Game_Mgmt.instance.Init_Game(true);
                BaseGame.gameui.Init_GameUi();
                BaseGame.boardcontrol.Init_Board(true);
                BaseGame.bgcontrol.Set_GameStart();
                BaseGame.luckbagcontrol.Create_LuckBagList();
                Change_GameState(GAME_STATE.GAME_MISSION);
                break;
            case GAME_STATE.GAME_MISSION:
                Util.SendMessage_UiPanel("05_game_mission", "Init_MissionPopup");
                break;
            case GAME_STATE.GAME_REVIVAL:
                // Guests skip the revival offer and go straight to results.
                if (BaseGame.isGuest)
                {
                    Change_GameState(GAME_STATE.GAME_RESULT);
                }
                else
                {
                    BaseGame.sound.Play_Music(CM_SOUND.BGM_GAMEOVER, true);
                    Util.SendMessage_UiPanel("02_game_revival", "Init_Revival");
                    BaseGame.luckbagcontrol.Create_LuckBag();
                }
                break;
            case GAME_STATE.GAME_READY:
                Util.SendMessage_UiPanel("00_game_ready", "Show_Ready");
                break;
            case GAME_STATE.GAME:
                // Pick one of the two in-game music tracks at random
                BaseGame.sound.Play_Music(CM_SOUND.BGM_INGAME1 + Random.Range(0, 2), true);
                break;
            case GAME_STATE.GAME_RESULT:
                if (BaseGame.isGuest)
                {
                    Util.Next_Scenes(SCENCE_TYPE.TITLE);
                }
                else
                {
                    Util.SendMessage_UiPanel("03_game_result", "Init_Result");
                }
                break;
            case GAME_STATE.MENU_SCENE:
                // next_state tells the main menu scene which screen to open; both menu transitions
                // load the same scene.
                BaseGame.next_state = GAME_STATE.MENU_MAIN;
                Util.Next_Scenes(SCENCE_TYPE.MAIN_MENU);
                break;
            case GAME_STATE.WORLD_SCENE:
                BaseGame.next_state = GAME_STATE.WORLD_MAP;
                Util.Next_Scenes(SCENCE_TYPE.MAIN_MENU);
                break;
        }
    }

    /// <summary>
    /// Exit handling for the state being left; BaseGame.game_state already holds the new state
    /// here. The game UI stays up when results lead into GAME_INIT, or when play leads into results
    /// or revival.
    /// </summary>
    private void Regame_state(GAME_STATE _state)
    {
        switch (_state)
        {
            case GAME_STATE.GAME_RESULT:
                Util.SendMessage_UiPanel("03_game_result", "Hide_Result");
                if (BaseGame.game_state != GAME_STATE.GAME_INIT)
                {
                    Util.SendMessage_UiPanel("00_game_ui_panel", "Hide_GameUi");
                }
                break;
            case GAME_STATE.GAME:
                if (BaseGame.game_state != GAME_STATE.GAME_RESULT && BaseGame.game_state != GAME_STATE.GAME_REVIVAL)
                {
                    Util.SendMessage_UiPanel("00_game_ui_panel", "Hide_GameUi");
                }
                break;
            case GAME_STATE.GAME_READY:
                Util.SendMessage_UiPanel("00_game_ready", "Hide_Ready");
                break;
        }
    }

    private void Update()
    {
        Update_KeyButton();
    }

    private void Update_KeyButton()
    {
        // In GAME or GAME_READY the key pauses play and does nothing if already paused; in any
        // other state it opens the exit popup.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home) || Input.GetKeyDown(KeyCode.Menu))
        {
            if (BaseGame.game_state == GAME_STATE.GAME || BaseGame.game_state == GAME_STATE.GAME_READY)
            {
                if (!BaseGame.isPause)
                {
                    Game_Mgmt.instance.Set_Pause();
                }
            }
            else
            {
                menu_popup.instance.Set_Popup(MESSAGE_PSTATE.GAME_EXIT);
            }
        }
    }

    /// <summary>
    /// Each controller is looked up by object name only when its field is null. The board, garbage
    /// and effect controllers get their Local_Start call at that lookup.
    /// </summary>
    private void Load_GameData()
    {
        if (BaseGame.gameui == null)
        {
            BaseGame.gameui = GameObject.Find("00_game_ui_panel").GetComponent<game_ui>();
        }
        if (BaseGame.bgcontrol == null)
        {
            BaseGame.bgcontrol = GameObject.Find("Bg_Control").GetComponent<Bg_Control>();
        }
        if (BaseGame.boardcontrol == null)
        {
            BaseGame.boardcontrol = GameObject.Find("Board_Control").GetComponent<Board_Control>();
            BaseGame.boardcontrol.Local_Start();
        }
        if (BaseGame.garbagecontrol == null)
        {
            BaseGame.garbagecontrol = GameObject.Find("Garbage_Control").GetComponent<Garbage_Control>();
            BaseGame.garbagecontrol.Local_Start();
        }
        if (BaseGame.luckbagcontrol == null)
        {
            BaseGame.luckbagcontrol = GameObject.Find("LuckBag_Control").GetComponent<LuckBag_Control>();
        }
        if (BaseGame.effectfont == null)
        {
            BaseGame.effectfont = GameObject.Find("GameEffect_Manager").GetComponent<effect_font>();
            BaseGame.effectfont.Local_Start();
        }
    }

    /// <summary>
    /// Clearing these lets the next scene's Load_GameData find fresh controllers instead of keeping
    /// references to destroyed ones.
    /// </summary>
    private void Destroy_GameData()
    {
        BaseGame.gameui = null;
        BaseGame.bgcontrol = null;
        BaseGame.boardcontrol = null;
        BaseGame.garbagecontrol = null;
        BaseGame.luckbagcontrol = null;
        BaseGame.effectfont = null;
    }
}
