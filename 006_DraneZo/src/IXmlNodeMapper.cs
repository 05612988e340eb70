/*
 * Reset and Combine return a mapper, so calls can be chained.
 */
using System.Xml;

internal interface IXmlNodeMapper
{
    IXmlNodeMapper Reset();

    IXmlNodeMapper Combine(IXmlNodeMapper other);

    sjh Map(XmlNode node);
}
