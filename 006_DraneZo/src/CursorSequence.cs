/*
 * Lazily adds the one node passed to the constructor to the inherited list on the first read past
 * its end, then reports whether the current index is in range.
 */
using System.Collections.Generic;

internal sealed class CursorSequence : ListCursor2
{
	private ILayoutNode2 item;

	private bool added;

	public CursorSequence(CachedNodeSource source, ILayoutNode2 item)
		: base(source)
	{
		fogt = new List<ILayoutNode2>(10);
		this.item = item;
	}

	public override bool MoveNext()
	{
		if (fogu < fogt.Count)
		{
			return true;
		}
		return EnsureIndex(fogu);
	}

	protected bool EnsureIndex(int index)
	{
		if (!added)
		{
			fogt.Add(item);
			added = true;
		}
		return index < fogt.Count;
	}
}
