/*
 * Abstract exporter that writes an XmlDocument to a path using an ExportContext, tests a stream
 * document with CanExport, and names its format.
 */
using System.Xml;

abstract class ExporterBase
{
    public abstract void   Export(ExportContext context, XmlDocument document, string path);
    public abstract bool   CanExport(IStreamDocument document);
    public abstract string    GetFormatName();
}
