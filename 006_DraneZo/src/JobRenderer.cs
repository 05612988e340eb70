/*
 * Renders SVG documents on a print session. Each document is wrapped in an ElementSetEnumerator,
 * and every path ends in ElementProcessor2 with a new RenderState7 and a cancellation token. The
 * timeout overload builds its own token source, and the token overload uses the caller's token.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

[ComVisible(true)]
[Scope(ElementKind.Wrapper)]
internal sealed class JobRenderer : Renderer<SvgDocument>
{
    /// <summary>
    ///     Renders the documents.
    /// </summary>
    /// <param name="surface">The surface.</param>
    /// <param name="timeout">The timeout.</param>
    /// <param name="documents">The documents.</param>
    public override void Render(IPrintSession surface, TimeSpan timeout, params SvgDocument[] documents)
    {
        var cts = new CancellationTokenSource();
        try
        {
            // A negative timeout, such as Timeout.InfiniteTimeSpan (-1 ms), skips CancelAfter, so
            // rendering is never cancelled by time.
            if (timeout.TotalMilliseconds >= 0)
            {
                cts.CancelAfter(timeout);
            }

            Render(
                surface,
                new RenderState7(),
                cts.Token,
                documents.Select<SvgDocument, EnumerableSourceBase>(a => new ElementSetEnumerator(this, a)).ToArray());
        }
        finally
        {
            // The token source is disposed even when rendering throws, which frees its timer.
            cts.Dispose();
        }
    }

    /// <summary>
    ///     Renders the documents.
    /// </summary>
    public override void Render(IPrintSession surface, CancellationToken cancellationToken, params SvgDocument[] documents)
    {
        // Cancellation depends only on the caller's token, and this overload adds no timeout.
        Render(surface, new RenderState7(), cancellationToken, documents.Select<SvgDocument, EnumerableSourceBase>(a => new ElementSetEnumerator(this, a)).ToArray());
    }

    internal void Render(IPrintSession surface, RenderState7 renderingOptions, CancellationToken cancellationToken, EnumerableSourceBase[] documents)
    {
        // Everything is passed through unchanged, and the processor alone decides how the
        // enumerators are walked.
        ElementProcessor2.ProcessElements(this, surface, renderingOptions, cancellationToken, documents);
    }
}
