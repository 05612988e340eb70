/*
 * Declares a get/set pair for an XmlNode, plus a Contains test for a node.
 */
using System.Xml;

internal interface IXmlNodeHandler
{
    XmlNode GetNode();
    void SetNode(XmlNode node);
    bool Contains(XmlNode node);
}
