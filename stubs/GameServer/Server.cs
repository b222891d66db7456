// Stand-in for the game's server: HTTP on 127.0.0.1, one JSON object per reply, state in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
	/// <summary>What /acc/notice answers: MAIN (JOB true = maintenance) and the NT pages.</summary>
	public class Notice
	{
		public bool JOB;
		public int TYP;
		public string TX = "";
		public List<Dictionary<string, object>> NT = new List<Dictionary<string, object>>();
	}

	public partial class Server
	{
		// RC numbers, the same as the client's RC_RESPONSE.
		public const int SUCCESS = 0, UNKNOWN_ERROR = 1, WRONG_SESSION_KEY = 100, WRONG_WEEK = 101,
			CANNOT_START_NO_PUNCH = 102, NOT_ENOUGH_MONEY = 103, WRONG_GAME = 104, INVALID_KAKAO_TOKEN = 105, DELETED_MAIL = 106;

		/// <summary>Per user id state. Lock the server object while reading it from another thread.</summary>
		public readonly Dictionary<string, User> Users = new Dictionary<string, User>();
		/// <summary>Answer of /acc/notice; set JOB true for maintenance.</summary>
		public Notice Notice = new Notice();
		/// <summary>Paths (e.g. "/play/start") that get no answer at all, for timeout tests.</summary>
		public readonly HashSet<string> Hang = new HashSet<string>();
		/// <summary>Paths answered with this RC instead, for error tests.</summary>
		public readonly Dictionary<string, int> Refuse = new Dictionary<string, int>();
		/// <summary>Every path received, in order (hung ones too).</summary>
		public readonly List<string> Paths = new List<string>();
		/// <summary>The server's clock (local time); tests may move it.</summary>
		public Func<DateTime> Clock = () => DateTime.Now;

		HttpListener listener;
		readonly List<HttpListenerContext> hung = new List<HttpListenerContext>();

		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
			Server server = new Server();
			server.Start(port);
			Console.WriteLine("Game server stand-in on http://127.0.0.1:" + port + "/ (Ctrl+C stops)");
			ManualResetEvent done = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
			done.WaitOne();
			server.Stop();
		}

		public void Start(int port)
		{
			listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Task.Run(Loop);
		}

		public void Stop()
		{
			HttpListener l = listener;
			listener = null;
			lock (hung)
			{
				foreach (HttpListenerContext c in hung) c.Response.Abort();
				hung.Clear();
			}
			l?.Close();
		}

		async Task Loop()
		{
			HttpListener l = listener;
			while (l != null && l.IsListening)
			{
				HttpListenerContext ctx;
				try { ctx = await l.GetContextAsync(); }
				catch { break; }
				try { Serve(ctx); }
				catch (Exception e) { Console.WriteLine(e); try { ctx.Response.Abort(); } catch { } }
			}
		}

		void Serve(HttpListenerContext ctx)
		{
			// The game keeps its own URL path: its first segment and its extension are dropped.
			string path = ctx.Request.Url.AbsolutePath;
			int k = path.IndexOf('/', 1);
			if (k > 0) path = path.Substring(k);
			int dot = path.LastIndexOf('.');
			if (dot > 0) path = path.Substring(0, dot);

			string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
			Form form = new Form(ctx.Request.Url.Query.TrimStart('?') + "&" + body);

			Dictionary<string, object> reply;
			lock (this)
			{
				Paths.Add(path);
				if (Hang.Contains(path))
				{
					lock (hung) hung.Add(ctx);
					return;
				}
				reply = Refuse.TryGetValue(path, out int rc) ? Err(rc) : Handle(path, form);
			}
			byte[] bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(reply));
			ctx.Response.StatusCode = 200;
			ctx.Response.ContentType = "application/json; charset=utf-8";
			ctx.Response.ContentLength64 = bytes.Length;
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
			ctx.Response.Close();
		}
	}

	/// <summary>An x-www-form-urlencoded body; a field may repeat (FID, ITID, ITCNT).</summary>
	public class Form
	{
		readonly Dictionary<string, List<string>> fields = new Dictionary<string, List<string>>();

		public Form(string text)
		{
			foreach (string pair in text.Split('&'))
			{
				if (pair.Length == 0) continue;
				int eq = pair.IndexOf('=');
				string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
				string value = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
				if (!fields.TryGetValue(key, out List<string> list)) fields[key] = list = new List<string>();
				list.Add(value);
			}
		}

		public string this[string key] => fields.TryGetValue(key, out List<string> l) ? l[0] : "";
		public List<string> All(string key) => fields.TryGetValue(key, out List<string> l) ? l : new List<string>();
		public int Int(string key) => int.TryParse(this[key], out int v) ? v : 0;
		public bool Bool(string key) => this[key].Equals("True", StringComparison.OrdinalIgnoreCase);
	}
}
