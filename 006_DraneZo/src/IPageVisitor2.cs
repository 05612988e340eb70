/// <summary>
/// Takes one DraneZo page per call.
/// </summary>
internal interface IPageVisitor2
{
    void RenderPage(DraneZo.Page page);
}
