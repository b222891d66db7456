/*
 * Fills one ranking row from a RankFrindInfo. Set_RankItem writes the rank, score, level, nickname
 * and sprites at once, and gives the signed-in user's own entry a different background tint. It
 * then starts load_Image, which downloads the profile picture over several frames and puts the
 * default image in its place on timeout or error.
 */
using UnityEngine;
using System.Collections;

public class item_lastrank : MonoBehaviour
{
	public UISprite	m_backimg;
	public UITexture m_uitexture;
	
	public UILabel	m_nickname;
	public UILabel	m_ranktext;
	public UILabel	m_leveltext;
	public UILabel	m_scorevalue;
	
	public UISprite m_chrimg;
	public UISprite m_petimg;
	
	public RankFrindInfo m_data;
	
	public void Set_RankItem(RankFrindInfo _data)
	{
		m_data = _data;
		
		// A score of zero or less shows "-" instead of a rank, though the score is still printed;
		// e.g. score 0 gives rank "-" and score "0".
		if(_data.score > 0)
		{
			m_ranktext.text 	= string.Format("{0}", _data.rank);
			m_scorevalue.text	= string.Format("{0}", _data.score);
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
			m_backimg.color = Util.Get_Color(184.0f, 49.0f, 186.0f);
		}
		else 
		{
			m_backimg.color = Util.Get_Color(166.0f, 231.0f, 220.0f);
		}
		
		StartCoroutine(load_Image(m_uitexture, _data.imgurl));
	}
	
	#region Network_Method
	IEnumerator load_Image(UITexture _obj, string _img_url)
	{
		WWW www = new WWW(_img_url);
		
		float elapsedTime = 0.0f;
        // Polls once per frame, adding up frame times. After 5 seconds in total it stops waiting
        // even if the download is unfinished, and the check below then falls back to the default
        // image.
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
			
		_obj.mainTexture = www.texture;
		www.Dispose();
		www = null;
	
		yield return null;
	}
	#endregion
}
