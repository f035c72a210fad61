// Stand-in for UnityEngine.WWW and WWWForm: real HTTP requests (HttpClient), run in the background.
// The game's servers are reached through ServerSetting; with no setting a request fails at once.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	// Maps the server addresses the game names to this machine. Environment variable GAME_SERVER
	// ("host:port"): every http(s) URL goes to http://GAME_SERVER with the same path and query.
	// Unset: nothing leaves the machine.
	public static class ServerSetting
	{
		public const string Variable = "GAME_SERVER";

		static string Server { get { return Environment.GetEnvironmentVariable(Variable); } }

		// Runs when the engine stand-in is loaded, before any game code can make a request.
#pragma warning disable CA2255
		[ModuleInitializer]
		internal static void Initialize() { Apply(); }
#pragma warning restore CA2255

		// Points System.Net's own requests (HttpWebRequest) through the local server as a proxy,
		// or, with no setting, through a closed local port so that they fail at once.
		public static void Apply()
		{
			string server = Server;
			WebRequest.DefaultWebProxy = new WebProxy(string.IsNullOrEmpty(server) ? "http://127.0.0.1:9" : "http://" + server);
		}

		// The address to call instead of url, or null when there is no setting.
		public static string Map(string url)
		{
			string server = Server;
			Uri uri;
			if (string.IsNullOrEmpty(server) || !Uri.TryCreate(url, UriKind.Absolute, out uri)) return null;
			if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps) return null;
			return "http://" + server + uri.PathAndQuery;
		}
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(30) };

		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		volatile bool done;
		string failure;
		byte[] body = new byte[0];

		public WWW(string url) : this(url, null, null) { }

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			string target = ServerSetting.Map(url);
			if (target == null)
			{
				failure = "offline: no " + ServerSetting.Variable + " setting";
				done = true;
				return;
			}
			HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, target);
			if (postData != null)
			{
				request.Content = new ByteArrayContent(postData);
				request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
			}
			if (headers != null)
			{
				foreach (KeyValuePair<string, string> header in headers)
				{
					if (request.Content != null && header.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
					{
						request.Content.Headers.Remove(header.Key);
						request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
					}
					else request.Headers.TryAddWithoutValidation(header.Key, header.Value);
				}
			}
			Task.Run(() => Send(request));
		}

		async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await client.SendAsync(request, cancel.Token))
				{
					body = await response.Content.ReadAsByteArrayAsync(cancel.Token);
					if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
			finally
			{
				done = true;
			}
		}

		public bool isDone { get { return done; } }
		public string error { get { return done ? failure : null; } }
		public byte[] bytes { get { return done ? body : new byte[0]; } }
		public string text { get { return done ? Encoding.UTF8.GetString(body).TrimStart('\uFEFF') : ""; } }

		public Texture2D texture
		{
			get
			{
				Texture2D result = new Texture2D(2, 2);
				result.LoadImage(bytes);
				return result;
			}
		}

		public void Dispose() { cancel.Cancel(); }
	}

	public class WWWForm
	{
		readonly StringBuilder fields = new StringBuilder();

		public void AddField(string fieldName, string value)
		{
			if (fields.Length > 0) fields.Append('&');
			fields.Append(WebUtility.UrlEncode(fieldName)).Append('=').Append(WebUtility.UrlEncode(value));
		}

		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

		public byte[] data { get { return Encoding.UTF8.GetBytes(fields.ToString()); } }

		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}
	}
}
