/*
 * Lets an object attach to a PdfViewer from DraneZo.Facades through one Attach call.
 */
using DraneZo.Facades;

internal interface IViewerAttachable
{
	void Attach(PdfViewer viewer);
}
