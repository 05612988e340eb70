/*
 * Lets code that expects a non-generic IList fill a generic ICollection<T>. Only adding, clearing,
 * setting by index and enumerating are passed through to the wrapped collection; every other IList
 * or ICollection member throws NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class CollectionListAdapter<T> : IList, ICollection, IEnumerable
{
  private readonly ICollection<T> collection;

  public CollectionListAdapter(ICollection<T> collection)
  {
    if (collection == null)
      throw new ArgumentNullException(StringDecoder2.GetString(1579430000));
    this.collection = collection;
  }

  /// <summary>
  /// Returns the count from before the add as the new item's index, so a collection that held three
  /// items returns 3. The cast to T throws InvalidCastException when the value has another type.
  /// </summary>
  public int Add(object value)
  {
    int count = this.collection.Count;
    this.collection.Add((T) value);
    return count;
  }

  public void Clear()
  {
    this.collection.Clear();
  }

  public bool Contains(object value) => throw new NotSupportedException();

  public int IndexOf(object value) => throw new NotSupportedException();

  public void Insert(int index, object value) => throw new NotSupportedException();

  public bool IsFixedSize => throw new NotSupportedException();

  public bool IsReadOnly => throw new NotSupportedException();

  public void Remove(object value) => throw new NotSupportedException();

  public void RemoveAt(int index) => throw new NotSupportedException();

  public object this[int index]
  {
    get => throw new NotSupportedException();
    // Setting works only when the wrapped collection also implements IList<T>; otherwise this cast
    // throws InvalidCastException.
    set
    {
      IList<T> list = (IList<T>) this.collection;
      list[index] = (T) value;
    }
  }

  public void CopyTo(Array array, int index) => throw new NotSupportedException();

  public int Count => throw new NotSupportedException();

  public bool IsSynchronized => throw new NotSupportedException();

  public object SyncRoot => throw new NotSupportedException();

  public IEnumerator GetEnumerator()
  {
    return this.collection.GetEnumerator();
  }
}
