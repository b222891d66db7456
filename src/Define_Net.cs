using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Server result codes (RC). SUCCESS and OK both mean success; NET_CONNECTERROR is client-only.
/// The server stand-in uses the same numbers.
/// </summary>
public enum RC_RESPONSE {
  NET_CONNECTERROR = -1,
  SUCCESS = 0,
  OK = 0,
  UNKNOWN_ERROR = 1,
  WRONG_SESSION_KEY = 100,
  WRONG_WEEK = 101,
  CANNOT_START_NO_PUNCH = 102,
  NOT_ENOUGH_MONEY = 103,
  WRONG_GAME = 104,
  INVALID_KAKAO_TOKEN = 105,
  DELETED_MAIL = 106,
}
/// <summary>
/// Kakao error codes (NativeHelper.error.status). Codes from NO_FRIEND to NOT_FRIEND, and from
/// INVITE_OVERLIMIT up, disable a friend's invite button; the Kakao stand-in reports these.
/// </summary>
public enum KAKAO_STATUS {
  NOT_SUPPORTED_IN_GUEST_MODE = 8,
  SUCCESS_NOT_VERIFIED = 10,
  UNDER_MAINTENANCE = -9798,
  KAServerErrorNotAuthorized = -1000,
  ERROR = -500,
  LOWER_AGE_LIMIT = -451,
  KAServerErrorInvaildGrant = -400,
  INVALID_PUSH_TOKEN = -200,
  INSUFFICIENT_PERMISSION = -100,
  EXCEED_INVITE_CHAT_LIMIT = -31,
  INVITE_MESSAGE_BLOCKED = -17,
  MESSAGE_BLOCK_USER = -16,
  CHAT_NOT_FOUND = -15,
  UNSUPPORTED_DEVICE = -14,
  UNREGISTERD_USER = -13,
  INVALID_REQUEST = -12,
  DEACTIVATED_USER = -11,
  NOT_FOUND = -10,
  NO_FRIEND = 1001,
  NOT_FRIEND = 1002,
  INVATE_DAY_QUARTER = 1003,
  GAME_INVITE_CHAT_LIMIT = 1004,
  INVITE_OVERLIMIT = 1005,
}
public enum SERVER_TYPE {
  TEST,
  INSPECTION,
  REAL,
}
public enum URLLOAD_STATE {
  INIT,
  LOAD,
  VIEW_TEXT,
  VIEW_URL,
  FINISH,
  FAIL,
}

/// <summary>
/// Called with the finished request by every NMRequest.Net_* coroutine.
/// </summary>
public delegate void NMRequestCallback(WWW www);

public class TimeStampConvert {
  /// <summary>
  /// Milliseconds since the Unix epoch (a local or unspecified time is taken as local).
  /// </summary>
  public long ConvertJavaTimeStamp(DateTime _time) {
    return (long)(_time.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
  }
}

public static class Util_Network {
  /// <summary>
  /// Lowercase hex MD5 of the UTF-8 bytes.
  /// </summary>
  public static string Get_MD5(string _str) {
    byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(_str));
    StringBuilder hex = new StringBuilder();
    foreach (byte b in hash)
      hex.Append(b.ToString("x2"));
    return hex.ToString();
  }

  /// <summary>
  /// User ids of the Kakao friends who play.
  /// </summary>
  public static string[] Get_FriendsId() {
    List<string> ids = new List<string>();
    foreach (Friend friend in KakaoFriends.Instance.appFriends) {
      ids.Add(friend.userid);
    }
    return ids.ToArray();
  }
}
