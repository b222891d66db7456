/*
 * Controls a breakable wall built from several physics pieces and steps it through the WALL_STATE
 * lifecycle. Create_WallObject activates the wall, caching piece start positions and rigidbodies
 * and holding every piece kinematic at rest. A trigger from the character or a cannon bomb
 * switches it to BREAK, which plays effects and sound and launches the pieces with forces scaled
 * by character level. Update then polls until the pieces settle and moves the wall to BREAK_OUT.
 * Move_Block scrolls the wall left; once it is off screen it goes INACTIVE, which resets the
 * pieces and hands the object to garbage control or destroys it.
 */
using UnityEngine;

public enum WALL_STATE
{
	INIT, //초기화. 벽이 사라졌을때
	ACTIVE,// 사용중으로 적용. 콜라이더 사용,
	BREAK, // 벽이 깨질때.
	BREAK_OUT, //벽이 깨지고 끝났을때
	INACTIVE // 벽이 화면밖에. 초기화라는 신호. 오브젝트를 숨김.
}
public enum WALL_TYPE
{
	WALL_TYPE_01 = 1, // 댄스홀
	WALL_TYPE_02, // 병원
	WALL_TYPE_03 // 시가지
}
public class game_wall : MonoBehaviour {
	/// <summary>
	/// sub_transform, start_pos and sub_rigidbody share one index; sub_sprite is ordered by the
	/// digit at the end of each child's name.
	/// </summary>
	public Transform[] sub_transform;
	private Vector3[] start_pos;
	private Rigidbody[] sub_rigidbody;
	private tk2dSprite[] sub_sprite;
	public WALL_STATE State{ get{ return m_state;}}
	WALL_TYPE m_type = WALL_TYPE.WALL_TYPE_01;
	private WALL_STATE m_state;
	private Collider m_collider;
	private Transform myTransform;
	/// <summary>
	/// Frame counter for Check_Force. BREAK sets it to -10, so the first settle check waits 15
	/// frames, and later checks come every 5 frames.
	/// </summary>
	private int m_checkcnt;

	private Vector3 m_breakpos;

	private float _posx;


	void Start () {
	}
	
	void Update () {
		Check_Force();
	}

	public void Change_State(WALL_STATE _state){
		m_state = _state;
		switch(_state){
		// Change_State does no work for INIT; only Set_Object acts on that state.
		case WALL_STATE.INIT:
			break;
		case WALL_STATE.ACTIVE:
			this.collider.enabled = true;
			Set_Object(_state);
			break;
		case WALL_STATE.BREAK:
			if(BaseGame.isfever){
				// The break effect appears where the wall stood when it was hit, and the dust
				// effect appears at its current position.
				effect_sprite.Instance.Set_Effect(EFFECT_BLOCK.WALL_FEVER, m_breakpos, true);
			}else {
				effect_sprite.Instance.Set_Effect(EFFECT_BLOCK.WALL_NOR, m_breakpos, true);
			}
			effect_sprite.Instance.Set_Effect(EFFECT_BLOCK.WALL_DUST, myTransform.position, true);
			BaseGame.sound.Play_MultySound(CM_SOUND.EFF_SUCCESS);

			collider.enabled = false;
			Set_Object(_state);
			break;
		case WALL_STATE.BREAK_OUT:
			Set_Object(_state);
			break;
		case WALL_STATE.INACTIVE:
			Set_Object(_state);
			Delete_Object();
			break;
		}
	}
	public void Change_WallState(WALL_STATE _state){
		myTransform = this.transform;
		// The arrays are built only on the first call, so a reused wall keeps its sprite order.
		if( start_pos == null){
			start_pos = new Vector3[sub_transform.Length];
			sub_rigidbody = new Rigidbody[sub_transform.Length];
			sub_sprite = GetComponentsInChildren<tk2dSprite>();
			tk2dSprite[] sprite_copy = (tk2dSprite[])sub_sprite.Clone();
			int getid = 0;
			for( int i = 0; i < sprite_copy.Length; i ++){
				// The last character of a child's name, minus one, is its slot, so a name ending
				// in "3" goes to index 2. Each name must end in a digit from 1 up to the sprite
				// count.
				getid = System.Convert.ToInt32( sprite_copy[i].gameObject.name.Substring(
						sprite_copy[i].gameObject.name.Length-1,1)) -1;
				sub_sprite[ getid ] = sprite_copy[i];
			}
			sprite_copy = null;
		}
		for( int i = 0; i < sub_transform.Length; i ++){
			// Start positions are read again on every call from the pieces' current local
			// positions.
			start_pos[i] = sub_transform[i].localPosition;
			sub_rigidbody[i] = sub_transform[i].GetComponent<Rigidbody>();
		}
		Change_State(_state);
	}
	public void Delete_Object(){
		if(BaseGame.garbagecontrol != null){
			BaseGame.garbagecontrol.Recive_GameObject( this.gameObject);
		}else {
			GameObject.Destroy( this.gameObject);
		}
	}

	public void Create_WallObject(){
		Change_WallState(WALL_STATE.ACTIVE);
	}
	public void Create_WallObject( Vector3 _pos, Vector3 _scale){
		Create_WallObject();
		myTransform.position =  _pos;
		myTransform.localScale = _scale;
		for( int i = 0; i < sub_transform.Length; i ++){
			sub_transform[i].localPosition = start_pos[i];
			sub_rigidbody[i].isKinematic = true;
		}
		
		// The theme index is zero-based while WALL_TYPE starts at 1. Sprites are renamed only when
		// the type changes: theme 1 gives type 2 and names "w_t02_01", "w_t02_02" and so on.
		WALL_TYPE _type = (WALL_TYPE)(BaseGame.game_thema+1);
		if( m_type != (_type)){
			m_type = _type;
			for( int i = 0; i < sub_sprite.Length ; i ++){
				string spritename = string.Format("w_t{0:00}_{1:00}", (int)m_type, i+1);
				sub_sprite[i].SetSprite(spritename);
			}
		}

		// ACTIVE is applied a second time after the move and scale, putting the pieces back at
		// their start positions.
		Change_State(WALL_STATE.ACTIVE);
	}

	void Set_Object(WALL_STATE _state){
		m_checkcnt=0;
		switch( _state){
		case WALL_STATE.INIT:
			collider.enabled = false;
			break;
		case WALL_STATE.ACTIVE:
			collider.enabled = true;
			for( int i = 0; i < sub_transform.Length; i ++){
				sub_transform[i].localPosition = start_pos[i];
				sub_rigidbody[i].isKinematic = true;
				sub_rigidbody[i].collider.enabled = false;
				sub_rigidbody[i].Sleep();
			}
			break;
		case WALL_STATE.BREAK:
			m_checkcnt=-10;
			collider.enabled = false;
			int chrlevel = Util_Game.Get_Chrlevel(BaseGame.sel_chr);
			if(BaseGame.isfever){
				// Fever launches the pieces as if the character were at level 100.
				chrlevel = 100;
			}
			float dis;
			float upp;
			for( int i = 0; i < sub_transform.Length; i ++){
				sub_rigidbody[i].isKinematic = false;
				sub_rigidbody[i].collider.enabled = true;
				sub_rigidbody[i].WakeUp();
				if( BaseGame.chrscript.Chr_ForWordLayer){
					// On the forward layer a level-10 character gets an x force of 2.1 to 5.0 and
					// a y force of 1.7 to 2.7. The back layer uses smaller factors.
					dis = chrlevel * 0.03f;
					upp = chrlevel * 0.02f;
					sub_rigidbody[i].AddForce( new Vector3( Random.Range(1.8f+dis, 4.7f+dis),
					                                       Random.Range(1.5f+upp, 2.5f+upp),0));
					// The integer overload of Random.Range excludes its maximum, so the spin
					// ranges from -10 to -119.
					sub_rigidbody[i].AddTorque(new Vector3(	0,0, -Random.Range(10, 120)));
				}else {
					dis = chrlevel * 0.020f;
					upp = chrlevel * 0.006f;
					sub_rigidbody[i].AddForce( new Vector3( Random.Range(1.1f+dis, 2.6f+dis),
					                                       Random.Range(1.0f+upp, 2.0f+upp),0));
					sub_rigidbody[i].AddTorque(new Vector3(	0,0, -Random.Range(0, 100)));
				}		 
				
			}
			// On the boss level a wall broken while the character's power is on adds a "wall"
			// score.
			if( Application.loadedLevel ==(int) GAME_STAGE.BOSS){
				if( BaseGame.chrscript.Get_Power() == true){
					Game_Mgmt.instance.Set_GameScore("wall");
				}
			}
			break;
		case WALL_STATE.BREAK_OUT:
			for( int i = 0; i < sub_transform.Length; i ++){
				sub_rigidbody[i].isKinematic = true;
				sub_rigidbody[i].collider.enabled = false;
				sub_rigidbody[i].Sleep();
			}
			break;
		case WALL_STATE.INACTIVE:	
			for( int i = 0; i < sub_transform.Length; i ++){
				// Only pieces still under physics are frozen, but every piece gets its start
				// position and rotation back.
				if(sub_rigidbody[i].isKinematic == false){
					sub_rigidbody[i].isKinematic = true;
					sub_rigidbody[i].collider.enabled = false;
					sub_rigidbody[i].Sleep();
				}
				sub_transform[i].localPosition = start_pos[i ];
				sub_transform[i].localRotation = Quaternion.Euler(Vector3.zero);
			}
			break;
		}
	}


	void Check_Force(){
		if( m_state == WALL_STATE.BREAK){
			m_checkcnt ++;
			if( m_checkcnt > 4){
				m_checkcnt = 0;
				int lockcnt = 0;
				for( int i = 0; i < sub_transform.Length; i ++){
					// A piece counts as moving above a speed of 0.05. When none are moving, the
					// wall settles into BREAK_OUT.
					if( sub_rigidbody[i].velocity.magnitude >0.05f ){
						lockcnt ++;
					}
				}
				if( lockcnt ==0){
					Change_State(WALL_STATE.BREAK_OUT);
				}
			}
		}
	}
	public void Move_Block(){
		if( m_state != WALL_STATE.INACTIVE && m_state != WALL_STATE.INIT){
			_posx = -BaseGame.gamespeed;
			if( Util_Game.Get_BackLayer(myTransform.position.z)){
				_posx *= BaseGame.ditancespeed;
			}
			myTransform.Translate(_posx,0,0);
			// Past x = -5 an unsettled wall is forced to BREAK_OUT first and goes INACTIVE on a
			// later call.
			if(myTransform.position.x < -5){
				if( m_state != WALL_STATE.BREAK_OUT){
					Change_State(WALL_STATE.BREAK_OUT);
				}else {
					Change_State(WALL_STATE.INACTIVE);
				}
			}
		}
	}



	void OnTriggerEnter(Collider other){
		if(  Util.Check_ChrCrash(other.tag) || Util.Check_ChrCrash(other.name) || other.tag == "canon_bomb"){
		// Hits are ignored once the wall is breaking or already broken.
		if( m_state != WALL_STATE.BREAK && m_state != WALL_STATE.BREAK_OUT){
			m_breakpos = myTransform.position;
			Change_State(WALL_STATE.BREAK);
		}
		}
	}


}
