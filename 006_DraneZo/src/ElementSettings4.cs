/// <summary>
/// Holds settings read from one XML node: caption, description, identifier, a CompressionMethod
/// kind and four flags. Parse creates an instance and fills it in two passes over the node, first
/// its child nodes and then its attributes, each matched against names that StringDecoder2
/// supplies. Every field also has a plain getter and setter, so callers can change values after
/// parsing.
/// </summary>
internal class ElementSettings4
{
    private string caption;
    private string description;
    private string identifier;
    private CompressionMethod kind;
    private bool isHidden;
    private bool isReadOnly;
    private bool isRequired;
    private bool isCollapsed;

    internal string GetCaption() => caption;

    internal void SetCaption(string value) => caption = value;

    internal string GetDescription() => description;

    internal void SetDescription(string value) => description = value;

    internal string GetIdentifier() => identifier;

    internal void SetIdentifier(string value) => identifier = value;

    internal CompressionMethod GetKind() => kind;

    internal void SetKind(CompressionMethod value) => kind = value;

    internal bool GetIsHidden() => isHidden;

    internal void SetIsHidden(bool value) => isHidden = value;

    internal bool GetIsReadOnly() => isReadOnly;

    internal void SetIsReadOnly(bool value) => isReadOnly = value;

    internal bool GetIsRequired() => isRequired;

    internal void SetIsRequired(bool value) => isRequired = value;

    internal bool GetIsCollapsed() => isCollapsed;

    internal void SetIsCollapsed(bool value) => isCollapsed = value;

    /// <summary>
    /// Starts from a fresh instance, so anything absent from the XML keeps its default: null
    /// strings, false flags and kind (CompressionMethod)0. The child pass sets only the caption and
    /// the attribute pass sets everything else, so swapping the two calls would not change the
    /// result.
    /// </summary>
    internal static ElementSettings4 Parse(System.Xml.XmlNode node)
    {
        ElementSettings4 settings = new ElementSettings4();
        ReadChildNodes(node, settings);
        ReadAttributes(node, settings);
        return settings;
    }

    private static void ReadChildNodes(System.Xml.XmlNode node, ElementSettings4 settings)
    {
        foreach (System.Xml.XmlNode child in node.ChildNodes)
        {
            // Names are compared ordinally and ignoring case. If several children match, the last
            // one's InnerText wins, and that text includes all of its descendants' text.
            if (child.LocalName.Equals(StringDecoder2.GetString(1580228628), System.StringComparison.OrdinalIgnoreCase))
                settings.SetCaption(child.InnerText);
        }
    }

    /// <summary>
    /// Maps seven decoded values, in order, to kinds 0 through 6. A value that matches none leaves
    /// the kind untouched, which on a fresh instance is already 0, so an unknown value gives the
    /// same result as the first name.
    /// </summary>
    private static void ParseKind(ElementSettings4 settings, System.Xml.XmlAttribute attribute)
    {
        if (attribute.Value.Equals(StringDecoder2.GetString(1580665779), System.StringComparison.OrdinalIgnoreCase))
            settings.SetKind((CompressionMethod)0);
        else if (attribute.Value.Equals(StringDecoder2.GetString(1580950507), System.StringComparison.OrdinalIgnoreCase))
        {
            settings.SetKind((CompressionMethod)1);
        }
        else if (attribute.Value.Equals(StringDecoder2.GetString(1580466394), System.StringComparison.OrdinalIgnoreCase))
            settings.SetKind((CompressionMethod)2);
        else if (attribute.Value.Equals(StringDecoder2.GetString(1580950525), System.StringComparison.OrdinalIgnoreCase))
            settings.SetKind((CompressionMethod)3);
        else if (attribute.Value.Equals(StringDecoder2.GetString(1580950413), System.StringComparison.OrdinalIgnoreCase))
            settings.SetKind((CompressionMethod)4);
        else if (attribute.Value.Equals(StringDecoder2.GetString(1580950403), System.StringComparison.OrdinalIgnoreCase))
        {
            settings.SetKind((CompressionMethod)5);
        }
        else if (attribute.Value.Equals(StringDecoder2.GetString(1580467732), System.StringComparison.OrdinalIgnoreCase))
            settings.SetKind((CompressionMethod)6);
    }

    /// <summary>
    /// Dispatches on each attribute's local name, so prefixes are ignored and case does not matter.
    /// Attributes with any other name are skipped.
    /// </summary>
    private static void ReadAttributes(System.Xml.XmlNode node, ElementSettings4 settings)
    {
        foreach (System.Xml.XmlAttribute attribute in node.Attributes)
        {
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580571882), System.StringComparison.OrdinalIgnoreCase))
            {
                settings.SetDescription(attribute.Value);
                continue;
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580571839), System.StringComparison.OrdinalIgnoreCase))
                settings.SetIdentifier(attribute.Value);
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580950423), System.StringComparison.OrdinalIgnoreCase))
            {
                ParseKind(settings, attribute);
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580665426), System.StringComparison.OrdinalIgnoreCase))
            {
                // TryParse accepts only true or false, ignoring case and surrounding spaces; a
                // value such as 1 or yes fails and leaves the flag as it was. The same applies to
                // the other three flags.
                if (bool.TryParse(attribute.Value, out bool hidden))
                    settings.SetIsHidden(hidden);
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580570268), System.StringComparison.OrdinalIgnoreCase))
            {
                if (bool.TryParse(attribute.Value, out bool readOnly))
                    settings.SetIsReadOnly(readOnly);
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580204157), System.StringComparison.OrdinalIgnoreCase))
            {
                if (bool.TryParse(attribute.Value, out bool required))
                    settings.SetIsRequired(required);
            }
            else if (attribute.LocalName.Equals(StringDecoder2.GetString(1580950437), System.StringComparison.OrdinalIgnoreCase))
                if (bool.TryParse(attribute.Value, out bool collapsed))
                    settings.SetIsCollapsed(collapsed);
        }
    }
}
