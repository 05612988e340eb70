/// <summary>
/// XMP node that can clone itself, merge with another node and classify an XmlNode as an
/// XmpFieldType.
/// </summary>
internal interface IXmpNode
{
	IXmpNode CloneNode();

	IXmpNode Merge(IXmpNode other);

	DraneZo.XmpFieldType GetFieldType(System.Xml.XmlNode node);
}
