/*
 * Reads one XML element into a definition with four optional parts: metadata, a label, an array of
 * entries and a description. FromXml creates an empty definition and walks the node's direct
 * children once, comparing each local name case-insensitively with four encoded names and ignoring
 * children that match none. Parts whose child is absent stay null, and a repeated child replaces
 * the value set by an earlier one.
 */
using System;
using System.Xml;

internal sealed class ElementDefinition
{
    private DocumentMetadata2 metadata;

    private string label;

    private XmlSettings4[] entries;

    private string description;

    internal DocumentMetadata2 GetMetadata()
    {
        return metadata;
    }

    internal void SetMetadata(DocumentMetadata2 value)
    {
        metadata = value;
    }

    internal string GetLabel()
    {
        return label;
    }

    internal void SetLabel(string value)
    {
        label = value;
    }

    internal XmlSettings4[] GetEntries()
    {
        return entries;
    }

    internal void SetEntries(XmlSettings4[] value)
    {
        entries = value;
    }

    internal string GetDescription()
    {
        return description;
    }

    internal void SetDescription(string value)
    {
        description = value;
    }

    internal static ElementDefinition FromXml(XmlNode node)
    {
        ElementDefinition obj = new ElementDefinition();
        ReadChildren(node, obj);
        return obj;
    }

    private static void ReadChildren(XmlNode node, ElementDefinition target)
    {
        foreach (XmlNode childNode in node.ChildNodes)
        {
            if (childNode.LocalName.Equals(StringDecoder2.GetString(1580205945), StringComparison.OrdinalIgnoreCase))
            {
                target.SetMetadata(DocumentMetadata2.Parse(childNode));
                continue;
            }
            if (childNode.LocalName.Equals(StringDecoder2.GetString(1580953103), StringComparison.OrdinalIgnoreCase))
            {
                // InnerText joins the text of the child and all its descendants.
                target.SetLabel(childNode.InnerText);
                continue;
            }
            if (childNode.LocalName.Equals(StringDecoder2.GetString(1580953117), StringComparison.OrdinalIgnoreCase))
            {
                // The array is sized from every child node, not only elements, so each child of
                // any kind is handed to XmlSettings4.Load; an entries node with three children
                // gives three slots.
                XmlSettings4[] array = new XmlSettings4[childNode.ChildNodes.Count];
                for (int i = 0; i < childNode.ChildNodes.Count; i++)
                {
                    XmlNode entryNode = childNode.ChildNodes[i];
                    array[i] = XmlSettings4.Load(entryNode);
                }
                target.SetEntries(array);
                continue;
            }
            // The last name is tested negated so any child that matched nothing is skipped.
            if (!childNode.LocalName.Equals(StringDecoder2.GetString(1580940432), StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }
            target.SetDescription(childNode.InnerText);
        }
    }
}
