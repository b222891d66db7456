// Stand-in for the game's server: per-user state and the answer to every path the game posts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace GameServer
{
	public class Mail { public int KEY, ITID, CNT, DT; public string FID = "", TXT = ""; }

	public class User
	{
		public string Id;
		public int SK;
		public int Coins = 3000, Orbs = 10, Fists = 5;
		public long FistDue;                          // epoch s of the next fist while Fists < 5
		public int[] ChrLevel = { 1, 0, 0 };          // 600-602
		public int[,] Equip = new int[3, 4], SkillLevel = new int[3, 4], SkillCount = new int[3, 4];
		public int[] Pet = { 1, -1, -1, -1, -1, -1 }; // 700-705: -1 locked, 0 unlocked, >= 1 owned
		public int[] Items = new int[7];              // stage items 510-516
		public int Chid = 600, Pid = 700;             // last character and pet played
		public int[] Best = new int[40], BestPass = new int[40]; // best score, best score with missions passed; -1 none
		public Dictionary<int, int[]> WeekBest = new Dictionary<int, int[]>();
		public DateTime AttendDay; public int AttendCount;
		public bool Tuto, Rev, Push = true;
		public List<Mail> Mails = new List<Mail>();
		public Dictionary<string, long> SentPunch = new Dictionary<string, long>(); // friend -> epoch s when a fist may be sent again
		public Dictionary<string, long> Invited = new Dictionary<string, long>();   // friend -> epoch s of the invite
		public int InvCnt;
		public HashSet<int> AchGot = new HashSet<int>();    // week*10 + slot
		public HashSet<int> WeekRwGot = new HashSet<int>(); // weeks whose ranking reward was paid
		public int GameKey, GameChid, LastFinishKey;
		public Dictionary<string, object> LastFinish;

		public User(string id) { Id = id; Array.Fill(Best, -1); Array.Fill(BestPass, -1); }
	}

	public partial class Server
	{
		public const int PunchGap = 3600, InviteGap = 30 * 86400, SkillMax = 20;
		/// <summary>Logins from an older client version (VR) are told to update.</summary>
		public Version MinVersion = new Version(1, 0, 1);
		public const string InvInfo = "3,5,10,20,30", InvItems = "300,3,100,5,510,3,100,10,100,20";
		static readonly int[] Attend = { 200, 500, 300, 2, 200, 1000, 510, 1, 100, 2, 300, 3, 100, 5 };
		static readonly int[] WeekBase = { 300, 100, 20000, 30, 10, 100000, 30, 3000, 3, 10, 10, 2, 2, 20, 10, 5, 3, 1, 3, 10, 10, 100, 500, 10, 10 };
		static readonly int[][] WeekRw = { new[] { 100, 10 }, new[] { 100, 5 }, new[] { 200, 3000 } }; // 1st, 2nd, 3rd

		/// <summary>Item table as in src/Data_Game.cs: id -> {ea, nowprice, price, upspirce, upepirce}.</summary>
		public static readonly Dictionary<int, int[]> Table = new Dictionary<int, int[]>();
		static Server()
		{
			int[] orbEa = { 10, 33, 110, 230, 620, 1250 }, coinEa = { 1000, 4800, 7200, 31200, 78000, 154000 }, coinPrice = { 5, 20, 30, 120, 300, 550 };
			int[] fistEa = { 5, 12, 48, 78, 140, 300 }, fistPrice = { 5, 10, 40, 60, 100, 200 };
			for (int i = 0; i < 6; i++)
			{
				Table[101 + i] = new[] { orbEa[i], 0, 0, 0, 0 };
				Table[201 + i] = new[] { coinEa[i], 0, coinPrice[i], 0, 0 };
				Table[301 + i] = new[] { fistEa[i], 0, fistPrice[i], 0, 0 };
			}
			int[] skill = { 500, 800, 600, 700 }, stageItem = { 300, 500, 400, 300, 600, 400, 500 };
			for (int i = 0; i < 4; i++) { Table[400 + i] = new[] { 1, 0, skill[i], 0, 0 }; Table[500 + i] = new[] { 1, 0, 1000, 500, 250 }; }
			for (int i = 0; i < 7; i++) Table[510 + i] = new[] { 1, 0, stageItem[i], 0, 0 };
			Table[599] = new[] { 1, 0, 1000, 0, 0 };
			int[] chr = { 0, 100, 150 }, petNow = { 0, 30, 50, 70, 90, 120 }, pet = { 0, 3000, 5000, 7000, 9000, 12000 };
			for (int i = 0; i < 3; i++) Table[600 + i] = new[] { 1, 0, chr[i], 1000, 500 };
			for (int i = 0; i < 6; i++) Table[700 + i] = new[] { 1, petNow[i], pet[i], 1000, 500 };
		}

		int nextMail = 1;
		/// <summary>Store purchase tokens already credited.</summary>
		public readonly HashSet<string> Receipts = new HashSet<string>();

		public long Now() => new DateTimeOffset(Clock()).ToUnixTimeSeconds();
		/// <summary>Week number: weeks since Monday 1970-01-05, by the server's local date.</summary>
		public int Week() => (int)(Clock().Date - new DateTime(1970, 1, 5)).TotalDays / 7;

		/// <summary>The user's state; a new user (first login) gets the starting values and welcome mails.</summary>
		public User UserOf(string id)
		{
			if (Users.TryGetValue(id, out User u)) return u;
			Users[id] = u = new User(id);
			foreach (int[] m in new[] { new[] { 300, 5 }, new[] { 100, 3 }, new[] { 200, 1000 } })
				u.Mails.Add(new Mail { KEY = nextMail++, ITID = m[0], CNT = m[1], DT = (int)Now() });
			return u;
		}

		static Dictionary<string, object> O(params object[] kv)
		{
			Dictionary<string, object> d = new Dictionary<string, object>();
			for (int i = 0; i + 1 < kv.Length; i += 2) d[(string)kv[i]] = kv[i + 1];
			return d;
		}
		static Dictionary<string, object> R(params object[] kv) { Dictionary<string, object> d = O(kv); d["RC"] = SUCCESS; return d; }
		static Dictionary<string, object> Err(int rc) => O("RC", rc);
		static bool Md5Ok(string text, string md5) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).Equals(md5, StringComparison.OrdinalIgnoreCase);
		static int Rand() => Random.Shared.Next(1, int.MaxValue);
		static int Chr(int chid) => Math.Clamp(chid - 600, 0, 2);
		static int Gap(int fists) => Math.Min(120 + 60 * fists, 360); // wait for the next fist, as menu_top counts it

		// A fist that falls due brings the count to n and starts the wait Gap(n) for the next one, as menu_top does.
		static void Refill(User u, long now)
		{
			while (u.Fists < 5 && now >= u.FistDue) { u.Fists++; u.FistDue += Gap(u.Fists); }
		}
		static int Pndt(User u, long now) => u.Fists < 5 ? (int)(u.FistDue - now) : 0;

		/// <summary>The shop block: ITID/ITCNT announce the item granted, totals after it.</summary>
		static Dictionary<string, object> Shop(User u, long now, int itid, int itcnt, params object[] kv)
		{
			Dictionary<string, object> d = R(kv);
			d["ITID"] = itid; d["ITCNT"] = itcnt; d["GD"] = u.Coins; d["BL"] = u.Orbs; d["PN"] = u.Fists; d["PNDT"] = Pndt(u, now);
			return d;
		}

		/// <summary>Adds an item as the client's Util_Game.Plus_GetItem does.</summary>
		static void Grant(User u, int chid, int id, int cnt)
		{
			int c = Chr(chid);
			if (id >= 100 && id <= 106) u.Orbs += cnt;
			else if (id >= 200 && id <= 206) u.Coins += cnt;
			else if (id >= 300 && id <= 306) u.Fists += cnt;
			else if (id >= 400 && id <= 403) { u.SkillCount[c, id - 400] += cnt; if (u.SkillLevel[c, id - 400] < SkillMax) u.SkillLevel[c, id - 400]++; }
			else if (id >= 500 && id <= 503) u.Equip[c, id - 500]++;
			else if (id >= 510 && id <= 516) u.Items[id - 510] += cnt;
			else if (id >= 600 && id <= 602) u.ChrLevel[id - 600]++;
			else if (id >= 700 && id <= 705) u.Pet[id - 700] = u.Pet[id - 700] < 0 ? 1 : u.Pet[id - 700] + 1;
		}

		static int Stars(int gn, int pt) => pt >= 8000 + 2000 * gn ? 3 : pt >= 4000 + 1000 * gn ? 2 : pt >= 2000 + 500 * gn ? 1 : 0;

		/// <summary>Stage missions of a week: {MID, VL, RWID, RWVL, MID2, VL2, RWID2, RWVL2}.</summary>
		public static int[] StageMissions(int wk, int gn)
		{
			Random r = new Random(wk * 100 + gn);
			int t0 = 100 + r.Next(14), t1 = 0;
			if (gn >= 3) do t1 = 100 + r.Next(14); while (t1 == t0 || t1 == 108 || t1 == 112);
			int g0 = Goal(t0, r);
			return t1 == 0 ? new[] { t0, g0, 200, 100 + 20 * gn, 0, 0, 0, 0 } : new[] { t0, g0, 200, 100 + 20 * gn, t1, Goal(t1, r), 510 + r.Next(6), 1 };
		}
		static int Goal(int type, Random r) => type switch
		{
			102 or 112 => 400 * r.Next(10, 20),
			103 => 5 * r.Next(3, 6),
			104 or 110 or 111 => r.Next(1, 4),
			105 => 100 * r.Next(10, 30),
			108 => 30 * r.Next(3, 10),
			109 => 5 * r.Next(2, 7),
			113 => r.Next(2, 6),
			_ => 10 * r.Next(3, 10),
		};

		/// <summary>The 5 weekly goals: {TID title 0-74, AID count type 200-224, VL, RWID, RWVL}.</summary>
		public static int[][] WeekGoals(int wk)
		{
			Random r = new Random(wk);
			int[] types = Enumerable.Range(0, 25).OrderBy(_ => r.Next()).Take(5).ToArray();
			int[] rwid = { 200, 100, 300, 200, 100 };
			return types.Select((t, i) =>
			{
				int tier = r.Next(3);
				return new[] { t * 3 + tier, 200 + t, WeekBase[t] * (tier + 1), rwid[i], (rwid[i] == 200 ? 1000 : 2) * (tier + 1) };
			}).ToArray();
		}

		int[] WeekBestOf(User u, int wk)
		{
			if (!u.WeekBest.TryGetValue(wk, out int[] b)) u.WeekBest[wk] = b = new int[40];
			return b;
		}

		/// <summary>Rows {FID, RK, CPT, CGN} for the ids that are users; CPT = sum of the week's best stage scores.</summary>
		List<object> Ranking(IEnumerable<string> ids, int wk, bool playedOnly)
		{
			var rows = ids.Distinct().Where(Users.ContainsKey).Select(id => Users[id])
				.Select(x => (x, pt: x.WeekBest.TryGetValue(wk, out int[] b) ? b.Sum(v => (long)v) : 0L))
				.Where(e => !playedOnly || e.pt > 0)
				.OrderByDescending(e => e.pt).ThenBy(e => e.x.Id, StringComparer.Ordinal).ToList();
			return rows.Select((e, i) =>
			{
				int cgn = Array.FindIndex(e.x.BestPass, p => p < 0);
				return (object)O("FID", e.x.Id, "RK", i + 1, "CPT", e.pt, "CGN", cgn < 0 ? 39 : cgn);
			}).ToList();
		}

		Dictionary<string, object> Handle(string path, Form f)
		{
			try { return Answer(path, f); }
			catch (Exception e) { Console.WriteLine(path + ": " + e.Message); return Err(UNKNOWN_ERROR); }
		}

		Dictionary<string, object> Answer(string path, Form f)
		{
			long now = Now();
			int wk = Week();
			switch (path)
			{
				case "/acc/notice":
					return R("MAIN", O("JOB", Notice.JOB, "TYP", Notice.TYP, "TX", Notice.TX), "NT", Notice.NT);
				case "/acc/kakaotkn":
					return f["ATKN"] != "" ? R("STATUS", 0) : Err(INVALID_KAKAO_TOKEN);
				case "/acc/login":
					return Login(f, now, wk);
			}
			if (!Users.TryGetValue(f["ID"], out User u) || f["SK"] != u.SK.ToString()) return Err(WRONG_SESSION_KEY);
			if (f.All("WK").Count > 0 && f.Int("WK") != wk) return Err(WRONG_WEEK);
			Refill(u, now);
			int chid = f.All("CHID").Count > 0 ? f.Int("CHID") : u.Chid;
			switch (path)
			{
				case "/acc/attRw":
				{
					bool grant = u.AttendDay != Clock().Date;
					if (grant) { u.AttendDay = Clock().Date; u.AttendCount++; }
					int day = Math.Max(u.AttendCount - 1, 0) % 7;
					if (grant) Grant(u, chid, Attend[day * 2], Attend[day * 2 + 1]);
					return R("ATDC", day, "ATRW", grant, "AT", Enumerable.Range(0, 7).Select(d => (object)O("DAY", d, "ID", Attend[d * 2], "CNT", Attend[d * 2 + 1])).ToList());
				}
				case "/fr/info":
					return R("F", f.All("FID").Where(Users.ContainsKey).Select(id =>
					{
						User x = Users[id];
						long due = u.SentPunch.TryGetValue(id, out long t) ? t : 0;
						return (object)O("FID", id, "CHID", x.Chid, "CLV", x.ChrLevel[Chr(x.Chid)], "PID", x.Pid, "PUSH", x.Push, "PNDT", (int)Math.Max(0, due - now));
					}).ToList());
				case "/acc/optPush":
					u.Push = f.Bool("PUSH");
					return R();
				case "/acc/withdraw":
					if (!Md5Ok(u.Id + "_WITHDRAW_SALT_A_" + f["NOW"] + "_WITHDRAW_SALT_B" + u.SK, f["MD5"])) return Err(UNKNOWN_ERROR);
					Users.Remove(u.Id);
					return R();
				case "/week/getWeek":
				{
					List<object> ms = Enumerable.Range(0, 40).Select(gn =>
					{
						int[] m = StageMissions(wk, gn);
						return (object)O("GN", gn, "MID", m[0], "VL", m[1], "RWID", m[2], "RWVL", m[3], "MID2", m[4], "VL2", m[5], "RWID2", m[6], "RWVL2", m[7]);
					}).ToList();
					List<object> ac = WeekGoals(wk).Select((g, i) => (object)O("AIDX", i, "TID", g[0], "AID", g[1], "VL", g[2], "RWID", g[3], "RWVL", g[4])).ToList();
					return R("MS", ms, "AC", ac);
				}
				case "/acc/achRw":
				{
					int slot = f.Int("AIDX");
					if (slot < 0 || slot > 4) return Err(UNKNOWN_ERROR);
					if (!u.AchGot.Add(wk * 10 + slot)) return Shop(u, now, 0, 0, "WK", wk, "GOT", true);
					int[] g = WeekGoals(wk)[slot];
					Grant(u, chid, g[3], g[4]);
					return Shop(u, now, g[3], g[4], "WK", wk, "GOT", false);
				}
				case "/rank/total":
					return R("WK", wk, "F", Ranking(f.All("FID").Append(u.Id), wk, false));
				case "/rank/weekRw":
				{
					List<object> rows = Ranking(f.All("FID").Append(u.Id), wk - 1, true);
					int rank = rows.FindIndex(o => (string)((Dictionary<string, object>)o)["FID"] == u.Id);
					bool got = u.WeekRwGot.Contains(wk - 1);
					int itid = 0, itcnt = 0;
					if (!got && rank >= 0 && rank < WeekRw.Length)
					{
						u.WeekRwGot.Add(wk - 1);
						itid = WeekRw[rank][0]; itcnt = WeekRw[rank][1];
						Grant(u, chid, itid, itcnt);
					}
					List<object> rw = WeekRw.Select((w, i) => (object)O("IDX", i, "ITID", w[0], "ITCNT", w[1])).ToList();
					return Shop(u, now, itid, itcnt, "WK", wk, "GOT", got, "F", rows, "RW", rw);
				}
				case "/fr/inv":
				{
					if (!Md5Ok(u.Id + "_INVITE_SALT_A_" + u.SK + "_INVITE_SALT_B" + f["INVCNT"], f["MD5"])) return Err(UNKNOWN_ERROR);
					u.InvCnt++;
					u.Invited[f["FID"]] = now;
					u.Fists++;
					int tier = Array.IndexOf(InvInfo.Split(',').Select(int.Parse).ToArray(), u.InvCnt);
					int[] items = InvItems.Split(',').Select(int.Parse).ToArray();
					int itid = tier < 0 ? 0 : items[tier * 2], itcnt = tier < 0 ? 0 : items[tier * 2 + 1];
					Grant(u, chid, itid, itcnt);
					return Shop(u, now, itid, itcnt, "NOW", (int)now, "INVCNT", u.InvCnt, "INVRIDX", tier);
				}
				case "/fr/invList":
					return R("F", u.Invited.Where(e => e.Value + InviteGap > now).Select(e => (object)O("FID", e.Key, "IDT", (int)(e.Value + InviteGap - now))).ToList());
				case "/mail/list":
					return R("M", u.Mails.Select(m => (object)O("KEY", m.KEY, "FID", m.FID, "TXT", m.TXT, "ITID", m.ITID, "CNT", m.CNT, "DT", m.DT)).ToList());
				case "/mail/recv":
				{
					Mail m = u.Mails.Find(x => x.KEY.ToString() == f["KEY"]);
					if (m == null) return Err(DELETED_MAIL);
					u.Mails.Remove(m);
					Grant(u, chid, m.ITID, m.CNT);
					return Shop(u, now, m.ITID, m.CNT);
				}
				case "/mail/punch":
				{
					string fid = f["FID"];
					if (u.SentPunch.TryGetValue(fid, out long due) && due > now) return R("SUC", 0, "DT", (int)due);
					u.SentPunch[fid] = now + PunchGap;
					if (Users.TryGetValue(fid, out User x)) x.Mails.Add(new Mail { KEY = nextMail++, FID = u.Id, ITID = 300, CNT = 1, DT = (int)now });
					return R("SUC", 1, "DT", (int)(now + PunchGap));
				}
				case "/shop/buy":
					return Buy(u, f, now, chid);
				case "/shop/buyGoogleProd":
					return BuyStore(u, f["PURCHASE"], now, chid);
				case "/acc/tutoRw":
					// Granted once; a resend names the same reward without paying it again.
					if (!u.Tuto) { u.Tuto = true; Grant(u, chid, 100, 5); }
					return Shop(u, now, 100, 5);
				case "/acc/revRw":
					if (u.Rev) return Shop(u, now, 0, 0);
					u.Rev = true;
					Grant(u, chid, 100, 3);
					return Shop(u, now, 100, 3);
				case "/play/start":
					if (u.Fists <= 0) return Err(CANNOT_START_NO_PUNCH);
					u.Fists--;
					if (u.Fists == 4) u.FistDue = now + Gap(4);
					u.GameKey = Rand();
					u.GameChid = u.Chid = chid;
					u.Pid = f.Int("PID");
					return R("WK", wk, "PK", u.GameKey, "PN", u.Fists, "PNDT", Pndt(u, now));
				case "/play/finish":
					return Finish(u, f, now, wk);
			}
			return Err(UNKNOWN_ERROR);
		}

		Dictionary<string, object> Login(Form f, long now, int wk)
		{
			string id = f["ID"];
			if (!Md5Ok(id + "_LOGIN_SALT_A_" + f["NOW"] + "_LOGIN_SALT_B", f["MD5"])) return Err(UNKNOWN_ERROR);
			User u = UserOf(id);
			u.SK = Rand();
			Refill(u, now);
			List<object> g = Enumerable.Range(0, 40).Where(i => u.Best[i] >= 0)
				.Select(i => (object)O("GN", i, "PT", u.BestPass[i] >= 0 ? u.BestPass[i] : u.Best[i], "RW", u.BestPass[i] >= 0)).ToList();
			List<object> ch = Enumerable.Range(0, 3).Select(c => (object)O("ID", 600 + c, "LV", u.ChrLevel[c],
				"EQ", Enumerable.Range(0, 4).Select(j => (object)O("ID", 500 + j, "LV", u.Equip[c, j])).ToList(),
				"SKL", Enumerable.Range(0, 4).Select(j => (object)O("ID", 400 + j, "LV", u.SkillLevel[c, j], "CNT", u.SkillCount[c, j])).ToList())).ToList();
			// Locked pets are left out: the client applies these rows after the pets it unlocked itself.
			List<object> pet = Enumerable.Range(0, 6).Where(i => u.Pet[i] >= 0).Select(i => (object)O("ID", 700 + i, "LV", u.Pet[i])).ToList();
			List<object> it = Enumerable.Range(0, 7).Select(i => (object)O("ID", 510 + i, "CNT", u.Items[i])).ToList();
			int[] tiers = InvInfo.Split(',').Select(int.Parse).ToArray();
			List<int> ridx = Enumerable.Range(0, tiers.Length).Where(i => u.InvCnt >= tiers[i]).ToList();
			bool update = Version.TryParse(f["VR"], out Version v) && v < MinVersion;
			int wkdt = (int)(new DateTime(1970, 1, 5).AddDays((wk + 1) * 7) - Clock()).TotalSeconds;
			return R("SK", u.SK, "NOW", (int)now, "VR", update, "WK", wk, "WKDT", wkdt, "GD", u.Coins, "BL", u.Orbs, "PN", u.Fists, "PNDT", Pndt(u, now),
				"G", g, "CH", ch, "PET", pet, "IT", it, "INV", O("CNT", u.InvCnt, "RIDX", ridx, "INFO", InvInfo, "ITINFO", InvItems),
				"ATRW", u.AttendDay != Clock().Date, "TUTO", u.Tuto, "REV", u.Rev, "PNABLE", true, "MAILCNT", u.Mails.Count, "PUSH", u.Push);
		}

		Dictionary<string, object> Buy(User u, Form f, long now, int chid)
		{
			int id = f.Int("ITID"), c = Chr(chid), cost;
			bool orbs = false;
			if (id >= 201 && id <= 206 || id >= 301 && id <= 306) { orbs = true; cost = Table[id][2]; }
			else if (id >= 400 && id <= 403 || id >= 510 && id <= 516) cost = Table[id][2];
			else if (id >= 500 && id <= 503) cost = Price(id, u.Equip[c, id - 500]);
			else if (id >= 600 && id <= 602) { orbs = u.ChrLevel[id - 600] < 1; cost = Price(id, u.ChrLevel[id - 600]); }
			else if (id >= 700 && id <= 705)
			{
				// A locked pet is unlocked at once for orbs (INST); one the client unlocked itself is bought for coins.
				int lv = u.Pet[id - 700];
				orbs = lv < 0 && f.Bool("INST");
				cost = orbs ? Table[id][1] : Price(id, Math.Max(lv, 0));
			}
			else return Err(UNKNOWN_ERROR);
			if (f.Int("DC") > 0) cost = cost * (100 - f.Int("DC")) / 100 / 10 * 10;
			if ((orbs ? u.Orbs : u.Coins) < cost) return Err(NOT_ENOUGH_MONEY);
			if (orbs) u.Orbs -= cost; else u.Coins -= cost;
			int cnt = id >= 201 && id <= 206 || id >= 301 && id <= 306 ? Table[id][0] : 1;
			Grant(u, chid, id, cnt);
			return Shop(u, now, id, cnt);
		}
		// First buy at the price, then upspirce + upepirce * level.
		static int Price(int id, int level) => level < 1 ? Table[id][2] : Table[id][3] + Table[id][4] * level;

		/// <summary>Store purchase: productId ending _01.._06 = orb pack 101-106; each purchaseToken is paid once.</summary>
		Dictionary<string, object> BuyStore(User u, string purchase, long now, int chid)
		{
			string product = "", token = purchase;
			try
			{
				using JsonDocument doc = JsonDocument.Parse(purchase);
				if (doc.RootElement.TryGetProperty("productId", out JsonElement p)) product = p.GetString() ?? "";
				if (doc.RootElement.TryGetProperty("purchaseToken", out JsonElement t)) token = t.GetString() ?? purchase;
			}
			catch (JsonException) { }
			int us = product.LastIndexOf('_');
			if (us < 0 || !int.TryParse(product.Substring(us + 1), out int n) || n < 1 || n > 6) return Err(UNKNOWN_ERROR);
			int id = 100 + n;
			if (Receipts.Add(token)) Grant(u, chid, id, Table[id][0]);
			return Shop(u, now, id, Table[id][0]);
		}

		Dictionary<string, object> Finish(User u, Form f, long now, int wk)
		{
			int pk = f.Int("PK");
			if (pk != 0 && pk == u.LastFinishKey) return u.LastFinish; // a resend of a finish already applied
			if (pk == 0 || pk != u.GameKey || !Md5Ok(u.Id + "_FINISH_SALT_A_" + pk + "_FINISH_SALT_B", f["MD5"])) return Err(WRONG_GAME);
			int gn = f.Int("GN"), pt = f.Int("PT"), c = Chr(u.GameChid);
			bool rw = f.Bool("RW"), first = rw && u.BestPass[gn] < 0;
			int star = rw ? Stars(gn, pt) : 0, oldStar = u.BestPass[gn] >= 0 ? Stars(gn, u.BestPass[gn]) : 0;
			// Items used in the run (the client already took them off) and the paid revival (599, not yet paid).
			List<string> ids = f.All("ITID"), cnts = f.All("ITCNT");
			for (int i = 0; i < ids.Count && i < cnts.Count; i++)
			{
				int id = int.Parse(ids[i]), n = int.Parse(cnts[i]);
				if (id == 599) u.Coins = Math.Max(0, u.Coins - Table[599][2] * n);
				else if (id >= 510 && id <= 516) u.Items[id - 510] = Math.Max(0, u.Items[id - 510] - n);
				else if (id >= 400 && id <= 403) u.SkillCount[c, id - 400] = Math.Max(0, u.SkillCount[c, id - 400] - n);
			}
			u.Coins += f.Int("GD");
			u.Orbs += f.Int("BL");
			// Mission rewards on the stage's first clear.
			int[] m = StageMissions(wk, gn);
			int r0 = 0, r0c = 0, r1 = 0, r1c = 0;
			if (first && m[0] != 0) { r0 = m[2]; r0c = m[3]; Grant(u, u.GameChid, r0, r0c); }
			if (first && m[4] != 0) { r1 = m[6]; r1c = m[7]; Grant(u, u.GameChid, r1, r1c); }
			// 100 coins per star not had before, one orb for the first 3 stars.
			int srwgd = Math.Max(0, star - oldStar) * 100, srwbl = star == 3 && oldStar < 3 ? 1 : 0;
			u.Coins += srwgd;
			u.Orbs += srwbl;
			// Gate reward on the first clear of every 10th stage.
			int gate = -1, gid = 0, gcnt = 0;
			if (first && (gn + 1) % 10 == 0) { gate = gn + 1; gid = 100; gcnt = (gn + 1) / 2; Grant(u, u.GameChid, gid, gcnt); }
			u.Best[gn] = Math.Max(u.Best[gn], pt);
			if (rw) u.BestPass[gn] = Math.Max(u.BestPass[gn], pt);
			int[] wb = WeekBestOf(u, wk);
			wb[gn] = Math.Max(wb[gn], pt);
			u.GameKey = 0;
			u.LastFinishKey = pk;
			return u.LastFinish = R("WK", wk, "RW", first, "RWIT0ID", r0, "RWIT0CNT", r0c, "RWIT1ID", r1, "RWIT1CNT", r1c, "ST", star,
				"SRWGD", srwgd, "SRWBL", srwbl, "LASTGATE", gate, "GRWITID", gid, "GRWITCNT", gcnt,
				"GD", u.Coins, "BL", u.Orbs, "PN", u.Fists, "PNDT", Pndt(u, now));
		}
	}
}
