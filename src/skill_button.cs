/*
 * Runs a cooldown shown on a slider. Update counts coolTime down and fills the slider, and a press
 * succeeds only after coolTime drops below zero; it then restarts the timer and triggers nothing
 * else.
 */
using UnityEngine;

//개발용
public class skill_button : MonoBehaviour {
	UISlider silder;
	public float coolTimeMax = 0.5f;
	float coolTime;
	// Use this for initialization
	void Start () {
		silder = GetComponent<UISlider>() ;
		coolTime = coolTimeMax;
	}
	
	public bool IsUseSkill()	{
		if(coolTime < 0)		{
			coolTime = coolTimeMax;
			return true;
		}
		return false;
	}
	
	void Fire() {
		if( IsUseSkill() ){
		}
	}
	void OnPress() {
		Fire();
	}
	// Update is called once per frame
	void Update () {
		if(coolTime > 0f)		{
			coolTime -= Time.deltaTime;
			// With coolTimeMax 0.5 and 0.1 left, the slider shows 0.8.
			float coolpercent = 1f - coolTime/coolTimeMax;
			silder.sliderValue = coolpercent;
		}
	}
}
