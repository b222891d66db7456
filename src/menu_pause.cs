using UnityEngine;

/// <summary>
/// Panel "01_game_pause": pauses the run; resume counts down through "00_game_ready"
/// (Show_Continue), exit goes back to the menu scene.
/// </summary>
public class menu_pause : MonoBehaviour {

	void Set_Pause()
	{
		BaseGame.isPause = true;
		camera_script.instance.Set_Pause ();
		Util.Move_Panel ( this.gameObject, true, true );
	}

	void Hide_Pause()
	{
		Util.Move_Panel ( this.gameObject, false, false );
		BaseGame.uigamecontrol.Set_UiActive ( this.gameObject.name, false );
	}

	// The resume button's message: the countdown clears isPause when it ends.
	void Set_Resume()
	{
		Hide_Pause ();
		Util.SendMessage_UiPanel ( "00_game_ready", "Show_Continue" );
	}

	// The exit button's message.
	void Set_Exit()
	{
		Hide_Pause ();
		BaseGame.isPause = false;
		BaseGame.gamecontrol.Change_GameState ( GAME_STATE.MENU_SCENE );
	}
}
