/*
 * Runs the main-menu scene as a state machine whose current and previous states live in BaseGame's
 * static fields. Change_MenuState saves the old state, has Regame_state hide the panel that state
 * showed, then messages the new state's panel. Several states call Change_MenuState again, so one
 * call can run a chain such as GAME_CHECK, MENU_INIT, NOTICE, MENU_MAIN. Start begins the chain at
 * GAME_CHECK, and Update turns the back, menu and home keys into pause, a return to the main menu,
 * or the exit popup.
 */
using UnityEngine;

public class Menu_Control : MonoBehaviour {
	void Awake(){
		// Only the first instance registers itself as the shared controller; a later copy leaves
		// the existing reference in place.
		if(BaseGame.menucontrol == null) BaseGame.menucontrol = GetComponent<Menu_Control>();
	}
	// Use this for initialization
	void Start () {
		// Setting NULL first makes GAME_CHECK record NULL as its previous state, which
		// Regame_state ignores, so nothing is hidden on entry.
		BaseGame.game_state = GAME_STATE.NULL;
		Change_MenuState(GAME_STATE.GAME_CHECK);
	}
	void OnDestroy(){
		BaseGame.menucontrol = null;
	}
	public void Change_MenuState(GAME_STATE _game_state){//메뉴 상태 변경
		// The old state must be saved before it is overwritten, and Regame_state runs after the
		// overwrite because its WORLD_MAP and STAGE_INFO cases read the new game_state.
		BaseGame.regame_state = BaseGame.game_state;
		BaseGame.game_state = _game_state;
		Regame_state(BaseGame.regame_state);
		switch(_game_state){
		case GAME_STATE.GAME_CHECK:	BaseGame.Init();//게임 시작시 데이터 설정
			if(BaseGame.next_state == GAME_STATE.WORLD_MAP){//stage info에서 넘어온 상태일 경우 바로 월드맵으로
				Util.SendMessage_UiPanel("12_menu_main","Hide_MainMenu");
				Change_MenuState(GAME_STATE.WORLD_MAP);
			}else Change_MenuState(GAME_STATE.MENU_INIT);
			break;
		case GAME_STATE.MENU_INIT:	//메뉴 초기 설정
			// Because the call recurses, the NOTICE and MENU_MAIN steps finish before
			// Init_WCountIndex runs.
			Change_MenuState(GAME_STATE.NOTICE);
			Util_Game.Init_WCountIndex();
			break;
		case GAME_STATE.NOTICE:
			if(Data_NetWork.Instance.noticedata == null){
				Change_MenuState(GAME_STATE.MENU_MAIN);
			}else{
				// The notice view opens once per run; while it is open the state stays NOTICE and
				// no move to MENU_MAIN happens here.
				if(Data_NetWork.Instance.noticedata.NT.Count > 0 && !BaseGame.isViewNotice) Util.SendMessage_UiPanel("52_menu_urlview","Init_UrlView");
				else Change_MenuState(GAME_STATE.MENU_MAIN);
				BaseGame.isViewNotice = true;
			}
			break;
		case GAME_STATE.MENU_MAIN:	//메뉴 메인 화면 셋팅
			Util.SendMessage_UiPanel("12_menu_main","Init_MainMenu");
			// Menu music is left running if it is already playing, so returning from another menu
			// panel does not restart the track.
			if(!BaseGame.sound.Play_MusicIsPlaying(CM_SOUND.BGM_MENU)){
				BaseGame.sound.Play_Music(CM_SOUND.BGM_MENU,true);
			}
			break;
		case GAME_STATE.MENU_CHR:	//캐릭터 선택 화면
			Util.SendMessage_UiPanel("14_menu_chr","Show_Chracter");
			break;
		case GAME_STATE.MENU_PET:
			Util.SendMessage_UiPanel("21_shop_pet","Show_Pet");

			break;
		case GAME_STATE.WORLD_MAP:	//스테이지 선택 화면
			// Coming back from STAGE_INFO, the world map is still shown, so it is neither shown
			// again nor is the music checked.
			if(BaseGame.regame_state != GAME_STATE.STAGE_INFO){//stage info에서 넘어오지 않았을 경우
				if(!BaseGame.sound.Play_MusicIsPlaying(CM_SOUND.BGM_MENU)){
					BaseGame.sound.Play_Music(CM_SOUND.BGM_MENU, true);
				}
				Util.SendMessage_UiPanel("30_world_map","Show_WorldMap");
			}
			break;
		case GAME_STATE.STAGE_INFO:
			Util.SendMessage_UiPanel("34_stage_info","Set_StageNow");
			break;
		case GAME_STATE.GAME_SCENE:	//게임 화면으로 넘어간다.
			Util.Next_Scenes(SCENCE_TYPE.GAME);
			break;
		}
	}
	private void Regame_state(GAME_STATE _state){//나가야 하는 panel 내리기.
		switch(_state){
		case GAME_STATE.MENU_MAIN:
			Util.SendMessage_UiPanel("12_menu_main","Hide_MainMenu");
			break;
		case GAME_STATE.MENU_CHR:
			Util.SendMessage_UiPanel("14_menu_chr","Hide_Chracter");
			break;
		case GAME_STATE.MENU_PET:
			Util.SendMessage_UiPanel("21_shop_pet","Hide_Pet");
			break;
		case GAME_STATE.WORLD_MAP:
			// The world map is hidden only when leaving for MENU_MAIN; other exits leave it on
			// screen.
			if(BaseGame.game_state == GAME_STATE.MENU_MAIN){//나갈 떄 menu_main 일 경우
				Util.SendMessage_UiPanel("30_world_map","Hide_WorldMap");
			}
			break;
		case GAME_STATE.STAGE_INFO:
			// Only these three targets hide the world map and the stage rank; any other target
			// leaves both panels as they are.
			if(BaseGame.game_state == GAME_STATE.GAME_LOAD || BaseGame.game_state == GAME_STATE.GAME_INIT || BaseGame.game_state == GAME_STATE.MENU_MAIN){
				Util.SendMessage_UiPanel("30_world_map","Hide_WorldMap");
				Util.SendMessage_UiPanel("34_stage_info","Hide_StageRank");
			}
			break;
		}
	}
	// Update is called once per frame
	void Update () {
		Update_KeyButton();
	}
	void Update_KeyButton(){
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu) || Input.GetKeyDown(KeyCode.Home)){
			// In play the key only pauses, and only if not already paused; elsewhere it first
			// returns to the main menu and on the main menu opens the exit popup.
			if(BaseGame.game_state == GAME_STATE.GAME || BaseGame.game_state == GAME_STATE.GAME_READY){
				if(BaseGame.isPause == false){
					Game_Mgmt.instance.Set_Pause();
				}
			}else if(BaseGame.game_state != GAME_STATE.MENU_MAIN) BaseGame.menucontrol.Change_MenuState(GAME_STATE.MENU_MAIN);
			else menu_popup.instance.Set_Popup(MESSAGE_PSTATE.GAME_EXIT);
		}
	}

}
