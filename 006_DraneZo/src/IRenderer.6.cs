using System;
using System.Threading;

/// <summary>
/// Render takes an IDisposable state, of the same type that BeginRender returns.
/// </summary>
internal interface IRenderer
{
    IDisposable BeginRender();
    void Render(IDisposable state, ITextRenderer2 renderer, CancellationToken cancellationToken, ElementProperties[] properties);
    void Render(IDisposable state, ITextRenderer2 renderer, CancellationToken cancellationToken, DomElement[] elements, ElementProperties[] properties);
}
