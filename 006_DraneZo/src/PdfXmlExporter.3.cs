/*
 * Exporter that hands all writing to the base class export and then always reports success.
 */
using System.Xml;
using DraneZo;

internal sealed class PdfXmlExporter : ExportOptionsBase
{
	public override bool Export(XmlTextWriter xmlTextWriter, PdfFormat format, Document document, bool flag, ConvertErrorAction errorAction)
	{
		base.Export(xmlTextWriter, format, document, flag, errorAction);
		return true;
	}
}
