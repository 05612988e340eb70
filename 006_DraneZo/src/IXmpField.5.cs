/*
 * XMP field contract supporting clone, merge with another field, and reading a field type from an
 * XML node.
 */
using System.Xml;

using DraneZo;

internal interface IXmpField
{
    IXmpField Clone();

    IXmpField Merge(IXmpField other);

    DraneZo.XmpFieldType ReadFieldType(System.Xml.XmlNode node);
}
