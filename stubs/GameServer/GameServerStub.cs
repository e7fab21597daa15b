// Plain stand-in of the game's server: the twelve SHURL paths on http://127.0.0.1:PORT/, form posts in, JSON replies out.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
	public class GameServerStub : IDisposable
	{
		// SHStatus.statusSuccess; any other status is a failure
		public const int StatusSuccess = 1;
		public const int StatusFailure = 2;
		// SHTypeIapVerify values of the receipt check
		public const int VerifyValid = 1;
		public const int VerifyInvalid = 2;

		public bool NeedUpdate;
		public bool ForceUpdate;
		public string DownloadURL = "http://127.0.0.1/download";
		// the next request on any path gets a failure reply
		public bool FailNext;
		// path + posted form fields, in arrival order
		public readonly List<KeyValuePair<string, Dictionary<string, string>>> Requests = new List<KeyValuePair<string, Dictionary<string, string>>>();

		public int Port { get; private set; }
		public string Url { get { return "http://127.0.0.1:" + Port; } }

		HttpListener listener;
		Thread thread;
		readonly Dictionary<string, ulong> uids = new Dictionary<string, ulong>();
		readonly List<string> asked = new List<string>();
		readonly List<string> given = new List<string>();
		ulong nextUID = 10001;
		int sessions;

		public static GameServerStub Start(int port = 0)
		{
			GameServerStub s = new GameServerStub();
			for (int i = 0; ; i++)
			{
				s.Port = port != 0 ? port : FreePort();
				s.listener = new HttpListener();
				s.listener.Prefixes.Add(s.Url + "/");
				try
				{
					s.listener.Start();
					break;
				}
				catch (HttpListenerException)
				{
					s.listener.Close();
					if (port != 0 || i >= 5) throw;
				}
			}
			s.thread = new Thread(s.Serve) { IsBackground = true, Name = "GameServerStub" };
			s.thread.Start();
			return s;
		}

		static int FreePort()
		{
			TcpListener t = new TcpListener(IPAddress.Loopback, 0);
			t.Start();
			int port = ((IPEndPoint)t.LocalEndpoint).Port;
			t.Stop();
			return port;
		}

		public void Stop()
		{
			if (listener == null) return;
			listener.Close();
			listener = null;
			thread.Join(1000);
		}

		public void Dispose()
		{
			Stop();
		}

		void Serve()
		{
			HttpListener l = listener;
			while (true)
			{
				HttpListenerContext ctx;
				try
				{
					ctx = l.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				try
				{
					Handle(ctx);
				}
				catch (Exception)
				{
					try { ctx.Response.StatusCode = 500; } catch (Exception) { }
				}
				// stopped mid-request: the response is gone
				try { ctx.Response.Close(); } catch (Exception) { }
			}
		}

		void Handle(HttpListenerContext ctx)
		{
			string path = ctx.Request.Url.AbsolutePath;
			string body;
			using (StreamReader r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
				body = r.ReadToEnd();
			Dictionary<string, string> form = ParseForm(body);
			lock (Requests) Requests.Add(new KeyValuePair<string, Dictionary<string, string>>(path, form));
			Dictionary<string, object> reply;
			lock (uids) reply = Reply(path, form);
			if (reply == null)
			{
				ctx.Response.StatusCode = 404;
				reply = Result(StatusFailure, "unknown path " + path);
			}
			byte[] bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(reply));
			ctx.Response.ContentType = "application/json; charset=utf-8";
			ctx.Response.ContentLength64 = bytes.Length;
			ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
		}

		public static Dictionary<string, string> ParseForm(string body)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = pair.IndexOf('=');
				string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
				form[key] = eq < 0 ? string.Empty : WebUtility.UrlDecode(pair.Substring(eq + 1));
			}
			return form;
		}

		Dictionary<string, object> Reply(string path, Dictionary<string, string> f)
		{
			if (Array.IndexOf(Paths, path) < 0) return null;
			if (FailNext)
			{
				FailNext = false;
				return Result(StatusFailure, "failure");
			}
			Dictionary<string, object> r = Result(StatusSuccess, string.Empty);
			List<string> ids;
			switch (path)
			{
				case "/user/login/v1.0":
					string device = Get(f, "deviceid") != string.Empty ? Get(f, "deviceid") : Get(f, "mac");
					r["bUnderMaintain"] = false;
					r["secondsPerLife"] = 1800;
					r["sessionID"] = "session" + (++sessions);
					r["game"] = Game(device == string.Empty ? nextUID++ : UID("device:" + device), Get(f, "nickname"));
					r["version"] = new Dictionary<string, object> { { "bNeedUpdate", NeedUpdate }, { "bForceUpdate", ForceUpdate }, { "downloadURL", DownloadURL } };
					foreach (string key in new string[] { "chartboost", "ad", "stage", "tapjoy", "user" })
						r[key] = new Dictionary<string, object>();
					break;
				case "/user/iospush/create/v1.0":
					if (Get(f, "token") == string.Empty) r = Result(StatusFailure, "no token");
					break;
				case "/friend/bind/facebook/v1.0":
					ulong uid;
					ulong.TryParse(Get(f, "userid"), out uid);
					r["game"] = Game(uid, Get(f, "nickname"));
					r["friends"] = Friends(Ids(Get(f, "fbuids")));
					break;
				case "/friend/asklife/v1.0":
					AddNew(asked, Ids(Get(f, "fbuids")));
					break;
				case "/friend/asklife/received/v1.0":
					r["friends"] = Friends(asked);
					break;
				case "/friend/givelife/v1.0":
					AddNew(given, Ids(Get(f, "fuids")));
					break;
				case "/friend/givelife/list/v1.0":
					r["friends"] = Friends(given);
					break;
				case "/friend/givelife/accept/v1.0":
					ids = Ids(Get(f, "fuids"));
					given.RemoveAll(ids.Contains);
					r["lives"] = ids.Count;
					break;
				case "/ranking/level/friend/v1.0":
					r["me"] = new Dictionary<string, object>();
					r["within100"] = new object[0];
					r["bMore"] = false;
					break;
				case "/goods/androidverify/v1.0":
					// receipt rule: valid when non-empty and not starting with "bad"
					string receipt = Get(f, "receiptdata");
					r["result"] = receipt != string.Empty && !receipt.StartsWith("bad", StringComparison.Ordinal) ? VerifyValid : VerifyInvalid;
					break;
			}
			return r;
		}

		static readonly string[] Paths = { "/user/login/v1.0", "/friend/asklife/v1.0", "/friend/asklife/received/v1.0", "/friend/givelife/v1.0",
			"/friend/givelife/list/v1.0", "/friend/givelife/accept/v1.0", "/friend/fblife/v1.0", "/friend/bind/facebook/v1.0",
			"/ranking/upload/levelscore/v1.0", "/ranking/level/friend/v1.0", "/goods/androidverify/v1.0", "/user/iospush/create/v1.0" };

		static Dictionary<string, object> Result(int status, string message)
		{
			return new Dictionary<string, object> { { "status", status }, { "message", message } };
		}

		static string Get(Dictionary<string, string> f, string key)
		{
			string v;
			return f.TryGetValue(key, out v) && v != null ? v : string.Empty;
		}

		ulong UID(string key)
		{
			ulong uid;
			if (!uids.TryGetValue(key, out uid))
			{
				uid = nextUID++;
				uids[key] = uid;
			}
			return uid;
		}

		static Dictionary<string, object> Game(ulong uid, string nick)
		{
			return new Dictionary<string, object> { { "UID", uid }, { "Nick", nick }, { "Coins", 0UL }, { "Gems", 0UL } };
		}

		// a friend's id is its UID when numeric, else a UID kept for that id
		List<object> Friends(List<string> ids)
		{
			List<object> list = new List<object>();
			foreach (string id in ids)
			{
				ulong uid;
				list.Add(Game(ulong.TryParse(id, out uid) ? uid : UID("friend:" + id), "Friend " + id));
			}
			return list;
		}

		// "[\"a\",\"b\"]", "[1,2]" or "a,b"
		static List<string> Ids(string text)
		{
			List<string> ids = new List<string>();
			foreach (string s in text.Trim('[', ']', ' ').Split(','))
			{
				string id = s.Trim(' ', '"');
				if (id != string.Empty && !ids.Contains(id)) ids.Add(id);
			}
			return ids;
		}

		static void AddNew(List<string> list, List<string> ids)
		{
			foreach (string id in ids)
				if (!list.Contains(id)) list.Add(id);
		}
	}
}
