/*
 * Static settings lookups. Most methods return constants chosen by Get_Maket_type, fixed to
 * "google", or by Get_Server, fixed to SERVER_TYPE.REAL, so each switch has one live branch and
 * the others are reached only by changing those two methods. Set_GuiStting is the only method with
 * side effects: it configures a UIRoot's scaling and sets a camera's orthographic size from the
 * screen dimensions.
 */
using UnityEngine;

static class Util_Setting
{
    public static string Get_UserId()
    {
        string useid = "1234567890";
        // Returns the user id stored in SaveLoad's user info.
        useid = SaveLoad.instance.Get_UserInfo().userid;

        return useid;
    }

    public static string Get_Version()
    {
        string ver = string.Empty;

        string markettype = Get_Maket_type();

        // 마켓 별 버전 체크.
        switch (markettype)
        {
            case "apple":
                ver = "1.0.1";
                break;

            case "google":
                ver = "1.0.1";
                break;

            default:
                ver = "1.0.1";
                break;
        }

        return ver;
    }

    public static string Get_KakaoVer()
    {
        string kakaover = "1.2.5";

        return kakaover;
    }

    public static void Set_GuiStting( UIRoot root, Camera camera )
    {
        // Sets UIRoot to automatic scaling around an 800-pixel design height, bounded between 320
        // and 1500.
        root.automatic = true;
        root.manualHeight = 800;
        root.minimumHeight = 320;
        root.maximumHeight = 1500;

        float height = Screen.height;
        float widht = Screen.width;

        // Treats the longer screen side as the width, so portrait and landscape screens give the
        // same result.
        if (height > widht)
        {
            height = Screen.width;
            widht = Screen.height;
        }

        float basewidth = 800f / widht;
        float baseheight = 480f / height;

        // Takes the larger of 800/width and 480/height. For 1280x720 that is 0.625 against about
        // 0.667, giving about 0.667; for 1920x1080 it is about 0.417 against 0.444, giving 0.444.
        float ortho = basewidth > baseheight ? basewidth : baseheight;
        camera.orthographicSize = ortho;
    }

    /// <summary>
    /// "apple" maps to 0 and "google" to 1; any other string falls back to 0.
    /// </summary>
    public static int Get_Market_Index()
    {
        int type = 0;
        string markettype = Get_Maket_type();

        switch (markettype)
        {
            case "apple":
                type = 0;
                break;

            case "google":
                type = 1;
                break;
        }

        return type;
    }

    public static string Get_Maket_type()
    {
        string type = string.Empty;

        type = "google";

        return type;
    }

    /// <summary>
    /// Returns the ISO 4217 code for the Korean won.
    /// </summary>
    public static string Get_Currency()
    {
        string currency = string.Empty;
        currency = "KRW";

        return currency;
    }

    /// <summary>
    /// Returns an empty string for an unknown market.
    /// </summary>
    public static string Get_App_type()
    {
        string apptype = string.Empty;

        string markettype = Get_Maket_type();

        switch (markettype)
        {
            case "apple":
                apptype = "IOS";
                break;

            case "google":
                apptype = "AND";
                break;
        }

        return apptype;
    }

    /// <summary>
    /// Picks the game server base address from Get_Server; a SERVER_TYPE not listed returns an
    /// empty string.
    /// </summary>
    public static string Get_ServerUrl()
    {
        string url = string.Empty;

        switch (Get_Server())
        {
            case SERVER_TYPE.TEST:
                url = "http://test.game-server.example/kfb";
                break;

            case SERVER_TYPE.INSPECTION:
                url = "http://inspection.game-server.example:8080/kfb";
                break;

            case SERVER_TYPE.REAL:
                url = "https://live.game-server.example/kfb";
                break;
        }

        return url;
    }

    /// <summary>
    /// Uses the same server selection for the notice service.
    /// </summary>
    public static string Get_NoticeUrl()
    {
        string url = string.Empty;

        switch (Get_Server())
        {
            case SERVER_TYPE.TEST:
                url = "http://test.notice-server.example/kfb";
                break;

            case SERVER_TYPE.INSPECTION:
                url = "http://inspection.notice-server.example:3000/kfb";
                break;

            case SERVER_TYPE.REAL:
                url = "http://live.notice-server.example/kfb";
                break;
        }

        return url;
    }

    /// <summary>
    /// Always returns REAL, so the test and inspection addresses are reached only by editing this
    /// method.
    /// </summary>
    public static SERVER_TYPE Get_Server()
    {
        SERVER_TYPE type = SERVER_TYPE.REAL;
        type = SERVER_TYPE.REAL;

        return type;
    }

    /// <summary>
    /// Returns the store page for the current market, or an empty string for an unknown one.
    /// </summary>
    public static string Get_DownLoadUrl()
    {
        string url = string.Empty;

        string markettype = Get_Maket_type();
        switch (markettype)
        {
            case "apple":
                url = "https://itunes.apple.com/kr/app/APP_NAME/idAPP_ID?mt=8";
                break;

            case "google":
                url = "https://play.google.com/store/apps/details?id=APP_PACKAGE_ID";
                break;
        }

        return url;
    }

    /// <summary>
    /// Like Get_DownLoadUrl but returns the review link; other markets get an empty string.
    /// </summary>
    public static string Get_ReviewUrl()
    {
        string url = string.Empty;

        string markettype = Get_Maket_type();

        switch (markettype)
        {
            case "apple":
                url = "https://itunes.apple.com/kr/app/APP_NAME/idAPP_ID?mt=8";
                break;

            case "google":
                url = "https://play.google.com/store/apps/details?id=APP_PACKAGE_ID&reviewId=0";
                break;

            default:
                url = string.Empty;
                break;
        }

        return url;
    }
}
