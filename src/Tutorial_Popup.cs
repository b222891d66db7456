/*
 * Tutorial message popup. Set_Popup fills the title and subtitle and shows the panel, and View
 * reports whether it is showing; tutorial_touch reads View to decide whether a tap may advance the
 * tutorial.
 */
using UnityEngine;

public class tutorial_popup : MonoBehaviour {

	#region local variable
	
	bool m_isActive = false;

	#endregion

	#region extermal object variable
	public UILabel m_text_title = null;
	public UILabel m_text_sub = null;
	#endregion
	
	#region properties
	
	/// <summary>
	/// The setter only changes the flag and does not move the panel.
	/// </summary>
	public bool View {
		get { return m_isActive; }
		set { m_isActive = value; }
	}
	
	#endregion
	
	#region init functions
	
	public void Show_Popup() {
		m_isActive = true;
		Util.Move_Panel(this.gameObject, true, true);
	}
	
	public void Hide_Popup() {
		m_isActive = false;
		Util.Move_Panel(this.gameObject, false, true);
	}

	void Init_Popup() {

	}

	public void Set_Popup(string _title, string _sub) {

		m_text_title.text = _title;
		m_text_sub.text = _sub;

		Show_Popup ();
	}
	
	#endregion
}
