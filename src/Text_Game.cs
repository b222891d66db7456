/*
 * Holds the game's fixed Korean UI text and turns ids or enum values into display strings. A
 * public static dictionary maps TEXT_DEF keys to messages, and the static methods pick a string by
 * array position or switch case. The mission methods first map the enum to an array position
 * through Util.Index_Mission or Util.Index_WeekMission, so each array's order must match that
 * mapping. The item methods share numeric id ranges (400s, 500s, 600s, 700s) and return a fixed
 * fallback for ids they do not list. The dictionary is the only stored state; the error-message
 * method also reads login data and NativeHelper.error.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// All members are static, so callers use Text_Game.text and Text_Game.Get_... without creating an
/// instance.
/// </summary>
public class Text_Game 
{
	/// <summary>
	/// Mutable shared table. INIT0 to INIT6 map to empty strings here, and reading a TEXT_DEF value
	/// that is not listed through the indexer throws KeyNotFoundException. Entries containing {0},
	/// {1}, {2} are string.Format templates the caller must fill; for example
	/// string.Format(text[TEXT_DEF.TEXT_001], 5000) gives "최저 점수: 5000점을 달성하세요.", and TEXT_004
	/// needs three arguments.
	/// </summary>
	public static Dictionary< TEXT_DEF, string >	text = new Dictionary<TEXT_DEF, string>() 
	{ 
		{ TEXT_DEF.INIT0,				string.Empty },
		{ TEXT_DEF.INIT1,				string.Empty },
		{ TEXT_DEF.INIT2,				string.Empty },
		{ TEXT_DEF.INIT3,				string.Empty },
		{ TEXT_DEF.INIT4,				string.Empty },
		{ TEXT_DEF.INIT5,				string.Empty },
		{ TEXT_DEF.INIT6,				string.Empty },

		{ TEXT_DEF.POPUP_BUY_FINISH,	"구매가 완료되었습니다." },
		{ TEXT_DEF.POPUP_BUYFAIL,		"구매가 실패되었습니다." },
		{ TEXT_DEF.POPUP_BUYLOCK,		"구매 설정이 제한되어 있습니다.\n[설정][일반][차단][응용프로그램 내구입]을 허용하세요!" },

		{ TEXT_DEF.POPUP_03,			"소지한 여의주가 부족합니다.\n여의주 상점으로 이동하시겠습니까?" },
		{ TEXT_DEF.POPUP_04,			"소지한 엽전이 부족합니다.\n엽전상점으로 이동하시겠습니까?" },
		{ TEXT_DEF.POPUP_05,			"튜토리얼을 보시겠습니까?" },
		{ TEXT_DEF.POPUP_EXIT,			"게임을 종료하시겠습니까?" },
		{ TEXT_DEF.POPUP_LOGOUT,		"로그아웃 하시겠습니까?" },
		{ TEXT_DEF.POPUP_WITHDRAW,		"게임의 모든 데이터가 삭제됩니다. 게임 탈퇴를 하시겠습니까?" },

		{ TEXT_DEF.NET_ERROR,			"네트워크 장애가 있습니다. 잠시 후 다시 이용해 주세요!" },
		{ TEXT_DEF.NET_NOTCONNECT,		"인터넷 연결상태가 불안합니다. 연결 상태를 확인 바랍니다." },
		{ TEXT_DEF.NET_VERSIONUP,		"최신 버전 다운로드 후 게임이 진행됩니다." },
		{ TEXT_DEF.NET_WRONGWEEK,		"새로운 주차가 시작되었습니다. 게임 데이터 변경을 위하여 이동합니다." },
		{ TEXT_DEF.NET_NOPUNCH,			"주먹이 부족하여 게임을 할 수 없습니다." },
		{ TEXT_DEF.NET_NOMONEY,			"엽전이 부족하여 구매 할 수 없습니다." },
		{ TEXT_DEF.NET_SENDFAIL,		"오류로 인하여 구매 반영이 되지 않았습니다. 다시 로그인 하시면 반영 됩니다." },
		{ TEXT_DEF.NET_SESSIONFAIL,		"세션이 만료되었습니다. 다시 로그인해 주시기 바랍니다." },
		{ TEXT_DEF.NET_ALREADYEND,		"게임이 이미 반영되었습니다." },
		{ TEXT_DEF.NET_INVALID_KAKAOTOKEN,	"잘못된 토큰 또는 인증이 만료 되었습니다." },
		{ TEXT_DEF.NET_DELETED_MAIL,	"삭제된 메일입니다. 메일함을 다시 확인해야 합니다." },
		{ TEXT_DEF.NET_WRONGGAME,		"잘못된 게임시작 정보로 인하여 게임에 반영되지 않습니다. 메인 메뉴로 이동합니다." },

		{ TEXT_DEF.POPUP_07,			"단련 되었습니다." },
		{ TEXT_DEF.POPUP_08,			"강화 되었습니다." },

		{ TEXT_DEF.POPUP_09,			"구매비용:" },
		{ TEXT_DEF.POPUP_10,			"단련비용:" },
		{ TEXT_DEF.POPUP_11,			"강화비용:" },
		{ TEXT_DEF.POPUP_12,			"구매" },
		{ TEXT_DEF.POPUP_13,			"이동" },
		{ TEXT_DEF.POPUP_BTN_OK,		"확인" },

		{ TEXT_DEF.POPUP_14,		"피버지속시간" },

		{ TEXT_DEF.TEXT_BUY,			"구매하기" },
		{ TEXT_DEF.TEXT_UPGRADE,		"강화하기" },
		{ TEXT_DEF.TEXT_TRANING,		"단련하기" },

		{ TEXT_DEF.TIP_1,				"격파 점수에 따라 천하무적 피버게이지가 올라갑니다." }, 
		{ TEXT_DEF.TIP_2,				"캐릭터를 단련 하면 체력이 증가됩니다." },
		{ TEXT_DEF.TIP_3,				"엽전과 주먹은 여의주로 교환이 가능합니다." },
		{ TEXT_DEF.TIP_4,				"매일 접속하면 출석 이벤트 보상을 받으실 수 있습니다." },
		{ TEXT_DEF.TIP_5,				"장비아이템은 Lv 20 까지 강화가 가능합니다." },
		{ TEXT_DEF.TIP_6,				"소환수는 Lv 10 까지 강화가 가능합니다." },
		{ TEXT_DEF.TIP_7,				"캐릭터는 Lv 20 까지 단련이 가능합니다. " },
		{ TEXT_DEF.TIP_8,				"튜토리얼을 다시 플레이하고 싶으시면 게임 설정을 누르세요." },
		{ TEXT_DEF.TIP_9,				"구매한 캐릭터도 단련을 하면 체력이 증가됩니다." },
		{ TEXT_DEF.TIP_10,				"게임을 탈퇴하면 게임정보, 엽전, 여의주, 무공, 장비, 소환수는 복구되지 않습니다." },
		{ TEXT_DEF.TIP_11,				"무공 아이템은 구매할 때 마다 해당 무공의 지속시간이 증가됩니다." },
		{ TEXT_DEF.TIP_12,				"특별 할인은 게임진행마다 일정 확률로 아이템을 싼 가격에 살 수 있습니다." },
		{ TEXT_DEF.TIP_13,				"폭탄은 격파할 수 없습니다. 점프나 순간이동을 이용해 피해보세요." },
		{ TEXT_DEF.TIP_14,				"벽, 철퇴, 적(NPC)는 격파가 가능합니다." },
		{ TEXT_DEF.TIP_15,				"순간이동 버튼을 누르면 다른 길로 이동됩니다." },
		{ TEXT_DEF.TIP_16,				"천하무적 슈퍼타임에서는 소환수의 특성에 따라 추가적인 능력이 발동됩니다." },
		{ TEXT_DEF.TIP_17,				"부비트랩은 길 위에 설치된 트리거를 밟으면 동작합니다." },
		{ TEXT_DEF.TIP_18,				"해당 관문에서 미션을 완료하더라도 점수 경신을 위해 플레이를 계속 할 수 있습니다." },
		{ TEXT_DEF.TIP_19,				"격파 공격은 타이밍에 맞게 잘 사용하셔야 체력을 아낄 수 있습니다." },
		{ TEXT_DEF.TIP_20,				"경공 무공을 타이밍에 맞게 잘 사용하셔야 추락 하지 않습니다." },
		{ TEXT_DEF.TIP_21,				"순간이동을 하기 전 반대편 길을 잘 확인하셔야 원활한 이동을 할 수 있습니다." },
		{ TEXT_DEF.TIP_22,				"염장파는 손바닥 모양의 장풍을 날리는 무공입니다." },
		{ TEXT_DEF.TIP_23,				"광권법은 무아지경 주먹질로 앞에 있는 모든 것을 제거하는 무공입니다." },
		{ TEXT_DEF.TIP_24,				"소환공은 소유하고 있는 소환수를 자신이 원할 때 부르는 무공입니다." },
		{ TEXT_DEF.TIP_25,				"한덩치는 몸을 2배로 크게 하여 벽을 격파할 때 마다 체력을 회복할 수 있는 무공입니다." },
		{ TEXT_DEF.TIP_26,				"관문이 높아질수록 난이도는 어려워집니다." },
		{ TEXT_DEF.TIP_27,				"부비 트랩의 매달려 있는 철퇴는 격파할 수 있습니다." },
		{ TEXT_DEF.TIP_28,				"일주일마다 관문 랭킹은 초기화됩니다.\n매주 월요일 자정(0시)" },
		{ TEXT_DEF.TIP_29,				"미션 완료를 하고 별 1개 이상을 획득해야 다음 관문으로 이동이 가능합니다." },
		{ TEXT_DEF.TIP_30,				"카카오 친구들 중 매주 40관문에 도착한 순위에 따라 보상이 주어집니다." },
		{ TEXT_DEF.TIP_31,				"캐릭터 특성과 소환수 특성을 서로 보완되도록 잘 조합하는 것이 유리합니다." },
		{ TEXT_DEF.TIP_32,				"장착 아이템의 특성을 잘 활용하면 고득점을 얻을 수 있습니다." },
		{ TEXT_DEF.TIP_33,				"연속격파를 많이 할수록 고득점을 얻을 수 있습니다." },
		{ TEXT_DEF.TIP_34,				"매주 종합랭킹의 순위권 안에 들어갈 경우 보상이 주어집니다." },

		{ TEXT_DEF.KAKAO_MESSAGE_POP,			"[{0}]님에게 주먹 선물을 카카오톡으로 보내시겠습니까?" },
		{ TEXT_DEF.KAKAO_MESSAGE_TEXT00,		"시원한 격파 액션을 아직도 못 즐겨 봤는가? 이건 [{0}]도 하는거쟈냐~! 주먹이 왔으니 어서 달려보자구!" }, 
		{ TEXT_DEF.KAKAO_MESSAGE_TEXT01,		"내가 이 구역 쿵푸 고수다! 지금 보낸 주먹으로 나 [{0}]를 따라오시지~ 이미 난 벌써 최고기록을 갱신중!" }, 
		{ TEXT_DEF.KAKAO_MESSAGE_TEXT02,			"띵동♬ [{0}] 님이 보내신 주먹이 도착했어요.\n자 배달합니다!  퍼퍽퍽! 복수하고 싶죠? 쿵푸버드로 들어와 따라 잡아 보세요!" },
		{ TEXT_DEF.KAKAO_INVATE_POP,		"[{0}]님에게 카카오톡으로 게임초대 메시지를 보내시겠습니까?" },
		{ TEXT_DEF.KAKAO_INVATE_TEXT00,				"시원한 격파 액션을 아직도 못 즐겨 봤는가?\n이건 [{0}]도 하는거쟈냐~!주먹이 왔으니 어서 달려보자구!" }, 
		{ TEXT_DEF.KAKAO_INVATE_TEXT01,				"내가 이 구역 쿵푸 고수다!\n지금 보낸 주먹으로 나 [{0}]를 따라오시지~이미 난 벌써 최고기록을 갱신중!" }, 
		{ TEXT_DEF.KAKAO_INVATE_TEXT02,				"[{0}]가 말한다.\n아직도 먹는걸로 스트레스 풀어?\n뒤쳐진 사람이구만. 자, 이걸 해봐. \n 좌충우돌 깜찍 파워액션 쿵푸버드!!" },
		{ TEXT_DEF.KAKAO_INVATE_EVENT,				"아직도 차를 사서 타? \n[{0}]님은 좌충우돌 깜찍 파워액션\n쿵푸버드하고 BMW MINI 탄데!!\n지금 BMW MINI 받으러 쿵푸버드로 고고~" },
		{ TEXT_DEF.TEXT_001,				"최저 점수: {0}점을 달성하세요." },
		{ TEXT_DEF.TEXT_002,				"초대하고 주먹받기" },
		{ TEXT_DEF.TEXT_003,				"쿵푸버드 리뷰에 참여해 주세요! 푸짐한 선물을 드립니다. 지금 리뷰해 볼까요?" },
		{ TEXT_DEF.TEXT_004,				"{0} {1}{2} 받았습니다." },
		{ TEXT_DEF.TEXT_005,				"아이템을 이미 받았습니다." },
	};

	public static string Get_MissionTitle( MISSION_TYPE _type )
	{
		// Converts the enum into an array position. The array below has 14 entries, so the result
		// must be 0 to 13 or the lookup throws IndexOutOfRangeException.
		int _index = Util.Index_Mission(_type);

		// The array is rebuilt on every call. Its order must match Util.Index_Mission, and
		// Get_MissionTextSub keeps a template array in the same order.
		string[] _data = {
			"벽 격파",
			"적 제거",
			"거리 돌파",
			"연속 격파",
			"천하 무적",
			"점수 획득",
			"철퇴 격파",
			"엽전 획득",
			"제한 시간",
			"점프 하기",
			"순간 이동",
			"복주머니",
			"제한 거리",
			"경공 시간",};

		return _data[_index];
	}

	public static string Get_WeekMissionTitle( WEEKMISSION_TYPE _type )
	{
		// The result must fall in 0 to 24, the 25 names below; any other value throws
		// IndexOutOfRangeException.
		int _index = Util.Index_WeekMission(_type);

		string[] _data = {
			"벽 격파",
			"적 제거",
			"거리 돌파",
			"연속 격파",
			"천하 무적",
			"점수 획득",
			"철퇴 격파",
			"엽전 획득",
			"단련 하기",
			"별 획득",
			"주먹 선물",
			"엽전 교환",
			"주먹 교환",
			"게임 하기",
			"미션 성공",
			"아이템 사용",
			"장비 강화",
			"업적 달성",
			"부활하기",
			"복주머니",
			"자석획득",
			"금전획득",
			"은전획득",
			"꼬치획득",
			"날개획득",
			};

		return _data[_index];
	}

	/// <summary>
	/// Overload taking a raw array position with no Util mapping and a separate list of 75 titles,
	/// three times the 25 names of the enum overload. C# picks the overload by argument type, so a
	/// WEEKMISSION_TYPE argument reaches the 25-name version instead; Get_WeekMissionSub casts
	/// explicitly for that reason. Valid indexes are 0 to 74.
	/// </summary>
	public static string Get_WeekMissionTitle(int _index)
	{
		string[] _data = {
			
			"벽 킬러",
			"격파 달인",
			"격파의 신",
			"형 왔다!",
			"전설의 쌈꾼",
			"피묻은 주먹",
			"계주선수",
			"볼트의 친구",
			"바람의 전설",
			"연속 콤보",
			"→↑↓+A",
			"무아지경",
			"손오공",
			"두려움없는 자",
			"무림 지배자",
			"입단자",
			"수련자",
			"일인자",
			"물렁 주먹",
			"무쇠 주먹",
			"핵폭탄 주먹",
			"돈 냄새",
			"상인의 자질",
			"구두쇠",
			"몸짱",
			"강철 몸",
			"헐크 버드",
			"초심의 별",
			"중심의 별",
			"결심의 별",
			"달려 친구야",
			"같이 해 친구야",
			"나도 줘 친구야",
			"상부상조",
			"정당한 교환",
			"오기의 교환",
			"일석이조",
			"주먹 펜팔",
			"기브앤테이크",
			"무림 입성",
			"고단한 무림",
			"무림 정복",
			"미션 완료",
			"미션 달인",
			"미션 천재",
			"이벤트 아이템",
			"내가 산 아이템",
			"영혼바친 아이템",
			"강화 초보",
			"게임은 컨트롤",
			"게임은 장비 빨",
			"개천의 용",
			"총명한 수재",
			"금수저",
			"죽지 않아!",
			"오기 충전",
			"불사신",
			"행운을 원해",
			"행운을 더 원해",
			"행운은 어디에",
			"모와모와",
			"슬슬모와",
			"끌어모와",
			"부자 입성",
			"청년 부자",
			"돈의 제왕",
			"티끌",
			"저금통",
			"안방 금고",
			"든든 식량",
			"위대한 사람",
			"바이 다이어트",
			"어허둥둥",
			"날개짓",
			"편안한 하늘",
		 	};

		return _data[_index];
	}

	/// <summary>
	/// _index is the underlying value of a WEEKMISSION_TYPE, not an array position; it is cast back
	/// to the enum both to find the template and to get the name. For example, if
	/// Util.Index_WeekMission maps the value to 0 and _cnt is 30, the result is "벽 격파를 30개 하세요."
	/// </summary>
	public static string Get_WeekMissionSub( int _index,  int _cnt)
	{
		// 25 templates in the same order as the names in Get_WeekMissionTitle(WEEKMISSION_TYPE);
		// {0} takes the name and {1} the count.
		string[]	_data = {
			"{0}를 {1}개 하세요.",
			"{0}를 {1}마리 이상 하세요.",
			"{0}를 {1}M 이상 하세요.",
			"{0}를 {1}개 이상 유지하세요.",
			"{0}을 {1}번 하세요. ",
			"{0}을 {1}점 이상 하세요.",
			"{0}를 {1}개 하세요.",
			"{0}을 {1}전 이상 하세요.",
			"상점에서 {0}를 {1}번 이상 하세요.",
			"{0}을 {1}개 이상 하세요.",
			"{0}을 {1}번 이상 하세요.",
			"{0}을 {1}번 이상 하세요.",
			"{0}을 {1}번 이상 하세요.",
			"{0}를 {1}번 이상 하세요.",
			"{0}을 {1}번 이상 하세요.",
			"{0}을 {1}번 이상 하세요.",
			"{0}을 {1}번 이상 하세요.",
			"{0}을 {1}번 이상 하세요.",
			"{0}를 {1}번 이상 사용하세요.",
			"{0}를 {1}번 이상 때리세요.",
			"{0}을 {1}번 이상 하세요.",
			"{0}을 {1}번 이상 하세요.",
			"{0}을 {1}번 이상 하세요.",
			"{0}을 {1}번 이상 하세요.",
			"{0}을 {1}번 이상 하세요.",
		};

		int _index2 = Util.Index_WeekMission((WEEKMISSION_TYPE)_index);

		// Both the template and the name come from the same mapped position, so a type's wording
		// and its title always stay paired.
		return string.Format(_data[ _index2 ], Get_WeekMissionTitle((WEEKMISSION_TYPE)_index), _cnt);
	}

	/// <summary>
	/// Same scheme as Get_WeekMissionSub, with 14 templates matching Get_MissionTitle. _cnt is a
	/// float, so string.Format prints it with the current culture's default formatting: 10f shows
	/// as "10" and 2.5f as "2.5". Positions 8 and 12 put the name before the number without a
	/// particle because they phrase time and distance limits.
	/// </summary>
	public static string Get_MissionTextSub ( int _index,  float _cnt)
	{
		string[]	_data = {


			"{0}를 {1}개 하세요.",
			"{0}를 {1}마리 이상 하세요. ",
			"{0}를 {1}M 이상 하세요.",
			"{0}를 {1}개 이상 유지하세요.",
			"{0}을 {1}번 하세요. ",
			"{0}을 {1}점 이상 하세요.",
			"{0}를 {1}개 하세요.",
			"{0}을 {1}전 이상 하세요. ",
			"{0} {1}초내에 미션을 달성하세요.",
			"{0}를 {1}번 하세요.",
			"{0}을 {1}번 하세요.",
			"{0}를 {1}번 이상 때리세요.",
			"{0} {1}M내에 미션을 달성하세요.",
			"{0}을 {1}초 이상 하세요.",

		};

		int _index2 = Util.Index_Mission((MISSION_TYPE)_index);

		return string.Format(_data[ _index2 ], Get_MissionTitle((MISSION_TYPE)_index), _cnt);
	}


	/// <summary>
	/// Maps a status code to a user-facing message. The ERROR case and the default case append
	/// NativeHelper.error.status to the text, so NativeHelper.error must be set whenever those
	/// branches run.
	/// </summary>
	public static string Kakao_ErrorMgs(KAKAO_STATUS _index)
	{
		string _str = string.Empty;

		switch(_index)
		{
		case KAKAO_STATUS.NOT_SUPPORTED_IN_GUEST_MODE : 
			_str = "Guest Login상태에서는 지원하지 않는 기능입니다."; 
			break;
		case KAKAO_STATUS.SUCCESS_NOT_VERIFIED : 
			_str = "계정 연결에는 성공하였으나 해당 사용자의 카카오계정은 아직 이메일 인증을 받지 않았습니다. "; 
			break;
		case KAKAO_STATUS.UNDER_MAINTENANCE : 
			_str = "인증서버 또는 API 서버 점검중입니다"; 
			break;
		case KAKAO_STATUS.KAServerErrorNotAuthorized : 
			_str = "access_token이 만료 혹은 유효하지 않은 상태"; 
			break;
		case KAKAO_STATUS.ERROR : 
			_str = "에러가 발생한 경우 일반적으로 리턴되는 코드값" + NativeHelper.error.status; 
			break;
		case KAKAO_STATUS.LOWER_AGE_LIMIT : 
			_str = "해당 앱의 이용가능 연령에 미달하는 사용자입니다"; 
			break;
		case KAKAO_STATUS.KAServerErrorInvaildGrant : 
			_str = "refresh_token이 만료 혹은 유효하지 않은 상태"; 
			break;
		case KAKAO_STATUS.INVALID_PUSH_TOKEN : 
			_str = "올바르지 않은 푸시 토큰입니다"; 
			break;
		case KAKAO_STATUS.INSUFFICIENT_PERMISSION : 
			_str = "권한이 없습니다. 권한이 부여되지 않은 정보를 요청한 경우"; 
			break;
	
			// 초대메시지
		case KAKAO_STATUS.INVATE_DAY_QUARTER : 
		{
			// INV_INFO is split into integers, and the second-to-last one is shown as the daily
			// invite limit. For example, if Util.Get_Split returns [5, 20, 1], the message reads
			// "1일 초대 횟수20회를 초과하였습니다." Fewer than two values gives a negative index and throws. The
			// braces scope _data to this case.
			int[] _data = Util.Get_Split(Data_NetWork.Instance.logindata.INV_INFO);
			_str = string.Format("1일 초대 횟수{0}회를 초과하였습니다.", _data[_data.Length-2]); 
			break;
		}
		case KAKAO_STATUS.EXCEED_INVITE_CHAT_LIMIT : 
			_str = "초대메시지를 보낼 수 없는 사용자입니다. 초대메시지는 같은 수신자에게는 31일에 1번만 보낼 수 있습니다."; 
			break;
		case KAKAO_STATUS.GAME_INVITE_CHAT_LIMIT : 
			_str = "게임에서 보낼수 있는 일일 한도를 초과하였습니다."; 
			break;
		// INVITE_MESSAGE_BLOCKED and MESSAGE_BLOCK_USER produce the same text.
		case KAKAO_STATUS.INVITE_MESSAGE_BLOCKED : 
			_str = "메시지 수신을 차단한 사용자입니다."; 
			break;
			// 메시지
		case KAKAO_STATUS.MESSAGE_BLOCK_USER : 
			_str = "메시지 수신을 차단한 사용자입니다."; 
			break;
		case KAKAO_STATUS.CHAT_NOT_FOUND : 
			_str = "채팅방 정보를 찾을 수 없습니다."; 
			break;
		case KAKAO_STATUS.UNSUPPORTED_DEVICE : 
			_str = "지원하지 않는 기기입니다."; 
			break;


		case KAKAO_STATUS.UNREGISTERD_USER : 
			_str = "등록되지 않은 사용자입니다. user_id가 없거나 user_id 값이 access token에 기록되어 있는 아이디값과 일치하지 않습니다."; 
			break;
		case KAKAO_STATUS.INVALID_REQUEST : 
			_str = "해당 request에 필요한 parameter가 누락되었거나 parameter 형식이 지정된 것과 다른 경우 등"; 
			break;
		case KAKAO_STATUS.DEACTIVATED_USER : 
			_str = "탈퇴한 사용자입니다."; 
			break;
		case KAKAO_STATUS.NOT_FOUND : 
			_str = "해당 사용자의 카카오 계정 정보를 찾을 수 없습니다"; 
			break;
		// Any status not listed above, including future enum values, lands here with the raw
		// native status appended.
		default:
			_str = "설정된 이외의 오류 " + NativeHelper.error.status; 
			break;
		}

		return _str;
	}

	/// <summary>
	/// Returns item description text by numeric id and "ERROR" for ids not listed. Ids 100, 200 and
	/// 300 and ids 101, 201 and 301 repeat the texts of ids 1 to 3; the other 1xx, 2xx and 3xx ids
	/// return only a bonus amount.
	/// </summary>
	public static string Get_ItemSub( int _index)
	{
		string _str = "ERROR";

		switch(_index)
		{
			// 종합
		case 1 : 
			_str = "캐릭터, 소환수, 장비, 무공 업그레이드가 가능합니다."; 
			break;
		case 2 : 
			_str = "캐릭터, 소환수 구매와 엽전, 주먹 교환 가능합니다."; 
			break;
		case 3 : 
			_str = "주먹을 충전하면 주먹 보유만큼 게임을 진행 할 수 있습니다."; 
			break;

			// 종합 세일
		case 200 : 
			_str = "캐릭터, 소환수, 장비, 무공 업그레이드가 가능합니다."; 
			break;
		case 100 : 
			_str = "캐릭터, 소환수 구매와 엽전, 주먹 교환 가능합니다."; 
			break;
		case 300 : 
			_str = "주먹을 충전하면 주먹 보유만큼 게임을 진행 할 수 있습니다."; 
			break;


			// 업그레이드 세일
		case 201 : 
			_str = "캐릭터, 소환수, 장비, 무공 업그레이드가 가능합니다."; 
			break;
		case 202 : 
			_str = "보너스+800"; 
			break;
		case 203 : 
			_str = "보너스+1200"; 
			break;
		case 204 : 
			_str = "보너스+7200"; 
			break;
		case 205 : 
			_str = "보너스+18000"; 
			break;
		case 206 : 
			_str = "보너스+44000"; 
			break;

			// 캐릭터 소환수 세일
		case 101 : 
			_str = "캐릭터, 소환수 구매와 엽전, 주먹 교환 가능합니다."; 
			break;
		case 102 : 
			_str = "보너스+3"; 
			break;
		case 103 : 
			_str = "보너스+10"; 
			break;
		case 104 : 
			_str = "보너스+30"; 
			break;
		case 105 : 
			_str = "보너스+120"; 
			break;
		case 106 : 
			_str = "보너스+250"; 
			break;
	


			// 주먹 세일
		case 301 :
			_str = "주먹을 충전하면 주먹 보유만큼 게임을 진행 할 수 있습니다."; 
			break;

		case 302:
			_str = "보너스+2"; 
			break;
		case 303:
			_str = "보너스+8"; 
			break;
		case 304:
			_str = "보너스+18"; 
			break;
		case 305:
			_str = "보너스+40"; 
			break;
		case 306:
			_str = "보너스+100"; 
			break;

		case 500:
			_str = "천하 무적 유지"; 
			break;
		case 501:
			_str = "경공 회복 증가"; break;
		case 502:
			_str = "격파 점수 추가"; break;
		case 503:
			_str = "이동 속도 증가"; break;

		// Cases 400 to 403 are templates with {0}{1} left unfilled. For example,
		// string.Format(Get_ItemSub(400), 5, Get_AblityUnit(400)) gives "(지속시간 5초)" inside the
		// colored part. [ff00ff] opens a color and [-] closes it in the label markup.
		case 400:
			_str = "근접한 장애물을 파괴하는 무공\n구매할 때마다 레벨 업[ff00ff](지속시간 {0}{1})[-]"; 
			break;
		case 401:
			_str = "천하무적 타임을 즉시 사용하는 무공\n구매할 때마다 레벨 업[ff00ff](지속시간 {0}{1})[-]"; 
			break;
		case 402:
			_str = "벽에 부딪칠때마다 체력이 회복되는 무공\n구매할 때마다 레벨 업[ff00ff](지속시간 {0}{1})[-]"; 
			break;
		case 403:
			_str = "등장하는 장애물을 제거하는 원거리 무공\n구매할 때마다 레벨 업[ff00ff](지속시간 {0}{1})[-]"; 
			break;

		case 510:
			_str = "경공 최대값을 2배 높여주는 신비의 물"; 
			break;
		case 511:
			_str = "격파동작을 할 경우 체력감소가 되지 않는 신비의 약"; 
			break;
		case 512:
			_str = "천하무적 발동 조건을 절반으로 줄여주는 비법서"; 
			break;
		case 513:
			_str = "죽었을 경우 소환수를 1회 소환"; 
			break;
		case 514:
			_str = "한번의 기회를 더 주는 소환 무공(체력 50%)"; 
			break;
		case 515:
			_str = "데미지를 막아주는 보호막을 1회 생성"; 
			break;

		case 600:
			_str = "용감하고 의리 있는 주인공 쿵푸새\n[ff00ff]특성[-]: 착하고 순수함"; 
			break;
		case 601:
			_str = "쿵푸실력이 뛰어난 아뵤의 라이벌\n[ff00ff]특성[-]: 체력 회복 무공 보유(10초에 3%)"; 
			break;
		case 602:
			_str = "다전수 사부의 딸이자 아뵤의 연인\n[ff00ff]특성[-]: 자석 무공으로 아이템을 획득함"; 
			break;

		// Ids 700 to 706 return only a bracketed condition note, not a description.
		case 700:
			_str = "(소환수를 탔을 때만 적용)"; 
			break;
		case 701:
			_str = "(소환수를 탔을 때만 적용)"; 
			break;
		case 702:
			_str = "(소환수를 탔을 때만 적용)"; 
			break;
		case 703:
			_str = "(소환수를 탔을 때만 적용)"; 
			break;
		case 704:
			_str = "(소환수를 탔을 때만 적용)"; 
			break;
		case 705:
			_str = "(소환수를 타고 내릴 떄 적용)"; 
			break;
		case 706:
			_str = "(소환수를 타고 내려 죽을 때 적용)"; 
			break;


		}
		return _str;
	}
	/// <summary>
	/// Flavor descriptions for the same id ranges as Get_ItemSub, returning "ERROR" for unlisted
	/// ids. Id 706 returns the same condition note as Get_ItemSub(706).
	/// </summary>
	public static string Get_ItemDecoExplain( int _index)
	{
		string _str = "ERROR";

		switch(_index)
		{
		case 500:
			_str = "카리스마가 절로 생기는 부리가면"; 
			break;
		case 501:
			_str = "멋쟁이들의 필수 아이템 꼬리장식"; 
			break;
		case 502:
			_str = "강철같은 주먹을 위한 수련장갑"; 
			break;
		case 503:
			_str = "가볍고 빠른 발에 필수품인 수련신발"; 
			break;


		case 400:
			_str = "무아지경 주먹질로 모든 것을 파괴하는 무공!"; 
			break;
		case 401:
			_str = "소환수를 한 번 더 불러낼 수 있는 신뢰의 무공!"; 
			break;
		case 402:
			_str = "몸에 기를 모아 무적의 몸을 만드는 무공!"; 
			break;
		case 403:
			_str = "거대한 기공을 소환해 장애물을 제거하는 무공!"; 
			break;

		case 600:
			_str = "꾸준한 연습과 긍정적인 사고를 가진 쿵푸새"; 
			break;
		case 601:
			_str = "쿵푸실력이 뛰어난 명실상부 무림 고수"; 
			break;
		case 602:
			_str = "외소해 보이는 몸이지만 숨은 실력자"; 
			break;


		case 700:
			_str = "새들을 도와주는 착한 구름"; 
			break;
		case 701:
			_str = "다전수의 오랜 친구, 지혜로운 어머니 새"; 
			break;
		case 702:
			_str = "강철 이마를 지닌 인자한 할배 자라"; 
			break;
		case 703:
			_str = "새들에게 도움을 받은 용맹한 산의 주인"; 
			break;
		case 704:
			_str = "이빨 청소 시간이 좋은 힘좋은 게으름뱅이"; 
			break;
		case 705:
			_str = "고양이들을 혼내주려는 구름의 지배자"; 
			break;
		case 706:
			_str = "(소환수를 타고 내려 죽을 때 적용)"; 
			break;


		}
		return _str;
	}

	/// <summary>
	/// _index is a 0-based pet slot from 0 to 5; adding 700 gives the id passed to Util_Game. A
	/// positive _level selects the upgrade-gain text filled with Get_plusAbility, while zero or a
	/// negative level selects the base-trait text filled with Get_BasicAbility. For example, _index
	/// 3 with level 2 uses id 703 and the health-recovery upgrade line. _index 6 would build id 706
	/// but throws, because each array has six entries.
	/// </summary>
	public static string Get_PetSelSub(int _index, int _level)
	{
		string _str, _str2;


		int _index2 =   700 + _index;

		if( _level > 0)
		{
			string[] _data = {
				"피버 지속시간: [ff00ff]{0}초[-]\n강화 할 경우 피버 지속시간이 [ff00ff]{1}초[-] 증가됩니다.",
				"피버 지속시간: [ff00ff]{0}초[-]\n강화 할 경우 경공 회복 능력이 [ff00ff]{1}%[-] 증가됩니다.",
				"피버 지속시간: [ff00ff]{0}초[-]\n강화 할 경우 추가 점수 획득능력이 [ff00ff]{1}배[-] 증가됩니다.",
				"피버 지속시간: [ff00ff]{0}초[-]\n강화 할 경우 체력 회복 능력이 [ff00ff]{1}%[-] 증가됩니다.",
				"피버 지속시간: [ff00ff]{0}초[-]\n강화 할 경우 보호막 지속시간이 [ff00ff]{1}초[-] 증가됩니다.",
				"피버 지속시간: [ff00ff]{0}초[-]\n강화 할 경우 부활 체력이 [ff00ff]{1}%[-] 증가됩니다." ,
			};
			_str2 = _data[_index];
			// {0} is always the fever duration from Get_UseTime, and {1} is the upgrade increment.
			_str = string.Format(_str2, Util_Game.Get_UseTime(_index2),  Util_Game.Get_plusAbility(_index2));
		}
		else
		{
			string[] _data = {
				"피버 지속시간: [ff00ff]{0}초[-]\n특성: 피버 지속시간 [ff00ff]{1}초[-]",
				"피버 지속시간: [ff00ff]{0}초[-]\n특성: 경공 1초에 [ff00ff]{1}%[-] 회복",
				"피버 지속시간: [ff00ff]{0}초[-]\n특성: 추가 점수 [ff00ff]{1}배[-]",					
				"피버 지속시간: [ff00ff]{0}초[-]\n특성: 체력 1초에 [ff00ff]{1}%[-] 회복",
				"피버 지속시간: [ff00ff]{0}초[-]\n특성: 보호막 지속시간 [ff00ff]+{1}초[-]",
				"피버 지속시간: [ff00ff]{0}초[-]\n특성: 부활 시 체력 [ff00ff]{1}%[-]" ,
			};
			_str2 = _data[_index];
			_str = string.Format(_str2, Util_Game.Get_UseTime(_index2),  Util_Game.Get_BasicAbility(_index2));
		}

		return _str;
	}
	/// <summary>
	/// Only _level == -1 returns the unlock condition. Any other value, including other negatives,
	/// returns a trait template whose {0} is left for the caller to fill. Both arrays hold six
	/// entries, so _index must be 0 to 5. Slot 0's unlock text has an empty colored span.
	/// </summary>
	public static string Get_PetBoxSub(int _index, int _level)
	{
		if(_level == -1)
		{
			string[]	_data = {
				"잠금해제 조건\n [00ff00] [-]",
				"잠금해제 조건\n [00ff00]10관문 통과[-]",
				"잠금해제 조건\n [00ff00]최고점수 5만점[-]",
				"잠금해제 조건\n [00ff00]별 50개 획득(1주)[-]",
				"잠금해제 조건\n [00ff00]캐릭터 10레벨[-]",
				"잠금해제 조건\n [00ff00]출석 7일 연속[-]",
			};

			return _data[_index];
		}

		string[]	_data2 = {
			"기본소환 탈것\n[ffff00]지속시간 [00ff00]+{0}[-]",
			"경공 회복\n[ffff00]1초에 [00ff00]{0}%[-]회복",
			"추가 점수\n[ffff00]점수[00ff00]{0}배[-]",
			"체력 회복\n[ffff00]1초에[00ff00]{0}%[-]회복",
			"보호막1회\n[ffff00]지속시간 [00ff00]+{0}[-]",
			"부활 1회\n[ffff00]체력 [00ff00]{0}%[-]회복",
		};

		return _data2[_index];
	
	}

	/// <summary>
	/// Short trait labels for character (600s), pet (700s), martial-art (400s) and item (500s,
	/// 510s) ids. Unlisted ids give lowercase "error", unlike the "ERROR" returned by the two
	/// item-text methods. Ids 601 and 703 share the label "체력회복".
	/// </summary>
	public static string Get_ChrMark(int _index)
	{ 
		string _str = "error";
		switch(_index)
		{
		case 600:
			_str = "없음";
			break;
		case 601:
			_str = "체력회복";
			break;
		case 602:
			_str = "자석무공";
			break;


		case 700:
			_str = "지속시간";
			break;
		case 701:
			_str = "경공회복";
			break;
		case 702:
			_str = "점수증가";
			break;
		case 703:
			_str = "체력회복";
			break;
		case 704:
			_str = "보호막강화";
			break;
		case 705:
			_str = "부활(체력증가)";
			break;


		case 400:
			_str = "근접무공";
			break;
		case 401:
			_str = "소환무공";
			break;
		case 402:
			_str = "무적무공";
			break;
		case 403:
			_str = "원거리무공";
			break;

		case 500:
			_str = "천하무적유지";
			break;
		case 501:
			_str = "경공회복증가";
			break;
		case 502:
			_str = "격파추가점수";
			break;
		case 503:
			_str = "이동속도증가";
			break;



		case 510:
			_str = "경공증가";
			break;
		case 511:
			_str = "체력감소무시";
			break;
		case 512:
			_str = "피버절반";
			break;
		case 513:
			_str = "막판피버";
			break;
		case 514:
			_str = "부활체력50%";
			break;
		case 515:
			_str = "데미지감소";
			break;
		}

		return _str;;
	}

	/// <summary>
	/// Quantity suffix. Only ids 200 to 206 get "냥"; every other id, including the 100s and 300s,
	/// gets "개".
	/// </summary>
	public static string Get_Unit( int _index)
	{
		string _str = "개";
		switch(_index)
		{
		case 200 : 
		case 201 : 
		case 202 : 
		case 203 :
		case 204 :
		case 205 :
		case 206 : 
			_str = "냥";
			break;
		}
		return _str;
	}

	/// <summary>
	/// Unit suffix for ability values, used as the {1} argument of the 400s templates in
	/// Get_ItemSub. Unlisted ids and ids 511, 512, 513 and 515 return a single space, not an empty
	/// string, so concatenation keeps a gap. Among the pet ids, only 705 returns "%".
	/// </summary>
	public static string Get_AblityUnit( int _index)
	{
		string _str = " ";
		switch(_index)
		{
		case 700 :
			_str = "초"; 
			break;
		case 701 :
			_str = "초"; 
			break;
		case 702 :
			_str = "초"; 
			break;
		case 703 :
			_str = "초"; 
			break;
		case 704 :
			_str = "초"; 
			break;
		case 705 :
			_str = "%"; 
			break;

		case 400:
			_str = "초";
			break;
		case 401:
			_str = "초";
			break;
		case 402:
			_str = "초";
			break;
		case 403:
			_str = "초";
			break;

		case 500:
			_str = "초";
			break;
		case 501:
			_str = "%";
			break;
		case 502:
			_str = "%";
			break;
		case 503:
			_str = "%";
			break;

		case 510:
			_str = "%";
			break;
		case 511:
			_str = " ";
			break;
		case 512:
			_str = " ";
			break;
		case 513:
			_str = " ";
			break;
		case 514:
			_str = "%";
			break;
		case 515:
			_str = " ";
			break;
		}
		return _str;
	}
}
