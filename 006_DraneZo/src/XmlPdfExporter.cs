/*
 * Exporter that delegates XML writing to ConverterBase and returns true whatever the base call
 * returned.
 */
using DraneZo;

internal sealed class XmlPdfExporter : ConverterBase
{

    public override bool WriteXmlDocument(System.Xml.XmlTextWriter writer, PdfFormat format, Document doc,
        bool preserveOriginal, ConvertErrorAction errorAction)
    {
        base.WriteXmlDocument(writer, format, doc, preserveOriginal, errorAction);

        return true;
    }
}
