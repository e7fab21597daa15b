// Plain stand-in of Unity's engine API (UnityEngine): WWW as a real HTTP request; GAME_SERVER_URL redirects it to this machine.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		volatile bool m_done;
		Task m_task;
		byte[] m_bytes = new byte[0];

		public string url { get; private set; }
		// Waits up to 1 s for a reply in flight, so a host stepping frames sees a local server's reply on the next frame.
		public bool isDone { get { if (!m_done) m_task.Wait(1000); return m_done; } }
		public string error { get; private set; }
		public string text { get { return Encoding.UTF8.GetString(m_bytes); } }

		public WWW(string url, byte[] postData) : this(url, postData, null) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, Redirect(url));
			if (postData != null)
			{
				request.Content = new ByteArrayContent(postData);
				request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
			}
			if (headers != null)
				foreach (KeyValuePair<string, string> h in headers)
					if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
					{
						request.Content.Headers.Remove(h.Key);
						request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
			m_task = Task.Run(() => Send(request));
		}

		async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await s_client.SendAsync(request))
				{
					m_bytes = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode)
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
			m_done = true;
		}

		// With GAME_SERVER_URL set, the request goes to its scheme, host and port, keeping the path and query.
		static Uri Redirect(string url)
		{
			Uri uri = new Uri(url);
			string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			if (string.IsNullOrEmpty(server)) return uri;
			Uri to = new Uri(server);
			return new UriBuilder(uri) { Scheme = to.Scheme, Host = to.Host, Port = to.Port }.Uri;
		}

		// As Unity escapes: UTF-8, space as '+', reserved and non-printable bytes as upper-case %XX.
		public static string EscapeURL(string s)
		{
			const string forbidden = "@&;:<>=?\"'/\\!#%+$,{}|^[]`";
			StringBuilder sb = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(s))
			{
				if (b == ' ') sb.Append('+');
				else if (b < 32 || b > 126 || forbidden.IndexOf((char)b) >= 0) sb.Append('%').Append(b.ToString("X2"));
				else sb.Append((char)b);
			}
			return sb.ToString();
		}
	}
}
