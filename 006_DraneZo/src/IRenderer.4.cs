/*
 * Renders HTML elements or annotations onto a canvas inside a disposable scope obtained from
 * BeginScope. The fullest overload also takes a clip flag, a layout built by CreateLayout and
 * optional nullable bounds, and every overload accepts a cancellation token.
 */
using System;
using System.Drawing;
using System.Threading;

internal interface IRenderer {
    IDisposable BeginScope();
    abip CreateLayout(HtmlElement element, pvx options);
    void Render(IDisposable scope, ICanvas canvas, bool clip, abip layout, RectangleF? bounds, CancellationToken cancellationToken, HtmlElement[] elements);
    void Render(IDisposable scope, ICanvas canvas, CancellationToken cancellationToken, HtmlElement[] elements);
    void Render(IDisposable scope, ICanvas canvas, bool clip, CancellationToken cancellationToken, HtmlElement[] elements);
    void Render(IDisposable scope, ICanvas canvas, CancellationToken cancellationToken, Annotation3[] annotations);
}
