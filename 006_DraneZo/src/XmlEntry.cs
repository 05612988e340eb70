/// <summary>
/// Holds an order number and a label read from an XML node's attributes: FromXmlNode creates an
/// empty entry and ReadAttributes fills it. Each field stays at its default, 0 or null, when the
/// matching attribute is absent.
/// </summary>
internal sealed class XmlEntry
{
    private uint order;

    private string label;

    internal uint GetOrder()
    {
        return this.order;
    }

    internal void SetOrder(uint value)
    {
        this.order = value;
    }

    internal string GetLabel()
    {
        return this.label;
    }

    internal void SetLabel(string value)
    {
        this.label = value;
    }

    internal static XmlEntry FromXmlNode(System.Xml.XmlNode node)
    {
        XmlEntry entry = new XmlEntry();
        ReadAttributes(node, entry);
        return entry;
    }

    private static void ReadAttributes(System.Xml.XmlNode node, XmlEntry entry)
    {
        foreach (System.Xml.XmlAttribute attribute in node.Attributes)
        {
            // Names match by local name ignoring case, so when two attributes match, the later one
            // overwrites the earlier value.
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580231791), System.StringComparison.OrdinalIgnoreCase))
            {
                uint value;
                // A value that is not a valid uint, such as '-1' or 'abc', is skipped and leaves
                // any earlier order in place.
                if (!uint.TryParse(attribute.Value, out value))
                {
                    continue;
                }
                entry.SetOrder(value);
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580952626), System.StringComparison.OrdinalIgnoreCase))
            {
                entry.SetLabel(attribute.Value);
            }
        }
    }
}
