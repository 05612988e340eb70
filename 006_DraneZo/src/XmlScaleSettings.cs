/// <summary>
/// Reads scale settings from an XML element: a child with the matching local name is parsed by
/// BorderParser.Parse into the source, and a matching attribute gives an optional scale. Children
/// are read before attributes, and names compare ignoring case.
/// </summary>
internal sealed class XmlScaleSettings {
    private BorderParser source;
    /// <summary>
    /// Stays null when the attribute is missing or does not parse.
    /// </summary>
    private System.Nullable<double> scale;
    internal BorderParser GetSource() {
        return source;
    }
    internal void SetSource(BorderParser value) {
        source = value;
    }
    internal System.Nullable<double> GetScale() {
        return scale;
    }
    internal void SetScale(System.Nullable<double> value) {
        scale = value;
    }
    internal static XmlScaleSettings ParseXml(System.Xml.XmlNode node) {
        XmlScaleSettings settings = new XmlScaleSettings();
        ParseChildNodes(node, settings);
        ParseAttributes(node, settings);
        return settings;
    }
    private static void ParseChildNodes(System.Xml.XmlNode node, XmlScaleSettings settings) {
        foreach (System.Xml.XmlNode child in node.ChildNodes) {
            if (child.LocalName.Equals(StringTable5.Lookup(-844739952), System.StringComparison.OrdinalIgnoreCase)) {
                // Every matching child replaces the source, so the last one wins.
                settings.SetSource(BorderParser.Parse(child));
            }
        }
    }
    private static void ParseAttributes(System.Xml.XmlNode node, XmlScaleSettings settings) {
        foreach (System.Xml.XmlAttribute attribute in node.Attributes) {
            if (attribute.LocalName.Equals(StringTable5.Lookup(-844454699), System.StringComparison.OrdinalIgnoreCase)) {
                double value;
                // Only digits and a decimal point are allowed, read in invariant culture: '1.5'
                // gives 1.5, while '-1.5', '1e3', '1,5' and ' 2' fail and leave the scale unset.
                if (double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out value)) {
                    settings.SetScale(new System.Nullable<double>(value));
                }
            }
        }
    }
}
