/*
 * Image compression choices for PDF. Auto is 0 and so the default.
 */
namespace Aspose.Page.XPS.Presentation.Pdf;

internal enum PdfImageCompression
{
	Auto,
	None,
	Rle,
	Flate,
	LzwBaselinePredictor,
	LzwOptimizedPredictor,
	Jpeg
}
