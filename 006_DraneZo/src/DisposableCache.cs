/*
 * Keeps a canvas reference and a map of values keyed by ValueKind2, and on Dispose drops the
 * canvas, disposes each value that implements IDisposable and empties the map. The nested
 * DisposableScope records session and disposable pairs, finds one by session, and disposes all
 * recorded items when it is disposed.
 */
using System;
using System.Collections.Generic;

internal sealed class DisposableCache : IPaintStyle, IDisposable
{
    private Canvas canvas;

    private readonly Dictionary<ValueKind2, object> values = new Dictionary<ValueKind2, object>();

    public DisposableCache(Canvas canvas)
    {
        this.canvas = canvas;
    }

    public void Dispose()
    {
        if (canvas != null)
        {
            canvas = null;
        }
        // Values that are not IDisposable are skipped here but still removed by the Clear that
        // follows.
        foreach (object value in values.Values)
        {
            IDisposable disposable = value as IDisposable;
            if (disposable == null)
            {
                continue;
            }
            disposable.Dispose();
        }
        values.Clear();
    }

    private sealed class DisposableScope : IDisposable
    {
        private readonly List<Tuple<IResourceSession, IDisposable>> entries = new List<Tuple<IResourceSession, IDisposable>>();

        public void Track(IResourceSession session, IDisposable disposable)
        {
            entries.Add(Tuple.Create(session, disposable));
        }

        /// <summary>
        /// Returns the first recorded item whose session equals the given one, so with duplicates
        /// the earliest wins; a null session matches only entries recorded with null, and no match
        /// gives null.
        /// </summary>
        public IDisposable GetTracked(IResourceSession session)
        {
            foreach (Tuple<IResourceSession, IDisposable> entry in entries)
            {
                if (entry.Item1 == null && session == null)
                {
                    return entry.Item2;
                }
                if (entry.Item1 == null || !entry.Item1.Equals(session))
                {
                    continue;
                }
                return entry.Item2;
            }
            return null;
        }

        public void Dispose()
        {
            foreach (Tuple<IResourceSession, IDisposable> entry in entries)
            {
                // Null disposables are allowed and passed over.
                entry.Item2?.Dispose();
            }
            entries.Clear();
        }
    }
}
