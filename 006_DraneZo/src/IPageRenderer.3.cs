/// <summary>
/// Renders one DraneZo page with the given options.
/// </summary>
internal interface IPageRenderer {
    void Render(DraneZo.Page page, awf options);
}
