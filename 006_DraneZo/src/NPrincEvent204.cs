/*
 * Defines RegistryEntry, a code-and-label pair with a static list that can be read by index or
 * through an enumerator, and ConfigItem, which holds a kind plus a text. A ConfigItem is built
 * either from values or from an XmlNode's optional kind attribute and inner text. CreateXmlNode
 * writes both back as a namespaced element, and Clone copies them into a new ConfigItem.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class RegistryEntry {
    private readonly int code;
    private readonly string label;
    internal RegistryEntry(int code, string label) {
        this.code = code;
        this.label = label;
    }
    private static readonly System.Collections.Generic.List<RegistryEntry> entries = new System.Collections.Generic.List<RegistryEntry>();
    internal int Code() {
        int result = code;
        return result;
    }
    internal string Label() {
        string result = label;
        return result;
    }
    /// <summary>
    /// Indexes the static list shared by every RegistryEntry. An index outside 0 to Count-1 makes
    /// the List indexer throw ArgumentOutOfRangeException.
    /// </summary>
    internal static string GetLabel(int index) {
        string result = entries[index].label;
        return result;
    }
    internal static System.Collections.Generic.IEnumerator<RegistryEntry> GetAll() {
        System.Collections.Generic.IEnumerator<RegistryEntry> result = entries.GetEnumerator();
        return result;
    }
}

internal class ConfigItem : XmlSourceNode, Argument, INamed3, ICopyable {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly string text;
    /// <summary>
    /// Reserved stays the kind when the parameterless constructor is used or when the XML node
    /// lacks the kind attribute.
    /// </summary>
    private readonly ConfigKind kind = ConfigKind.Reserved;
    internal ConfigItem() : base(null) {
    }
    internal ConfigItem(ConfigKind kind, string text) : base(null) {
        this.kind = kind;
        this.text = text;
    }
    internal ConfigItem(System.Xml.XmlNode node) : base(null) {
        // The attribute indexer yields null for a missing attribute, so the lookup is checked
        // before its Value is read.
        bool hasKind = node.Attributes[StringDecoder2.GetString(1580465556)] != null;
        if (hasKind) {
            kind = ConfigKind.Parse(node.Attributes[StringDecoder2.GetString(1580465556)].Value);
        }
        text = node.InnerText;
    }
    internal ConfigKind GetKind() {
        ConfigKind result = kind;
        return result;
    }
    public string GetText() {
        return text;
    }
    internal override System.Xml.XmlNode CreateXmlNode(System.Xml.XmlDocument document) {
        System.Xml.XmlElement element = document.CreateElement(StringDecoder2.GetString(1580242591), StringDecoder2.GetString(1580241949));
        element.SetAttribute(StringDecoder2.GetString(1580698809), StringDecoder2.GetString(1580714760), kind.GetValue());
        element.AppendChild(document.CreateTextNode(GetText()));
        System.Xml.XmlNode result = element;
        return result;
    }
    internal override XmlSourceNode Clone() {
        XmlSourceNode clone = new ConfigItem(kind, GetText());
        return clone;
    }
}
