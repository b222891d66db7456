/*
 * While the tutorial popup is visible, passes each tap to Tutorial_Control's Set_NextEvnet, at
 * most once per second of game time; Update counts that delay down to 0.
 */
using UnityEngine;

public class tutorial_touch : MonoBehaviour {
	float _delayTime = 0.0f;

	void OnClick() {
		if (BaseGame.tutorialcontrol.tutorialpopup.View) {

			// At a time scale of 0, deltaTime is 0 and the delay never runs down, so this check
			// lets taps through while the game is paused.
			if(_delayTime == 0.0f || Time.timeScale == 0.0f)
			{
				Util.SendMessage_Obj("Tutorial_Control","Set_NextEvnet");
				Set_DelayTime();
			}
           
		}
	}

	void Set_DelayTime()
	{
		_delayTime = 1.0f;
	}


	void Update () {
		if(_delayTime > 0.0f)
		{
			_delayTime -= Time.deltaTime;

			if(_delayTime < 0)
			{
				_delayTime = 0.0f;
			}
		}
	}
}
