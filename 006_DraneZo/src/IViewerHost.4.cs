/*
 * Attaches a PdfViewer from the DraneZo.Facades namespace.
 */
using DraneZo.Facades;

internal interface IViewerHost	
{
	void Attach(PdfViewer viewer);
}
