/*
 * Holder for a name, kind and text read from an XML node. FromNode copies two attributes, matched
 * by local name ignoring case, plus the node's inner text.
 */
using System;
using System.Xml;

internal sealed class NodeInfo
{
    private string name;
    private string kind;
    private string text;

    internal string GetName()
    {
        return name;
    }

    internal void SetName(string a)
    {
        name = a;
    }

    internal string GetKind()
    {
        return kind;
    }

    internal void SetKind(string a)
    {
        kind = a;
    }

    internal string GetText()
    {
        return text;
    }

    internal void SetText(string a)
    {
        text = a;
    }

    internal static NodeInfo FromNode(XmlNode a)
    {
        NodeInfo info = new NodeInfo();
        ReadAttributes(a, info);
        // InnerText concatenates the text of all descendants.
        info.SetText(a.InnerText);
        return info;
    }

    private static void ReadAttributes(XmlNode a, NodeInfo b)
    {
        // Attributes is null for non-element nodes, so the loop expects an element. If a matched
        // attribute name repeats, the last value wins. Unmatched attributes are ignored, and
        // missing ones leave their fields null.
        foreach (XmlAttribute attribute in a.Attributes)
        {
            if (attribute.LocalName.Equals(StringTable5.Lookup(-844739806), StringComparison.OrdinalIgnoreCase))
            {
                b.SetName(attribute.Value);
            }
            else if (attribute.LocalName.Equals(StringTable5.Lookup(-844737472), StringComparison.OrdinalIgnoreCase))
            {
                b.SetKind(attribute.Value);
            }
        }
    }
}
