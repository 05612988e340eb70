/// <summary>
/// Binds a DraneZo.Facades PdfViewer to the implementer.
/// </summary>
internal interface IViewerBinder
{
	void BindViewer(DraneZo.Facades.PdfViewer viewer);
}
