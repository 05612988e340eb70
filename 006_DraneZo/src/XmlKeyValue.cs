/// <summary>
/// Key/value pair read from an XML node. The key comes from an attribute whose local name matches a
/// decoded string, compared case-insensitively, and the value is the node's full inner text.
/// </summary>
internal sealed class XmlKeyValue {
    private string key;
    private string value;
    internal string Key() {
        return key;
    }
    internal void Key(string newKey) {
        key = newKey;
    }
    internal string Value() {
        return value;
    }
    internal void Value(string newValue) {
        value = newValue;
    }
    internal static XmlKeyValue FromXmlNode(System.Xml.XmlNode node) {
        XmlKeyValue result = new XmlKeyValue();
        ReadAttributes(node, result);
        result.Value(node.InnerText);
        return result;
    }
    private static void ReadAttributes(System.Xml.XmlNode node, XmlKeyValue target) {
        // If several attributes match, the last one wins, and no match leaves the key null. Nodes
        // without an attribute collection, such as text nodes, have null Attributes, so this loop
        // throws for them.
        foreach (System.Xml.XmlAttribute attribute in node.Attributes) {
            if (attribute.LocalName.Equals(StringDecoder2.GetString(1580722739), System.StringComparison.OrdinalIgnoreCase)) {
                target.Key(attribute.Value);
            }
        }
    }
}
