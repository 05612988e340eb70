/*
 * Copies a collection into a list and hands its items out one at a time. GetCurrent, not MoveNext,
 * moves the cursor forward.
 */
using System;
using System.Collections.Generic;

internal sealed class CollectionEnumerator<T0> : ICursor<T0>
{
	private List<T0> items = new List<T0>();

	private int position = -1;

	public CollectionEnumerator(ICollection<T0> collection)
	{
		foreach (T0 item in collection)
		{
			this.items.Add(item);
		}
	}

	/// <summary>
	/// Only reports whether another item remains and never moves position.
	/// </summary>
	public bool MoveNext()
	{
		if (this.items.Count == 0)
		{
			return false;
		}
		return this.position + 1 < this.items.Count;
	}

	public T0 GetCurrent()
	{
		if (MoveNext())
		{
			int next = this.position + 1;
			this.position = next;
			return this.items[next];
		}
		throw new InvalidOperationException();
	}

	public void Reset()
	{
		throw new NotSupportedException();
	}
}
