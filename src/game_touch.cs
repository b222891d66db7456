/*
 * Maps button presses to character actions: the left button jumps on press and ends the jump on
 * release, and the other button punches on press. Presses act only with the OnClick trigger, while
 * releases always act.
 */
using UnityEngine;

public class game_touch : UIButtonMessage {

	public bool m_isleft;
	private bool m_press;
	
	private void OnPress (bool isPressed){
		if (isPressed && trigger == UIButtonMessage.Trigger.OnClick){
			m_press = true;
			if(m_isleft == true){
				BaseGame.chrscript.Action_Jump_Up();
			}else{
				 BaseGame.chrscript.Action_Punch();
			}
		}else if (!isPressed){
			m_press = false;
			if(m_isleft == true){
				BaseGame.chrscript.Action_Jump_Down();
			}
		}
	}
	
	private void update(){
		if(m_press == true){
			if(m_isleft == true){
				BaseGame.chrscript.Action_Jump_Up();
			}
		}
	}
}
