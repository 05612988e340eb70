/// <summary>
/// Parses XML nodes and links to a next parser through Chain and GetNext.
/// </summary>
internal interface IXmlParser
{
	IXmlParser GetNext();

	IXmlParser Chain(IXmlParser next);

	efc Parse(System.Xml.XmlNode node);
}
