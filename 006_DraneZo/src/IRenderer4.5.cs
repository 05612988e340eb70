/*
 * BeginRender returns an IDisposable session that both Render overloads take back. The second
 * overload also takes elements.
 */
using System;
using System.Threading;

internal interface IRenderer4
{
    IDisposable BeginRender();

    void Render(IDisposable session, IGraphicsContext2 context, CancellationToken cancellationToken, Document4[] documents);

    void Render(IDisposable session, IGraphicsContext2 context, CancellationToken cancellationToken, Element2[] elements, Document4[] documents);
}
