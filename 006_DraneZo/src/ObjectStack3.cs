/*
 * Wraps a Stack of IPathBuilder7. Pop and Peek return null on an empty stack instead of throwing,
 * so a null result means empty, or that a null was pushed. Enumeration runs from the most recently
 * pushed item downward.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class ObjectStack3 : IEnumerable<IPathBuilder7>, IEnumerable
{
	private Stack<IPathBuilder7> items = new Stack<IPathBuilder7>();

	public ObjectStack3()
	{
	}

	public void Push(IPathBuilder7 item)
	{
		this.items.Push(item);
	}

	public IPathBuilder7 Pop()
	{
		if (this.items.Count == 0)
		{
			return default(IPathBuilder7);
		}
		return this.items.Pop();
	}

	public IPathBuilder7 Peek()
	{
		if (this.items.Count == 0)
		{
			return default(IPathBuilder7);
		}
		return this.items.Peek();
	}

	public void Clear()
	{
		this.items.Clear();
	}

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		// The cast boxes Stack's struct enumerator; the order stays top to bottom.
		return (System.Collections.IEnumerator)this.items.GetEnumerator();
	}

	public IEnumerator<IPathBuilder7> GetEnumerator()
	{
		return (IEnumerator<IPathBuilder7>)this.items.GetEnumerator();
	}

	public int ItemCount()
	{
		return this.items.Count;
	}
}
