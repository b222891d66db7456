/*
 * Plays a short intro animation for one of three cases (ready, continue after a pause, fever) and,
 * when the animation fires its "ready_end" trigger, stops it, hides the panel and runs the
 * follow-up for whichever case started it. call_state remembers which Show_ method was called and
 * is read only at READY_END. ready_state tracks the current step so that the end handling runs
 * once per show.
 */
using UnityEngine;


public class menu_ready : MonoBehaviour {
	
	/// <summary>
	/// NULL is the default value of both state fields; once a Show_ method has run, call_state is
	/// never set back to NULL.
	/// </summary>
	enum READY_STATE
	{
		NULL,
		READY_START,
		CONTINUE_START,
		FEVER_START,
		READY_END,
	}
	
	
	private READY_STATE call_state;
	private READY_STATE ready_state;
	
	public SmoothMoves.BoneAnimation _animation;
	
	void Show_Init(){
		// The trigger delegate is registered only on the first show, because call_state is moved
		// away from NULL right after this and nothing here resets it.
		if ( call_state == READY_STATE.NULL )
		{
			_animation.RegisterUserTriggerDelegate (Ready_UserEvent);
		}
	}
	
	public void Show_Ready()
	{
		Show_Init ();
		
		call_state = READY_STATE.READY_START;
		Change_State ( READY_STATE.READY_START );
		Util.Move_Panel ( this.gameObject, true, false );
	}
	
	public void Show_Continue()
	{
		Show_Init ();		
		
		call_state = READY_STATE.CONTINUE_START;
		Change_State ( READY_STATE.CONTINUE_START );
		Util.Move_Panel ( this.gameObject, true, false );
	}
	
	public void Show_Fever()
	{
		Show_Init ();		
		
		call_state = READY_STATE.FEVER_START;
		Change_State ( READY_STATE.FEVER_START );
		Util.Move_Panel ( this.gameObject, true, false );
	}
	
	void Hide_Ready()
	{
		Util.Move_Panel ( this.gameObject, false, false );	
		if ( Application.loadedLevel == 4 )
		{
			BaseGame.uigamecontrol.Set_UiActive ( this.gameObject.name, false );
		}
	}
	
	void Change_State(READY_STATE _state)
	{
		ready_state = _state;
		
		switch ( _state )
		{
		case READY_STATE.NULL:
			break;				
		case READY_STATE.READY_START:
			_animation.Play ( "fx_rd_new" );
			BaseGame.sound.Play_OneShot ( CM_SOUND.VOI_READY );
			this.transform.localPosition = new Vector3 ( 0.0f, 0.5f, -1.0f );
			break;
		case READY_STATE.CONTINUE_START:
			_animation.Play ( "pause_count" );
			this.transform.localPosition = new Vector3 ( 0.0f, 0.5f, -1.0f );
			break;
		case READY_STATE.FEVER_START:
			_animation.Play ( "fx_fever" );
			this.transform.localPosition = new Vector3 ( 0.0f, 100.0f, -1.0f );
			break;
		case READY_STATE.READY_END:
			_animation.Stop ();
			Hide_Ready ();
			// Only a ready start hands control to gameplay, and only a continue clears the pause
			// and resumes the camera; a fever end just stops the animation and hides the panel.
			switch ( call_state )
			{
			case READY_STATE.READY_START:
				BaseGame.sound.Play_OneShot ( CM_SOUND.VOI_START );
				BaseGame.gamecontrol.Change_GameState ( GAME_STATE.GAME );
				break;
			case READY_STATE.CONTINUE_START:
				BaseGame.isPause = false;
				camera_script.instance.Set_Resume ();
				break;
			case READY_STATE.FEVER_START:
				break;
			}
			break;
		}
	}
	
	void Ready_UserEvent(SmoothMoves.UserTriggerEvent triggerEvent)
	{
		if ( triggerEvent.tag == "ready_end" )
		{
			// A repeated ready_end trigger is ignored, so the stop, hide and game-state change do
			// not run twice.
			if ( ready_state != READY_STATE.READY_END )
				Change_State ( READY_STATE.READY_END );
		}		
	}
}
