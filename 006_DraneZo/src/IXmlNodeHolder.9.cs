/*
 * Holds an XML node that can be read or replaced, and tests containment.
 */
using System.Xml;

internal interface IXmlNodeHolder
{
	XmlNode GetNode();

	void SetNode(XmlNode node);

	bool Contains(XmlNode node);
}
