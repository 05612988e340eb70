/// <summary>
/// Named base node whose subclasses build an XmlNode for a given document and clone themselves.
/// </summary>
internal abstract class XmlSourceNode : INamed3 {
    internal abstract System.Xml.XmlNode CreateXmlNode(System.Xml.XmlDocument document);
    internal abstract XmlSourceNode Clone();
    public XmlSourceNode(string name) {
        Name = name;
    }
    public string Name { get; }
}
