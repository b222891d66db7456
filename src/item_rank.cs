/*
 * Fills one main-menu ranking row and owns its send button, which hands the row to
 * menu_main.Send_Message while the main menu is in WAIT. Set_RankItem writes the rank, score,
 * level, sprites and an own-row tint, then sets the button from PNABLE and the entry's push flag.
 * The profile texture is cached on the RankFrindInfo, so rebinding the same entry skips the
 * download. A failed or timed-out download caches the default image instead, so it is not retried.
 */
using UnityEngine;
using System.Collections;

public class item_rank : MonoBehaviour
{
	public UISprite	m_backimg;
	public UITexture m_uitexture;
	
	public UILabel	m_nickname;
	public UILabel	m_ranktext;
	public UILabel	m_leveltext;
	public UILabel	m_scorevalue;
	
	public UISprite m_chrimg;
	public UISprite m_petimg;
	
	public UIButton m_sendbtn;
	
	public RankFrindInfo m_data;
	
	private int m_index = 0;
	private bool m_btnActive = true;
	
	public void Send_PunchBtn()
	{
		if(menu_main.Instance.Get_State() == MAINMENU_STATE.WAIT)
		{
			menu_main.Instance.Send_Message(this);
		}
	}
	
	/// <summary>
	/// Turns false once PNABLE has hidden the button.
	/// </summary>
	public bool Get_ActiveBtn()
	{
		return m_btnActive;
	}
	
	private void Set_ActiveBtn(bool _isActive)
	{
		m_btnActive = _isActive;
		m_sendbtn.gameObject.SetActive(_isActive);
	}
	
	public void Set_SendBtn(bool _isEnable)
	{
		// When pushes are disabled the button is hidden and Get_ActiveBtn turns false, whatever
		// _isEnable says.
		if(Data_NetWork.Instance.logindata.PNABLE == false)
		{
			Set_ActiveBtn(false);
			return;
		}
		m_sendbtn.isEnabled = _isEnable;
	}
	
	public void Set_RankItem(RankFrindInfo _data)
	{
		m_data = _data;
		
		if(_data.score > 0)
		{
			m_ranktext.text 	= string.Format("{0}", _data.rank);
			// Groups digits, e.g. 1234567 becomes "1,234,567". With only # placeholders a value of
			// 0 would print as an empty string, so the zero-or-less branch uses plain {0}.
			m_scorevalue.text	= string.Format("{0:###,###,###,###}", _data.score);
		}
		else
		{
			m_ranktext.text 	= string.Format("-");
			m_scorevalue.text	= string.Format("{0}", _data.score);
		}
		
		m_leveltext.text	= string.Format("{0}", _data.clv);
		
		m_nickname.text		= Util_Game.Get_NickName(_data.nickname);
		
		m_chrimg.spriteName = Util_Game.Get_ItemSpriteName(_data.chid);
		m_petimg.spriteName = Util_Game.Get_ItemSpriteName(_data.pid);
		
		if(_data.id == Util_Setting.Get_UserId())
		{
			m_backimg.color = Util.Get_Color(9.0f, 228.0f, 240.0f);
		}
		else 
		{
			m_backimg.color = Util.Get_Color(255.0f, 255.0f, 255.0f);
		}

		if(Data_NetWork.Instance.logindata.PNABLE == false)
		{
			Set_ActiveBtn(false);
		}
		else 
		{
			if(_data.push == true)
			{
				Set_SendBtn(true);
			}
			else 
			{
				Set_SendBtn(false);
			}
		}
		
		// A cached texture, including a cached fallback, is reused without a new request.
		if(m_data.texture == null)
		{
			StartCoroutine(load_Image(m_uitexture, _data.imgurl));
		}
		else 
		{
			m_uitexture.mainTexture = m_data.texture;	
		}
	}
	
	#region Network_Method
	IEnumerator load_Image(UITexture _obj, string _img_url)
	{
		WWW www = new WWW(_img_url);

		float elapsedTime = 0.0f;
        while (!www.isDone)
        {
            elapsedTime += Time.deltaTime;
			if(elapsedTime >= 5.0f)
			{
				break;
			}
            yield return null;
        }
		
		if(!www.isDone || !string.IsNullOrEmpty(www.error))
		{
			_obj.mainTexture = Util_Game.Get_NormalImg();
			m_data.texture = Util_Game.Get_NormalImg();
			www.Dispose();
			yield break;
		}
			
		_obj.mainTexture = m_data.texture = www.texture;
		www.Dispose();
		www = null;
	
		yield return null;
	}
	#endregion
}
