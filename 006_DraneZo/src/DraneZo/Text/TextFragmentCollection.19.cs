/*
 * Keeps an ordered, list-backed set of TextFragment items and invokes one multicast change handler
 * after each mutating call. Handlers are attached and detached internally through compare-and-swap
 * loops, so concurrent registrations don't overwrite each other. The indexer and RemoveAt count
 * positions from one. Enumeration and CopyTo both go through the nested Enumerator2, which wraps
 * the list's own enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DraneZo.Text
{
  public sealed class TextFragmentCollection : ICollection<TextFragment>, IEnumerable<TextFragment>, IEnumerable
  {
    /// <summary>
    /// Invoked after Add, AddRange, RemoveAt, Clear and Remove, and written only by the two
    /// compare-and-swap loops below.
    /// </summary>
    private System.EventHandler? changeHandler;
    private List<TextFragment> fragments = new List<TextFragment>();
    private readonly object syncRoot = new object();

    internal TextFragmentCollection()
    {
    }

    /// <summary>
    /// Combines the handler with the value just read, then publishes it only if the field still
    /// holds that value; if another thread swapped it first, CompareExchange returns the newer
    /// delegate, which becomes the base for the next try, so no registration is lost.
    /// </summary>
    internal void AddChangeHandler(System.EventHandler? handler)
    {
      System.EventHandler? current = changeHandler;
      System.EventHandler? expected;
      do
      {
        expected = current;
        System.EventHandler? combined = (System.EventHandler?) Delegate.Combine(expected, handler);
        current = System.Threading.Interlocked.CompareExchange(ref changeHandler, combined, expected);
      }
      while ((object?) current != (object?) expected);
    }

    /// <summary>
    /// Same retry loop as AddChangeHandler; removing a handler that isn't attached leaves the
    /// delegate as it was.
    /// </summary>
    internal void RemoveChangeHandler(System.EventHandler? handler)
    {
      System.EventHandler? current = changeHandler;
      System.EventHandler? expected;
      do
      {
        expected = current;
        System.EventHandler? removed = (System.EventHandler?) Delegate.Remove(expected, handler);
        current = System.Threading.Interlocked.CompareExchange(ref changeHandler, removed, expected);
      }
      while ((object?) current != (object?) expected);
    }

    public int Count
    {
      get
      {
                return this.fragments.Count;
      }
    }

    public object SyncRoot
    {
      get
      {
                return this.syncRoot;
      }
    }

    public bool IsSynchronized => false;

    public bool IsReadOnly => false;

    public void Add(TextFragment fragment)
    {
            this.fragments.Add(fragment);
            // Reading the field into a local once means a handler removed by another thread after
            // the null check can't leave the call made on null.
            System.EventHandler? handler = this.changeHandler;
      if (handler == null)
        return;
            handler((object) this, EventArgs.Empty);
    }

    internal void AddRange(TextFragmentCollection collection)
    {
            // Appends in the source's enumeration order and raises a single notification for the
            // whole batch.
            this.fragments.AddRange((IEnumerable<TextFragment>) collection);
            System.EventHandler? handler = this.changeHandler;
      if (handler == null)
        return;
            handler((object) this, EventArgs.Empty);
    }

    internal void RemoveAt(int index)
    {
            // Takes a one-based position like the indexer, so 1 removes the first fragment; an
            // out-of-range value throws from List.RemoveAt before the handler runs.
            this.fragments.RemoveAt(index - 1);
            System.EventHandler? handler = this.changeHandler;
      if (handler == null)
        return;
            handler((object) this, EventArgs.Empty);
    }

    internal IEnumerable<TextFragment> GetFragmentList()
    {
            // The cast returns the live list, so callers see later changes.
            return (IEnumerable<TextFragment>) this.fragments;
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return (IEnumerator) new TextFragmentCollection.Enumerator2(this.fragments);
    }

    public IEnumerator<TextFragment> GetEnumerator()
    {
      return (IEnumerator<TextFragment>) new TextFragmentCollection.Enumerator2(this.fragments);
    }

    public void CopyTo(TextFragment[] array, int index)
    {
      // Fills the array from index onward: three fragments with index 2 land in array[2], array[3]
      // and array[4].
      foreach (TextFragment textFragment in this)
      {
                array.SetValue((object) textFragment, index++);
        if (textFragment.Segments.Count > 0)
        {
          if (textFragment.Segments[1].hcyr() != null)
            textFragment.Segments[1].hcyr();
        }
      }
    }

    public void Clear()
    {
            this.fragments.Clear();
            System.EventHandler? handler = this.changeHandler;
      if (handler == null)
        return;
            handler((object) this, EventArgs.Empty);
    }

    public bool Contains(TextFragment item)
    {
            return this.fragments.Contains(item);
    }

    public bool Remove(TextFragment item)
    {
            // The handler runs whether or not the item was found.
            bool flag = this.fragments.Remove(item);
            System.EventHandler? handler = this.changeHandler;
      if (handler == null)
        return flag;
            handler((object) this, EventArgs.Empty);
      return flag;
    }

    public TextFragment this[int index]
    {
      get
      {
        // With three fragments only 1 to 3 are valid; 3 reads fragments[2], while 0 or 4 throws.
        if (index <= 0 || index > this.fragments.Count)
          throw new IndexOutOfRangeException("");
        return this.fragments[index - 1];
      }
    }

    /// <summary>
    /// Because it wraps the list's enumerator, changing the collection mid-loop makes MoveNext
    /// throw InvalidOperationException.
    /// </summary>
    private sealed class Enumerator2 : 
      IEnumerator<TextFragment>,
      IEnumerator,
      IDisposable
    {
      private IEnumerator<TextFragment> inner;
      private int position;

      public Enumerator2(List<TextFragment> list)
      {
        // The cast boxes the list's struct enumerator once, so every MoveNext and Reset advances
        // that one shared copy.
        this.inner = (IEnumerator<TextFragment>) list.GetEnumerator();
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

      object IEnumerator.Current
      {
        get
        {
          TextFragment current = this.inner.Current;
          if (current.Segments.Count > 0)
          {
            current.Segments[1].hcyr();
          }
          return (object) current;
        }
      }

      public TextFragment Current
      {
        get
        {
          // When the fragment has segments, calls hcyr on Segments[1] before returning it, as the
          // non-generic getter does.
          TextFragment current = this.inner.Current;
          if (current.Segments.Count > 0)
          {
            current.Segments[1].hcyr();
          }
          return current;
        }
      }

      public void Dispose()
      {
      }
    }
  }
}
