/*
 * Keeps annotations in an ordered list, with virtual list-style editing methods that subclasses
 * may override. The collection is its own enumerator: GetEnumerator returns this, so every foreach
 * shares one position field. MoveNext advances that field, and Reset and Dispose return it to -1.
 * FlattenToArray enumerates this way and joins each item's flattened elements in list order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal abstract class NodeCollection3 : AnnotationBase, IEnumerable<AnnotationBase>, IEnumerable, IEnumerator<AnnotationBase>, IDisposable, IEnumerator
{
	protected NodeCollection3()
	{
	}

	public virtual int Count()
	{
		return this.items.Count;
	}

	public virtual AnnotationBase GetItem(int index)
	{
		return this.items[index];
	}

	public virtual AnnotationBase Append(AnnotationBase item)
	{
		this.items.Add(item);
		return item;
	}

	public virtual void Remove(AnnotationBase item)
	{
		this.items.Remove(item);
	}

	public virtual AnnotationBase InsertAt(int index, AnnotationBase item)
	{
		this.items.Insert(index, item);
		return item;
	}

	public virtual void RemoveAt(int index)
	{
		this.items.RemoveAt(index);
	}

	public virtual void Clear()
	{
		this.items.Clear();
	}

	public IEnumerator<AnnotationBase> GetEnumerator()
	{
		return this;
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return this;
	}

	public bool MoveNext()
	{
		this.position++;
		// Reaching the end resets the position, so the next enumeration starts again at index 0
		// without an explicit Reset.
		if (this.position >= this.items.Count)
		{
			this.Reset();
			return false;
		}
		return true;
	}

	public void Reset()
	{
		this.position = -1;
	}

	public AnnotationBase Current
	{
		get
		{
			return this.items[this.position];
		}
	}

	object IEnumerator.Current
	{
		get
		{
			return this.items[this.position];
		}
	}

	public void Dispose()
	{
		this.Reset();
	}

	public override Element4[] FlattenToArray()
	{
		List<Element4> list = new List<Element4>();
		foreach (AnnotationBase item in this)
		{
			Element4[] elements = item.FlattenToArray();
			list.AddRange(elements);
		}
		return list.ToArray();
	}

	private readonly List<AnnotationBase> items = new List<AnnotationBase>();

	private int position = -1;
}
