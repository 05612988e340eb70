/*
 * Renders annotations onto a canvas, with or without HTML elements, under a cancellation token. It
 * uses a disposable context obtained from GetContext.
 */
using System;
using System.Threading;

internal interface IRenderer2
{
    IDisposable GetContext();

    void Render(IDisposable context, ICanvas canvas, CancellationToken cancellationToken, Annotation3[] annotations);
    void Render(IDisposable context, ICanvas canvas, CancellationToken cancellationToken, HtmlElement[] elements, Annotation3[] annotations);
}
