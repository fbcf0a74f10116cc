/*
 * Forward-only tag scanner over an XML string. Each Read jumps to the next '<' and takes the tag
 * name up to a space or '>'. A leading '/' marks a closing tag. For an opening tag, content gets
 * the trimmed text up to the next '<'. The public fields are overwritten on every call.
 */
using UnityEngine; 
using System;

public class TinyXmlReader
{
	private string xmlString = string.Empty; 
	private int idx; 
	public string tagName = string.Empty; 
	public string content = string.Empty; 
	public bool isOpeningTag = false; 

	public TinyXmlReader(string newXmlString)
	{ 
		xmlString = newXmlString; 
	} 

	private int IndexOf(char _c, int _i)
	{
		for (int i = _i; i < xmlString.Length; i++)
		{
			if(xmlString[i] == _c)
			{
				return i;
			} 
		} 

		return -1; 
	} 

	public bool Read()
	{ 
		// Once idx is -1, it stays -1, so every later Read returns false.
		if(idx > -1)
		{ 
			idx = xmlString.IndexOf("<", idx); 
		}

		if (idx == -1)
		{ 
			return false; 
		} 

		idx++; 

		int idxTagEnd = IndexOf('>', idx); 
		int idxAttributesEnd = IndexOf(' ', idx); 

		// For example, <item id="1"> and <item> both give the tag name "item".
		if (idxAttributesEnd == -1 || idxTagEnd < idxAttributesEnd) 
		{ 
			idxAttributesEnd = idxTagEnd; 
		} 

		if (idxTagEnd == -1) 
		{ 
			return false; 
		} 
		tagName = xmlString.Substring(idx, idxAttributesEnd - idx);
		idx = idxTagEnd ;

		if (tagName.StartsWith("/"))
		{
			isOpeningTag = false;
			tagName = tagName.Remove (0, 1);
		}
		else
		{
			isOpeningTag = true;
		}

		if (isOpeningTag) 
		{ 

			int idxContentStart = xmlString.IndexOf("<", idx); 

			if (idxContentStart == -1) 
			{ 
				return false; 
			} 

			// For example, "<a> hi </a>" sets content to "hi". After a closing tag, content keeps
			// its previous value.
			content = xmlString.Substring(idx + 1, idxContentStart - idx - 1 );
			content = content.Trim(); 
		} 
		return true; 
	} 

	/// <summary>
	/// Returns false on the closing tag that matches endingTag, so a caller can loop until that
	/// element ends.
	/// </summary>
	public bool Read(string endingTag) 
	{ 
		bool result = Read();

		if(this.tagName == endingTag && isOpeningTag == false)
		{
			result = false; 
		}

		return result; 
	} 
}
