/*
 * Defines serializable profile records for the user, character skills and items, stages,
 * invitations, weekly missions and failed sends; each constructor fills in defaults, so a fresh
 * instance starts with defined values.
 */
using System;
using System.Security.Cryptography;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class User_Info
{
	public string nickname {
		get;
		set;
	}
	public string userid {
		get;
		set;
	}
	public string picurl {
		get;
		set;
	}
	public string hashed_talk_user_id {
		get;
		set;
	}
	public bool message_blocked {
		get;
		set;
	}
	
	public User_Info()
	{
		// Unset ids hold the text NULL rather than a null reference, so checks must compare
		// against that string.
		userid = "NULL";
		picurl = string.Empty;
		nickname = " ";
		hashed_talk_user_id = "NULL";
		message_blocked = false;
	}
}

[Serializable]
public class Chr_Info
{
	public int level {
		get;
		set;
	}
	/// <summary>
	/// All three arrays have BaseGame.shop_item_gap slots, and the constructor loop uses the same
	/// bound.
	/// </summary>
	public int[] skill_level = new int[BaseGame.shop_item_gap];
	public int[] skill_count = new int[BaseGame.shop_item_gap];
	public int[] item_level = new int[BaseGame.shop_item_gap];
	public Chr_Info()
	{
		level = 0;
		
		for(int i = 0 ; i < BaseGame.shop_item_gap ; ++i)
		{
			skill_level[i] = 0 ;
			skill_count[i] = 0;
			item_level[i] = 0 ;
		}
	}
}

[Serializable]
public class Stage_Info
{
	/// <summary>
	/// The size 8 is repeated in the constructor loop, so change both together.
	/// </summary>
	public int[] data = new int[8];
	public int star {
		get;
		set;
	}
	public int score {
		get;
		set;
	}
	public Stage_Info()
	{
		star = 0;
		score = 0;
		for(int i = 0 ; i < 8 ; ++i)
		{
			data[i] = 0;
		}
	}
}

[Serializable]
public class Invate_Info
{
	public string id {
		get;
		set;
	}
	public long time {
		get;
		set;
	}
	
	public Invate_Info()
	{
		id = string.Empty;
		time = 0;
	}
}

[Serializable]
public class Weekms_Info
{
	/// <summary>
	/// Five slots, matching the constructor loop bound.
	/// </summary>
	public int[] data = new int[5];
	public int check {
		get;
		set;
	}
	public bool success {
		get;
		set;
	}
	public Weekms_Info()
	{
		for(int i = 0 ; i < 5 ; ++i)
		{
			data[i] = 0;
			check = 0;
			success = false;
		}
	}
}

[Serializable]
public class SendFail_Info
{
	public int itemid {
		get;
		set;
	}
	public string param0 {
		get;
		set;
	}
	public string param1 {
		get;
		set;
	}
	
	public SendFail_Info()
	{
		itemid = 0;
		param0 = string.Empty;
		param1 = string.Empty;
	}
}
