/*
 * An invisible box-collider trigger that scrolls with the board. When a collider whose name or tag
 * passes Util.Check_ChrBody enters it, it sends "Set_ChaneEvnet" with its own name to
 * "Tutorial_Control" and recycles itself. It is also recycled when it scrolls past x -4.
 */
using UnityEngine;

public class game_event : MonoBehaviour {
	
	private EVENT_TYPE m_type;
	private OBJ_STATE m_state;
	public OBJ_STATE State{
		get{return m_state;}
	}
	
	
	///cache
	BoxCollider m_boxcollider;
	Transform myTransform;
	
	//local
	float _posx;
	
	
	#region "LOCAL FUNCTION"
	//================================================================================
	//change state
	//================================================================================
	public void Change_State(EVENT_TYPE _type,OBJ_STATE _state){

		m_type = _type;
		m_state = _state;
		
		switch(_state){
		case OBJ_STATE.INIT:
			break;
		case OBJ_STATE.ACTIVE:
			
			
			break;
		case OBJ_STATE.INACTIVE:
			Delete_Object();
			break;
		}
		
	}
	/// <summary>
	/// Caches the collider and transform, turns the collider on and runs the switch with the stored
	/// type: ACTIVE does nothing, while INACTIVE deletes the object.
	/// </summary>
	public void Change_State(OBJ_STATE _state){
		
		if(m_boxcollider == null){
			m_boxcollider = GetComponent<BoxCollider>();
		}
		
		myTransform = transform;
		
		m_boxcollider.enabled=true;
		
		Change_State(m_type,_state);
		
	}
	//================================================================================
	//Delete object
	//================================================================================
	public void Delete_Object(){
		if(BaseGame.garbagecontrol != null){
			BaseGame.garbagecontrol.Recive_GameObject(gameObject);
		}else{
			GameObject.Destroy(gameObject);
		}
	}
	#endregion
	
	#region "PUBLIC FUNCTION"
	//================================================================================
	//Create object
	//================================================================================
	public void Create_Object(EVENT_TYPE _type,Vector3 _pos, Vector3 _scale){
		
		//cache component
		if(m_boxcollider == null){
			m_boxcollider = GetComponent<BoxCollider>();
		}
		
		myTransform = transform;
		
		//variable
		myTransform.localPosition = _pos;
		myTransform.localScale = _scale;
		// The collider is switched on again each time, so a recycled event can trigger again.
		m_boxcollider.enabled=true;
		Change_State(_type,OBJ_STATE.ACTIVE);
		
	}
	
	//================================================================================
	//move
	//================================================================================
	public void Move_Block(){
		
		// The move is skipped unless the event is ACTIVE and a transform has been cached.
		if(m_state == OBJ_STATE.ACTIVE && myTransform!=null){
			
			_posx = -BaseGame.gamespeed;
			
			if(Util_Game.Get_BackLayer(myTransform.position.z)){
				_posx *=BaseGame.ditancespeed;
			}
			
			myTransform.Translate(_posx,0,0);
			
			if(myTransform.position.x < -4f){
				Change_State(m_type,OBJ_STATE.INACTIVE);
			}
		}
		
	}
	#endregion

	#region "EVENT"
	void OnTriggerEnter(Collider other){

		if(Util.Check_ChrBody(other.name) || Util.Check_ChrBody(other.tag)){
			// The message carries this object's name, read from myTransform, so Create_Object or
			// Change_State must have cached it.
			Util.SendMessage_Obj("Tutorial_Control","Set_ChaneEvnet",myTransform.name);
			// After sending, the event leaves the same way as when it scrolls off.
			Change_State(m_type,OBJ_STATE.INACTIVE);
		}
	}

	#endregion
}
