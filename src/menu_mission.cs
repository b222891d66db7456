using UnityEngine;

/// <summary>
/// Popup "05_game_mission": shows the run's two stage missions before the ready countdown; closing
/// it starts the countdown (GAME_READY).
/// </summary>
public class menu_mission : MonoBehaviour {

	public UILabel m_title_0;
	public UILabel m_sub_0;
	public UILabel m_title_1;
	public UILabel m_sub_1;

	// ==========================================================================================

	void Init_MissionPopup()
	{
		Set_Mission ( 0, m_title_0, m_sub_0 );
		Set_Mission ( 1, m_title_1, m_sub_1 );
		Util.Move_Panel ( this.gameObject, true, true );
	}

	void Set_Mission(int _index, UILabel _title, UILabel _sub)
	{
		Mission _mission = BaseGame.mission[_index];
		// An empty mission (S_NULL) has no title to show.
		_title.gameObject.SetActive ( _mission.type != MISSION_TYPE.S_NULL );
		_sub.gameObject.SetActive ( _mission.type != MISSION_TYPE.S_NULL );
		if ( _mission.type == MISSION_TYPE.S_NULL ) return;
		_title.text = Text_Game.Get_MissionTitle ( _mission.type );
		// As on the HUD: a limit mission shows its whole limit, the others 0 of the goal.
		bool _islimit = _mission.type == MISSION_TYPE.S_TIME_LIMITE || _mission.type == MISSION_TYPE.S_DISTANCE_LIMITE;
		_sub.text = Util_Game.Get_MissionSub ( _mission.type, _islimit ? _mission.type_goal : 0, _mission.type_goal );
	}

	// The close button's message.
	void Hide_MissionPopup()
	{
		Util.Move_Panel ( this.gameObject, false, false );
		BaseGame.uigamecontrol.Set_UiActive ( this.gameObject.name, false );
		BaseGame.gamecontrol.Change_GameState ( GAME_STATE.GAME_READY );
	}
}
