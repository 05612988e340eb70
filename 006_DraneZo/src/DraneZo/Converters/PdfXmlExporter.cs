/*
 * Writes a document as PDF XML by passing every argument unchanged to the base exporter.
 */
using System.Xml;
using DraneZo;

namespace DraneZo.Converters
{
	internal sealed class PdfXmlExporter : PdfXmlExporterBase
	{
		public override bool Export(XmlTextWriter writer, PdfFormat format, Document document, bool option, ConvertErrorAction errorAction)
		{
			base.Export(writer, format, document, option, errorAction);
			// The base call's return value is discarded, so this override always reports true.
			return true;
		}
	}
}
