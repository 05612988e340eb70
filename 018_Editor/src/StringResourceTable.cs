/*
 * Reads every matching XML element into a key-to-text dictionary once, at construction, and then
 * answers lookups by key. The public constructor chains to the private one so that the dictionary
 * exists before parsing fills it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// Holds string resources read from an XML stream.
/// </summary>
internal sealed class StringResourceTable
{
    private readonly Dictionary<String, String> _fields;

    public StringResourceTable(Stream stream) : this()
    {
        using (XmlReader reader = XmlReader.Create(stream))
        {
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == StringResolver.GetString(-1069082198))
                {
                    // The key comes from a named attribute. The value is the text node reached by
                    // one Read past the first matching descendant.
                    reader.MoveToAttribute(StringResolver.GetString(-1069074424));
                    string key = reader.Value;
                    reader.MoveToContent();
                    reader.ReadToDescendant(StringResolver.GetString(-1069049665));
                    reader.Read();
                    string value = reader.Value;
                    // Dictionary.Add throws on a repeated key, so a duplicate entry aborts
                    // construction.
                    _fields.Add(key, value);
                }
            }

            reader.Close();
        }
    }

    private StringResourceTable()
    {
        _fields = new Dictionary<String, String>();
    }

    internal string GetValue(string key)
    {
        // An unknown key throws ProcessingException, with the key formatted into the message.
        if (!_fields.ContainsKey(key))
        {
            throw new ProcessingException(string.Format(StringResolver.GetString(-1069159441), key));
        }

        return _fields[key];
    }
}
