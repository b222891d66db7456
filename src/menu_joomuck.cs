/*
 * Sells six punch items paid with dragonballs through a confirm popup and a server request.
 * Show_Joomuck subscribes Success_BuyItem to the popup answers and Hide_Joomuck removes it. A buy
 * button writes slot 1 of BaseGame.buyinfo and asks for confirmation, a confirmed ask sends
 * SHOP_BUY, and a server success shows the success popup, whose confirmation refreshes the top
 * panel.
 */
using UnityEngine;

public class menu_joomuck : MonoBehaviour
{

	public void Show_Joomuck()
	{
		Util.Move_Panel(this.gameObject,true,true);

		menu_popup.instance.successEvent += Success_BuyItem;
	}

	void Hide_Joomuck()
	{
		menu_popup.instance.successEvent -= Success_BuyItem;
		BaseGame.sound.Play_OneShot(CM_SOUND.EFF_BUTTON);
		Util.Move_Panel(this.gameObject,false,true);

		if(Application.loadedLevel == (int)GAME_STATE.GAMESTART)
		{
			BaseGame.uigamecontrol.Set_UiActive(this.gameObject.name,false);
		}
		else if(Application.loadedLevel == (int)GAME_STATE.TITLE)
		{
			BaseGame.uicontrol.Set_UiActive(this.gameObject.name,false);
		}
	}

	void Set_joomuckBuy_00()
	{
		Set_joomuckBuy(0);
	}

	void Set_joomuckBuy_01()
	{
		Set_joomuckBuy(1);
	}

	void Set_joomuckBuy_02()
	{
		Set_joomuckBuy(2);
	}

	void Set_joomuckBuy_03()
	{
		Set_joomuckBuy(3);
	}

	void Set_joomuckBuy_04()
	{
		Set_joomuckBuy(4);
	}

	void Set_joomuckBuy_05()
	{
		Set_joomuckBuy(5);
	}

	void Set_joomuckBuy(int _index)
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.EFF_BUTTON);

		BaseGame.buy_select = 1;
		BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.GAME_PAY;
		BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.DRAGONBALL;
		// Button index 0 to 5 maps to PUNCH_ITEM_1 onward; the purchase is not immediate and
		// carries no discount.
		BaseGame.buyinfo[BaseGame.buy_select].buy_item = SHOP_ITEM.PUNCH_ITEM_1+_index;
		BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
		BaseGame.buyinfo[BaseGame.buy_select].buy_count = Util_Game.Get_ItemCount((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
		BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = false;
		BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;
		menu_popup.instance.Check_PopupType(MESSAGE_PSTATE.PAY_BUY_ASK);
	}

	void Success_BuyItem(MESSAGE_PSTATE _state, bool _success)
	{
		// A declined popup ends the flow with no request.
		if(!_success)
			return;

		switch(_state)
		{
		case MESSAGE_PSTATE.PAY_BUY_ASK:
			Network_Mgmt.Instance.Request_Process(NET_STATE.SHOP_BUY,Event_NetWork);
			break;
		// Confirming the success popup refreshes the top panel and adds one to the CHANGE_PUNCH
		// count.
		case MESSAGE_PSTATE.PAY_BUY_SUCCESS:
			Util.SendMessage_UiPanel("10_menu_top","Init_Top");
			Util_Game.Plus_WCount(WCOUNT_TYPE.CHANGE_PUNCH,1);
			break;
		}
	}

	void Event_NetWork(NET_STATE _state , NET_PROCESS _process)
	{
		Network_Mgmt.Instance.Event_Minus();
		switch(_state)
		{
		case NET_STATE.SHOP_BUY :
			// Only success is answered; a failed SHOP_BUY shows nothing here.
			if(_process == NET_PROCESS.SUCCESS)
			{
				menu_popup.instance.Set_Popup(MESSAGE_PSTATE.PAY_BUY_SUCCESS);
			}
			break;
		}
	}

}
