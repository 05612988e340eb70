/*
 * Keeps an ordered list of listeners, each pairing a MutationObserver source with a
 * MetadataDictionary target; scoped listeners, marked with kind 2, also record an owning listener.
 * The removal methods walk the list by index and delete matches in place: by owner, by source
 * among scoped entries only, or by source among all entries. Enumeration hands out the list's own
 * enumerator, so the list must not change while it is being enumerated.
 */
using System;
using System.Collections;
using System.Collections.Generic;

#pragma warning disable
internal sealed partial class ListenerCollection : IEnumerable<ListenerCollection.Listener>, IDisposable
{
    private List<ListenerCollection.Listener> listeners = new List<ListenerCollection.Listener>();

    public ListenerCollection()
    {
    }

    public void Add(MutationObserver source, MetadataDictionary target)
    {
        listeners.Add(new Listener(source, target));
    }

    public void Add(MutationObserver source, MetadataDictionary target, Listener owner)
    {
        listeners.Add(new ScopedListener(source, target, owner));
    }

    internal int GetCount()
    {
        return listeners.Count;
    }

    public IEnumerator<ListenerCollection.Listener> GetEnumerator()
    {
        // The List<T> struct enumerator is boxed to the interface; adding or removing during
        // enumeration makes it throw InvalidOperationException.
        return (IEnumerator<ListenerCollection.Listener>)listeners.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// Owners are matched by reference, and the cast relies on kind 2 marking a ScopedListener.
    /// </summary>
    public void RemoveListener(Listener owner)
    {
        for (int index = 0; index < listeners.Count; index++)
        {
            Listener listener = listeners[index];
            if (listener.kind == 2)
            {
                if ((object)((ScopedListener)listener).owner == (object)owner)
                {
                    listeners.RemoveAt(index);
                    // Stepping back after RemoveAt re-checks the element that moved into this
                    // slot; with matches at positions 0 and 1, both are removed instead of the
                    // second being skipped.
                    index--;
                }
            }
        }
    }

    /// <summary>
    /// Unlike RemoveBySource, entries that are not kind 2 stay in the list even when their source
    /// matches.
    /// </summary>
    public void RemoveOwnedBySource(MutationObserver source)
    {
        for (int index = 0; index < listeners.Count; index++)
        {
            Listener listener = listeners[index];
            if (listener.kind == 2)
            {
                if ((object)listener.source == (object)source)
                {
                    listeners.RemoveAt(index);
                    index--;
                }
            }
        }
    }

    public void RemoveBySource(MutationObserver source)
    {
        for (int index = 0; index < listeners.Count; index++)
        {
            if ((object)listeners[index].source == (object)source)
            {
                listeners.RemoveAt(index);
                index--;
            }
        }
    }

    public void Dispose()
    {
        listeners.Clear();
    }

    internal partial class Listener
    {
        public MutationObserver source;
        public MetadataDictionary target;
        public byte kind;

        protected Listener(MutationObserver source, MetadataDictionary target, byte kind)
        {
            this.target = target;
            this.source = source;
            this.kind = kind;
        }
    }

    private sealed class ScopedListener : Listener
    {
        public Listener owner;

        public ScopedListener(MutationObserver source, MetadataDictionary target, Listener owner) : base(source, target, 2)
        {
            this.owner = owner;
        }
    }
}
#pragma warning restore
