/*
 * Base class whose subclasses write one XmlNode using a writer context.
 */
using System.Xml;

#pragma warning disable CS1591
internal abstract class XmlNodeWriter
{
	public abstract void WriteNode(XmlWriterContext context, XmlNode node);
}
#pragma warning restore CS1591
