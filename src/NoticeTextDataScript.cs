/*
 * Stores notice and ad texts parsed from XML, with one TNotice per Notice element holding a field
 * for each language. LoadNoticeTextData and LoadADTextData append to separate lists and never
 * clear them, so loading the same text twice doubles the entries. GetNoticeText and GetADText
 * return a new list holding one language's field from each entry, in load order. AllNoticeText and
 * AllADText hand out the stored lists themselves, so any change made through them alters what
 * later calls return.
 */
using UnityEngine;
using System.Collections;

public class NoticeTextDataScript : MonoBehaviour
{
	/// <summary>
	/// One TNotice per parsed Notice element, filled by LoadNoticeTextData; ad entries go into the
	/// list below.
	/// </summary>
	private ArrayList		arrAllTextData = new ArrayList();
	private ArrayList		arrAllADTextData = new ArrayList();
	
	#region Local Function
	
	/// <summary>
	/// Returns the stored list itself, not a copy.
	/// </summary>
	public ArrayList AllNoticeText()
	{
		return arrAllTextData;
	}
	
	public ArrayList AllADText()
	{
		return arrAllADTextData;
	}
	
	/// <summary>
	/// Maps a language code to a TNotice field: KO reads KR, and both CH and ZH read CH. Codes with
	/// no branch here, including ID, give an empty list. Entries whose chosen field was never set
	/// add a null.
	/// </summary>
	public ArrayList GetADText(string strLanguage)
	{
		ArrayList arrTempNoticeTextData = new ArrayList();
		TNotice tNoticeData;
		
		for(int i=0;i<arrAllADTextData.Count;++i)
		{
			tNoticeData = (TNotice)arrAllADTextData[i];
			if("EN" == strLanguage)
			{
				arrTempNoticeTextData.Add(tNoticeData.EN);
			}
			else if("KO" == strLanguage)
			{
				arrTempNoticeTextData.Add(tNoticeData.KR);
			}
			else if("JA" == strLanguage)
			{
				arrTempNoticeTextData.Add(tNoticeData.JA);
			}
			else if("CH" == strLanguage || "ZH" == strLanguage)
			{
				arrTempNoticeTextData.Add(tNoticeData.CH);	
			}
			else if("DE" == strLanguage)
			{
				arrTempNoticeTextData.Add(tNoticeData.DE);
			}
			else if("FR" == strLanguage)
			{
				arrTempNoticeTextData.Add(tNoticeData.FR);
			}
			else if("PT" == strLanguage)
			{
				arrTempNoticeTextData.Add(tNoticeData.PT);
			}
			else if("RU" == strLanguage)
			{
				arrTempNoticeTextData.Add(tNoticeData.RU);
			}
			else if("ES" == strLanguage)
			{
				arrTempNoticeTextData.Add(tNoticeData.ES);
			}
		}
		
		return arrTempNoticeTextData;
	}
	
	/// <summary>
	/// Same mapping as GetADText with an extra ID branch. An unknown code yields an empty list, not
	/// an error.
	/// </summary>
	public ArrayList GetNoticeText(string Language)
	{
		ArrayList arrTempNoticeTextData = new ArrayList();
		TNotice tNoticeData;
		
		for(int i=0;i<arrAllTextData.Count;++i)
		{
			tNoticeData = (TNotice)arrAllTextData[i];
			if("EN" == Language)
			{
				arrTempNoticeTextData.Add(tNoticeData.EN);
			}
			else if("KO" == Language)
			{
				arrTempNoticeTextData.Add(tNoticeData.KR);
			}
			else if("JA" == Language)
			{
				arrTempNoticeTextData.Add(tNoticeData.JA);
			}
			else if("CH" == Language || "ZH" == Language)
			{
				arrTempNoticeTextData.Add(tNoticeData.CH);	
			}
			else if("DE" == Language)
			{
				arrTempNoticeTextData.Add(tNoticeData.DE);
			}
			else if("FR" == Language)
			{
				arrTempNoticeTextData.Add(tNoticeData.FR);
			}
			else if("PT" == Language)
			{
				arrTempNoticeTextData.Add(tNoticeData.PT);
			}
			else if("RU" == Language)
			{
				arrTempNoticeTextData.Add(tNoticeData.RU);
			}
			else if("ES" == Language)
			{
				arrTempNoticeTextData.Add(tNoticeData.ES);
			}
			else if("ID" == Language)
			{
				arrTempNoticeTextData.Add(tNoticeData.ID);
			}
		}
		
		return arrTempNoticeTextData;
	}
	
		
	/// <summary>
	/// The argument goes to TinyXmlReader as is, in the same way other loaders pass TextAsset text.
	/// </summary>
	public void LoadNoticeTextData(string Text)
	{
		string	strXmlPath="";
		strXmlPath =  Text;
					
		TinyXmlReader	xmlReader = new TinyXmlReader(strXmlPath);
		while(xmlReader.Read()) 
		{
			if( xmlReader.tagName == "Notice" && xmlReader.isOpeningTag) 
			{
				TNotice		tData;
				tData = new TNotice();
				// Reads child tags until Read("Notice") returns false, then appends the entry. Any
				// language tag that is missing leaves that field at its default.
				while (xmlReader.Read("Notice")) 
				{
					
					if( xmlReader.tagName == "EN" && xmlReader.isOpeningTag) 
						tData.EN = System.Convert.ToString(xmlReader.content);
					if( xmlReader.tagName == "KO" && xmlReader.isOpeningTag) 
						tData.KR = System.Convert.ToString(xmlReader.content);
					if( xmlReader.tagName == "JA" && xmlReader.isOpeningTag) 
						tData.JA = System.Convert.ToString(xmlReader.content);
					if( xmlReader.tagName == "CH" && xmlReader.isOpeningTag) 
						tData.CH = System.Convert.ToString(xmlReader.content);
					if( xmlReader.tagName == "DE" && xmlReader.isOpeningTag) 
						tData.DE = System.Convert.ToString(xmlReader.content);
					if( xmlReader.tagName == "FR" && xmlReader.isOpeningTag) 
						tData.FR = System.Convert.ToString(xmlReader.content);
					if( xmlReader.tagName == "PT" && xmlReader.isOpeningTag) 
						tData.PT = System.Convert.ToString(xmlReader.content);
					if( xmlReader.tagName == "RU" && xmlReader.isOpeningTag) 
						tData.RU = System.Convert.ToString(xmlReader.content);
					if( xmlReader.tagName == "ES" && xmlReader.isOpeningTag) 
						tData.ES = System.Convert.ToString(xmlReader.content);
					if( xmlReader.tagName == "ID" && xmlReader.isOpeningTag) 
						tData.ID = System.Convert.ToString(xmlReader.content);
				}
				arrAllTextData.Add(tData);
			}
		}
	}
	
	/// <summary>
	/// Same parsing as LoadNoticeTextData, but appends to the ad list.
	/// </summary>
	public void LoadADTextData(string Text)
	{
		string	strXmlPath="";
		strXmlPath =  Text;

		TinyXmlReader	xmlReader = new TinyXmlReader(strXmlPath);
		while(xmlReader.Read()) 
		{
			if( xmlReader.tagName == "Notice" && xmlReader.isOpeningTag) 
			{
				TNotice		tData;
				tData = new TNotice();
				while (xmlReader.Read("Notice")) 
				{
					
					if( xmlReader.tagName == "EN" && xmlReader.isOpeningTag) 
						tData.EN = System.Convert.ToString(xmlReader.content);
					if( xmlReader.tagName == "KO" && xmlReader.isOpeningTag) 
						tData.KR = System.Convert.ToString(xmlReader.content);
					if( xmlReader.tagName == "JA" && xmlReader.isOpeningTag) 
						tData.JA = System.Convert.ToString(xmlReader.content);
					if( xmlReader.tagName == "CH" && xmlReader.isOpeningTag) 
						tData.CH = System.Convert.ToString(xmlReader.content);
					if( xmlReader.tagName == "DE" && xmlReader.isOpeningTag) 
						tData.DE = System.Convert.ToString(xmlReader.content);
					if( xmlReader.tagName == "FR" && xmlReader.isOpeningTag) 
						tData.FR = System.Convert.ToString(xmlReader.content);
					if( xmlReader.tagName == "PT" && xmlReader.isOpeningTag) 
						tData.PT = System.Convert.ToString(xmlReader.content);
					if( xmlReader.tagName == "RU" && xmlReader.isOpeningTag) 
						tData.RU = System.Convert.ToString(xmlReader.content);
					if( xmlReader.tagName == "ES" && xmlReader.isOpeningTag) 
						tData.ES = System.Convert.ToString(xmlReader.content);
					if( xmlReader.tagName == "ID" && xmlReader.isOpeningTag) 
						tData.ID = System.Convert.ToString(xmlReader.content);
				}
				arrAllADTextData.Add(tData);
			}
		}
	}
	
	#endregion
}
