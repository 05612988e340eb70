/*
 * Decides whether a run of segments is tab-aligned and records the result on context.Measurer.
 * ApplyTabStops walks consecutive segments and measures how far each one's right edge lies beyond
 * the offset where it stops matching the previous segment and the segment two back. ComputeOffset
 * derives that offset from FindTrailingEdge (columns), FindLeadingEdge (leaves) and ResolveOffset
 * (indexed items). Based on the segment count and which widths are zero, it sets IsTabbed,
 * IsOnlyLastLess and IsOnlyStartMore, and it may add a TabSpan from 0 to the last width.
 */
using System;
using System.Collections.ObjectModel;

internal sealed class TabStopLayout : LayoutBase
{
	public TabStopLayout()
	{
		Initialize(this);
	}

	protected static void Initialize(TabStopLayout layout)
	{
	}

	/// <summary>
	/// A single segment has nothing to compare with, so the method returns without touching the
	/// measurer. With zero segments the loop is skipped and the final else branch applies.
	/// </summary>
	public static void ApplyTabStops(Collection<object> segments, LayoutContext context)
	{
		if (segments.Count == 1)
		{
			return;
		}

		// currentWidth compares against the previous segment and lastWidth against the segment two
		// back. Both keep their last loop values for the decisions after the loop.
		double currentWidth = 0;
		double lastWidth = 0;
		bool isConsistOrder = false;
		bool isOnlyLastLess = false;
		bool isOnlyStartMore = false;

		Segment previousSegment = null;
		Segment lastSegment = null;

		for (int i = 0; i < segments.Count; i++)
		{
			Segment segment = (Segment)segments[i];
			if (previousSegment == null)
			{
				previousSegment = segment;
				continue;
			}

			// A width of zero means the matching offset reached this segment's right edge.
			currentWidth = segment.Right - ComputeOffset(context.Measurer, segment, previousSegment, i + 1);

			if (lastSegment != null)
			{
				lastWidth = segment.Right - ComputeOffset(context.Measurer, segment, lastSegment, i + 1);
			}

			// At i = 1, lastWidth is still 0, so a zero currentWidth alone ends the scan as
			// consistent, and the measurer is left unchanged.
			if (currentWidth == 0d && lastWidth == 0d)
			{
				isConsistOrder = true;
				break;
			}

			// At the third segment, a zero width against the first segment sets isOnlyLastLess.
			if (i == 2 && lastWidth == 0d)
			{
				isOnlyLastLess = true;
			}

			// From the fifth segment on, a zero width against the segment two back stops the scan
			// as consistent, and a zero width against the previous segment sets isOnlyStartMore.
			if (i > 3)
			{
				if (lastWidth == 0d)
				{
					isConsistOrder = true;
					break;
				}

				if (currentWidth == 0d)
					isOnlyStartMore = true;
			}

			lastSegment = previousSegment;
			previousSegment = segment;
		}

		if (isConsistOrder)
			return;

		// With two segments, the run is tabbed only if the second extends past its offset. With
		// three, it is tabbed when the third extends past the first's offset, and IsOnlyLastLess
		// is cleared only if it also extends past the second's; otherwise that flag keeps its
		// earlier value. With four or more, it is always tabbed and the scan's flags apply.
		if (segments.Count == 2)
		{
			if (currentWidth > 0d)
			{
				context.Measurer.IsOnlyLastLess = false;
				context.Measurer.IsOnlyStartMore = false;
				context.Measurer.IsTabbed = true;
			}
		}
		else if (segments.Count == 3)
		{
			if (lastWidth > 0d)
			{
				if (currentWidth > 0d)
				{
					context.Measurer.IsOnlyLastLess = false;
				}

				context.Measurer.IsOnlyStartMore = false;
				context.Measurer.IsTabbed = true;
			}
		}
		else
		{
			context.Measurer.IsOnlyLastLess = isOnlyLastLess;
			context.Measurer.IsOnlyStartMore = isOnlyStartMore;
			context.Measurer.IsTabbed = true;
		}

		// The span ends at the last currentWidth. For example, if the final pair gives 30, the
		// span runs from 0 to 30.
		if (context.Measurer.IsTabbed && !context.Measurer.IsOnlyLastLess && !context.Measurer.IsOnlyStartMore)
		{
			TabSpan span = TabSpan.Create(0d, currentWidth);
			context.Measurer.TabSpans.Add(span);
		}
	}

	/// <summary>
	/// Returns the right edge of the first of this segment's leaves that differs from other's leaf
	/// at the same index, but only when some earlier pair was not both empty. Otherwise the result
	/// is segment.Right. For example, leaves E,E,X against E,E,Y reach i = 2 with matchedLeaves = 2
	/// and keep segment.Right. Comparison stops at the shorter leaf list.
	/// </summary>
	public static double FindLeadingEdge(Segment segment, Segment other)
	{
		double edge = segment.Right;
		int matchedLeaves = 0;
		Collection<object> leaves = segment.GetContent().GetLeaves();

		for (int i = 0; i < leaves.Count; i++)
		{
			Leaf leaf = (Leaf)leaves[i];
			if (other.GetContent().GetLeaves().Count <= i)
				break;

			if (leaf.IsEmpty() && ((Leaf)other.GetContent().GetLeaves()[i]).IsEmpty())
			{
				matchedLeaves++;
			}
			else if (!leaf.Matches((Leaf)other.GetContent().GetLeaves()[i]))
			{
				if (i - matchedLeaves > 0)
				{
					edge = leaf.GetRight();
					break;
				}

				edge = segment.Right;
				break;
			}
		}

		return edge;
	}

	/// <summary>
	/// Compares columns pairwise up to the shorter list. The first mismatch at an index above 0
	/// returns that column's Start; a mismatch at index 0, or no mismatch at all, returns
	/// segment.Right.
	/// </summary>
	public static double FindTrailingEdge(Segment segment, Segment other)
	{
		double edge = segment.Right;
		Collection<object> columns = segment.GetContent().GetColumns();

		for (int i = 0; i < columns.Count; i++)
		{
			Column column = (Column)columns[i];
			if (other.GetContent().GetColumns().Count <= i)
				break;

			if (!column.Matches((Column)other.GetContent().GetColumns()[i]))
			{
				if (i > 0)
				{
					edge = column.Start;
					break;
				}

				edge = segment.Right;
				break;
			}
		}

		return edge;
	}

	/// <summary>
	/// An edge equal to segment.Right counts as not found. Items are scanned in order. Once a found
	/// edge exceeds an item's Start, that edge is returned, or the larger of the two when both are
	/// found. Otherwise offset advances to each matching item's End. At the first item that differs
	/// from other's, the result is the last Start the offset had passed, or segment.Right if that
	/// Start came from the first item.
	/// </summary>
	public static double ResolveOffset(Segment segment, Segment other, double trailingEdge, double leadingEdge)
	{
		double offset = segment.Right;
		bool trailingIsDefault = trailingEdge == segment.Right;
		bool leadingIsDefault = leadingEdge == segment.Right;
		double lastStop = segment.Right;
		bool isFirstStop = true;
		Collection<object> items = segment.GetContent().GetIndexedItems();

		for (int i = 0; i < items.Count; i++)
		{
			IndexedItem item = (IndexedItem)items[i];

			// && binds tighter than ||, so each edge is tested together with its own found flag.
			if (!trailingIsDefault && trailingEdge > item.Start || !leadingIsDefault && leadingEdge > item.Start)
			{
				if (!trailingIsDefault && !leadingIsDefault)
				{
					return Math.Max(trailingEdge, leadingEdge);
				}

				if (!trailingIsDefault)
				{
					return trailingEdge;
				}

				return leadingEdge;
			}

			if (IsBeyondStop(offset, item))
			{
				lastStop = item.Start;
				isFirstStop = i == 0;
			}

			// Once other has no more items, the offset reached so far is returned.
			if (other.GetContent().GetIndexedItems().Count <= i)
				break;

			if (!IsSameStop((IndexedItem)segment.GetContent().GetIndexedItems()[i], (IndexedItem)other.GetContent().GetIndexedItems()[i]))
			{
				if (isFirstStop)
				{
					return segment.Right;
				}

				return lastStop;
			}

			offset = item.End;
		}

		return offset;
	}

	public static double ComputeOffset(Measurer measurer, Segment segment, Segment other, int index)
	{
		return ResolveOffset(segment, other, FindTrailingEdge(segment, other), FindLeadingEdge(segment, other));
	}

	public static bool IsSameStop(IndexedItem first, IndexedItem second)
	{
		// Starts are compared through FloatComparer with a tolerance of 1d, and the kinds must
		// also be equal.
		if (!FloatComparer.AreEqual(first.Start, second.Start, new Tolerance<double>(1d, true)))
		{
			return false;
		}

		return first.GetKind() == second.GetKind();
	}

	public static bool IsBeyondStop(double position, IndexedItem item)
	{
		return position > item.Start;
	}
}
