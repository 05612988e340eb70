/*
 * Holds FontSubstitution values in an internal list that only code in the same assembly can
 * construct. Items are appended in order, while the indexer and RemoveAtPosition count positions
 * from 1 rather than 0. Enumeration wraps the list's own enumerator, so items are visited in
 * insertion order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text
{
  public sealed class FontSubstitutionCollection :
    ICollection<FontSubstitution>,
    IEnumerable<FontSubstitution>,
    IEnumerable
  {
    private List<FontSubstitution> items = new List<FontSubstitution>();
    private readonly object syncRoot = new object();

    internal FontSubstitutionCollection()
    {
    }

    public int Count => this.items.Count;

    public object SyncRoot => this.syncRoot;

    /// <summary>
    /// SyncRoot is only exposed for callers to lock on; the collection takes no lock itself.
    /// </summary>
    public bool IsSynchronized => false;

    bool ICollection<FontSubstitution>.IsReadOnly => false;

    IEnumerator IEnumerable.GetEnumerator() => (IEnumerator) this.GetEnumerator();

    public IEnumerator<FontSubstitution> GetEnumerator()
    {
      return (IEnumerator<FontSubstitution>) new FontSubstitutionCollection.SubstitutionEnumerator(this.items);
    }

    public void CopyTo(FontSubstitution[] array, int index)
    {
      // Items are written in list order starting at index, so array[index] receives the item at
      // position 1.
      foreach (FontSubstitution fontSubstitution in this)
        array.SetValue((object) fontSubstitution, index++);
    }

    public void Add(FontSubstitution fontSubstitution)
    {
      this.items.Add(fontSubstitution);
    }

    public void Clear() => this.items.Clear();

    /// <summary>
    /// Positions are 1-based: position 1 removes list element 0.
    /// </summary>
    internal void RemoveAtPosition(int position) => this.items.RemoveAt(position - 1);

    internal void RemoveIfPresent(FontSubstitution fontSubstitution)
    {
      if (!this.items.Contains(fontSubstitution))
        return;
      this.items.Remove(fontSubstitution);
    }

    public bool Contains(FontSubstitution item) => this.items.Contains(item);

    public bool Remove(FontSubstitution item)
    {
      // The Contains check decides the return value; List.Remove drops only the first equal item,
      // so duplicates remain.
      if (!this.items.Contains(item))
        return false;
      this.items.Remove(item);
      return true;
    }

    public FontSubstitution this[int index]
    {
      get
      {
        // Valid indices run from 1 to Count; with three items, 3 reads items[2], while 0 or 4
        // throws.
        if (index <= 0 || index > this.items.Count)
          throw new IndexOutOfRangeException("0673E07B-772F-4824-AE39-482D695A49BA");
        return this.items[index - 1];
      }
    }

    private sealed class SubstitutionEnumerator : IEnumerator<FontSubstitution>, IEnumerator, IDisposable
    {
      private IEnumerator<FontSubstitution> inner;
      /// <summary>
      /// Counts MoveNext calls and returns to zero on Reset.
      /// </summary>
      private int position;

      public SubstitutionEnumerator(List<FontSubstitution> list)
      {
        this.inner = list.GetEnumerator();
      }

      public bool MoveNext()
      {
        ++this.position;
        return this.inner.MoveNext();
      }

      public void Reset()
      {
        this.inner.Reset();
        this.position = 0;
      }

      object IEnumerator.Current => (object) this.inner.Current;

      public FontSubstitution Current => this.inner.Current;

      public void Dispose()
      {
      }
    }
  }
}
