/*
 * Binds one mailbox row to a MAIL_DATA entry and passes its get and send taps to the menu_message
 * singleton. Set_MessageItem looks up the sender among the app friends by FID. A match supplies
 * the nickname and profile picture and can leave sending enabled. No match gets a fixed sender
 * label, the default image and a disabled send button. The profile picture downloads in load_Image
 * with a 5-second limit.
 */
using UnityEngine;
using System.Collections;

public class item_message : MonoBehaviour
{
	public UITexture m_uitexture;
	
	public UILabel	m_nickname;
	public UILabel	m_subtext;
	
	public UILabel	m_itemvalue;
	public UISprite m_itemimg;
	
	public UIButton m_sendbtn;
	public UIButton m_getbtn;
	
	public MAIL_DATA m_data;
	
	private void Set_ActiveBtn(bool _isActive)
	{
		m_sendbtn.gameObject.SetActive(_isActive);
	}
	
	public void Get_ItemBtn()
	{
		// A tap is forwarded only while the message menu is in WAIT, so a tap during a pending
		// exchange is dropped.
		if(menu_message.Instance.Get_State() == MESSAGE_STATE.WAIT)
		{
			menu_message.Instance.Get_Message(this);
		}
	}
	
	private void Send_ItemBtn()
	{
		if(menu_message.Instance.Get_State() == MESSAGE_STATE.WAIT)
		{
			menu_message.Instance.Send_Message(this);
		}
	}
	
	public void Set_SendBtn(bool _isEnable)
	{
		m_sendbtn.isEnabled = _isEnable;
	}
	
	public void Set_GetBtn(bool _isEnable)
	{
		m_getbtn.isEnabled  = _isEnable;
	}

	public void Set_MessageItem(MAIL_DATA _data)
	{
		m_data = _data;

		bool _isFriend = false;
		Friend _friend = null;
		// Linear search; the first friend whose userid equals FID is used.
		foreach(var f in KakaoFriends.Instance.appFriends)
		{
		    if(f.userid == _data.FID)
			{
				_isFriend = true;
				_friend = f;
				break;
			}
		}
		
		if(Data_NetWork.Instance.logindata.PNABLE == false) 
		{
			// With PNABLE off the send button's whole object is deactivated, not just disabled.
			Set_ActiveBtn(false);
		}
		
		// An empty TXT means the line is built from the item name and the count instead.
		if(_data.TXT == string.Empty)
			m_subtext.text = string.Format("[{0}] {1}개를 보냈습니다.", Util_Game.Get_ItemName(_data.ITID), _data.CNT);
		else 
			m_subtext.text = _data.TXT;
		
		if(_isFriend)
		{
			m_nickname.text = Util_Game.Get_NickName(_friend.nickname);
			StartCoroutine(load_Image(m_uitexture, _friend.profile_image_url));
			// A friend who blocks messages gets no fist back; with PNABLE off the button is hidden
			// above anyway.
			if(Data_NetWork.Instance.logindata.PNABLE == false || _friend.message_blocked == true)
			{
				Set_SendBtn(false);
			}
		}
		else 
		{
			// Mail with no matching friend is shown with a fixed sender label and cannot be
			// answered.
			m_nickname.text = "관리자";
			Set_SendBtn(false);
			m_uitexture.mainTexture = Util_Game.Get_NormalImg();
		}
		
		
		m_itemimg.spriteName = Util_Game.Get_ItemSpriteName(_data.ITID);
		m_itemvalue.text = string.Format("{0}", _data.CNT);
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
			www.Dispose();
			yield break;
		}
		
		_obj.mainTexture =  www.texture;
		www.Dispose();
		www = null;
	
		yield return null;
	}
	#endregion
}
