/*
 * Loads string pairs from an XML stream into a dictionary once at construction, then serves them
 * by key through Lookup.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

internal sealed class XmlStringTable
{
    private readonly Dictionary<string, string> entries;

    public XmlStringTable(Stream stream)
        : this()
    {
        using (XmlReader xmlReader = XmlReader.Create(stream))
        {
            while (xmlReader.Read())
            {
                if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.LocalName == StringTable.GetTagName(-510266532))
                {
                    // Each matching element gives one entry: its key from an attribute, and its
                    // value from the text of a named descendant.
                    xmlReader.MoveToAttribute(StringTable.GetTagName(-510273892));
                    string value = xmlReader.Value;
                    xmlReader.MoveToContent();
                    xmlReader.ReadToDescendant(StringTable.GetTagName(-510266934));
                    // This Read steps from the descendant element onto its text node, whose Value
                    // becomes the entry's value.
                    xmlReader.Read();
                    string value2 = xmlReader.Value;
                    // Dictionary.Add throws on a repeated key, so a duplicate key aborts
                    // construction.
                    entries.Add(value, value2);
                }
            }
            xmlReader.Close();
        }
    }

    private XmlStringTable()
    {
        entries = new Dictionary<string, string>();
    }

    internal string Lookup(string key)
    {
        if (!entries.ContainsKey(key))
        {
            throw new MissingKeyException(string.Format(StringTable.GetTagName(-510273943), key));
        }
        return entries[key];
    }
}
