/*
 * CreateScope returns an IDisposable, the same type as the first parameter of every Render
 * overload. The overloads differ by an optional bool and by element type.
 */
using System;
using System.Threading;

internal interface IElementRenderer
{
    IDisposable CreateScope();
    void Render(IDisposable p0, IGraphicsContext2 p1, CancellationToken p2, DomElement[] p3);
    void Render(IDisposable p0, IGraphicsContext2 p1, bool p2, CancellationToken p3, DomElement[] p4);
    void Render(IDisposable p0, IGraphicsContext2 p1, CancellationToken p2, ElementSpec[] p3);
}
