/*
 * Drives the bottom menu bar. Show_Bottom resets the badges and moves the panel in, and
 * Init_Bottom sets the warning badges from the login data. Set_Indicator places a marker over the
 * button for the current menu state. The button handlers either open another panel by message, or
 * switch the menu state and then move the marker. Set_Start chooses between the tutorial, the
 * world map and game loading.
 */
using UnityEngine;

public class menu_bottom : MonoBehaviour
{
	public UISprite[]	 	btn_back;
	public GameObject 	 	indicate_sprite;
	
	public UISprite[]        btn_new;
	public UISprite[]        btn_waring;
	
	public void Show_Bottom()
	{
		Init_Bottom();
		Util.Move_Panel(gameObject,true,false);
	}
	
	private void Hide_Bottom()
	{
		Util.Move_Panel(gameObject,false,false);
		
		if(Application.loadedLevel == (int)LEVEL_TYPE.MAIN)
		{
			BaseGame.uicontrol.Set_UiActive(gameObject.name, false);
		}
	}
	
	public void Init_Bottom()
	{
		for(int i = 0;i < btn_new.Length;i++)
		{
			btn_new[i].alpha = 0.0f;
		}
		
		if(Data_NetWork.Instance.logindata != null)
		{
			// Warning badge 1 shows pending mail and badge 2 shows that pushes are off. Without
			// login data, all warning badges are hidden.
			if(Data_NetWork.Instance.logindata.MAILCNT > 0)
			{
				btn_waring[1].alpha = 1.0f;
			}
			else 
			{
				btn_waring[1].alpha = 0.0f;
			}
			
			if(Data_NetWork.Instance.logindata.PNABLE == false)
			{
				btn_waring[2].alpha = 1.0f;
			}
			else 
			{
				btn_waring[2].alpha = 0.0f;
			}
		}
		else 
		{
			for(int i = 0;i < btn_waring.Length;i++)
			{
				btn_waring[i].alpha = 0.0f;
			}
		}
		
		Set_Indicator();
	}
	
	private void Set_Indicator()
	{
		// Buttons follow the GAME_STATE order starting at MENU_MAIN, and states past the last
		// button use the last one. E.g. with three buttons an offset of 5 becomes index 2. An
		// offset below zero is not clamped.
		int _State = (int)BaseGame.game_state - (int)GAME_STATE.MENU_MAIN;
		
		if(_State > btn_back.Length - 1)
		{
			_State = btn_back.Length - 1;
		}
		
		Vector3 _pos = btn_back[_State].transform.position;
		// Lifts the marker slightly and puts it at z 0 in world space.
		_pos.y += 0.02f;
		_pos.z = 0.0f;
		indicate_sprite.transform.position = _pos;
	}
	private void Set_Option()
	{
		Util.SendMessage_UiPanel("15_menu_option", "Show_Option");
		BaseGame.sound.Play_OneShot(CM_SOUND.EFF_BUTTON);
	}
	
	private void Set_Mission()
	{
		Util.SendMessage_UiPanel("17_menu_wmission", "Show_Mission");
		BaseGame.sound.Play_OneShot(CM_SOUND.EFF_BUTTON);
	}
	
	private void Set_Message()
	{
		Util.SendMessage_UiPanel("16_menu_message", "Init_Message");
		BaseGame.sound.Play_OneShot(CM_SOUND.EFF_BUTTON);
	}
	
	private void Set_Invate()
	{
		Util.SendMessage_UiPanel("19_menu_invate", "Init_Invate");
		BaseGame.sound.Play_OneShot(CM_SOUND.EFF_BUTTON);
	}
	
	private void Set_Main()
	{
		BaseGame.menucontrol.Change_MenuState(GAME_STATE.MENU_MAIN);
		Set_Indicator();
		BaseGame.sound.Play_OneShot(CM_SOUND.EFF_BUTTON);
	}
	
	private void Set_Chr()
	{
		BaseGame.menucontrol.Change_MenuState(GAME_STATE.MENU_CHR);
		Set_Indicator();
		BaseGame.sound.Play_OneShot(CM_SOUND.EFF_BUTTON);
	}
	
	private void Set_Pet()
	{
		BaseGame.menucontrol.Change_MenuState(GAME_STATE.MENU_PET);
		Set_Indicator();
		BaseGame.sound.Play_OneShot(CM_SOUND.EFF_BUTTON);
	}
	
	private void Set_Start()
	{	
		BaseGame.sound.Play_MultySound(CM_SOUND.EFF_BUTTON);
		
		// A zero save[1] sends the player to the tutorial scene. It is set to 1 and saved first,
		// so later presses take the other branches.
		if(SaveLoad.instance.Get_Data().save[1] == 0)
		{
			SaveLoad.instance.Get_Data().save[1] = 1;
			SaveLoad.instance.Save_Data();
			Util.Next_Scenes(SCENCE_TYPE.TUTORIAL);
		}
		else if(BaseGame.game_state == GAME_STATE.MENU_MAIN 
			|| BaseGame.game_state == GAME_STATE.MENU_CHR 
			|| BaseGame.game_state == GAME_STATE.MENU_PET)
		{
			// From the main, character and pet menus the button opens the world map; from any
			// other state it loads the game.
			BaseGame.menucontrol.Change_MenuState(GAME_STATE.WORLD_MAP);
		}
		else 
		{
			BaseGame.menucontrol.Change_MenuState(GAME_STATE.GAME_LOAD);
		}
	}
} // class_end
