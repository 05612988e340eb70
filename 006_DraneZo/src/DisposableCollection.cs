// File: DisposableCollection.cs
using System;
using System.Collections.Generic;

internal sealed partial class DisposableCollection : IRenderContext4, IDisposable
{
    /// <summary>
    /// Set to null on Dispose but never disposed here, so its lifetime stays with whoever passed it
    /// in.
    /// </summary>
    private IRenderContext3 context;
    /// <summary>
    /// One value per ValueKind3. Entries that implement IDisposable are disposed along with the
    /// collection.
    /// </summary>
    private readonly Dictionary<ValueKind3, object> values = new Dictionary<ValueKind3, object>();

    public DisposableCollection(IRenderContext3 context)
    {
        this.context = context;
    }

    /// <summary>
    /// Disposes every disposable value and then empties the dictionary, so a second call finds
    /// nothing to dispose. Values that are not disposable are only removed.
    /// </summary>
    public void Dispose()
    {
        if (context != null)
        {
            context = null;
        }

        foreach (object value in values.Values)
        {
            IDisposable disposable = value as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        values.Clear();
    }

    /// <summary>
    /// Pairs sessions with disposables in insertion order. The same session may be added more than
    /// once, and lookups return its first entry.
    /// </summary>
    private sealed class EntryList : IDisposable
    {
        private readonly List<Tuple<IRenderingSession, IDisposable>> entries = new List<Tuple<IRenderingSession, IDisposable>>();

        public EntryList()
        {
        }

        public void Add(IRenderingSession session, IDisposable item)
        {
            entries.Add(Tuple.Create(session, item));
        }

        /// <summary>
        /// Linear search. A null session matches only an entry stored with a null session;
        /// otherwise the stored session's Equals decides. Returns null when nothing matches.
        /// </summary>
        public IDisposable Find(IRenderingSession session)
        {
            foreach (Tuple<IRenderingSession, IDisposable> entry in entries)
            {
                if ((session == null && entry.Item1 == null) || (entry.Item1 != null && entry.Item1.Equals(session)))
                {
                    return entry.Item2;
                }
            }

            return null;
        }

        /// <summary>
        /// Disposes the non-null items in insertion order and then clears the list.
        /// </summary>
        public void Dispose()
        {
            foreach (Tuple<IRenderingSession, IDisposable> entry in entries)
            {
                if (entry.Item2 != null)
                {
                    entry.Item2.Dispose();
                }
            }

            entries.Clear();
        }
    }
}
