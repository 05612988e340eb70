/*
 * Renders a page whole or with a text layout run, and clears.
 */
#pragma warning disable 1591
internal interface IPageRenderer4
{
	void Render(DraneZo.Page page, TextLayoutRun run);
	void RenderPage(DraneZo.Page page);
	void Clear();
}
