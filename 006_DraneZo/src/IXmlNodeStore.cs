/*
 * Stores XmlNodes: reads one, writes one, and tests whether it holds one.
 */
using System.Xml;

internal interface IXmlNodeStore
{
	XmlNode ReadNode();

	void WriteNode(XmlNode node);

	bool ContainsNode(XmlNode node);
}
