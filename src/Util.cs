/*
 * Static helpers shared across scenes: platform checks, the save path, showing NGUI panels and
 * sending them Unity messages, sliding panels, name tests for collision objects, time and color
 * formatting, and scene changes. Panel messaging runs through Check_UiPanel first. It lazily finds
 * the scene's UI controller, caches it in a BaseGame static and activates the named panel, so that
 * GameObject.Find, which skips inactive objects, can locate it. State is shared only through
 * BaseGame statics.
 */
using UnityEngine;
using SmoothMoves;
public class Util : MonoBehaviour
{
    //플랫폼 프로퍼티
    public static bool isiPhone
    {
        get
        {
            return (Application.platform == RuntimePlatform.IPhonePlayer);
        }
    }
    public static bool isAndroid
    {
        get
        {
            return (Application.platform == RuntimePlatform.Android);
        }
    }

    /// <summary>
    /// Every branch returns Application.persistentDataPath, so the result is the same on iPhone,
    /// Android and any other platform.
    /// </summary>
    public static string writeablePath
    {
        get
        {
            string path = null;

            if (isiPhone)       
                path = Application.persistentDataPath;  
            else if (isAndroid) 
                path = Application.persistentDataPath;
            else                
                path = Application.persistentDataPath;
            return path;
        }
    }
    //UI 패널 활성화 체크
    public static void Check_UiPanel(string _objname)
    {
        // Only build indexes 4 and 2 have a panel controller here, so in any other scene the call
        // does nothing. Each branch fills its BaseGame field with FindObjectOfType on first use.
        // It switches the panel on only if it is not already active.
        if (Application.loadedLevel == 4)
        {
            if(BaseGame.uigamecontrol == null)
                BaseGame.uigamecontrol = FindObjectOfType(typeof(UiGame_Control)) as UiGame_Control;

            if (!BaseGame.uigamecontrol.Get_UiActive(_objname))
                BaseGame.uigamecontrol.Set_UiActive(_objname, true);
        }
        else if (Application.loadedLevel == 2)
        {
            if (BaseGame.uicontrol == null)
                BaseGame.uicontrol = FindObjectOfType(typeof(Ui_Control)) as Ui_Control;

            if (!BaseGame.uicontrol.Get_UiActive(_objname))
                BaseGame.uicontrol.Set_UiActive(_objname, true);
        }
    }
    public static void SendMessage_UiPanel(string _objname, string _message)
    {
        // The panel must be activated before the lookup, because GameObject.Find returns only
        // active objects and the message would otherwise go to null.
        Check_UiPanel(_objname);

        GameObject obj = GameObject.Find(_objname);
        SendMessage_Obj(obj, _message);
    }
    public static void SendMessage_UiPanel(string _objname, string _message, string _value)
    {
        Check_UiPanel(_objname);
        GameObject obj = GameObject.Find(_objname);
        SendMessage_Obj(obj, _message, _value);
    }

    public static void SendMessage_Obj(string _objname, string _message)
    {
        // The named object must exist and be active; otherwise GameObject.Find returns null and
        // the SendMessage call throws.
        GameObject obj = GameObject.Find(_objname);
        obj.SendMessage(_message);
    }
    public static void SendMessage_Obj(string _objname, string _message, string _value)
    {
        GameObject obj = GameObject.Find(_objname);
        obj.SendMessage(_message, _value);
    }

    public static void SendMessage_Obj(GameObject _obj, string _message)
    {
        _obj.SendMessage(_message);
    }
    public static void SendMessage_Obj(GameObject _obj, string _message, string _value)
    {
        _obj.SendMessage(_message, _value);
    }

    public static void Move_Panel(GameObject _obj, float _posx, float _time)
    {
        if (_obj != null)
        {
            Vector3 _pos = _obj.transform.localPosition;
            _pos.x = _posx;

            // Running tweens are stopped first so an earlier move on the same object does not
            // fight the new one. Only x changes; y and z keep their current local values.
            iTween.Stop(_obj);
            iTween.MoveTo(_obj, iTween.Hash("position", _pos, "time", _time, "isLocal", true, "easeType", iTween.EaseType.spring));
        }
    }

    public static void Move_Panel(string _str, bool _isView)
    {
        GameObject sel_obj = GameObject.Find(_str);
        Vector3 _pos = sel_obj.transform.localPosition;

        // Shown panels sit at local x 0 and hidden ones at 1100, to the right, while the
        // GameObject overload below hides at -1100, to the left.
        if (_isView)
            _pos.x = 0;
        else
            _pos.x = 1100;
        sel_obj.transform.localPosition = _pos;
    }
    public static void Move_Panel(GameObject _obj, bool _isView, bool _isPunchScale)
    {
        Vector3 _pos = _obj.transform.localPosition;

        if (_isView)
            _pos.x = 0;
        else
            _pos.x = -1100;
        _obj.transform.localPosition = _pos;

        // The punch scale plays only when the panel is being shown and the caller asks for it;
        // hiding never animates.
        if (_isView)
        {
            if (_isPunchScale)
                iTween.PunchScale(_obj, iTween.Hash("amount",new Vector3(0.5f,0.5f,0),"time",0.2f));
        }
    }
    public static void Move_Panel(GameObject _obj, bool _isView)
    {
        Move_Panel(_obj, _isView, false);
    }

    public static void Move_Panel(string _str, Vector3 _pos)
    {
        GameObject sel_obj = GameObject.Find(_str);
        Move_Panel(sel_obj, _pos);
    }

    public static void Move_Panel (GameObject _obj, Vector3 _pos)
    {
        _obj.transform.localPosition = _pos;
    }

    //각 객체 체크 함수
    public static bool Check_ChrGet(string _name)
    {
        // Check_ChrCrash accepts these same seven names plus the two collider names.
        if (_name == "chr" || _name == "body" || _name == "c_hand_L" || _name == "c_hand_R" 
            || _name == "r_foot_L" || _name == "chr_body" || _name=="body_hand")
            return true;
        return false;
    }

    public static bool Check_ChrCrash(string _name)
    {
        if (_name == "chr" || _name == "body" || _name == "c_hand_L" || _name == "c_hand_R" 
            || _name == "r_foot_L" || _name == "chr_body" || _name == "body_hand" 
            || _name == "01_power_collider" || _name == "00_break_collider")
            return true;
        return false;
    }

    public static bool Check_DamageObj(string _name)
    {
        if (_name == "wall" || _name == "ball" || _name == "canon_bomb" || _name == "GameEnd_Collier" || _name == "npc_body")
            return true;
        return false;
    }

    public static bool Check_ChrBody(string _name)
    {
        if (_name == "body")
            return true;
        return false;
    }

    public static bool Check_GetItemObj(string _name)
    {
        if (_name == "item")
            return true;
        return false;
    }

    public static int Index_Mission (MISSION_TYPE _type)
    {
        // Maps the enum value to a zero-based slot by subtracting 100, so a value of 103 gives
        // index 3; Index_WeekMission does the same with 200.
        return ((int)_type) - 100;
    }

    public static int Index_WeekMission(WEEKMISSION_TYPE _type)
    {
        return ((int)_type) - 200;
    }

    //시간 포맷
    public static string Convert_TimeText(float _time)
    {
        // The fraction is dropped before splitting, e.g. 125.7 gives 2 minutes and 5 seconds,
        // shown as "2:05"; the variant below keeps the fraction and shows "2:05.70".
        int f_Sec =  (int)_time % 60;
        int f_Min = (int)_time / 60;

        return string.Format("{0:#0}:{1:00}", f_Min, f_Sec);
    }

    public static string Convert_MiliTimeText(float _time)
    {
        float f_Sec = _time % 60;
        int f_Min = (int)_time / 60;
        return string.Format("{0:0}:{1:00.00}", f_Min, f_Sec);
    }

    //제외값 없는 랜덤값 반환
    public static int Except_Random(int _start, int _end, int _except)
    {
        int _index =0;

        do 
        {
            // Random.Range with ints excludes _end, so draws fall in [_start, _end) and repeat
            // until one differs from _except. The range must hold at least one other value, or the
            // loop never ends.
            _index = Random.Range(_start, _end);
        } while (_index == _except);

        return _index;
    }

    //튜토리얼 동작 체크
    public static bool Check_TutorialAction(CHR_STATE _state)
    {
        if (BaseGame.tutorialcontrol != null)
            return BaseGame.tutorialcontrol.Get_ActionAllow(_state);
        return false;
    }

    //Color 반환
    public static Color Get_Color(float _r, float _g, float _b)
    {
        // Takes 0–255 channel values with float division; e.g. (255, 128, 0) gives (1, about
        // 0.502, 0), with alpha 1.
        return new Color(_r /255, _g/255, _b/255);
    }

    //자식 알파값 세팅
    public static void Ngui_ChildAlpha(GameObject pRoot, bool _isActive)
    {
        // GetComponentsInChildren includes pRoot's own components but skips inactive children, so
        // hidden children keep their alpha.
        UISprite[] _spirte_list = pRoot.GetComponentsInChildren<UISprite>();
        foreach(UISprite pSprite in _spirte_list)
        {
            pSprite.alpha = _isActive ? 1 : 0 ;
        }

        UILabel[] _label_list = pRoot.GetComponentsInChildren<UILabel>();
        foreach (UILabel pLabel in _label_list)
        {
            pLabel.alpha = _isActive ? 1 : 0;
        }

        UITexture[] _texture_list = pRoot.GetComponentsInChildren<UITexture>();
        foreach (UITexture pTexture in _texture_list)
        {
            pTexture.alpha = _isActive ? 1 : 0;
        }
    }

    public static int[] Get_Split(string _string)
    {
        // "3,10,7" becomes {3, 10, 7}; an empty string or a blank entry, as in "1,,2", makes
        // int.Parse throw.
        string[] _splitString = _string.Split(new string[] { "," }, System.StringSplitOptions.None);
        int[] _splitInt = new int[_splitString.Length]; ;
        
        for (int i = 0; i < _splitString.Length; i++)
            _splitInt[i] = int.Parse(_splitString[i]);

        return _splitInt;
    }

    //Scenes///
    public static void Next_Scenes(SCENCE_TYPE _type)
    {
        // The target scene type is stored in a static BaseGame field and global data is cleared
        // before build index 3 is loaded.
        iTween.Stop();
        BaseGame.loadState = _type;
        BaseGame.clearGlobalData();
        Application.LoadLevel(3);
    }

    //시간set
    public static int Set_BeforeTime(int _time)
    {
        // Returns a future moment in seconds: with the clock at 1,000 and _time 60 the result is
        // 1,060.
        return ((int)Get_NowTime()) + _time;
    }

    //현재 시간(초) 가져오기
    public static long Get_NowTime()
    {
        TimeStampConvert timestamp = new TimeStampConvert();
        // The converted timestamp is divided by 1000, so it is treated as milliseconds and
        // truncated to whole seconds.
        return timestamp.ConvertJavaTimeStamp(System.DateTime.Now) / 1000;
    }
}
