/*
 * Binds XML nodes to source lists; binders can be cloned and merged.
 */
using System.Xml;

internal interface IXmlNodeBinder
{
    IXmlNodeBinder Clone();

    IXmlNodeBinder Merge(IXmlNodeBinder other);

    SourceList Bind(XmlNode node);
}
