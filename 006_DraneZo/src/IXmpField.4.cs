/*
 * XMP field that can be cloned, merged with another field and parsed from an XmlNode into an
 * XmpFieldType.
 */
using System.Xml;
using DraneZo;

internal interface IXmpField
{
    IXmpField Clone();
    IXmpField Merge(IXmpField other);
    XmpFieldType ParseField(XmlNode node);
}
