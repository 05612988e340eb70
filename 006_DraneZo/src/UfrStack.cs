using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A list-backed stack of Element6 that caches its last item in top, so Peek needs no index. Every
/// mutating member, including the indexer setter and InsertAt, keeps top equal to the last item, or
/// null when the stack is empty. Besides push and pop, it allows indexed access, insertion, removal
/// at any position and kind-based searches through the uco enumerator.
/// </summary>
internal sealed class UfrStack : IEnumerable<Element6>, IEnumerable
{
	private List<Element6> items = new List<Element6>();

	private Element6 top = null;

	public void Push(Element6 element)
	{
		top = element;
		items.Add(element);
	}

	/// <summary>
	/// On an empty stack nothing is removed and null is returned, since top is null whenever items
	/// is empty.
	/// </summary>
	public Element6 Pop()
	{
		Element6 result = top;
		if (items.Count > 0)
		{
			items.RemoveAt(items.Count - 1);
			top = ((items.Count == 0) ? null : items[items.Count - 1]);
		}
		return result;
	}

	public Element6 Peek()
	{
		return top;
	}

	internal int GetCount()
	{
		return items.Count;
	}

	internal Element6 this[int index]
	{
		get
		{
			return items[index];
		}
		set
		{
			items[index] = value;
			if (index == items.Count - 1)
			{
				top = value;
			}
		}
	}

	public Element6 First()
	{
		if (items.Count != 0)
		{
			return items[0];
		}
		return null;
	}

	/// <summary>
	/// Removes only the first equal occurrence, then recomputes top from the new last item.
	/// </summary>
	public bool Remove(Element6 element)
	{
		if (items.Remove(element))
		{
			top = (items.Count != 0) ? items[items.Count - 1] : null;
			return true;
		}
		return false;
	}

	public bool ContainsKind(AttributeKey3 kind)
	{
		IEnumerator<Element6> enumerator = GetEnumerator();
		while (enumerator.MoveNext())
		{
			if (enumerator.Current.fgsq(kind))
			{
				return true;
			}
		}
		return false;
	}

	public int IndexOf(Element6 element)
	{
		return items.IndexOf(element);
	}

	/// <summary>
	/// Top changes only on insertion at the end: with two items, InsertAt(2, x) makes x the top,
	/// while InsertAt(0, x) leaves it alone.
	/// </summary>
	public void InsertAt(int index, Element6 element)
	{
		items.Insert(index, element);
		if (index != items.Count - 1)
		{
			return;
		}
		top = element;
	}

	public Element6 PreviousOf(Element6 element)
	{
		int index = IndexOf(element);
		if (index < 1)
		{
			return null;
		}
		return this[index - 1];
	}

	/// <summary>
	/// Returns null for indexes below 1; an index above Count puts index - 1 out of range, and the
	/// list indexer throws.
	/// </summary>
	public Element6 PreviousAt(int index)
	{
		if (index >= 0 && index - 1 >= 0)
		{
			return this[index - 1];
		}
		return null;
	}

	/// <summary>
	/// Returns the first match in the order the uco enumerator yields items, the same order
	/// ContainsKind uses.
	/// </summary>
	public Element6 FindLastMatch(AttributeKey3 kind)
	{
		foreach (Element6 item in this)
		{
			if (item.fgsq(kind))
			{
				return item;
			}
		}
		return null;
	}

	public IEnumerator<Element6> GetEnumerator()
	{
		return new uco<Element6>(items);
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
