/*
 * Gets and sets an XmlNode, and checks whether it contains a given node.
 */
using System.Xml;

internal interface IXmlNodeHolder
{
    XmlNode GetNode();
    void SetNode(XmlNode node);
    bool Contains(XmlNode node);
}
