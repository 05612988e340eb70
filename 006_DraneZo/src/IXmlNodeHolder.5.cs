/*
 * Wraps an XmlNode, appends child nodes, and reports whether a removal succeeded.
 */
using System.Xml;

internal interface IXmlNodeHolder
{
    XmlNode GetXmlNode();

    void AppendNode(XmlNode node);

    bool TryRemoveNode(XmlNode node);
}
