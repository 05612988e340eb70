/*
 * Disposable session that attaches a drawing visitor.
 */
using System;

internal interface IPageSession : IDisposable
{
    void Attach(IDrawingVisitor visitor);
}
