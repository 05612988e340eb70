/*
 * Abstract XML writer that checks whether it supports a session, writes into a document under an
 * element name, and reports its type name.
 */
using System.Xml;

internal abstract class XmlSerializerBase
{
    public abstract void WriteXml(SerializationContext context, XmlDocument document, string elementName);

    public abstract bool CanWrite(IDocumentSession session);

    public abstract string GetTypeName();
}
