/*
 * Renderer that hands out a disposable handle, then renders an image source using that handle, a
 * cancellation token and HTML documents. One overload also takes element references.
 */
using System;
using System.Threading;

internal interface IRenderer4
{
    IDisposable GetHandle();
    void Render(IDisposable handle, ImageSource source, CancellationToken cancellationToken, HtmlDocument[] documents);
    void Render(IDisposable handle, ImageSource source, CancellationToken cancellationToken, ElementRef[] elements, HtmlDocument[] documents);
}
