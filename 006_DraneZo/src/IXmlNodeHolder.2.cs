/*
 * Gets and sets an attached XmlNode, and checks whether it holds a given node.
 */
using System.Xml;
internal interface IXmlNodeHolder
{
    XmlNode GetXmlNode();
    void SetXmlNode(XmlNode node);
    bool HasXmlNode(XmlNode node);
}
