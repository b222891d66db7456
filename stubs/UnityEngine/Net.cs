// Stand-in for the Unity engine's WWW and WWWForm: real HTTP through System.Net.Http, pointed at GAME_SERVER.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value)
		{
			if (value == null) throw new ArgumentNullException("value"); // as Unity's UTF-8 encoding of the value
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
		internal static readonly List<WWW> inflight = new List<WWW>();
		internal Task task;
		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		volatile bool done;
		byte[] body;
		string err;
		Texture2D tex;

		readonly string url;
		public WWW(string url) : this(url, (WWWForm)null) { }
		// POST (urlencoded UTF-8) when a form is given, GET otherwise.
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			lock (inflight) inflight.Add(this);
			task = Send(form);
		}

		// GAME_SERVER replaces scheme://host:port; path and query stay.
		static string Redirect(string url)
		{
			string server = Environment.GetEnvironmentVariable("GAME_SERVER");
			if (string.IsNullOrEmpty(server)) return url;
			Uri u;
			if (!Uri.TryCreate(url, UriKind.Absolute, out u)) return url;
			// Unlike Unity, which requests the URL as given, this stub sends every absolute URL to
			// the host in GAME_SERVER when that variable is set, keeping only the path and query.
			return server.TrimEnd('/') + u.PathAndQuery;
		}

		async Task Send(WWWForm form)
		{
			try
			{
				HttpRequestMessage req = new HttpRequestMessage(form != null ? HttpMethod.Post : HttpMethod.Get, Redirect(url));
				if (form != null) req.Content = new FormUrlEncodedContent(form.fields);
				using (HttpResponseMessage res = await http.SendAsync(req, cancel.Token).ConfigureAwait(false))
				{
					body = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if ((int)res.StatusCode >= 400) err = (int)res.StatusCode + " " + res.ReasonPhrase;
				}
			}
			catch (Exception e) { err = e.Message; body = new byte[0]; }
			finally { done = true; lock (inflight) inflight.Remove(this); }
		}

		public bool isDone { get { return done; } }
		public string error { get { return done ? err : null; } }
		public string text
		{
			get
			{
				if (!done || body == null) return "";
				using (StreamReader r = new StreamReader(new MemoryStream(body), System.Text.Encoding.UTF8, true)) return r.ReadToEnd();
			}
		}
		public Texture2D texture
		{
			get
			{
				// Any non-empty body gives a blank Texture2D here, with no image decoded, unlike
				// Unity, which builds the texture from the downloaded image bytes.
				if (tex == null && done && body != null && body.Length > 0) tex = new Texture2D();
				return tex;
			}
		}
		public void Dispose()
		{
			if (!done) { cancel.Cancel(); err = "aborted"; }
		}

		// Real-time wait (up to seconds) for every request in flight.
		internal static void WaitInflight(float seconds)
		{
			Task[] tasks;
			lock (inflight) tasks = inflight.ConvertAll(w => w.task).ToArray();
			if (tasks.Length > 0) Task.WaitAll(tasks, TimeSpan.FromSeconds(seconds));
		}
	}
}
