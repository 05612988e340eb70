/// <summary>
/// Attaches to a PdfViewer instance through a single method.
/// </summary>
internal interface IViewerHost
{
    void Attach(DraneZo.Facades.PdfViewer p0);
}
