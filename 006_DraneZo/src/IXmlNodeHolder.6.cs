/*
 * Gets and sets an XmlNode and checks whether a node is contained.
 */
using System.Xml;

internal interface IXmlNodeHolder
{
    XmlNode GetXmlNode();
    void SetXmlNode(XmlNode node);
    bool Contains(XmlNode node);
}
