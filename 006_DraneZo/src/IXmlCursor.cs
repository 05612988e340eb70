/*
 * Holds a current XmlNode, and MoveTo reports whether the move succeeded as a bool.
 */
using System.Xml;

internal interface IXmlCursor
{
    XmlNode GetNode();
    void SetNode(XmlNode node);
    bool MoveTo(XmlNode node);
}
