/*
 * Works like a cooldown skill for warping. A press counts only during GAME state or when the
 * tutorial allows JUMP_WARP1, and it warps the character only once coolTime has fallen below zero.
 */
using UnityEngine;

public class skill_warp : MonoBehaviour {
	UISlider silder;
	public float coolTimeMax = 2;
	float coolTime = 2;
	
	// Use this for initialization
	void Start () {
		silder = GetComponent<UISlider>() ;
		coolTime = this.coolTimeMax;
	}
	
	public bool IsUseSkill()	{
		if(this.coolTime < 0)		{
			// A successful fire restarts the full cooldown before the warp runs.
			this.coolTime = this.coolTimeMax;
			return true;
		}
		return false;
	}
	
	public void Fire() {
		if( IsUseSkill() ){
			Util_Chr.Action_Warp();
		}
	}
	
	void OnPress() {
		if( BaseGame.game_state == GAME_STATE.GAME || Util.Check_TutorialAction(CHR_STATE.JUMP_WARP1)){
			Fire();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(this.coolTime > 0f)		{
			this.coolTime -= Time.deltaTime;
			// With coolTimeMax 2 and 0.5 left, the slider shows 0.75.
			float coolpercent = 1f - this.coolTime/this.coolTimeMax;
			silder.sliderValue = coolpercent;
		}
	}
}
