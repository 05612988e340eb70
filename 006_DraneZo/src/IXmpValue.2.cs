/// <summary>
/// XMP value that can normalize itself, merge with another value and give the field type for an XML
/// node.
/// </summary>
internal interface IXmpValue
{
	IXmpValue Normalize();
	IXmpValue Merge(IXmpValue other);
	DraneZo.XmpFieldType GetFieldType(System.Xml.XmlNode node);
}
