/// <summary>
/// Builds an element from an XML node in two passes. The first pass takes the inner texts of the
/// children of one matching child node. The second pass scans the node's attributes for a kind, an
/// integer number and a text. Element and attribute names are compared case-insensitively against
/// table lookups. Anything that does not match is ignored, so those fields keep their defaults:
/// null values and text, zero number and the default kind.
/// </summary>
internal class ElementBase18 {
    private string[] values;
    private AttributeKind2 kind;
    private int number;
    private string text;
    internal string[] GetValues() {
        return values;
    }
    internal void SetValues(string[] newValues) {
        values = newValues;
    }
    internal AttributeKind2 GetKind() {
        return kind;
    }
    internal void SetKind(AttributeKind2 newKind) {
        kind = newKind;
    }
    internal int GetNumber() {
        return number;
    }
    internal void SetNumber(int newNumber) {
        number = newNumber;
    }
    internal string GetText() {
        return text;
    }
    internal void SetText(string newText) {
        text = newText;
    }
    /// <summary>
    /// Values are read before attributes; the two passes touch different fields, so their order
    /// does not change the result.
    /// </summary>
    internal static ElementBase18 FromXml(System.Xml.XmlNode node) {
        ElementBase18 result = new ElementBase18();
        ReadValues(node, result);
        ReadAttributes(node, result);
        return result;
    }
    /// <summary>
    /// Only the first child whose name matches supplies values, because the method returns after
    /// it; later matching children are ignored.
    /// </summary>
    private static void ReadValues(System.Xml.XmlNode node, ElementBase18 target) {
        foreach (System.Xml.XmlNode child in node.ChildNodes) {
            if (!child.LocalName.Equals(StringTable5.Lookup(-844457131), System.StringComparison.OrdinalIgnoreCase)) {
                continue;
            }
            target.SetValues(GetInnerTexts(child.ChildNodes));
            return;
        }
    }
    /// <summary>
    /// Returns one entry per node, in list order, with the node's InnerText; an empty list gives an
    /// empty array.
    /// </summary>
    protected static string[] GetInnerTexts(System.Xml.XmlNodeList nodes) {
        string[] texts = new string[nodes.Count];
        for (int i = 0; i < nodes.Count; i++) {
            texts[i] = nodes[i].InnerText;
        }
        return texts;
    }
    /// <summary>
    /// A value matching none of the three lookups leaves the kind unchanged rather than throwing.
    /// </summary>
    private static void ParseKind(ElementBase18 target, System.Xml.XmlAttribute attribute) {
        if (attribute.Value.Equals(StringTable5.Lookup(-845028658), System.StringComparison.OrdinalIgnoreCase)) {
            target.SetKind(AttributeKind2.Primary);
            return;
        }
        if (attribute.Value.Equals(StringTable5.Lookup(-845087109), System.StringComparison.OrdinalIgnoreCase)) {
            target.SetKind(AttributeKind2.Secondary);
            return;
        }
        if (attribute.Value.Equals(StringTable5.Lookup(-845087231), System.StringComparison.OrdinalIgnoreCase)) {
            target.SetKind(AttributeKind2.Tertiary);
        }
    }
    /// <summary>
    /// A later attribute of the same name overwrites an earlier one, since each match calls the
    /// setter again.
    /// </summary>
    private static void ReadAttributes(System.Xml.XmlNode node, ElementBase18 target) {
        foreach (System.Xml.XmlAttribute attribute in node.Attributes) {
            if (attribute.LocalName.Equals(StringTable5.Lookup(-844737472), System.StringComparison.OrdinalIgnoreCase)) {
                ParseKind(target, attribute);
                continue;
            }
            if (attribute.LocalName.Equals(StringTable5.Lookup(-845034253), System.StringComparison.OrdinalIgnoreCase)) {
                int parsed;
                // A number attribute that fails integer parsing is skipped silently and leaves the
                // number at its previous value.
                if (int.TryParse(attribute.Value, out parsed)) {
                    target.SetNumber(parsed);
                }
            } else if (attribute.LocalName.Equals(StringTable5.Lookup(-844457113), System.StringComparison.OrdinalIgnoreCase)) {
                target.SetText(attribute.Value);
            }
        }
    }
}
