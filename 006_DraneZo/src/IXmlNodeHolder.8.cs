/*
 * Holds one XmlNode that can be read, replaced and compared with IsSameNode.
 */
using System.Xml;

interface IXmlNodeHolder
{
	XmlNode GetNode();

	void SetNode(XmlNode p0);

	bool IsSameNode(XmlNode p0);
}
