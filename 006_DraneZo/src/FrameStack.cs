/*
 * A list-backed stack of Element6 entries that caches its last element in top, so Peek needs no
 * list access. Push, Pop, Remove, Insert and the indexer setter all refresh top wherever they
 * change the list end. This keeps top equal to the last item, or null when the list is empty.
 * Besides stack operations, it offers positional access and name lookups through IsLocalName.
 * ContainsMatch searches from the bottom and FindLast from the top.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class FrameStack : IEnumerable<Element6>, IEnumerable
{
	public void Push(Element6 element)
	{
		this.top = element;
		this.items.Add(element);
	}

	public Element6 Pop()
	{
		// Read before removal; on an empty stack this is null and nothing is removed.
		Element6 result = this.top;
		if (this.items.Count > 0)
		{
			this.items.RemoveAt(this.items.Count - 1);
			if (this.items.Count == 0)
			{
				this.top = null;
			}
			else
			{
				this.top = this.items[this.items.Count - 1];
			}
		}
		return result;
	}

	public Element6 Peek()
	{
		return this.top;
	}

	internal int GetCount()
	{
		return this.items.Count;
	}

	internal Element6 this[int index]
	{
		get
		{
			return this.items[index];
		}
		set
		{
			this.items[index] = value;
			if (index == this.items.Count - 1)
			{
				this.top = value;
			}
		}
	}

	public Element6 First()
	{
		if (this.items.Count == 0)
		{
			return null;
		}
		return this.items[0];
	}

	public bool Remove(Element6 element)
	{
		// List.Remove drops only the first occurrence counted from the bottom, so a duplicate
		// higher up stays in the stack.
		if (this.items.Remove(element))
		{
			if (this.items.Count == 0)
			{
				this.top = null;
			}
			else
			{
				this.top = this.items[this.items.Count - 1];
			}
			return true;
		}
		return false;
	}

	public bool ContainsMatch(NullableText name)
	{
		IEnumerator<Element6> enumerator = this.GetEnumerator();
		while (enumerator.MoveNext())
		{
			if (enumerator.Current.IsLocalName(name))
			{
				return true;
			}
		}
		return false;
	}

	public int IndexOf(Element6 element)
	{
		return this.items.IndexOf(element);
	}

	public void Insert(int index, Element6 element)
	{
		this.items.Insert(index, element);
		// After the insert, Count-1 is the last slot, so top changes only when index equals the
		// old count (an append).
		if (index == this.items.Count - 1)
		{
			this.top = element;
		}
	}

	public Element6 Previous(Element6 element)
	{
		int index = this.IndexOf(element);
		// Both -1 (not found) and 0 (bottom element) have no predecessor.
		if (index < 1)
		{
			return null;
		}
		return this[index - 1];
	}

	public Element6 Previous(int index)
	{
		// Example: index 0 gives null and index 3 returns the element at position 2. An index past
		// Count+1 makes the list indexer throw.
		if (index < 0 || index - 1 < 0)
		{
			return null;
		}
		return this[index - 1];
	}

	/// <summary>
	/// The search runs from the top of the stack downward, so this returns the most recent match.
	/// </summary>
	public Element6 FindLast(NullableText name)
	{
		for (int i = this.items.Count - 1; i >= 0; i--)
		{
			if (this.items[i].IsLocalName(name))
			{
				return this.items[i];
			}
		}
		return null;
	}

	public IEnumerator<Element6> GetEnumerator()
	{
		return new ListEnumerator<Element6>(this.items);
	}

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return this.GetEnumerator();
	}

	private Element6 top;

	private List<Element6> items = new List<Element6>();
}
