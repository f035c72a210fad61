/*
 * Loads message entries from the Resources asset Scripts/FacebookMessage and returns an entry's
 * address string for a type and count. Loading happens only when Init is called.
 */
using System;
using System.Collections;
using UnityEngine;

public class FacebookMessageDataScript : MonoBehaviour
{
	
	
	ArrayList arrAllFacebookMessageData = new ArrayList();
	#region FacebookMessageDataScript

 /// <summary>
 /// Matches Type as an integer and Count as an exact string, returning the first match's Address or
 /// an empty string. An empty count becomes "1", so GetFacebookMessage(2, "") looks for type 2 with
 /// count "1"; "01" would not match "1".
 /// </summary>
 public string GetFacebookMessage(int iType, string iCount)
	{
		string str = string.Empty;
		
		if(iCount == string.Empty)
		{
			iCount = "1";
		}
		
		for(int i = 0; i < arrAllFacebookMessageData.Count; ++i )
		{
			FacebookMessage fMsg = (FacebookMessage)(arrAllFacebookMessageData[i]);
			
			if(fMsg.Type == iType && fMsg.Count == iCount)
			{
				str = fMsg.Address;
				return str;
			}	
		}
		
		return str;
	}
	
	public void Init()
	{
		LoadFacebookData();
	}
	
	/// <summary>
	/// Each opening facebook tag yields one entry, filled from its type, address and count child
	/// tags, with tag names matched case-sensitively.
	/// </summary>
	void LoadFacebookData()
	{
		TextAsset _file = (TextAsset)Resources.Load("Scripts/FacebookMessage");
		
		string sStream = _file.text;
		TinyXmlReader xmlReader = new TinyXmlReader(sStream);
		while (xmlReader.Read()) 
		{
			if (xmlReader.tagName == "facebook" && xmlReader.isOpeningTag)
			{
				FacebookMessage msgTemp;
				msgTemp = new FacebookMessage();
    			
				while (xmlReader.Read("facebook")) 
				{
					if (xmlReader.tagName == "type" && xmlReader.isOpeningTag)
						msgTemp.Type = System.Convert.ToInt32(xmlReader.content);
					
					if (xmlReader.tagName == "address" && xmlReader.isOpeningTag)
						msgTemp.Address = System.Convert.ToString(xmlReader.content);	
					
					if (xmlReader.tagName == "count" && xmlReader.isOpeningTag)
						msgTemp.Count = System.Convert.ToString(xmlReader.content);	
				}
				arrAllFacebookMessageData.Add(msgTemp);
			}
		}
	}
	
	#endregion
}
