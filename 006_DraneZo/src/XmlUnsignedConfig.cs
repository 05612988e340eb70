/*
 * Builds a config element from an XML node. Its recognized children become an item array, and its
 * attributes set a revision number, an element kind and an optional sequence. FromXml4 reads
 * children before attributes and returns a new object on each call. Names are compared by local
 * name, ignoring case.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

#pragma warning disable CS1591
#pragma warning disable CS1570
#pragma warning disable CS1572
#pragma warning disable CS1573
#pragma warning disable CS0108
#pragma warning disable CA2211
#pragma warning disable CA2231
#pragma warning disable CS8613 
#pragma warning disable CA2227 
#pragma warning disable CS8602
#pragma warning disable CS8618
#pragma warning disable CS8604
#pragma warning disable CS8625
internal sealed class XmlUnsignedConfig : ParsedElement
{
    private uint revision;
    internal uint GetRevision()
    {
        return this.revision;
    }
    internal void SetRevision(uint value)
    {
        this.revision = value;
    }
    internal static XmlUnsignedConfig FromXml4(XmlNode node)
    {
        XmlUnsignedConfig config = new XmlUnsignedConfig();
        XmlUnsignedConfig.ParseChildren(node, config);
        XmlUnsignedConfig.ParseAttributes(node, config);
        return config;
    }
    private static void ParseChildren(XmlNode node, XmlUnsignedConfig config)
    {
        // Items are collected in document order, each recognized child handled by the loader for
        // its name; children with other names are left out.
        List<object> items = new List<object>();
        foreach (XmlNode child in node.ChildNodes)
        {
            // These tests are not chained with else, so each child is checked against every name
            // in turn.
            if (child.LocalName.Equals(StringDecoder2.GetString(1580949875), global::System.StringComparison.OrdinalIgnoreCase))
            {
                items.Add(ShapeXmlModel.FromXml(child));
            }
            if (child.LocalName.Equals(StringDecoder2.GetString(1580949762), global::System.StringComparison.OrdinalIgnoreCase))
            {
                items.Add(XmlElementModel.FromXml(child));
            }
            if (child.LocalName.Equals(StringDecoder2.GetString(1580949805), global::System.StringComparison.OrdinalIgnoreCase))
            {
                items.Add(XmlElementLoader.Load(child));
            }
            if (child.LocalName.Equals(StringDecoder2.GetString(1580949823), global::System.StringComparison.OrdinalIgnoreCase))
            {
                items.Add(XmlSettingsParser.FromXml(child));
            }
            if (child.LocalName.Equals(StringDecoder2.GetString(1580949957), global::System.StringComparison.OrdinalIgnoreCase))
            {
                items.Add(CompositeXmlNode.FromXml3(child));
            }
        }
        // SetItems runs even when no child matches, so the items become an empty array rather than
        // staying unset.
        config.SetItems(items.ToArray());
    }
    private static void ParseKind(XmlUnsignedConfig config, XmlAttribute attribute)
    {
        // Maps the value to Shape, Text, Image or Group; any other value leaves the kind as it
        // was.
        if (attribute.Value.Equals(StringDecoder2.GetString(1580727622), global::System.StringComparison.OrdinalIgnoreCase))
        {
            config.SetKind(ElementKind.Shape);
        }
        else
        {
            if (attribute.Value.Equals(StringDecoder2.GetString(1580723001), global::System.StringComparison.OrdinalIgnoreCase))
            {
                config.SetKind(ElementKind.Text);
                return;
            }
            if (attribute.Value.Equals(StringDecoder2.GetString(1580953524), global::System.StringComparison.OrdinalIgnoreCase))
            {
                config.SetKind(ElementKind.Image);
                return;
            }
            if (attribute.Value.Equals(StringDecoder2.GetString(1580245519), global::System.StringComparison.OrdinalIgnoreCase))
            {
                config.SetKind(ElementKind.Group);
            }
        }
    }
    private static void ParseAttributes(XmlNode node, XmlUnsignedConfig config)
    {
        foreach (XmlAttribute attribute in node.Attributes)
        {
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580231791), global::System.StringComparison.OrdinalIgnoreCase))
            {
                uint parsedRevision;
                // Rejects signs, decimals and values above uint.MaxValue, so -3 or 2.5 leaves the
                // revision at 0 unless an earlier attribute set it.
                if (!uint.TryParse(attribute.Value, out parsedRevision))
                {
                    continue;
                }
                config.SetRevision(parsedRevision);
                continue;
            }
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580725613), global::System.StringComparison.OrdinalIgnoreCase))
            {
                XmlUnsignedConfig.ParseKind(config, attribute);
                continue;
            }
            // Looked up with the same string id as the priority attribute in XmlConfig, and
            // likewise kept as a nullable uint; an unparsable value is not stored.
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580953277), global::System.StringComparison.OrdinalIgnoreCase))
            {
                uint sequence;
                if (uint.TryParse(attribute.Value, out sequence))
                {
                    config.SetSequence((uint?)sequence);
                }
            }
        }
    }
}
#pragma warning restore CS1591
