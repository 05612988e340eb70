using System.Xml;
using DraneZo;

/// <summary>
/// Both overloads report their outcome as a bool that callers need to check.
/// </summary>
internal interface IPdfFormatConverter
{
	bool Convert(XmlTextWriter writer, PdfFormat format, Document document, bool logOnly, ConvertErrorAction errorAction);

	bool Convert(PdfFormatConversionOptions options);
}
