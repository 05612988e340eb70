/*
 * Runs the base document conversion, then passes the number 5, AES-128 and a formatted string from
 * the lookup table to an inherited method, and always reports success.
 */
using System.Xml;
using DraneZo;
internal sealed class AesConverter : ConverterBase
{
    public override bool ConvertDocument(XmlTextWriter writer, PdfFormat format, Document document, bool flag, ConvertErrorAction action)
    {
        base.ConvertDocument(writer, format, document, flag, action);
        this.__n49eba265e23b4beeb121165f(5, CryptoAlgorithm.AESx128, string.Format(StringTable5.Lookup(-844361630), StringTable5.Lookup(-844361688), StringTable5.Lookup(-844361708)));
        return true;
    }
}
