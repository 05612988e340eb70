/// <summary>
/// Renderer contract in which BeginScope returns a disposable scope and Prepare builds an IPrepared
/// from a DomElement and options. Each Render overload takes a scope, a text renderer and a
/// cancellation token. The fullest overload also takes a flag, the prepared result and optional
/// bounds, and the last one renders ElementProperties instead of DomElements.
/// </summary>
internal interface IRenderer2
{
    System.IDisposable BeginScope();
    IPrepared Prepare(DomElement element, IPrepareOptions options);
    void Render(System.IDisposable scope, ITextRenderer2 renderer, bool flag, IPrepared prepared, System.Nullable<System.Drawing.RectangleF> bounds, System.Threading.CancellationToken cancellationToken, DomElement[] elements);
    void Render(System.IDisposable scope, ITextRenderer2 renderer, System.Threading.CancellationToken cancellationToken, DomElement[] elements);
    void Render(System.IDisposable scope, ITextRenderer2 renderer, bool flag, System.Threading.CancellationToken cancellationToken, DomElement[] elements);
    void Render(System.IDisposable scope, ITextRenderer2 renderer, System.Threading.CancellationToken cancellationToken, ElementProperties[] properties);
}
