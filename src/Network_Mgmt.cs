/*
 * Runs every client-server request of the game through one MonoBehaviour singleton. A caller picks
 * a NET_STATE and passes a handler; Request_Process then dispatches to a Request_ method, which
 * starts an NMRequest coroutine whose WWW result comes back to a matching CALLBACK_ method. Each
 * callback parses the reply with NWParser, copies the result into Data_NetWork, SaveLoad or
 * Util_Game state, and reports SUCCESS, DATAERROR or CONNECTERROR through set_netprocess. A
 * nine-second coroutine turns a request still in START into TIMEOUT. Connect errors and timeouts
 * on a first attempt are retried once, while final outcomes hide the loading image, notify
 * subscribers through state_event and may show an error popup. State, process, retry count and
 * saved handler are single fields, so only one request is tracked at a time.
 */
using System;
using System.Collections;

using UnityEngine;

/// <summary>
/// Request kinds. Request_Process maps each value to one Request_ method, and the value stays in
/// net_state so the callbacks, the timeout and the error handling know which request is in flight.
/// </summary>
public enum NET_STATE
{
	ACC_NOTICE,
	ACC_KAKAOTKN,
	ACC_LOGIN, // 로그인
	ACC_ATTRW, // 출석체크
	FR_INFO, // 친구정보 
	ACC_OPTPUSH, // 가입여부
	ACC_WITHDRAW, // 회원탈퇴
	WEEK_GETWEEK,
	ACC_ACHLIST,
	ACC_ACHRW,
	RANK_WEEKRW,
	FR_INV,   // 게임초대
	RANK_TOTAL,
	MAIL_LIST,
	MAIL_RECV,
	MAIL_PUNCH,
	SHOP_BUY,
	SHOP_BUYAPPPROD,
	SHOP_BUYGOOGLEPROD,
	ACC_TUTORW,
	ACC_REVRW,	// 리뷰보상
	PLAY_START, // 게임시작
	PLAY_FINISH,  // 게임종료
	FR_INVLIST,  // 초대리스트
	ACC_PUSHTOKEN   // push토큰등록
}

/// <summary>
/// Lifecycle of the current request: START while waiting, then one outcome reported either by a
/// callback or by the timeout coroutine.
/// </summary>
public enum NET_PROCESS
{
	START,
	SUCCESS,
	DATAERROR,
	TIMEOUT,
	CONNECTERROR
}

public class Network_Mgmt : MonoBehaviour
{
	/// <summary>
	/// Kind of the request most recently started. TimeOutDelay compares against it, and
	/// Set_ErrorAction chooses its popup from it.
	/// </summary>
	[HideInInspector]
	public NET_STATE net_state = NET_STATE.ACC_NOTICE;
	/// <summary>
	/// Outcome of the current request. It starts as SUCCESS, so nothing counts as pending before
	/// the first call.
	/// </summary>
	[HideInInspector]
	public NET_PROCESS net_process = NET_PROCESS.SUCCESS;
	/// <summary>
	/// Attempts made for the current request: 1 after the first START and 2 after the automatic
	/// retry. It is reset to 0 on success or on a final error.
	/// </summary>
	[HideInInspector]
	public int retry_count = 0;
	/// <summary>
	/// When true, most callbacks log the raw response text.
	/// </summary>
	[HideInInspector]
	public bool IsDebug = false;
	/// <summary>
	/// Subscribers notified on success or final error with the request kind and outcome. Handlers
	/// added by Request_Process are not removed on success, so a handler stays subscribed and also
	/// hears later requests until Event_Empty or Event_Minus removes it.
	/// </summary>
	public event Action<NET_STATE, NET_PROCESS> state_event;

	/// <summary>
	/// Handler passed to the latest Request_Process, kept so a retry can re-subscribe and resend
	/// with it.
	/// </summary>
	private event Action<NET_STATE, NET_PROCESS> save_state_event;

	private static Network_Mgmt _instance;

	/// <summary>
	/// Per-request string arguments that callers fill before Request_Process. Each Request_ method
	/// reads only the slots it needs; for example, Request_ShopbuyGoogleProd reads slots 0 and 1.
	/// </summary>
	[HideInInspector]
	public string[] param = new string[4];

	/// <summary>
	/// Builds and sends the HTTP requests. Its Net_ methods are coroutines run on this component.
	/// </summary>
	NMRequest _nmrequest = new NMRequest();

	//////////////////////////////////////

	public static Network_Mgmt Instance
	{
		// Returns the cached component if there is one, else the first one found in the scene,
		// else a new GameObject named Network_Control carrying one.
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(Network_Mgmt)) as Network_Mgmt;

				if (_instance == null)
				{
					_instance = new GameObject("Network_Control").AddComponent<Network_Mgmt>();
				}
			}

			return _instance;
		}

		set { _instance = value; }
	}

	public void Event_Empty()
	{
		// Drops every subscriber at once.
		this.state_event = null;
	}

	public void Event_Minus()
	{
		// Removes one occurrence of the saved handler. If it was subscribed more than once, the
		// other subscriptions remain.
		this.state_event -= this.save_state_event;
	}

	void OnDestroy()
	{
		// Clears subscribers and the static reference, so Instance finds or creates a fresh
		// component instead of returning a destroyed one.
		this.state_event = null;
		Network_Mgmt._instance = null;
	}
	void Awake()
	{
		// Starting at zero makes the first START count as a first attempt and show the loading
		// image.
		this.retrycount = 0;
	}


	////////////////////////////////////////
	#region PROPERTY
	public int retrycount
	{
		get
		{
			return this.retry_count;
		}
		set
		{
			this.retry_count = value;
		}
	}
	public NET_STATE netstate
	{
		get
		{
			return this.net_state;
		}
		set
		{
			this.net_state = value;
		}
	}
	#endregion;

	private RC_RESPONSE Get_NetworkErrorMessage()
	{
		// Every connection-failure path stores this single code in Data_NetWork.errorMsg.
		return RC_RESPONSE.NET_CONNECTERROR;
	}

	public void Request_Process(NET_STATE _state, Action<NET_STATE, NET_PROCESS> _state_event)
	{
		// Subscribing before dispatch means the handler is registered by the time the callback
		// reports. Calling twice with the same delegate subscribes it twice, so it would then be
		// invoked twice per outcome.
		this.state_event += _state_event;

		this.save_state_event = null;
		// Kept for Retry_netprocess, which resends with the same handler.
		this.save_state_event = _state_event;
		// Must run before dispatch. It records the request kind, shows the loading image on a
		// first attempt, counts the attempt and starts the timeout, and set_netprocess and
		// TimeOutDelay rely on all of these.
		this.set_netprocess(_state, NET_PROCESS.START);

		// 각각 함수 호출
		switch (_state)
		{
			// Every NET_STATE value has a case here. A new value needs one too, or its request
			// would send nothing and stay in START until the timeout reports TIMEOUT.
			case NET_STATE.ACC_NOTICE:
				Request_Accnotice();
				break;
			case NET_STATE.ACC_KAKAOTKN:
				Request_Acckakaotkn();
				break;
			case NET_STATE.ACC_LOGIN:
				Request_Acclogin();
				break;
			case NET_STATE.ACC_ATTRW:
				Request_AccattRw();
				break;
			case NET_STATE.FR_INFO:
				Request_Frinfo();
				break;
			case NET_STATE.ACC_OPTPUSH:
				Request_AccoptPush();
				break;
			case NET_STATE.ACC_WITHDRAW:
				Request_Accwithdraw();
				break;
			case NET_STATE.WEEK_GETWEEK:
				Request_WeekgetWeek();
				break;
			case NET_STATE.ACC_ACHLIST:
				Request_AccachList();
				break;
			case NET_STATE.ACC_ACHRW:
				Request_AccachRw();
				break;
			case NET_STATE.RANK_WEEKRW:
				Request_RankweekRw();
				break;
			case NET_STATE.FR_INV:
				Request_Frinv();
				break;
			case NET_STATE.RANK_TOTAL:
				Request_Ranktotal();
				break;
			case NET_STATE.MAIL_LIST:
				Request_Maillist();
				break;
			case NET_STATE.MAIL_RECV:
				Request_Mailrecv();
				break;
			case NET_STATE.MAIL_PUNCH:
				Request_Mailpunch();
				break;
			case NET_STATE.SHOP_BUY:
				Request_Shopbuy();
				break;
			case NET_STATE.SHOP_BUYAPPPROD:
				Request_ShopbuyAppProd();
				break;
			case NET_STATE.SHOP_BUYGOOGLEPROD:
				Request_ShopbuyGoogleProd();
				break;
			case NET_STATE.ACC_TUTORW:
				Request_AcctutoRw();
				break;
			case NET_STATE.ACC_REVRW:
				Request_AccrevRw();
				break;
			case NET_STATE.PLAY_START:
				Request_Playstart();
				break;
			case NET_STATE.PLAY_FINISH:
				Request_Playfinish();
				break;
			case NET_STATE.FR_INVLIST:
				Request_FrinvList();
				break;
			case NET_STATE.ACC_PUSHTOKEN:
				Request_AccPushtoken();
				break;
		}

	}

	/// <summary>
	/// Starts a request attempt. For any process other than START it only records state and
	/// process, without stopping the timer or notifying anyone.
	/// </summary>
	public void set_netprocess(NET_STATE _state, NET_PROCESS _process)
	{
		this.net_state = _state;
		this.net_process = _process;

		if (_process == NET_PROCESS.START)
		{
			// Only a first attempt shows the loading image, so the automatic retry keeps the one
			// already on screen.
			if (this.retrycount == 0)
			{
				Util_Game.Set_LoadingImg(true);
			}
			// Counting here is what limits retries: the first START makes it 1 and the retry's
			// START makes it 2.
			this.retrycount++;
			this.Set_TimeOutDelay(this.net_state);
		}
	}

	/// <summary>
	/// Reports an outcome for the current request. The callbacks and TimeOutDelay call it.
	/// </summary>
	public void set_netprocess(NET_PROCESS _process)
	{
		this.net_process = _process;

		if (_process != NET_PROCESS.START)
		{
			// Stops the pending timeout by name. This works because Set_TimeOutDelay starts it by
			// its string name, and it stops every TimeOutDelay running on this component.
			base.StopCoroutine("TimeOutDelay");
		}

		if (_process == NET_PROCESS.SUCCESS)
		{
			// Both resets happen before handlers are notified, so a handler that starts a new
			// request gets a first attempt with the loading image shown again.
			retrycount = 0;
			Util_Game.Set_LoadingImg(false);
			if (state_event != null)
			{
				this.state_event(this.net_state, _process);
			}
		}

		// Trace: a first attempt that times out has retrycount 1, so it takes the connect/timeout
		// branch and retries. The retry raises retrycount to 2, and a second failure goes to
		// Set_ErrorAction. A DATAERROR never retries.
		if (_process == NET_PROCESS.DATAERROR || _process == NET_PROCESS.TIMEOUT || _process == NET_PROCESS.CONNECTERROR)
		{
			if (retrycount > 1)
			{
				this.Set_ErrorAction(_process);
			}
			else
			{
				if (_process == NET_PROCESS.CONNECTERROR || _process == NET_PROCESS.TIMEOUT)
				{
					// The retry subscribes the caller again, so its first subscription goes here.
					this.Event_Minus();
					this.Retry_netprocess();
				}
				else
				{
					this.Set_ErrorAction(_process);
				}
			}
		}
	}

	public void Retry_netprocess()
	{
		// Only the connect/timeout branch calls this, and there net_process is TIMEOUT or
		// CONNECTERROR, so this guard does not block that retry.
		if (this.net_process == NET_PROCESS.DATAERROR)
		{
			return;
		}

		// Re-enters the full start path, which re-subscribes the saved handler, counts the
		// attempt, restarts the timeout and sends the request again.
		this.Request_Process(this.net_state, this.save_state_event);
	}



	private void Set_ErrorAction(NET_PROCESS _process)
	{
		// Ends the request, so the next START counts as a first attempt again.
		retrycount = 0;
		Util_Game.Set_LoadingImg(false);

		if (this.state_event != null)
		{
			// Listeners hear the failure before any popup is shown.
			this.state_event(this.net_state, _process);
		}

		if (_process == NET_PROCESS.TIMEOUT || _process == NET_PROCESS.CONNECTERROR)
		{
			// Connection failures of the ACC_NOTICE request reach only the listeners, with no
			// popup.
			if (this.net_state != NET_STATE.ACC_NOTICE)
			{
				menu_popup.instance.Set_Popup(MESSAGE_PSTATE.NET_NOTCONNECT);
			}
		}
		else
		{
			// Data errors of SHOP_BUYAPPPROD and SHOP_BUYGOOGLEPROD always show the send-failure
			// popup. All other states map the stored error code to a popup.
			switch (this.net_state)
			{
				case NET_STATE.SHOP_BUYAPPPROD:
				case NET_STATE.SHOP_BUYGOOGLEPROD:
					menu_popup.instance.Set_Popup(MESSAGE_PSTATE.NET_SENDFAIL);
					break;
				default:
					this.Check_ErrorState();
					break;
			}
		}
	}

	private void Check_ErrorState()
	{
		// Reads the code in Data_NetWork.errorMsg. This class writes that field only on connection
		// failures, and those never reach this method.
		switch (Data_NetWork.Instance.errorMsg)
		{
			case RC_RESPONSE.CANNOT_START_NO_PUNCH:
				menu_popup.instance.Set_Popup(MESSAGE_PSTATE.NET_NOPUNCH);
				break;
			case RC_RESPONSE.WRONG_SESSION_KEY:
				menu_popup.instance.Set_Popup(MESSAGE_PSTATE.NET_SESSIONFAIL);
				break;
			case RC_RESPONSE.NOT_ENOUGH_MONEY:
				menu_popup.instance.Set_Popup(MESSAGE_PSTATE.NET_NOMONEY);
				break;
			case RC_RESPONSE.WRONG_WEEK:
				menu_popup.instance.Set_Popup(MESSAGE_PSTATE.NET_WRONGWEEK);
				break;
			case RC_RESPONSE.WRONG_GAME:
			// These two codes end the request without any popup.
			case RC_RESPONSE.INVALID_KAKAO_TOKEN:
				break;
			case RC_RESPONSE.DELETED_MAIL:
				menu_popup.instance.Set_Popup(MESSAGE_PSTATE.NET_DELETED_MAIL);
				break;
			default:
				// Unlisted codes show a generic error popup, except for FR_INVLIST, which fails
				// without one.
				if (this.net_state != NET_STATE.FR_INVLIST)
				{
					menu_popup.instance.Set_Popup(MESSAGE_PSTATE.NET_ERROR);
				}
				break;
		}
	}

	public NET_PROCESS get_netprocess()
	{
		return this.net_process;
	}

	/// <summary>
	/// Started by its string name so that set_netprocess can stop it with StopCoroutine(string).
	/// </summary>
	public void Set_TimeOutDelay(NET_STATE _index)
	{
		base.StartCoroutine("TimeOutDelay", _index);
	}

	private IEnumerator TimeOutDelay(NET_STATE _index)
	{
		// Fixed nine-second limit, the same for every request kind.
		yield return new WaitForSeconds(9f);

		// Fires only while the same request kind is still waiting in START. If an outcome arrived
		// in time, set_netprocess has already stopped this coroutine.
		if (this.net_state == _index && this.net_process == NET_PROCESS.START)
		{
			this.set_netprocess(NET_PROCESS.TIMEOUT);
		}
	}

	public void Request_Accnotice()
	{
		// The current time is the only argument this request sends.
		long _timestamp = Util.Get_NowTime();

		StartCoroutine(_nmrequest.Net_Accnotice(_timestamp, new NMRequestCallback(CALLBACK_ACCNOTICE)));
	}

	private void CALLBACK_ACCNOTICE(WWW www)
	{
		if (www.error == null)
		{
			if (IsDebug)
			{
				Debug.Log("CALLBACK_ACCNOTICE <<<addCallback>>>\n" + www.text);
			}

			NWParser parser = new NWParser();

			NOTICE_DATA _noticedata = parser.parseAccnoticeFromJsonString(www.text);

			if (_noticedata != null)
			{
				Data_NetWork.Instance.noticedata = _noticedata;

				// Keeps the last notice whose EIDX is not negative. If none qualifies,
				// notice_event keeps its previous value.
				foreach (NT_DATA _nt in Data_NetWork.Instance.noticedata.NT)
				{
					if (_nt.EIDX > -1)
					{
						Data_NetWork.Instance.notice_event = _nt.EIDX;
					}
				}

				this.set_netprocess(NET_PROCESS.SUCCESS);
			}
			else
			{
				this.set_netprocess(NET_PROCESS.DATAERROR);
			}
		}
		else
		{
			// errorMsg is assigned after set_netprocess returns, so listeners notified inside that
			// call still see the previous value. The same order holds in every callback below.
			this.set_netprocess(NET_PROCESS.CONNECTERROR);
			Data_NetWork.Instance.errorMsg = this.Get_NetworkErrorMessage();
		}
	}

	public void Request_Acckakaotkn()
	{
		string _str_token = Data_NetWork.Instance.kakao_acctoken;
		string _str_userid = Util_Setting.Get_UserId();
		string _str_kakaoverstr = Util_Setting.Get_KakaoVer();

		StartCoroutine(_nmrequest.Net_Acckakaotkn(_str_token, _str_userid, _str_kakaoverstr, new NMRequestCallback(CALLBACK_ACCKAKAOTKN)));
	}

	private void CALLBACK_ACCKAKAOTKN(WWW www)
	{
		if (www.error == null)
		{
			if (IsDebug)
			{
				Debug.Log("CALLBACK_ACCKAKAOTKN <<<addCallback>>>\n" + www.text);
			}

			NWParser parser = new NWParser();

			TOKEN_DATA _tkdata = parser.parseAcckakaotknFromJsonString(www.text);

			if (_tkdata != null)
			{
				Data_NetWork.Instance.tokendata = _tkdata;
				this.set_netprocess(NET_PROCESS.SUCCESS);
			}
			else
			{
				this.set_netprocess(NET_PROCESS.DATAERROR);
			}
		}
		else
		{
			this.set_netprocess(NET_PROCESS.CONNECTERROR);
			Data_NetWork.Instance.errorMsg = this.Get_NetworkErrorMessage();
		}
	}
		
	public void Request_Acclogin ()
	{
		long _timestamp = Util.Get_NowTime();
		string _str_userid = Util_Setting.Get_UserId();
		// Hash of the user id and timestamp wrapped in fixed text, so the timestamp is sent both
		// plainly and inside the hash.
		string _hashcode = Util_Network.Get_MD5(string.Format("{0}_LOGIN_SALT_A_{1}_LOGIN_SALT_B", _str_userid, _timestamp));

		StartCoroutine (_nmrequest.Net_Acclogin (_str_userid, _timestamp, _hashcode, new NMRequestCallback(CALLBACK_LOGIN)));
	}

	private void CALLBACK_LOGIN(WWW www)
	{
		if (www.error == null)
		{
			if (IsDebug)
			{
				Debug.Log("CALLBACK_LOGIN <<<addCallback>>>\n" + www.text);
			}

			NWParser parser = new NWParser();

			LOGIN_DATA _ldata = parser.parseLoginFromJsonString(www.text);

			if (_ldata != null)
			{
				// Stored before Set_SendSaveData runs. Later requests read logindata fields (SK in
				// Request_Accwithdraw and Request_Frinv, WK in the week callback), so login has to
				// succeed before them.
				Data_NetWork.Instance.logindata = _ldata;
				
				Set_SendSaveData(_ldata);
				
				this.set_netprocess(NET_PROCESS.SUCCESS);
			}
			else
			{
				this.set_netprocess(NET_PROCESS.DATAERROR);
			}
		}
		else
		{
			this.set_netprocess(NET_PROCESS.CONNECTERROR);
			Data_NetWork.Instance.errorMsg = this.Get_NetworkErrorMessage();
		}
	}

	/// <summary>
	/// Copies the login reply into local state: currencies, push option, stage results, characters
	/// with their equipment and skill levels, pets and bought menu items. It then chooses the stage
	/// index and resets selections that point at a character or pet below level 1.
	/// </summary>
	private void Set_SendSaveData(LOGIN_DATA logindata)
	{
		SaveLoad.instance.Init_SerVerData();

		Util_Game.Set_Dragonball(logindata.BL);
		Util_Game.Set_Coin(logindata.GD);
		Util_Game.Set_Joomuck(logindata.PN);
		Data_NetWork.Instance.joomucktime = Util.Set_BeforeTime(logindata.PNDT);

		SaveLoad.instance.Get_Data().option[OPTION_IDX.PUSH] = logindata.PUSH;

		int _totalcount = 0;
		int lv = 0;

		// Stage entries are indexed by their GN value, so GN must lie within stage_data. Stars are
		// derived from the score and the RW field.
		_totalcount = logindata.G.Count;
		int tmp_stage_index=0;
		for (int i = 0; i < _totalcount; i++)
		{
			lv = logindata.G[i].GN;
			SaveLoad.instance.Get_Data().stage_data[lv].star = Util_Game.Get_ResultStarCount(lv, logindata.G[i].PT, logindata.G[i].RW);
			SaveLoad.instance.Get_Data().stage_data[lv].score = logindata.G[i].PT;
		}

		// Picks the first stage with no stars; for example, stars 3, 3, 0 give index 2.
		for (int i = 0; i < SaveLoad.instance.Get_Data().stage_data.Length; i++)
		{
		  if(SaveLoad.instance.Get_Data().stage_data[i].star==0)
		  {
		    tmp_stage_index=i;
		    break;
		  }
		}

		// Zero means either that stage 0 has no stars or that no stage lacks stars. Both fall back
		// to the last server entry: 5 entries give index 4, and an empty list gives -1, which is
		// clamped to 0.
		if(tmp_stage_index==0)
		{
		  tmp_stage_index=logindata.G.Count-1;
		  if(tmp_stage_index<0)
		    tmp_stage_index=0;
		}
		BaseGame.stage_index=tmp_stage_index;
		
		int _chrcount = logindata.CH.Count;
		int _subcount = 0;
		int _chrindex = 0;
		int _itemcode = 0;

		for (int i = 0; i < _chrcount; i++)
		{
			// Server ids are offset from local indices: character id 602 maps to slot 2, equipment
			// ids are offset by 500 and skill ids by 400.
			_chrindex = logindata.CH[i].ID - 600;
			Data_NetWork.Instance.chr_data[_chrindex].level = logindata.CH[i].LV;

			_subcount = logindata.CH[i].EQ.Count;

			for (int j = 0; j < _subcount; j++)
			{
				_itemcode = logindata.CH[i].EQ[j].ID - 500;
				Data_NetWork.Instance.chr_data[_chrindex].item_level[_itemcode] = logindata.CH[i].EQ[j].LV;
			}

			_subcount = logindata.CH[i].SKL.Count;

			for (int j = 0; j < _subcount; j++)
			{
				_itemcode = logindata.CH[i].SKL[j].ID - 400;
				Data_NetWork.Instance.chr_data[_chrindex].skill_level[_itemcode] = logindata.CH[i].SKL[j].LV;
				Data_NetWork.Instance.chr_data[_chrindex].skill_count[_itemcode] = logindata.CH[i].SKL[j].CNT;
			}
		}

		// If the saved character now has a level below 1, the selection falls back to character 0.
		if (Data_NetWork.Instance.chr_data[SaveLoad.instance.Get_Data().selectchr].level < 1)
		{
			SaveLoad.instance.Get_Data().selectchr = 0;
		}

		_totalcount = logindata.PET.Count;

		// Sets every pet unlocked in the save data to level 0 first, so pets missing from the
		// reply end at level 0. The loop walks exactly 30 slots of pet_unlock.
		for (int i = 0; i < 30; i++)
		{
			if (SaveLoad.instance.Get_Data().pet_unlock[i] > 0)
			{
				Util_Game.Set_PetLevel(i, 0);
			}
		}

		for (int i = 0; i < _totalcount; i++)
		{
			// Pet id 703 maps to slot 3.
			_itemcode = logindata.PET[i].ID - 700;
			Util_Game.Set_PetLevel(_itemcode, logindata.PET[i].LV);
		}

		// The same fallback applies to the selected pet, checked against Data_NetWork.pet_level.
		if (Data_NetWork.Instance.pet_level[SaveLoad.instance.Get_Data().selectpet] < 1)
		{
			SaveLoad.instance.Get_Data().selectpet = 0;
		}

		_totalcount = logindata.IT.Count;

		for (int i = 0; i < _totalcount; i++)
		{
			// Menu item ids are offset by 510, and each server count replaces the stored one.
			_itemcode = logindata.IT[i].ID - 510;
			Data_NetWork.Instance.menuitem_buy[_itemcode] = logindata.IT[i].CNT;
		}

		Data_NetWork.Instance.invate_cnt = logindata.INV_CNT;
	}

	///////////////////////////////////////

	public void Request_AccattRw ()
	{
		// Requests send the selected character as selectchr + 600, the reverse of the offset used
		// in Set_SendSaveData.
		int _charkey = SaveLoad.instance.Get_Data().selectchr + 600;

		StartCoroutine(_nmrequest.Net_AccattRw(_charkey, new NMRequestCallback(CALLBACK_ATTENDANCES)));
	}

	private void CALLBACK_ATTENDANCES(WWW www)
	{
		if (www.error == null)
		{
			if (IsDebug)
			{
				Debug.Log("<<<addCallback>>>\n" + www.text);
			}

			NWParser parser = new NWParser();

			ATTENDANCES_DATA attrwdata = parser.parseAttendancesFromJsonString(www.text);

			if (attrwdata != null)
			{
				Data_NetWork.Instance.attrwdata = attrwdata;
				this.set_netprocess(NET_PROCESS.SUCCESS);
			}
			else
			{
				this.set_netprocess(NET_PROCESS.DATAERROR);
			}
		}
		else
		{
			this.set_netprocess(NET_PROCESS.CONNECTERROR);
			Data_NetWork.Instance.errorMsg = this.Get_NetworkErrorMessage();
		}
	}

	public void Request_Frinfo ()
	{
		StartCoroutine(_nmrequest.Net_Frinfo(Util_Network.Get_FriendsId(), new NMRequestCallback(CALLBACK_FRINFO)));
	}

	private void CALLBACK_FRINFO(WWW www)
	{
		if (www.error == null)
		{
			if (IsDebug)
			{
				Debug.Log("Net_Frinfo <<<addCallback>>>\n" + www.text);
			}

			NWParser parser = new NWParser();

			FRIENDS_DATA frdata = parser.parseFrinfoFromJsonString(www.text);

			if (frdata != null)
			{
				Data_NetWork.Instance.frdata = frdata;

				// With an empty friend list, the send-info list is neither reset nor saved.
				int _totalcount = frdata.F.Count;
				if (_totalcount > 0)
				{
					long _longnowtime = Util.Get_NowTime();

					Util_Game.Init_ListInfo(SaveLoad.instance.Get_SendInfo());

					for (int i = 0; i < _totalcount; i++)
					{
						// Only friends with a positive PNDT get an entry, stamped with now plus
						// PNDT.
						if (frdata.F[i].PNDT > 0)
						{
							Util_Game.ADD_InvateInfo(SaveLoad.instance.Get_SendInfo(), string.Format("{0}", frdata.F[i].FID), _longnowtime + frdata.F[i].PNDT);
						}
					}

					SaveLoad.instance.Save_Data();
				}

				this.set_netprocess(NET_PROCESS.SUCCESS);
			}
			else
			{
				this.set_netprocess(NET_PROCESS.DATAERROR);
			}
		}
		else
		{
			this.set_netprocess(NET_PROCESS.CONNECTERROR);
			Data_NetWork.Instance.errorMsg = this.Get_NetworkErrorMessage();
		}
	}

	public void Request_AccoptPush()
	{
		// param[0] must be set before Request_Process is called for this request.
		StartCoroutine(_nmrequest.Net_AccoptPush(this.param[0], new NMRequestCallback(CALLBACK_ACCOPTPUSH)));
	}

	private void CALLBACK_ACCOPTPUSH(WWW www)
	{
		if (www.error == null)
		{
			if (IsDebug)
			{
				Debug.Log(" CALLBACK_ACCOPTPUSH <<<addCallback>>>\n" + www.text);
			}

			NWParser parser = new NWParser();

			RC_RESPONSE returndata = (RC_RESPONSE)parser.parseRcFromJsonString(www.text);

			if (returndata == RC_RESPONSE.OK)
			{
				if (returndata == RC_RESPONSE.OK)
				{
					this.set_netprocess(NET_PROCESS.SUCCESS);
				}
				else
				{
					this.set_netprocess(NET_PROCESS.DATAERROR);
				}
			}
			else
			{
				this.set_netprocess(NET_PROCESS.DATAERROR);
			}

		}
		else
		{
			this.set_netprocess(NET_PROCESS.CONNECTERROR);
			Data_NetWork.Instance.errorMsg = this.Get_NetworkErrorMessage();
		}
	}

	/// <summary>
	/// 회원탈퇴
	/// </summary>
	public void Request_Accwithdraw()
	{
		long _timestamp = Util.Get_NowTime();
		string _str_userid = Util_Setting.Get_UserId();
		// Needs logindata from a successful login. The hash covers the user id, the timestamp and
		// SK.
		int _servercode = Data_NetWork.Instance.logindata.SK;
		
		string _hashcode = Util_Network.Get_MD5(string.Format("{0}_WITHDRAW_SALT_A_{1}_WITHDRAW_SALT_B{2}", _str_userid, _timestamp, _servercode));

		StartCoroutine(_nmrequest.Net_Accwithdraw(_timestamp, _hashcode, new NMRequestCallback(CALLBACK_ACCWITHDRAW)));
	}

	private void CALLBACK_ACCWITHDRAW(WWW www)
	{
		if (www.error == null)
		{
			if (IsDebug)
			{
				Debug.Log("CALLBACK_ACCWITHDRAW <<<addCallback>>>\n" + www.text);
			}

			NWParser parser = new NWParser();

			RC_RESPONSE _result = (RC_RESPONSE)parser.parseRcFromJsonString(www.text);

			if (_result == RC_RESPONSE.OK)
			{
				this.set_netprocess(NET_PROCESS.SUCCESS);
			}
			else
			{
				this.set_netprocess(NET_PROCESS.DATAERROR);
			}

		}
		else
		{
			this.set_netprocess(NET_PROCESS.CONNECTERROR);
			Data_NetWork.Instance.errorMsg = this.Get_NetworkErrorMessage();
		}
	}

	public void Request_WeekgetWeek()
	{
		StartCoroutine(_nmrequest.Net_WeekgetWeek(new NMRequestCallback(CALLBACK_WEEKGETWEEK)));
	}

	private void CALLBACK_WEEKGETWEEK(WWW www)
	{
		if (www.error == null)
		{
			if (IsDebug)
			{
				Debug.Log("CALLBACK_WEEKGETWEEK <<<addCallback>>>\n" + www.text);
			}

			NWParser parser = new NWParser();

			WEEK_DATA _weekdata = parser.parseWeekFromJsonString(www.text);

			if (_weekdata != null)
			{
				SaveLoad.instance.Set_MissionData(_weekdata);
				// weekData is taken from the login reply, not from this response.
				SaveLoad.instance.Get_Data().weekData = Data_NetWork.Instance.logindata.WK;
				_weekdata = null;
				this.set_netprocess(NET_PROCESS.SUCCESS);
			}
			else
			{
				this.set_netprocess(NET_PROCESS.DATAERROR);
			}

		}
		else
		{
			this.set_netprocess(NET_PROCESS.CONNECTERROR);
			Data_NetWork.Instance.errorMsg = this.Get_NetworkErrorMessage();
		}
	}

	public void Request_AccachList()
	{
		StartCoroutine(_nmrequest.Net_AccachList(new NMRequestCallback(CALLBACK_ACCACHLIST)));
	}

	private void CALLBACK_ACCACHLIST(WWW www)
	{
		if (www.error == null)
		{
			if (IsDebug)
			{
				Debug.Log("Net_AccachList <<<addCallback>>>\n" + www.text);
			}

			NWParser parser = new NWParser();

			ACHLIST_DATA achlistdata = parser.parseAccachListFromJsonString(www.text);

			if (achlistdata != null)
			{
				this.set_netprocess(NET_PROCESS.SUCCESS);
			}
			else
			{
				this.set_netprocess(NET_PROCESS.DATAERROR);
			}
		}
		else
		{
			this.set_netprocess(NET_PROCESS.CONNECTERROR);
			Data_NetWork.Instance.errorMsg = this.Get_NetworkErrorMessage();
		}
	}

	public void Request_AccachRw()
	{
		int _charkey = SaveLoad.instance.Get_Data().selectchr + 600;

		// param[0] is sent together with the selected character id.
		StartCoroutine(_nmrequest.Net_AccachRw(_charkey, this.param[0], new NMRequestCallback(CALLBACK_ACCACHRW)));
	}

	private void CALLBACK_ACCACHRW(WWW www)
	{
		if (www.error == null)
		{
			if (IsDebug)
			{
				Debug.Log("<<<addCallback>>>\n" + www.text);
			}

			NWParser parser = new NWParser();

			ACHRW_DATA achrwdata = parser.parseAchRwFromJsonString(www.text);

			if (achrwdata != null)
			{
				Data_NetWork.Instance.achrwdata = achrwdata;
				// Reward replies carry SHOPDATA and go through the same balance update as
				// purchases.
				this.Set_ComResultData(achrwdata.SHOPDATA);
				
				this.set_netprocess(NET_PROCESS.SUCCESS);
			}
			else
			{
				this.set_netprocess(NET_PROCESS.DATAERROR);
			}

		}
		else
		{
			this.set_netprocess(NET_PROCESS.CONNECTERROR);
			Data_NetWork.Instance.errorMsg = this.Get_NetworkErrorMessage();
		}
	}

	public void Request_RankweekRw()
	{
		int _charkey = SaveLoad.instance.Get_Data().selectchr + 600;

		StartCoroutine(_nmrequest.Net_RankweekRw(_charkey, Util_Network.Get_FriendsId(), new NMRequestCallback(CALLBACK_RANKWEEKRW)));
	}

	private void CALLBACK_RANKWEEKRW(WWW www)
	{
		if (www.error == null)
		{
			if (IsDebug)
			{
				Debug.Log("CALLBACK_RANKWEEKRW <<<addCallback>>>\n" + www.text);
			}

			NWParser parser = new NWParser();

			WEEKRW_DATA weekdata = parser.parseRankweekRwFromJsonString(www.text);

			if (weekdata != null)
			{
				Data_NetWork.Instance.weekrwdata = weekdata;
				this.Set_ComResultData(weekdata.SHOPDATA);

				this.set_netprocess(NET_PROCESS.SUCCESS);
			}
			else
			{
				this.set_netprocess(NET_PROCESS.DATAERROR);
			}
		}
		else
		{
			this.set_netprocess(NET_PROCESS.CONNECTERROR);
			Data_NetWork.Instance.errorMsg = this.Get_NetworkErrorMessage();
		}
	}

	public void Request_Frinv()
	{
		string _userid = Util_Setting.Get_UserId();
		int _servercode = Data_NetWork.Instance.logindata.SK;
		// Uses the invite count cached from login or from the last invite reply, and the target in
		// selectedUserId. The hash covers the user id, SK and that count.
		int _invitecnt = Data_NetWork.Instance.invate_cnt;
		string _targetid = Data_NetWork.Instance.selectedUserId;

		string _hashcode = Util_Network.Get_MD5(string.Format("{0}_INVITE_SALT_A_{1}_INVITE_SALT_B{2}", _userid, _servercode, _invitecnt));

		StartCoroutine(_nmrequest.Net_Frinv(_invitecnt, _targetid, _hashcode, new NMRequestCallback(CALLBACK_FRINV)));
	}

	private void CALLBACK_FRINV(WWW www)
	{
		if (www.error == null)
		{
			Debug.Log("CALLBACK_FRINV <<<addCallback>>>\n" + www.text);

			NWParser parser = new NWParser();

			FRINV_DATA frinvdata = parser.parseFrinvFromJsonString(www.text);

			if (frinvdata != null)
			{
				Data_NetWork.Instance.frinvdata = frinvdata;
				// The server's count replaces the cached one, so the next invite hashes the new
				// value.
				Data_NetWork.Instance.invate_cnt = frinvdata.INVCNT;

				// Records the invited user in the invite list with the reply's NOW value.
				Util_Game.ADD_InvateInfo(SaveLoad.instance.Get_InvateInfo(), Data_NetWork.Instance.selectedUserId, Data_NetWork.Instance.frinvdata.NOW);
				
				Set_ComResultData(frinvdata.SHOPDATA);

				this.set_netprocess(NET_PROCESS.SUCCESS);
			}
			else
			{
				this.set_netprocess(NET_PROCESS.DATAERROR);
			}
		}
		else
		{
			this.set_netprocess(NET_PROCESS.CONNECTERROR);
			Data_NetWork.Instance.errorMsg = this.Get_NetworkErrorMessage();
		}
	}

	public void Request_Ranktotal()
	{
		StartCoroutine(_nmrequest.Net_Ranktotal(Util_Network.Get_FriendsId(), new NMRequestCallback(CALLBACK_RANKTOTAL)));
	}

	private void CALLBACK_RANKTOTAL(WWW www)
	{
		if (www.error == null)
		{
			if (IsDebug)
			{
				Debug.Log("Net_Ranktotal <<<addCallback>>>\n" + www.text);
			}

			NWParser parser = new NWParser();

			RANKTOTAL_DATA ranktotaldata = parser.parseRanktotalFromJsonString(www.text);

			if (ranktotaldata != null)
			{
				Data_NetWork.Instance.ranktotaldata = ranktotaldata;
				this.set_netprocess(NET_PROCESS.SUCCESS);
			}
			else
			{
				this.set_netprocess(NET_PROCESS.DATAERROR);
			}
		}
		else
		{
			this.set_netprocess(NET_PROCESS.CONNECTERROR);
			Data_NetWork.Instance.errorMsg = this.Get_NetworkErrorMessage();
		}
	}

	public void Request_Maillist()
	{
		StartCoroutine(_nmrequest.Net_Maillist(new NMRequestCallback(CALLBACK_MAILLIST)));
	}

	private void CALLBACK_MAILLIST(WWW www)
	{
		if (www.error == null)
		{
			NWParser parser = new NWParser();

			MAILLIST_DATA maillistdata = parser.parseMaillistFromJsonString(www.text);

			if (maillistdata != null)
			{
				Data_NetWork.Instance.maillist = maillistdata;
				this.set_netprocess(NET_PROCESS.SUCCESS);
			}
			else
			{
				this.set_netprocess(NET_PROCESS.DATAERROR);
			}
		}
		else
		{
			this.set_netprocess(NET_PROCESS.CONNECTERROR);
			Data_NetWork.Instance.errorMsg = this.Get_NetworkErrorMessage();
		}
	}

	public void Request_Mailrecv()
	{
		int _charkey = SaveLoad.instance.Get_Data().selectchr + 600;

		StartCoroutine(_nmrequest.Net_Mailrecv(_charkey, this.param[0], new NMRequestCallback(CALLBACK_MAILRECV)));
	}

	private void CALLBACK_MAILRECV(WWW www)
	{
		if (www.error == null)
		{
			if (IsDebug)
			{
				Debug.Log("CALLBACK_MAILRECV <<<addCallback>>>\n" + www.text);
			}

			NWParser parser = new NWParser();

			// Mail replies share the purchase reply format and the same balance update.
			SHOPBUYAPP_DATA maildata = parser.parseShopbuyAppProdFromJsonString(www.text);

			if (maildata != null)
			{
				this.Set_ComResultData(maildata);
				this.set_netprocess(NET_PROCESS.SUCCESS);
			}
			else
			{
				this.set_netprocess(NET_PROCESS.DATAERROR);
			}

		}
		else
		{
			this.set_netprocess(NET_PROCESS.CONNECTERROR);
			Data_NetWork.Instance.errorMsg = this.Get_NetworkErrorMessage();
		}
	}

	public void Request_Mailpunch()
	{
		StartCoroutine(_nmrequest.Net_Mailpunch(this.param[0], new NMRequestCallback(CALLBACK_MAILPUNCH)));
	}

	private void CALLBACK_MAILPUNCH(WWW www)
	{
		if (www.error == null)
		{
			if (IsDebug)
			{
				Debug.Log("CALLBACK_MAILPUNCH <<<addCallback>>>\n" + www.text);
			}

			NWParser parser = new NWParser();

			PUNCH_DATA punchdata = parser.parseMailpunchFromJsonString(www.text);

			if (punchdata != null)
			{
				Data_NetWork.Instance.punchdata = punchdata;

				// Records selectedUserId in the send-info list with the reply's DT, then adds one
				// to the SENDPUNCH weekly count.
				Util_Game.ADD_InvateInfo(SaveLoad.instance.Get_SendInfo(), Data_NetWork.Instance.selectedUserId, punchdata.DT);
				
				Util_Game.Plus_WCount(WCOUNT_TYPE.SENDPUNCH, 1);

				this.set_netprocess(NET_PROCESS.SUCCESS);
			}
			else
			{
				this.set_netprocess(NET_PROCESS.DATAERROR);
			}

		}
		else
		{
			this.set_netprocess(NET_PROCESS.CONNECTERROR);
			Data_NetWork.Instance.errorMsg = this.Get_NetworkErrorMessage();
		}

	}

	public void Request_Shopbuy()
	{
		int _charkey = SaveLoad.instance.Get_Data().selectchr + 600;
		int _market = Util_Setting.Get_Market_Index();
		// Purchase details come from BaseGame.buyinfo at buy_select, which the caller must set
		// before the request.
		int _itemkey = (int)BaseGame.buyinfo[BaseGame.buy_select].buy_item;
		bool _useimmediately = BaseGame.buyinfo[BaseGame.buy_select].buy_immediately;
		int _dcPercent = BaseGame.buyinfo[BaseGame.buy_select].buy_dc_percent;
		int _orgprice = BaseGame.buyinfo[BaseGame.buy_select].buy_price;

		StartCoroutine(_nmrequest.Net_Shopbuy(_charkey, _itemkey, _market, _useimmediately, _dcPercent, _orgprice, new NMRequestCallback(CALLBACK_SHOPBUY)));
	}

	private void CALLBACK_SHOPBUY(WWW www)
	{
		if (www.error == null)
		{
			if (IsDebug)
			{
				Debug.Log("CALLBACK_SHOPBUY <<<addCallback>>>\n" + www.text);
			}

			NWParser parser = new NWParser();

			SHOPBUYAPP_DATA shopdata = parser.parseShopbuyAppProdFromJsonString(www.text);

			if (shopdata != null)
			{
				this.Set_ComResultData(shopdata);
				this.set_netprocess(NET_PROCESS.SUCCESS);
			}
			else
			{
				this.set_netprocess(NET_PROCESS.DATAERROR);
			}
		}
		else
		{
			this.set_netprocess(NET_PROCESS.CONNECTERROR);
			Data_NetWork.Instance.errorMsg = this.Get_NetworkErrorMessage();
		}
	}

	public void Request_ShopbuyAppProd()
	{
		int _charkey = SaveLoad.instance.Get_Data().selectchr + 600;

		StartCoroutine(_nmrequest.Net_ShopbuyAppProd(_charkey, this.param[0], new NMRequestCallback(CALLBACK_SHOPBUYAPPPROD)));
	}

	private void CALLBACK_SHOPBUYAPPPROD(WWW www)
	{
		if (www.error == null)
		{
			if (IsDebug)
			{
				Debug.Log(" CALLBACK_SHOPBUYAPPPROD <<<addCallback>>>\n" + www.text);
			}

			NWParser parser = new NWParser();

			SHOPBUYAPP_DATA shopdata = parser.parseShopbuyAppProdFromJsonString(www.text);

			if (shopdata != null)
			{
				this.Set_ComResultData(shopdata);
				this.set_netprocess(NET_PROCESS.SUCCESS);
			}
			else
			{
				this.set_netprocess(NET_PROCESS.DATAERROR);
			}
		}
		else
		{
			this.set_netprocess(NET_PROCESS.CONNECTERROR);
			Data_NetWork.Instance.errorMsg = this.Get_NetworkErrorMessage();
		}
	}

	public void Request_ShopbuyGoogleProd()
	{
		int _charkey = SaveLoad.instance.Get_Data().selectchr + 600;

		// Sends param[0] and param[1] and shares CALLBACK_SHOPBUYAPPPROD, so its result handling
		// is identical to that request.
		StartCoroutine(_nmrequest.Net_ShopbuyGoogleProd(_charkey, this.param[0], this.param[1], new NMRequestCallback(CALLBACK_SHOPBUYAPPPROD)));
	}

	/// <summary>
	/// 튜토리얼보상
	/// </summary>
	public void Request_AcctutoRw()
	{
		StartCoroutine(_nmrequest.Net_AcctutoRw(new NMRequestCallback(CALLBACK_ACCTUTORW)));
	}

	private void CALLBACK_ACCTUTORW(WWW www)
	{
		if (www.error == null)
		{
			if (IsDebug)
			{
				Debug.Log("<<<addCallback>>>\n" + www.text);
			}

			NWParser parser = new NWParser();

			SHOPBUYAPP_DATA shopdata = parser.parseShopbuyAppProdFromJsonString(www.text);

			if (shopdata != null)
			{
				// Kept in rtnitemdata for callers to read after SUCCESS, then applied to the
				// balances.
				Data_NetWork.Instance.rtnitemdata = shopdata;
				this.Set_ComResultData(shopdata);
				this.set_netprocess(NET_PROCESS.SUCCESS);
			}
			else
			{
				this.set_netprocess(NET_PROCESS.DATAERROR);
			}

		}
		else
		{
			this.set_netprocess(NET_PROCESS.CONNECTERROR);
			Data_NetWork.Instance.errorMsg = this.Get_NetworkErrorMessage();
		}
	}

	/// <summary>
	/// 구입 결과 처리
	/// </summary>
	/// <param name="_result"></param>
	private void Set_ComResultData(SHOPBUYAPP_DATA _result)
	{
		// Balances are overwritten with the server's totals, not added to.
		Util_Game.Set_Coin(_result.GD);
		Util_Game.Set_Dragonball(_result.BL);
		Util_Game.Set_Joomuck(_result.PN);
		Data_NetWork.Instance.joomucktime = Util.Set_BeforeTime(_result.PNDT);

		// Items that are not base items are added by count. Otherwise only the save data is
		// written.
		if (!Util_Game.Check_BaseItem(_result.ITID))
		{
			Util_Game.Plus_GetItem(_result.ITID, _result.ITCNT);
		}
		else
		{
			SaveLoad.instance.Save_Data();
		}
	}

	/// <summary>
	/// 리뷰보상
	/// </summary>
	public void Request_AccrevRw()
	{
		StartCoroutine(_nmrequest.Net_AccrevRw(new NMRequestCallback(CALLBACK_ACCREVRW)));
	}

	private void CALLBACK_ACCREVRW(WWW www)
	{
		if (www.error == null)
		{
			if (IsDebug)
			{
				Debug.Log("CALLBACK_ACCREVRW <<<addCallback>>>\n" + www.text);
			}

			NWParser parser = new NWParser();

			SHOPBUYAPP_DATA outdata = parser.parseShopbuyAppProdFromJsonString(www.text);

			if (outdata != null)
			{
				// Kept in reviewdata for callers to read after SUCCESS.
				Data_NetWork.Instance.reviewdata = outdata;
				this.Set_ComResultData(outdata);
				this.set_netprocess(NET_PROCESS.SUCCESS);
			}
			else
			{
				this.set_netprocess(NET_PROCESS.DATAERROR);
			}

		}
		else
		{
			this.set_netprocess(NET_PROCESS.CONNECTERROR);
			Data_NetWork.Instance.errorMsg = this.Get_NetworkErrorMessage();
		}
	}

	/// <summary>
	/// 게임시작
	/// </summary>
	public void Request_Playstart()
	{
		// selectchr indexes chr_data directly while the server receives selectchr + 600. The pet
		// id is sel_pet + 700.
		int _charkey = SaveLoad.instance.Get_Data().selectchr;

		int chid = _charkey + 600;
		int stagekey = BaseGame.game_stage;
		int petkey = (int)BaseGame.sel_pet + 700;
		int level = Data_NetWork.Instance.chr_data[_charkey].level;

		StartCoroutine(_nmrequest.Net_Playstart(stagekey, chid, level, petkey, new NMRequestCallback(CALLBACK_PLAYSTART)));
	}

	private void CALLBACK_PLAYSTART(WWW www)
	{
		if (www.error == null)
		{
			if (IsDebug)
			{
				Debug.Log("CALLBACK_PLAYSTART <<<addCallback>>>\n" + www.text);
			}

			NWParser parser = new NWParser();

			GAMES_DATA _result = parser.parsePlaystartFromJsonString(www.text);

			if (_result != null)
			{
				Data_NetWork.Instance.joomucktime = Util.Set_BeforeTime(_result.PNDT);
				Util_Game.Set_Joomuck(_result.PN);

				// PK is kept for Request_Playfinish, so PLAY_START must succeed before PLAY_FINISH
				// is sent.
				Data_NetWork.Instance.gamekey = _result.PK;

				SaveLoad.instance.Save_Data();
				
				this.set_netprocess(NET_PROCESS.SUCCESS);
			}
			else
			{
				this.set_netprocess(NET_PROCESS.DATAERROR);
			}
		}
		else
		{
			this.set_netprocess(NET_PROCESS.CONNECTERROR);
			Data_NetWork.Instance.errorMsg = this.Get_NetworkErrorMessage();
		}
	}

	public void Request_Playfinish()
	{
		string _str_userid = Util_Setting.Get_UserId();
		int _stage = BaseGame.game_stage;
		int _gamekey = Data_NetWork.Instance.gamekey;
		
		// Hash of the user id and the game key from PLAY_START, wrapped in fixed text.
		string _hashcode = Util_Network.Get_MD5(string.Format("{0}_FINISH_SALT_A_{1}_FINISH_SALT_B", _str_userid, _gamekey));

		StartCoroutine(_nmrequest.Net_Playfinish(_stage, _gamekey, _hashcode, new NMRequestCallback(CALLBACK_PLAYFINISH)));
	}

	private void CALLBACK_PLAYFINISH(WWW www)
	{
		if (www.error == null)
		{
			if (IsDebug)
			{
				Debug.Log(" CALLBACK_PLAYFINISH <<<addCallback>>>\n" + www.text);
			}

			NWParser parser = new NWParser();

			GAMEF_DATA _gameenddata = parser.parsePlayfinishFromJsonString(www.text);

			if (_gameenddata != null)
			{
				Data_NetWork.Instance.gameenddata = _gameenddata;

				Data_NetWork.Instance.joomucktime = Util.Set_BeforeTime(_gameenddata.PNDT);
				Util_Game.Set_Joomuck(_gameenddata.PN);
				Util_Game.Set_Coin(_gameenddata.GD);
				Util_Game.Set_Dragonball(_gameenddata.BL);

				// Each of the three reward slots is granted only when its item is not a base item.
				// The totals above are set directly from the reply.
				if (!Util_Game.Check_BaseItem(_gameenddata.RWIT0ID))
				{
					Util_Game.Plus_GetItem(_gameenddata.RWIT0ID, _gameenddata.RWIT0CNT);
				}

				if (!Util_Game.Check_BaseItem(_gameenddata.RWIT1ID))
				{
					Util_Game.Plus_GetItem(_gameenddata.RWIT1ID, _gameenddata.RWIT1CNT);
				}

				if (!Util_Game.Check_BaseItem(_gameenddata.GRWITID))
				{
					Util_Game.Plus_GetItem(_gameenddata.GRWITID, _gameenddata.GRWITCNT);
				}

				this.set_netprocess(NET_PROCESS.SUCCESS);
			}
			else
			{
				this.set_netprocess(NET_PROCESS.DATAERROR);
			}

		}
		else
		{
			this.set_netprocess(NET_PROCESS.CONNECTERROR);
			Data_NetWork.Instance.errorMsg = this.Get_NetworkErrorMessage();
		}
	}

	public void Request_FrinvList()
	{
		StartCoroutine(_nmrequest.Net_FrinvList(new NMRequestCallback(CALLBACK_FRINVLIST)));
	}

	private void CALLBACK_FRINVLIST(WWW www)
	{
		if (www.error == null)
		{
			if (IsDebug)
			{
				Debug.Log("CALLBACK_FRINVLIST<<<addCallback>>>\n" + www.text);
			}

			NWParser parser = new NWParser();

			FRINVLIST_DATA outdata = parser.parseFrinvListFromJsonString(www.text);

			if (outdata != null)
			{
				int _totalcount = outdata.F.Count;

				// The invite list is reset even when the reply has no entries, but it is saved
				// only when there are entries.
				Util_Game.Init_ListInfo(SaveLoad.instance.Get_InvateInfo());

				if (_totalcount > 0)
				{
					long _longnowtime = Util.Get_NowTime();

					for (int i = 0; i < _totalcount; i++)
					{
						// Each entry is stamped with the current time plus its IDT.
						Util_Game.ADD_InvateInfo(SaveLoad.instance.Get_InvateInfo(), string.Format("{0}", outdata.F[i].ID), _longnowtime + outdata.F[i].IDT);
					}

					SaveLoad.instance.Save_Data();
				}
				this.set_netprocess(NET_PROCESS.SUCCESS);
			}
			else
			{
				this.set_netprocess(NET_PROCESS.DATAERROR);
			}

		}
		else
		{
			this.set_netprocess(NET_PROCESS.CONNECTERROR);
			Data_NetWork.Instance.errorMsg = this.Get_NetworkErrorMessage();
		}
	}

	public void Request_AccPushtoken()
	{
		string tkstr = string.Empty;
		StartCoroutine(_nmrequest.Net_AccPushtoken(tkstr, new NMRequestCallback(CALLBACK_ACCPUSHTOKEN)));
	}

	private void CALLBACK_ACCPUSHTOKEN(WWW www)
	{
		if (www.error == null)
		{
			if (IsDebug)
			{
				Debug.Log("CALLBACK_ACCPUSHTOKEN<<<addCallback>>>\n" + www.text);
			}

			NWParser parser = new NWParser();

			RC_RESPONSE returndata = (RC_RESPONSE)parser.parseRcFromJsonString(www.text);

			// Success only when the parsed code is OK. Any other code is a DATAERROR.
			if (returndata == RC_RESPONSE.OK)
			{
				this.set_netprocess(NET_PROCESS.SUCCESS);
			}
			else
			{
				this.set_netprocess(NET_PROCESS.DATAERROR);
			}

		}
		else
		{
			this.set_netprocess(NET_PROCESS.CONNECTERROR);
			Data_NetWork.Instance.errorMsg = this.Get_NetworkErrorMessage();
		}
	}


}
