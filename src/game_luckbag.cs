/*
 * Runs a luck bag that drifts left across the screen, bobbing up and down, and drops random items
 * when a powered character hits it. INIT places it at x 2 on a randomly chosen layer. While
 * ACTIVE, Update moves it during unpaused gameplay. HIT plays an animation whose "drop_item" frame
 * event spawns an item through board control, and its completion returns the bag to ACTIVE at a
 * higher speed. Each hit raises the hit count, which speeds the drift and the bobbing and widens
 * the item roll. INACTIVE falls straight back to INIT, and Get_Idle reports either state as idle.
 */
using UnityEngine;

public class game_luckbag : MonoBehaviour {
	/// <summary>
	/// Indexed by (int)LUCKBAG_STATE. The INIT and INACTIVE entries are never played, because
	/// Change_State skips animation for those states.
	/// </summary>
	private string[] _aniname={"luckbag_idle","luckbag_idle","luckbag_hit","luckbag_idle"};
	private LUCKBAG_STATE m_state;
	
	public tk2dSpriteAnimator animSprite;
	private Transform myTransform;
	private Collider myCollider;

	/// <summary>
	/// Starts at 1 and grows with each hit. It feeds the drift speed, the bob frequency and the
	/// range of the item roll.
	/// </summary>
	private int m_luckbag_hitcount = 1;
	private float m_luckbag_speed;
	private Vector3 luckbag_basepos;
	private bool isforwardlayer;
	private int m_getitem;

	public bool Get_Idle(){
		if((m_state == LUCKBAG_STATE.INIT)||(m_state == LUCKBAG_STATE.INACTIVE)){
			return true;
		}
		
		return false;
	}
	
	// Update is called once per frame
	void Update () {
		if((BaseGame.game_state == GAME_STATE.GAME)
			&&(BaseGame.isPause == false)
			){
			
			Move_Block(m_luckbag_speed);
		}			
	}
	
	private string Get_AniName(LUCKBAG_STATE _state){
		return _aniname[(int)_state];
	}
	
	public void Change_State(LUCKBAG_STATE _state){

		m_state = _state;
		if((_state != LUCKBAG_STATE.INIT)&&(_state != LUCKBAG_STATE.INACTIVE)){
			animSprite.Play(Get_AniName (_state));
		}
		
		switch(_state){
		case LUCKBAG_STATE.INIT:
			// The integer roll gives 0–9, so the forward layer is chosen for 6–9, a 4 in 10
			// chance.
			isforwardlayer = (Random.Range(0,10) > 5)?true:false;
			if(isforwardlayer == true){
				myTransform.localPosition = new Vector3(2.0f,0.0f,-0.06f);
			}else{
				myTransform.localPosition = new Vector3(2.0f,0.4f,4.95f);
			}
			myTransform.localScale = Util_Game.Get_ChrScale(isforwardlayer,false);
			m_luckbag_hitcount = 1;
			// Bobbing adds its offset to this base y and pins z to it.
			luckbag_basepos = myTransform.localPosition;
			animSprite.renderer.enabled = true;

			if(BaseGame.game_state == GAME_STATE.GAME){
				BaseGame.sound.Play_MultySound(CM_SOUND.EFF_BOMB);
			}
			break;
			
		case LUCKBAG_STATE.ACTIVE:
			// Leftward speed per frame grows with hits: a count of 1 gives -0.007 and a count of 2
			// gives -0.009.
			m_luckbag_speed = -(0.005f + m_luckbag_hitcount * 0.002f);
			myCollider.enabled = true;
			break;
			
		case LUCKBAG_STATE.HIT:
			if(Game_Mgmt.instance != null){
				Game_Mgmt.instance.Plus_Count(MCOUNT_TYPE.LUCKBAG,1);
			}
			BaseGame.sound.Play_MultySound(CM_SOUND.EFF_BOKJOO);
			m_luckbag_hitcount ++;
			// A positive speed pushes the bag right while the hit animation plays, roughly 0.016 ×
			// 1.75 ≈ 0.028 per frame at 60 fps. The collider is disabled so one hit cannot
			// register twice.
			m_luckbag_speed = Time.deltaTime * Random.Range(1.7f,1.8f);
			myCollider.enabled = false;
			break;
			
		case LUCKBAG_STATE.INACTIVE:
			myCollider.enabled = false;
			animSprite.renderer.enabled = false;
			// An inactive bag re-initializes at once, so it rests in INIT at its start position.
			Change_State(LUCKBAG_STATE.INIT);
			break;
			
		}
	}
	
	private void  Event_CompleteAnimation(tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip){
		if(m_state == LUCKBAG_STATE.HIT){
			Change_State(LUCKBAG_STATE.ACTIVE);
		}
	}
	
	private void Event_UserAnimation(tk2dSpriteAnimator anim, tk2dSpriteAnimationClip clip, int frame){		
		if((clip.frames[frame].eventInfo == "drop_item")&&(m_state == LUCKBAG_STATE.HIT)){

			// The integer range excludes its upper bound, and the count was already raised by this
			// hit. After the first hit the count is 2, giving 0–6. A previous item above 1 forces
			// type 1 when this roll is also above 1. Rolls above 7 (possible from a count of 6)
			// and an orb while an orb is already counted are re-rolled in 0–5.
			int itemtype = Random.Range(0,6 + (m_luckbag_hitcount / 2));
			if((m_getitem > 1)&&(itemtype > 1)){
				itemtype = 1;
			}else if(itemtype > 7){
				itemtype = Random.Range(0,6);
			}else if((itemtype == (int)MAPITEM_TYPE.GAME_ITEM_ORB)&&(BaseGame.game_count[(int)MCOUNT_TYPE.ORB] > 0)){
				itemtype = Random.Range(0,6);
			}
			m_getitem = itemtype;
			
			BaseGame.boardcontrol.Create_GameItem(OBJ_KIND.ITEM,itemtype,myTransform.position,myTransform.localScale);

		}

	}

	public void Create_LuckBag(){
		// One-time setup, keyed on the cached collider, so callbacks are not registered again on
		// reuse.
		if(myCollider == null){
			myTransform = transform;
			animSprite.AnimationCompleted = Event_CompleteAnimation;
			animSprite.AnimationEventTriggered = Event_UserAnimation;
			myCollider = GetComponent<Collider>();
		}
		Change_State(LUCKBAG_STATE.INIT);
	}
	
	public void Move_Block(float _posx){
		// Nothing moves before Create_LuckBag or while the bag is idle.
		if((myTransform != null)&&(m_state != LUCKBAG_STATE.INACTIVE)&&(m_state != LUCKBAG_STATE.INIT)){
			if(Util_Game.Get_BackLayer(myTransform.position.z) == true){
				_posx *= BaseGame.ditancespeed;
			}
			
			myTransform.Translate(_posx,0,0);
			
			if(myTransform.position.x < -4.0f){
				Change_State(LUCKBAG_STATE.INACTIVE);
			}
			Update_HeightMove();
		}					
	}
	
	private float _speed;
	private float _movepos;
	private void Update_HeightMove(){
		if(m_state == LUCKBAG_STATE.ACTIVE){
			// Time.time gives all bags a shared phase. Frequency is 2 + 0.2 × hit count radians
			// per second, and the amplitude is 0.6 on the forward layer and 0.25 on the back
			// layer.
			_speed = Time.time * (2.0f + (m_luckbag_hitcount * 0.2f));
			if(isforwardlayer == true){
				_movepos = Mathf.Sin(_speed) * 0.6f;
			}else{
				_movepos = Mathf.Sin(_speed) * 0.25f;
			}
			
			myTransform.position = new Vector3(myTransform.position.x,luckbag_basepos.y + _movepos, luckbag_basepos.z);
		}
	}
	
	void OnTriggerEnter(Collider other){
		if(true == Util.Check_ChrCrash(other.tag) ||
			true == Util.Check_ChrCrash (other.name)){
			// Only a powered character can hit the bag, and only while it is ACTIVE.
			if((BaseGame.chrscript.Get_Power() == true)&&(m_state == LUCKBAG_STATE.ACTIVE)){
				Change_State(LUCKBAG_STATE.HIT);
			}
		}
	}
}
