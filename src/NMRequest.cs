using UnityEngine;
using System.Collections;

public class NMRequest {

    #region 변수

    // 서버주소
    public string qaURL = Util_Setting.Get_ServerUrl();

    //주소(확장자)
    private string extensionPath = ".kfb";

    /// <summary>
    /// Endpoint paths go between the base address and extensionPath; for example acc_login yields
    /// qaURL + "/acc/login" + ".kfb". Each path is used by exactly one request method below.
    /// </summary>
    private string acc_notice = "/acc/notice";
    private string acc_kakaotkn = "/acc/kakaotkn";
    private string acc_login = "/acc/login";
    private string acc_attRw = "/acc/attRw";
    private string fr_info = "/fr/info";
    private string acc_optPush = "/acc/optPush";
    private string acc_withdraw = "/acc/withdraw";
    private string week_getWeek = "/week/getWeek";
    private string acc_achList = "/acc/achList";
    private string acc_achRw = "/acc/achRw";
    private string rank_weekRw = "/rank/weekRw";
    private string fr_inv = "/fr/inv";
    private string fr_invRw = "/fr/invRw";
    private string rank_total = "/rank/total";
    private string mail_list = "/mail/list";
    private string mail_recv = "/mail/recv";
    private string mail_punch = "/mail/punch";
    private string shop_buy = "/shop/buy";
    private string shop_buyAppProd = "/shop/buyAppProd";
    private string shop_buyGoogleProd= "/shop/buyGoogleProd";

    private string acc_tutoRw = "/acc/tutoRw";

    private string acc_revRw = "/acc/revRw";

    private string play_start = "/play/start";
    private string play_finish = "/play/finish";

    private string fr_invList = "/fr/invList";

    private string acc_pushtoken = "/acc/pushToken";

    #endregion

    #region 생성자

	/// <summary>
	/// Does nothing itself. qaURL is filled by its field initializer when an instance is created,
	/// so the server address is read from Util_Setting once per NMRequest. An existing instance
	/// keeps that value unless qaURL is reassigned.
	/// </summary>
	public NMRequest()
	{
		
	}

    #endregion

    #region 이벤트

    /// <summary>
    /// Uses the address from Util_Setting.Get_NoticeUrl instead of qaURL and sends only the Time
    /// value. It never reads logindata, so it can run before login.
    /// </summary>
    public IEnumerator Net_Accnotice(long _time, NMRequestCallback callback)
    {
        // Same path-plus-suffix shape as the other calls: notice base + "/acc/notice" + ".kfb".
        string url = Util_Setting.Get_NoticeUrl() + this.acc_notice + this.extensionPath;

        if (Network_Mgmt.Instance.IsDebug)
        {
            Debug.Log("Net_Accnotice _time.ToString() = " + _time.ToString());
        }
        WWWForm form = new WWWForm();
        form.AddField("Time", _time.ToString());

        WWW www = new WWW(url, form);
        // Unity resumes this coroutine only after the request has finished, whether it succeeded
        // or failed. The method must be started with StartCoroutine: calling it alone only creates
        // an iterator, and no request is sent.
        yield return www;

        callback(www);

    }
	
	//카카오톡 토큰값 전송
    public IEnumerator Net_Acckakaotkn(string atkn, string uid, string sdkv, NMRequestCallback callback)
    {
        // Posts the Kakao access token with UID and SDKV to qaURL. Like the login call, it sends
        // no SK and does not depend on logindata.
        string url = this.qaURL + this.acc_kakaotkn + this.extensionPath;

        if (Network_Mgmt.Instance.IsDebug)
        {
            Debug.Log("Net_Acckakaotkn url = " + url + " UID = " + uid + " SDKV = " + sdkv.ToString());
        }

        WWWForm form = new WWWForm();
        form.AddField("ATKN", atkn);
        form.AddField("UID", uid);
        form.AddField("SDKV", sdkv);

        WWW www = new WWW(url, form);
        yield return www;

        callback(www);
    }
	
	// acc_login
	// 로그인 체크
    public IEnumerator Net_Acclogin(string id, long now, string md5, NMRequestCallback callback)
    {
        string url = this.qaURL + this.acc_login + this.extensionPath;

        if (Network_Mgmt.Instance.IsDebug)
        {
            Debug.Log(" ID = " + id.ToString() + " TY = " + Util_Setting.Get_App_type() + " VR = " + Util_Setting.Get_Version() + " NOW = " + now.ToString() + " MD5 = " + md5);
        }

        // 로그인 체크
        WWWForm form = new WWWForm();
        // ID comes from the caller, not from Util_Setting.Get_UserId as in later calls. TY and VR
        // are the app type and version from Util_Setting. NOW and MD5 are passed through
        // unchanged, so whatever pairs them is computed by the caller.
        form.AddField("ID", id);
        form.AddField("TY", Util_Setting.Get_App_type());
        form.AddField("VR", Util_Setting.Get_Version());
        form.AddField("NOW", now.ToString());
        form.AddField("MD5", md5);

        WWW www = new WWW(url, form);
        yield return www;

        callback(www);
    }

    #region 4.12 일정보 받음

    public IEnumerator Net_AccattRw(int chid, NMRequestCallback callback)
    {
        string url = qaURL + acc_attRw + extensionPath;

        string id = Util_Setting.Get_UserId();
        // logindata must already be set, because SK is read directly from it. An iterator body
        // runs lazily, so id and SK are read when the coroutine first steps, not when Net_AccattRw
        // is called.
        int sk = Data_NetWork.Instance.logindata.SK;
        if (Network_Mgmt.Instance.IsDebug)
        {
            Debug.Log(" ID = " + id.ToString() + " SK = " + sk.ToString() + " CHID = " + chid.ToString());
        }

        WWWForm form = new WWWForm();
        form.AddField("ID", id);
        form.AddField("SK", sk.ToString());
        form.AddField("CHID", chid.ToString());

        WWW www = new WWW(url, form);
        yield return www;

        callback(www);

    }
    #endregion

    #region 4.11 친구 정보 
    public IEnumerator Net_Frinfo(string[] fid, NMRequestCallback callback)
    {
        string url = qaURL + fr_info + extensionPath;

        string id = Util_Setting.Get_UserId();
        // Sends ID and SK but no WK, unlike the rank calls that also take friend lists.
        int sk = Data_NetWork.Instance.logindata.SK;
        if (Network_Mgmt.Instance.IsDebug)
        {
            Debug.Log("Net_Frinfo ID = " + id + " SK = " + sk.ToString() + " fid.Length = " + fid.Length);
        }

        WWWForm form = new WWWForm();
        form.AddField("ID", id);
        form.AddField("SK", sk.ToString());

        // WWWForm keeps every AddField entry, so FID is posted once per element. For example, fid
        // = {"a","b"} sends FID=a and FID=b, and an empty array sends no FID field. A null array
        // throws at fid.Length before anything is sent.
        for (int _i = 0; _i < fid.Length; _i++)
        {
            form.AddField("FID", fid[_i]);
        }

        WWW www = new WWW(url, form);
        yield return www;

        callback(www);
        
    }
    #endregion

    #region 4.3 Push on/off
    //push값 전송하여 알림 on/off함.
    public IEnumerator Net_AccoptPush(string push, NMRequestCallback callback)
    {

        string url = qaURL + acc_optPush + extensionPath;

        string id = Util_Setting.Get_UserId();
        int sk = Data_NetWork.Instance.logindata.SK;

        //진행
        WWWForm form = new WWWForm();
        // PUSH is sent exactly as given, so the on/off encoding is whatever the caller supplies.
        form.AddField("ID", id);
        form.AddField("SK", sk.ToString());
        form.AddField("PUSH", push);

        WWW www = new WWW(url, form);
        yield return www;

        callback(www);
    }

	#endregion

    #region 4.10 Acc_withdraw
    // Acc_withdraw
	// 계정삭제
    public IEnumerator Net_Accwithdraw(long now, string md5, NMRequestCallback callback)
    {
        // Call Url
        string url = qaURL + acc_withdraw + extensionPath;

        string id = Util_Setting.Get_UserId();
        int sk = Data_NetWork.Instance.logindata.SK;

        Debug.Log(" ID = " + id + " SK = " + sk.ToString() + " NOW = " + now.ToString() + " MD5 = " + md5);

        // Uses the same NOW/MD5 pairing as Net_Acclogin, but ID comes from Util_Setting and SK
        // from logindata, so an active session is required.
        WWWForm form = new WWWForm();
        form.AddField("ID", id);
        form.AddField("SK", sk.ToString());
        form.AddField("NOW", now.ToString());
        form.AddField("MD5", md5);

        WWW www = new WWW(url, form);
        yield return www;

        callback(www);

    }
    #endregion

    #region 4.4 Week_getWeek
    public IEnumerator Net_WeekgetWeek(NMRequestCallback callback)
    {
        // Call Url
        string url = qaURL + week_getWeek + extensionPath;

        string id = Util_Setting.Get_UserId();
        int sk = Data_NetWork.Instance.logindata.SK;
        // WK, like SK, is read from logindata. The call sends only ID, SK and WK, so the week it
        // asks about comes from stored login state rather than a parameter.
        int wk = Data_NetWork.Instance.logindata.WK;

        WWWForm form = new WWWForm();
        form.AddField("ID", id);
        form.AddField("SK", sk.ToString());
        form.AddField("WK", wk.ToString());

        WWW www = new WWW(url, form);
        yield return www;

        callback(www);

    }
    #endregion

    #region 4.16 업적 리스트
    /// <summary>
    /// Sends the same ID/SK/WK payload as Net_WeekgetWeek, to the achievement list path.
    /// </summary>
    public IEnumerator Net_AccachList(NMRequestCallback callback)
    {
        // Call Url
        string url = qaURL + acc_achList + extensionPath;
        string id = Util_Setting.Get_UserId();
        int sk = Data_NetWork.Instance.logindata.SK;
        int wk = Data_NetWork.Instance.logindata.WK;

        Debug.Log("Net_AccachList  ID = " + id + " SK = " + sk.ToString() + " wk = " + wk.ToString());
        WWWForm form = new WWWForm();
        form.AddField("ID", id);
        form.AddField("SK", sk.ToString());
        form.AddField("WK", wk.ToString());

        WWW www = new WWW(url, form);
        yield return www;

        callback(www);
        
    }
    #endregion

    #region 업적 보상 받음
    /// <summary>
    /// Claims an achievement reward by adding CHID and the AIDX string to the ID/SK/WK set. CHID is
    /// sent as its decimal text.
    /// </summary>
    public IEnumerator Net_AccachRw(int chid, string aidx, NMRequestCallback callback)
    {
        // Call Url
        string url = qaURL + acc_achRw + extensionPath;
        string id = Util_Setting.Get_UserId();
        int sk = Data_NetWork.Instance.logindata.SK;
        int wk = Data_NetWork.Instance.logindata.WK;

        WWWForm form = new WWWForm();
        form.AddField("ID", id);
        form.AddField("SK", sk.ToString());
        form.AddField("WK", wk.ToString());
        form.AddField("CHID", chid.ToString());
        form.AddField("AIDX", aidx);

        WWW www = new WWW(url, form);
        yield return www;

        callback(www);
        
    }
    #endregion

    #region 4.6 Rank_weekRw
    public IEnumerator Net_RankweekRw(int chid, string[] fid, NMRequestCallback callback)
    {
        // Call Url
        string url = qaURL + rank_weekRw + extensionPath;

        string id = Util_Setting.Get_UserId();
        int sk = Data_NetWork.Instance.logindata.SK;
        int wk = Data_NetWork.Instance.logindata.WK;
        if (Network_Mgmt.Instance.IsDebug)
        {
            Debug.Log("Net_Rank_weekRw  url = " + url);
            Debug.Log(" ID = " + id + " SK = " + sk.ToString() + " wk = " + wk.ToString() + " CHID = " + chid.ToString() + " FID = " + fid.Length);
        }

        WWWForm form = new WWWForm();
        form.AddField("ID", id);
        form.AddField("SK", sk.ToString());
        // Combines the weekly-reward fields (ID, SK, CHID, WK) with one FID entry per friend id.
        // The repetition and empty-array rules are the same as in Net_Frinfo.
        form.AddField("CHID", chid.ToString());
        form.AddField("WK", wk.ToString());
        for (int _i = 0; _i < fid.Length; _i++)
        {
            form.AddField("FID", fid[_i]);
        }

        WWW www = new WWW(url, form);
        yield return www;

        callback(www);
        
    }
    #endregion
    
    #region 4.20 Friend Invite
    /// <summary>
    /// Invites one friend. Unlike the list calls, FID here is a single string, sent with INVCNT and
    /// an MD5 the caller computes.
    /// </summary>
    public IEnumerator Net_Frinv(int _invcnt, string fid, string md5, NMRequestCallback callback)
    {

        // Call Url
        string url = qaURL + fr_inv + extensionPath;

        string id = Util_Setting.Get_UserId();
        int sk = Data_NetWork.Instance.logindata.SK;
        if (Network_Mgmt.Instance.IsDebug)
        {
            Debug.Log("Net_Fr_inv  url = " + url);
            Debug.Log(" ID = " + id + " SK = " + sk.ToString() + " INVCNT = " + _invcnt + " md5 = " + md5 + " FID = " + fid.ToString());
        }
        WWWForm form = new WWWForm();
        form.AddField("ID", id);
        form.AddField("SK", sk.ToString());
        form.AddField("INVCNT", _invcnt.ToString());
        form.AddField("MD5", md5);
        form.AddField("FID", fid);

        WWW www = new WWW(url, form);
        yield return www;

        callback(www);

    }
    #endregion

    #region 4.21 Friend Invite Reward 
    /// <summary>
    /// Claims the invite reward named by RIDX for CHID. It sends no WK.
    /// </summary>
    public IEnumerator Net_FrinvRw(int chid, string ridx, NMRequestCallback callback) 
    {
        // Call Url
        string url = qaURL + fr_invRw + extensionPath;

        string id = Util_Setting.Get_UserId();
        int sk = Data_NetWork.Instance.logindata.SK;

        WWWForm form = new WWWForm();
        form.AddField("ID", id);
        form.AddField("SK", sk.ToString());
        form.AddField("CHID", chid.ToString());
        form.AddField("RIDX", ridx);

        WWW www = new WWW(url, form);
        yield return www;

        callback(www);

    }
    #endregion

    #region 4.7 랭킹 리스트
	// 랭킹 리스트
    public IEnumerator Net_Ranktotal(string[] fid, NMRequestCallback callback)
    {
        // Call Url
        string url = qaURL + rank_total + extensionPath;

        // Sends ID, SK and WK plus one FID entry per friend id, so the request body grows with the
        // friend count.
        string id = Util_Setting.Get_UserId();
        int sk = Data_NetWork.Instance.logindata.SK;
        int wk = Data_NetWork.Instance.logindata.WK;
        if (Network_Mgmt.Instance.IsDebug)
        {
            Debug.Log("Net_Ranktotal ID = " + id + " SK = " + sk.ToString() + " wk = " + wk.ToString() + " fid = " + fid.Length);
        }

        WWWForm form = new WWWForm();
        form.AddField("ID", id);
        form.AddField("SK", sk.ToString());
        form.AddField("WK", wk.ToString());

        for (int _i = 0; _i < fid.Length; _i++)
        {
            form.AddField("FID", fid[_i]);
        }

        WWW www = new WWW(url, form);
        yield return www;

        callback(www);
        
    }
    #endregion


	#region 쪽지함 리스트
	/// <summary>
	/// Sends only ID and SK, the same payload shape used by Net_AcctutoRw, Net_AccrevRw and
	/// Net_FrinvList.
	/// </summary>
	public IEnumerator Net_Maillist(NMRequestCallback callback)
    {

        // Call Url
        string url = qaURL + mail_list + extensionPath;

        string id = Util_Setting.Get_UserId();
        int sk = Data_NetWork.Instance.logindata.SK;

        WWWForm form = new WWWForm();
        form.AddField("ID", id);
        form.AddField("SK", sk.ToString());

        WWW www = new WWW(url, form);
        yield return www;

        callback(www);

    }
    #endregion

    #region 개인 쪽지함 보상대이(type1)
    /// <summary>
    /// Receives one mail entry identified by KEY, together with CHID, on top of ID and SK.
    /// </summary>
    public IEnumerator Net_Mailrecv(int chid, string key, NMRequestCallback callback)
    {

        // Call Url
        string url = qaURL + mail_recv + extensionPath;

        string id = Util_Setting.Get_UserId();
        int sk = Data_NetWork.Instance.logindata.SK;

        WWWForm form = new WWWForm();
        form.AddField("ID", id);
        form.AddField("SK", sk.ToString());
        form.AddField("CHID", chid.ToString());
        form.AddField("KEY", key);

        WWW www = new WWW(url, form);
        yield return www;

        callback(www);
    }
    #endregion

    #region 일반 쪽지 읽음
    /// <summary>
    /// Marks a mail as read. The mail is identified by a single FID string, not an array.
    /// </summary>
    public IEnumerator Net_Mailpunch(string fid, NMRequestCallback callback)
    {
        // Call Url
        string url = qaURL + mail_punch + extensionPath;

        string id = Util_Setting.Get_UserId();
        int sk = Data_NetWork.Instance.logindata.SK;


        WWWForm form = new WWWForm();
        form.AddField("ID", id);
        form.AddField("SK", sk.ToString());
        form.AddField("FID", fid);

        WWW www = new WWW(url, form);
        yield return www;

        callback(www);
        
    }
    #endregion
    #endregion

    #region 4.26 Shop Buy
    /// <summary>
    /// Every numeric argument is turned into decimal text; STORE, DC and DCP arrive as strings such
    /// as "0" or "15".
    /// </summary>
    public IEnumerator Net_Shopbuy(int chid, int itid, int store, bool inst, int dc, int dcp, NMRequestCallback callback)
    {
        // Call Url
        string url = qaURL + shop_buy + extensionPath;

        string id = Util_Setting.Get_UserId();
        int sk = Data_NetWork.Instance.logindata.SK;

        if (Network_Mgmt.Instance.IsDebug)
        {
            Debug.Log(" ID = " + id + " SK = " + sk.ToString() + " CHID = " + chid.ToString() + " itid = " + itid.ToString() + " store = " + store.ToString() + " inst = " + inst.ToString() + " dc = " + dc.ToString() + " dcp = " + dcp.ToString());
        }

        WWWForm form = new WWWForm();
        form.AddField("ID", id);
        form.AddField("SK", sk.ToString());
        form.AddField("CHID", chid.ToString());
        form.AddField("ITID", itid.ToString());
        form.AddField("STORE", store.ToString());
        // bool.ToString gives "True" or "False", capitalised, so those words are sent rather than
        // 1/0 or lowercase.
        form.AddField("INST", inst.ToString());
        form.AddField("DC", dc.ToString());
        form.AddField("DCP", dcp.ToString());


        WWW www = new WWW(url, form);
        yield return www;
        callback(www);
        
    }
    #endregion
    #region 4.25-1 Shop Buy App Prod
    /// <summary>
    /// Forwards the receipt string unchanged with CHID; nothing here parses or checks it.
    /// </summary>
    public IEnumerator Net_ShopbuyAppProd(int chid, string receipt, NMRequestCallback callback)
    {

        // Call Url
        string url = qaURL + shop_buyAppProd + extensionPath;

        string id = Util_Setting.Get_UserId();
        int sk = Data_NetWork.Instance.logindata.SK;

        WWWForm form = new WWWForm();
        form.AddField("ID", id);
        form.AddField("SK", sk.ToString());
        form.AddField("CHID", chid.ToString());
        form.AddField("RECEIPT", receipt);

        WWW www = new WWW(url, form);
        yield return www;

        callback(www);

    }
    #endregion
    #region 4.25-2 Shop Buy Goocle Prod
	/// <summary>
	/// Sends the Google purchase data and its signature as two separate fields, both unmodified.
	/// </summary>
	public IEnumerator Net_ShopbuyGoogleProd(int chid, string purchase, string signature, NMRequestCallback callback)
    {
        // Call Url
        string url = qaURL + shop_buyGoogleProd + extensionPath;

        string id = Util_Setting.Get_UserId();
        int sk = Data_NetWork.Instance.logindata.SK;
        if (Network_Mgmt.Instance.IsDebug)
        {
            Debug.Log(" ID = " + id + " SK = " + sk.ToString() + " CHID = " + chid.ToString() + " purchase = " + purchase + " signature = " + signature);
        }

        WWWForm form = new WWWForm();
        form.AddField("ID", id);
        form.AddField("SK", sk.ToString());
        form.AddField("CHID", chid.ToString());
        form.AddField("PURCHASE", purchase);
        form.AddField("SIGNATURE", signature);

        WWW www = new WWW(url, form);
        yield return www;

        callback(www);
        
    }
    #endregion

    #region Acc_tutoRw
    /// <summary>
    /// Sends only ID and SK to the tutorial reward path. It needs logindata but takes no arguments
    /// besides the callback.
    /// </summary>
    public IEnumerator Net_AcctutoRw(NMRequestCallback callback)
    {
        // Call Url
        string url = qaURL + acc_tutoRw + extensionPath;
        string id = Util_Setting.Get_UserId();
        int sk = Data_NetWork.Instance.logindata.SK;
        WWWForm form = new WWWForm();
        form.AddField("ID", id);
        form.AddField("SK", sk.ToString());
        WWW www = new WWW(url, form);
        yield return www;
        callback(www);
    }
    #endregion

    #region Acc_revRw
    /// <summary>
    /// Same ID/SK-only payload, sent to the revRw path.
    /// </summary>
    public IEnumerator Net_AccrevRw(NMRequestCallback callback)
    {
        // Call Url
        string url = qaURL + acc_revRw + extensionPath;
        string id = Util_Setting.Get_UserId();
        int sk = Data_NetWork.Instance.logindata.SK;
        WWWForm form = new WWWForm();
        form.AddField("ID", id);
        form.AddField("SK", sk.ToString());
        WWW www = new WWW(url, form);
        yield return www;
        callback(www);
    }
    #endregion

    #region Play_start
    /// <summary>
    /// Starts a play session. GN, CHID, CLV and PID come from the caller, while SK and WK come from
    /// logindata, which must be set.
    /// </summary>
    public IEnumerator Net_Playstart(int gn, int chid, int clv, int pid, NMRequestCallback callback)
    {
        // Call Url
        string url = qaURL + play_start + extensionPath;
        string id = Util_Setting.Get_UserId();
        int sk = Data_NetWork.Instance.logindata.SK;
        int wk = Data_NetWork.Instance.logindata.WK;

        WWWForm form = new WWWForm();
        form.AddField("ID", id);
        form.AddField("SK", sk.ToString());
        form.AddField("WK", wk.ToString());
        form.AddField("GN", gn.ToString());
        form.AddField("CHID", chid.ToString());
        form.AddField("CLV", clv.ToString());
        form.AddField("PID", pid.ToString());

        WWW www = new WWW(url, form);
        yield return www;

        callback(www);
    }
    #endregion

    #region Play_finish
    /// <summary>
    /// Reports a finished game. Apart from GN, PK and MD5, the payload is read from BaseGame static
    /// fields and Util_Network when the coroutine first steps, so those must hold the final results
    /// before it is started.
    /// </summary>
    public IEnumerator Net_Playfinish(int gn, int pk, string md5, NMRequestCallback callback)
    {
        // Call Url
        string url = qaURL + play_finish + extensionPath;

        string id = Util_Setting.Get_UserId();
        // Used only when no login data exists yet: no session key is sent, so the server refuses the
        // report. Once logindata is set, the SK and WK it holds replace these defaults.
        int sk = 0;
        int wk = 0;
        // This is the only call in the class that tolerates null logindata. In that case SK and WK
        // are sent as "0".
        if (Data_NetWork.Instance.logindata != null)
        {
            sk = Data_NetWork.Instance.logindata.SK;
            wk = Data_NetWork.Instance.logindata.WK;
        }

        // PT, GD, BL, RW and USEINV come, in that order, from score_total, result_coin,
        // result_orb, result_ismission and cntFreeRevival.
        int pt = BaseGame.score_total;
        int gd = BaseGame.result_coin;
        int bl = BaseGame.result_orb;
        bool rw = BaseGame.result_ismission;
        int useinv = BaseGame.cntFreeRevival;

        // 아이템 리스트
        var itemlist = BaseGame.Use_itemlist;

        // Friend ids come from Util_Network.Get_FriendsId rather than a parameter, so they reflect
        // whatever list that helper holds at send time.
        string[] fid = Util_Network.Get_FriendsId();
        if (Network_Mgmt.Instance.IsDebug)
        {
            Debug.Log("Net_Play_finish  url = " + url);
            Debug.Log(" ID = " + id + " SK = " + sk.ToString() + " WK " + wk.ToString() + " gn = " + gn.ToString() + " pk = " + pk.ToString() + " md5 = " + md5 + " pt = " + pt.ToString() + " gd = " + gd.ToString() + " bl = " + bl.ToString() + " rw = " + rw.ToString());
        }

        WWWForm form = new WWWForm();
        form.AddField("ID", id);
        form.AddField("SK", sk.ToString());
        form.AddField("WK", wk.ToString());
        form.AddField("GN", gn.ToString());
        form.AddField("PK", pk.ToString());
        form.AddField("MD5", md5);
        form.AddField("PT", pt.ToString());
        form.AddField("GD", gd.ToString());
        form.AddField("BL", bl.ToString());
        // RW is the bool's text, "True" or "False".
        form.AddField("RW", rw.ToString());
        form.AddField("USEINV", useinv.ToString());


        // Items go out as two parallel lists, matched by position: all ITID entries first, then
        // all ITCNT entries. For items {ID 3, CNT 2} and {ID 7, CNT 1}, the form carries ITID=3,
        // ITID=7, ITCNT=2, ITCNT=1. An empty list sends neither field.
        for (int _i = 0; _i < itemlist.Count; _i++)
        {
            form.AddField("ITID", itemlist[_i].ID.ToString());
        }
        for (int _i = 0; _i < itemlist.Count; _i++)
        {
            form.AddField("ITCNT", itemlist[_i].CNT.ToString());
        }

        //fid값만큼 반복.
        for (int _i = 0; _i < fid.Length; _i++)
        {
            // Each friend id becomes its own FID entry; an empty array leaves FID out entirely.
            form.AddField("FID", fid[_i]);
        }

        WWW www = new WWW(url, form);
        yield return www;

        callback(www);
    }
    #endregion

    #region 4.22 Friend Invite List
    /// <summary>
    /// Sends ID and SK only, and logs the URL and values when IsDebug is set.
    /// </summary>
    public IEnumerator Net_FrinvList(NMRequestCallback callback)
    {

        // Call Url
        string url = qaURL + fr_invList + extensionPath;

        string id = Util_Setting.Get_UserId();
        int sk = Data_NetWork.Instance.logindata.SK;

        if (Network_Mgmt.Instance.IsDebug)
        {
            Debug.Log("Net_FrinvList  url = " + url);
            Debug.Log(" ID = " + id + " SK = " + sk.ToString());
        }

        WWWForm form = new WWWForm();
        form.AddField("ID", id);
        form.AddField("SK", sk.ToString());

        WWW www = new WWW(url, form);
        yield return www;

        callback(www);
    }
    #endregion

    #region Acc_PushToken
    /// <summary>
    /// Registers a push token. Like the login call, it sends no SK, so logindata is not needed; TY
    /// and VR come from Util_Setting.
    /// </summary>
    public IEnumerator Net_AccPushtoken(string _token, NMRequestCallback callback)
    {
        // Call Url
        string url = qaURL + acc_pushtoken + extensionPath;

        string id = Util_Setting.Get_UserId();

        if (Network_Mgmt.Instance.IsDebug)
        {
            Debug.Log("Net_AccPushtoken  url = " + url);
            Debug.Log(" ID = " + id + " TV = " + Util_Setting.Get_App_type() + " VR = " + Util_Setting.Get_Version() + " TOKEN = " + _token);
        }

        WWWForm form = new WWWForm();
        form.AddField("ID", id);
        form.AddField("TY", Util_Setting.Get_App_type());
        form.AddField("VR", Util_Setting.Get_Version());
        // The country code is a constant, so every token registration sends KR.
        form.AddField("CCODE", "KR");
        form.AddField("TOKEN", _token);

        WWW www = new WWW(url, form);
        yield return www;

        callback(www);
    }
    #endregion
}
