/*
 * XML converter that has a parent, can be combined with another converter, and classifies an
 * XmlNode as a NodeKind.
 */
using System.Xml;

internal interface IXmlConverter
{
    IXmlConverter GetParent();
    IXmlConverter Combine(IXmlConverter other);
    NodeKind GetNodeKind(XmlNode node);
}
