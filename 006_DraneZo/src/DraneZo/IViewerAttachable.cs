/*
 * Lets an object attach itself to a PdfViewer facade.
 */
namespace DraneZo
{
    internal interface IViewerAttachable
    {
        void Attach(DraneZo.Facades.PdfViewer viewer);
    }
}
