/// <summary>
/// Linked XMP value with next getter and setter, and field type resolution from an XmlNode.
/// </summary>
internal interface IXmpValue {
    IXmpValue GetNext();
    IXmpValue SetNext(IXmpValue next);
    DraneZo.XmpFieldType ResolveFieldType(System.Xml.XmlNode node);
}
