/*
 * Runs the top bar showing coin and dragonball balances and the fist count, and refills fists over
 * time. Init_Top reads the balances and starts a frame-count timer. Update then calls
 * Update_Paddle every few frames, which shows either the surplus above five or the countdown to
 * the next fist, granting fists that are already due.
 */
using System;
using UnityEngine;

public class menu_top : MonoBehaviour
{
	private bool m_Active;

	private int m_ViewCount;

	/// <summary>
	/// Frames between refreshes; Update_Paddle sets 10 normally and 1000 when fists are at or above
	/// 5.
	/// </summary>
	private int m_ViewTimeCount = 5;

	private UILabel m_coin;

	private UILabel m_dragonball;

	public UISprite[] m_Joomuck;

	public UILabel m_joomuck_plus;

	private TimeStampConvert timestampConvert = new TimeStampConvert();

	public void Show_Top()
	{
		Init_Top();
		Util.Move_Panel(base.gameObject, true, false);
	}

	private void Hide_Top()
	{
		Util.Move_Panel(base.gameObject, false, false);
		m_Active = false;
		if (Application.loadedLevel == 4)
		{
			BaseGame.uigamecontrol.Set_UiActive(base.gameObject.name, false);
		}
		else if (Application.loadedLevel == 2)
		{
			BaseGame.uicontrol.Set_UiActive(base.gameObject.name, false);
		}
	}

	private void Init_Top()
	{
		m_Active = true;
		m_ViewTimeCount = 10;
		if (m_coin == null)
		{
			m_coin = GameObject.Find("01_top_coin_num").GetComponent<UILabel>();
			m_dragonball = GameObject.Find("01_top_dragonball_num").GetComponent<UILabel>();
		}
		m_coin.text = $"{Util_Game.Get_Coin()}";
		m_dragonball.text = $"{Util_Game.Get_Dragonball()}";
		View_Joomuck();
		Update_Paddle();
	}

	private void View_Joomuck()
	{
		int joomuck = Util_Game.Get_Joomuck();
		for (int i = 0; i < m_Joomuck.Length; i++)
		{
			string spriteName;
			if (joomuck > i)
			{
				spriteName = "com_icon_fist";
			}
			else
			{
				spriteName = "com_icon_fist_off";
			}
			m_Joomuck[i].spriteName = spriteName;
		}
	}

	private void Shop_Coin()
	{
		Util.SendMessage_UiPanel("24_shop_coin", "Show_Coin");
	}

	private void Shop_DragonBall()
	{
		Util.SendMessage_UiPanel("22_shop_dragonball", "Show_Dragonball");
	}

	private void Shop_Joomuck()
	{
		Util.SendMessage_UiPanel("23_shop_joomuck", "Show_Joomuck");
	}

	/// <summary>
	/// Wait in seconds for the next fist at a given count: 0 gives 120, each count adds 60, and 4
	/// or any other value gives 360.
	/// </summary>
	public int Update_PaddleTime(int _joomuck)
	{
		int result = 360;
		switch (_joomuck)
		{
		case 0:
			result = 120;
			break;
		case 1:
			result = 180;
			break;
		case 2:
			result = 240;
			break;
		case 3:
			result = 300;
			break;
		case 4:
			result = 360;
			break;
		default:
			result = 360;
			break;
		}
		return result;
	}

	private void Update()
	{
		if (m_Active)
		{
			m_ViewCount++;
			// The counter must exceed the limit, so a limit of 10 refreshes every 11 frames.
			if (m_ViewCount > m_ViewTimeCount)
			{
				m_ViewCount = 0;
				Update_Paddle();
			}
		}
	}

	public void Update_Paddle()
	{
		int joomuck = Util_Game.Get_Joomuck();
		// At 7 fists this shows +2 and slows the refresh.
		int overCount = joomuck - 5;
		if (overCount >= 0)
		{
			m_ViewTimeCount = 1000;
			m_joomuck_plus.text = $"+{overCount}";
			View_Joomuck();
		}
		else
		{
			m_ViewTimeCount = 10;
			// The timestamp is divided by 1000 to compare with joomucktime; a positive remainder
			// is shown as a countdown.
			long nowTime = timestampConvert.ConvertJavaTimeStamp(DateTime.Now) / 1000;
			long joomucktime = Data_NetWork.Instance.joomucktime;
			long remainTime = joomucktime - nowTime;
			if (remainTime > 0)
			{
				m_joomuck_plus.text = Util.Convert_TimeText(remainTime);
				return;
			}
			// Overdue time buys further fists, each after the wait for the count held then: 150 s
			// overdue at 0 fists gives one fist, and 30 s of the 180 s wait at 1 fist remains.
			int plusCount = 1;
			for (int count = Util_Game.Get_Joomuck() + 1; count < 5; count++)
			{
				int paddleTime = Update_PaddleTime(count);
				remainTime += paddleTime;
				if (remainTime <= 0)
				{
					plusCount++;
					continue;
				}
				break;
			}
			Util_Game.Plus_Joomuck(plusCount);
			Data_NetWork.Instance.joomucktime = Util.Set_BeforeTime((int)remainTime);
			View_Joomuck();
		}
	}
}
