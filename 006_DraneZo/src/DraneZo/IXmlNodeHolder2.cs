/*
 * Contract wrapping one XmlNode, with a test of whether another node matches.
 */
using System.Xml;

#pragma warning disable 1591

namespace DraneZo;

internal interface IXmlNodeHolder2
{
    XmlNode GetNode();

    void SetNode(XmlNode node);

    bool IsMatch(XmlNode node);
}
