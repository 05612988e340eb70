/*
 * Flattens a sequence of sources into one stream of renderables: each non-null source's
 * EnumerateItems(session) is enumerated in turn and null sources are skipped. A counter pair
 * shared with the subscription caps how many MoveNext calls go ahead.
 */
using System;
using System.Collections.Generic;

internal sealed class RenderableEnumerator : IDisposable
{
    private IEnumerator<RenderableBase2> current;
    private readonly Pair2<bool, int> counter;
    private readonly IEnumerator<EnumerableSourceBase> sources;
    private readonly IPrintSession session;

    public RenderableEnumerator(DisposableBase2 target, DomDocument document, IEnumerable<EnumerableSourceBase> items, IPrintSession printSession)
    {
        // Starting at -1, decrements give -2, -3 and so on, never reaching 0, so the cap only ends
        // iteration once the same pair holds a positive count.
        this.counter = new Pair2<bool, int>(false, -1);
        // The subscription lives only while the session and source enumerator are assigned.
        using (Locks.Iteration.CreateSubscription(target, document, this.counter))
        {
            this.session = printSession;
            this.sources = items.GetEnumerator();
        }
    }

    internal RenderableBase2 GetCurrent()
    {
        if (this.current == null)
        {
            return null;
        }
        return this.current.Current;
    }

    public void Dispose()
    {
        if (this.current != null)
        {
            this.current.Dispose();
        }
        this.sources.Dispose();
    }

    public void Reset()
    {
        this.sources.Reset();
        // The counter is not restored, so the remaining budget carries over.
        this.current = null;
    }

    public bool MoveNext()
    {
        // For example, a count of 2 lets two calls through (2 to 1, 1 to 0) and the third returns
        // false.
        if (this.counter.GetSecond() == 0)
        {
            return false;
        }
        Pair2<bool, int> pair = this.counter;
        int remaining = pair.GetSecond();
        pair.SetSecond(remaining - 1);
        return this.MoveNextCore();
    }

    private bool MoveNextCore()
    {
        if (this.current != null && this.current.MoveNext())
        {
            return true;
        }
        while (this.sources.MoveNext())
        {
            if (this.sources.Current != null)
            {
                if (this.current != null)
                {
                    // The previous inner enumerator is disposed before it is replaced.
                    this.current.Dispose();
                }
                this.current = this.sources.Current.EnumerateItems(this.session).GetEnumerator();
                // Recursing lets an empty inner sequence fall through to the next source.
                return this.MoveNextCore();
            }
        }
        return false;
    }
}
