/*
 * Counts combos in the shared BaseGame fields. Plus_Combo raises combo_cnt, refills combo_time,
 * records a new best and slides the panel. Every unpaused frame the timer runs down, and at zero
 * Init_Combo resets the count and slides the panel away. The gauge shows the fraction of time
 * left.
 */
using UnityEngine;

public class game_combo : MonoBehaviour {

	private Animation m_animation;
	public UISlider m_combo_gauge;
	public UILabel m_combo_Label;


	#region "UNITY FUNCTION"
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Update_Combo();
	}
	#endregion


	#region "PUBLIC FUNCTION"
	//================================================================================
	//combo count
	//================================================================================
	public void Plus_Combo(){


		if(m_animation != null){
			m_animation.Play();
		}

		BaseGame.combo_cnt ++;
		// The timer refills to the maximum, 5 s after Init_Combo.
		BaseGame.combo_time = BaseGame.combo_timeMax;


		Update_ComboLabel();
		
		// The combo count is saved only when it beats the stored best.
		if(BaseGame.game_count[(int)MCOUNT_TYPE.COMBO] < BaseGame.combo_cnt){
			Game_Mgmt.instance.Set_Count(MCOUNT_TYPE.COMBO,BaseGame.combo_cnt);
		}

		Game_Mgmt.instance.Update_Mission_Other(MISSION_TYPE.S_COMBO);

		//slide
		Util.Move_Panel(gameObject,300f,0.5f);

	}
	#endregion

	#region "LOCAL FUNCTION"
	public void Init_Combo(){
		
		if(m_animation == null){
			m_animation = GetComponent<Animation>();
		}

		Util.Move_Panel(gameObject,600f,0.2f);
		

		// After Init_Combo the timer is 0, so Update_Combo stops counting down until the next
		// Plus_Combo.
		BaseGame.combo_cnt = 0;
		BaseGame.combo_time = 0;
		BaseGame.combo_timeMax = 5f;

		Update_ComboLabel();
	}

	private void Update_ComboLabel(){
		
		if(m_combo_Label==null){
			m_combo_Label = GameObject.Find("00_combo_count").GetComponent<UILabel>();
		}

		m_combo_Label.text = string.Format("{0}",BaseGame.combo_cnt);
	}
	//================================================================================
	//update combo
	//================================================================================
	private void Update_Combo(){

		if(BaseGame.isPause)
		return;


		if(m_combo_gauge == null){
			m_combo_gauge = GetComponent<UISlider>();
		}
		
		// With a maximum of 5 and 2.5 s left, the gauge reads 0.5; at expiry Init_Combo sets the
		// time to 0, so the gauge ends at 0.
		if(BaseGame.combo_time >0){
			BaseGame.combo_time +=  -Time.deltaTime;
			
			if(BaseGame.combo_time <=0){
				Init_Combo();
			}
			
			m_combo_gauge.sliderValue = BaseGame.combo_time/BaseGame.combo_timeMax;
			
		}
	}
	#endregion

}
