/*
 * Clones and merges XMP values, and gives the field type for an XmlNode.
 */
using System.Xml;

internal interface IXmpValue
{
	IXmpValue Clone();

	IXmpValue Merge(IXmpValue other);

	DraneZo.XmpFieldType GetFieldType(XmlNode node);
}
