/*
 * ReadOnlyArray wraps a backing array and a count as a read-only list. Only the first count slots
 * are visible. AsBaseList, CastTo and AsSegment reuse the same backing array, while ToArray copies
 * it. Enumeration uses a struct that walks the first Length items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed partial class ReadOnlyArray<T> : IReadOnlyList<T>, IEnumerable<T>, IEnumerable, IReadOnlyCollection<T> where T : ElementBase
{
    internal ReadOnlyArray(ICollection<T> collection)
    {
      // An empty array is set first, so a null or empty collection leaves Items non-null with a
      // count of zero.
      this.Items=Array.Empty<T>();
      if(collection==null)
      {
        ckfd();
      }

      if(collection != null)
      {
        this.ItemCount=collection.Count;
        if(this.ItemCount>0)
        {
          this.Items=new T[this.ItemCount];
          // The collection's items are copied, so later changes to the collection do not show in
          // this list.
          collection.CopyTo(this.Items, 0);
        }
      }
    }

    /// <summary>
    /// The raw array is adopted without copying, and length may be smaller than raw.Length; for
    /// example, with raw of 8 slots and length 3, only items 0 to 2 are visible, and changes to raw
    /// show through.
    /// </summary>
    internal ReadOnlyArray(T[] raw, int length)
    {
      this.Items=raw;
      this.ItemCount=length;
    }

    public int Count
    {
      [MethodImpl(MethodImplOptions.AggressiveInlining)]
      get => this.ItemCount;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal bool SameItems(ReadOnlyArray<T> list)
    {
      // This compares the backing arrays by reference, not element by element, so two lists over
      // one array with different counts still match.
      return this.Items == list.Items;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public ReadOnlyArray<ElementBase> AsBaseList()
    {
      // Array covariance lets T[] be used as ElementBase[] without copying, because T is a
      // reference type derived from ElementBase.
      ElementBase[] rawData=this.Items;
      return new ReadOnlyArray<ElementBase>(rawData, this.ItemCount);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public ReadOnlyArray<TTo> CastTo<TTo>() where TTo : ElementBase
    {
      // The cast through object always compiles, but at runtime it succeeds only if the array's
      // actual element type fits TTo; otherwise it throws InvalidCastException.
      TTo[] rawData=(TTo[])(object)this.Items;
      return new ReadOnlyArray<TTo>(rawData, this.ItemCount);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public ArraySlice<T> AsSegment()
    {
      T[] items=this.Items;
      return new ArraySlice<T>(items, 0, this.ItemCount);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public T[] ToArray()
    {
      // A zero count returns the shared empty array; otherwise only the visible prefix is copied,
      // so a count of 3 over 8 slots gives a 3-element array.
      if(this.ItemCount==0)
      {
        return Array.Empty<T>();
      }
      T[] array=new T[this.ItemCount];
      Array.Copy(this.Items, 0, array, 0, this.ItemCount);
      return array;
    }

    public ReadOnlyArray<T>.Enumerator2 GetStructEnumerator()
    {
      return new ReadOnlyArray<T>.Enumerator2(this.Items, this.Count);
    }

    /// <summary>
    /// The interface versions box the struct enumerator; GetStructEnumerator returns it unboxed.
    /// </summary>
    IEnumerator<T> IEnumerable<T>.GetEnumerator()
    {
      return this.GetStructEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return this.GetStructEnumerator();
    }

    private readonly T[] Items;

    private readonly int ItemCount;

    internal struct Enumerator2 : IEnumerator<T>, IEnumerator, IDisposable
    {
      internal Enumerator2(T[] items, int length)
      {
        // Assigning default first gives every field a value, including CurrentItem, before the
        // constructor ends.
        this=default(ReadOnlyArray<T>.Enumerator2);
        this.Position=0;
        this.Items=items;
        this.Length=length;
      }

      public void Dispose()
      {
      }

      public bool MoveNext()
      {
        bool result;
        // Position counts the items already read, so for Length 2 the calls return true with
        // Position 1, true with Position 2, then false with Position 3.
        if(this.Position<this.Length)
        {
          this.CurrentItem=this.Items[this.Position];
          this.Position++;
          result=true;
        }
        else
        {
          result=this.MarkEnded();
        }

        return result;
      }

      private bool MarkEnded()
      {
        // Length + 1 marks the end, which lets the non-generic Current tell the finished state
        // apart from the last valid item.
        this.Position=this.Length+1;
        this.CurrentItem=default(T);
        return false;
      }

      public T Current => this.CurrentItem;

      public void Reset()
      {
        this.Position=0;
        this.CurrentItem=default(T);
      }

      object IEnumerator.Current
      {
        get
        {
          // The non-generic Current throws before the first MoveNext or after the end, while the
          // generic Current returns default(T) in those states.
          if(this.Position==0||this.Position==this.Length + 1)
          {
            throw new InvalidOperationException();
          }

          return this.Current;
        }
      }

      private readonly T[] Items;

      private readonly int Length;

      private int Position;

      private T CurrentItem;
    }
}
