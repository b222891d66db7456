/*
 * Turns JSON response strings into typed data objects using SimpleJSON. Each parse method parses
 * the whole string, reads the integer "RC" field and passes it to Check_ResultSuccess, which
 * records the outcome in the shared Data_NetWork.Instance.errorMsg before any other field is read.
 * When RC is 0 the method fills a new object from named fields and arrays and returns it;
 * otherwise it calls Check_Error and returns null. Callers check for null and read errorMsg for
 * the reason; errorMsg is overwritten by each call to Check_ResultSuccess, so it holds the result
 * of the most recent checked response only.
 */
using UnityEngine;
using SimpleJSON;

public class NWParser  {

	/// <summary>
	/// Maps the response code onto the shared errorMsg. 0 stores RC_RESPONSE.SUCCESS and returns
	/// true. Any other value, for example 5, is cast straight to RC_RESPONSE and returns false. The
	/// cast only yields a named value if the enum's numbers match the server's codes; otherwise it
	/// yields an unnamed enum value without throwing.
	/// </summary>
	public static bool Check_ResultSuccess(int _rc)
	{
		if (_rc == 0){
			Data_NetWork.Instance.errorMsg = RC_RESPONSE.SUCCESS;
			return true;
		}
		else {
			Data_NetWork.Instance.errorMsg = (RC_RESPONSE)_rc;
			return false;
		}
	}

	/// <summary>
	/// Called on the failure branch of the parse methods with the already parsed root. Its body is
	/// empty, so a failure is recorded only through errorMsg and the null return.
	/// </summary>
	public static void Check_Error(SimpleJSON.JSONNode root)
	{
	}
	/// <summary>
	/// The parse methods are instance methods, so callers need an instance even though no state is
	/// held.
	/// </summary>
	public NWParser() {}

	#region accnofitce

	/// <summary>
	/// Builds one MAIN_DATA from the nested MAIN object, then one NT_DATA per NT array element in
	/// array order. ob.NT is appended to without being created here, so NOTICE_DATA must construct
	/// that list itself.
	/// </summary>
	public NOTICE_DATA parseAccnoticeFromJsonString(string jsonString)
	{
		SimpleJSON.JSONNode root = SimpleJSON.JSON.Parse(jsonString);

		if (Check_ResultSuccess(root["RC"].AsInt))
		{
			NOTICE_DATA ob = new NOTICE_DATA();

			MAIN_DATA ob2 = new MAIN_DATA();
			ob2.JOB = root["MAIN"]["JOB"].AsBool;
			ob2.TYP = root["MAIN"]["TYP"].AsInt;
			ob2.TX = root["MAIN"]["TX"].Value.ToString();
			ob.MAIN = ob2;



			// The loop is bounded by Count, so an empty NT array yields a notice with an empty
			// list, not null.
			for (int i = 0; i < root["NT"].Count; ++i)
			{
				SimpleJSON.JSONNode tNode = root["NT"][i];

				NT_DATA ob3 = new NT_DATA();
				ob3.TYP = tNode["TYP"].AsInt;
				ob3.TX = tNode["TX"].Value.ToString();
				ob3.EIDX = tNode["EIDX"].AsInt;
				ob3.LINK = tNode["LINK"].Value.ToString();

				ob.NT.Add(ob3);
			}
		
			return ob;
		}
		else {
			Check_Error(root);

		}

		return null;
	}

	#endregion

	#region accnolinkkakao

	/// <summary>
	/// Only STATUS is read from a successful response.
	/// </summary>
	public TOKEN_DATA parseAcckakaotknFromJsonString(string jsonString)
	{
		SimpleJSON.JSONNode root = SimpleJSON.JSON.Parse(jsonString);

		if (Check_ResultSuccess(root["RC"].AsInt)) {
			TOKEN_DATA ob = new TOKEN_DATA();
			ob.STATUS = root ["STATUS"].AsInt;

			return ob;
		}
		else {
			Check_Error(root);
		}
	
		return null;
	}
	
	#endregion
	
	#region login

	/// <summary>
	/// Fills login state in a fixed order: top-level scalars, then the G, CH, PET and IT arrays,
	/// then the nested INV object, then trailing flags. Every list is appended to, so LOGIN_DATA
	/// must create them all.
	/// </summary>
	public LOGIN_DATA parseLoginFromJsonString(string jsonString) {
		SimpleJSON.JSONNode root = SimpleJSON.JSON.Parse(jsonString);
		
		if (Check_ResultSuccess(root["RC"].AsInt))
		{
			LOGIN_DATA ob = new LOGIN_DATA();
			ob.SK = root["SK"].AsInt;
			ob.NOW = root["NOW"].AsInt;
			ob.VR = root["VR"].AsBool;
			ob.WK = root["WK"].AsInt;
			ob.WKDT = root["WKDT"].AsInt;
			ob.GD = root["GD"].AsInt;
			ob.BL = root["BL"].AsInt;
			ob.PN = root["PN"].AsInt;
			ob.PNDT = root["PNDT"].AsInt;
		

			for (int i = 0; i < root["G"].Count; ++i)
			{
				SimpleJSON.JSONNode tNode = root["G"][i];
				
				GATE_INFO ob2 = new GATE_INFO();
				ob2.GN = tNode["GN"].AsInt;
				ob2.PT = tNode["PT"].AsInt;
				ob2.RW = tNode["RW"].AsBool;
				
				ob.G.Add(ob2);
			}

			// Each CH element carries two nested arrays. EQ entries read ID and LV, while SKL
			// entries also read CNT. Both become IDLV_INFO and are added to that character's own
			// EQ and SKL lists.
			for (int i = 0; i < root["CH"].Count; ++i)
			{
				SimpleJSON.JSONNode tNode = root["CH"][i];
				
				CHR_INFO ob2 = new CHR_INFO();

				ob2.ID = tNode["ID"].AsInt;
				ob2.LV = tNode["LV"].AsInt;

				// j indexes within the current character only; i still refers to the outer CH
				// element.
				for (int j = 0; j < tNode["EQ"].Count; ++j)
				{
					SimpleJSON.JSONNode node = tNode["EQ"][j];

					IDLV_INFO ob3 = new IDLV_INFO();
					ob3.ID = node["ID"].AsInt;
					ob3.LV = node["LV"].AsInt;

					ob2.EQ.Add(ob3);
				}

				for (int j = 0; j < tNode["SKL"].Count; ++j)
				{
					SimpleJSON.JSONNode node = tNode["SKL"][j];
					
					IDLV_INFO ob3 = new IDLV_INFO();
					ob3.ID = node["ID"].AsInt;
					ob3.LV = node["LV"].AsInt;
					ob3.CNT = node["CNT"].AsInt;

					ob2.SKL.Add(ob3);
				}

				ob.CH.Add(ob2);
			}

			for (int i = 0; i < root["PET"].Count; ++i)
			{
				SimpleJSON.JSONNode tNode = root["PET"][i];
				
				IDLV_INFO ob2 = new IDLV_INFO();
				ob2.ID = tNode["ID"].AsInt;
				ob2.LV = tNode["LV"].AsInt;

				ob.PET.Add(ob2);
			}


			// IT entries read ID and CNT but not LV, so LV keeps IDLV_INFO's default. Code reading
			// PET uses LV, and code reading IT uses CNT.
			for (int i = 0; i < root["IT"].Count; ++i)
			{
				SimpleJSON.JSONNode tNode = root["IT"][i];
				
				IDLV_INFO ob2 = new IDLV_INFO();
				ob2.ID = tNode["ID"].AsInt;
				ob2.CNT = tNode["CNT"].AsInt;

				ob.IT.Add(ob2);
			}


			// INV is a nested object. CNT becomes INV_CNT, the RIDX integer array is copied in
			// order into INV_RIDX, and INFO and ITINFO are kept as raw strings without further
			// parsing.
			ob.INV_CNT = root["INV"]["CNT"].AsInt;
			for (int i = 0; i < root["INV"]["RIDX"].Count; ++i)
			{
				ob.INV_RIDX.Add(root["INV"]["RIDX"][i].AsInt);
			}
			ob.INV_INFO = root["INV"]["INFO"].Value.ToString();
			ob.INV_ITINFO = root["INV"]["ITINFO"].Value.ToString();

			ob.ATRW = root["ATRW"].AsBool;
			ob.TUTO = root["TUTO"].AsBool;
			ob.REV = root["REV"].AsBool;
			ob.PNABLE = root["PNABLE"].AsBool;
			ob.MAILCNT = root["MAILCNT"].AsInt;
			ob.PUSH = root["PUSH"].AsBool;
			
			
			return ob;
		}
		else {
			Check_Error(root);
		}
		return null;
	}
	
	#endregion

	#region attendances
	
	/// <summary>
	/// Reads three attendance scalars, then one AT_INFO per AT element carrying DAY, ID and CNT.
	/// </summary>
	public ATTENDANCES_DATA parseAttendancesFromJsonString(string jsonString) {
		SimpleJSON.JSONNode root = SimpleJSON.JSON.Parse(jsonString);
		
		if (Check_ResultSuccess(root["RC"].AsInt))
		{
			ATTENDANCES_DATA ob = new ATTENDANCES_DATA();
			ob.ATDC = root["ATDC"].AsInt;
			ob.ATRW = root["ATRW"].AsBool;
			ob.ATNRD = root["ATNRD"].AsInt;

			
			for (int i = 0; i < root["AT"].Count; ++i)
			{
				SimpleJSON.JSONNode tNode = root["AT"][i];
				
				AT_INFO ob2 = new AT_INFO();
				ob2.DAY = tNode["DAY"].AsInt;
				ob2.ID = tNode["ID"].AsInt;
				ob2.CNT = tNode["CNT"].AsInt;
				
				ob.AT.Add(ob2);
			}			
			
			return ob;
		}
		else {
			Check_Error(root);
		}

		
		return null;
	}
	
	#endregion
	
	#region frinfo

	/// <summary>
	/// Friend IDs (FID) are kept as strings, while the other friend fields are integers or flags.
	/// </summary>
	public FRIENDS_DATA parseFrinfoFromJsonString(string jsonString) {
		SimpleJSON.JSONNode root = SimpleJSON.JSON.Parse(jsonString);
		
		if (Check_ResultSuccess(root["RC"].AsInt))
		{
			FRIENDS_DATA ob = new FRIENDS_DATA();
		
			for (int i = 0; i < root["F"].Count; ++i)
			{
				SimpleJSON.JSONNode tNode = root["F"][i];
				
				FRIEND_DATA ob2 = new FRIEND_DATA();
				ob2.FID = tNode["FID"].Value.ToString();
				ob2.CHID = tNode["CHID"].AsInt;
				ob2.CLV = tNode["CLV"].AsInt;
				ob2.PID = tNode["PID"].AsInt;
				ob2.PUSH = tNode["PUSH"].AsBool;
				ob2.PNDT = tNode["PNDT"].AsInt;


				ob.F.Add(ob2);
			}

			return ob;
		}
		else {
			Check_Error(root);
		}
		
		return null;
	}
	
	#endregion

	#region utility
	/// <summary>
	/// Returns the raw RC without calling Check_ResultSuccess, so errorMsg is left unchanged. It
	/// suits responses whose only content is the result code.
	/// </summary>
	public int parseRcFromJsonString(string jsonString) {

		SimpleJSON.JSONNode root = SimpleJSON.JSON.Parse(jsonString);

		return root["RC"].AsInt;
	}
	#endregion

	#region shopbuyapp
	/// <summary>
	/// Reads six top-level integers. The ACHRW, WEEKRW and FRINV parsers read the same six keys
	/// into their SHOPDATA.
	/// </summary>
	public SHOPBUYAPP_DATA parseShopbuyAppProdFromJsonString(string jsonString) {

		SimpleJSON.JSONNode root = SimpleJSON.JSON.Parse(jsonString);
		
		if (Check_ResultSuccess(root["RC"].AsInt))
		{
			SHOPBUYAPP_DATA ob = new SHOPBUYAPP_DATA();
			
			ob.ITID = root["ITID"].AsInt;
			ob.ITCNT = root["ITCNT"].AsInt;
			ob.GD = root["GD"].AsInt;
			ob.BL = root["BL"].AsInt;
			ob.PN = root["PN"].AsInt;
			ob.PNDT = root["PNDT"].AsInt;

			return ob;
		}
		else {
			Check_Error(root);
		}
		
		return null;
	}
	#endregion

	#region week

	/// <summary>
	/// Fills two independent lists, MS and AC. Each MS entry holds two MID/VL pairs and two
	/// RWID/RWVL pairs, read by fixed suffixed keys rather than as arrays.
	/// </summary>
	public WEEK_DATA parseWeekFromJsonString(string jsonString) {
		SimpleJSON.JSONNode root = SimpleJSON.JSON.Parse(jsonString);
		
		if (Check_ResultSuccess(root["RC"].AsInt))
		{
			WEEK_DATA ob = new WEEK_DATA();
			
			for (int i = 0; i < root["MS"].Count; ++i)
			{
				SimpleJSON.JSONNode tNode = root["MS"][i];
				
				MS_DATA ob2 = new MS_DATA();
				ob2.GN = tNode["GN"].AsInt;
				ob2.MID = tNode["MID"].AsInt;
				ob2.VL = tNode["VL"].AsInt;
				ob2.MID2 = tNode["MID2"].AsInt;
				ob2.VL2 = tNode["VL2"].AsInt;
				ob2.RWID = tNode["RWID"].AsInt;
				ob2.RWVL = tNode["RWVL"].AsInt;
				ob2.RWID2 = tNode["RWID2"].AsInt;
				ob2.RWVL2 = tNode["RWVL2"].AsInt;



				ob.MS.Add(ob2);
			}

			for (int i = 0; i < root["AC"].Count; ++i)
			{
				SimpleJSON.JSONNode tNode = root["AC"][i];
				
				AC_DATA ob2 = new AC_DATA();
				ob2.AIDX = tNode["AIDX"].AsInt;
				ob2.TID = tNode["TID"].AsInt;
				ob2.AID = tNode["AID"].AsInt;
				ob2.VL = tNode["VL"].AsInt;
				ob2.RWID = tNode["RWID"].AsInt;
				ob2.RWVL = tNode["RWVL"].AsInt;

				ob.AC.Add(ob2);
			}

			return ob;
		}
		else {
			Check_Error(root);
		}
	
		return null;
	}
	#endregion

	#region achievement

	/// <summary>
	/// Copies the AID integer array in order into ob.AID. The two Debug.Log calls print WK and the
	/// raw AID text and count before the copy.
	/// </summary>
	public ACHLIST_DATA parseAccachListFromJsonString(string jsonString) {
		SimpleJSON.JSONNode root = SimpleJSON.JSON.Parse(jsonString);
		
		if (Check_ResultSuccess(root["RC"].AsInt))
		{
			ACHLIST_DATA ob = new ACHLIST_DATA();
			
			ob.WK = root["WK"].AsInt;

			Debug.Log(" ob.WK = "+ob.WK);
			Debug.Log(" === AID =====  "+ root["AID"].Value.ToString() +"  "+ root["AID"].Count +" ========  ");
	
			for (int i = 0; i < root["AID"].Count; ++i)
			{
				
				ob.AID.Add(root["AID"][i].AsInt);
			}



			return ob;
		}
		else {
			Check_Error(root);
		}
		
		return null;
	}

	/// <summary>
	/// The SHOPDATA fields come from the top level of the same response, not from a nested object.
	/// They sit beside WK and GOT under the same keys parseShopbuyAppProdFromJsonString reads.
	/// </summary>
	public ACHRW_DATA parseAchRwFromJsonString(string jsonString) {
		SimpleJSON.JSONNode root = SimpleJSON.JSON.Parse(jsonString);
		
		if (Check_ResultSuccess(root["RC"].AsInt))
		{
			ACHRW_DATA ob = new ACHRW_DATA();
			
			ob.WK = root["WK"].AsInt;
			ob.GOT = root["GOT"].AsBool;
		

			ob.SHOPDATA = new SHOPBUYAPP_DATA();
			ob.SHOPDATA.ITID = root["ITID"].AsInt;
			ob.SHOPDATA.ITCNT = root["ITCNT"].AsInt;
			ob.SHOPDATA.GD = root["GD"].AsInt;
			ob.SHOPDATA.BL = root["BL"].AsInt;
			ob.SHOPDATA.PN = root["PN"].AsInt;
			ob.SHOPDATA.PNDT = root["PNDT"].AsInt;
		
			return ob;
		}
		else {
			Check_Error(root);
		}
		
		return null;
	}
	#endregion

	#region rankweek

	/// <summary>
	/// Combines the F ranking entries, the RW reward list and the top-level shop fields into one
	/// WEEKRW_DATA.
	/// </summary>
	public WEEKRW_DATA parseRankweekRwFromJsonString(string jsonString) {
		SimpleJSON.JSONNode root = SimpleJSON.JSON.Parse(jsonString);
		
		if (Check_ResultSuccess(root["RC"].AsInt))
		{
			WEEKRW_DATA ob = new WEEKRW_DATA();
			
			ob.WK = root["WK"].AsInt;
			ob.GOT = root["GOT"].AsBool;
			
			for (int i = 0; i < root["F"].Count; ++i)
			{
				SimpleJSON.JSONNode tNode = root["F"][i];
				
				WF_DATA ob2 = new WF_DATA();
				ob2.FID = tNode["FID"].Value.ToString();
				ob2.RK = tNode["RK"].AsInt;
				// CPT is read as a double and then cast to long, so scores above the int range are
				// kept. The cast truncates toward zero, e.g. 12345678901.9 becomes 12345678901.
				ob2.CPT = (long)tNode["CPT"].AsDouble;
				ob2.CGN = tNode["CGN"].AsInt;

				
				ob.F.Add(ob2);
			}

			for (int i = 0; i < root["RW"].Count; ++i)
			{
				SimpleJSON.JSONNode tNode = root["RW"][i];
				
				RW_INFO ob2 = new RW_INFO();
				ob2.IDX = tNode["IDX"].AsInt;
				ob2.ITID = tNode["ITID"].AsInt;
				ob2.ITCNT = tNode["ITCNT"].AsInt;
				
				ob.RW.Add(ob2);
			}

			ob.SHOPDATA = new SHOPBUYAPP_DATA();
			ob.SHOPDATA.ITID = root["ITID"].AsInt;
			ob.SHOPDATA.ITCNT = root["ITCNT"].AsInt;
			ob.SHOPDATA.GD = root["GD"].AsInt;
			ob.SHOPDATA.BL = root["BL"].AsInt;
			ob.SHOPDATA.PN = root["PN"].AsInt;
			ob.SHOPDATA.PNDT = root["PNDT"].AsInt;
			
			return ob;
		}
		else {
			Check_Error(root);
		}
		
		return null;
	}
	#endregion
	
	#region frinv

	/// <summary>
	/// INVRIDX is read here as a single integer, whereas the login response carries RIDX as an
	/// array under INV.
	/// </summary>
	public FRINV_DATA parseFrinvFromJsonString(string jsonString) {
		SimpleJSON.JSONNode root = SimpleJSON.JSON.Parse(jsonString);
		
		if (Check_ResultSuccess(root["RC"].AsInt))
		{
			FRINV_DATA ob = new FRINV_DATA();
			
			ob.NOW = root["NOW"].AsInt;
			ob.INVCNT = root["INVCNT"].AsInt;
			ob.INVRIDX = root["INVRIDX"].AsInt;

			ob.SHOPDATA = new SHOPBUYAPP_DATA();
			
			ob.SHOPDATA.ITID = root["ITID"].AsInt;
			ob.SHOPDATA.ITCNT = root["ITCNT"].AsInt;
			ob.SHOPDATA.GD = root["GD"].AsInt;
			ob.SHOPDATA.BL = root["BL"].AsInt;
			ob.SHOPDATA.PN = root["PN"].AsInt;
			ob.SHOPDATA.PNDT  = root["PNDT"].AsInt;
			
			return ob;
		}
		else {
			Check_Error(root);
		}
		
		return null;
	}
	#endregion
	
	#region ranktotal
	
	/// <summary>
	/// Entries use the same WF_DATA shape and CPT handling as the weekly ranking parser, but
	/// without GOT, rewards or shop data.
	/// </summary>
	public RANKTOTAL_DATA parseRanktotalFromJsonString(string jsonString) {
		SimpleJSON.JSONNode root = SimpleJSON.JSON.Parse(jsonString);
		
		if (Check_ResultSuccess(root["RC"].AsInt))
		{
			RANKTOTAL_DATA ob = new RANKTOTAL_DATA();
			ob.WK = root["WK"].AsInt;


			for (int i = 0; i < root["F"].Count; ++i)
			{
				SimpleJSON.JSONNode tNode = root["F"][i];
				
				WF_DATA ob2 = new WF_DATA();
				ob2.FID = tNode["FID"].Value.ToString();
				ob2.RK = tNode["RK"].AsInt;
				ob2.CPT = (long)tNode["CPT"].AsDouble;
				ob2.CGN = tNode["CGN"].AsInt;
				

				ob.F.Add(ob2);
			}


			return ob;
		}
		else {
			Check_Error(root);
		}
		
		return null;
	}
	
	#endregion
	
	#region maillist
	
	/// <summary>
	/// Each M element becomes a MAIL_DATA. KEY, ITID, CNT and DT are integers, while FID and TXT
	/// are strings.
	/// </summary>
	public MAILLIST_DATA parseMaillistFromJsonString(string jsonString) {
		SimpleJSON.JSONNode root = SimpleJSON.JSON.Parse(jsonString);
		
		if (Check_ResultSuccess(root["RC"].AsInt)) {
			MAILLIST_DATA ob = new MAILLIST_DATA();
			
			for (int i = 0; i < root["M"].Count; ++i) {
				SimpleJSON.JSONNode tNode = root["M"][i];
				
				MAIL_DATA ob2 = new MAIL_DATA();
				ob2.KEY = tNode["KEY"].AsInt;
				ob2.FID = tNode["FID"].Value.ToString();
				ob2.TXT = tNode["TXT"].Value.ToString();
				ob2.ITID = tNode["ITID"].AsInt;
				ob2.CNT = tNode["CNT"].AsInt;
				ob2.DT = tNode["DT"].AsInt;

				ob.M.Add(ob2);
			}
			
			return ob;
		}
		else {
			Check_Error(root);
		}
		
		return null;
	}
	#endregion


	#region mailpunch
	
	/// <summary>
	/// Reads only SUC and DT.
	/// </summary>
	public PUNCH_DATA parseMailpunchFromJsonString(string jsonString) {
		SimpleJSON.JSONNode root = SimpleJSON.JSON.Parse(jsonString);
		
		if (Check_ResultSuccess(root["RC"].AsInt))
		{
			PUNCH_DATA ob = new PUNCH_DATA();

			ob.SUC = root["SUC"].AsInt;
			ob.DT = root["DT"].AsInt;

			return ob;
		}
		else {
			Check_Error(root);
		}
		
		return null;
	}
	#endregion
	
	#region playstart
	/// <summary>
	/// Reads four top-level integers: WK, PK, PN and PNDT.
	/// </summary>
	public GAMES_DATA parsePlaystartFromJsonString(string jsonString) {
		
		SimpleJSON.JSONNode root = SimpleJSON.JSON.Parse(jsonString);
		
		if (Check_ResultSuccess(root["RC"].AsInt))
		{
			GAMES_DATA ob = new GAMES_DATA();
			ob.WK = root["WK"].AsInt;
			ob.PK = root["PK"].AsInt;
			ob.PN = root["PN"].AsInt;
			ob.PNDT = root["PNDT"].AsInt;

			return ob;
		}
		else {
			Check_Error(root);
		}
		
		return null;
	}
	#endregion

	#region playfinish

	/// <summary>
	/// All fields are flat top-level keys. The two reward item slots are read as fixed RWIT0 and
	/// RWIT1 pairs, not as an array, so a response with a third slot would have it ignored.
	/// </summary>
	public GAMEF_DATA parsePlayfinishFromJsonString(string jsonString) {
		SimpleJSON.JSONNode root = SimpleJSON.JSON.Parse(jsonString);
		
		if (Check_ResultSuccess(root["RC"].AsInt)) {
			GAMEF_DATA ob = new GAMEF_DATA();
			
			ob.WK = root["WK"].AsInt;
			ob.RW = root["RW"].AsBool;
			ob.RWIT0ID = root["RWIT0ID"].AsInt;
			ob.RWIT0CNT = root["RWIT0CNT"].AsInt;
			ob.RWIT1ID = root["RWIT1ID"].AsInt;
			ob.RWIT1CNT = root["RWIT1CNT"].AsInt;
			ob.ST = root["ST"].AsInt;
			ob.SRWGD = root["SRWGD"].AsInt;
			ob.SRWBL = root["SRWBL"].AsInt;
			ob.LASTGATE = root["LASTGATE"].AsInt;
			ob.GRWITID = root["GRWITID"].AsInt;
			ob.GRWITCNT = root["GRWITCNT"].AsInt;
			ob.GD = root["GD"].AsInt;
			ob.BL = root["BL"].AsInt;
			ob.PN = root["PN"].AsInt;
			ob.PNDT = root["PNDT"].AsInt;

			return ob;
		}
		else {
			Check_Error(root);
		}
		
		return null;
	}
	#endregion

	#region frinvlist
	
	public FRINVLIST_DATA parseFrinvListFromJsonString(string jsonString) {
		SimpleJSON.JSONNode root = SimpleJSON.JSON.Parse(jsonString);
		
		if (Check_ResultSuccess(root["RC"].AsInt))
		{
			FRINVLIST_DATA ob = new FRINVLIST_DATA();
			

			for (int i = 0; i < root["F"].Count; ++i)
			{
				SimpleJSON.JSONNode tNode = root["F"][i];
				
				INVLIST_DATA ob2 = new INVLIST_DATA();
				// The FID key is stored in the ID field of INVLIST_DATA.
				ob2.ID = tNode["FID"].Value.ToString();
				ob2.IDT = tNode["IDT"].AsInt;

				ob.F.Add(ob2);
			}
			
			return ob;
		}
		else {
			Check_Error(root);
		}
		
		return null;
	}
	
	#endregion
}
