/*
 * Shows server notices one at a time. In scene 1 it shows the single MAIN notice; in other scenes
 * it steps through the NT list by m_pageindex. Each notice is either text put into m_label or an
 * image that load_Image downloads into m_uitexture, and Change_State moves the matching panel into
 * view. Close_View advances to the next notice and returns to the main menu after the last one, or
 * quits the application when in scene 1. A failed download goes to FAIL, which calls Close_View,
 * so a notice whose image fails is skipped.
 */
using UnityEngine;
using System.Collections;

public class menu_urlview : MonoBehaviour
{
	#region private local variable

    /// <summary>
    /// Index into noticedata.NT. It is only ever incremented here and is never reset to zero.
    /// </summary>
    int m_pageindex = 0;

	#endregion

	#region external object variable

	public UITexture m_uitexture;
	public UILabel m_label;
	public GameObject m_notice_back, m_notice_text, m_notice_url;

	#endregion

	#region init controll

	void Hide_UrlView() {
		Util.Move_Panel(m_notice_back,false);
		Util.Move_Panel(m_notice_text,false);
		Util.Move_Panel(m_notice_url,false);
	}

	#endregion

	#region event controll
	/// <summary>
	/// Opens the LINK of the NT entry at m_pageindex, and does nothing when that link is an empty
	/// string.
	/// </summary>
	public void Url_View() {
		if(Data_NetWork.Instance.noticedata.NT[m_pageindex].LINK.Equals(string.Empty) == false)
		{
			Application.OpenURL(Data_NetWork.Instance.noticedata.NT[m_pageindex].LINK);
		}
	}
	
	public void Close_View() {
       
        Hide_UrlView();

		if(Application.loadedLevel == 1)
		{
			Application.Quit();
		}
		else
		{
			// Example: with 3 NT entries, indices 0, 1 and 2 are shown in turn. Closing index 2
			// makes the index 3; Count 3 is not greater than 3, so the view goes back to
			// MENU_MAIN.
			m_pageindex++;

			if(Data_NetWork.Instance.noticedata.NT.Count > m_pageindex)
			{
				Init_UrlView();
			}
			else
			{
				Hide_UrlView();
				BaseGame.menucontrol.Change_MenuState (GAME_STATE.MENU_MAIN);
			}
		}

		BaseGame.sound.Play_OneShot (CM_SOUND.EFF_BUTTON);
	}

	#endregion

	#region init functions

	/// <summary>
	/// Always shows the background panel first. Text notices switch straight to VIEW_TEXT, while
	/// image notices enter LOAD and wait for load_Image to report FINISH or FAIL.
	/// </summary>
	public void Init_UrlView() {
		Change_State(URLLOAD_STATE.INIT);

		if(Application.loadedLevel == 1)
		{
			if(Data_NetWork.Instance.noticedata.MAIN.TYP == 0)
			{
				m_label.text = Data_NetWork.Instance.noticedata.MAIN.TX;
				Change_State(URLLOAD_STATE.VIEW_TEXT);
			}
			else
			{
				Change_State(URLLOAD_STATE.LOAD);
				StartCoroutine(load_Image(m_uitexture ,string.Format(Data_NetWork.Instance.noticedata.MAIN.TX)));
			}
		}
		else
		{
			if(Data_NetWork.Instance.noticedata.NT[m_pageindex].TYP == 0)
			{
				m_label.text = Data_NetWork.Instance.noticedata.NT[m_pageindex].TX;
				Change_State(URLLOAD_STATE.VIEW_TEXT);
			}
			else
			{
				Change_State(URLLOAD_STATE.LOAD);
				StartCoroutine(load_Image(m_uitexture ,string.Format(Data_NetWork.Instance.noticedata.NT[m_pageindex].TX)));
			}
		}
	}
	
	void Change_State(URLLOAD_STATE _state) {
		switch (_state) {
		case URLLOAD_STATE.INIT:
			Util.Move_Panel(m_notice_back,true);
			break;
		case URLLOAD_STATE.VIEW_TEXT:
			Util.Move_Panel(m_notice_text,true,true);
			Util.Move_Panel(m_notice_url,false);
			break;
		case URLLOAD_STATE.VIEW_URL:
			Util.Move_Panel(m_notice_text,false);
			Util.Move_Panel(m_notice_url,true,true);
			break;
		// FINISH passes on to VIEW_URL, which shows the image panel and hides the text panel.
		case URLLOAD_STATE.FINISH:
			this.StopCoroutine("load_Image");
			Change_State(URLLOAD_STATE.VIEW_URL);
			break;
		// FAIL goes through Close_View, so it moves to the next notice, returns to the main menu,
		// or quits when in scene 1.
		case URLLOAD_STATE.FAIL:
            this.StopCoroutine("load_Image");
			Close_View();
			break;
		}
	}

	#endregion
	
	#region call back functions
	
	/// <summary>
	/// Polls the download once per frame and adds up Time.deltaTime, giving up after 6 seconds. On
	/// a timeout or a download error it sets the default image and reports FAIL; otherwise it
	/// compresses the texture, assigns it and reports FINISH.
	/// </summary>
	IEnumerator load_Image(UITexture _obj,string _img_url)
	{
		WWW www = new WWW(_img_url);
		float  elapsedTime = 0.0f;
		while ( !www.isDone)
		{
			elapsedTime += Time.deltaTime;
			// Time out
			if (elapsedTime >= 6.0f){
				break;
			}
			yield return null;
		}
		
		// Error
		if (( !www.isDone ) || (false == string.IsNullOrEmpty( www.error )))
		{
			_obj.mainTexture = Util_Game.Get_NormalImg();
			Change_State(URLLOAD_STATE.FAIL);
			www.Dispose();
			yield break;	// Error
		}
		
		Texture2D _Texture = www.texture;
		_Texture.Compress(true);
		_obj.mainTexture = _Texture;
		www.Dispose();
		www = null;

		Change_State(URLLOAD_STATE.FINISH);
		
		yield return null;
	}
	
	#endregion
}
