/*
 * Holds an XmlNode that can be read, replaced, and checked through HasNode.
 */
using System.Xml;

internal interface INodeHolder
{
    XmlNode GetNode();

    void SetNode(
		XmlNode p0);

    bool HasNode(XmlNode p0);
}
