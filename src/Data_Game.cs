namespace VO
{
	/// <summary>
	/// Item table indexed by item id. Upgrade price = upspirce + upepirce * level; value at level L =
	/// ability + plus * (L-1). Prices: 101-106 won, 201-206 and 301-306 orbs, characters and pet
	/// unlock (nowprice) orbs, the rest coins.
	/// </summary>
	class Data_Game
	{
		public static Data_Game instance;
		public gamedata[] datagame = new gamedata[707];

		public Data_Game()
		{
			int coin = (int)PAY_TYPE.COIN, orb = (int)PAY_TYPE.DRAGONBALL, cash = (int)PAY_TYPE.CASH, none = (int)PAY_TYPE.NONE;
			gamedata[] rows = {
				// 재화 (보상 이름)
				new gamedata(1, "엽전", 1, 0, none, 0, 0, 0, "", 0, 0, 0),
				new gamedata(2, "여의주", 1, 0, none, 0, 0, 0, "", 0, 0, 0),
				new gamedata(3, "주먹", 1, 0, none, 0, 0, 0, "", 0, 0, 0),
				// 여의주 (현금, 원)
				new gamedata(100, "여의주", 1, 0, none, 0, 0, 0, "", 0, 0, 0),
				new gamedata(101, "여의주", 10, 0, cash, 1000, 0, 0, "", 0, 0, 0),
				new gamedata(102, "여의주", 33, 0, cash, 3000, 0, 0, "", 0, 0, 0),
				new gamedata(103, "여의주", 110, 0, cash, 10000, 0, 0, "", 0, 0, 0),
				new gamedata(104, "여의주", 230, 0, cash, 20000, 0, 0, "", 0, 0, 0),
				new gamedata(105, "여의주", 620, 0, cash, 50000, 0, 0, "", 0, 0, 0),
				new gamedata(106, "여의주", 1250, 0, cash, 100000, 0, 0, "", 0, 0, 0),
				// 엽전 (여의주)
				new gamedata(200, "엽전", 1, 0, none, 0, 0, 0, "", 0, 0, 0),
				new gamedata(201, "엽전", 1000, 0, orb, 5, 0, 0, "", 0, 0, 0),
				new gamedata(202, "엽전", 4800, 0, orb, 20, 0, 0, "", 0, 0, 0),
				new gamedata(203, "엽전", 7200, 0, orb, 30, 0, 0, "", 0, 0, 0),
				new gamedata(204, "엽전", 31200, 0, orb, 120, 0, 0, "", 0, 0, 0),
				new gamedata(205, "엽전", 78000, 0, orb, 300, 0, 0, "", 0, 0, 0),
				new gamedata(206, "엽전", 154000, 0, orb, 550, 0, 0, "", 0, 0, 0),
				// 주먹 (여의주)
				new gamedata(300, "주먹", 1, 0, none, 0, 0, 0, "", 0, 0, 0),
				new gamedata(301, "주먹", 5, 0, orb, 5, 0, 0, "", 0, 0, 0),
				new gamedata(302, "주먹", 12, 0, orb, 10, 0, 0, "", 0, 0, 0),
				new gamedata(303, "주먹", 48, 0, orb, 40, 0, 0, "", 0, 0, 0),
				new gamedata(304, "주먹", 78, 0, orb, 60, 0, 0, "", 0, 0, 0),
				new gamedata(305, "주먹", 140, 0, orb, 100, 0, 0, "", 0, 0, 0),
				new gamedata(306, "주먹", 300, 0, orb, 200, 0, 0, "", 0, 0, 0),
				// 무공 (엽전, 지속시간 초)
				new gamedata(400, "광권법", 1, 0, coin, 500, 0, 0, "", 0, 5, 0.5f),
				new gamedata(401, "소환공", 1, 0, coin, 800, 0, 0, "", 0, 5, 0.5f),
				new gamedata(402, "한덩치", 1, 0, coin, 600, 0, 0, "", 0, 5, 0.5f),
				new gamedata(403, "염장파", 1, 0, coin, 700, 0, 0, "", 0, 5, 0.5f),
				// 장비 (엽전: 피버 초, 경공 %, 격파 점수 %, 속도 %)
				new gamedata(500, "부리가면", 1, 0, coin, 1000, 500, 250, "", 0, 0.5f, 0.25f),
				new gamedata(501, "꼬리장식", 1, 0, coin, 1000, 500, 250, "", 0, 1, 1),
				new gamedata(502, "수련장갑", 1, 0, coin, 1000, 500, 250, "", 0, 10, 10),
				new gamedata(503, "수련신발", 1, 0, coin, 1000, 500, 250, "", 0, 0.04f, 0.04f),
				// 관문 아이템 (엽전)
				new gamedata(510, "신비의 물", 1, 0, coin, 300, 0, 0, "", 0, 100, 0),
				new gamedata(511, "신비의 약", 1, 0, coin, 500, 0, 0, "", 0, 0, 0),
				new gamedata(512, "비법서", 1, 0, coin, 400, 0, 0, "", 0, 0, 0),
				new gamedata(513, "막판피버", 1, 0, coin, 300, 0, 0, "", 0, 0, 0),
				new gamedata(514, "부활 무공", 1, 0, coin, 600, 0, 0, "", 0, 50, 0),
				new gamedata(515, "보호막", 1, 0, coin, 400, 0, 0, "", 0, 0, 0),
				new gamedata(516, "아이템", 1, 0, coin, 500, 0, 0, "", 0, 0, 0),
				// 유료 부활 (엽전)
				new gamedata(599, "부활", 1, 0, coin, 1000, 0, 0, "", 0, 0, 0),
				// 캐릭터 (구매 여의주, 단련 엽전, 체력)
				new gamedata(600, "아뵤", 1, 0, orb, 0, 1000, 500, "", 0, 200, 10),
				new gamedata(601, "보카", 1, 0, orb, 100, 1000, 500, "", 0, 200, 10),
				new gamedata(602, "아료", 1, 0, orb, 150, 1000, 500, "", 0, 200, 10),
				// 소환수 (즉시 해금 여의주, 구매와 강화 엽전, 피버 초, 특성)
				new gamedata(700, "구름", 1, 0, coin, 0, 1000, 500, "", 5, 5, 0.5f),
				new gamedata(701, "학", 1, 30, coin, 3000, 1000, 500, "", 5, 5, 1),
				new gamedata(702, "자라", 1, 50, coin, 5000, 1000, 500, "", 5, 1.2f, 0.1f),
				new gamedata(703, "호랑이", 1, 70, coin, 7000, 1000, 500, "", 5, 2, 0.5f),
				new gamedata(704, "악어", 1, 90, coin, 9000, 1000, 500, "", 5, 3, 0.5f),
				new gamedata(705, "용", 1, 120, coin, 12000, 1000, 500, "", 5, 30, 5),
			};
			foreach(gamedata a in rows) datagame[a.id] = a;
		}
	}
}
