/*
 * Abstract renderer that sends items to a print session. Subclasses implement only two overloads,
 * one taking a TimeSpan timeout and one taking a cancellation token. Each convenience overload
 * wraps a single item in an array or converts milliseconds to a TimeSpan, and all of them funnel
 * into the TimeSpan form. The no-timeout overloads pass -1 milliseconds.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

[ComVisible(true)]
[Scope(ElementKind.All)]
internal abstract class Renderer<T> : DisposableBase2
{
    public abstract void Render(IPrintSession session, TimeSpan timeout, params T[] items);

    public abstract void Render(IPrintSession session, CancellationToken cancellationToken, params T[] items);

    public void Render(IPrintSession session, T item)
    {
        Render(session, item, TimeSpan.FromMilliseconds(-1d));
    }

    public void Render(IPrintSession session, T item, TimeSpan timeout)
    {
        Render(session, timeout, new T[] { item });
    }

    public void Render(IPrintSession session, T item, int millisecondsTimeout)
    {
        // For example, 2000 becomes a two-second TimeSpan, while -1 behaves like the overloads
        // that take no timeout.
        Render(session, item, TimeSpan.FromMilliseconds(millisecondsTimeout));
    }

    public void Render(IPrintSession session, params T[] items)
    {
        Render(session, TimeSpan.FromMilliseconds(-1d), items);
    }

    public void Render(IPrintSession session, int millisecondsTimeout, params T[] items)
    {
        Render(session, TimeSpan.FromMilliseconds(millisecondsTimeout), items);
    }
}
