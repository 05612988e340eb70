/*
 * Initialize runs the DocumentEncryptor setup with all its arguments, ignores the base result and
 * always returns true.
 */
using System.Xml;
using DraneZo;

internal sealed class PdfXmlExporter : DocumentEncryptor
{
    public override bool Initialize(XmlTextWriter writer, PdfFormat format, Document document, bool flag, ConvertErrorAction errorAction)
    {
        base.Initialize(writer, format, document, flag, errorAction);
        return true;
    }
}
