/// <summary>
/// BeginRender returns an IDisposable session. Render then draws ssv items, optionally with a
/// Context array, into an IPdfGraphicsContext, using that session and a CancellationToken.
/// </summary>
internal interface IRenderSession2
{
    System.IDisposable BeginRender();
    void Render(System.IDisposable session, IPdfGraphicsContext graphics, System.Threading.CancellationToken cancellationToken, ssv[] items);
    void Render(System.IDisposable session, IPdfGraphicsContext graphics, System.Threading.CancellationToken cancellationToken, Context[] contexts, ssv[] items);
}
