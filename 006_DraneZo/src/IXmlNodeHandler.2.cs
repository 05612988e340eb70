/*
 * Contract holding a settable XmlNode and testing whether another node matches.
 */
using System.Xml;

internal interface IXmlNodeHandler
{
    XmlNode GetNode();
    void SetNode(XmlNode node);
    bool IsMatch(XmlNode node);
}
