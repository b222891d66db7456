/*
 * Bottom bar of the world map. Its buttons return to the main menu, start the game scene, or open
 * the weekly mission panel, and each plays the button sound. Hiding it in scene 2 also tells
 * uicontrol that the panel is inactive.
 */
using UnityEngine;

public class menu_worldbottom : MonoBehaviour {

    #region init
	public void Show_WorldBottom() {
		Util.Move_Panel(this.gameObject, true);
	}

    void Hide_WorldBottom()
    {
        Util.Move_Panel(this.gameObject, false);

        if (Application.loadedLevel == 2) // InGame
        {
            BaseGame.uicontrol.Set_UiActive(this.gameObject.name, false);
        }

    }
    #endregion

    #region Event
    void Set_MainMenu()
    {
        BaseGame.menucontrol.Change_MenuState ( GAME_STATE.MENU_MAIN);
        BaseGame.sound.Play_MultySound (CM_SOUND.EFF_BUTTON);
    }
    void Set_Start()
    {
        BaseGame.menucontrol.Change_MenuState (GAME_STATE.GAME_SCENE);
        BaseGame.sound.Play_MultySound (CM_SOUND.EFF_BUTTON);
    }

    void Set_Mission()
    {

        // Reaches menu_wmission.Show_Mission through the panel name, so renaming that object
        // breaks this button.
        Util.SendMessage_UiPanel("17_menu_wmission", "Show_Mission");
        BaseGame.sound.Play_MultySound (CM_SOUND.EFF_BUTTON);
    }
    #endregion
}
