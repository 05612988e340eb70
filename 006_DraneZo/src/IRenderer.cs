/*
 * Opens a disposable scope, then renders documents into a print session under that scope, with
 * cancellation support. One overload also takes elements.
 */
using System.Threading;

internal interface IRenderer
{
    System.IDisposable BeginScope();

    void Render(System.IDisposable scope, IPrintSession session, System.Threading.CancellationToken cancellationToken, DomDocument[] documents);

    void Render(System.IDisposable scope, IPrintSession session, System.Threading.CancellationToken cancellationToken, Element6[] elements, DomDocument[] documents);
}
