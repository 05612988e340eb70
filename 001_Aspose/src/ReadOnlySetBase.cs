/*
 * Base for read-only sets. Every mutating member of ISet and ICollection, and SetEquals, throws
 * NotSupportedException, and IsReadOnly is always true. Subclasses supply membership, copying,
 * counting, enumeration and the subset, superset and overlap tests.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal abstract class ReadOnlySetBase<T> : ISet<T>, ICollection<T>, IEnumerable<T>, IEnumerable
{
	protected ReadOnlySetBase()
	{
	}

	/// <summary>
	/// Non-generic enumeration forwards to the subclass's generic enumerator.
	/// </summary>
	IEnumerator IEnumerable.GetEnumerator()
	{
		return this.GetEnumerator();
	}

	public bool IsReadOnly
	{
		get
		{
			return true;
		}
	}

	/// <summary>
	/// Two Add methods exist because ICollection&lt;T&gt;.Add returns void while ISet&lt;T&gt;.Add
	/// returns bool, so the void form is implemented explicitly.
	/// </summary>
	void ICollection<T>.Add(T item)
	{
		throw new NotSupportedException();
	}

	public bool Add(T item)
	{
		throw new NotSupportedException();
	}

	public void Clear()
	{
		throw new NotSupportedException();
	}

	public void ExceptWith(IEnumerable<T> other)
	{
		throw new NotSupportedException();
	}

	public void IntersectWith(IEnumerable<T> other)
	{
		throw new NotSupportedException();
	}

	public bool Remove(T item)
	{
		throw new NotSupportedException();
	}

	public bool SetEquals(IEnumerable<T> other)
	{
		throw new NotSupportedException();
	}

	public void SymmetricExceptWith(IEnumerable<T> other)
	{
		throw new NotSupportedException();
	}

	public void UnionWith(IEnumerable<T> other)
	{
		throw new NotSupportedException();
	}

	public abstract bool Contains(T item);

	public abstract void CopyTo(T[] array, int arrayIndex);

	public abstract int Count { get; }

	public abstract IEnumerator<T> GetEnumerator();

	public abstract bool IsProperSubsetOf(IEnumerable<T> other);

	public abstract bool IsProperSupersetOf(IEnumerable<T> other);

	public abstract bool IsSubsetOf(IEnumerable<T> other);

	public abstract bool IsSupersetOf(IEnumerable<T> other);

	public abstract bool Overlaps(IEnumerable<T> other);
}
