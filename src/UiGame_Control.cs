/*
 * Shows and hides the game scene's UI panels by pairing each entry of _name with the GameObject at
 * the same index in the inspector-filled m_uiObj. Name lookups scan _name linearly, while the
 * UI_STATE overload indexes by enum ordinal.
 */
using UnityEngine;

public class UiGame_Control : MonoBehaviour {

	string[] _name = new string[]{"00_game_ready", "00_game_ui_panel","01_game_pause", "02_game_revival", "03_game_result", "04_result_reward", "05_game_mission", "10_menu_top", "22_shop_dragonball", "23_shop_joomuck", "24_shop_coin", "50_menu_popup", "51_menu_loading"};
	public GameObject[]	m_uiObj;

	void OnDestroy()
	{
		// Clears the static reference so BaseGame does not keep pointing at this destroyed
		// component.
		BaseGame.uigamecontrol = null;
	}

	public bool		Get_UiActive(string _objname)
	{
		int idx = -1;
		for(int n=0; n < _name.Length; n++)
		{
			if(_objname.Equals(_name[n]))
			{
				idx = n;
				break;
			}
		}
		
		// An unlisted name reports true, as if that panel were already active.
		if(idx == -1)	return true;
		
		return m_uiObj[idx].activeInHierarchy;
	}


	public void	Set_UiActive(UI_STATE _state, bool _isActive)
	{
		m_uiObj[((int)_state)].SetActive(_isActive);
	}

	public void		Set_UiActive(string _objname, bool _isActive)
	{
		int idx = -1;
		for(int n=0; n < _name.Length; n++)
		{
			if(_objname.Equals(_name[n]))
			{
				idx = n;
				break;
			}
		}
		
		// An unlisted name is ignored here rather than treated as active.
		if(idx > -1)
		m_uiObj[idx].SetActive(_isActive);
	}
}
