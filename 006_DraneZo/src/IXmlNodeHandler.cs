/// <summary>
/// Holds an XML node through get and set, and Handle reports whether a given node was handled.
/// </summary>
internal interface IXmlNodeHandler
{
    System.Xml.XmlNode GetNode();
    void SetNode(System.Xml.XmlNode node);
    bool Handle(System.Xml.XmlNode node);
}
