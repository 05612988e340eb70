using System.Threading;

/// <summary>
/// The two overloads differ only in taking RenderOptions or a NodeContext.
/// </summary>
internal interface IPageRenderer2
{
    void Render(IRenderSession2 session, CancellationToken cancellationToken, RenderOptions options, SvgElement[] elements);
    void Render(IRenderSession2 session, CancellationToken cancellationToken, NodeContext context, SvgElement[] elements);
}
