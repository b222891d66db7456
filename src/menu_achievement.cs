/*
 * Shows a one-off popup for a pet unlock or a completed weekly mission on the panel named
 * 50_menu_popup. The instance property finds the component in the scene, or else takes it from
 * that panel. Set_AchievementPopup caches the popup's child widgets and tweens on first use and
 * fills them for the given state and index. It then restarts every tween and plays a sound. The
 * state it is given is kept for Get_State.
 */
using UnityEngine;
using System.Collections.Generic;

class achievement_type
{
	private MESSAGE_PSTATE state;
	private int index;
	
	public achievement_type(MESSAGE_PSTATE _state, int _index)
	{
		state = _state;
		index = _index;
	}
}

public class menu_achievement : MonoBehaviour
{
	public GameObject popup_obj;
	
    private UISprite popup_item_sprite;
	
	private UILabel popup_text_title;
	private UILabel popup_label_explain;
	private UILabel popup_label_mark;
	
	private MESSAGE_PSTATE message_state;
	
	#region State_popup
	// show_time_action
	private TweenScale[] root_tweenscale;
	private TweenPosition[] root_tweenposition;
	private TweenAlpha[] root_tweenalpha;
	#endregion
	
	/// <summary>
	/// Collects achievement_type entries added by Add_AchievementPopup.
	/// </summary>
	private List<achievement_type> list_popup = new List<achievement_type>();
	
	#region Single
	private static menu_achievement _instance;
	
	private void OnEnable()
	{
	}
	
	private void OnDisable()
	{
	}
	
	public MESSAGE_PSTATE Get_State()
	{
		return message_state;
	}
	
	public static menu_achievement instance
    {
        get
        {
            // The search runs only while nothing is cached. Check_UiPanel is called with the same
            // panel name just before GameObject.Find looks that name up.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(menu_achievement)) as menu_achievement;
                
                if (_instance == null)
                {
					Util.Check_UiPanel("50_menu_popup");
					_instance =  GameObject.Find("50_menu_popup").GetComponent<menu_achievement>();
                }
            }
            return _instance;
        }
    }
	#endregion
	
	private void Add_AchievementPopup(MESSAGE_PSTATE _state, int _index)
	{
		achievement_type _type = new achievement_type(_state, _index);
		list_popup.Add(_type);
	}
	
	private void Check_AchievementPopup()
	{
	}
	
	private void Show_Popup()
	{
		// Each tween group is reset and played forward, so a popup shown again animates from the
		// start. Arrays that are still null, before Init_AchievementPopup ran, are skipped.
		if (root_tweenscale != null) 
		{
			for(int i = 0;i < root_tweenscale.Length;i++)
			{
				root_tweenscale[i].Reset();
				root_tweenscale[i].Play(true);
			}
		}
		
		if (root_tweenposition != null) 
		{
			for(int i = 0;i < root_tweenposition.Length;i++)
			{
				root_tweenposition[i].Reset();
				root_tweenposition[i].Play(true);
			}
		}
		
		if (root_tweenalpha != null) 
		{
			for(int i = 0;i < root_tweenalpha.Length;i++)
			{
				root_tweenalpha[i].Reset();
				root_tweenalpha[i].Play(true);
			}
		}
		
		BaseGame.sound.Play_MultySound(CM_SOUND.EFF_BOMB);
	}
	
	private void Hide_Popup()
	{
		Check_AchievementPopup();
	}	
	
	private void Init_AchievementPopup()
	{
		// popup_text_title also serves as the sign that the lookups already ran, so the children
		// and tweens are searched only once per component.
		if(popup_text_title == null)
		{
			popup_text_title = ObjectTools.findChild(popup_obj, "04_popup_title").GetComponent<UILabel>();
			popup_label_explain = ObjectTools.findChild(popup_obj, "02_popup_text_sub").GetComponent<UILabel>();
			popup_label_mark = ObjectTools.findChild(popup_obj, "03_popup_text_mark").GetComponent<UILabel>();
			popup_item_sprite = ObjectTools.findChild(popup_obj, "05_popup_item_img").GetComponent<UISprite>();
			root_tweenscale = popup_obj.GetComponentsInChildren<TweenScale>();
			root_tweenposition = popup_obj.GetComponentsInChildren<TweenPosition>();
			root_tweenalpha = popup_obj.GetComponentsInChildren<TweenAlpha>();
		}
	}
	
	public void Set_AchievementPopup(MESSAGE_PSTATE _state, int _index)
	{
		Init_AchievementPopup();
		
		message_state = _state;
		
		if(_state == MESSAGE_PSTATE.PET_UNLOCK)
		{
			// The index is offset by 700 to form the item id, e.g. index 2 gives item 702 for both
			// the sprite and the name.
			popup_item_sprite.spriteName = Util_Game.Get_ItemSpriteName(_index + 700);
			popup_label_explain.text = Util_Game.Get_ItemName(_index + 700);
			popup_text_title.text = string.Format("펫잠김해제");
			popup_label_mark.text = string.Format("잠김해제");
		}
		else 
		{	
			// The index selects a weekly mission entry and must lie within the array. The first
			// value of that entry's data picks the title text.
			Weekms_Info[] _info = SaveLoad.instance.Get_WeekInfo();
			popup_item_sprite.spriteName = "reward_emblem";
			popup_label_explain.text = Text_Game.Get_WeekMissionTitle(_info[_index].data[0]);
			popup_text_title.text = string.Format("주간업적달성");
			popup_label_mark.text =  string.Format("업적달성");
		}
		
		Show_Popup();
	}
}
