/*
 * Gives subclasses an IList<T> that can only be read: the indexer reads through GetItemAt,
 * IsReadOnly is true, and the setter, Add, Clear, Insert, Remove and RemoveAt throw
 * NotSupportedException. Subclasses supply Count, Contains, CopyTo, IndexOf, GetItemAt and the
 * generic enumerator, which the non-generic enumerator also returns.
 */
using Aspose.Cells;
using System;
using System.Collections;
using System.Collections.Generic;

internal abstract class ReadOnlyListBase<T> : IList<T>, ICollection<T>, IEnumerable<T>, IEnumerable
{
	public T this[int index]
	{
		get
		{
			return GetItemAt(index);
		}
		set
		{
			throw new NotSupportedException();
		}
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	public abstract int Count { get; }

	public bool IsReadOnly => true;

	public void Add(T item)
	{
		throw new NotSupportedException();
	}

	public void Clear()
	{
		throw new NotSupportedException();
	}

	public abstract bool Contains(T item);

	public abstract void CopyTo(T[] array, int arrayIndex);

	protected abstract T GetItemAt(int index);

	public abstract IEnumerator<T> GetEnumerator();

	public abstract int IndexOf(T item);

	public void Insert(int index, T item)
	{
		throw new NotSupportedException();
	}

	public bool Remove(T item)
	{
		throw new NotSupportedException();
	}

	public void RemoveAt(int index)
	{
		throw new NotSupportedException();
	}

	protected ReadOnlyListBase()
	{
	}
}
