/*
 * Shows a loading panel and spins its image while it is active. Show_Loading turns the spin on,
 * and Hide_Loading turns it off, moves the panel away and tells the current scene's UI controller
 * that it is inactive.
 */
using UnityEngine;

public class menu_loading : MonoBehaviour {

    bool m_isActive = false;
    public Transform loading_img = null;

	public void Show_Loading () {
        Init_Loading();
		Util.Move_Panel(this.gameObject, true, false);
	}

	void Hide_Loading () {
        Set_Loadint(false);

        Util.Move_Panel(this.gameObject, false, false);
        // ui 해제
        if (Application.loadedLevel == (int)GAME_TYPE.GAME)
        {
            BaseGame.uigamecontrol.Set_UiActive(gameObject.name, false);
        }
        else if (Application.loadedLevel == (int)GAME_TYPE.MENU)
        {
            BaseGame.uicontrol.Set_UiActive(gameObject.name, false);
        }
	}

    void Init_Loading()
    {
        Set_Loadint(true);
    }

    void Set_Loadint(bool _isActive)
    {
        m_isActive = _isActive;
    }

    void Update()
    {
        if (m_isActive == true)
        {
            // The angle is time times 180 degrees, one full turn every two seconds; at 1 s it is
            // 180, applied as -180 about z.
            float elapsed = (Time.time * 2.0f) * 90.0f;
            loading_img.rotation = Quaternion.Euler(0.0f, 0.0f, -elapsed);
        }
    }
}
