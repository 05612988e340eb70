/// <summary>
/// Renders one character of a wqs run at an index onto a page with context, and exposes document
/// state.
/// </summary>
internal interface IPageRenderer
{
    void RenderText(wqs run, char character, int index, DraneZo.Page page, fgg context);
    IDocumentOptions2 GetState();
}
