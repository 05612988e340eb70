/*
 * BeginRender returns an IDisposable. Each Render overload takes an IDisposable session, a
 * SessionContext and a cancellation token, plus either element references or node filters, and one
 * overload adds a continuous flag.
 */
using System;
using System.Threading;

internal interface IRenderer2
{
    IDisposable BeginRender();
    void Render(IDisposable session, SessionContext context, CancellationToken cancellationToken, ElementRef[] elements);
    void Render(IDisposable session, SessionContext context, bool continuous, CancellationToken cancellationToken, ElementRef[] elements);
    void Render(IDisposable session, SessionContext context, CancellationToken cancellationToken, NodeFilter[] filters);
}
