// Stand-in settings for the Kakao SDK: the phone's Kakao user and friends, from the KAKAO_SETTINGS file or set by tests.
using System;
using System.Collections.Generic;
using System.IO;
using SimpleJSON;

public static class KakaoSettings
{
	public static KakaoLocalUser user;											// null = no Kakao account (not logged in)
	public static List<Friend> friends = new List<Friend>();					// all friends
	public static List<Friend> appFriends = new List<Friend>();				// the friends who play ("app": true)
	public static List<(string receiver, string text)> sentMessages = new List<(string, string)>();
	static bool loaded;

	// Reads the KAKAO_SETTINGS file once (after a Reset, again); a Set in code wins over it.
	public static void Load()
	{
		if (loaded)
			return;
		string path = Environment.GetEnvironmentVariable("KAKAO_SETTINGS");
		if (!string.IsNullOrEmpty(path) && File.Exists(path))
			Set(File.ReadAllText(path));
		loaded = true;
	}

	// json: {"user":{"userid","nickname","profile_image_url","hashed_talk_user_id","message_blocked"},
	//        "friends":[{"userid","nickname","profile_image_url","message_blocked","app"}]}
	public static void Set(string json)
	{
		Reset();
		loaded = true;
		JSONNode root = JSON.Parse(json);
		JSONNode u = root["user"];
		if (u["userid"].Value != "")
		{
			user = new KakaoLocalUser();
			user.userid = u["userid"].Value;
			user.nickname = u["nickname"].Value;
			user.profile_image_url = u["profile_image_url"].Value;
			user.hashed_talk_user_id = u["hashed_talk_user_id"].Value;
			user.message_blocked = u["message_blocked"].AsBool;
		}
		for (int i = 0; i < root["friends"].Count; i++)
		{
			JSONNode n = root["friends"][i];
			Friend f = new Friend();
			f.userid = n["userid"].Value;
			f.nickname = n["nickname"].Value;
			f.profile_image_url = n["profile_image_url"].Value;
			f.message_blocked = n["message_blocked"].AsBool;
			friends.Add(f);
			if (n["app"].AsBool)
				appFriends.Add(f);
		}
	}

	// Forgets the user, friends, sent messages and the last error; the file is read again at the next Request.
	public static void Reset()
	{
		user = null;
		friends.Clear();
		appFriends.Clear();
		sentMessages.Clear();
		loaded = false;
		KakaoLocalUser.Instance = new KakaoLocalUser();
		KakaoFriends.Instance = new KakaoFriends();
		NativeHelper.error = new KaKaoError();
	}
}
