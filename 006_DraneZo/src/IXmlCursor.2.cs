/*
 * Gets and sets the current XmlNode and tests whether a given node is contained.
 */
using System.Xml;

internal interface IXmlCursor
{
	XmlNode GetNode();

	void SetNode(XmlNode p0);

	bool Contains(XmlNode p0);
}
