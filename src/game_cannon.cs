/*
 * Drives a cannon obstacle made of two SmoothMoves BoneAnimations: element 0 plays the npc clips
 * and element 1 the cannon clips. ACTIVE registers the trigger delegates once and plays the idle
 * clips. A collider named "Bomb_Collier" entering bone "holl" opens the cannon, and Update fires
 * it once "cannon_open" ends. During firing, a user trigger tagged "cannon_fire" creates a
 * cannon_boom instance and tracks it in boomList. A character hitting "npc_body" moves to REMOVE,
 * and scrolling past x -4 moves to INACTIVE, which destroys the bombs and recycles or destroys the
 * cannon. Create_Object must run first, because Move_Block skips work until myTransform is cached.
 */
using UnityEngine;
using System.Collections.Generic;
using SmoothMoves;


public class game_cannon : MonoBehaviour {

	//all component
	public BoneAnimation[] cannon_ani;
	public GameObject cannon_boom;


	/// <summary>
	/// Bombs fired by this cannon; the list is created in the first ACTIVE and emptied on INACTIVE.
	/// </summary>
	private List<GameObject> boomList;

	//cache component
	private CANNON_TYPE m_type;
	/// <summary>
	/// Public, so other code can write it directly; State only reads it.
	/// </summary>
	public CANNON_STATE m_state;
	public CANNON_STATE State{
		get{return m_state;}
	}
	
	Collider m_collider;
	Transform myTransform;

	//etc
	private float _posx;

	#region "UNITY FUCTION"
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Check_Animation();
	}
	#endregion


	#region "LOCAL FUNCTION"
	//================================================================================
	//change state
	//================================================================================
	public void Change_State(CANNON_TYPE _type,CANNON_STATE _state){
		
		m_type = _type;
		m_state = _state;
		
		switch(_state){
		case CANNON_STATE.INIT:

			break;
		case CANNON_STATE.ACTIVE:
			
			// A null boomList marks the first activation, so the delegates are registered only
			// once even when a recycled object is activated again.
			if(boomList == null){
				boomList = new List<GameObject>();
				cannon_ani[0].RegisterColliderTriggerDelegate(Cannon_CollderEvent);
				cannon_ani[1].RegisterColliderTriggerDelegate(Cannon_CollderEvent);
				cannon_ani[1].RegisterUserTriggerDelegate(Cannon_UserEvent);
			}
		

			//cannon play init
			cannon_ani[0].Play("npc_idle");
			cannon_ani[1].Play("cannon_idle");
			break;
		case CANNON_STATE.OPEN:
			cannon_ani[1].Play("cannon_open");
			break;
		case CANNON_STATE.FIRE:
			BaseGame.sound.Play_MultySound(CM_SOUND.EFF_CANNON);
			cannon_ani[1].Play("cannon_fire");
			break;
		case CANNON_STATE.REMOVE:
			BaseGame.sound.Play_MultySound(CM_SOUND.EFF_NPC);
			
			cannon_ani[0].Play("npc_hit");
			cannon_ani[1].Play("cannon_close");
			
			// The npc_body score is added only when the character's Get_Power returns true.
			if(BaseGame.chrscript.Get_Power()){
				Game_Mgmt.instance.Set_GameScore("npc_body");
			}
			break;
		case CANNON_STATE.INACTIVE:

			// The bombs go first, because once the object is handed on, this cannon no longer
			// tracks them.
			Destroy_Boom();
			Delete_Object();
			break;
		}
	}
	//================================================================================
	//animation
	//================================================================================
	private void Check_Animation(){
		
		// Polled every frame: as soon as "cannon_open" stops playing, the cannon moves to FIRE.
		if(m_state == CANNON_STATE.OPEN){
			if(!cannon_ani[1].IsPlaying("cannon_open")){
				Change_State(m_type,CANNON_STATE.FIRE);
			}
		}
	}
	private void Delay_Boom(){
		
		Change_State(m_type,CANNON_STATE.FIRE);
		
	}
	//================================================================================
	//delete objec
	//================================================================================
	private void Delete_Object(){
		
		// A recycler is used when present; otherwise the object is destroyed.
		if(BaseGame.garbagecontrol != null){
			BaseGame.garbagecontrol.Recive_GameObject(gameObject);
		}else{
			GameObject.Destroy(gameObject);
		}
	}
	//================================================================================
	//boom
	//================================================================================
	private void Destroy_Boom(){
		
		foreach(GameObject obj in boomList){
			GameObject.Destroy(obj);
		}
		boomList.Clear();
	}

	private void Create_Boom(){

		// Instantiate gives the bomb no parent, so it does not move with the cannon; the bomb
		// scrolls itself.
		GameObject boom = Instantiate(cannon_boom) as GameObject;
		boomList.Add(boom);
	}

	#endregion



	#region "PUBLIC FUCTION"
	//================================================================================
	//create object
	//================================================================================
	public void Create_Object(){
		
		//transfrom
		myTransform = transform;

	}
	public void Create_Object(CANNON_TYPE _type, Vector3 _rootpos, Vector3 _scale){
		
		//init
		Create_Object();
		
		//value
		myTransform.position=_rootpos;
		myTransform.localScale = _scale;

		Change_State(_type,CANNON_STATE.ACTIVE);
	}

	public void Create_Object(CANNON_TYPE _type, Vector3 _rootpos, Vector3 _scale, Vector3[] _subpos, Vector3[] _subscale){
		
		//init
		Create_Object();
		
		//subtype
		myTransform.position=_rootpos;
		myTransform.localScale = _scale;
		
		// The loop length comes from _subpos, so _subscale and cannon_ani need at least as many
		// entries.
		for(int i = 0;i<_subpos.Length;i++){
			cannon_ani[i].transform.localPosition = _subpos[i];
			cannon_ani[i].transform.localScale = _subscale[i];
		}
		
		Change_State(_type,CANNON_STATE.ACTIVE);
	}
	//================================================================================
	//move
	//================================================================================
	public void Move_Block(){
		
		if(m_state != CANNON_STATE.INACTIVE && m_state != CANNON_STATE.INIT && myTransform != null){
			
			
			
			// With gamespeed 0.05 the cannon moves -0.05 per call, scaled by ditancespeed on the
			// back layer; Translate uses local axes.
			_posx = -BaseGame.gamespeed;
			if(Util_Game.Get_BackLayer(myTransform.position.z)){
				_posx *=BaseGame.ditancespeed;
			}
			myTransform.Translate(_posx,0,0);
			
			if(myTransform.position.x < -4f){
				Change_State(m_type,CANNON_STATE.INACTIVE);
			}
		}
		
	}
	#endregion

	#region "COLLIDER EVENT"
	//================================================================================
	//play event
	//================================================================================
	public void Cannon_CollderEvent (ColliderTriggerEvent triggerEvent)
	{

		// Names and tags are compared as exact strings, and only ENTER events on bone "holl" open
		// the cannon.
		if(triggerEvent.otherCollider.name == "Bomb_Collier" && triggerEvent.boneName =="holl" && triggerEvent.triggerType == ColliderTriggerEvent.TRIGGER_TYPE.ENTER){

			Change_State(m_type,CANNON_STATE.OPEN);

		}else if(Util.Check_ChrCrash(triggerEvent.otherCollider.tag) || Util.Check_ChrCrash(triggerEvent.otherCollider.name)){

			if(triggerEvent.boneName =="npc_body"){
				if (triggerEvent.triggerType == ColliderTriggerEvent.TRIGGER_TYPE.ENTER)
				{
					// The check stops repeated ENTER events from replaying the sound and adding
					// the score again.
					if(m_state !=CANNON_STATE.REMOVE){
						Change_State(m_type,CANNON_STATE.REMOVE);
					}
				}
			}

		}


	}

	//================================================================================
	//user event
	//================================================================================
	private void Cannon_UserEvent (UserTriggerEvent triggerEvent)
	{
		// Each "cannon_fire" trigger on "holl" adds one bomb.
		if(triggerEvent.tag == "cannon_fire" && triggerEvent.boneName == "holl" ){
			Create_Boom();
		}

	}
	#endregion


}
