/*
 * Keeps an XML document in the application data folder under _FileName. Awake creates the file
 * with an empty root element when it is missing, or loads it otherwise. AddCatalog appends a fixed
 * Book element with an ID attribute and Title and Publisher children, then saves the whole
 * document back to the same path.
 */
using UnityEngine;
using System.Xml;
using System.IO;

public class GameXML : MonoBehaviour
{
	public string _FileName;
	string _FileLocation;
	FileStream fsxml;
	TextReader _reader;
	XmlDocument xmldoc = new XmlDocument();
	XmlTextWriter textWriter;
	
	void Awake()
	{
		// Must be set before hasSaveFile, which builds its path from it.
		_FileLocation = Application.dataPath;
		if (!hasSaveFile ())
		{
			xmldoc.LoadXml("<root></root>");
			xmldoc.Save(_FileLocation+"/"+_FileName);
		}
		else
		{
			Debug.Log (_FileLocation+"/!!!!");
			xmldoc.Load(_FileLocation+"/"+_FileName);
		}
	}
	
	bool hasSaveFile()
	{
		FileInfo _file = new FileInfo(_FileLocation+"/"+_FileName);
		if(_file.Exists)
			return true;
		else
			return false;
	}
	
	void DisplayCatalog()
	{
		XmlNodeList xmlnode = xmldoc.GetElementsByTagName("Book");
		for (int count =0;count<xmlnode.Count;count ++)
		{
			XmlAttributeCollection _anode = xmlnode[count].Attributes;
		}
	}
	void AddCatalog()
	{
		Debug.Log ("New Entry is added to the catalog");
		Debug.Log ("Please open the XML file to verify");
		Debug.Log ("==================================");
		XmlElement newBook = xmldoc.CreateElement("Book");
		XmlAttribute bookAttribute = xmldoc.CreateAttribute("ID");
		bookAttribute.Value="005";
		newBook.SetAttributeNode(bookAttribute);
		XmlElement bookTitle = xmldoc.CreateElement("Title");
		bookTitle.InnerText="Peter";
		newBook.AppendChild(bookTitle);
		XmlElement bookPubisher = xmldoc.CreateElement("Publisher");
		bookPubisher.InnerText="Que Publishing";
		newBook.AppendChild(bookPubisher);
		// With an empty root, LastChild is null and InsertBefore appends; otherwise the book goes
		// just before the root's last child.
		xmldoc.DocumentElement.InsertBefore(newBook, xmldoc.DocumentElement.LastChild);
		xmldoc.Save(_FileLocation+"/"+_FileName);
	}
	
}
