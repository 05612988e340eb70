/*
 * The IDisposable that BeginRender returns matches the first parameter of both Render overloads.
 * The second overload adds DomElement targets before the namespace scopes.
 */
using System;
using System.Threading;

internal interface IRenderSession
{
    //
    // Instance methods
    //
    IDisposable BeginRender();

    void Render(IDisposable p0, IGraphicsContext p1, CancellationToken p2, NamespaceScope[] p3);

    void Render(IDisposable p0, IGraphicsContext p1, CancellationToken p2, DomElement[] p3, NamespaceScope[] p4);
}
