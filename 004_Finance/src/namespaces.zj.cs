/*
 * Builds markup strings for XBRL DOM nodes: element tags, attributes, comments, processing
 * instructions, document types and text. The class holds no state, so the shared Instance can be
 * used anywhere. FormatElementOpenTag adds a fixed marker before '>' exactly when
 * FormatElementStartTag returns an empty string. In the other case FormatElementStartTag returns a
 * tag built around the element's qualified name. Text content and attribute values are escaped by
 * two separate character sets.
 */
using System;
using System.Text;

internal sealed class XmlNodeFormatter {
    public XmlNodeFormatter() {
    }
    public static readonly XmlNodeFormatter Instance = new XmlNodeFormatter();
    /// <summary>
    /// The qualified name is the prefix, a separator and the local name, or just the local name
    /// when the prefix is null or empty. Text is produced only for an element that is not
    /// self-closing and has children.
    /// </summary>
    public string FormatElementStartTag(Aspose.Finance.Xbrl.Dom.Element element, bool selfClosing) {
        string prefix = element.Prefix;
        string localName = element.LocalName;
        string qualifiedName = !string.IsNullOrEmpty(prefix) ? prefix + StringTable2.fmp(1901543926) + localName : localName;
        if (!selfClosing && element.HasChildNodes) {
            return StringTable2.fmp(1901467771) + qualifiedName + StringTable2.fmp(1901556998);
        }
        return string.Empty;
    }
    /// <summary>
    /// Comment data is inserted as is, without escaping.
    /// </summary>
    public string FormatComment(Aspose.Finance.Xbrl.Dom.Comment comment) {
        return StringTable2.fmp(1901513252) + comment.Data + StringTable2.fmp(1901514474);
    }
    /// <summary>
    /// When prefix and namespace URI are both empty, the name stands alone. Otherwise a separator
    /// and an identifier part follow. With a prefix, the part is the five-piece form holding prefix
    /// and URI; without one, it is a shorter form with only the URI, which may itself be empty.
    /// </summary>
    public string FormatDocumentType(XbrlElementNode node) {
        string[] parts;
        string prefix = node.GetPrefix();
        string namespaceUri = node.GetNamespaceUri();
        bool isEmpty = string.IsNullOrEmpty(prefix) && string.IsNullOrEmpty(namespaceUri);
        string identifiers;
        if (!isEmpty) {
            string separator = StringTable2.fmp(1901583366);
            string ids;
            if (!string.IsNullOrEmpty(prefix)) {
                parts = new string[5];
                parts[0] = StringTable2.fmp(1901467746);
                parts[1] = prefix;
                parts[2] = StringTable2.fmp(1901467667);
                parts[3] = namespaceUri;
                parts[4] = StringTable2.fmp(1901546784);
                ids = string.Concat(parts);
            } else {
                ids = StringTable2.fmp(1901467677) + namespaceUri + StringTable2.fmp(1901546784);
            }
            identifiers = separator + ids;
        } else {
            identifiers = string.Empty;
        }
        string suffix = identifiers;
        return StringTable2.fmp(1901467658) + node.GetElementName() + suffix + StringTable2.fmp(1901556998);
    }
    public string FormatElementOpenTag(Aspose.Finance.Xbrl.Dom.Element element, bool selfClosing) {
        string prefix = element.Prefix;
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        builder.Append('<');
        if (!string.IsNullOrEmpty(prefix)) {
            builder.Append(prefix).Append(':');
        }
        builder.Append(element.LocalName);
        // Attributes keep the element's own order, each preceded by one space.
        foreach (Aspose.Finance.Xbrl.Dom.Attr attribute in element.Attributes) {
            builder.Append(' ').Append(FormatAttribute(attribute));
        }
        if (selfClosing || !element.HasChildNodes) {
            builder.Append(StringTable2.fmp(1901467709));
        }
        builder.Append('>');
        return builder.ToString();
    }
    public string FormatProcessingInstruction(Aspose.Finance.Xbrl.Dom.ProcessingInstruction instruction) {
        // Joins the name and the data with a separator. The data is not escaped.
        string content = instruction.NodeName + StringTable2.fmp(1901583366) + instruction.Data;
        return StringTable2.fmp(1901467684) + content + StringTable2.fmp(1901467695);
    }
    public string FormatCharacterData(Aspose.Finance.Xbrl.Dom.CharacterData data) {
        return data.Data;
    }
    public string FormatEscapedCharacterData(Aspose.Finance.Xbrl.Dom.CharacterData data) {
        return EscapeText(data.Data);
    }
    protected string FormatAttribute(Aspose.Finance.Xbrl.Dom.Attr attribute) {
        System.Text.StringBuilder builder;
        int i;
        string namespaceUri = attribute.NamespaceUri;
        string localName = attribute.LocalName;
        string value = attribute.Value;
        builder = new System.Text.StringBuilder();
        // The written name depends on the namespace. No namespace keeps attribute.Name, two known
        // namespaces get a fixed prefix before the local name, a third goes through FormatPrefix,
        // and any other keeps attribute.Name.
        if (string.IsNullOrEmpty(namespaceUri)) {
            builder.Append(attribute.Name);
        } else if (namespaceUri.Equals(XbrlNames2.XbrlToken24)) {
            builder.Append(XbrlNames2.XbrlToken30).Append(':').Append(localName);
        } else if (namespaceUri.Equals(XbrlNames2.XbrlToken23)) {
            builder.Append(XbrlNames2.XbrlToken29).Append(':').Append(localName);
        } else if (namespaceUri.Equals(XbrlNames2.XbrlToken22)) {
            builder.Append(FormatPrefix(localName));
        } else {
            builder.Append(attribute.Name);
        }
        builder.Append('=').Append('"');
        // Escapes the ampersand, the non-breaking space, '<' and the double quote that delimits
        // the value. Every other character is copied, including '>'.
        for (i = 0; i < value.Length; i++) {
            switch (value[i]) {
            case '&':
                builder.Append(StringTable2.fmp(1901524250));
                continue;
            case '\u00A0':
                builder.Append(StringTable2.fmp(1901463510));
                continue;
            case '<':
                builder.Append(StringTable2.fmp(1901519189));
                continue;
            case '"':
                builder.Append(StringTable2.fmp(1901519270));
                continue;
            }
            builder.Append(value[i]);
        }
        builder.Append('"');
        return builder.ToString();
    }
    /// <summary>
    /// Escapes the ampersand, the non-breaking space, '&gt;' and '&lt;' for text content. '=' falls
    /// through and is copied like any other character, and double quotes are not escaped. A null
    /// text throws when its length is read.
    /// </summary>
    public static string EscapeText(string text) {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        for (int i = 0; i < text.Length; i++) {
            switch (text[i]) {
            case '&':
                builder.Append(StringTable2.fmp(1901524250));
                continue;
            case '\u00A0':
                builder.Append(StringTable2.fmp(1901463510));
                continue;
            case '>':
                builder.Append(StringTable2.fmp(1901519198));
                continue;
            case '<':
                builder.Append(StringTable2.fmp(1901519189));
                continue;
            case '=':
                break;
            }
            builder.Append(text[i]);
        }
        return builder.ToString();
    }
    /// <summary>
    /// A local name equal to XbrlToken27 is returned unchanged. Any other name gets XbrlToken27 and
    /// a separator in front.
    /// </summary>
    public static string FormatPrefix(string localName) {
        if (!(localName != XbrlNames2.XbrlToken27)) {
            return localName;
        }
        return XbrlNames2.XbrlToken27 + StringTable2.fmp(1901543926) + localName;
    }
}
