/// <summary>
/// Hosts a DraneZo PdfViewer that is passed in through Attach.
/// </summary>
internal interface IViewerHost
{
    void Attach(DraneZo.Facades.PdfViewer viewer);
}
