using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Everything the game keeps on the device, written as one XML file.
/// </summary>
[Serializable]
public class SaveData
{
	public bool[] option = { true, true, true, true };	// [0] 음악, [1] 효과음, [2] 푸시, [3] 연출
	public Stage_Info[] stage_data = new Stage_Info[BaseGame.stage_max];
	public int selectchr, selectpet;
	public int[] menuitem_select = new int[BaseGame.shop_count];
	public int[] pet_unlock = new int[30];
	public int[] save = new int[5];
	public int weekData = -1, lastweekData = -1;
	public int[] week_missionk = new int[25];
	public User_Info userinfo = new User_Info();
	public List<Invate_Info> invateinfo = new List<Invate_Info>();
	public List<Invate_Info> sendinfo = new List<Invate_Info>();
	public List<SendFail_Info> sendfail = new List<SendFail_Info>();
	public Weekms_Info[] weekinfo = new Weekms_Info[BaseGame.weekms_count];

	public SaveData()
	{
		for(int i = 0; i < stage_data.Length; i++) stage_data[i] = new Stage_Info();
		for(int i = 0; i < weekinfo.Length; i++) weekinfo[i] = new Weekms_Info();
	}
}

/// <summary>
/// Loads the save file (or defaults) when created and writes it on Save_Data.
/// </summary>
public class SaveLoad
{
	public static SaveLoad instance;
	SaveData m_data;

	static string FilePath { get { return Path.Combine(Util.writeablePath, "save.xml"); } }

	public SaveLoad()
	{
		if(File.Exists(FilePath)){
			using(FileStream fs = File.OpenRead(FilePath))
				m_data = (SaveData)new XmlSerializer(typeof(SaveData)).Deserialize(fs);
		}else m_data = new SaveData();
	}

	public SaveData Get_Data() { return m_data; }

	public void Save_Data()
	{
		using(FileStream fs = File.Create(FilePath))
			new XmlSerializer(typeof(SaveData)).Serialize(fs, m_data);
	}

	public Stage_Info[] Get_Stage() { return m_data.stage_data; }
	public Weekms_Info[] Get_WeekInfo() { return m_data.weekinfo; }
	public Weekms_Info Get_WeekInfo(int _index) { return m_data.weekinfo[_index]; }
	public List<Invate_Info> Get_InvateInfo() { return m_data.invateinfo; }
	public List<Invate_Info> Get_SendInfo() { return m_data.sendinfo; }
	public List<SendFail_Info> Get_SendFail() { return m_data.sendfail; }
	public User_Info Get_UserInfo() { return m_data.userinfo; }

	// 카카오 로컬 유저 저장
	public void setUser_Info()
	{
		KakaoLocalUser user = KakaoLocalUser.Instance;
		m_data.userinfo.nickname = user.nickname;
		m_data.userinfo.userid = user.userid;
		m_data.userinfo.picurl = user.profile_image_url;
		m_data.userinfo.hashed_talk_user_id = user.hashed_talk_user_id;
		m_data.userinfo.message_blocked = user.message_blocked;
	}

	public void Init_UserInfo() { m_data.userinfo = new User_Info(); }

	// 탈퇴: 저장 데이터를 처음 상태로
	public void Init_Data() { m_data = new SaveData(); }

	// 로그인 전: 서버가 다시 주는 별과 점수만 지운다
	public void Init_SerVerData()
	{
		foreach(Stage_Info a in m_data.stage_data){
			a.star = 0;
			a.score = 0;
		}
	}

	// 주간 데이터: 관문 미션 2개, 주간 목표 5개 {제목 TID, 카운트 AID(200+), 목표, 보상 id, 보상 수}
	public void Set_MissionData(WEEK_DATA _data)
	{
		foreach(MS_DATA a in _data.MS)
			m_data.stage_data[a.GN].data = new int[] { a.MID, a.VL, a.RWID, a.RWVL, a.MID2, a.VL2, a.RWID2, a.RWVL2 };
		m_data.weekinfo = new Weekms_Info[BaseGame.weekms_count];
		for(int i = 0; i < m_data.weekinfo.Length; i++) m_data.weekinfo[i] = new Weekms_Info();
		foreach(AC_DATA a in _data.AC)
			m_data.weekinfo[a.AIDX].data = new int[] { a.TID, a.AID, a.VL, a.RWID, a.RWVL };
		m_data.week_missionk = new int[25];
	}
}
