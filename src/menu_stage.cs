/*
 * Drives one stage button on the world map: its number, stars, clear mark, open or closed frame
 * and picture, and forwarding a tap with its stage index to the map object.
 */
using UnityEngine;

public class menu_stage : MonoBehaviour
{
	private int m_index;

	public UIButton m_stage_btn;

	public UISprite m_stage_btn_img;

	public UILabel m_stage_btn_text;

	public UITexture m_stage_pic;

	public UISprite m_stage_clear;

	public UISprite[] m_stage_star;

	/// <summary>
	/// Keeps the 0-based index for Select_StageRank and shows it 1-based, so index 0 reads 1.
	/// </summary>
	public void Set_StageName(int _index)
	{
		m_index = _index;
		m_stage_btn_text.text = $"{m_index + 1}";
	}

	/// <summary>
	/// Always visits three stars, so m_stage_star needs at least three entries; with 2 stars the
	/// first two show, the third hides, and any nonzero count shows the clear mark.
	/// </summary>
	public void Set_StageStar(int star_count)
	{
		for (int i = 0; i < 3; i++)
		{
			if (i < star_count)
			{
				m_stage_star[i].alpha = 1f;
			}
			else
			{
				m_stage_star[i].alpha = 0f;
			}
		}
		if (star_count == 0)
		{
			Set_Clear(_active: false);
		}
		else
		{
			Set_Clear(_active: true);
		}
	}

	public void Set_Stage(bool _active)
	{
		m_stage_btn.isEnabled = _active;
		if (_active)
		{
			m_stage_btn_img.spriteName = "pic_frame_open";
		}
		else
		{
			m_stage_btn_img.spriteName = "pic_frame_close";
		}
	}

	public void Set_Picture(bool _active, Texture2D _texture)
	{
		m_stage_pic.alpha = (_active ? 1 : 0);
		if (_active)
		{
			m_stage_pic.mainTexture = _texture;
		}
	}

	public void Set_Clear(bool _active)
	{
		m_stage_clear.alpha = (_active ? 1 : 0);
	}

	public void Select_StageRank()
	{
		BaseGame.sound.Play_MultySound(CM_SOUND.EFF_BUTTON);
		GameObject.Find("30_world_map").SendMessage("Select_StageRank", m_index);
	}
}
