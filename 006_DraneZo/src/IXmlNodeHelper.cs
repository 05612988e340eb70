/// <summary>
/// Gets or sets a wrapped XmlNode and tests whether it contains another node.
/// </summary>
internal interface IXmlNodeHelper
{
    System.Xml.XmlNode GetNode();
    void SetNode(System.Xml.XmlNode node);
    bool Contains(System.Xml.XmlNode node);
}
