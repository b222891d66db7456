/*
 * Shows a friend's nickname and profile picture for one RankFrindInfo. Set_RankItem sets the label
 * at once and starts load_Image, which waits up to 5 seconds for the download and shows the
 * default image if it times out or fails.
 */
using UnityEngine;
using System.Collections;

public class item_person : MonoBehaviour
{
	public UITexture m_uitexture;
	
	public UILabel	m_nickname;
	
	public RankFrindInfo m_data;
	
	public void Set_RankItem(RankFrindInfo _data)
	{
		m_data = _data;
		
		m_nickname.text		= Util_Game.Get_NickName(_data.nickname);
		
		StartCoroutine(load_Image(m_uitexture, _data.imgurl));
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
		
		_obj.mainTexture = www.texture;
		www.Dispose();
		www = null;
		
		yield return null;
	}
	#endregion
}
