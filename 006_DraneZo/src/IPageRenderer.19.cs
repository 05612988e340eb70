/// <summary>
/// Renders one Page, handing it a second renderer interface.
/// </summary>
internal interface IPageRenderer
{
	void RenderPage(DraneZo.Page page, IPageRenderer3 renderer);
}
