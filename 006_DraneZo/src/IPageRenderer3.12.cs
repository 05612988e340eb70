/// <summary>
/// Renders one page onto a host and returns a resource result.
/// </summary>
internal interface IPageRenderer3 {
    ResourceResult Render(IRenderHost host, DraneZo.Page page);
}
