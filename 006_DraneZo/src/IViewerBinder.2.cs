/// <summary>
/// Single method that attaches a PdfViewer facade.
/// </summary>
internal interface IViewerBinder
{
    void Attach(DraneZo.Facades.PdfViewer viewer);
}
