/*
 * Holds a current XmlNode, can replace it, and tests whether a given node matches.
 */
using System.Xml;
internal interface IXmlNodeCursor {
    XmlNode GetNode();
    void SetNode(XmlNode node);
    bool Matches(XmlNode node);
}
