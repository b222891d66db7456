/*
 * Runs a ball trap built from three bone animations: a trigger plate, the ball trap, and a
 * ball-break animation shown only on BREAK. Create_Object registers the collider delegates once
 * and resets to INIT. Stepping on the trigger ledge in INIT drops the ball. When the ball touches
 * the character, the result is BREAK or a crash state, depending on whether the ball had dropped
 * and on the character's power checks. Move_Block scrolls the trap left, and past x -4 it goes
 * INACTIVE and is returned to the pool or destroyed.
 */
using UnityEngine;
using SmoothMoves;

public class game_trap : MonoBehaviour {

	/// <summary>
	/// Needs at least three entries: index 0 is the trigger plate, 1 the ball trap and 2 the
	/// ball-break animation.
	/// </summary>
	public BoneAnimation[] tap_ani;

	private TRAP_TYPE m_type;
	private TRAP_STATE	m_state;
	private Collider	m_collider;
	private Transform myTransform;
	/// <summary>
	/// Set only by DROP. It decides which power check a ball collision uses.
	/// </summary>
	public bool		m_isPedal;

	public TRAP_STATE State{
		get{return m_state;}
	}
	
	public void Change_State(TRAP_TYPE _type,TRAP_STATE _state){

		m_state = _state;
		
		switch(_state){
		case TRAP_STATE.INIT:
			m_isPedal =	false;
			tap_ani[2].renderer.enabled = false;
			tap_ani[0].Play("trigger_idle");
			tap_ani[1].Play("balltrap_idle");
			break;

		case TRAP_STATE.DROP:
			m_isPedal =	true;
			tap_ani[0].Play("trigger_hit");
			tap_ani[1].Play("balltrap_drop");
			BaseGame.sound.Play_MultySound(CM_SOUND.EFF_TRIGER);

			camera_script.instance.Set_Shake(CAMERA_STATE.SHAKE_SMALL);
			break;
			
		case TRAP_STATE.BREAK:
			BaseGame.sound.Play_MultySound(CM_SOUND.EFF_BALL);
			tap_ani[1].Play("balltrap_end");
			tap_ani[2].Play("ball_end");
			tap_ani[2].transform.localScale = tap_ani[1].transform.localScale;
			tap_ani[2].renderer.enabled = true;
			// The ball-break animation is placed at the "ball" bone's world position, one unit
			// nearer the camera on z, so it draws over the trap.
			var _p = tap_ani[1].GetBoneTransform("ball").position;
			tap_ani[2].transform.position = new Vector3(_p.x,_p.y,_p.z -1.0f);
			
			// The "ball" score is awarded only if the character has power at the moment of the
			// break.
			if(BaseGame.chrscript.Get_Power() == true){
				Game_Mgmt.instance.Set_GameScore("ball");
			}
			break;
		
		// DROP_CRASH records the state only, with no animation or sound.
		case TRAP_STATE.DROP_CRASH:
			break;
		
		case TRAP_STATE.INIT_CRASH:
			tap_ani[1].Play("balltrap_damage");
			BaseGame.sound.Play_MultySound(CM_SOUND.EFF_BALL);
			break;
		
		case TRAP_STATE.INACTIVE:
			Delete_Object();
			break;
		}
	}
		
	
	public void Delete_Object(){
		if(BaseGame.garbagecontrol != null){
			BaseGame.garbagecontrol.Recive_GameObject(this.gameObject);
		}else{
			Destroy(gameObject);
		}
	}
	
	public void Create_Object(){

		if(myTransform == null){
			myTransform = transform;
			
			tap_ani[0].RegisterColliderTriggerDelegate(Handle_CollderEvent);
			tap_ani[1].RegisterColliderTriggerDelegate(Body_CollderEvent);
		}
		// The parameterless version leaves m_type unchanged. The overloads below set the type and
		// then reset to INIT again.
		Change_State(TRAP_TYPE.TRAP_TYPE_01,TRAP_STATE.INIT);
	}
		
	public void Create_Object(TRAP_TYPE _type ,Vector3 _rootpos	,Vector3 _scale ){

		Create_Object ();
		m_type = _type;
		myTransform.position = _rootpos;
		myTransform.localScale = _scale;
		Change_State(_type,TRAP_STATE.INIT);
	}

	public void Create_Object(TRAP_TYPE _type ,Vector3 _rootpos	,Vector3 _scale	,Vector3[] _subpos,Vector3[] _subscale){
		
		Create_Object ();
		m_type = _type;
		myTransform.position = _rootpos;
		myTransform.localScale = _scale;
		// The loop runs over _subpos, so _subscale and tap_ani need at least as many entries.
		for(int i=0;i<_subpos.Length;i++){
			tap_ani[i].transform.localPosition = _subpos[i];
			tap_ani[i].transform.localScale = _subscale[i];
		}
		Change_State(_type,TRAP_STATE.INIT);
	}

	private float _posx = 0;
	public void Move_Block(){
		if((m_state != TRAP_STATE.INACTIVE)&&(myTransform != null )){
			_posx = -BaseGame.gamespeed;
			if(Util_Game.Get_BackLayer(myTransform.position.z) == true){
				_posx *=  BaseGame.ditancespeed;
			}
			
			myTransform.Translate(_posx,0,0);
			
			if(myTransform.position.x < -4.0f){
				Change_State(m_type,TRAP_STATE.INACTIVE);
			}
		}
	}

	public void Handle_CollderEvent(SmoothMoves.ColliderTriggerEvent triggerEvent){
		if (triggerEvent.otherCollider.tag == "chr" || triggerEvent.otherCollider.name == "body") {

				// Only an ENTER on the "trigger_ledge_01" bone while in INIT drops the ball, so
				// later contacts do not replay the drop.
				if (triggerEvent.boneName == "trigger_ledge_01" && triggerEvent.triggerType == ColliderTriggerEvent.TRIGGER_TYPE.ENTER)
				{
					if(m_state == TRAP_STATE.INIT){
					Change_State(m_type,TRAP_STATE.DROP);
					}
			}
		}
	}

	public void Body_CollderEvent(SmoothMoves.ColliderTriggerEvent triggerEvent){
		if(Util.Check_ChrCrash(triggerEvent.otherCollider.tag) || Util.Check_ChrCrash(triggerEvent.otherCollider.name))
		{
			if((triggerEvent.boneName == "ball")&&
			   (triggerEvent.triggerType == ColliderTriggerEvent.TRIGGER_TYPE.ENTER)){
				// Before the drop, any powered hit breaks the ball. After the drop, full power is
				// needed, and otherwise the matching crash state is set. Each guard stops repeated
				// ENTER events from replaying the same state.
				if(m_isPedal == false){
					if(BaseGame.chrscript.Get_Power() == true){
						if(m_state != TRAP_STATE.BREAK){
							Change_State(m_type,TRAP_STATE.BREAK);
						}
					}else{
						if(m_state != TRAP_STATE.INIT_CRASH){
							Change_State(m_type,TRAP_STATE.INIT_CRASH);
						}
					}
				}else{
					if(BaseGame.chrscript.Get_PowerFull() == true){
						if(m_state != TRAP_STATE.BREAK){
							Change_State(m_type,TRAP_STATE.BREAK);
						}
					}else{
						if(m_state != TRAP_STATE.DROP_CRASH){
							Change_State(m_type,TRAP_STATE.DROP_CRASH);
						}
					}
					
				}
			}
		}
	}
}
