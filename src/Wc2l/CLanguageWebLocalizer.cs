/*
 * Downloads a language XML table for the current language, installs the matching language node as
 * the localizing table, and then fetches a second page whose text sets an ad-disable flag.
 * LoadCurLanguageTbl reaches the component through Singleton, and _Load starts _ListParser as a
 * coroutine, so results appear only after each download resumes it. If the first download fails
 * the table is left unchanged. If the second fails, neither MDQC flag is set.
 */
using System.Collections;
using UnityEngine;

namespace Wc2l
{
	public class CLanguageWebLocalizer : MonoBehaviour
	{
		private CLanguageWebLocalizer()
		{
		}

		public static void LoadCurLanguageTbl()
		{
			instance._Load(l10n.CurLanguage);
		}

		private static CLanguageWebLocalizer instance
		{
			get
			{
				return Singleton<CLanguageWebLocalizer>.instance;
			}
		}

		private void _Load(SystemLanguage sl)
		{
			// Only Korean and Japanese get their own file; any other language, French for example,
			// requests the EN file.
			string arg = LanguageCode.EN.ToString();
			if (sl == SystemLanguage.Korean)
			{
				arg = LanguageCode.KO.ToString();
			}
			else if (sl == SystemLanguage.Japanese)
			{
				arg = LanguageCode.JA.ToString();
			}
			string p_index = string.Format("http://l10n.example/WCL{0}_{1}.xml", GameInfo.appID, arg);
			print("CMDInitDB.csv Base Url : " + p_index);
			base.StartCoroutine(this._ListParser(p_index));
		}

		private IEnumerator _ListParser(string p_index)
		{
			XDocument kXmlDoc = new XDocument();
			WWW getWww = new WWW(p_index);
			yield return getWww;
			if (string.IsNullOrEmpty(getWww.error))
			{
				kXmlDoc.StrParsingXML(getWww.text);
				getWww.Dispose();
				// A document with one node or fewer is ignored, and the second request below is
				// then never made.
				if (kXmlDoc.nodes.Count > 1)
				{
					LanguageCode code = l10n.ToLanguageCode(l10n.CurLanguage);
					print("code : " + code);
					print("name : " + kXmlDoc.nodes[1].childNodes[0].childNodes[0].name);
					var langNodes = kXmlDoc.nodes[1].childNodes[0].childNodes;
					int num = 0;
					// Scans the language nodes under node 1 until one named after the current
					// language code is found; if none matches, the English node is used.
					while (num < langNodes.Count && langNodes[num].name != code.ToString())
					{
						print("a : " + langNodes[num].name);
						num++;
					}
					if (num >= langNodes.Count)
					{
						num = 0;
						while (num < langNodes.Count && langNodes[num].name != LanguageCode.EN.ToString())
						{
							num++;
						}
					}
					// The table is taken from the matching language node under node 1.
					if (num < langNodes.Count)
					{
						l10n.SetLocalizingTable(langNodes[num]);
					}
					getWww = new WWW("http://l10n.example/WCLead.html");
					yield return getWww;
					if (string.IsNullOrEmpty(getWww.error))
					{
						MDQC._iGetWebLocalize = 1;
						// Any text other than exactly "0" sets the flag to 1, and "0" sets it to
						// 0.
						MDQC._iAdDisableFlag = !(getWww.text == "0") ? 1 : 0;
					}
					getWww.Dispose();
				}
			}
			else
			{
				getWww.Dispose();
			}
			yield break;
		}
	}
}
