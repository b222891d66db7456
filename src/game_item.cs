/*
 * Drives one collectable map item: it scrolls left with the game, is pulled toward the character
 * after touching the magnet collider, and plays a pickup animation and effect when the character
 * reaches it. Outside code must call Local_Update each frame, because the class does no per-frame
 * work of its own. Create_Object starts the item in ACTIVE. Create_ObjectNow starts it in CREATE,
 * where it first moves right and then turns ACTIVE. In GET, iTween shrinks and lifts the sprite,
 * and its completion callback moves the item to INACTIVE, which returns it to the pool or destroys
 * it.
 */
using UnityEngine;

public class game_item : MonoBehaviour {

	private MAPITEM_TYPE m_type;
	private ITEM_STATE	m_state;
	private int magnet_viewcnt;
	private bool isMagnet;

	/// <summary>
	/// Indexed by (int)m_type, so the entries must follow MAPITEM_TYPE order; for example, type
	/// value 3 shows "item_magnet".
	/// </summary>
	private string[] sprite_name={"item_silver","item_gold","item_feather","item_magnet",
						"item_food","item_protective","item_jewel","item_orb"};
	private string m_playAniname;

	public tk2dSprite sprite;
	private Transform myTransform;

	/// <summary>
	/// Distance left to cover in CREATE. It starts at m_backmovemax and shrinks each frame by twice
	/// the size of that frame's movement.
	/// </summary>
	private float	m_backmove;
	private float	m_backmovemax = 1.0f;

	// Use this for initialization
	void Start () {
	
	}

	public ITEM_STATE State{
		get{return m_state;}
	}

	public MAPITEM_TYPE Type{
		get{return m_type;}
	}

	/// <summary>
	/// A magnetized item skips normal scrolling and is tweened toward the character instead.
	/// </summary>
	public void Local_Update(){
		if(isMagnet == true){
			Update_Magnet();
		}else{
			Move_Block(-BaseGame.gamespeed);
		}
	}

	public void Change_State(ITEM_STATE _state){
		m_state = _state;

		switch(_state){
		case ITEM_STATE.INIT:
			collider.enabled = false;
			break;

		case ITEM_STATE.ACTIVE:
			// Clears the magnet and resets the sprite frame and scale, because a previous GET may
			// have left the scale at 0.6.
			Set_Magnet(false);
			collider.enabled = true;
			sprite.enabled = true;
			sprite.spriteId = sprite.GetSpriteIdByName(sprite_name[(int)m_type]);
			sprite.transform.localScale = Vector3.one;
			break;	

		case ITEM_STATE.GET:
			Set_Magnet(false);
			collider.enabled = false;
			
			// Lift of 0.2 units, halved to 0.1 when the item sits on the back layer.
			float	ypos = 0.2f;
			if(Util_Game.Get_BackLayer(myTransform.position.z) == true){
				ypos = ypos * 0.5f;
			}
			iTween.ScaleTo(sprite.gameObject, iTween.Hash(
				"scale", new Vector3(0.6f,0.6f,1.0f), 
				"time",0.4f,
				"easeType","easeInOutSine" 
				));
			// iTween sends "Check_Animation" to this GameObject once the 0.4 s move finishes,
			// which ends the pickup.
			iTween.MoveBy(gameObject, iTween.Hash(
 				"y", ypos,
 				"time", 0.4f,
                "oncomplete","Check_Animation"  
 				));

			switch(m_type){
				case MAPITEM_TYPE.GAME_ITEM_FEATHER:
					effect_sprite.Instance.Set_Effect(EFFECT_BLOCK.ITEM_JUMP, myTransform.position, true);
					break;

				case MAPITEM_TYPE.GAME_ITEM_SLIVER:
				case MAPITEM_TYPE.GAME_ITEM_GOLD:
				case MAPITEM_TYPE.GAME_ITEM_JEWEL:
				case MAPITEM_TYPE.GAME_ITEM_ORB:
					effect_sprite.Instance.Set_Effect(EFFECT_BLOCK.ITEM_COIN, myTransform.position, true);
					break;

				case MAPITEM_TYPE.GAME_ITEM_FOOD:
					effect_sprite.Instance.Set_Effect(EFFECT_BLOCK.ITEM_HP, myTransform.position, true);
					break;

				case MAPITEM_TYPE.GAME_ITEM_MAGNET:
				case MAPITEM_TYPE.GAME_ITEM_PROTECTIVE:
					effect_sprite.Instance.Set_Effect(EFFECT_BLOCK.ITEM_NOR, myTransform.position, true);
					break;

			}
			
			break;

		case ITEM_STATE.CREATE:
			// Refills the appear distance so Move_Block runs the full back-move.
			m_backmove = m_backmovemax;
			sprite.spriteId = sprite.GetSpriteIdByName(sprite_name[(int)m_type]);
			sprite.transform.localScale = Vector3.one;
			collider.enabled = false;
			break;

		case ITEM_STATE.INACTIVE:
			Set_Magnet(false);
			collider.enabled = false;
			sprite.enabled = false;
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

	//magnet
	private void Set_Magnet(bool _isActive){
		isMagnet = _isActive;
		
	}

	/// <summary>
	/// Acts only if the item is still in GET, so a tween finishing in any other state changes
	/// nothing.
	/// </summary>
	private void Check_Animation(){
		if(m_state == ITEM_STATE.GET){
			Change_State(ITEM_STATE.INACTIVE);
		}
	}
	
	public void Create_Object(MAPITEM_TYPE _type,Vector3 _pos,Vector3 _scale){
		m_type = _type;

		myTransform 				= transform;
		// Items at exactly z 0, -0.01 or 5.0 are moved 0.03 nearer the camera; for example, 5.0
		// becomes 4.97.
		if((_pos.z == 0)||(_pos.z == -0.01f)||(_pos.z == 5.0f)){
			_pos.z -= 0.03f;
		}
		myTransform.position 		= _pos;
		myTransform.localScale 		= _scale;

		Change_State(ITEM_STATE.ACTIVE);
	}

	public void Create_ObjectNow(MAPITEM_TYPE _type,Vector3 _pos,Vector3 _scale){
		m_type = _type;

		myTransform 				= transform;
		// Uses localPosition, unlike Create_Object, with a 0.001 z nudge.
		_pos.z = _pos.z - 0.001f;
		myTransform.localPosition 		= _pos;
		myTransform.localScale 		= _scale;
		
		Change_State(ITEM_STATE.CREATE);

	}

	public void Move_Block(float _posx){

		if(m_state == ITEM_STATE.CREATE){
			//appear_action
			_posx = Mathf.Abs(_posx) *  2.0f;
			m_backmove -= _posx;

			if(m_backmove <= 0.0f){
				m_backmove = m_backmovemax;
				Change_State(ITEM_STATE.ACTIVE);
			}

		}

		// During GET the iTween animation owns the position, so scrolling is skipped.
		if((m_state != ITEM_STATE.INACTIVE)&&(m_state != ITEM_STATE.GET)){
			if(Util_Game.Get_BackLayer(myTransform.position.z) == true){
				_posx *= BaseGame.ditancespeed;
			}
			
			myTransform.Translate(_posx,0,0);
						
			// Past x -4 the item is treated as off screen and recycled.
			if(myTransform.position.x < -4.0f){
				Change_State(ITEM_STATE.INACTIVE);
			}
		}
	}

	//magnet

	private void Update_Magnet(){
		magnet_viewcnt ++;
		// The counter is above zero right after each increment, so the tween update runs on every
		// call, retargeting the character's current position over 1.3 s.
		if(magnet_viewcnt > 0){
			magnet_viewcnt = 0;
			iTween.MoveUpdate(this.gameObject,BaseGame.chrscript.Get_Position(),(1.3f));
		}
	}

	void OnTriggerEnter(Collider other){
		if(true == Util.Check_ChrGet(other.tag) ||
			true == Util.Check_ChrGet (other.name)){
			Change_State(ITEM_STATE.GET);
		}else if(other.name == "00_magnet_collider"){
			if(isMagnet == false){
				Set_Magnet(true);

			}
		}
	}
}
