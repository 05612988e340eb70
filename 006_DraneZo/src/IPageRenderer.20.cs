/// <summary>
/// Declares page begin and end, drawing through a renderer, scope and state, flushing, and
/// completion.
/// </summary>
internal interface IPageRenderer
{
    IPathBuilder3 Draw(IPageRenderer2 renderer, IResourceScope scope, xij state, bool flag);
    void Flush();
    void BeginPage();
    void Complete();
    void EndPage(IPathBuilder3 path);
}
