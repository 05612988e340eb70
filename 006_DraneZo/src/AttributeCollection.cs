/*
 * Presents the element items of an owner element as OptionElementAdapter objects. The first time
 * an element is read, one adapter is built for it and stored in a dictionary, so later reads of
 * that element return the same adapter until Remove drops it. The indexer, the enumerator and
 * Append all go through GetOrCreate. Append creates an element through the owner's document and
 * appends it to the owner, while Remove detaches the adapter's element and forgets its cache
 * entry.
 */
#pragma warning disable CS9113 // Параметр не прочитан.

using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScopeAttribute((ElementKind)1)]
internal sealed class AttributeCollection : IEnumerable<OptionElementAdapter>, IEnumerable
{
    private DomElement owner;
    private ItemList10 items;

    /// <summary>
    /// Keyed by element reference; entries are added lazily and removed only by Remove.
    /// </summary>
    private Dictionary<DomElement, OptionElementAdapter> cache = new ();

    internal AttributeCollection(DomElement parent, ItemList10 coll)
        => (owner, items) = (parent, coll);

    public int GetCount() => items.Length;

    public OptionElementAdapter Append()
    {
        // The created element is cast through object to OptionElement, so any other type throws
        // InvalidCastException before anything is appended.
        var newOption = (OptionElement)(object)owner
            .OwnerDocument
            .epvf(StringDecoder2.GetString(1580539875));

        owner.AppendChild(newOption);

        return GetOrCreate(newOption);
    }

    public void Remove(OptionElementAdapter value)
    {
        var container = (OptionElement)(object)owner.RemoveChild(value.GetValue3());
        this.cache.Remove(container);
    }

    public IEnumerator<OptionElementAdapter> GetEnumerator() => new AttributeEnumerator(this);

    IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();

    [IndexerName("Item")]
    public OptionElementAdapter this[int index]
    {
        get
        {
            var element = items[index] as DomElement;
            // Items that are not DomElement are rejected through ThrowHelper here, whereas the
            // enumerator casts them directly.
            if (element == null)
            {
                ThrowHelper.ThrowError1();
            }

            return GetOrCreate(element);
        }
    }

    private OptionElementAdapter GetOrCreate(DomElement container)
    {
        if (!this.cache.ContainsKey(container))
        {
            this.cache.Add(container, new OptionElementAdapter((OptionElement)(object)container));
        }

        return this.cache[container];
    }

    private sealed class AttributeEnumerator : IEnumerator<OptionElementAdapter>, IEnumerator, IDisposable
    {
        private AttributeCollection collection;
        private IEnumerator<Element6> inner;

        public AttributeEnumerator(AttributeCollection collection)
        {
            this.collection = collection;
            inner = collection.items.GetEnumerator();
        }

        public void Dispose() => inner.Dispose();

        public bool MoveNext() => inner.MoveNext();

        public void Reset() => inner.Reset();

        public OptionElementAdapter Current => collection.GetOrCreate((DomElement)(object)inner.Current);

        object IEnumerator.Current => Current;
    }
}
#pragma warning restore CS9113 // Параметр не прочитан.
