/*
 * Runs a road tile whose sprite is chosen from the game theme and road type. While ACTIVE it
 * scrolls left at game speed, more slowly on the back layer, and is recycled once it passes x -4.
 * init_Object caches components and resets the type. The one-argument Change_State also caches
 * components, then keeps the current type.
 */
using UnityEngine;

public class game_road : MonoBehaviour {

	private Transform myTransform;
	
	private ROAD_TYPE m_type;
	private OBJ_STATE m_state;
	
	private tk2dSprite m_sprite;

	public OBJ_STATE State{
		get{return m_state;}
	}
	
	private string Get_AniName(ROAD_TYPE _type){
		// The type is shown 1-based with both numbers padded to two digits; theme 2 with type
		// index 0 gives "road_02_type_01".
		return string.Format ("road_{0:00}_type_{1:00}",BaseGame.game_thema,((int)_type + 1));
	}
	
	public void Change_State(ROAD_TYPE _type,OBJ_STATE _state){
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
	
	public void Change_State(OBJ_STATE _state){
		if(m_sprite == null){
			m_sprite = GetComponent<tk2dSprite>();
		}
		myTransform = transform;
		
		Change_State(m_type,_state);
	}
	
	public void Delete_Object(){
		if(BaseGame.garbagecontrol != null){
			BaseGame.garbagecontrol.Recive_GameObject(this.gameObject);
		}else{
			Destroy(gameObject);
		}
	}
	
	public void init_Object(){
		if(m_sprite == null){
			m_sprite = GetComponent<tk2dSprite>();
		}
		myTransform = transform;
		// Resets the type to ROAD_TYPE_01 in INIT. Create_Object then replaces it with the
		// requested type.
		Change_State(ROAD_TYPE.ROAD_TYPE_01,OBJ_STATE.INIT);
	}
	
	public ROAD_TYPE Get_Type(){
		return m_type;
	}
	
	public void Create_Object(ROAD_TYPE _type, Vector3 _pos,Vector3 _scale){
		
		init_Object();
		
		m_sprite.SetSprite(Get_AniName(_type));
		myTransform.localPosition 	= _pos;
		myTransform.localScale 		= _scale;
		
		Change_State(_type,OBJ_STATE.ACTIVE);
		
	}

	private float _posx;
	public void Move_Block(){
		// Only ACTIVE tiles move, so tiles still in INIT stay in place.
		if(m_state == OBJ_STATE.ACTIVE){
			_posx = -BaseGame.gamespeed;
			if(Util_Game.Get_BackLayer(myTransform.position.z) == true){
				_posx *= BaseGame.ditancespeed;
			}
			myTransform.Translate(_posx,0,0);
						
			if(myTransform.position.x < -4.0f){
				Change_State(m_type,OBJ_STATE.INACTIVE);
			}
		}
	}


}
