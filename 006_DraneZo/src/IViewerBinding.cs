/// <summary>
/// Attaches a PdfViewer from DraneZo.Facades; this interface declares no detach call.
/// </summary>
internal interface IViewerBinding
{
	void Attach(DraneZo.Facades.PdfViewer viewer);
}
