/*
 * Renders a DraneZo.Page with oqk options, finishes a page, and resets.
 */
using PdfPage = DraneZo.Page;

internal interface IPageRenderer
{
	void Render(PdfPage page, oqk options);

	void Finish(PdfPage page);

	void Reset();
}
