/// <summary>
/// Holds a named byte array read from an XML node. FromXml takes the bytes from matching child
/// elements and the name from a matching attribute, both matched case-insensitively by local name.
/// </summary>
internal sealed class BinaryEntry
{
    private byte[] data;
    private string name;
    internal byte[] GetData() { return data; }

    internal void SetData(byte[] value) { data = value; }

    internal string GetName() { return name; }

    internal void SetName(string value) { name = value; }

    internal static BinaryEntry FromXml(System.Xml.XmlNode node) { BinaryEntry entry = new BinaryEntry();
        ReadBytes(node, entry);
        ReadAttributes(node, entry);
        return entry; }

    /// <summary>
    /// Collects one byte per matching child, in document order. The data is always set, to an empty
    /// array when nothing matches.
    /// </summary>
    private static void ReadBytes(System.Xml.XmlNode node, BinaryEntry entry) {
        System.Collections.Generic.List<byte> bytes = new System.Collections.Generic.List<byte>();
        foreach (System.Xml.XmlNode child in node.ChildNodes) {
            if (!child.LocalName.Equals(StringTable5.Lookup(-844454945), System.StringComparison.OrdinalIgnoreCase)) { continue; }
            // Text that does not parse as a whole number from 0 to 255 is skipped without error.
            byte value; if (byte.TryParse(child.InnerText, out value)) { bytes.Add(value); } }
        entry.SetData(bytes.ToArray()); }

    /// <summary>
    /// The name stays null when no attribute matches.
    /// </summary>
    private static void ReadAttributes(System.Xml.XmlNode node, BinaryEntry entry) {
        foreach (System.Xml.XmlAttribute attribute in node.Attributes) {
            if (!attribute.LocalName.Equals(StringTable5.Lookup(-844454930), System.StringComparison.OrdinalIgnoreCase)) {
                continue;
            }
            entry.SetName(attribute.Value); }
    }
}
