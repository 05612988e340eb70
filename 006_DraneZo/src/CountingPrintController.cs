/*
 * Extends the standard print controller to raise page-started and page-ended notifications that
 * carry a page counter starting at 1. Handlers are added and removed with compare-exchange loops,
 * so subscribing from several threads does not lose updates. Both notifications for one page carry
 * the same number because the counter advances only after the end notification.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading;

internal sealed class CountingPrintController : StandardPrintController
{
    private EventHandler<IndexEventArgs> pageStarted;
    private EventHandler<IndexEventArgs> pageEnded;
    /// <summary>
    /// Advanced only in OnEndPage and never reset, so a second print job through the same instance
    /// continues the count.
    /// </summary>
    private int pageNumber = 1;
    public CountingPrintController()
    {
    }

    public void AddPageStarted(EventHandler<IndexEventArgs> handler)
    {
        var current = pageStarted;
        EventHandler<IndexEventArgs> original;
        // Retries when another thread replaced the delegate between the read and the swap;
        // combining with a null list yields the handler alone.
        do
        {
            original = current;
            var combined = (EventHandler<IndexEventArgs>)Delegate.Combine(original, handler);
            current = Interlocked.CompareExchange(ref pageStarted, combined, original);
        }
        while (current != original);
    }

    public void RemovePageStarted(EventHandler<IndexEventArgs> handler)
    {
        var current = pageStarted;
        EventHandler<IndexEventArgs> original;
        do
        {
            // Removing a handler that was never added leaves the list unchanged, and the loop ends
            // on the first pass unless the field changed meanwhile.
            original = current;
            var remaining = (EventHandler<IndexEventArgs>)Delegate.Remove(original, handler);
            current = Interlocked.CompareExchange(ref pageStarted, remaining, original);
        }
        while (current != original);
    }

    public void AddPageEnded(EventHandler<IndexEventArgs> handler)
    {
        var current = pageEnded;
        EventHandler<IndexEventArgs> original;
        do
        {
            original = current;
            var combined = (EventHandler<IndexEventArgs>)Delegate.Combine(original, handler);
            current = Interlocked.CompareExchange(ref pageEnded, combined, original);
        }
        while (current != original);
    }

    public void RemovePageEnded(EventHandler<IndexEventArgs> handler)
    {
        var current = pageEnded;
        EventHandler<IndexEventArgs> original;
        do
        {
            original = current;
            var remaining = (EventHandler<IndexEventArgs>)Delegate.Remove(original, handler);
            current = Interlocked.CompareExchange(ref pageEnded, remaining, original);
        }
        while (current != original);
    }

    public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
    {
        Graphics graphics = base.OnStartPage(document, e);
        if (pageStarted != null)
            pageStarted.Invoke(this, new IndexEventArgs(pageNumber));
        return graphics;
    }

    public override void OnEndPage(PrintDocument document, PrintPageEventArgs e)
    {
        base.OnEndPage(document, e);
        if (pageEnded != null)
            pageEnded.Invoke(this, new IndexEventArgs(pageNumber));
        ++pageNumber;
    }
}
