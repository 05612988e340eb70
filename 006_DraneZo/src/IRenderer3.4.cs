/// <summary>
/// Renderer contract in which every Render overload first takes an IDisposable scope, the type
/// BeginScope returns, along with an ITextRenderer2 and a cancellation token. Render2 returns a cxp
/// for a node and rgs font info. The fullest Render overload also accepts a cxp context, a clip
/// flag and optional bounds. Node arrays are optional and hold either element nodes or XML document
/// nodes.
/// </summary>
internal interface IRenderer3
{
    System.IDisposable BeginScope();
    cxp Render2(IElementNode node, rgs fontInfo);
    void Render(System.IDisposable scope, ITextRenderer2 renderer, bool clip, cxp context, System.Nullable<System.Drawing.RectangleF> bounds, System.Threading.CancellationToken cancellationToken, IElementNode?[]? nodes);
    void Render(System.IDisposable scope, ITextRenderer2 renderer, System.Threading.CancellationToken cancellationToken, IElementNode?[]? nodes);
    void Render(System.IDisposable scope, ITextRenderer2 renderer, bool clip, System.Threading.CancellationToken cancellationToken, IElementNode?[]? nodes);
    void Render(System.IDisposable scope, ITextRenderer2 renderer, System.Threading.CancellationToken cancellationToken, IXmlDocumentNode[]? nodes);
}
