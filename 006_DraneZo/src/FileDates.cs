/// <summary>
/// Holds an optional modified timestamp and an optional created timestamp, both filled from an XML
/// node's attributes by FromXmlNode. Either one stays null when its attribute is absent or cannot
/// be parsed.
/// </summary>
internal sealed class FileDates {
    private System.Nullable<System.DateTime> modified;
    private System.Nullable<System.DateTime> created;
    internal System.Nullable<System.DateTime> GetModified() {
        return modified;
    }
    internal void SetModified(System.Nullable<System.DateTime> value) {
        modified = value;
    }
    internal System.Nullable<System.DateTime> GetCreated() {
        return created;
    }
    internal void SetCreated(System.Nullable<System.DateTime> value) {
        created = value;
    }
    internal static FileDates FromXmlNode(System.Xml.XmlNode node) {
        FileDates dates = new FileDates();
        ReadAttributes(node, dates);
        return dates;
    }
    private static void ReadAttributes(System.Xml.XmlNode node, FileDates dates) {
        // Attributes are matched by local name, so any prefix is ignored, and case is ignored too.
        // Other attributes are skipped, and if a name repeats, the last value that parses wins.
        foreach (System.Xml.XmlAttribute attribute in node.Attributes) {
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580952757), System.StringComparison.OrdinalIgnoreCase)) {
                System.DateTime modifiedValue;
                // TryParse uses the current culture, and a failed parse leaves the date unset
                // instead of throwing.
                if (System.DateTime.TryParse(attribute.Value, out modifiedValue)) {
                    dates.SetModified(new System.Nullable<System.DateTime>(modifiedValue));
                }
                // Once an attribute has been taken as the modified date, it is not tested against
                // the created name.
                continue;
            }
            System.DateTime createdValue;
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580953413), System.StringComparison.OrdinalIgnoreCase) && System.DateTime.TryParse(attribute.Value, out createdValue)) {
                dates.SetCreated(new System.Nullable<System.DateTime>(createdValue));
            }
        }
    }
}
