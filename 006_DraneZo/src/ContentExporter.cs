/*
 * Abstract exporter contract: Export takes options, an XmlDocument and a target path; CanExport
 * tests a source; GetFormatName returns a string.
 */
using System.Xml;

internal abstract class ContentExporter
{
    public abstract void Export(XmlExportOptions options, XmlDocument document, string path);
    public abstract bool CanExport(IDocumentSource4 source);
    public abstract string GetFormatName();
}
