/*
 * Writes XmlizedString to a file named outttt, relative to the working directory, and decodes
 * UTF-8 byte arrays into strings.
 */
using UnityEngine;
using System.IO;
using System.Text;

public class ttes : MonoBehaviour {
	string XmlizedString;
	// Use this for initialization
	void Start () {
	
	}
	
	void CreateXML()
	{
	  StreamWriter writer;
	  FileInfo t = new FileInfo("outttt");
	  // An existing file is deleted and recreated, so each call replaces its contents.
	  if(!t.Exists)
	  {
	   writer = t.CreateText();
	  }
	  else
	  {
	   t.Delete();
	   writer = t.CreateText();
	  }
	  writer.Write(this.XmlizedString);
		  writer.Close();
		  Debug.Log("File written.");
	 }
	 
	string UTF8ByteArrayToString(byte[] characters) 
		  { 
		      
		  UTF8Encoding encoding = new UTF8Encoding();
		   string constructedString = encoding.GetString(characters);
		   return (constructedString);
		  }
}
