/*
 * Holds the string keys shared across the program and two plain data shapes: a friend entry with
 * nickname, id, profile image URL and a message-blocked flag, and an error carrying a message and
 * a numeric status.
 */
using System;

public class KakaoStringKey
{	
	/// <summary>
	/// These are static readonly rather than const, so callers read the values at run time instead
	/// of having them compiled in.
	/// </summary>
	public static readonly String action			= "action";
	public static readonly String result			= "result";
	public static readonly String error				= "error";
	public static readonly String status			= "status";
	public static readonly String message			= "message";
	public static readonly String receiverId 		= "receiverId";
	public static readonly String executeUrl		= "executeUrl";
	public static readonly String templateId 		= "templateId";
	public static readonly String imagePath 		= "imagePath";
	public static readonly String metaInfo 			= "metaInfo";
	public static readonly String authorized 		= "authorized";
	public static readonly String access_token 		= "access_token";
	public static readonly String refresh_token 	= "refresh_token";
}

public class Friend
{
	public string nickname		{ get; set; }			
	public string userid		{ get; set; }			
	public string profile_image_url	{ get; set; }			
	public bool message_blocked	{ get; set; }			
}

public class KaKaoError
{
	public string message		{ get; set; }			
	public int status			{ get; set; }			
}
