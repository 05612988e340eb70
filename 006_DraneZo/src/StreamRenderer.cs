using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

/// <summary>
/// A renderer that will render one or more pages of a document to the provided streams.
/// </summary>
[ComVisible(true)]
[Scope(ElementKind.Member)]
internal sealed partial class StreamRenderer : Renderer<Stream>
{
    /// <summary>
    /// Renders the document to the provided targets.
    /// </summary>
    /// <param name="targets">The output targets to which the <see cref="StreamRenderer"/>
    /// will render the document.</param>
    public override void Render(IPrintSession renderOptions, TimeSpan timeout, params Stream[] targets)
    {
        using (var cancellationTokenSource = new CancellationTokenSource())
        {
            // A negative timeout, such as the -1 ms the other overloads pass, means no time limit.
            // Zero or more arms a cancellation after that interval.
            if (timeout.TotalMilliseconds >= 0)
            {
                cancellationTokenSource.CancelAfter(timeout);
            }
            // The source is disposed only after Render returns, so rendering must be synchronous
            // for the timeout to apply.
            Render(renderOptions, new ServiceHost(), cancellationTokenSource.Token, targets);
        }
    }

    /// <summary>
    /// Renders the document to the provided targets.
    /// </summary>
    /// <param name="targets">The output targets to which the <see cref="StreamRenderer"/>
    /// will render the document.</param>
    public override void Render(IPrintSession renderOptions, CancellationToken cancellationToken, params Stream[] targets)
    {
        // Uses default service settings; cancellation is left entirely to the caller's token.
        Render(renderOptions, new ServiceHost(), cancellationToken, targets);
    }
    
    /// <summary>
    /// Renders the document to the provided target.
    /// </summary>
    /// <param name="target">The output target to which the <see cref="StreamRenderer"/>
    /// will render the document.</param>
    public void Render(IPrintSession renderOptions, Stream target, ServiceHost renderSettings)
    {
        // -1 ms selects the path with no timeout.
        Render(renderOptions, target, renderSettings, TimeSpan.FromMilliseconds(-1));
    }

    /// <summary>
    /// Renders the document to the provided target.
    /// </summary>
    /// <param name="target">The output target to which the <see cref="StreamRenderer"/>
    /// will render the document.</param>
    public void Render(IPrintSession renderOptions, Stream target, ServiceHost renderSettings, TimeSpan timeout)
    {
        using (var cancellationTokenSource = new CancellationTokenSource())
        {
            if (timeout.TotalMilliseconds >= 0)
            {
                cancellationTokenSource.CancelAfter(timeout);
            }
            Render(renderOptions, renderSettings, cancellationTokenSource.Token, new Stream[] {target});
        }
    }

    /// <summary>
    /// Renders the document to the provided targets.
    /// </summary>
    /// <param name="targets">The output targets to which the <see cref="StreamRenderer"/>
    /// will render the document.</param>
    public void Render(IPrintSession renderOptions, IList<Stream> targets, ServiceHost renderSettings)
    {
        Render(renderOptions, targets, renderSettings, TimeSpan.FromMilliseconds(-1));
    }

    /// <summary>
    /// Renders the document to the provided targets.
    /// </summary>
    /// <param name="targets">The output targets to which the <see cref="StreamRenderer"/>
    /// will render the document.</param>
    public void Render(IPrintSession renderOptions, IList<Stream> targets, ServiceHost renderSettings, TimeSpan timeout)
    {
        // The targets are copied into an array before rendering, so changes the caller makes to
        // the list afterwards do not affect this call.
        var properties = new Stream[targets.Count];
        targets.CopyTo(properties, 0);

        using (var cancellationTokenSource = new CancellationTokenSource())
        {
            if (timeout.TotalMilliseconds >= 0)
            {
                cancellationTokenSource.CancelAfter(timeout);
            }
            Render(renderOptions, renderSettings, cancellationTokenSource.Token, properties);
        }
    }

    [Scope(ElementKind.Member)]
    public void Render(IPrintSession renderOptions, Stream target, ServiceHost renderSettings, NameFilter2 extractOptions)
    {
        Render(renderOptions, target, renderSettings, extractOptions, TimeSpan.FromMilliseconds(-1));
    }

    /// <summary>
    /// Renders the document to the provided target.
    /// </summary>
    /// <param name="target">The output target to which the <see cref="StreamRenderer"/>
    /// will render the document.</param>
    /// <param name="extractOptions">The options which the <see cref="StreamRenderer"/>
    /// will apply when it renders the document.</param>
    [Scope(ElementKind.Member)]
    public void Render(IPrintSession renderOptions, Stream target, ServiceHost renderSettings, NameFilter2 extractOptions, TimeSpan timeout)
    {
        using (var cancellationTokenSource = new CancellationTokenSource())
        {
            if (timeout.TotalMilliseconds >= 0)
            {
                cancellationTokenSource.CancelAfter(timeout);
            }
            Render(renderOptions, renderSettings, cancellationTokenSource.Token, new Stream[] {target}, extractOptions);
        }
    }

    [Scope(ElementKind.Member)]
    public void Render(IPrintSession renderOptions, IList<Stream> targets, ServiceHost renderSettings, NameFilter2 extractOptions)
    {
        Render(renderOptions, targets, renderSettings, extractOptions, TimeSpan.FromMilliseconds(-1));
    }

    /// <summary>
    /// Renders the document to the provided targets.
    /// </summary>
    /// <param name="targets">The output targets to which the <see cref="StreamRenderer"/>
    /// will render the document.</param>
    /// <param name="extractOptions">The options which the <see cref="StreamRenderer"/>
    /// will apply when it renders the document.</param>
    [Scope(ElementKind.Member)]
    public void Render(IPrintSession renderOptions, IList<Stream> targets, ServiceHost renderSettings, NameFilter2 extractOptions, TimeSpan timeout)
    {
        var properties = new Stream[targets.Count];
        targets.CopyTo(properties, 0);

        using (var cancellationTokenSource = new CancellationTokenSource())
        {
            if (timeout.TotalMilliseconds >= 0)
            {
                cancellationTokenSource.CancelAfter(timeout);
            }

            Render(renderOptions, renderSettings, cancellationTokenSource.Token, properties, extractOptions);
        }
    }

    private void Render(IPrintSession renderOptions, ServiceHost renderSettings, CancellationToken cancellationToken, params Stream[] targets)
    {
        // All stream overloads end here, and null means no extract options.
        Render(renderOptions, renderSettings, cancellationToken, targets, null);
    }
}
