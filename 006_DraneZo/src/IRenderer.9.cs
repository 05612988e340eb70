/*
 * Renderer that creates a disposable context and renders commands to a page canvas, with a
 * cancellation token and element queries; one overload also takes an element array.
 */
using System;
using System.Threading;

internal interface IRenderer
{
    IDisposable CreateContext();

    void Render(IDisposable commands, IPageCanvas surface, CancellationToken token, ElementQuery[] queries);

    void Render(IDisposable commands, IPageCanvas surface, CancellationToken token, ElementNode[] elements, ElementQuery[] queries);
}
