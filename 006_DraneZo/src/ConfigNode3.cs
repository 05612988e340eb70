/// <summary>
/// Builds a tree of nodes from XML. FromXml reads the child elements first: one kind of child
/// supplies the item list, and another kind is parsed recursively into sub-nodes. It then reads
/// attributes for a tag, an optional integer index and a flag. All names are matched
/// case-insensitively by local name, and children or attributes with other names are ignored.
/// </summary>
internal sealed class ConfigNode3
{
    private NodeContentReader[] items;
    private ConfigNode3[] subNodes;
    private string tag;
    private System.Nullable<int> index;
    private bool flag;
    internal NodeContentReader[] GetItems() { return items; }

    internal void SetItems(NodeContentReader[] value) { items = value; }

    internal ConfigNode3[] GetSubNodes() { return subNodes; }

    internal void SetSubNodes(ConfigNode3[] value) { subNodes = value; }

    internal string GetTag() { return tag; }

    internal void SetTag(string value) { tag = value; }

    internal System.Nullable<int> GetIndex() { return index; }

    internal void SetIndex(System.Nullable<int> value) { index = value; }

    internal bool GetFlag() { return flag; }

    internal void SetFlag(bool value) { flag = value; }

    internal static ConfigNode3 FromXml(System.Xml.XmlNode node) { ConfigNode3 result = new ConfigNode3();
        ReadChildren(node, result);
        ReadAttributes(node, result);
        return result; }

    /// <summary>
    /// Sub-nodes keep document order and are always set, to an empty array when there are none.
    /// Recursion depth equals the XML nesting depth.
    /// </summary>
    private static void ReadChildren(System.Xml.XmlNode node, ConfigNode3 target) {
        System.Collections.Generic.List<ConfigNode3> children = new System.Collections.Generic.List<ConfigNode3>(); foreach (System.Xml.XmlNode child in node.ChildNodes) {
            if (child.LocalName.Equals(StringTable5.Lookup(-844363481), System.StringComparison.OrdinalIgnoreCase)) {
                // When several item children appear, the last one's items replace the earlier
                // ones. With none, items stays null.
                target.SetItems(ChildParser.cemp(child.ChildNodes)); continue;
            }
            if (child.LocalName.Equals(StringTable5.Lookup(-844454365), System.StringComparison.OrdinalIgnoreCase)) { children.Add(FromXml(child)); } } target.SetSubNodes(children.ToArray()); }

    private static void ReadAttributes(System.Xml.XmlNode node, ConfigNode3 target) {
        foreach (System.Xml.XmlAttribute attribute in node.Attributes) {
            if (attribute.LocalName.Equals(StringTable5.Lookup(-844739652), System.StringComparison.OrdinalIgnoreCase)) {
                target.SetTag(attribute.Value); continue;
            }
            // Index stays null when the attribute is missing or is not a valid int. Flag stays
            // false unless the text parses as a boolean, such as True or false.
            if (attribute.LocalName.Equals(StringTable5.Lookup(-845047949), System.StringComparison.OrdinalIgnoreCase)) { int number; if (int.TryParse(attribute.Value, out number)) { target.SetIndex(new System.Nullable<int>(number)); } } else { bool value; if (attribute.LocalName.Equals(StringTable5.Lookup(-844782889), System.StringComparison.OrdinalIgnoreCase) && bool.TryParse(attribute.Value, out value)) { target.SetFlag(value); } } }
    }
}
