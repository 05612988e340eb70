/*
 * Holds an XML node, lets it be replaced, and tests whether a given node is the one held.
 */
using System.Xml;
internal interface IXmlNodeHolder {
    XmlNode GetNode();
    void SetNode(XmlNode node);
    bool HasNode(XmlNode node);
}
