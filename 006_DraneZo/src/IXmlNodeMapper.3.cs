/*
 * Maps an XmlNode to a parsed node and can chain another mapper or report its parent mapper.
 */
using System.Xml;

internal interface IXmlNodeMapper
{
    IXmlNodeMapper GetParentMapper();
    IXmlNodeMapper Chain(IXmlNodeMapper next);
    ParsedNode Map(XmlNode node);
}
