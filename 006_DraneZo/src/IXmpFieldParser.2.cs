/*
 * Parser that can be cloned, merged with another parser, and asked for the field type of an
 * XmlNode.
 */
using System.Xml;

internal interface IXmpFieldParser
{
    IXmpFieldParser Clone();
    IXmpFieldParser Merge(IXmpFieldParser other);
    DraneZo.XmpFieldType GetFieldType(XmlNode node);
}
