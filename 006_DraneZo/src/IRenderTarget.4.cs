/// <summary>
/// BeginScope returns an IDisposable that both Render overloads take first. The overloads render
/// documents alone or together with elements, under a cancellation token.
/// </summary>
internal interface IRenderTarget
{
    System.IDisposable BeginScope();
    void Render(System.IDisposable scope, IRenderTarget2 target, System.Threading.CancellationToken cancellationToken, Document3[] documents);
    void Render(System.IDisposable scope, IRenderTarget2 target, System.Threading.CancellationToken cancellationToken, Element3[] elements, Document3[] documents);
}
