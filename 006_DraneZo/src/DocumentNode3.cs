/*
 * Builds a tree of nodes from XML. Parse creates a node, reads its child elements, then its
 * attributes. A child with one name supplies the entries array through PdfHelpers.ParseElements,
 * and a child with another name is parsed recursively and becomes a child node. Attributes fill
 * the name, an optional index and an enabled flag. Names are matched on LocalName, ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Xml;

internal sealed class DocumentNode3
{
    private XmlSectionParser[] entries;
    private DocumentNode3[] children;
    private string name;
    private int? index;
    private bool enabled;

    internal XmlSectionParser[] GetEntries()
    {
        return entries;
    }

    internal void SetEntries(XmlSectionParser[] value)
    {
        entries = value;
    }

    internal DocumentNode3[] GetChildren()
    {
        return children;
    }

    internal void SetChildren(DocumentNode3[] value)
    {
        children = value;
    }

    internal string GetName()
    {
        return name;
    }

    internal void SetName(string value)
    {
        name = value;
    }

    internal int? GetIndex()
    {
        return index;
    }

    internal void SetIndex(int? value)
    {
        index = value;
    }

    internal bool GetEnabled()
    {
        return enabled;
    }

    internal void SetEnabled(bool value)
    {
        enabled = value;
    }

    internal static DocumentNode3 Parse(XmlNode node)
    {
        DocumentNode3 result = new DocumentNode3();
        ParseChildren(node, result);
        ParseAttributes(node, result);
        return result;
    }

    private static void ParseChildren(XmlNode node, DocumentNode3 target)
    {
        List<DocumentNode3> childNodes = new List<DocumentNode3>();
        // Children matching neither name are skipped. If the entries element appears more than
        // once, the last one wins, because each match replaces the array.
        foreach (XmlNode child in node.ChildNodes)
        {
            if (child.LocalName.Equals(StringDecoder2.GetString(1581094544), StringComparison.OrdinalIgnoreCase))
            {
                target.SetEntries(PdfHelpers.ParseElements(child.ChildNodes));
                continue;
            }

            if (child.LocalName.Equals(StringDecoder2.GetString(1580952768), StringComparison.OrdinalIgnoreCase))
            {
                childNodes.Add(Parse(child));
            }
        }

        // After Parse, children is always set: an empty array when no child element matched, never
        // null.
        target.SetChildren(childNodes.ToArray());
    }

    private static void ParseAttributes(XmlNode node, DocumentNode3 target)
    {
        // The node must be one whose Attributes collection is non-null, such as an element. For
        // the document node itself, Attributes is null and enumerating it throws.
        foreach (XmlAttribute attribute in node.Attributes)
        {
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580725593), StringComparison.OrdinalIgnoreCase))
            {
                target.SetName(attribute.Value);
                continue;
            }

            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580219903), StringComparison.OrdinalIgnoreCase))
            {
                int parsedIndex;
                // Unparseable text such as "abc" leaves the index null, while "3" stores 3.
                if (int.TryParse(attribute.Value, out parsedIndex))
                {
                    target.SetIndex(parsedIndex);
                }
            }
            else
            {
                bool parsedEnabled;
                // bool.TryParse accepts "true" or "false" in any case. A value like "yes" leaves
                // enabled at its default of false.
                if (attribute.LocalName.Equals(StringDecoder2.GetString(1580469864), StringComparison.OrdinalIgnoreCase) && bool.TryParse(attribute.Value, out parsedEnabled))
                {
                    target.SetEnabled(parsedEnabled);
                }
            }
        }
    }
}
