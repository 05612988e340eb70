/*
 * Parses an XML node's field type; parsers can also be cloned and merged.
 */
using System.Xml;

internal interface IXmpFieldParser
{
    IXmpFieldParser Clone();

    IXmpFieldParser Merge(IXmpFieldParser p0);

    DraneZo.XmpFieldType ParseFieldType(XmlNode p0);
}
