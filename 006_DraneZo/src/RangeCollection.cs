/*
 * Read-only list of range items built from one owner's character spans. FindIndex maps a text
 * position to the item containing it and caches the last hit.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;

[ComVisible(true)]
[PriorityAttribute(PriorityLevel.Normal)]
internal sealed class RangeCollection : ReadOnlyCollection<RangeItem>
{
	private readonly OwnerRef owner;

	private int lastIndex;

	private RangeCollection(OwnerRef owner, IList<RangeItem> items)
		: base(items)
	{
		this.owner = owner;
	}

	internal static RangeCollection Create(OwnerRef owner, IEnumerable<CharSpan2> spans)
	{
		return new RangeCollection(owner, spans.Select((CharSpan2 span) => RangeItem.FromSpan(owner, span)).ToArray());
	}

	public int FindIndex(int position)
	{
		if (position < 0 || position > owner.GetLength())
		{
			throw new ArgumentOutOfRangeException(StringTable5.Lookup(-845062315));
		}
		// Position 0 maps to the first item, and the owner's full length maps to the last item,
		// before any search. With items [0,5) and [5,9) and length 9, position 9 maps to 1.
		if (position == 0)
		{
			return 0;
		}
		if (position == owner.GetLength())
		{
			return base.Count - 1;
		}
		RangeItem item = base[lastIndex];
		if (position >= item.GetStart() && position < item.GetEnd())
		{
			return lastIndex;
		}
		// Ends are exclusive. A position found in no item yields 0, which also becomes the cached
		// index.
		int num = 0;
		for (int i = 0; i < base.Count; i++)
		{
			item = base[i];
			if (position >= item.GetStart() && position < item.GetEnd())
			{
				num = i;
				break;
			}
		}
		lastIndex = num;
		return lastIndex;
	}
}
