/*
 * Reads the "lang" text resource as XML and copies each opening tag's name and content nested
 * under the chosen language's element into a hashtable, which getString then queries. The
 * constructor picks the language from the system setting, so a new Lang is ready to use at once.
 */
using System;
using UnityEngine;
using System.Collections;

public class Lang
{
    Hashtable stringsHash;
    string defaultLanguage;
    string text;
    TextAsset asset;

    public Lang()
    {
        setLanguage(getLanguage());
    }

    public void setLanguage(string language)
    {
        defaultLanguage = language;

        asset = Resources.Load("lang") as TextAsset;
        TinyXmlReader xml = new TinyXmlReader(asset.text);

        stringsHash = new Hashtable();
        bool languageExists = false;
        //debug file content
        while (xml.Read())
        {
            if (xml.isOpeningTag)
            {
                this.text += xml.tagName + " \"" + xml.content + "\"\n";
            }

            // The inner Read stays inside the language element, and Hashtable.Add throws on a
            // repeated key, so each string name may appear only once per language.
            if (xml.tagName == defaultLanguage && xml.isOpeningTag)
            {
                languageExists = true;
                while (xml.Read(defaultLanguage))
                {
                    if (xml.isOpeningTag)
                    {
                        stringsHash.Add(xml.tagName, xml.content);
                    }
                }
            }
        }

        if (!languageExists)
        {
            Debug.LogError("The specified language does not exist: " + defaultLanguage);
        }
    }

    /// <summary>
    /// An unknown name logs an error and yields an empty string rather than throwing, so missing
    /// keys show as blank text.
    /// </summary>
    public string getString(string name)
    {
        if (!stringsHash.ContainsKey(name))
        {
            Debug.LogError("The specified string does not exist: " + name);
            return String.Empty;
        }

        return (string)stringsHash[name];
    }

   

    public string getLanguage()
    {
        String lang  = Application.systemLanguage.ToString();
        if (lang == "Spanish")
        {
            return "Spanish";
        }
        else { return "English"; }
    }
}
