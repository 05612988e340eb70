/*
 * Writers report whether they accept a source, name their format, and write an XmlDocument to a
 * path with an export context.
 */
using System.Xml;

internal abstract class BaseDocumentWriter
{
    public abstract void Write(ExportContext context, XmlDocument document, string path);
    public abstract bool CanWrite(IDocumentSource source);
    public abstract string GetFormatName();
}
