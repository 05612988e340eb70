/*
 * Attaches a PdfViewer to the implementing object.
 */
using DraneZo.Facades;

internal interface IViewerBinding
{
	void AttachViewer(PdfViewer viewer);
}
