/*
 * Drives the main camera through CAMERA_STATE. Local_Start must run first, because its INIT state
 * caches Camera.main and the transform that later states use. Each frame, MoveCamera eases the
 * camera toward a point offset from BaseGame.chrscript and switches to IDLE once within 0.001
 * units; following then stops until another state is set. Zoom states tween orthographicSize with
 * iTween, which calls Change_ItweenValue by name on each update, while shake, pause and resume act
 * on this object's iTweens.
 */
using UnityEngine;

public class camera_script : MonoBehaviour
{
    private Camera m_maincamera;
    private CAMERA_STATE m_state;

    private Transform m_Transform;

    private static camera_script _instance;
    /// <summary>
    /// Lazily finds the component in the scene and falls back to the object named "Main Camera";
    /// the setter lets the component register itself.
    /// </summary>
    public static camera_script instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(camera_script)) as camera_script;

                if (_instance == null)
                    _instance = GameObject.Find("Main Camera").GetComponent<camera_script>();
            }

            return _instance;
        }
        set
        {
            _instance = value;
        }
    }

    public void Local_Start()
    {
        Change_State( CAMERA_STATE.INIT );
    }

    public GameObject Get_GameObject()
    {
        return this.gameObject;
    }

    void Update()
    {
        MoveCamera();
    }

    public void Change_State(CAMERA_STATE _state)
    {
        m_state = _state;

        switch (_state)
        {
            case CAMERA_STATE.INIT:
                m_maincamera = Camera.main;
                m_Transform = transform;

                // Starts at size 1, which is also the ZOOM_OUT target.
                m_maincamera.orthographicSize = 1f;
                break;

            case CAMERA_STATE.INACTIVE:
                m_maincamera.enabled = false;
                break;

            case CAMERA_STATE.ACTIVE:
                m_maincamera.enabled = true;
                break;

            case CAMERA_STATE.ZOOM_OUT:

                if (this.gameObject != null)
                {
                    // Stops every iTween on this object, including shakes and moves, so only the
                    // new zoom drives the size.
                    iTween.Stop( this.gameObject );
                    // Tweens the size to 1 over 2 seconds with an exponential ease-out. onupdate
                    // names the private callback, so renaming Change_ItweenValue breaks the zoom.
                    iTween.ValueTo( this.gameObject, iTween.Hash( "from", m_maincamera.orthographicSize, "to", 1, "time", 2, "onupdate", "Change_ItweenValue", "easetype", iTween.EaseType.easeOutExpo ) );
                }
                break;

            case CAMERA_STATE.ZOOM_IN:

                if (this.gameObject != null)
                {
                    iTween.Stop( this.gameObject );
                    // Same tween toward 0.82, a closer view.
                    iTween.ValueTo( this.gameObject, iTween.Hash( "from", m_maincamera.orthographicSize, "to", 0.82f, "time", 2, "onupdate", "Change_ItweenValue", "easetype", iTween.EaseType.easeOutExpo ) );
                }
                break;

            case CAMERA_STATE.FOCUS:

                break;

        }
    }

    /// <summary>
    /// Shakes vertically (0.15 for 0.4 s, or 0.2 for 0.5 s) without changing m_state. Following
    /// pauses during a shake only if Change_State was given a SHAKE state.
    /// </summary>
    public void Set_Shake(CAMERA_STATE _state)
    {
        switch (_state)
        {
            case CAMERA_STATE.SHAKE_SMALL:
                iTween.ShakePosition(this.gameObject, new Vector3(0, 0.15f, 0), 0.4f);
                break;

            case CAMERA_STATE.SHAKE_BIG:
                iTween.ShakePosition(this.gameObject, new Vector3(0, 0.2f, 0), 0.5f);
                break;
        }
    }

    public void Set_Pause()
    {
        iTween.Pause(this.gameObject);
    }

    public void Set_Resume()
    {
        iTween.Resume(this.gameObject);
    }

    //// iTween value Base Function.
    private void Change_ItweenValue(float newValue)
    {
        this.m_maincamera.orthographicSize = newValue;
    }

    private void MoveCamera()
    {
        // Skips following while idle or in a shake state, with no character, on the main menu or
        // world map, or while paused.
        if (m_state == CAMERA_STATE.IDLE || m_state == CAMERA_STATE.SHAKE_SMALL || m_state == CAMERA_STATE.SHAKE_BIG 
            || BaseGame.chrscript == null || BaseGame.game_state == GAME_STATE.MENU_MAIN || BaseGame.game_state == GAME_STATE.WORLD_MAP || BaseGame.isPause )
        {
            return;
        }

        Vector3 targetpos = Vector3.zero;

        Vector3 chrpos = BaseGame.chrscript.Get_Position();

        // ZOOM_IN aims 0.8 ahead of the character at height 0.24, and every other state aims 1.1
        // ahead at -0.03. In fever, x is fixed at 0; z always keeps the camera's own value.
        if (m_state == CAMERA_STATE.ZOOM_IN )
        {
            if (BaseGame.isfever)
                targetpos = new Vector3(0, 0.24f, m_Transform.position.z);
            else
                targetpos = new Vector3(chrpos.x + 0.8f, 0.24f, m_Transform.position.z);
        }
        else
        {
            if (BaseGame.isfever)
                targetpos = new Vector3(0, -0.03f, m_Transform.position.z);
            else
                targetpos = new Vector3(chrpos.x + 1.1f, -0.03f, m_Transform.position.z);
        }

        // With the character standing still, repeated MoveUpdate calls close the gap to within
        // 0.001 and then set IDLE, which stops following even if the character moves again later.
        if (Vector3.Distance(m_Transform.position, targetpos) > 0.001f )
        {
            iTween.MoveUpdate(this.gameObject, targetpos, 0.5f);
        }
        else
        {
            Change_State(CAMERA_STATE.IDLE);
        }
    }
}
