/*
 * Fills one friend row of an invite list with a nickname, fixed subtext and a profile image. Its
 * send button is enabled unless the friend blocks messages. Pressing send hands the row to
 * menu_invate only while that menu reports INIT state. The image downloads in a coroutine with a
 * five-second limit and falls back to a default texture on timeout or error.
 */
using UnityEngine;
using System.Collections;

public class item_invate : MonoBehaviour {
    public UITexture    m_uitexture;
    public UILabel      m_nickname;
    public UILabel      m_subtext;
    public UIButton     m_sendbtn;
    
    public Friend       m_data;

    /// <summary>
    /// Presses made outside INIT state are silently ignored.
    /// </summary>
    public void Send_ItemBtn() {
        if (menu_invate.Instance.Get_State() == INVATE_STATE.INIT) // 조건을 만족하면 메세지 보내기
            menu_invate.Instance.Send_Message(this);            
    }

    // 버튼 활성화 
    public void Set_SendBtn(bool _isEnable) {
        m_sendbtn.isEnabled = _isEnable;
    }

    public void Set_MessageItem(Friend _data) {
        m_data = _data;

        if (m_data.message_blocked)
        { // 메세지 보낼 수 없도록 설정
            Set_SendBtn(false);
        }
        else
        { // 메세지 보낼 수 있도록 설정
            Set_SendBtn(true);
        }

        m_nickname.text = Util_Game.Get_NickName(_data.nickname);
        m_subtext.text  = Text_Game.text[TEXT_DEF.TEXT_002];

        // 이미지 불러오기 
        StartCoroutine(load_Image(m_uitexture, string.Format("{0}", _data.profile_image_url)));
    }
    IEnumerator load_Image(UITexture _obj, string _img_url)
    {
        bool _isSuccess = false;
        WWW     _www    = new WWW(_img_url);

        float elapsedTime = 0.0f;

        while (!_www.isDone)
        {
            elapsedTime += Time.deltaTime;

            // Time counts summed frame deltas; breaking out here leaves isDone false, which leads
            // to the default-image branch.
            if (elapsedTime >= 5.0f)
                break;

            yield return null;
        }

        _isSuccess = _www.isDone;

        // 에러가 나면 기본 이미지로 설정
        if (_isSuccess == false || (string.IsNullOrEmpty(_www.error) == false))
        {            
            _obj.mainTexture = Util_Game.Get_NormalImg();
            _www.Dispose();
            yield break;
        }

        // 성공이면 이미지 세팅 
        Texture2D _Texture = _www.texture;
        // Compress(true) requests high-quality compression to cut the texture's memory before
        // display.
        _Texture.Compress(true);
        _obj.mainTexture = _Texture;
        _www.Dispose();
        _www = null;
        yield return null;
    }
}
