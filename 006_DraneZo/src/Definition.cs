/*
 * Loads a definition, which is a title plus an array of element settings, from XML taken from a
 * named package entry or straight from a stream. LoadFromPackage looks up the entry and opens it,
 * then hands the stream to LoadFromStream. LoadFromStream finds the root element and passes it to
 * LoadFromNode. ParseChildren then walks that node's direct children, storing the title text and
 * turning each setting child into an ElementSetting. A null result means that the entry or the
 * root element was not found.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

internal sealed class Definition
{
    private string title;
    private ElementSetting[] items;

    internal string GetTitle()
    {
        return title;
    }

    internal void SetTitle(string value)
    {
        title = value;
    }

    internal ElementSetting[] GetItems()
    {
        return items;
    }

    internal void SetItems(ElementSetting[] value)
    {
        items = value;
    }

    internal static Definition LoadFromPackage(ArchiveWriter2 archive, string name, string[] fallbackNames)
    {
        PackageEntry entry = PdfHelpers.FindEntryWithFallback(archive, name, fallbackNames);
        // A missing entry gives a null definition rather than an exception, so callers must check
        // the result.
        if (entry == null)
        {
            return null;
        }
        // The using block disposes the entry stream once parsing returns or throws.
        using (ResourceStream stream = entry.dfld())
        {
            return LoadFromStream(stream);
        }
    }

    internal static Definition LoadFromStream(Stream stream)
    {
        XmlDocument document = new XmlDocument();
        // With no resolver, the parser does not fetch external resources such as DTDs that the
        // document refers to.
        document.XmlResolver = null;
        document.Load(stream);
        // Only the document's top-level nodes are checked, case-insensitively by local name, so a
        // matching element nested deeper is never found.
        foreach (XmlNode node in document.ChildNodes)
        {
            if (node.LocalName.Equals(StringDecoder2.GetString(1580940432), StringComparison.OrdinalIgnoreCase))
            {
                return LoadFromNode(node);
            }
        }
        return null;
    }

    internal static Definition LoadFromNode(XmlNode node)
    {
        Definition definition = new Definition();
        ParseChildren(node, definition);
        return definition;
    }

    private static void ParseChildren(XmlNode node, Definition definition)
    {
        // Settings keep document order. If several title children appear, the last one wins
        // because each overwrites the one before.
        List<ElementSetting> settings = new List<ElementSetting>();
        foreach (XmlNode child in node.ChildNodes)
        {
            if (child.LocalName.Equals(StringDecoder2.GetString(1580952134), StringComparison.OrdinalIgnoreCase))
            {
                definition.SetTitle(child.InnerText);
                continue;
            }
            if (child.LocalName.Equals(StringDecoder2.GetString(1580676423), StringComparison.OrdinalIgnoreCase))
            {
                settings.Add(ElementSetting.FromXmlNode(child));
            }
        }
        // Items is always assigned, and it becomes an empty array when no setting children exist.
        definition.SetItems(settings.ToArray());
    }
}
