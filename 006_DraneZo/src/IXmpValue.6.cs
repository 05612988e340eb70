/*
 * An XMP value that clones itself, merges with another value and classifies the field type of an
 * XmlNode.
 */
using System.Resources;
using System.Xml;
using DraneZo;

internal interface IXmpValue
{
    IXmpValue Clone();
    IXmpValue Merge(IXmpValue other);
    DraneZo.XmpFieldType GetFieldType(System.Xml.XmlNode node);
}
