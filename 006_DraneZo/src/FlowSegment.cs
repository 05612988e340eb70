/*
 * Lays out a run of flow items (words and spaces) as one line and wraps overflow into a chain of
 * child segments, each one line lower. Settle first positions items from the start offset. When
 * wrapping is on, it then pushes trailing items into the child while the line overflows and pulls
 * leading items back while they fit, then settles the child, so one call reflows the whole chain
 * below. Balance stretches the gaps at spaces for justified text. Right-to-left settings mirror
 * every rule: the leading item is the list's last node and positions move in a negative direction.
 */
using System.Collections.Generic;

internal sealed class FlowSegment
{
	/// <summary>
	/// Number of space items used for stretching and wrap decisions; LayoutItems recounts it and
	/// skips a space in the leading position.
	/// </summary>
	private int spaceCount;

	/// <summary>
	/// Reduced by the length of each item taken off the leading end; ApplyInset adds it to the
	/// owner's indent.
	/// </summary>
	private double shiftedLength;

	/// <summary>
	/// Cached end-side limit; 0.0 means not yet computed, so GetEndLimit fills it on first use.
	/// </summary>
	private double endLimit;

	private LinkedList<FlowItem> items;

	private double basePosition;

	private double startOffset;

	/// <summary>
	/// End of the last non-space item in left-to-right mode, set by UpdateLimits; it is the
	/// justification target for anchored lines.
	/// </summary>
	private double endOffset;

	/// <summary>
	/// Right-to-left counterpart of endOffset: the start of the first non-space list item.
	/// </summary>
	private double lowerLimit;

	private FlowHost owner;

	/// <summary>
	/// The child is the next line that receives overflow and the parent is the line above, forming
	/// a single chain of lines.
	/// </summary>
	private FlowSegment child;

	private FlowSegment parent;

	private int depth;

	/// <summary>
	/// Set when items are added or removed at the leading end; LayoutItems trims leading spaces
	/// only while it is set.
	/// </summary>
	private bool dirty;

	/// <summary>
	/// Cached start-side limit, filled lazily by GetStartLimit using the same 0.0 sentinel.
	/// </summary>
	private double startLimit;

	/// <summary>
	/// When set, inset items realign to the owner's indent and Balance may justify to the segment's
	/// own trailing extent.
	/// </summary>
	private bool anchored;

	/// <summary>
	/// Set on segments moved up a line after an emptied segment above them is spliced out.
	/// </summary>
	private bool detached;

	internal LinkedList<FlowItem> GetItems()
	{
		return items;
	}

	private void SetItems(LinkedList<FlowItem> value)
	{
		items = value;
	}

	internal double GetBasePosition()
	{
		return basePosition;
	}

	internal void SetBasePosition(double value)
	{
		basePosition = value;
	}

	internal double GetStartOffset()
	{
		return startOffset;
	}

	private void SetStartOffset(double value)
	{
		startOffset = value;
	}

	internal double GetEndOffset()
	{
		return endOffset;
	}

	private void SetEndOffset(double value)
	{
		endOffset = value;
	}

	internal double GetLowerLimit()
	{
		return lowerLimit;
	}

	private void SetLowerLimit(double value)
	{
		lowerLimit = value;
	}

	internal FlowHost GetOwner()
	{
		return owner;
	}

	internal void SetOwner(FlowHost value)
	{
		owner = value;
	}

	internal FlowSegment GetChild()
	{
		return child;
	}

	internal void SetChild(FlowSegment value)
	{
		child = value;
	}

	internal FlowSegment GetParent()
	{
		return parent;
	}

	internal void SetParent(FlowSegment value)
	{
		parent = value;
	}

	internal int GetDepth()
	{
		return depth;
	}

	private void SetDepth(int value)
	{
		depth = value;
	}

	internal bool IsDirty()
	{
		return dirty;
	}

	internal void SetDirty(bool value)
	{
		dirty = value;
	}

	/// <summary>
	/// Needs a non-empty list. It marks the leading item as a segment start and the trailing item
	/// as a segment end (mirrored for right-to-left), marks that ApplyJoinOffset reads later, then
	/// records the trailing non-space extent.
	/// </summary>
	internal FlowSegment(FlowHost host, double start, double basePos, LinkedList<FlowItem> itemList, int level)
	{
		Initialize(host, start, basePos, level, itemList);
		if (IsReversed())
		{
			itemList.Last.Value.SetSegmentStart(true);
			itemList.First.Value.SetSegmentEnd(true);
		}
		else
		{
			itemList.First.Value.SetSegmentStart(true);
			itemList.Last.Value.SetSegmentEnd(true);
		}
		UpdateLimits();
	}

	/// <summary>
	/// Starts a one-item segment with the item placed at the start offset; unlike the list
	/// constructor, it sets no start or end marks and no limits.
	/// </summary>
	internal FlowSegment(FlowHost host, double start, double basePos, FlowItem item, int level)
	{
		LinkedList<FlowItem> itemList = new LinkedList<FlowItem>();
		itemList.AddLast(item);
		item.SetStart(start);
		Initialize(host, start, basePos, level, itemList);
	}

	private void Initialize(FlowHost host, double start, double basePos, int level, LinkedList<FlowItem> itemList)
	{
		SetDepth(level);
		SetOwner(host);
		SetItems(itemList);
		SetStartOffset(start);
		SetBasePosition(basePos);
	}

	/// <summary>
	/// Finds the trailing non-space item so that trailing spaces do not count toward the
	/// justification target. Left-to-right scans back from Last and stores that item's end;
	/// right-to-left scans forward from First and stores its start. An all-space list leaves the
	/// value unchanged.
	/// </summary>
	private void UpdateLimits()
	{
		if (IsReversed())
		{
			for (LinkedListNode<FlowItem> node = GetItems().First; node != null; node = node.Next)
			{
				if (!node.Value.IsSpace())
				{
					SetLowerLimit(node.Value.GetStart());
					break;
				}
			}
			return;
		}
		for (LinkedListNode<FlowItem> node2 = GetItems().Last; node2 != null; node2 = node2.Previous)
		{
			if (!node2.Value.IsSpace())
			{
				SetEndOffset(node2.Value.GetEnd());
				break;
			}
		}
	}

	/// <summary>
	/// Uses list order, not reading direction: returns the end of the Last node, or 0 when the list
	/// is empty.
	/// </summary>
	internal double GetTailEnd()
	{
		if (GetItems().Count == 0)
		{
			return 0.0;
		}
		return GetItems().Last.Value.GetEnd();
	}

	/// <summary>
	/// With bounds, this is the owner's end bound for the current column plus the end indent, made
	/// relative to the owner's origin; otherwise it is the settings' right edge plus the end
	/// indent. A result of exactly 0.0 is computed again on the next call.
	/// </summary>
	private double GetEndLimit()
	{
		if (endLimit == 0.0)
		{
			endLimit = (GetOwner().HasBounds() ? (GetOwner().GetEndBound(GetOwner().GetSettings().GetColumn()) + GetOwner().GetSettings().GetEndIndent() - GetOwner().GetOrigin()) : (GetOwner().GetSettings().GetRight() + GetOwner().GetSettings().GetEndIndent()));
		}
		return endLimit;
	}

	private bool IsReversed()
	{
		return GetOwner().GetSettings().IsRightToLeft();
	}

	/// <summary>
	/// This and the helpers below map reading order onto list order: in right-to-left the leading
	/// item is Last, the next node is Previous and the direction is -1, so the layout code works
	/// for both directions.
	/// </summary>
	private FlowItem GetLeadingItem()
	{
		if (IsReversed())
		{
			return GetLastItem();
		}
		return GetFirstItem();
	}

	private FlowItem GetTrailingItem()
	{
		if (!IsReversed())
		{
			return GetLastItem();
		}
		return GetFirstItem();
	}

	private double GetLeadingEdge(FlowItem item)
	{
		if (IsReversed())
		{
			return item.GetEnd();
		}
		return item.GetStart();
	}

	private double GetTrailingEdge(FlowItem item)
	{
		if (!IsReversed())
		{
			return item.GetEnd();
		}
		return item.GetStart();
	}

	/// <summary>
	/// The far edge a line may reach: the start limit for right-to-left, the end limit otherwise.
	/// </summary>
	private double GetLimit()
	{
		if (IsReversed())
		{
			return GetStartLimit();
		}
		return GetEndLimit();
	}

	private double GetStartLimit()
	{
		if (startLimit == 0.0)
		{
			startLimit = (GetOwner().HasBounds() ? (GetOwner().GetStartBound(GetOwner().GetSettings().GetColumn()) + GetOwner().GetSettings().GetStartIndent() - GetOwner().GetOrigin()) : (GetOwner().GetSettings().GetLeft() + GetOwner().GetSettings().GetStartIndent()));
		}
		return startLimit;
	}

	private LinkedListNode<FlowItem> GetLeadingNode()
	{
		if (IsReversed())
		{
			return GetItems().Last;
		}
		return GetItems().First;
	}

	private LinkedListNode<FlowItem> GetTrailingNode()
	{
		if (!IsReversed())
		{
			return GetItems().Last;
		}
		return GetItems().First;
	}

	private LinkedListNode<FlowItem> GetNextNode(LinkedListNode<FlowItem> node)
	{
		if (IsReversed())
		{
			return node.Previous;
		}
		return node.Next;
	}

	private LinkedListNode<FlowItem> GetPreviousNode(LinkedListNode<FlowItem> node)
	{
		if (IsReversed())
		{
			return node.Next;
		}
		return node.Previous;
	}

	private double GetDirection()
	{
		if (IsReversed())
		{
			return -1.0;
		}
		return 1.0;
	}

	private double GetTrailingPosition()
	{
		if (GetItems().Count == 0)
		{
			return 0.0;
		}
		return GetTrailingEdge(GetTrailingItem());
	}

	private double GetJustifyLimit()
	{
		if (IsReversed())
		{
			return GetLowerLimit();
		}
		return GetEndOffset();
	}

	/// <summary>
	/// Both tests are strict, so a position exactly at the limit neither exceeds nor fits.
	/// </summary>
	private bool ExceedsLimit(double position)
	{
		if (IsReversed())
		{
			return position < GetLimit();
		}
		return position > GetLimit();
	}

	private bool FitsWithinLimit(double position)
	{
		if (IsReversed())
		{
			return position > GetLimit();
		}
		return position < GetLimit();
	}

	/// <summary>
	/// Also stamps the first item with this segment, which GetLastItem does not do.
	/// </summary>
	private FlowItem GetFirstItem()
	{
		if (GetItems().Count == 0)
		{
			return null;
		}
		FlowItem value = GetItems().First.Value;
		value.SetSegment(this);
		return value;
	}

	private FlowItem GetLastItem()
	{
		if (GetItems().Count == 0)
		{
			return null;
		}
		return GetItems().Last.Value;
	}

	private int GetCount()
	{
		return GetItems().Count;
	}

	internal bool IsAnchored()
	{
		return anchored;
	}

	internal void SetAnchored(bool value)
	{
		anchored = value;
	}

	internal bool IsDetached()
	{
		return detached;
	}

	internal void SetDetached(bool value)
	{
		detached = value;
	}

	/// <summary>
	/// Places the item just before the current leading item without moving other items; for
	/// example, a leading start of 10 and a length of 4 give a start of 6 in left-to-right. Needs a
	/// non-empty list, and setting dirty makes the next layout trim leading spaces.
	/// </summary>
	private void AddLeadingItem(FlowItem item)
	{
		if (IsReversed())
		{
			item.SetStart(GetLeadingItem().GetEnd());
			GetItems().AddLast(item);
		}
		else
		{
			item.SetStart(GetLeadingItem().GetStart() - item.GetLength());
			GetItems().AddFirst(item);
		}
		SetDirty(true);
	}

	/// <summary>
	/// Places the item right after the trailing one, gives it this line's base position and counts
	/// it if it is a space, so wrapping and stretching see it.
	/// </summary>
	private void AddTrailingItem(FlowItem item)
	{
		item.SetSegment(this);
		item.SetBasePosition(GetBasePosition());
		if (IsReversed())
		{
			item.SetStart(GetTrailingItem().GetStart() - item.GetLength());
			GetItems().AddFirst(item);
		}
		else
		{
			item.SetStart(GetTailEnd());
			GetItems().AddLast(item);
		}
		if (item.IsSpace())
		{
			spaceCount++;
		}
	}

	/// <summary>
	/// May empty the segment, in which case RemoveIfEmpty unlinks it from the chain and from the
	/// owner's segment list.
	/// </summary>
	private void RemoveLeadingItem()
	{
		shiftedLength -= GetLeadingItem().GetLength();
		if(IsReversed())
		{
			GetItems().RemoveLast();
		}
		else
		{
			GetItems().RemoveFirst();
		}
		RemoveIfEmpty();
		SetDirty(true);
	}

	private void RemoveTrailingItem()
	{
		if (GetTrailingItem().IsSpace())
		{
			spaceCount--;
		}
		if (IsReversed())
		{
			GetItems().RemoveFirst();
		}
		else
		{
			GetItems().RemoveLast();
		}
	}

	/// <summary>
	/// Removes the item from its container's list as well as from this one.
	/// </summary>
	private void RemoveItem(FlowItem item)
	{
		item.GetContainer().GetItems().Remove(item);
		GetItems().Remove(item);
	}

	/// <summary>
	/// Shifts all items by one offset so that the leading item's leading edge lands on the start
	/// offset. For example, a start offset of 0 and a leading start of 12 move every item by -12.
	/// Inset and join adjustments can change the offset partway through the list.
	/// </summary>
	private void LayoutItems()
	{
		TrimLeadingSpaces();
		spaceCount = 0;
		double offset = 0.0;
		if (GetItems().Count == 0)
		{
			return;
		}
		offset += GetStartOffset() - GetLeadingEdge(GetLeadingItem());
		int index = 1;
		for (LinkedListNode<FlowItem> node = GetLeadingNode(); node != null; node = GetNextNode(node))
		{
			FlowItem value = node.Value;
			if (index != 1 && value.IsSpace())
			{
				spaceCount++;
			}
			value.SetSegment(this);
			ApplyInset(node, ref offset);
			ApplyJoinOffset(node, ref offset);
			value.SetStart(value.GetStart() + offset);
			value.SetBasePosition(GetBasePosition());
			index++;
		}
	}

	/// <summary>
	/// For anchored segments, at the point where an inset run begins (right-to-left only) or where
	/// a non-inset item follows an inset one, this replaces the running offset with the owner's
	/// indent plus shiftedLength, signed by direction, rather than adding to it.
	/// </summary>
	private void ApplyInset(LinkedListNode<FlowItem> node, ref double offset)
	{
		LinkedListNode<FlowItem> previous = ((node != null) ? GetPreviousNode(node) : null);
		if (IsReversed() && node != null && node.Value.IsInset() && (previous == null || !previous.Value.IsInset()) && IsAnchored())
		{
			offset = GetDirection() * (GetOwner().Indent + shiftedLength);
		}
		if (node != null && previous != null && previous.Value.IsInset() && !node.Value.IsInset() && IsAnchored())
		{
			offset = GetDirection() * (GetOwner().Indent + shiftedLength);
		}
	}

	/// <summary>
	/// Justifies by widening each space: the free room between the trailing edge and the limit is
	/// split evenly among the spaces, and each item moves by the shares of the spaces before it. A
	/// trailing space is excluded and its leading edge is used as the edge. For example, limit 100,
	/// edge 88 and three spaces give a share of 4, so items after the first, second and third space
	/// move by 4, 8 and 12. Room of 1.0 or less is left alone.
	/// </summary>
	private void DistributeSpace(double limit)
	{
		if (GetCount() < 2)
		{
			return;
		}
		double edge = GetTrailingEdge(GetTrailingItem());
		int spaces = spaceCount;
		if (GetTrailingItem().IsSpace())
		{
			spaces--;
			edge = GetLeadingEdge(GetTrailingItem());
		}
		double freeSpace = GetDirection() * (limit - edge);
		if (freeSpace <= 1.0)
		{
			return;
		}
		double share = freeSpace / (double)spaces;
		double shift = 0.0;
		for (LinkedListNode<FlowItem> node = GetNextNode(GetLeadingNode()); node != null; node = GetNextNode(node))
		{
			FlowItem value = node.Value;
			value.SetStart(value.GetStart() + GetDirection() * shift);
			if (node.Value.IsSpace())
			{
				shift += share;
			}
		}
	}

	/// <summary>
	/// Stops at two items, so trimming never empties the segment.
	/// </summary>
	private void TrimLeadingSpaces()
	{
		if (!IsDirty())
		{
			return;
		}
		while (GetItems().Count >= 2 && GetLeadingItem().IsSpace())
		{
			RemoveItem(GetLeadingItem());
		}
	}

	/// <summary>
	/// Where a marked segment end meets a marked segment start and neither item is a space, this
	/// adds the item's join offset to the running offset, which shifts this item and every later
	/// one.
	/// </summary>
	private void ApplyJoinOffset(LinkedListNode<FlowItem> node, ref double offset)
	{
		LinkedListNode<FlowItem> previous = GetPreviousNode(node);
		if (previous != null && previous.Value.IsSegmentEnd() && node.Value.IsSegmentStart() && !previous.Value.IsSpace() && !node.Value.IsSpace())
		{
			offset += GetDirection() * node.Value.GetJoinOffset();
		}
	}

	/// <summary>
	/// The order matters: layout first so positions are current, then shed overflow at space
	/// boundaries, then refill from the child, then recurse so that overflow pushed down is
	/// reflowed line by line.
	/// </summary>
	internal void Settle()
	{
		LayoutItems();
		if (GetOwner().GetSettings().IsWrapping())
		{
			while (IsOverflowing())
			{
				// No space means no break point, so an overflowing line is left as it is.
				if (spaceCount == 0)
				{
					break;
				}
				// Moves items one at a time until a space is or becomes the trailing item, always
				// keeping at least one item here.
				do
				{
					if (GetTrailingItem().IsSpace())
					{
						PushToChild();
						break;
					}
					PushToChild();
					if (GetTrailingItem().IsSpace())
					{
						break;
					}
				}
				while (GetCount() > 1);
			}
			while (CanPullFromChild())
			{
				PullFromChild();
			}
		}
		if (GetChild() != null)
		{
			GetChild().Settle();
		}
	}

	/// <summary>
	/// Bounded lines stretch to the full limit when another line follows or only one segment
	/// exists; otherwise only anchored lines stretch, and only to their own trailing non-space
	/// extent.
	/// </summary>
	internal void Balance()
	{
		if (!GetOwner().GetSettings().IsJustified())
		{
			return;
		}
		if (GetOwner().HasBounds())
		{
			if (GetChild() != null || GetOwner().GetSegments().Count == 1)
			{
				DistributeSpace(GetLimit());
				return;
			}
		}
		if (IsAnchored())
		{
			DistributeSpace(GetJustifyLimit());
		}
	}

	/// <summary>
	/// True when the child's first word, or its leading space, would still end strictly inside the
	/// limit here; for example, a trailing end of 80 and a run length of 15 give 95 against a limit
	/// of 100, so the item is pulled.
	/// </summary>
	private bool CanPullFromChild()
	{
		if (GetChild() != null && GetChild().GetCount() > 0)
		{
			return FitsWithinLimit(GetTrailingPosition() + GetDirection() * GetChild().GetLeadingRunLength());
		}
		return false;
	}

	/// <summary>
	/// Moves one item per call; Settle repeats it until the next run no longer fits. Emptying the
	/// child lets RemoveIfEmpty splice the child's own child up to this segment.
	/// </summary>
	private void PullFromChild()
	{
		FlowItem value = GetChild().GetLeadingItem();
		value.SetSegment(GetChild());
		GetChild().RemoveLeadingItem();
		AddTrailingItem(value);
	}

	/// <summary>
	/// Judged by the last non-space item, so trailing spaces may hang past the limit. A one-item
	/// line never overflows, and a two-item line overflows only when its trailing item is neither
	/// unbreakable nor a space.
	/// </summary>
	private bool IsOverflowing()
	{
		if (GetCount() < 2)
		{
			return false;
		}
		LinkedListNode<FlowItem> node = GetTrailingNode();
		while (node != null && node.Value.IsSpace())
		{
			node = GetPreviousNode(node);
		}
		if (node == null)
		{
			return false;
		}
		if (ExceedsLimit(GetTrailingEdge(node.Value)))
		{
			if (GetCount() == 2)
			{
				if (!GetTrailingItem().IsUnbreakable())
				{
					return !GetTrailingItem().IsSpace();
				}
				return false;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// On first overflow this creates the child with the same start offset, one line height lower
	/// and one level deeper, and registers it with the owner. The item is added there before it is
	/// removed here.
	/// </summary>
	private void PushToChild()
	{
		FlowItem value = GetTrailingItem();
		if (GetChild() != null)
		{
			GetChild().AddLeadingItem(value);
		}
		else
		{
			SetChild(new FlowSegment(GetOwner(), GetStartOffset(), GetBasePosition() - GetOwner().GetLineHeight(), value, GetDepth() + 1));
			GetOwner().GetSegments().Add(GetChild());
			GetChild().SetParent(this);
		}
		RemoveTrailingItem();
	}

	/// <summary>
	/// Length of the leading run up to the first space; for example, lengths 5 and 7 before a space
	/// give 12. A leading space counts on its own.
	/// </summary>
	private double GetLeadingRunLength()
	{
		if (GetLeadingItem().IsSpace())
		{
			return GetLeadingItem().GetLength();
		}
		double length = 0.0;
		for (LinkedListNode<FlowItem> node = GetLeadingNode(); node != null && !node.Value.IsSpace(); node = GetNextNode(node))
		{
			length += node.Value.GetLength();
		}
		return length;
	}

	/// <summary>
	/// When the segment is empty, this splices it out: its child takes over its depth and base
	/// position and moves up, or else the parent's child is cleared. Assumes a parent exists.
	/// </summary>
	private void RemoveIfEmpty()
	{
		if (GetCount() != 0)
		{
			return;
		}
		if (GetChild() != null)
		{
			GetChild().Promote();
			GetChild().SetDetached(true);
			GetChild().SetBasePosition(GetBasePosition());
			GetChild().SetDepth(GetDepth());
			GetParent().SetChild(GetChild());
			GetChild().SetParent(GetParent());
		}
		else
		{
			GetParent().SetChild(null);
		}
		GetOwner().GetSegments().Remove(this);
	}

	/// <summary>
	/// Recurses first so each deeper segment copies its parent's base position before that parent
	/// moves, which shifts the whole tail up one line.
	/// </summary>
	private void Promote()
	{
		if (GetChild() != null)
		{
			GetChild().Promote();
		}
		SetDepth(GetDepth() - 1);
		SetBasePosition(GetParent().GetBasePosition());
		SetDetached(true);
	}

	/// <summary>
	/// Items keep their own base position, so this must be called after the segment's base changes,
	/// for example after promotion.
	/// </summary>
	internal void RebaseItems()
	{
		foreach (FlowItem item in GetItems())
		{
			item.SetBasePosition(GetBasePosition());
		}
	}
}
