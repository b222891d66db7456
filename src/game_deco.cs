/*
 * A scenery decoration that scrolls left with the game speed. Create_Object places it, and ACTIVE
 * picks its sprite from the current theme and type. Each Move_Block call shifts it, and once it
 * passes x -4 it is recycled or destroyed.
 */
using UnityEngine;

public class game_deco : MonoBehaviour {
	
	private DECO_TYPE m_type;
	private OBJ_STATE m_state;
	public OBJ_STATE State{
		get{return m_state;}
	}
	 

	
	///cache
	tk2dSprite m_sprite;
	
	Transform myTransform;
	
	//local
	float _posx;
	
	
	#region "LOCAL FUNCTION"
	//================================================================================
	//change state
	//================================================================================
	public void Change_State(DECO_TYPE _type,OBJ_STATE _state){
		
		m_type = _type;
		m_state = _state;
		
		switch(_state){
		case OBJ_STATE.INIT:
			break;
		case OBJ_STATE.ACTIVE:

			//change model
			m_sprite.SetSprite(string.Format("deco_{0:00}_type_{1:00}",BaseGame.game_thema,(int)_type+1));
		
			break;
		case OBJ_STATE.INACTIVE:
			Delete_Object();
			break;
		}
		
	}
	/// <summary>
	/// Only caches components and stores the state; the switch is skipped, so there is no sprite
	/// change and no deletion.
	/// </summary>
	public void Change_State(OBJ_STATE _state){
		
		if(m_sprite == null){
			m_sprite = GetComponent<tk2dSprite>();
		}
		myTransform = transform;
		
		m_state = _state;
		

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
	public void Create_Object(DECO_TYPE _type,Vector3 _pos, Vector3 _scale){
		
		//cache component
		if(m_sprite == null){
			m_sprite = GetComponent<tk2dSprite>();
		}
		
		myTransform = transform;
		
		//variable
		myTransform.localPosition = _pos;
		myTransform.localScale = _scale;

		Change_State(_type,OBJ_STATE.ACTIVE);
		
	}
	
	//================================================================================
	//move
	//================================================================================
	public void Move_Block(){
		
		// Only ACTIVE decorations move, and only after a transform has been cached.
		if(m_state == OBJ_STATE.ACTIVE && myTransform!=null){
			
			_posx = -BaseGame.gamespeed;
			
			if(Util_Game.Get_BackLayer(myTransform.position.z)){
				_posx *=BaseGame.ditancespeed;
			}
			
			myTransform.Translate(_posx,0,0);
			
			// Past x -4 the decoration goes to INACTIVE, which hands it to the recycler or
			// destroys it.
			if(myTransform.position.x < -4f){
				Change_State(m_type,OBJ_STATE.INACTIVE);
			}
		}
		
	}
	#endregion
}
