/*
 * Runs the in-game tutorial as a state machine over TUTORIAL_STATE. Change_TutorialState applies
 * each step's effects: popups, the hint hand, button placement and character state. Update polls
 * the character every frame, and a countdown timer also moves the tutorial on; both advance
 * through Set_NextEvnet, which steps to the next enum value. Set_ChaneEvnet lets callers jump to
 * named steps, and Get_ActionAllow reports which character actions the current step permits. At
 * the last step, a non-guest whose login data shows the tutorial unfinished sends a server
 * request, and the reply arrives in Event_NetWork before the scene changes.
 */
using UnityEngine;

using DefineType;
using NetWork.Define;

public class Tutorial_Control : MonoBehaviour {

	/// <summary>
	/// Countdown in seconds, consumed by Update_Time; zero or less means no timed step is pending.
	/// </summary>
	float		tutorial_time;
	/// <summary>
	/// Current step. Set_NextEvnet and Get_ActionAllow treat it as an integer, so the enum's
	/// declaration order defines both the step sequence and the permitted action ranges.
	/// </summary>
	TUTORIAL_STATE	m_state;

	/// <summary>
	/// Hint hand; Set_Indecate hides it through alpha and moves its parent rather than the sprite
	/// itself.
	/// </summary>
	UISprite	m_indicate;
	[HideInInspector]	public tutorial_popup	tutorialpopup;

	/// <summary>
	/// Callback for the ACC_TUTORW request sent in TUTORIAL_29. Success goes to the reward step,
	/// and any other outcome goes straight to TUTORIAL_END, so the tutorial finishes even when the
	/// request does not succeed. Other NET_STATE values only trigger Event_Minus.
	/// </summary>
	void Event_NetWork(NET_STATE _state, NET_PROCESS _process)
	{
		Network_Mgmt.Instance.Event_Minus();

		switch(_state)
		{
		case NET_STATE.ACC_TUTORW:
			if(_process == NET_PROCESS.SUCCESS)
			{
				Change_TutorialState(TUTORIAL_STATE.TUTORIAL_SEVER_COMPLETE);
			}
			else
			{
				Change_TutorialState(TUTORIAL_STATE.TUTORIAL_END);
			}
			break;
		}
	}

	void Awake()
	{
		// Publishes this instance and the scene's controllers through BaseGame statics.
		// GameObject.Find skips inactive objects, so each named object must exist and be active
		// here.
		BaseGame.tutorialcontrol = this.GetComponent<Tutorial_Control>();
		BaseGame.boardcontrol = GameObject.Find("Board_Control").GetComponent<Board_Control>();
		BaseGame.bgcontrol = GameObject.Find("Bg_Control").GetComponent<Bg_Control>();
		BaseGame.effectfont = GameObject.Find("GameEffect_Manager").GetComponent<effect_font>();
		BaseGame.gameui = GameObject.Find("00_game_ui_panel").GetComponent<game_ui>();

		tutorialpopup = GameObject.Find("50_tutorial_popup").GetComponent<tutorial_popup>();
		m_indicate = GameObject.Find("00_com_hand_sprite").GetComponent<UISprite>();

		// Guests make no server calls in this scene; TUTORIAL_29 also ends without a request for
		// them.
		if(!BaseGame.isGuest)
			Network_Mgmt.Instance.Event_Empty();
	}

	// Use this for initialization
	void Start()
	{
		camera_script.instance = null;
		camera_script.instance.Local_Start();
		// LOAD chains into VIEW within this same call.
		Change_TutorialState(TUTORIAL_STATE.LOAD);
	}

	void Set_Warp_Btn(bool _isActive)
	{
		// The button is hidden by moving it to x = -1000 instead of deactivating it, so it stays
		// active and later GameObject.Find calls here and in Get_ObjectPos still find it.
		Transform warp_btn = GameObject.Find("05_warp_gauge").GetComponent<Transform>();

		if(_isActive)
			warp_btn.localPosition = new Vector3(-227f, -184.2f, -0.5f);
		else
			warp_btn.localPosition = new Vector3(-1000f, -184.2f,-0.5f);
	}
	
	void Set_Jump_Btn(bool _isActive)
	{
		// Same off-screen scheme as the warp button; only the x coordinate changes.
		Transform jump_btn = GameObject.Find("201_jump_btn").GetComponent<Transform>();
		
		if(_isActive)
			jump_btn.localPosition = new Vector3(-335f, -189f, -0.5f);
		else
			jump_btn.localPosition = new Vector3(-1000f, -189f,-0.5f);
	}

	/// <summary>
	/// Example: the jump button at (-335, -189) with _sidevalue 0 puts the hand's parent at (-320,
	/// -159, -5).
	/// </summary>
	void Set_Indecate(Vector3 _pos, float _sidevalue, bool _isActive)
	{
		// Alpha only hides the hand; its position is still updated when it is inactive.
		m_indicate.alpha = _isActive? 1 : 0;

		_pos.x += 15f + _sidevalue;
		_pos.z = -5f;
		_pos.y += 30f;

		m_indicate.transform.parent.transform.localPosition = _pos;
	}
	
	Vector3	Get_ObjectPos(string _name)
	{
		// Returns the local position relative to the object's own parent, which is used directly
		// as the hand parent's local position.
		Transform t = GameObject.Find(_name).GetComponent<Transform>();
		return t.localPosition;
	}

	/// <summary>
	/// Only three actions are gated. PUNCH1 is allowed at state ordinals 5 to 8, JUMP_UP at 9 to 12
	/// or 15 to 18, and JUMP_WARP1 only in TUTORIAL_15_2. Every other action, and every state
	/// outside these ranges, returns false.
	/// </summary>
	public bool		Get_ActionAllow(CHR_STATE _state)
	{
		bool isAllow = false;

		switch(_state)
		{
		case	CHR_STATE.PUNCH1:
			if((int)m_state >= 5 && (int)m_state < 9)
				isAllow = true;
			break;

		case	CHR_STATE.JUMP_UP:
			if(((int)m_state >= 9 && (int)m_state < 13) 
			|| ((int)m_state >= 15 && (int)m_state < 19)
			)			
				isAllow = true;
			break;
			
		case	CHR_STATE.JUMP_WARP1: 
			if(m_state == TUTORIAL_STATE.TUTORIAL_15_2 && (int)m_state < 24)
				isAllow = true;
		break;	
		}
		return isAllow;
	}

	public void		Change_TutorialState(TUTORIAL_STATE _game_state)
	{
		// The state is stored before the switch, so nested calls such as LOAD to VIEW or
		// TUTORIAL_29 to END leave m_state at the innermost step.
		m_state = _game_state;



		switch(_game_state)
		{
		// Hides both buttons and the hand, builds the tutorial board, resets the game and effects,
		// then moves directly to VIEW.
		case TUTORIAL_STATE.LOAD:
			Set_Jump_Btn(false);
			Set_Warp_Btn(false);
			Set_Indecate(Vector3.zero, 0f, false);

			// Stays true until TUTORIAL_END clears it.
			BaseGame.isTutorial = true;		
			BaseGame.boardcontrol.Init_Board(false);
			BaseGame.boardcontrol.Resist_BoardList();
			BaseGame.boardcontrol.Set_Obejct_Tutorial();
			BaseGame.bgcontrol.Set_GameStart();

			Game_Mgmt.instance.Init_Game(false);
			BaseGame.effectfont.Init_Effect();

			Change_TutorialState(TUTORIAL_STATE.VIEW);
			break;

		case TUTORIAL_STATE.VIEW:
			Set_TutorialFeverTime();
			break;

		case TUTORIAL_STATE.TUTORIAL_1:
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			tutorialpopup.Set_Popup("다전수의 고액 과외", "자네가 다전수 도장에 입단한 애송이인가?\n 난 자네에게 쿵푸를 가르쳐 줄 다전수 사부라네!");
			break;
			
		case TUTORIAL_STATE.TUTORIAL_1_2:
			tutorialpopup.Hide_Popup();
			BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);		
			break;

		case TUTORIAL_STATE.TUTORIAL_2_0:
			Set_Indecate(Get_ObjectPos("200_punch_btn"), 0f, true);
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			tutorialpopup.Set_Popup("다전수의 고액 과외", "우선 쿵푸의 기본은 격파지.\n화면의 [ff0000]공격[-]을 누르면 벽을 격파할 수 있네.");
			break;
		
		case TUTORIAL_STATE.TUTORIAL_2_2:
			BaseGame.chrscript.Chr_Power = false;

			tutorialpopup.Hide_Popup();
			break;

		case TUTORIAL_STATE.TUTORIAL_5:
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			tutorialpopup.Set_Popup("다전수의 고액 과외", "아주 잘하는 구만! 하지만 여기까진 모두 잘 따라오지!\n공격을 하면 [ff0000]체력이 소모[-]되니 조심하게나!");
			break;

		case TUTORIAL_STATE.TUTORIAL_5_2:
			tutorialpopup.Hide_Popup();
			break;

		case TUTORIAL_STATE.TUTORIAL_6:
			Set_Jump_Btn(true);
			Set_Indecate(Get_ObjectPos("201_jump_btn"), 0f, true);
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			tutorialpopup.Set_Popup("다전수의 고액 과외", "이번엔 점프에 대해 알려주겠네.\n[ff0000]점프[-]를 누르면 기본 점프가 가능하다네");
			break;

		case TUTORIAL_STATE.TUTORIAL_6_2:
			tutorialpopup.Hide_Popup();
			break;

		case TUTORIAL_STATE.TUTORIAL_8:
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			tutorialpopup.Set_Popup("다전수의 고액 과외", "아주 높이 점프하는군...\n왠지 자네에게는 큰 기대가 되는데?...");
			break;

		case TUTORIAL_STATE.TUTORIAL_8_2:
			tutorialpopup.Hide_Popup();
			// After the popup closes, one second of scaled time passes before Update_Time advances
			// to the next enum value.
			Set_TutorialTime(1f);
			break;

		case TUTORIAL_STATE.TUTORIAL_8_3:
			BaseGame.chrscript.Change_ChrState(CHR_STATE.RUN);
			break;
	
		case TUTORIAL_STATE.TUTORIAL_9:
			Set_Indecate(Get_ObjectPos("201_jump_btn"), 0f, true);
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			// Fills jump stay to its maximum, so the hold-jump check in TUTORIAL_12 measures from
			// full.
			BaseGame.chrscript.Change_JumpStay(BaseGame.chrscript.Get_JumpStayMax());
			tutorialpopup.Set_Popup("다전수의 고액 과외", "이번엔 쿵푸의 기본이자 핵심인 [ff0000]경공[-]을 가르쳐주지!\n점프를 꾹 누르고 있게!\n위급 할 땐 경공을 사용해야 한다네!");
			break;

		case TUTORIAL_STATE.TUTORIAL_10:
			tutorialpopup.Hide_Popup();
			break;

		case TUTORIAL_STATE.TUTORIAL_12:
			// Example: with a maximum of 100, the praise line needs under 10 left, meaning the
			// jump was held until nearly all of it was spent; otherwise the warning about
			// releasing early is shown.
			if(BaseGame.chrscript.Get_JumpStay() < BaseGame.chrscript.Get_JumpStayMax()*0.1f )
				tutorialpopup.Set_Popup("다전수의 고액 과외", "잘 했다!");
			else
				tutorialpopup.Set_Popup("다전수의 고액 과외", "이런! 손을 떼면 바로 착지하게 되니 잘 사용해야 해!");

			// A zero timeScale pauses the game and makes Time.deltaTime zero, so Update_Time
			// cannot advance while this popup is shown; TUTORIAL_12_1 restores it to 1.
			UnityEngine.Time.timeScale = 0f;
			break;

		case TUTORIAL_STATE.TUTORIAL_12_1:
			tutorialpopup.Hide_Popup();
			UnityEngine.Time.timeScale = 1f;
			// Two seconds after play resumes, the timer advances to the next step.
			Set_TutorialTime(2f);
			break;

		case TUTORIAL_STATE.TUTORIAL_14:
			Set_Warp_Btn(true);
			Set_Indecate(Get_ObjectPos("05_warp_gauge"), 0f, true);
			tutorialpopup.Set_Popup("다전수의 고액 과외", "이번에는 고급 기술인 [ff0000]순간이동[-]을 가르쳐주지!\n길이 없거나 위급할 때 순간 이동을 사용하면 목숨을 건질 수 있을게야!");
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			break;

		case TUTORIAL_STATE.TUTORIAL_15:
			tutorialpopup.Set_Popup("다전수의 고액 과외", "순간이동을 해보겠나?");
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			break;

		case TUTORIAL_STATE.TUTORIAL_15_2:
			tutorialpopup.Hide_Popup();
			break;

		case TUTORIAL_STATE.TUTORIAL_17:
			Set_Indecate(UnityEngine.Vector3.zero,  0f, false);
			tutorialpopup.Set_Popup("다전수의 고액 과외", " 허허 하나를 알려주면 열을 아는군.");
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			break;

		case TUTORIAL_STATE.TUTORIAL_18:
			Set_Indecate(UnityEngine.Vector3.zero,  0f, false);
			tutorialpopup.Set_Popup("다전수의 고액 과외", "이제 쿵푸의 기본은 모두 알려주었네!\n실전에서 잘 활용하길 바라네.");
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			break;
		
		case TUTORIAL_STATE.TUTORIAL_19:
			tutorialpopup.Set_Popup("다전수의 고액 과외", "그럼 다전수의 명강의는 이것으로 마무리를…");
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			break;
		
		case TUTORIAL_STATE.TUTORIAL_20:
			tutorialpopup.Set_Popup("다전수의 고액 과외", "아! 이런 나이가 들었더니 깜빡깜빡 하는구만!\n아직 가르쳐줄 게 남았다네!");
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			break;

		case TUTORIAL_STATE.TUTORIAL_21:
			Set_Indecate(Get_ObjectPos("01_hp_gauge"), 0f, true);
			tutorialpopup.Set_Popup("다전수의 고액 과외", "위에 빨간색이 보이지? 그게 바로 자네의 체력이네.\n체력은 [ff0000]공격을 하면 조금씩 소모[-]되니 관리를 잘하도록!");
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			break;
		
		case TUTORIAL_STATE.TUTORIAL_22:
			tutorialpopup.Set_Popup("다전수의 고액 과외", "장애물에 부딪히면 체력이 눈 깜빡 할 사이에 사라지네!\n부디 조심하길 바라네!");
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			break;

		case TUTORIAL_STATE.TUTORIAL_23:
			// The side value of 3 nudges the hand right for this gauge; TUTORIAL_25 uses -10 to
			// shift it left.
			Set_Indecate(Get_ObjectPos("02_jump_gauge"), 3f, true);
			tutorialpopup.Set_Popup("다전수의 고액 과외", "이것은 [ff0000]경공[-]을 나타내는 게이지라네.\n경공을 사용하면 이 부분이 줄어들게 되거든.");
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			break;

		case TUTORIAL_STATE.TUTORIAL_24:
			tutorialpopup.Set_Popup("다전수의 고액 과외", "자동으로 회복은 되지만...\n마구 쓰면 정작 중요할 때 경공을 할 수 없으니 주의 하게!");
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			break;

		case TUTORIAL_STATE.TUTORIAL_25:
			Set_Indecate(Get_ObjectPos("03_fever_gauge"), -10f, true);
			tutorialpopup.Set_Popup("다전수의 고액 과외", "마지막으로 [ff0000]피버[-] 게이지에 대해 알려주겠네.");
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			break;
			
		case TUTORIAL_STATE.TUTORIAL_26:
			tutorialpopup.Set_Popup("다전수의 고액 과외", "피버는 격파나 적을 제거 할 경우에 조금씩 차게 되네.\n가득 차면 천하무적이 발동되면서 자네는 무적이 될것이야!");
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			break;
				
		case TUTORIAL_STATE.TUTORIAL_27:
			tutorialpopup.Set_Popup("다전수의 고액 과외", "앞으로의 활약을 기대하겠네!");
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			break;
			
		case TUTORIAL_STATE.TUTORIAL_28:
			// The final popup closes, and one second later the timer advances to TUTORIAL_29 if
			// that is the next enum value.
			Set_TutorialTime(1f);
			tutorialpopup.Hide_Popup();
			break;

		case TUTORIAL_STATE.TUTORIAL_29:
			// There are three outcomes. Guests end immediately. A non-guest whose login data
			// exists with TUTO false sends ACC_TUTORW and waits for Event_NetWork. Anyone else,
			// including a player with no login data, ends without a request.
			if(BaseGame.isGuest)
				Change_TutorialState(TUTORIAL_STATE.TUTORIAL_END);
			else if(Data_NetWork.Instance.logindata != null && Data_NetWork.Instance.logindata.TUTO == false)
				Network_Mgmt.Instance.Request_Process(NET_STATE.ACC_TUTORW, Event_NetWork);
			else
				Change_TutorialState(TUTORIAL_STATE.TUTORIAL_END);

			break;

		case TUTORIAL_STATE.TUTORIAL_SEVER_COMPLETE:
			// Marks the tutorial done locally after the server succeeds; the popup text is built
			// from the returned item's name and count.
			Data_NetWork.Instance.logindata.TUTO = true;
               string Message = string.Format(@"{0} {1}개를 줄테니 게임에서 요긴하게 사용하도록 하여라!", 
                                              Util_Game.Get_ItemName(Data_NetWork.Instance.rtnitemdata.ITID),
                                              Data_NetWork.Instance.rtnitemdata.ITCNT);

			tutorialpopup.Set_Popup("다전수의 선물", Message); 
			BaseGame.chrscript.Change_ChrState(CHR_STATE.READY);
			break;

		case TUTORIAL_STATE.TUTORIAL_END:
			BaseGame.isTutorial = false;
			// Clears the static reference before leaving; guests continue to GAME and others go to
			// MAIN_MENU.
			BaseGame.tutorialcontrol = null;
	
			if(BaseGame.isGuest == true)
				Util.Next_Scenes(SCENCE_TYPE.GAME);
			else
				Util.Next_Scenes(SCENCE_TYPE.MAIN_MENU);

			break;
		}
	}

	/// <summary>
	/// Starts the tutorial with fever running: count 1 of a maximum of 10, the gauge redrawn, and
	/// the character in FEVER_START. VIEW then waits in Update until the character reaches RUN.
	/// </summary>
	public void 	Set_TutorialFeverTime()
	{
		BaseGame.fever_cntMax = 10f;
		BaseGame.fever_cnt = 1f;
		BaseGame.isfever = true;
		BaseGame.gameui.Update_GaugeFever();
		BaseGame.chrscript.Change_ChrState(CHR_STATE.FEVER_START);
	}

	/// <summary>
	/// Clears any pending timer so it cannot fire again, then moves one enum value forward; for
	/// example, a state at ordinal 9 becomes ordinal 10.
	/// </summary>
	public void	Set_NextEvnet()
	{
		Set_TutorialTime(0f);
		Change_TutorialState(m_state+1);
	}

	/// <summary>
	/// Maps step names to states. Unmatched names do nothing, so only these eight steps can be
	/// entered by name.
	/// </summary>
	public void Set_ChaneEvnet(string _name)
	{
		switch(_name)
		{
		case "TUTORIAL_2_0":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_2_0);
			break;

		case "TUTORIAL_5":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_5);
			break;

		case "TUTORIAL_6":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_6);
			break;

		case "TUTORIAL_8":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_8);
			break;

		case "TUTORIAL_9":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_9);
			break;

		case "TUTORIAL_14":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_14);
			break;

		case "TUTORIAL_17":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_17);
			break;

		case "TUTORIAL_18":
			Change_TutorialState(TUTORIAL_STATE.TUTORIAL_18);
			break;
		}
	}


	// Update is called once per frame
	void 	Update()
	{

		// Handles the steps that advance on character actions. Unlisted states wait for the timer,
		// Set_ChaneEvnet or a public Set_NextEvnet call.
		switch(m_state)
		{
		case TUTORIAL_STATE.VIEW:
			if(BaseGame.chrscript.Chr_State == CHR_STATE.RUN)
			{
				Set_NextEvnet();
			}
			break;

		case TUTORIAL_STATE.TUTORIAL_1:
		case TUTORIAL_STATE.TUTORIAL_1_2:
			break;

		case TUTORIAL_STATE.TUTORIAL_2_2:
			break;

		case TUTORIAL_STATE.TUTORIAL_6_2:
		case TUTORIAL_STATE.TUTORIAL_10: 
			if(BaseGame.chrscript.Chr_State == CHR_STATE.JUMP_UP)
			{
				Set_NextEvnet();
			}
		break;
			
		// Landing back in RUN jumps to TUTORIAL_12_1 and skips the verdict popup; releasing jump
		// while still airborne shows the verdict in TUTORIAL_12. Either change leaves TUTORIAL_11,
		// so only one of them fires.
		case TUTORIAL_STATE.TUTORIAL_11:
			if(BaseGame.chrscript.Chr_State == CHR_STATE.RUN)
				Change_TutorialState(TUTORIAL_STATE.TUTORIAL_12_1);
			else
			if(BaseGame.chrscript.Chr_JumpPress == false)
				Change_TutorialState(TUTORIAL_STATE.TUTORIAL_12);		
		break;
		}
			
		// Runs every frame after the switch, so a timer set by this frame's transition starts
		// counting down in the same frame.
		Update_Time();

	}

	void 	Set_TutorialTime(float _time)
	{
		tutorial_time = _time;
	}
	
	/// <summary>
	/// Example: after Set_TutorialTime(1f) at 60 frames per second, the value drops below zero
	/// after about 60 frames, calls Set_NextEvnet once, and is reset to zero.
	/// </summary>
	void 	Update_Time()
	{
		if(tutorial_time > 0)
		{
			tutorial_time -= Time.deltaTime;
		
			if(tutorial_time < 0)
				Set_NextEvnet();
		}
	}
}
