/// <summary>
/// Renderer contract. CreateScope returns a disposable scope, and CreateContext builds a
/// RendererSet from a root element and style. The Render overloads draw onto a disposable image
/// with options, cancellation and exclusions, and the fullest one also takes an async flag, a
/// RendererSet and an optional clipping rectangle.
/// </summary>
internal interface IRenderer4
{
    System.IDisposable CreateScope();

    RendererSet CreateContext(Element4 p_RootElement, StyleSource p_Style);

    void Render(System.IDisposable p_Image, RenderOptions context, bool async, RendererSet p_CssRenderers, System.Nullable<System.Drawing.RectangleF> fragmentClippingRectangle, System.Threading.CancellationToken cancellationToken, Element4[] exclude);

    void Render(System.IDisposable p_Image, RenderOptions context, System.Threading.CancellationToken cancellationToken, Element4[] exclude);

    void Render(System.IDisposable p_Image, RenderOptions context, bool async, System.Threading.CancellationToken cancellationToken, Element4[] exclude);

    /// <summary>
    /// Here the exclude list holds InsertRule items instead of elements.
    /// </summary>
    void Render(System.IDisposable p_Image, RenderOptions context, System.Threading.CancellationToken cancellationToken, InsertRule[] exclude);
}
