/*
 * Keeps an ordered list of TextFragment items that is read by 1-based position and raises a
 * changed notification after each change. Internal callers subscribe through AddChangedHandler and
 * RemoveChangedHandler, which swap the delegate field without locks. Add, AppendAll, RemoveAt,
 * Clear and Remove change the list and then invoke that delegate. Enumeration wraps the list's own
 * enumerator, and reading Current calls hfbh on segment 1 of any fragment that has segments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace DraneZo.Text
{
  public sealed class TextFragmentCollection : ICollection<TextFragment>, IEnumerable<TextFragment>, IEnumerable
  {
    private List<TextFragment> items = new List<TextFragment>();
    private EventHandler changed;
    private readonly object syncRoot;

    internal TextFragmentCollection() => this.syncRoot = new object();

    /// <summary>
    /// Combines the handler into the current delegate and publishes it with CompareExchange; if
    /// another thread replaced the field in between, the comparand no longer matches and the loop
    /// retries with the newer value, so a concurrent subscription is not overwritten.
    /// </summary>
    internal void AddChangedHandler(EventHandler handler)
    {
      EventHandler eventHandler = this.changed;
      EventHandler comparand;
      do
      {
        comparand = eventHandler;
        EventHandler location1 = (EventHandler) Delegate.Combine((Delegate) comparand, (Delegate) handler);
        eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.changed, location1, comparand);
      }
      while (eventHandler != comparand);
    }

    /// <summary>
    /// Same compare-and-swap retry as AddChangedHandler, but built with Delegate.Remove; a handler
    /// that is not subscribed leaves the delegate unchanged.
    /// </summary>
    internal void RemoveChangedHandler(EventHandler handler)
    {
      EventHandler eventHandler = this.changed;
      EventHandler comparand;
      do
      {
        comparand = eventHandler;
        EventHandler location1 = (EventHandler) Delegate.Remove((Delegate) comparand, (Delegate) handler);
        eventHandler = Interlocked.CompareExchange<EventHandler>(ref this.changed, location1, comparand);
      }
      while (eventHandler != comparand);
    }

    public int Count => this.items.Count;

    public object SyncRoot => this.syncRoot;

    public bool IsSynchronized => false;

    public bool IsReadOnly => false;

    public void Add(TextFragment fragment)
    {
      this.items.Add(fragment);
      this.changed?.Invoke((object) this, EventArgs.Empty);
    }

    internal void AppendAll(TextFragmentCollection other)
    {
      this.items.AddRange((IEnumerable<TextFragment>) other);
      if (this.changed == null)
        return;
      this.changed((object) this, EventArgs.Empty);
    }

    /// <summary>
    /// Takes a 1-based position like the indexer, so index 1 removes items[0].
    /// </summary>
    internal void RemoveAt(int index)
    {
      this.items.RemoveAt(index - 1);
      if (this.changed == null)
        return;
      this.changed((object) this, EventArgs.Empty);
    }

    internal IEnumerable<TextFragment> GetList() => (IEnumerable<TextFragment>) this.items;

    IEnumerator IEnumerable.GetEnumerator() => (IEnumerator) new TextFragmentCollection.Enumerator2(this.items);

    public IEnumerator<TextFragment> GetEnumerator() => (IEnumerator<TextFragment>) new TextFragmentCollection.Enumerator2(this.items);

    /// <summary>
    /// Writes fragments into array from index onward, one slot per fragment, so the array needs
    /// Count free slots from index or SetValue throws.
    /// </summary>
    public void CopyTo(TextFragment[] array, int index)
    {
      foreach (TextFragment textFragment1 in this)
      {
        TextFragment textFragment = textFragment1;
        array.SetValue((object) textFragment, index++);
        if (textFragment.Segments.Count > 0 && textFragment.Segments[1].hfbh() != null)
          textFragment.Segments[1].hfbh();
      }
    }

    public void Clear()
    {
      this.items.Clear();
      if (this.changed == null)
        return;
      this.changed((object) this, EventArgs.Empty);
    }

    public bool Contains(TextFragment item) => this.items.Contains(item);

    /// <summary>
    /// Raises changed whether or not the item was found; only the return value tells which.
    /// </summary>
    public bool Remove(TextFragment item)
    {
      int num = this.items.Remove(item) ? 1 : 0;
      if (this.changed != null)
        this.changed((object) this, EventArgs.Empty);
      return num != 0;
    }

    /// <summary>
    /// Positions run from 1 to Count: with three items, index 3 returns items[2], while 0 or 4
    /// throws.
    /// </summary>
    public TextFragment this[int index]
    {
      get
      {
        if (index <= 0 || index > this.items.Count)
          throw new IndexOutOfRangeException("Page index is out of range");
        return this.items[index - 1];
      }
    }

    /// <summary>
    /// Passes MoveNext and Reset to the list's enumerator, so changing the list during a foreach
    /// makes MoveNext throw as List&lt;T&gt; does.
    /// </summary>
    private sealed class Enumerator2 : IEnumerator<TextFragment>, IDisposable, IEnumerator
    {
      private IEnumerator<TextFragment> inner;
      private int position;

      public Enumerator2(List<TextFragment> list) => this.inner = (IEnumerator<TextFragment>) list.GetEnumerator();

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

      object IEnumerator.Current
      {
        get
        {
          TextFragment current = this.inner.Current;
          if (current.Segments.Count > 0)
            current.Segments[1].hfbh();
          return (object) current;
        }
      }

      public TextFragment Current
      {
        get
        {
          TextFragment current = this.inner.Current;
          if (current.Segments.Count > 0)
            current.Segments[1].hfbh();
          return current;
        }
      }

      public void Dispose()
      {
      }
    }
  }
}
