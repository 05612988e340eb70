/// <summary>
/// Reads an XMP field type from an XML node, and can be chained to a next reader.
/// </summary>
internal interface IXmpValueReader
{
	IXmpValueReader GetNext();

	IXmpValueReader Chain(IXmpValueReader next);

	DraneZo.XmpFieldType Read(System.Xml.XmlNode node);
}
