/*
 * Sells the six cash items through Google in-app billing and reports each purchase to the game
 * server. Show_Dragonball fills the item labels, subscribes the six billing callbacks and sets the
 * state to INIT. A buy button then writes slot 2 of BaseGame.buyinfo and starts the purchase.
 * Change_State drives the flow through purchase, consume and a server request, and the billing and
 * network callbacks feed the next state back into it. The receipt travels from the purchase
 * callback to the server request in Network_Mgmt.Instance.param[0] and [1], and m_consumeType
 * tells the consume callbacks whether the consumed item was just bought or left over from an
 * earlier purchase.
 */
using UnityEngine;
using System.Collections.Generic;

public class menu_dragonball : MonoBehaviour
{
	/// <summary>
	/// Current step of the purchase flow; the buy buttons act only while it is INIT, so a second
	/// purchase cannot start until the flow returns there.
	/// </summary>
	ORB_TYPE m_state;
	/// <summary>
	/// Reset to INIT when a purchase starts, set to BUY_SUCCESS or BUY_FAIL by the purchase
	/// callbacks, and read by the consume callbacks to pick the next step.
	/// </summary>
	COMSUME_TYPE m_consumeType;
	/// <summary>
	/// Row objects for the six items; Set_InitDragonball indexes 0 to 5, so at least six must be
	/// assigned.
	/// </summary>
	public GameObject[] obj_item;

	public void Show_Dragonball()
	{
		Util.Move_Panel(this.gameObject,true,true);
		Set_InitDragonball();

		// Each += here is matched by a -= in Hide_Dragonball; showing twice without hiding would
		// add each handler twice and run every callback twice.
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;

		Change_State(ORB_TYPE.INIT);
	}

	void Hide_Dragonball()
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.EFF_BUTTON);
		Util.Move_Panel(this.gameObject,false,true);

		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;

		// The panel is switched off through the UI controller of the loaded scene; in any other
		// scene only the panel move above happens.
		if(Application.loadedLevel == (int)GAME_STATE.GAMESTART)
		{
			BaseGame.uigamecontrol.Set_UiActive(this.gameObject.name,false);
		}
		else if(Application.loadedLevel == (int)GAME_STATE.TITLE)
		{
			BaseGame.uicontrol.Set_UiActive(this.gameObject.name,false);
		}
	}

	void Set_InitDragonball()
	{
		UILabel label = null;
		for(int i = 0 ; i < 6 ; i++)
		{
			// Row i shows item id i+101: its price, its count and, except on the first row, a sub
			// text. The price format groups thousands and appends a suffix, so 12000 shows as
			// 12,000 followed by it; a price of 0 prints only the suffix, since # digits drop a
			// lone zero.
			label = ObjectTools.findChild(obj_item[i],"00_shop_dragonball_text").GetComponent<UILabel>();
			label.text = string.Format("{0:###,###원}",Util_Game.Get_ItemPrice(i+101));
			label = ObjectTools.findChild(obj_item[i],"02_shop_dragonball_cnt").GetComponent<UILabel>();
			label.text = string.Format("{0}",Util_Game.Get_ItemCount(i+101));
			label = ObjectTools.findChild(obj_item[i],"01_shop_dragonball_price").GetComponent<UILabel>();
			if(i == 0)
			{
				label.text = string.Format("");
			}
			else
			{
				label.text = string.Format("{0}",Text_Game.Get_ItemSub(i+101));
			}
		}
	}

	void Set_DragonballBuy_00()
	{
		if(m_state == ORB_TYPE.INIT)
			Set_DragonballBuy(0);
	}

	void Set_DragonballBuy_01()
	{
		if(m_state == ORB_TYPE.INIT)
			Set_DragonballBuy(1);
	}

	void Set_DragonballBuy_02()
	{
		if(m_state == ORB_TYPE.INIT)
			Set_DragonballBuy(2);
	}

	void Set_DragonballBuy_03()
	{
		if(m_state == ORB_TYPE.INIT)
			Set_DragonballBuy(3);
	}

	void Set_DragonballBuy_04()
	{
		if(m_state == ORB_TYPE.INIT)
			Set_DragonballBuy(4);
	}

	void Set_DragonballBuy_05()
	{
		if(m_state == ORB_TYPE.INIT)
			Set_DragonballBuy(5);
	}

	void Set_DragonballBuy(int _index)
	{
		BaseGame.sound.Play_OneShot(CM_SOUND.EFF_BUTTON);

		// Slot 2 of buyinfo belongs to this menu; STORE_SEND reads the selection back through
		// buy_select, so it must be set before the state change.
		BaseGame.buy_select = 2;
		BaseGame.buyinfo[BaseGame.buy_select].buy_item_type = SHOP_TYPE.GAME_PAY;
		BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.CASH;
		// Button index 0 to 5 maps to WHOLE_ITEM_1 onward; price and count are looked up by that
		// same item value.
		BaseGame.buyinfo[BaseGame.buy_select].buy_item = SHOP_ITEM.WHOLE_ITEM_1 + _index;
		BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
		BaseGame.buyinfo[BaseGame.buy_select].buy_count = Util_Game.Get_ItemCount((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);

		Change_State(ORB_TYPE.STORE_SEND);
	}

	void Event_NetWork(NET_STATE _state , NET_PROCESS _process)
	{
		// Event_Minus runs for every network callback, whatever its state.
		Network_Mgmt.Instance.Event_Minus();
		switch(_state)
		{
		// Both shop requests end the same way; this menu only sends SHOP_BUYGOOGLEPROD.
		case NET_STATE.SHOP_BUYAPPPROD :
		case NET_STATE.SHOP_BUYGOOGLEPROD :
			if(_process == NET_PROCESS.SUCCESS)
			{
				Change_State(ORB_TYPE.SERVER_SUCCESS);
			}
			else
			{
				Change_State(ORB_TYPE.SERVER_FAIL);
			}
			break;
		}
	}

	public void Change_State(ORB_TYPE _state)
	{
		// m_state is set before the switch, so a case that calls Change_State again leaves the
		// later state in place; STORE_FAIL, for one, ends in INIT.
		m_state = _state;
		switch(_state)
		{
		case ORB_TYPE.INIT :
			break;
		case ORB_TYPE.STORE_SEND :
			m_consumeType = COMSUME_TYPE.INIT;
			// The billing order number is the item value less 101, the same offset
			// Set_InitDragonball adds to a row index.
			int ordernum = (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item - 101;
			Bill_Manager.Buy_Item(ordernum);
			break;
		// A purchase that failed, or a leftover that could not be cleared, returns to INIT and
		// hides the loading image so the buttons work again.
		case ORB_TYPE.STORE_FAIL :
			Change_State(ORB_TYPE.INIT);
			Util_Game.Set_LoadingImg(false);
			break;
		case ORB_TYPE.STORE_RESULT :
			Change_State(ORB_TYPE.SERVER_SEND);
			break;
		case ORB_TYPE.SERVER_SEND :
			Network_Mgmt.Instance.Request_Process(NET_STATE.SHOP_BUYGOOGLEPROD,Event_NetWork);
			break;
		case ORB_TYPE.STORE_COMSUME :
			Bill_Manager.Consume_Item();
			break;
		case ORB_TYPE.STORE_INVENTORY :
			Bill_Manager.QueryInventory_Item();
			break;
		case ORB_TYPE.SERVER_FAIL :
			// The report is kept for the title to resend at the next login, as NET_SENDFAIL tells.
			SendFail_Info _sendfail = new SendFail_Info();
			// The purchase has already been through the consume step, so the receipt strings
			// stored by purchaseSucceededEvent are written to the save data and saved at once.
			_sendfail.param0 = Network_Mgmt.Instance.param[0];
			_sendfail.param1 = Network_Mgmt.Instance.param[1];
			SaveLoad.instance.Get_SendFail().Add(_sendfail);
			SaveLoad.instance.Save_Data();
			Change_State(ORB_TYPE.INIT);
			Util_Game.Set_LoadingImg(false);
			menu_popup.instance.Set_Popup(MESSAGE_PSTATE.NET_SENDFAIL);
			break;
		case ORB_TYPE.SERVER_SUCCESS :
			Change_State(ORB_TYPE.INIT);
			Util.SendMessage_UiPanel("10_menu_top","Init_Top");
			menu_popup.instance.Set_Popup(MESSAGE_PSTATE.PAY_BUY_SUCCESS);
			break;
		}
	}

	void purchaseSucceededEvent(GooglePurchase purchase)
	{
		// The receipt JSON and signature wait here until the SERVER_SEND request; the item is
		// consumed first and then reported.
		Network_Mgmt.Instance.param[0] = purchase.originalJson;
		Network_Mgmt.Instance.param[1] = purchase.signature;
		m_consumeType = COMSUME_TYPE.BUY_SUCCESS;
		Change_State(ORB_TYPE.STORE_COMSUME);

		Debug.Log( " ==  Menu ORB purchaseSucceededEvent" );
	}
	
	void purchaseFailedEvent(string error)
	{
		Debug.Log( " == Menu ORB purchaseFailedEvent: " + error );
		m_consumeType = COMSUME_TYPE.BUY_FAIL;
		// An error containing "Already" leads to an inventory query and a consume of the leftover
		// item; with m_consumeType BUY_FAIL, a successful consume then restarts the same purchase
		// through STORE_SEND. Any other error ends the flow.
		if(error.IndexOf("Already") > -1)
		{
			Change_State(ORB_TYPE.STORE_INVENTORY);
		}
		else
		{
			Change_State(ORB_TYPE.STORE_FAIL);
		}
	}

	void consumePurchaseSucceededEvent(GooglePurchase purchase)
	{
		Debug.Log(" == Menu ORB consumePurchaseSucceededEvent: " + purchase );

		// A fresh buy (BUY_SUCCESS) goes on to the server; a cleared leftover (BUY_FAIL) or the
		// INIT value retries the purchase of the item still in buyinfo.
		if(m_consumeType == COMSUME_TYPE.BUY_SUCCESS)
		{
			Change_State(ORB_TYPE.SERVER_SEND);
		}
		else if(m_consumeType == COMSUME_TYPE.BUY_FAIL)
		{
			Change_State(ORB_TYPE.STORE_SEND);
		}
		else
		{
			Change_State(ORB_TYPE.STORE_SEND);
		}
	}

	void consumePurchaseFailedEvent(string error)
	{
		Debug.Log( " == Menu ORB consumePurchaseFailedEvent: " + error );
		// Even if the consume fails, a paid purchase is still reported to the server; a failed
		// consume of a leftover gives up.
		if(m_consumeType == COMSUME_TYPE.BUY_SUCCESS)
		{
			Change_State(ORB_TYPE.SERVER_SEND);
		}
		else
		{
			Change_State(ORB_TYPE.STORE_FAIL);
		}
	}

	/// <summary>
	/// The lists are not read; any success moves to the consume step, which clears the owned item.
	/// </summary>
	void queryInventorySucceededEvent(	List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Change_State(ORB_TYPE.STORE_COMSUME);
	}
	
	void queryInventoryFailedEvent(string error)
	{
		Change_State(ORB_TYPE.STORE_FAIL);
	}

	void Click_AddPopcorn()
	{
		unityplugin.Instance.AddPop_Click();
	}
}
