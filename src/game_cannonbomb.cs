/*
 * A bomb fired by the cannon: Start caches its parts and drops it from a fixed local position with
 * gravity on. If it touches something tagged chr, wall or road while still dropping, it bursts:
 * the collider grows and becomes a trigger, gravity stops, and a sound and the TRAP_BOOM sprite
 * effect play. Each frame, Update moves REMOVE and BURST to INACTIVE once their clip ends and
 * scrolls the bomb left. INACTIVE only hides the bomb and disables its collider.
 */
using UnityEngine;
using SmoothMoves;

public class game_cannonbomb : MonoBehaviour {
	
	private BOMB_STATE m_state;
	
	public BoneAnimation animSprite;
	
	Transform myTransform;
	SphereCollider mySpherCollider;
	
	/// <summary>
	/// Get_AniName indexes this array with the state's integer value; INACTIVE never looks up a
	/// name.
	/// </summary>
	private string[] _name = {"bomb_drop","bomb_idle","bomb_remove","bomb_burst"};
	
	#region "UNITY FUCTION"
	// Use this for initialization
	void Start () {
		
		Create_Object();
		
	}
	
	// Update is called once per frame
	void Update () {
	
		Check_Animation();
		Move_Block(-BaseGame.gamespeed);
	}
	#endregion
	
	
	#region "LOCAL FUNCTION"
	private string Get_AniName(BOMB_STATE _state){
		return _name[(int)_state];
	}
	//================================================================================
	//change state
	//================================================================================
	public void Change_State(BOMB_STATE _state){
		
		m_state = _state;
		
		if(_state != BOMB_STATE.INACTIVE){
			animSprite.Play(Get_AniName(_state));
		}
		
		switch(_state){
		case BOMB_STATE.DROP:
			transform.localPosition=new Vector3(0.5f, 1.1f, -0.01f);
			mySpherCollider.enabled=true;
			
			// Radius 0.11 while dropping; BURST enlarges it to 0.25.
			mySpherCollider.radius=0.11f;
			
			myTransform.rigidbody.useGravity=true;

			animSprite.renderer.enabled=true;
			break;
		case BOMB_STATE.IDLE:
			
			
			break;
		case BOMB_STATE.BURST:

			mySpherCollider.radius=0.25f;
			// As a trigger the burst no longer collides physically; with gravity off, it stays
			// where it hit.
			mySpherCollider.isTrigger = true;

			myTransform.rigidbody.useGravity=false;
			
			BaseGame.sound.Play_MultySound(CM_SOUND.EFF_BOMB);

			effect_sprite.Instance.Set_Effect(EFFECT_BLOCK.TRAP_BOOM,myTransform.position,true);
			
			break;
		case BOMB_STATE.REMOVE:

			
			break;
		case BOMB_STATE.INACTIVE:
			mySpherCollider.enabled=false;
			
			animSprite.renderer.enabled=false;
			
			break;
		}
	}
	//================================================================================
	//animation
	//================================================================================
	private void Check_Animation(){
		
		// An inactive bomb has no clip to watch.
		if(m_state == BOMB_STATE.INACTIVE){
			return;
		}
		
		if(!animSprite.IsPlaying(Get_AniName(m_state))){
			
			// When DROP or IDLE clips end, the state stays the same; only REMOVE and BURST end the
			// bomb.
			if(m_state == BOMB_STATE.REMOVE || m_state == BOMB_STATE.BURST){
				Change_State(BOMB_STATE.INACTIVE);
			}
			
		}
		
	}
	#endregion
	
	
	
	#region "PUBLIC FUCTION"
	//================================================================================
	//create object
	//================================================================================
	public void Create_Object(){
		
		//transfrom
		myTransform = transform;
		
		//components
		if(mySpherCollider ==null){
			mySpherCollider = GetComponent<SphereCollider>();
		}
		
		Change_State(BOMB_STATE.DROP);
		
	}
	//================================================================================
	//move
	//================================================================================
	public void Move_Block(float _posx){
		
		// Update passes -gamespeed, and a bomb on the back layer is scaled by ditancespeed.
		if(myTransform !=null && m_state != BOMB_STATE.INACTIVE){
			
			if(Util_Game.Get_BackLayer(myTransform.position.z)){
				_posx *=BaseGame.ditancespeed;
			}
			
			myTransform.Translate(_posx,0,0);
			
			if(myTransform.position.x < -4f){
				Change_State(BOMB_STATE.INACTIVE);
				
			}
		}
		
	}
	#endregion
	
	
	#region "EVENT"
	
	void OnCollisionEnter(Collision other) {
		
		if(other.gameObject.tag == "chr" || other.gameObject.tag == "wall" || other.gameObject.tag == "road"){

			// Only a dropping bomb bursts, so later contacts do not start the burst again.
			if(m_state == BOMB_STATE.DROP){
				Change_State(BOMB_STATE.BURST);
			}
		}
		
	}
	#endregion
}
