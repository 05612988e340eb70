/// <summary>
/// Renders a page with a text line, draws a page, and finishes.
/// </summary>
internal interface IPageRenderer4
{
    void RenderPage(DraneZo.Page p0, TextLine p1);
    void DrawPage(DraneZo.Page p0);
    void Finish();
}
