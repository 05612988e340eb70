/// <summary>
/// Builds a key, label and value record from one XML node. Parse reads the key and label from the
/// text of child elements and the value from an attribute. Each is matched by local name ignoring
/// case, against names supplied by StringDecoder2.
/// </summary>
internal sealed class XmlNodeMetadata
{
    private string key;

    private string label;

    private string value;

    internal string GetKey()
    {
        return this.key;
    }

    internal void SetKey(string newKey)
    {
        this.key = newKey;
    }

    internal string GetLabel()
    {
        return this.label;
    }

    internal void SetLabel(string newLabel)
    {
        this.label = newLabel;
    }

    internal string GetValue()
    {
        return this.value;
    }

    internal void SetValue(string newValue)
    {
        this.value = newValue;
    }

    internal static XmlNodeMetadata Parse(System.Xml.XmlNode node)
    {
        XmlNodeMetadata metadata = new XmlNodeMetadata();

        // Children are read before attributes; the two steps fill separate fields, so the order
        // does not change the result.
        ReadChildElements(node, metadata);
        ReadAttributes(node, metadata);

        return metadata;
    }

    private static void ReadChildElements(System.Xml.XmlNode node, XmlNodeMetadata metadata)
    {
        // Unmatched children are ignored and fields with no match stay null. When several children
        // match the same name, the last one's InnerText wins, since each match overwrites the one
        // before.
        foreach (System.Xml.XmlNode child in node.ChildNodes)
        {
            if (child.LocalName.Equals(StringDecoder2.GetString(1580953039), System.StringComparison.OrdinalIgnoreCase))
            {
                metadata.SetKey(child.InnerText);
            }
            else if (child.LocalName.Equals(StringDecoder2.GetString(1580949944), System.StringComparison.OrdinalIgnoreCase))
            {
                metadata.SetLabel(child.InnerText);
            }
        }
    }

    private static void ReadAttributes(System.Xml.XmlNode node, XmlNodeMetadata metadata)
    {
        // The node must be an element, because XmlNode.Attributes is null for other node types. If
        // several attributes share the matching local name under different prefixes, the last
        // value wins.
        foreach (System.Xml.XmlAttribute attribute in node.Attributes)
        {
            if (!attribute.LocalName.Equals(StringDecoder2.GetString(1580953055), System.StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            metadata.SetValue(attribute.Value);
        }
    }
}
