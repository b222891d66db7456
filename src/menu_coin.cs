/*
 * Runs the coin exchange panel: six buttons each put a pack into the shared purchase slot
 * BaseGame.buyinfo[1], priced in DRAGONBALL, and ask for confirmation. Slot 0, which the character
 * shop fills, is not touched. Success_BuyItem stays subscribed to the popup from Show_Coin until
 * Hide_Coin, so the same handler takes the confirmation answer and later the success popup.
 */
using UnityEngine;

public class menu_coin : MonoBehaviour {
		public	void	Show_Coin(){ 
				Util.Move_Panel(this.gameObject,true,true);
				menu_popup.instance.successEvent += Success_BuyItem;
		}
		/// <summary>
		/// Unsubscribes before hiding, so popups opened elsewhere no longer reach this panel. The
		/// loaded scene decides which UI controller is told the panel is inactive.
		/// </summary>
		void	Hide_Coin(){
				menu_popup.instance.successEvent -= Success_BuyItem;
				BaseGame.sound.Play_OneShot(CM_SOUND.EFF_BUTTON);
				Util.Move_Panel(this.gameObject,false,true);
				if(Application.loadedLevel == (int)SCENE_INDEX.GAME_MAIN)
				{
					BaseGame.uigamecontrol.Set_UiActive(this.gameObject.name,false);			
				}
				else if(Application.loadedLevel == (int)SCENE_INDEX.GAME_MENU)
				{
					BaseGame.uicontrol.Set_UiActive(this.gameObject.name,false);
				}
		}
		void	Set_CoinBuy_00(){
				Set_CoinBuy(0);			
		}
		void	Set_CoinBuy_01(){
				Set_CoinBuy(1);			
		}
		void	Set_CoinBuy_02(){
				Set_CoinBuy(2);			
		}
		void	Set_CoinBuy_03(){
				Set_CoinBuy(3);			
		}
		void	Set_CoinBuy_04(){
				Set_CoinBuy(4);			
		}
		void	Set_CoinBuy_05(){
				Set_CoinBuy(5);			
		}
		/// <summary>
		/// Pack ids start at 201, so _index 3 becomes 204. The count and price come from the item
		/// tables.
		/// </summary>
		void	Set_CoinBuy(int _index){
				BaseGame.sound.Play_OneShot(CM_SOUND.EFF_BUTTON);
				BaseGame.buy_select = 1;
				BaseGame.buyinfo[BaseGame.buy_select].buy_item_type =SHOP_TYPE.GAME_PAY;
				BaseGame.buyinfo[BaseGame.buy_select].buy_pay = PAY_TYPE.DRAGONBALL;
				BaseGame.buyinfo[BaseGame.buy_select].buy_item = (SHOP_ITEM)(201 + _index);
				BaseGame.buyinfo[BaseGame.buy_select].buy_count = Util_Game.Get_ItemCount((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
				BaseGame.buyinfo[BaseGame.buy_select].buy_price = Util_Game.Get_ItemPrice((int)BaseGame.buyinfo[BaseGame.buy_select].buy_item);
				BaseGame.buyinfo[BaseGame.buy_select].buy_immediately = false;
				BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent = 0;
				menu_popup.instance.Check_PopupType(MESSAGE_PSTATE.PAY_BUY_ASK);		
		}
		
		
		/// <summary>
		/// Accepting the question sends the purchase request. Acknowledging the success popup
		/// refreshes the top bar and adds to the CHANGE_COIN counter.
		/// </summary>
		void Success_BuyItem(MESSAGE_PSTATE _state,bool _success){
				if(!_success)return;
				switch(_state)
				{
						case MESSAGE_PSTATE.PAY_BUY_ASK:
							Network_Mgmt.Instance.Request_Process(NET_STATE.SHOP_BUY,Event_NetWork);
							break;
						case MESSAGE_PSTATE.PAY_BUY_SUCCESS:
								Util.SendMessage_UiPanel("10_menu_top","Init_Top");
								Util_Game.Plus_WCount(WCOUNT_TYPE.CHANGE_COIN,1);
							break;
				}
		}
		
		
		/// <summary>
		/// On a successful SHOP_BUY it shows PAY_BUY_SUCCESS, whose answer comes back to
		/// Success_BuyItem. A failure shows nothing here.
		/// </summary>
		void Event_NetWork (NET_STATE _state,NET_PROCESS _process)
		{
				Network_Mgmt.Instance.Event_Minus();
				switch(_state)
				{
					case NET_STATE.SHOP_BUY:
						if(_process == NET_PROCESS.SUCCESS)
						{
								menu_popup.instance.Set_Popup(MESSAGE_PSTATE.PAY_BUY_SUCCESS);
						}
						break;
				}
		}
}
