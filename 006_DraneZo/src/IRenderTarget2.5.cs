/// <summary>
/// BeginRender returns an IDisposable that each Render overload takes back as its session. Render
/// draws either Context arrays or ssv items into an IPdfGraphicsContext under a CancellationToken.
/// One overload adds a bool clip flag before the token.
/// </summary>
internal interface IRenderTarget2
{
    System.IDisposable BeginRender();
    void Render(System.IDisposable session, IPdfGraphicsContext graphics, System.Threading.CancellationToken cancellationToken, Context[] contexts);
    void Render(System.IDisposable session, IPdfGraphicsContext graphics, bool clip, System.Threading.CancellationToken cancellationToken, Context[] contexts);
    void Render(System.IDisposable session, IPdfGraphicsContext graphics, System.Threading.CancellationToken cancellationToken, ssv[] items);
}
