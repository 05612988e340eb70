/*
 * Text compression choices for PDF. None is 0 and so the default.
 */
namespace Aspose.Page.XPS.Presentation.Pdf;

internal enum PdfTextCompression
{
	None,
	Rle,
	Lzw,
	Flate
}
