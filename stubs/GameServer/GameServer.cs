// Stand-in for the game's servers: the game server (http://203.0.113.10:8080/ and http://203.0.113.10/:
// billing orders and receipt checks, scores and rankings, app-ad state, update news and notices),
// the push server (push.example/PushService.aspx) and the localisation server (l10n.example).
// A plain HTTP/1.1 server on 127.0.0.1 that takes both plain requests (GET /path) and proxy
// requests (POST http://host/path), one request a connection. State is kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Encription;

public class GameServer
{
	// An app ad the server holds for one Category ("gunzombie.Google").
	public class AppAd
	{
		public string Id = string.Empty;
		public string Url = string.Empty;
		public string Item = string.Empty;
		public string ItemName = string.Empty;
		public bool Sound;
	}

	class Entry
	{
		public string Guid;
		public string Nick;
		public long Score;
	}

	const int TOP_COUNT = 10;
	const int MY_UP_COUNT = 6;
	const int MY_DOWN_COUNT = 3;

	// Files served as they are, by path without the leading '/' (images/ADGoogle.png,
	// noticeGoogleADText.xml, notice/noticeGoogle.png, notice/noticeGoogle.txt, ...). Empty at start.
	public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
	// App ads by Category. Empty at start: no ad to show.
	public readonly Dictionary<string, AppAd> Ads = new Dictionary<string, AppAd>();
	// Push registrations: GUID -> registration id.
	public readonly Dictionary<string, string> PushRegistrations = new Dictionary<string, string>();

	readonly List<Entry> scores = new List<Entry>();	// best score per GUID, in the order first posted
	int lastOrderIdx;
	TcpListener listener;

	static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	public GameServer(int port)
	{
		Port = port;
	}

	// The port listened on; after Start, the real one (a free port when 0 was given).
	public int Port { get; private set; }

	public void Start()
	{
		listener = new TcpListener(IPAddress.Loopback, Port);
		listener.Start();
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		Task.Run(AcceptLoop);
	}

	public void Stop()
	{
		if (listener != null)
			listener.Stop();
		listener = null;
	}

	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 0;
		GameServer server = new GameServer(port);
		server.Start();
		Console.WriteLine("GameServer listening on 127.0.0.1:" + server.Port);
		ManualResetEvent quit = new ManualResetEvent(false);
		Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
		quit.WaitOne();
		server.Stop();
	}

	async Task AcceptLoop()
	{
		TcpListener l = listener;
		while (true)
		{
			TcpClient client;
			try { client = await l.AcceptTcpClientAsync(); }
			catch (Exception) { return; }
			_ = Task.Run(() => Serve(client));
		}
	}

	void Serve(TcpClient client)
	{
		using (client)
		{
			try
			{
				NetworkStream stream = client.GetStream();
				string method, path;
				Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				if (!ReadHead(stream, out method, out path, headers))
					return;
				string value;
				if (headers.TryGetValue("Expect", out value) && value.Trim().ToLowerInvariant() == "100-continue")
					Write(stream, Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
				int length = headers.TryGetValue("Content-Length", out value) ? int.Parse(value.Trim()) : 0;
				byte[] body = ReadBytes(stream, length);

				string query = string.Empty;
				int q = path.IndexOf('?');
				if (q >= 0)
				{
					query = path.Substring(q + 1);
					path = path.Substring(0, q);
				}
				path = Uri.UnescapeDataString(path).TrimStart('/');

				Dictionary<string, string> form = ParseUrlEncoded(query);
				string contentType = headers.TryGetValue("Content-Type", out value) ? value : string.Empty;
				if (contentType.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase))
					ParseMultipart(body, contentType, form);
				else
					foreach (KeyValuePair<string, string> kv in ParseUrlEncoded(Encoding.UTF8.GetString(body)))
						form[kv.Key] = kv.Value;

				int status;
				string type;
				byte[] reply;
				try
				{
					lock (this)
						reply = Handle(path, form, out status, out type);
				}
				catch (Exception e)
				{
					status = 400;
					type = "text/plain; charset=utf-8";
					reply = Encoding.UTF8.GetBytes(e.Message);
				}
				Console.WriteLine(method + " /" + path + " -> " + status);
				string head = "HTTP/1.1 " + status + (status == 200 ? " OK" : status == 404 ? " Not Found" : " Bad Request")
					+ "\r\nContent-Type: " + type + "\r\nContent-Length: " + reply.Length + "\r\nConnection: close\r\n\r\n";
				Write(stream, Encoding.ASCII.GetBytes(head));
				Write(stream, reply);
			}
			catch (IOException) { }
		}
	}

	byte[] Handle(string path, Dictionary<string, string> form, out int status, out string type)
	{
		status = 200;
		type = "text/plain; charset=utf-8";
		string text;
		switch (path.ToLowerInvariant())
		{
		case "billingproc.aspx": text = Order(form); break;
		case "verifyreceipt.aspx": text = VerifyReceipt(form); break;
		case "appadstate.aspx": text = AppADState(form); break;
		case "appurl.aspx": text = AppURL(form); break;
		case "hellgateappad/appadsoundstate.php": text = AppADSoundState(form); break;
		case "testupdatenew.php": text = UpdateNew(form); break;
		case "pushservice.aspx": text = Push(form); break;
		default:
			byte[] file;
			if (Files.TryGetValue(path, out file))
			{
				type = path.EndsWith(".png", StringComparison.OrdinalIgnoreCase) ? "image/png"
					: path.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) ? "text/xml; charset=utf-8" : type;
				return file;
			}
			if (form.ContainsKey("type") && form.ContainsKey("msg"))
			{
				text = Packet(form["type"], form["msg"]);
				break;
			}
			status = 404;
			text = "Not Found";
			break;
		}
		return Encoding.UTF8.GetBytes(text);
	}

	// billingProc.aspx: type=0, data = encrypted {uid, market, pid, price}; answers encrypted {result, order_idx}.
	string Order(Dictionary<string, string> form)
	{
		JsonDocument.Parse(CryptorEngine.Decrypt(form["data"], true)).Dispose();
		lastOrderIdx++;
		return Encrypt(new Dictionary<string, object> { { "result", 0 }, { "order_idx", lastOrderIdx.ToString() } });
	}

	// VerifyReceipt.aspx: msg = encrypted {MarketType, order_idx, PurchaseInfo}; nothing is paid, so it refuses.
	string VerifyReceipt(Dictionary<string, string> form)
	{
		JsonDocument.Parse(CryptorEngine.Decrypt(form["msg"], true)).Dispose();
		return Encrypt(new Dictionary<string, object> { { "RESULT", false }, { "MSG", "unpaid" } });
	}

	// AppADState.aspx: Category=gunzombie.<Market>; plain {Result, Id}.
	string AppADState(Dictionary<string, string> form)
	{
		AppAd ad = FindAd(form);
		return Json(new Dictionary<string, object> { { "Result", ad != null }, { "Id", ad != null ? ad.Id : string.Empty } });
	}

	// AppURL.aspx: plain {Result: {url, item, itemName, Id}}; an empty url when no ad is held.
	string AppURL(Dictionary<string, string> form)
	{
		AppAd ad = FindAd(form) ?? new AppAd();
		return Json(new Dictionary<string, object> { { "Result", new Dictionary<string, object> {
			{ "url", ad.Url }, { "item", ad.Item }, { "itemName", ad.ItemName }, { "Id", ad.Id } } } });
	}

	// HellGateAppAD/AppADSoundState.php: "true" when the held ad plays its sound.
	string AppADSoundState(Dictionary<string, string> form)
	{
		AppAd ad = FindAd(form);
		return ad != null && ad.Sound ? "true" : "false";
	}

	// TestUpdateNew.php: which notice files are held for the market: TextTexture, Text, Texture or false.
	string UpdateNew(Dictionary<string, string> form)
	{
		string market = Market(form);
		bool text = Files.ContainsKey("notice/notice" + market + ".txt");
		bool texture = Files.ContainsKey("notice/notice" + market + ".png");
		return text && texture ? "TextTexture" : text ? "Text" : texture ? "Texture" : "false";
	}

	// PushService.aspx: MSG = plain {AppID, RegID, GUID, CountryCode, OSType}; kept, answers {Result: true}.
	string Push(Dictionary<string, string> form)
	{
		using (JsonDocument msg = JsonDocument.Parse(form["MSG"]))
		{
			PushRegistrations[Str(msg.RootElement.GetProperty("GUID"))] = Str(msg.RootElement.GetProperty("RegID"));
			return Json(new Dictionary<string, object> { { "Result", true } });
		}
	}

	// The score and ranking packets: type=1|Score (post a score), 2 (ranking, as RankViewScript and
	// ResultHellGateScript read it) or Ranking (Packet.Ranking's form); msg and reply encrypted.
	string Packet(string type, string encrypted)
	{
		using (JsonDocument doc = JsonDocument.Parse(CryptorEngine.Decrypt(encrypted, true)))
		{
			JsonElement msg = doc.RootElement;
			string guid = Str(msg.GetProperty("GUID"));
			switch (type)
			{
			case "1":
			case "Score":
				PostScore(guid, Str(msg.GetProperty("NICK")), Num(msg.GetProperty("SCORE")));
				return Encrypt(new Dictionary<string, object> { { "RESULT", 0 }, { "MSG", "OK" } });
			case "2":
				return Encrypt(RankList(guid));
			case "Ranking":
				return Encrypt(PacketRankList(guid, (int)Num(msg.GetProperty("TOP")), (int)Num(msg.GetProperty("MY_UP")), (int)Num(msg.GetProperty("MY_DOWN"))));
			}
			throw new ArgumentException("unknown type " + type);
		}
	}

	// A player's best score is kept; the nick is the latest sent.
	void PostScore(string guid, string nick, long score)
	{
		Entry e = scores.FirstOrDefault(x => x.Guid == guid);
		if (e == null)
		{
			e = new Entry { Guid = guid, Score = score };
			scores.Add(e);
		}
		e.Nick = nick;
		e.Score = Math.Max(e.Score, score);
	}

	List<Entry> Ranked()
	{
		return scores.OrderByDescending(x => x.Score).ToList();
	}

	// [header {RESULT, MSG, MY_COUNT, MY_RANK, TOP_COUNT, MY_DOWN_COUNT}, the top 10 rows, and when
	// the player ranks below 10: the 6 rows just above, up to 3 rows just below, then the player's row].
	List<object> RankList(string guid)
	{
		List<Entry> ranked = Ranked();
		int me = ranked.FindIndex(x => x.Guid == guid);
		int top = Math.Min(TOP_COUNT, ranked.Count);
		int down = me < 0 ? 0 : Math.Min(MY_DOWN_COUNT, ranked.Count - 1 - me);
		List<object> list = new List<object>();
		list.Add(new Dictionary<string, object> { { "RESULT", 0 }, { "MSG", "OK" }, { "MY_COUNT", me < 0 ? 0 : 1 },
			{ "MY_RANK", me + 1 }, { "TOP_COUNT", top }, { "MY_DOWN_COUNT", down } });
		for (int i = 0; i < top; i++)
			list.Add(Row(ranked, i, true));
		if (me >= TOP_COUNT)
		{
			for (int i = me - MY_UP_COUNT; i < me; i++)
				list.Add(Row(ranked, i, true));
			for (int i = me + 1; i <= me + down; i++)
				list.Add(Row(ranked, i, true));
			list.Add(Row(ranked, me, true));
		}
		return list;
	}

	// Packet.Ranking's reply: [header {RESULT, MSG, MY_COUNT, TOP_COUNT, MY_UP_DOWN_COUNT}, the player's
	// row if ranked, the top rows, the rows from my_up above the player to my_down below].
	List<object> PacketRankList(string guid, int topCount, int myUp, int myDown)
	{
		List<Entry> ranked = Ranked();
		int me = ranked.FindIndex(x => x.Guid == guid);
		int top = Math.Max(0, Math.Min(topCount, ranked.Count));
		int from = me < 0 ? 0 : Math.Max(0, me - myUp);
		int to = me < 0 ? -1 : Math.Min(ranked.Count - 1, me + myDown);
		List<object> list = new List<object>();
		list.Add(new Dictionary<string, object> { { "RESULT", 0 }, { "MSG", "OK" }, { "MY_COUNT", me < 0 ? 0 : 1 },
			{ "TOP_COUNT", top }, { "MY_UP_DOWN_COUNT", to - from + 1 } });
		if (me >= 0)
			list.Add(Row(ranked, me, false));
		for (int i = 0; i < top; i++)
			list.Add(Row(ranked, i, false));
		for (int i = from; i <= to; i++)
			list.Add(Row(ranked, i, false));
		return list;
	}

	static Dictionary<string, object> Row(List<Entry> ranked, int i, bool withGuid)
	{
		Dictionary<string, object> row = new Dictionary<string, object> { { "RANK", i + 1 }, { "NICK", ranked[i].Nick } };
		if (withGuid)
			row.Add("GUID", ranked[i].Guid);
		row.Add("SCORE", ranked[i].Score);
		return row;
	}

	AppAd FindAd(Dictionary<string, string> form)
	{
		AppAd ad;
		string category;
		form.TryGetValue("Category", out category);
		return category != null && Ads.TryGetValue(category, out ad) ? ad : null;
	}

	// "gunzombie.Google" -> "Google"
	static string Market(Dictionary<string, string> form)
	{
		string category;
		form.TryGetValue("Category", out category);
		category = category ?? string.Empty;
		return category.Substring(category.IndexOf('.') + 1);
	}

	static string Json(object value)
	{
		return JsonSerializer.Serialize(value, jsonOptions);
	}

	static string Encrypt(object value)
	{
		return CryptorEngine.Encrypt(Json(value), true);
	}

	static string Str(JsonElement e)
	{
		return e.ValueKind == JsonValueKind.String ? e.GetString() : e.ToString();
	}

	static long Num(JsonElement e)
	{
		return e.ValueKind == JsonValueKind.Number ? (long)e.GetDouble() : long.Parse(e.GetString());
	}

	// The request line and headers, up to the blank line. The target may be a path or an absolute URI.
	static bool ReadHead(Stream stream, out string method, out string path, Dictionary<string, string> headers)
	{
		method = path = null;
		MemoryStream head = new MemoryStream();
		int b, matched = 0;
		while (matched < 4 && (b = stream.ReadByte()) >= 0)
		{
			head.WriteByte((byte)b);
			matched = (b == (matched % 2 == 0 ? '\r' : '\n')) ? matched + 1 : (b == '\r' ? 1 : 0);
		}
		if (matched < 4)
			return false;
		string[] lines = Encoding.ASCII.GetString(head.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
		string[] request = lines[0].Split(' ');
		method = request[0];
		path = request[1];
		if (path.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || path.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
			path = new Uri(path).PathAndQuery;
		for (int i = 1; i < lines.Length; i++)
		{
			int colon = lines[i].IndexOf(':');
			if (colon > 0)
				headers[lines[i].Substring(0, colon).Trim()] = lines[i].Substring(colon + 1).Trim();
		}
		return true;
	}

	static byte[] ReadBytes(Stream stream, int length)
	{
		byte[] data = new byte[length];
		int read = 0;
		while (read < length)
		{
			int n = stream.Read(data, read, length - read);
			if (n <= 0)
				throw new IOException("connection closed");
			read += n;
		}
		return data;
	}

	static void Write(Stream stream, byte[] data)
	{
		stream.Write(data, 0, data.Length);
		stream.Flush();
	}

	static Dictionary<string, string> ParseUrlEncoded(string text)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		foreach (string pair in text.Split('&'))
		{
			if (pair.Length == 0)
				continue;
			int eq = pair.IndexOf('=');
			string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
			form[key] = eq < 0 ? string.Empty : WebUtility.UrlDecode(pair.Substring(eq + 1));
		}
		return form;
	}

	// multipart/form-data as Unity's WWWForm sends it: each part's name from Content-Disposition, its text value.
	static void ParseMultipart(byte[] body, string contentType, Dictionary<string, string> form)
	{
		int at = contentType.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
		string boundary = "--" + contentType.Substring(at + 9).Split(';')[0].Trim().Trim('"');
		string text = Encoding.UTF8.GetString(body);
		foreach (string part in text.Split(new[] { boundary }, StringSplitOptions.None))
		{
			int split = part.IndexOf("\r\n\r\n");
			if (split < 0)
				continue;
			string head = part.Substring(0, split);
			int n = head.IndexOf("name=\"");
			if (n < 0)
				continue;
			string name = head.Substring(n + 6, head.IndexOf('"', n + 6) - n - 6);
			string value = part.Substring(split + 4);
			if (value.EndsWith("\r\n"))
				value = value.Substring(0, value.Length - 2);
			form[name] = value;
		}
	}
}
