/*
 * Toggles the menu scene's panels. _name and the inspector-filled m_uiObj are parallel arrays, so
 * m_uiObj needs an entry at every _name index, in the same order.
 */
using UnityEngine;

public class Ui_Control : MonoBehaviour {

	string[] _name = new string[]{"09_menu_boast" ,"10_menu_top", "11_menu_bottom", "12_menu_main", "13_menu_bg", "14_menu_chr" , "15_menu_option", "16_menu_message", "17_menu_wmission", "18_menu_ranklast", "19_menu_invate", "20_menu_attend", "21_shop_pet", "22_shop_dragonball", "23_shop_joomuck", "24_shop_coin", "30_world_map", "31_world_bottom", "34_stage_info", "50_menu_popup", "51_menu_loading","52_menu_urlview"};
	public GameObject[]	m_uiObj;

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

		// An unrecognised name counts as active; the setter below ignores such names instead.
		if(idx == -1)	return true;

		return m_uiObj[idx].activeInHierarchy;
	}

	public void	Set_UiActive(UI_STATE _state, bool _isActive)
	{
		// Indexes by UI_STATE ordinal, so the enum must follow the _name order, as m_uiObj does.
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
		
		// Unknown names leave every panel unchanged.
		if(idx > -1)
			m_uiObj[idx].SetActive(_isActive);
	}
}
