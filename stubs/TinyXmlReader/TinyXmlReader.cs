// Stand-in for TinyXmlReader (the small forward-only XML tag scanner used by the game's table readers).
// Each Read() stops on the next tag: opening tags give isOpeningTag = true and content = the text up
// to the next tag; closing tags give isOpeningTag = false. The XML declaration, comments, DOCTYPE and
// attributes are skipped; a self-closing tag reads as an opening tag with empty content, then its close.
using System.Text;

public class TinyXmlReader
{
	readonly string xml;
	int pos;
	string pendingClose;

	public string tagName = string.Empty;
	public bool isOpeningTag;
	public string content = string.Empty;

	public TinyXmlReader(string text)
	{
		xml = text ?? string.Empty;
	}

	// Moves to the next tag; false at the end of the text.
	public bool Read()
	{
		if (pendingClose != null)
		{
			tagName = pendingClose;
			isOpeningTag = false;
			content = string.Empty;
			pendingClose = null;
			return true;
		}
		while (true)
		{
			int start = xml.IndexOf('<', pos);
			if (start < 0)
			{
				pos = xml.Length;
				return false;
			}
			if (string.CompareOrdinal(xml, start, "<!--", 0, 4) == 0)
			{
				pos = Skip(start, "-->");
				continue;
			}
			if (string.CompareOrdinal(xml, start, "<?", 0, 2) == 0)
			{
				pos = Skip(start, "?>");
				continue;
			}
			if (string.CompareOrdinal(xml, start, "<!", 0, 2) == 0)
			{
				pos = Skip(start, ">");
				continue;
			}
			int end = xml.IndexOf('>', start);
			if (end < 0)
			{
				pos = xml.Length;
				return false;
			}
			pos = end + 1;

			int i = start + 1;
			isOpeningTag = xml[i] != '/';
			if (!isOpeningTag)
				i++;
			int nameStart = i;
			while (i < end && !char.IsWhiteSpace(xml[i]) && xml[i] != '/')
				i++;
			tagName = xml.Substring(nameStart, i - nameStart);

			content = string.Empty;
			if (isOpeningTag)
			{
				if (xml[end - 1] == '/')
				{
					pendingClose = tagName;
				}
				else
				{
					int next = xml.IndexOf('<', pos);
					if (next < 0)
						next = xml.Length;
					content = Decode(xml.Substring(pos, next - pos));
				}
			}
			return true;
		}
	}

	// Reads on inside an element: false once the closing tag of endTag (or the end of the text) is reached.
	public bool Read(string endTag)
	{
		if (!Read())
			return false;
		return !(tagName == endTag && !isOpeningTag);
	}

	int Skip(int start, string terminator)
	{
		int end = xml.IndexOf(terminator, start, System.StringComparison.Ordinal);
		return end < 0 ? xml.Length : end + terminator.Length;
	}

	static string Decode(string text)
	{
		if (text.IndexOf('&') < 0)
			return text;
		StringBuilder sb = new StringBuilder(text.Length);
		for (int i = 0; i < text.Length; i++)
		{
			int semi = text[i] == '&' ? text.IndexOf(';', i) : -1;
			if (semi < 0)
			{
				sb.Append(text[i]);
				continue;
			}
			string entity = text.Substring(i + 1, semi - i - 1);
			string value = null;
			switch (entity)
			{
			case "lt": value = "<"; break;
			case "gt": value = ">"; break;
			case "amp": value = "&"; break;
			case "quot": value = "\""; break;
			case "apos": value = "'"; break;
			default:
				int code;
				if (entity.StartsWith("#x") && int.TryParse(entity.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out code))
					value = char.ConvertFromUtf32(code);
				else if (entity.StartsWith("#") && int.TryParse(entity.Substring(1), out code))
					value = char.ConvertFromUtf32(code);
				break;
			}
			if (value == null)
			{
				sb.Append('&');
				continue;
			}
			sb.Append(value);
			i = semi;
		}
		return sb.ToString();
	}
}
