/*
 * Wraps a private List of qsg as an IList while also deriving from Message, and every member
 * forwards straight to that list. Nothing is checked or copied on the way: nulls, duplicates and
 * out-of-range indexes behave exactly as they do on List, and IsReadOnly is always false.
 */
using System.Collections;
using System.Collections.Generic;

sealed class ItemCollection : Message, global::System.Collections.Generic.IList<qsg>, global::System.Collections.Generic.ICollection<qsg>, global::System.Collections.Generic.IEnumerable<qsg>, global::System.Collections.IEnumerable
{
    readonly global::System.Collections.Generic.List<qsg> items = new global::System.Collections.Generic.List<qsg>();
    public ItemCollection() { }
    public int IndexOf(qsg item)
    {
        return this.items.IndexOf(item);
    }
    public void Insert(int index, qsg item)
    {
        this.items.Insert(index, item);
    }
    public void RemoveAt(int index)
    {
        this.items.RemoveAt(index);
    }
    public qsg this[int index]
    {
        get
        {
            // Indexing through the IList interface still throws ArgumentOutOfRangeException for an
            // index outside 0 to Count - 1.
            return ((global::System.Collections.Generic.IList<qsg>)this.items)[index];
        }
        set
        {
            var temp = value;
            ((global::System.Collections.Generic.IList<qsg>)this.items)[index] = temp;
        }
    }
    /// <summary>
    /// Add is implemented explicitly, so callers must hold the object as ICollection&lt;qsg&gt; or
    /// IList&lt;qsg&gt; to append items.
    /// </summary>
    void global::System.Collections.Generic.ICollection<qsg>.Add(qsg item)
    {
        this.items.Add(item);
    }
    public void Clear()
    {
        this.items.Clear();
    }
    public bool Contains(qsg item)
    {
        return this.items.Contains(item);
    }
    public void CopyTo(qsg[] array, int arrayIndex)
    {
        this.items.CopyTo(array, arrayIndex);
    }
    public int Count
    {
        get
        {
            return this.items.Count;
        }
    }
    public bool IsReadOnly
    {
        get
        {
            return false;
        }
    }
    public bool Remove(qsg item)
    {
        return this.items.Remove(item);
    }
    public global::System.Collections.Generic.IEnumerator<qsg> GetEnumerator()
    {
        // The cast boxes List's struct enumerator; each call gets a fresh one, and it throws if
        // the list is changed while iterating.
        return (global::System.Collections.Generic.IEnumerator<qsg>)this.items.GetEnumerator();
    }
    global::System.Collections.IEnumerator global::System.Collections.IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
