/*
 * Wraps a settable XmlNode and tests whether a given node is contained.
 */
using System.Xml;

internal interface IXmlNodeHolder
{
	XmlNode GetXmlNode();
	void SetXmlNode(XmlNode node);
	bool ContainsNode(XmlNode node);
}
