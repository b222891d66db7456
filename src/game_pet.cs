/*
 * Shows a pet companion through SmoothMoves bone animations, placed on the character's current
 * layer and rising or sinking with the jump button. Set_Pet records the start position on its
 * first call and resets to INIT. Outside calls to Change_State bring in APPEAR, WARP or INACTIVE.
 * After a short frame delay, Update checks during gameplay whether the APPEAR or INACTIVE clip has
 * ended, advancing to MOVE or INIT, and applies the vertical motion.
 */
using UnityEngine;
using SmoothMoves;

public class game_pet : MonoBehaviour {

	/// <summary>
	/// Combined as "{type}_{state}" using the enum values as indexes; for example, type index 3
	/// with state index 1 gives "tiger_idle".
	/// </summary>
	private string[] type_name={"cloud","hak","turtle","tiger","croc","dragon"};
	private string[] state_name={"start","idle","end"};
	private PET_TYPE type;
	private PET_STATE state;
	private Transform myTransform;
	public BoneAnimation pet_animation;
	private bool m_isForWordLayer;
	private Vector3 start_pos;

	private int m_delaycnt;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {

		// The counter is never reset, so after the first few frames the checks run every frame.
		m_delaycnt ++;
		if(m_delaycnt>3){
			Check_Animation();
			Update_Move();
		}

	}

	public void Set_Pet(PET_TYPE _type){
		type = _type;
		if(myTransform == null){
			myTransform = transform;
			start_pos = myTransform.position;
		}

		Change_State(PET_STATE.INIT);
	}

	private string Get_AnimationName(PET_TYPE _type,PET_STATE _state){

		return string.Format ("{0}_{1}",type_name[(int)_type],state_name[(int)_state]);
	}

	public void Change_State(PET_STATE _state){
		// The layer is read again on every state change, so positions and camera zoom follow the
		// character's layer.
		m_isForWordLayer = BaseGame.chrscript.Chr_ForWordLayer;
		
		state = _state;
		switch(_state){
		case PET_STATE.INIT:
			pet_animation.renderer.enabled = false;
			BaseGame.effectfont.Set_ChrEachEffect(CHR_EFFECT.CLOUD_LINE,false);
			break;
		case PET_STATE.APPEAR:
			Set_PetPosition();
			pet_animation.renderer.enabled = true ;
			pet_animation.Play(Get_AnimationName(type,_state));
			BaseGame.effectfont.Set_ChrEachEffect(CHR_EFFECT.CLOUD_LINE,true);
			break;
		case PET_STATE.MOVE:
			pet_animation.Play (Get_AnimationName(type,_state));
			break;
		case PET_STATE.WARP:
			Set_PetPosition();
			// WARP moves the pet to the current layer, zooms the camera out for the forward layer
			// or in for the back layer, and goes straight on to MOVE.
			if(m_isForWordLayer == true){
				camera_script.instance.Change_State(CAMERA_STATE.ZOOM_OUT);
			}else{
				camera_script.instance.Change_State(CAMERA_STATE.ZOOM_IN);
			}
			Change_State(PET_STATE.MOVE);
			break;
		case PET_STATE.INACTIVE:
			BaseGame.effectfont.Set_ChrEachEffect (CHR_EFFECT.CLOUD_LINE,false);
			pet_animation.Play (Get_AnimationName(type,_state));
			break;
		}
	}

	private void Set_PetPosition(){
		if(m_isForWordLayer == true){
			myTransform.position = start_pos;
		}else{
			// Fixed position used for the back layer. Only the forward layer returns to the
			// recorded start position.
			myTransform.position = new Vector3(-1.0f,0.5f,5.0f);
		}
		myTransform.localScale = Util_Game.Get_ChrScale(m_isForWordLayer,false);

	}

	private void Update_Move(){

		if(BaseGame.game_state != GAME_STATE.GAME){
			return;
		}

		float _posy = 0;
		if(state == PET_STATE.MOVE){
			// While jump is held the pet climbs to a cap of 0.35 on the forward layer (about 1
			// unit/s) or 0.7 on the back layer (half speed). When released, it sinks to -0.5 or
			// 0.2 at the same rates.
			if(BaseGame.chrscript.Chr_JumpPress == true){
				if(m_isForWordLayer == true){
					if(myTransform.transform.localPosition.y < 0.35f){
						_posy = Time.deltaTime ;
					}
				}else{
					if(myTransform.transform.localPosition.y < 0.7f){
						_posy = Time.deltaTime * 0.5f;
					}
				}
			}else{
				if(m_isForWordLayer == true){
					if(myTransform.transform.localPosition.y > -0.5f){
						_posy = -Time.deltaTime;
					}
				}else{
					if(myTransform.transform.localPosition.y > 0.2f){
						_posy = -Time.deltaTime * 0.5f;
					}
				}
			}
			
			if(_posy != 0){
				myTransform.transform.Translate(0,_posy,0);
			}
		}
	}

	private void Check_Animation(){
		if(BaseGame.game_state != GAME_STATE.GAME){
			return;
		}

		if((state == PET_STATE.APPEAR)||(state == PET_STATE.INACTIVE)){
			// A clip that is no longer playing counts as finished.
			if(pet_animation.IsPlaying(Get_AnimationName(type,state)) == false){
				if(state == PET_STATE.APPEAR){
					Change_State(PET_STATE.MOVE);
				}else if(state == PET_STATE.INACTIVE){
					Change_State(PET_STATE.INIT);
				}
			}
		}
	}

}
