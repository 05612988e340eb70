using System;
using System.Xml;

/// <summary>
/// Holds three values read from the attributes of an XML node.
/// </summary>
internal sealed class NodeAttributes
{
    /// <summary>
    /// The primary value
    /// </summary>
    private string primaryValue = null;
    /// <summary>
    /// The secondary value
    /// </summary>
    private string secondaryValue = null;
    /// <summary>
    /// The tertiary value
    /// </summary>
    private string tertiaryValue = null;

    /// <summary>
    /// Gets the primary value.
    /// </summary>
    /// <returns>System.String.</returns>
    internal string GetPrimaryValue()
    {
        return this.primaryValue;
    }

    /// <summary>
    /// Sets the primary value.
    /// </summary>
    /// <param name="value">The value.</param>
    internal void SetPrimaryValue(string value)
    {
        this.primaryValue = value;
    }

    /// <summary>
    /// Gets the secondary value.
    /// </summary>
    /// <returns>System.String.</returns>
    internal string GetSecondaryValue()
    {
        return this.secondaryValue;
    }

    /// <summary>
    /// Sets the secondary value.
    /// </summary>
    /// <param name="value">The value.</param>
    internal void SetSecondaryValue(string value)
    {
        this.secondaryValue = value;
    }

    /// <summary>
    /// Gets the tertiary value.
    /// </summary>
    /// <returns>System.String.</returns>
    internal string GetTertiaryValue()
    {
        return this.tertiaryValue;
    }

    /// <summary>
    /// Sets the tertiary value.
    /// </summary>
    /// <param name="value">The value.</param>
    internal void SetTertiaryValue(string value)
    {
        this.tertiaryValue = value;
    }

    /// <summary>
    /// Creates an instance from the XML node.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <returns>NodeAttributes.</returns>
    internal static NodeAttributes FromXmlNode(XmlNode node)
    {
        NodeAttributes attributes = new NodeAttributes();
        // Attributes that match none of the three names leave the values null, so callers must be
        // ready for any of them to be null.
        ReadAttributes(node, attributes);
        return attributes;
    }

    /// <summary>
    /// Reads the attributes.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="configuration">The configuration.</param>
    private static void ReadAttributes(XmlNode node, NodeAttributes configuration)
    {
        XmlAttribute attribute1 = null;
        // A node with no attributes collection, such as a text node, makes Attributes null and
        // this loop throws.
        foreach (XmlAttribute attribute2 in node.Attributes)
        {
            attribute1 = attribute2;
            // Names are compared without regard to case. When the same name appears more than
            // once, the last occurrence wins.
            if (attribute1.LocalName.Equals(StringDecoder2.GetString(1580950032), StringComparison.OrdinalIgnoreCase))
            {
                configuration.SetPrimaryValue(attribute1.Value);
                continue;
            }

            if (attribute1.LocalName.Equals(StringDecoder2.GetString(1580950055), StringComparison.OrdinalIgnoreCase))
            {
                configuration.SetSecondaryValue(attribute1.Value);
                continue;
            }

            if (attribute1.LocalName.Equals(StringDecoder2.GetString(1580950074), StringComparison.OrdinalIgnoreCase))
                configuration.SetTertiaryValue(attribute1.Value);
        }
    }
}
