/// <summary>
/// Host that a PdfViewer facade can be attached to.
/// </summary>
internal interface IViewerHost {
    void AttachViewer(DraneZo.Facades.PdfViewer viewer);
}
