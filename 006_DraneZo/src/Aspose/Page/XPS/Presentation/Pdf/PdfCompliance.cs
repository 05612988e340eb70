/*
 * PDF compliance levels: Pdf15 is 0 and the default, then PdfA1a and PdfA1b.
 */
namespace Aspose.Page.XPS.Presentation.Pdf;

internal enum PdfCompliance
{
	Pdf15,
	PdfA1a,
	PdfA1b
}
