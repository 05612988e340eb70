/*
 * Renders a DraneZo Page through a supplied IPageRenderer2.
 */
using DraneZo;

internal interface IPageRenderer3
{
	void Render(Page page, IPageRenderer2 renderer);
}
