// Stand-in for the Kakao SDK's NativeHelper: answers each Request on a later frame from KakaoSettings.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public enum KakaoAction { Init, LocalUser, Login, Friends, SendMessage }

public enum KAKAO_STATE { SUCCESS, FAIL }

public enum KakaoViewType { }

public class NativeHelper : MonoBehaviour
{
	public delegate void EndNativeHelperEvent(KAKAO_STATE state, string message);
	public event EndNativeHelperEvent nativehelperEvent;
	public static KaKaoError error = new KaKaoError();
	public bool initialized, authorized;

	static NativeHelper instance;
	readonly List<KeyValuePair<int, KaKaoError>> pending = new List<KeyValuePair<int, KaKaoError>>();

	public static NativeHelper Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("NativeHelper");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<NativeHelper>();
			}
			return instance;
		}
	}

	// "Logged in before" survives a restart as a file in the data folder, so the next Init logs in by itself.
	static string LoginFlag
	{
		get { return Path.Combine(Application.persistentDataPath, "kakao_login"); }
	}

	public void Request(KakaoAction action)
	{
		KakaoSettings.Load();
		int status = 0;
		switch (action)
		{
		case KakaoAction.Init:
			initialized = true;
			// Unlike the Kakao SDK, which checks a token Kakao stored on the phone, authorization
			// here comes from KakaoSettings and a flag file. The access token set below is a
			// made-up string, not one Kakao issued.
			authorized = KakaoSettings.user != null && File.Exists(LoginFlag);
			if (authorized)
				Data_NetWork.Instance.kakao_acctoken = "token-" + KakaoSettings.user.userid;
			else
				status = (int)KAKAO_STATUS.KAServerErrorNotAuthorized;
			break;
		case KakaoAction.Login:
			if (KakaoSettings.user != null)
			{
				authorized = true;
				Data_NetWork.Instance.kakao_acctoken = "token-" + KakaoSettings.user.userid;
				Directory.CreateDirectory(Application.persistentDataPath);
				File.WriteAllText(LoginFlag, KakaoSettings.user.userid);
			}
			else
				status = (int)KAKAO_STATUS.KAServerErrorNotAuthorized;
			break;
		default:
			if (!authorized || KakaoSettings.user == null)
				status = (int)KAKAO_STATUS.KAServerErrorNotAuthorized;
			else if (action == KakaoAction.LocalUser)
				KakaoLocalUser.Instance = KakaoSettings.user;
			else if (action == KakaoAction.Friends)
			{
				KakaoFriends.Instance.friends = new List<Friend>(KakaoSettings.friends);
				KakaoFriends.Instance.appFriends = new List<Friend>(KakaoSettings.appFriends);
			}
			else
			{
				// Nothing is sent through KakaoTalk. The friend and block checks use the local
				// KakaoSettings lists, and a message that passes them is only added to
				// KakaoSettings.sentMessages.
				string to = Data_NetWork.Instance.selectedUserId;
				Friend f = KakaoSettings.friends.Find(x => x.userid == to);
				if (f == null)
					status = (int)KAKAO_STATUS.NOT_FRIEND;
				else if (f.message_blocked)
					status = (int)KAKAO_STATUS.MESSAGE_BLOCK_USER;
				else
					KakaoSettings.sentMessages.Add((to, Data_NetWork.Instance.sendmessagetext));
			}
			break;
		}
		KaKaoError answer = new KaKaoError();
		answer.status = status;
		answer.message = status == 0 ? "" : action + " failed (" + status + ")";
		pending.Add(new KeyValuePair<int, KaKaoError>(Time.frameCount, answer));
	}

	void Update()
	{
		List<KeyValuePair<int, KaKaoError>> due = pending.FindAll(a => a.Key < Time.frameCount);
		pending.RemoveAll(a => a.Key < Time.frameCount);
		foreach (KeyValuePair<int, KaKaoError> a in due)
		{
			if (a.Value.status != 0)
				error = a.Value;
			// A copy: handlers unsubscribe themselves inside the event.
			EndNativeHelperEvent handlers = nativehelperEvent;
			if (handlers != null)
				handlers(a.Value.status == 0 ? KAKAO_STATE.SUCCESS : KAKAO_STATE.FAIL, a.Value.message);
		}
	}
}
