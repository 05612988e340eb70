/*
 * Reads label, hint and category from three attributes of an XML node: namespace, prefix and
 * shortDesc, matched by local name regardless of case. Other attributes are ignored, and any of
 * the three that is absent leaves its value null.
 */
using System.Xml;

internal sealed class XmlAttributeValues
{
    private string label;
    private string hint;
    private string category;

    internal string GetLabel()
    {
        return label;
    }

    internal void SetLabel(string value)
    {
        label = value;
    }

    internal string GetHint()
    {
        return hint;
    }

    internal void SetHint(string value)
    {
        hint = value;
    }

    internal string GetCategory()
    {
        return category;
    }

    internal void SetCategory(string value)
    {
        category = value;
    }

    internal static XmlAttributeValues Parse(System.Xml.XmlNode rootNode)
    {
        var schema = new XmlAttributeValues();

        ReadAttributes(rootNode, schema);

        return schema;
    }

    private static void ReadAttributes(System.Xml.XmlNode rootNode, XmlAttributeValues sch)
    {
        // XmlNode.Attributes is null for nodes other than elements, so such a node makes this loop
        // throw; when a local name repeats under different prefixes, the last one read wins.
        foreach (System.Xml.XmlAttribute attr in rootNode.Attributes)
        {
            if (attr.LocalName.Equals("namespace", System.StringComparison.OrdinalIgnoreCase))
            {
                sch.SetLabel(attr.Value);
                continue;
            }
            else if (attr.LocalName.Equals("prefix", System.StringComparison.OrdinalIgnoreCase))
                sch.SetHint(attr.Value);
            else if (attr.LocalName.Equals("shortDesc", System.StringComparison.OrdinalIgnoreCase))
                sch.SetCategory(attr.Value);
        }
    }
}
