/*
 * Gets and sets an XmlNode and checks whether a node is acceptable.
 */
using System.Xml;

internal interface IXmlNodeAccessor
{
    XmlNode GetNode();
    void SetNode(XmlNode node);
    bool CanAccept(XmlNode node);
}
