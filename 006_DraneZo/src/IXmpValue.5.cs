/*
 * XMP value that can be cloned, merged with another value and parsed from an XmlNode into an erk.
 */
using System.Xml;

internal interface IXmpValue
{
    IXmpValue Clone();
    IXmpValue Merge(IXmpValue other);
    erk ParseValue(XmlNode node);
}
