/*
 * Builds a list of item definitions from an XML configuration that can come from an archive entry,
 * a stream or an already parsed node. The archive overload finds the entry and opens it, then
 * hands the stream on. The stream overload picks the first top-level node with the expected name
 * and passes it to the node overload. The node overload gathers each matching child as an
 * ItemDefinition and stores them as the children array.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

internal sealed class ConfigDocument2
{
    private ItemDefinition[] _children;

    internal ItemDefinition[] GetChildren()
    {
        return _children;
    }

    internal void SetChildren(ItemDefinition[] value)
    {
        _children = value;
    }

    internal static ConfigDocument2 Load(ArchiveWriter2 inputDir, string relationshipPath, string[] sharedResourceList)
    {
        PackageEntry inputStream = PdfHelpers.FindEntryWithFallback(inputDir, relationshipPath, sharedResourceList);
        // A missing entry gives null instead of an exception, so callers have to check the result.
        if (inputStream == null)
        {
            return null;
        }
        using (ResourceStream ipStream = inputStream.dfld())
        {
            return Load((Stream)ipStream);
        }
    }

    internal static ConfigDocument2 Load(Stream inputStream)
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(inputStream);
        foreach (XmlNode root in doc.ChildNodes)
        {
            // Names are matched on the local name only, ignoring case and prefix. Only the first
            // matching top-level node is read; if none matches, the result is null.
            if (!root.LocalName.Equals(StringDecoder2.GetString(1580949928), StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }
            return Load(root);
        }
        return null;
    }

    internal static ConfigDocument2 Load(XmlNode node)
    {
        ConfigDocument2 document = new ConfigDocument2();
        ReadStructure(node, document);
        return document;
    }

    private static void ReadStructure(XmlNode node, ConfigDocument2 document)
    {
        List<ItemDefinition> items = new List<ItemDefinition>();
        foreach (XmlNode child in node.ChildNodes)
        {
            // Children with any other name are skipped, so a node with no matching children still
            // gets an empty array, not null.
            if (!child.LocalName.Equals(StringDecoder2.GetString(1581216303), StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }
            items.Add(ItemDefinition.FromXml(child));
        }
        document.SetChildren(items.ToArray());
    }
}
