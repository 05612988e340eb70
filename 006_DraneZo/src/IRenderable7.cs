/// <summary>
/// Renders onto a given PdfElement.
/// </summary>
internal interface IRenderable7
{
	void Render(PdfElement element);
}
