/// <summary>
/// Renders a page with RenderOptions2, applies a page, and resets.
/// </summary>
internal interface IPageRenderer3
{
    void RenderPage(DraneZo.Page page, RenderOptions2 options);

    void ApplyPage(DraneZo.Page page);

    void Reset();
}
