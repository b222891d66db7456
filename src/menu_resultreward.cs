/*
 * Reward popup filled from the server's game-end data. Init_ResultReward, sent by the result
 * screen when a last-gate value is present, writes the gate value, the reward item count, the item
 * name and its unit label, then slides the panel in.
 */
using UnityEngine;

public class menu_resultreward : MonoBehaviour {

	public UILabel m_rank_value;
	public UILabel m_item_value;
	public UILabel m_item_name;
	public UILabel m_item_eachname;
	
	// ==========================================================================================
	
	public void Show_ResultReward()
	{
		Util.Move_Panel ( this.gameObject, true, true );	
	}
	
	void Hide_ResultReward()
	{	
		Util.Move_Panel ( this.gameObject, false, true );
		// The panel is also marked inactive through the UI controller, but only when the loaded
		// scene index is 4.
		if ( Application.loadedLevel == 4 )
		{
			BaseGame.uigamecontrol.Set_UiActive ( this.gameObject.name, false );
		}		
	}
	
	// ==========================================================================================
	void Init_ResultReward()
	{
		m_rank_value.text = string.Format ( "{0}", Data_NetWork.Instance.gameenddata.LASTGATE );
		m_item_value.text = string.Format ( "{0}", Data_NetWork.Instance.gameenddata.GRWITCNT );
		m_item_name.text = Util_Game.Get_ItemName ( Data_NetWork.Instance.gameenddata.GRWITID );
		m_item_eachname.text = string.Format ( "{0}", Text_Game.Get_Unit ( Data_NetWork.Instance.gameenddata.GRWITID ) );
		
		Show_ResultReward ();
	}
}
