/*
 * Exposes the nodes of a LazyEnumerable built from a root node as an HtmlCollection of Element6.
 * The indexer casts with as, so an item that is not an Element6 comes back as null. The enumerator
 * casts directly, so the same item throws InvalidCastException during iteration. Length and
 * enumeration pass straight through to the underlying list.
 */
using System;
using System.Collections.Generic;

internal class ItemList10 : HtmlCollection
{
    private NodeList4 items;

    public ItemList10(Node4 root, NodeFlagSource flagSource)
    {
        this.items = new LazyEnumerable(root, 1L, flagSource);
    }

    public override Element6 this[int index]
    {
        get { return this.items[index] as Element6; }
    }

    public override int Length
    {
        get { return this.items.Length; }
    }

    public override IEnumerator<Element6> GetEnumerator()
    {
        return new ItemEnumerator(this.items.GetEnumerator());
    }

    private sealed class ItemEnumerator : IEnumerator<Element6>, System.Collections.IEnumerator, IDisposable
    {
        private IEnumerator<Node4> source;

        public ItemEnumerator(IEnumerator<Node4> source)
        {
            this.source = source;
        }

        public void Dispose()
        {
            this.source.Dispose();
        }

        public bool MoveNext()
        {
            return this.source.MoveNext();
        }

        public void Reset()
        {
            this.source.Reset();
        }

        object System.Collections.IEnumerator.Current
        {
            get { return this.Current; }
        }

        public Element6 Current
        {
            // The cast goes through object, so the conversion is checked at run time.
            get { return (Element6)(object)this.source.Current; }
        }
    }
}
