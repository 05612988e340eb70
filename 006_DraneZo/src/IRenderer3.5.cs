/// <summary>
/// BeginRender returns an IDisposable. Both Render overloads take an IDisposable scope, a session
/// context, a cancellation token and node filters, and the second also takes an array of elements.
/// </summary>
internal interface IRenderer3
{
    global::System.IDisposable BeginRender();
    void Render(global::System.IDisposable scope, SessionContext context, global::System.Threading.CancellationToken cancellationToken, NodeFilter[] filters);

    void Render(global::System.IDisposable scope, SessionContext context, global::System.Threading.CancellationToken cancellationToken, ElementRef[] elements, NodeFilter[] filters);
}
