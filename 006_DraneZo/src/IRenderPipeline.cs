/// <summary>
/// Scoped rendering. BeginScope returns an IDisposable, and all four Render overloads take it back
/// as their first argument. CreatePass builds a vys from an Element3 and hjn options; the fullest
/// Render overload accepts that pass along with an optional clip rectangle, a flag and a
/// cancellation token.
/// </summary>
internal interface IRenderPipeline
{
    System.IDisposable BeginScope();
    vys CreatePass(Element3 element, hjn options);
    void Render(System.IDisposable scope, IRenderTarget2 target, bool flag, vys pass, System.Nullable<System.Drawing.RectangleF> clip, System.Threading.CancellationToken cancellationToken, Element3[] elements);
    void Render(System.IDisposable scope, IRenderTarget2 target, System.Threading.CancellationToken cancellationToken, Element3[] elements);
    void Render(System.IDisposable scope, IRenderTarget2 target, bool flag, System.Threading.CancellationToken cancellationToken, Element3[] elements);
    void Render(System.IDisposable scope, IRenderTarget2 target, System.Threading.CancellationToken cancellationToken, Document3[] documents);
}
