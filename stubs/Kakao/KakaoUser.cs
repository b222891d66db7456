// Stand-in for the Kakao SDK's local user, friends list and native alert.
using System.Collections.Generic;
using UnityEngine;

public class KakaoLocalUser
{
	public static KakaoLocalUser Instance = new KakaoLocalUser();
	public string nickname, userid, profile_image_url, hashed_talk_user_id;
	public bool message_blocked;
}

public class KakaoFriends
{
	public static KakaoFriends Instance = new KakaoFriends();
	public List<Friend> appFriends = new List<Friend>();	// friends who play
	public List<Friend> friends = new List<Friend>();		// all friends (invite candidates)
}

public class KakaoNativeExtension
{
	public static readonly KakaoNativeExtension Instance = new KakaoNativeExtension();

	public void ShowAlertMessage(string message)
	{
		Debug.Log("Kakao alert: " + message);
	}
}
