using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The bitmap fonts ExText draws with, for the current language. Resources/Font/CODE.xml describes
/// them: one &lt;font&gt; element per ExText.FontCount (its texture, page count, baseline offset
/// and advance) and the &lt;chars&gt; the language's texts use. The glyphs sit in a square grid of
/// cells on the texture, in the order of &lt;chars&gt;; sizes are in line heights, and a wide
/// (Hangul, kana or Han) glyph takes a full cell.
/// </summary>
public class LocalizeManager
{
	private static LocalizeManager s_Instance = null;

	public class XmlCommon
	{
		public int _pageCount = 1;
		public float _offsetY = 0f;
	}

	public class XmlFontElement
	{
		public XmlCommon _common = new XmlCommon();
		public Dictionary<char, ExChrInfo> _chars = new Dictionary<char, ExChrInfo>();
		// Kept across language changes so the renderers holding it follow the new texture.
		public Material _material = new Material();
	}

	private XmlFontElement[] m_arrFont = new XmlFontElement[] { new XmlFontElement(), new XmlFontElement() };

	private LocalizeManager()
	{
	}

	public static LocalizeManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = new LocalizeManager();
				s_Instance.SetFont();
			}
			return s_Instance;
		}
	}

	public Material GetMaterial(ExText.FontCount eFont)
	{
		return m_arrFont[(int)eFont]._material;
	}

	public XmlFontElement GetXmlFontElement(ExText.FontCount eFont)
	{
		return m_arrFont[(int)eFont];
	}

	public Dictionary<char, ExChrInfo> GetCharacterSet(ExText.FontCount eFont)
	{
		return m_arrFont[(int)eFont]._chars;
	}

	/// <summary>
	/// Loads the fonts of Language.CurrentLanguage(). Without a description the fonts are left
	/// empty, and the texts draw nothing.
	/// </summary>
	public void SetFont()
	{
		foreach (XmlFontElement font in m_arrFont)
		{
			font._chars.Clear();
			font._common = new XmlCommon();
			font._material.mainTexture = null;
		}

		TextAsset textAsset = Resources.Load("Font/" + Language.CurrentLanguage().ToString()) as TextAsset;
		if (textAsset == null)
			return;
		XmlDocument xml = new XmlDocument();
		xml.LoadXml(textAsset.text);

		string strChars = xml.SelectSingleNode("/fonts/chars").InnerText;
		int iColumns = Mathf.CeilToInt(Mathf.Sqrt(strChars.Length));
		float fCell = 1f / iColumns;

		foreach (XmlElement element in xml.SelectNodes("/fonts/font"))
		{
			XmlFontElement font = m_arrFont[(int)System.Enum.Parse(typeof(ExText.FontCount), element.GetAttribute("name"))];
			font._common._pageCount = int.Parse(element.GetAttribute("pages"));
			font._common._offsetY = float.Parse(element.GetAttribute("offsetY"), System.Globalization.CultureInfo.InvariantCulture);
			float fAdvance = float.Parse(element.GetAttribute("advance"), System.Globalization.CultureInfo.InvariantCulture);
			font._material.mainTexture = Resources.Load(element.GetAttribute("texture")) as Texture2D;

			for (int i = 0; i < strChars.Length; i++)
			{
				char chr = strChars[i];
				float fWidth = (chr >= '\u1100') ? 1f : fAdvance;
				int iColumn = i % iColumns;
				int iRow = i / iColumns;

				ExChrInfo info = new ExChrInfo();
				info.subMesh = 0;
				info.uv1 = new Vector2(iColumn * fCell, 1f - (iRow + 1) * fCell);
				info.uv2 = new Vector2((iColumn + fWidth) * fCell, 1f - iRow * fCell);
				info.offset1 = new Vector2(0f, 0f);
				info.offset2 = new Vector2(fWidth, 1f);
				info.xAdvance = fWidth;
				font._chars[chr] = info;
			}
		}
	}
}
