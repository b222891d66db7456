/*
 * Keeps one shared set of session values and server reply objects for the menus, which reach it
 * through Data_NetWork.Instance. The Instance property creates the object the first time it is
 * read and returns that same object afterwards. The upper-case classes below only hold data: any
 * list fields they have start as empty lists in their constructors, while their single-object
 * fields (such as NOTICE_DATA.MAIN or ACHRW_DATA.SHOPDATA) stay null until something assigns them.
 * Menus read these objects after network calls and sometimes write back into them, as
 * menu_worldmap does with logindata.REV.
 */
using System.Collections.Generic;

class Data_NetWork {

	#region static variable
	public string kakao_acctoken, kakao_reftoken, selectedUserId;
	public string popupmessagetext,sendmessagetext;
	
	public int invate_cnt;
	public int joomucktime;
	/// <summary>
	/// Holds 30 entries, and the constructor sets each one to -1; the loop bound repeats the
	/// literal 30, so resizing the array means changing both places.
	/// </summary>
	public int[] pet_level = new int[30];
	public int gamekey, coin, dragonball;
	public int[] menuitem_buy = new int[BaseGame.shop_count];
	public int joomuck;

	/// <summary>
	/// Has one entry per BaseGame.shop_item_gap, and the constructor creates each entry. The
	/// constructor's inner loop also indexes skill_level, skill_count and item_level up to
	/// shop_item_gap, so each Chr_Info array must have at least that many slots or construction
	/// throws.
	/// </summary>
	public Chr_Info[] chr_data = new Chr_Info[BaseGame.shop_item_gap];
    #endregion

    #region class variable
    /// <summary>
    /// None of these reply objects is created here; each stays null until it is assigned, so code
    /// such as noticedata.NT or achrwdata.GOT only works after that assignment.
    /// </summary>
    public LOGIN_DATA logindata;
	public TOKEN_DATA tokendata;
	public ATTENDANCES_DATA attrwdata;
	public MAILLIST_DATA maillist;
	public FRINV_DATA frinvdata;
	public RANKTOTAL_DATA ranktotaldata;
	public ACHRW_DATA achrwdata;
	public WEEKRW_DATA weekrwdata;
	public FRIENDS_DATA frdata;
	public GAMEF_DATA gameenddata;
    public int notice_event = 0;

    public NOTICE_DATA noticedata;
	public PUNCH_DATA punchdata;
	public SHOPBUYAPP_DATA rtnitemdata;
	public SHOPBUYAPP_DATA reviewdata;

	/// <summary>
	/// menu_worldmap reads this list to pick, for each world, the friend entry with the highest
	/// score, and stores downloaded pictures back into its entries.
	/// </summary>
	public List<RankFrindInfo> mainrankinfo = new List<RankFrindInfo>();
	public List<RankFrindInfo> lastrankinfo = new List<RankFrindInfo>();

	/// <summary>
	/// Starts as SUCCESS in the constructor.
	/// </summary>
	public RC_RESPONSE errorMsg;

	public string kakaoresponse;
	#endregion
    #region instance
    static Data_NetWork _instance = null;	
	/// <summary>
	/// The constructor is private, so Instance is the only place an object is created. It resets
	/// the counters, fills pet_level with -1 and creates every chr_data entry with zeroed levels
	/// and counts.
	/// </summary>
	Data_NetWork() {
		invate_cnt  = 0;

		for (int i = 0; i < BaseGame.shop_count; i ++)
			menuitem_buy [i] = 0;

		for (int i = 0; i < 30; i ++)
			pet_level[i] = -1;

		for (int i = 0; i < BaseGame.shop_item_gap; i ++)
		{	chr_data[i] = new Chr_Info();
			chr_data[i].level = 0;
			
			for (int j = 0; j < BaseGame.shop_item_gap; j ++) {
				chr_data[i].skill_level[j] = 0;
				chr_data[i].skill_count[j] = 0;
				chr_data[i].item_level[j] = 0;
			}
		}

		errorMsg = RC_RESPONSE.SUCCESS;

		initLogData();
	}	
	/// <summary>
	/// Creates the object on the first read and returns that same object on every later read.
	/// </summary>
	public static Data_NetWork Instance
	{
		get {
            if (_instance == null)
            {
                _instance = new Data_NetWork();
            }
			return _instance;
		}
	}
    ~Data_NetWork() {

        pet_level = null;
        menuitem_buy = null;
        chr_data = null;

        logindata = null;
        tokendata = null;
        attrwdata = null;
        maillist = null;
        frinvdata = null;
        ranktotaldata = null;
        weekrwdata = null;
        frdata = null;
        gameenddata = null;
        noticedata = null;
        punchdata = null;
        rtnitemdata = null;
        reviewdata = null;
    }
    #endregion
    /// <summary>
    /// Clears selectedUserId to an empty string. The constructor calls it, and it is public, so it
    /// can be called again to reset that value.
    /// </summary>
    public void initLogData()
    {
        selectedUserId = string.Empty;
    }
} 

/// <summary>
/// menu_urlview shows MAIN in scene 1 and steps through NT elsewhere. In both, TYP 0 means TX is
/// shown as text, and any other TYP means TX is loaded as an image address. A non-empty LINK on an
/// NT entry is opened by Url_View.
/// </summary>
public class NOTICE_DATA { public MAIN_DATA MAIN; public List<NT_DATA> NT; public NOTICE_DATA() { NT = new List<NT_DATA>(); } }
public class MAIN_DATA	 { public bool JOB; public int TYP; public string TX; }
public class NT_DATA	 { public int TYP, EIDX; public string TX, LINK; }
public class TOKEN_DATA  { public int STATUS; }

/// <summary>
/// menu_worldmap reads REV, and sets it to true, to decide whether the review reward flow should
/// still run. The constructor creates all list fields empty.
/// </summary>
public class LOGIN_DATA	
{
	public int SK;            public int NOW;                  public bool VR;
	public int WK;            public int WKDT;                 public int GD;
	public int BL;            public int PN;                   public int PNDT;
	
	public List<GATE_INFO> G; public List<CHR_INFO> CH;        public List<IDLV_INFO> PET;	
	public List<IDLV_INFO> IT;
	
	public int INV_CNT;	   public List<int> INV_RIDX;        public string INV_INFO;
	public string INV_ITINFO;
	public bool ATRW;      public bool TUTO;                 public bool REV;
	public bool PNABLE;     public int MAILCNT;              public bool PUSH;    
	
	public LOGIN_DATA() { G = new List<GATE_INFO>(); CH = new List<CHR_INFO>();	PET = new List<IDLV_INFO>(); IT = new List<IDLV_INFO>();	INV_RIDX = new List<int>(); }
}
	public class GATE_INFO	{ public int GN;   public int PT;   public bool RW; }		
	/// <summary>
	/// The constructor creates EQ and SKL as empty lists.
	/// </summary>
	public class CHR_INFO	{ public int ID, LV;public List<IDLV_INFO> EQ;    public List<IDLV_INFO> SKL;
						public CHR_INFO() { EQ = new List<IDLV_INFO>();	SKL = new List<IDLV_INFO>();	}    
	}
		public class IDLV_INFO	{ public int ID, LV, CNT;  }
public class ATTENDANCES_DATA { public int ATDC; public bool ATRW;   public int ATNRD; public List<AT_INFO> AT;
								public ATTENDANCES_DATA() { AT = new List<AT_INFO>(); }  }

	public class AT_INFO { public int DAY,ID,CNT; }
public class FRIENDS_DATA	{ public List<FRIEND_DATA> F;
	public FRIENDS_DATA() { F = new List<FRIEND_DATA>();}	}

	public class FRIEND_DATA  { public string FID; public int CHID,CLV,PID; public bool PUSH; public int PNDT; }

public class WEEK_DATA
{
	public List<MS_DATA> MS;
	public List<AC_DATA> AC;
	public WEEK_DATA() { MS = new List<MS_DATA>(); AC = new List<AC_DATA>(); }
}

	public class MS_DATA
	{
		public int GN;
		public int  MID, VL, MID2, VL2;
		public int  RWID, RWVL, RWID2, RWVL2;
	}

	public class AC_DATA
	{
		public int TID;
		public int AIDX; public int AID; public int VL;
		public int RWID; public int RWVL;
	}

public class ACHLIST_DATA
{
	public int WK;
	public List<int> AID;
	public ACHLIST_DATA() { AID = new List<int>(); }
}


public class ACHRW_DATA
{
	public int WK;
	public bool GOT;
	public SHOPBUYAPP_DATA SHOPDATA;
}

public class WEEKRW_DATA
{
	public int WK;
	public bool GOT;	
	public List<WF_DATA> F;			
	public SHOPBUYAPP_DATA SHOPDATA;
	public List<RW_INFO> RW;
	public WEEKRW_DATA() { F = new List<WF_DATA>(); RW = new List<RW_INFO>(); }
}
public class RW_INFO
{
	public int IDX, ITID, ITCNT;
}

public class WF_DATA
{
	public string FID;
	public int RK;
	/// <summary>
	/// CPT is a long, unlike the other numeric fields here.
	/// </summary>
	public long CPT;
	public int CGN;
}

public class RANKTOTAL_DATA
{
	public int WK;
	public List<WF_DATA> F;
	public RANKTOTAL_DATA() { F = new List<WF_DATA>(); }
}
public class FRINV_DATA
{
	public int NOW;
	public int INVCNT;
	public int INVRIDX;
	public SHOPBUYAPP_DATA SHOPDATA;
}

public class SHOPBUYAPP_DATA
{
	public int ITID,ITCNT,GD,BL,PN,PNDT;
}

public class MAILLIST_DATA
{
	public List<MAIL_DATA> M;
	public MAILLIST_DATA() { M = new List<MAIL_DATA>(); }
}
public class MAIL_DATA {  public int KEY, ITID, CNT, DT; public string FID,TXT; }

public class PUNCH_DATA { public int SUC, DT; }
public class GAMES_DATA { public int PN, PK,PNDT,WK;  }
/// <summary>
/// Holds end-of-game values as flat fields rather than lists, so the two reward item slots appear
/// as RWIT0 and RWIT1 pairs.
/// </summary>
public class GAMEF_DATA { public int WK,RWIT0ID,RWIT0CNT,RWIT1ID,RWIT1CNT,LASTGATE,GRWITID,GRWITCNT,GD,BL,PN,PNDT,ST,SRWGD,SRWBL;   public bool RW; }

public class FRINVLIST_DATA
{
	public List<INVLIST_DATA> F;
	public FRINVLIST_DATA() { F = new List<INVLIST_DATA>(); }
}
public class INVLIST_DATA 	    { public string ID; public int IDT; }
