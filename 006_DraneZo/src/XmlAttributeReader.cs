/// <summary>
/// Wraps an XmlTextReader from XmlHelper2 to walk a document and read attributes and text as typed
/// values. FindElement and SkipElement move forward through nodes. Every attribute getter moves the
/// reader back to its element afterward, so attribute and navigation calls can be mixed.
/// </summary>
internal sealed class XmlAttributeReader {
    private readonly System.Xml.XmlTextReader reader;

    public XmlAttributeReader(System.IO.Stream inputStream) {
        // The stream is rewound first, so it must allow setting Position, and reading always
        // starts at its beginning.
        inputStream.Position = 0L;
        reader = XmlHelper2.CreateReader(inputStream);
        reader.MoveToContent();
    }

    public XmlAttributeReader(string inputXml, System.Collections.Generic.IDictionary<object, object> parameters) {
        reader = XmlHelper2.CreateReader(inputXml, parameters);
        reader.MoveToContent();
    }

    public bool MoveToNamedElement(string tagName) {
        return FindElement(tagName, zod.None);
    }

    public bool FindElement(string tagName, zod xmlNodeType) {
        reader.MoveToElement();
        // An empty element with the requested name has no children, so the search ends at once
        // without reading.
        if (IsEmpty() && GetLocalName() == tagName) {
            return false;
        }

        while (reader.Read()) {
            switch (reader.NodeType) {
            case System.Xml.XmlNodeType.Element:
                // Any start tag ends the search with true, whatever its name; tagName only limits
                // the search at its own end tag.
                return true;
            case System.Xml.XmlNodeType.EndElement:
                if (IsEndOfElement(tagName)) {
                    return false;
                }
                break;
            case System.Xml.XmlNodeType.Text:
                // Text and whitespace nodes stop the search only when their flag is set in
                // xmlNodeType. MoveToNamedElement passes None, so only elements stop it.
                if ((xmlNodeType & zod.Text) != 0) {
                    return true;
                }
                break;
            case System.Xml.XmlNodeType.SignificantWhitespace:
                if ((xmlNodeType & zod.SignificantWhitespace) != 0) {
                    return true;
                }
                break;
            case System.Xml.XmlNodeType.Whitespace:
                if ((xmlNodeType & zod.Whitespace) != 0) {
                    return true;
                }
                break;
            }
        }

        return false;
    }

    public void SkipElement() {
        reader.MoveToElement();
        if (!IsEmpty()) {
            string tagName = GetLocalName();
            // Reads up to the element's own end tag, skipping each nested child element whole, and
            // leaves the reader on that end tag.
            while (!IsEndOfElement(tagName)) {
                reader.Read();
                while (reader.NodeType == System.Xml.XmlNodeType.Element) {
                    reader.Skip();
                }
            }
        }
    }

    /// <summary>
    /// Compares local names only, so prefixes and namespaces are ignored.
    /// </summary>
    public bool IsEndOfElement(string elementName) {
        return reader.NodeType == System.Xml.XmlNodeType.EndElement && GetLocalName() == elementName;
    }

    public string GetAttributeValue(string attribName, string defaultValue) {
        string str = defaultValue;
        // The first attribute with a matching local name wins, and the reader returns to the
        // element so the next lookup scans from the first attribute.
        while (reader.MoveToNextAttribute()) {
            if (GetLocalName() == attribName) {
                str = reader.Value;
                break;
            }
        }

        reader.MoveToElement();
        return str;
    }

    public int GetIntAttribute(string attribName, int defaultValue) {
        string str = GetAttributeValue(attribName, null);
        return str == null ? defaultValue : TextConvert.ParseRoundedInt(str);
    }

    public double GetDoubleAttribute(string attribName, double defaultValue) {
        string str = GetAttributeValue(attribName, null);
        return str == null ? defaultValue : TextConvert.ParseDoubleOrZero(str);
    }

    public bool GetBoolAttribute(string attribName, bool defaultValue) {
        string str = GetAttributeValue(attribName, null);
        return str == null ? defaultValue : IsTrueText(str);
    }

    private static bool IsTrueText(string value) {
        // Matching is exact and case-sensitive against three table strings; anything else counts
        // as false.
        return value == StringTable5.Lookup(-844736497) || value == StringTable5.Lookup(-844711448) || value == StringTable5.Lookup(-844727583);
    }

    public System.Guid GetGuidAttribute(string attribName, System.Guid defaultValue) {
        string str = GetAttributeValue(attribName, null);
        // Text that is present but not in a Guid format makes the Guid constructor throw
        // FormatException.
        return str == null ? defaultValue : new System.Guid(str);
    }

    public bool TryMoveToElement() {
        return reader.MoveToElement();
    }

    public bool MoveToNextNonNamespaceAttribute() {
        while (reader.MoveToNextAttribute()) {
            // Skips attributes whose prefix equals one table string and stops on the first other
            // attribute.
            if (reader.Prefix != StringTable5.Lookup(-844732482)) {
                return true;
            }
        }

        return false;
    }

    public string ReadText() {
        return reader.ReadString();
    }

    public int ReadInt() {
        return TextConvert.ParseRoundedInt(ReadText());
    }

    public bool ReadBool() {
        return TextConvert.ParseBool(ReadText());
    }

    public string ReadOuterXmlAndSkip() {
        string outerXml = reader.ReadOuterXml();
        // After the element is consumed, the following whitespace and text nodes are discarded, so
        // the reader rests on the next markup node or at the end.
        while (reader.NodeType == System.Xml.XmlNodeType.Whitespace || reader.NodeType == System.Xml.XmlNodeType.Text) {
            reader.Read();
        }

        return outerXml;
    }

    internal string GetPrefix() {
        return reader.Prefix;
    }

    internal string GetLocalName() {
        return reader.LocalName;
    }

    private bool IsEmpty() {
        return reader.IsEmptyElement;
    }

    internal string GetValue() {
        return reader.Value;
    }

    internal int GetIntValue() {
        return TextConvert.ParseRoundedInt(GetValue());
    }

    internal double GetDoubleValue() {
        return TextConvert.ParseDoubleOrZero(GetValue());
    }

    internal bool GetBoolValue() {
        return IsTrueText(GetValue());
    }

    internal int GetUIntValue() {
        // Keeps only the low 32 bits and reinterprets them as signed, so 4294967295 gives -1.
        return (int)(TextConvert.ParseLong(reader.Value) & 0xffffffffL);
    }

    internal string GetNamespaceUri() {
        return reader.NamespaceURI;
    }
}
