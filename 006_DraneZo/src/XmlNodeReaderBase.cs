/*
 * Abstract reader of a System.Xml XmlNode given a bsk context.
 */
using System.Xml;

internal abstract class XmlNodeReaderBase
{
    public abstract void ReadNode(bsk context, XmlNode node);
}
