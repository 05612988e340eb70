/*
 * Maps XML nodes to azh results; a mapper can be cloned or merged with another into a new mapper.
 */
using System.Xml;

internal interface IXmlNodeMapper {
IXmlNodeMapper Clone();
IXmlNodeMapper Merge(IXmlNodeMapper other);
azh Map(XmlNode node);
}
