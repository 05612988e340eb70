using System.Xml;
using DraneZo;

internal sealed class XmlConverter : DocumentEncryptor
{
    /// <summary>
    /// The base result is discarded, so this always reports success.
    /// </summary>
    public override bool Initialize(XmlTextWriter writer, PdfFormat format, Document doc, bool keepSvg, ConvertErrorAction descriptionOfSvgImage)
    {
        base.Initialize(writer, format, doc, keepSvg, descriptionOfSvgImage);
        return true;
    }
}
