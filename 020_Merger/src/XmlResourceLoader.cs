/*
 * Parses an XML stream into a string dictionary when constructed and serves lookups from it. Each
 * matching element contributes an attribute value as key and the text of a named child element as
 * value; a repeated key makes Dictionary.Add throw, and GetEntry throws ProcessingException naming
 * any missing key.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

internal sealed class XmlResourceLoader
{
    private readonly Dictionary<string, string> entries;
    //
    // Parameters:
    //   stream:
    //     The sream.
    public XmlResourceLoader(Stream stream) : this()
    {
        // Chaining to the private constructor creates entries before parsing fills it.
        using (var dictionaryReader = XmlReader.Create(stream))
        {
            while (dictionaryReader.Read())
            {
                if (dictionaryReader.NodeType == XmlNodeType.Element && dictionaryReader.LocalName == ResourceStrings.GetString(-1934666210))
                {
                    dictionaryReader.MoveToAttribute(ResourceStrings.GetString(-1934666235));

                    string key = dictionaryReader.Value;

                    dictionaryReader.MoveToContent();
                    dictionaryReader.ReadToDescendant(ResourceStrings.GetString(-1934666192));
                    // Steps from the child element onto its text node, whose Value is stored.
                    dictionaryReader.Read();

                    string val = dictionaryReader.Value;

                    entries.Add(key, val);
                }
            }

            dictionaryReader.Close();
        }
    }
    //
    // Parameters:
    //   key:
    //     Translation text by key.
    //
    // Returns:
    //     Returns Translated text by keys.
    internal string GetEntry(string key)
    {
        if (!entries.ContainsKey(key))
        {
            throw new ProcessingException(string.Format(ResourceStrings.GetString(-1934666180), key));
        }

        return entries[key];
    }

    private XmlResourceLoader()
    {
        entries = new Dictionary<string, string>();
    }
}
