using System;
using System.Xml;

/// <summary>
/// Style settings and label read from an XML element.
/// </summary>
internal sealed class ElementSettings2
{
    #region Fields

    private StyleSettings content;

    private string label;

    #endregion

    #region Properties
    /// <summary>
    /// Gets the style settings.
    /// </summary>
    internal StyleSettings GetContent()
    {
        return this.content;
    }

    /// <summary>
    /// Sets the style settings.
    /// </summary>
    /// <param name="content">The style settings.</param>
    internal void SetContent(StyleSettings content)
    {
        this.content = content;
    }

    /// <summary>
    /// Gets the label.
    /// </summary>
    internal string GetLabel()
    {
        return this.label;
    }

    /// <summary>
    /// Sets the label.
    /// </summary>
    /// <param name="label">The label.</param>
    internal void SetLabel(string label)
    {
        this.label = label;
    }
    #endregion Properties

    #region Methods

    internal static ElementSettings2 FromXmlNode(XmlNode node)
    {
        ElementSettings2 settings = new ElementSettings2();

        // Content is read before the label; each reader keeps the last match it finds.
        ReadContent(node, settings);

        ReadLabel(node, settings);

        return settings;

    }

    private static void ReadContent(XmlNode xmlView, ElementSettings2 settings)
    {
        // Child names are matched ignoring case; when several children match, the last one wins,
        // and none leaves the content null.
        foreach (XmlNode child in xmlView.ChildNodes)
        {
            if (child.LocalName.Equals(StringDecoder2.GetString(1580231987), StringComparison.OrdinalIgnoreCase))
            {
                settings.SetContent(StyleSettings.FromXml(child));
            }
        }
    }

    private static void ReadLabel(XmlNode xmlView, ElementSettings2 settings)
    {
        // Attribute names are matched ignoring case; with no matching attribute the label stays
        // null.
        foreach (XmlAttribute attribute in xmlView.Attributes)
        {
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580722739), StringComparison.OrdinalIgnoreCase))
            {
                settings.SetLabel(attribute.Value);
            }
        }
    }
    #endregion Methods
}
