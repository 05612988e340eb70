/// <summary>
/// Receives a PdfViewer to attach to.
/// </summary>
internal interface IPdfViewerHost
{
    void Attach(DraneZo.Facades.PdfViewer viewer);
}
