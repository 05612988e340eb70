/*
 * Writes a document by passing every argument unchanged to the base converter, then returns true
 * whenever that call returns without throwing.
 */
using System.Xml;

internal sealed class PdfXmlExporter : PdfConverterBase {
    public override bool WriteDocument(XmlTextWriter writer, DraneZo.PdfFormat format, DraneZo.Document document, bool option, DraneZo.ConvertErrorAction errorAction) {
        base.WriteDocument(writer, format, document, option, errorAction);
        return true;
    }
}
