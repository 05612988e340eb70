/*
 * Holds an XmlNode with get and set, and tests a given node for a match.
 */
using System.Xml;

internal interface INodeHolder
{
    XmlNode GetXmlNode();
    void SetXmlNode(XmlNode node);
    bool MatchesNode(XmlNode node);
}
