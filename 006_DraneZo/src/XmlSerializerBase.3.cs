/*
 * Abstract serializer that appends an Expression under a given XmlNode.
 */
using System.Xml;

abstract class XmlSerializerBase
{
    public abstract void   AppendChild(Expression expression, XmlNode node);
}
