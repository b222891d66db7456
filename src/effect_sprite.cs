/*
 * Plays tk2d sprite animations for hits, pickups and traps, and switches the fixed effects that
 * follow the character. Fixed effects are animators in Effect_Fixed, picked by their FIXED_EFFEC
 * value. Block effects use a pool of 15 copies of Effect_Prefabs, built on the first Set_Effect
 * and reused in turn. An idle copy waits at Board_Control.endPosition, and its completion callback
 * sends it back there. Instance finds the component once with FindObjectOfType and then caches it.
 */
using UnityEngine;
using System.Collections.Generic;

public class effect_sprite : MonoBehaviour {

	public GameObject Effect_Prefabs;
	/// <summary>
	/// Indexed by the integer value of FIXED_EFFEC; element 0 moves and shows together with
	/// SKILL_HAND1.
	/// </summary>
	public tk2dSpriteAnimator[] Effect_Fixed;

	/// <summary>
	/// Pool slot that the next Set_Effect uses; it wraps to 0 after gameeffect_Maxindex-1.
	/// </summary>
	private int gameeffect_index;
	private int gameeffect_Maxindex;
	private List<tk2dSpriteAnimator> gameeffectEmptyList;


	#region " SINGLETON "
	private static effect_sprite _instance = null;
	public static effect_sprite Instance {
		get {
			if ( _instance == null ) {
				// If no effect_sprite exists this stays null, and the search runs again on the
				// next access.
				_instance = FindObjectOfType( typeof(effect_sprite) ) as effect_sprite;
			}
			return _instance;
		}
	}
	#endregion


	#region "FIXED EFFECT"
	//================================================================================
	//set fixed effect
	//================================================================================
	public void Init_FixedEffect(){

		//all effection init
		for(int i =1;i<5;i++){
			Set_FixedEffect((FIXED_EFFEC)i,false);
		}
	}
	public void Set_FixedEffect(FIXED_EFFEC _effect, bool _isActive){
	
	
		switch(_effect){
		case FIXED_EFFEC.SKILL_HAND1:
			
			if(_isActive){
				// Plays the hand animation and moves element 0 back and forth to local x 0.27
				// every 0.26 s, ping-ponging; turning it off stops both the animator and the
				// tween.
				Effect_Fixed[(int)_effect].Play();
				iTween.MoveTo(Effect_Fixed[0].gameObject, iTween.Hash("x",0.27f, "time", 0.26f,"isLocal", true, "easeType", iTween.EaseType.easeInOutQuad, "looptype", "pingPong"));
			}else{
				
				Effect_Fixed[(int)_effect].Stop();
				iTween.Stop(Effect_Fixed[0].gameObject);
			}
			
			// The renderers follow the flag in both branches, so the flag also sets visibility.
			Effect_Fixed[(int)_effect].renderer.enabled = _isActive;
			Effect_Fixed[0].renderer.enabled = _isActive;
			
			break;
		case FIXED_EFFEC.FEVER:
		case FIXED_EFFEC.MAGNET:
		case FIXED_EFFEC.SHIELD:
			
			if(_isActive){
				Effect_Fixed[(int)_effect].Play();
			}else{
				Effect_Fixed[(int)_effect].Stop();
			}
			
			Effect_Fixed[(int)_effect].renderer.enabled = _isActive;
			
			break;
		}

	}
	#endregion




	void Instantiate_Effect(int _index){

		// The new animator is appended, so _index must equal the list count before the add for the
		// lookup below to reach it; it is parented to this object.
		GameObject n_obj = Instantiate(Effect_Prefabs) as GameObject;
		gameeffectEmptyList.Add(n_obj.GetComponent<tk2dSpriteAnimator>());
		gameeffectEmptyList[_index].transform.parent = gameObject.transform;
	}



	#region "EFFECT"
	//================================================================================
	//set effect
	//================================================================================
	public void Set_Effect(EFFECT_BLOCK _effecttype,Vector3 _pos, bool _isview){

		// With the option at index 3 false nothing runs, not even hiding, and the pool is not
		// built.
		if(!SaveLoad.instance.Get_Data().option[3]){
			return;
		}

		// Built once: 15 copies, each parked at the end position until it is used.
		if(gameeffectEmptyList == null){

			gameeffectEmptyList=new List<tk2dSpriteAnimator>();
			gameeffect_index =0;
			gameeffect_Maxindex = 15;
			gameeffectEmptyList.Clear();
			for(int i=0;i<gameeffect_Maxindex;i++){
				Instantiate_Effect(i);
				gameeffectEmptyList[i].transform.localPosition = Board_Control.endPosition;
			}
		}
		
		bool isforward =true;
		// Positions with z above 3 count as not forward; they get half scale and smaller offsets.
		if(_pos.z >3f){
			isforward=false;
		}
		
		if(_isview){

			switch(_effecttype){
			case EFFECT_BLOCK.WALL_NOR:
				
				// Forward example: (1, 2, 1) becomes (1, 1.7, 0.9); not forward, it becomes (1,
				// 1.9, 0.9).
				_pos = new Vector3(_pos.x, _pos.y, _pos.z -0.1f);
				if(isforward){
					_pos.y += -0.3f;
				}else{
					_pos.y += -0.1f;
				}
				View_Effect(gameeffect_index,_pos,isforward,"normal_hit");
				
				break;
				
			case EFFECT_BLOCK.WALL_FEVER:

				if(isforward){
					_pos = new Vector3(_pos.x +0.3f, _pos.y -0.3f, _pos.z -0.1f);
				}else{
					_pos = new Vector3(_pos.x +0.1f, _pos.y -0.1f, _pos.z -0.1f);
				}
				View_Effect(gameeffect_index,_pos,isforward,"fever_hit");

				break;
			case EFFECT_BLOCK.WALL_DUST:
				
				// Unlike the other cases, dust adds 0.01 to z instead of subtracting.
				_pos = new Vector3(_pos.x+0.2f, _pos.y-0.5f, _pos.z+0.01f);
				View_Effect(gameeffect_index,_pos,isforward,"hit_dust");
				
				break;
			case EFFECT_BLOCK.ITEM_NOR:

				_pos = new Vector3(_pos.x, _pos.y, _pos.z -0.01f);
				View_Effect(gameeffect_index,_pos,isforward,"get_item");
				
				break;
			case EFFECT_BLOCK.ITEM_COIN:
				
				_pos = new Vector3(_pos.x, _pos.y, _pos.z -0.01f);
				View_Effect(gameeffect_index,_pos,isforward,"get_coin");
				
				break;
			case EFFECT_BLOCK.ITEM_HP:
				
				_pos = new Vector3(_pos.x, _pos.y, _pos.z -0.01f);
				View_Effect(gameeffect_index,_pos,isforward,"hp");
				
				break;
			case EFFECT_BLOCK.ITEM_JUMP:
				
				_pos = new Vector3(_pos.x, _pos.y, _pos.z -0.01f);
				View_Effect(gameeffect_index,_pos,isforward,"item_jump");
				break;
			case EFFECT_BLOCK.SKILL_WARP:
				
				_pos = new Vector3(_pos.x, _pos.y, _pos.z -0.01f);
				View_Effect(gameeffect_index,_pos,isforward,"warp");
				break;
			case EFFECT_BLOCK.TRAP_BOOM:
				
				_pos = new Vector3(_pos.x, _pos.y-0.2f, _pos.z -0.01f);
				View_Effect(gameeffect_index,_pos,isforward,"bomb");
				break;
				
			}
			
			// The slot advances even for a type with no case, and the 16th call takes slot 0
			// again, cutting off its animation.
			gameeffect_index++;
			
			if(gameeffect_index > gameeffect_Maxindex-1){
				gameeffect_index =0;
			}
		}else{
		
			// Hiding only moves every copy to the end position; it does not stop their animations.
			for(int i=0;i<gameeffectEmptyList.Count;i++){
				gameeffectEmptyList[i].transform.localPosition=Board_Control.endPosition;
			}
		}
		
	}
	private void View_Effect(int _index,Vector3 _pos,bool _isforward, string _playname){
		
		// Sets the world position, while parking uses localPosition.
		gameeffectEmptyList[_index].transform.position = _pos;
		
		if(_isforward){
			gameeffectEmptyList[_index].transform.localScale=Vector3.one;
		}else{
			gameeffectEmptyList[_index].transform.localScale=new Vector3(0.5f,0.5f,1);
		}
		
		gameeffectEmptyList[_index].Play(_playname);
		// Assigning instead of adding replaces any handler an earlier use of this slot left on the
		// animator.
		gameeffectEmptyList[_index].AnimationCompleted = EffectAni_CompleteDelegate;
	}
	private void EffectAni_CompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clipId) {

		// The callback removes itself and returns the copy to the end position, ready for reuse.
		sprite.AnimationCompleted = null;
		sprite.transform.position=Board_Control.endPosition;
		
	}
	#endregion


}
