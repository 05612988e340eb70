/*
 * Export delegates all work to the base converter and then returns true, ignoring the base call's
 * result.
 */
using System.Xml;

using DraneZo;

internal sealed class PdfXmlExporter2 : ConverterBase
{
    public override bool Export(XmlTextWriter writer, PdfFormat format, Document document, bool flag, ConvertErrorAction errorAction)
    {
        base.Export(writer, format, document, flag, errorAction);
        return true;
    }
}
