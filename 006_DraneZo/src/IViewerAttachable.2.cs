/*
 * Attaches to a PdfViewer from the facades namespace.
 */
using DraneZo.Facades;

interface IViewerAttachable
{
    void Attach(PdfViewer viewer);
}
