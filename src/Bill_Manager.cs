/*
 * Drives Google Play purchases of six products picked by index; billing is initialized once, on
 * the first purchase, and the consume and inventory calls use the same IDs.
 */
using UnityEngine;
using Prime31;

public class Bill_Manager : MonoBehaviourGUI
{

	public static string[] productIdentifiers = new string[]{
				"com.nfl.game.kr.kungfubird_01",
				"com.nfl.game.kr.kungfubird_02",
				"com.nfl.game.kr.kungfubird_03",
				"com.nfl.game.kr.kungfubird_04",
				"com.nfl.game.kr.kungfubird_05",
				"com.nfl.game.kr.kungfubird_06"
			};

	/// <summary>
	/// Index into productIdentifiers, shared by the purchase and consume calls.
	/// </summary>
	public static int _selectindex = 0;
	public static bool _requestProductData = false;

	void Start ()
	{
	}

	public static void Buy_Init(){
		if (!_requestProductData) {
			string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
			GoogleIAB.init (key);
			_requestProductData = true;
			Buy_Item ();
		}
	}

	public static void Buy_Item(){
		GoogleIAB.purchaseProduct (productIdentifiers[_selectindex]);
	}

	/// <summary>
	/// On first use this shows the loading image and leaves the purchase to Buy_Init, which buys
	/// after initializing.
	/// </summary>
	public static void Buy_Item(int _index){
		_selectindex = _index;
		if (_requestProductData) {
			Buy_Item ();
		} else {
			Util_Game.Set_LoadingImg (true);
			Buy_Init ();
		}
	}
	
	public static void Consume_Item(){
		GoogleIAB.consumeProduct( productIdentifiers[_selectindex] );
	}

	public static void QueryInventory_Item(){
		GoogleIAB.queryInventory( productIdentifiers );
	}

}
