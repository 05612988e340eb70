using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

internal sealed class ItemSet
{
    private ElementInfo4[] items;
    
    internal ElementInfo4[] GetItems()
    {
        return this.items;
    }
    
    internal void SetItems(ElementInfo4[] value)
    {
        this.items = value;
    }
    
    /// <summary>
    /// Returns null when neither the name nor any fallback is found; the stream is disposed after
    /// parsing.
    /// </summary>
    internal static ItemSet LoadFromAssembly(ArchiveWriter2 archive, string name, string[] fallbacks)
    {
        PackageEntry entry = PdfHelpers.FindEntryWithFallback(archive, name, fallbacks);
        if (entry == null)
        {
            return null;
        }
        
        using (ResourceStream stream = entry.dfld())
        {
            return LoadFromStream(((Stream)(stream)));
        }
    }
    
    internal static ItemSet LoadFromStream(Stream stream)
    {
        XmlDocument document = new XmlDocument();
        // With no resolver, external entities and DTDs are not fetched while loading.
        document.XmlResolver = null;
        document.Load(stream);
        // Only top-level nodes are checked; the first whose name matches (ignoring case) is used,
        // otherwise the result is null.
        foreach (XmlNode node in document.ChildNodes)
        {
            if (!node.LocalName.Equals(StringDecoder2.GetString(1580949584), StringComparison.OrdinalIgnoreCase))
                continue;
            return LoadFromNode(node);
        }
        
        return null;
    }
    
    internal static ItemSet LoadFromNode(XmlNode node)
    {
        ItemSet result = new ItemSet();
        ReadItems(node, result);
        return result;
    }
    
    private static void ReadItems(XmlNode node, ItemSet target)
    {
        List<ElementInfo4> list = new List<ElementInfo4>();
        foreach (XmlNode child in node.ChildNodes)
        {
            // Child elements with other names are skipped.
            if (!child.LocalName.Equals(StringDecoder2.GetString(1580949602), StringComparison.OrdinalIgnoreCase))
                continue;
            list.Add(ElementInfo4.FromXml(child));
        }
        
        target.SetItems(list.ToArray());
    }
}
