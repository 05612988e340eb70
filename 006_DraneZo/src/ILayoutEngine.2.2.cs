/// <summary>
/// Lays out into a render target and scope, with start, end, reset and context attachment steps.
/// </summary>
internal interface ILayoutEngine
{
    IPathContext2 Layout(IRenderTarget target, IResourceScope scope, LayoutOptions options, bool measureOnly);
    void Start();
    void End();
    void Reset();
    void Attach(IPathContext2 context);
}
