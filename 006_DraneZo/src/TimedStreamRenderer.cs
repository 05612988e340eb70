[System.Runtime.InteropServices.ComVisible(true)]
[ConfigAttribute((ElementFlags)1)]
internal sealed partial class TimedStreamRenderer : RenderTaskBase<System.IO.Stream> {
    /// <summary>
    /// Uses its own cancellation source; the timeout is passed to TimeoutHelper.cnqr only when
    /// non-negative (zero included), and default RenderOptions are supplied.
    /// </summary>
    public override void Render(IDrawingContext context, System.TimeSpan timeout, params System.IO.Stream[] streams)
    {
        System.Threading.CancellationTokenSource tokenSource = new System.Threading.CancellationTokenSource();
        try {
            if (timeout.TotalMilliseconds >= 0d) {
                TimeoutHelper.cnqr(tokenSource, timeout);
            }
            Render(context, new RenderOptions(), tokenSource.Token, streams);
        } finally {
            // The source is disposed in finally, so it is released whether rendering returns or
            // throws.
            tokenSource.Dispose();
        }
    }

    /// <summary>
    /// Passes the caller's token through unchanged with default RenderOptions, so the caller keeps
    /// control of cancellation.
    /// </summary>
    public override void Render(IDrawingContext context, System.Threading.CancellationToken token, params System.IO.Stream[] streams)
    {
        Render(context, new RenderOptions(), token, streams);
    }

    public void Render(IDrawingContext context, System.IO.Stream stream, RenderOptions options)
    {
        // -1 ms has TotalMilliseconds of -1, which fails the >= 0 test below, so no timeout is
        // passed to cnqr.
        Render(context, stream, options, System.TimeSpan.FromMilliseconds(-1d));
    }

    public void Render(IDrawingContext context, System.IO.Stream stream, RenderOptions options, System.TimeSpan timeout)
    {
        System.Threading.CancellationTokenSource tokenSource = new System.Threading.CancellationTokenSource();
        try {
            if (timeout.TotalMilliseconds >= 0d) {
                TimeoutHelper.cnqr(tokenSource, timeout);
            }
            // Wraps the single stream in a one-element array for the params overload.
            Render(context, options, tokenSource.Token, new System.IO.Stream[] { stream });
        } finally {
            tokenSource.Dispose();
        }
    }

    public void Render(IDrawingContext context, System.Collections.Generic.IList<System.IO.Stream> streams, RenderOptions options)
    {
        Render(context, streams, options, System.TimeSpan.FromMilliseconds(-1d));
    }

    public void Render(IDrawingContext context, System.Collections.Generic.IList<System.IO.Stream> streams, RenderOptions options, System.TimeSpan timeout)
    {
        // Copies the list into an array before rendering, so later changes to the caller's list do
        // not affect this call.
        System.IO.Stream[] streamArray = new System.IO.Stream[streams.Count];
        streams.CopyTo(streamArray, 0);
        System.Threading.CancellationTokenSource tokenSource = new System.Threading.CancellationTokenSource();
        try {
            if (timeout.TotalMilliseconds >= 0d) {
                TimeoutHelper.cnqr(tokenSource, timeout);
            }
            Render(context, options, tokenSource.Token, streamArray);
        } finally {
            tokenSource.Dispose();
        }
    }
}
