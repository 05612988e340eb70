/*
 * Reads a configuration document from XML, taken either from a named package entry with fallback
 * names or from a raw stream. It collects the matching child elements of the root as XmlObjectInfo
 * entries. LoadFromResource opens the entry and passes the stream to Load, which finds the root
 * and hands it to Parse and ReadEntries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

internal sealed class ConfigDocument3
{
    private XmlObjectInfo[] _entries;

    internal XmlObjectInfo[] GetEntries()
    {
        return _entries;
    }

    internal void SetEntries(XmlObjectInfo[] entries)
    {
        _entries = entries;
    }

    /// <summary>
    /// Loads the document from a packaged entry, or returns null if none is found
    /// </summary>
    internal static ConfigDocument3 LoadFromResource(ArchiveWriter2 archive, string name, string[] fallbackNames)
    {
        PackageEntry entry = PdfHelpers.FindEntryWithFallback(archive, name, fallbackNames);
        if (entry == null)
        {
            return null;
        }
        // The entry stream is disposed once Load returns or throws.
        using (ResourceStream stream = entry.OpenStream())
        {
            return Load(stream);
        }
    }

    internal static ConfigDocument3 Load(Stream stream)
    {
        var xml = new XmlDocument();
        // With no resolver, the XmlDocument does not fetch external resources such as DTDs while
        // loading.
        xml.XmlResolver = null;
        xml.Load(stream);
        // Only top-level nodes are checked, matched by local name ignoring case; if none matches,
        // the result is null.
        foreach (XmlNode node in xml.ChildNodes)
        {
            if (node.LocalName.Equals(StringDecoder2.GetString(1581101039), StringComparison.OrdinalIgnoreCase))
            {
                return Parse(node);
            }
        }
        return null;
    }

    internal static ConfigDocument3 Parse(XmlNode node)
    {
        var document = new ConfigDocument3();
        ReadEntries(node, document);
        return document;
    }

    private static void ReadEntries(XmlNode node, ConfigDocument3 document)
    {
        var entries = new List<XmlObjectInfo>();
        // Only direct children count, and when none match the document gets an empty array rather
        // than null.
        foreach (XmlNode child in node.ChildNodes)
        {
            if (child.LocalName.Equals(StringDecoder2.GetString(1580483708), StringComparison.OrdinalIgnoreCase))
            {
                entries.Add(XmlObjectInfo.FromXmlNode(child));
            }
        }
        document.SetEntries(entries.ToArray());
    }
}
