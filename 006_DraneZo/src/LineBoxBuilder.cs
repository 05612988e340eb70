/*
 * Builds a list of layout entries (margins, borders, paddings, lines, inline offsets) in boxes and
 * places left and right floats against them. Block, inline and line-break calls add entries
 * through AppendBox, which keeps a running end and level for each entry. AddBox places a float by
 * looking at the floats that overlap its span, and moves it down when it does not fit or must
 * clear. ComputeFloatPlacement and the GetFloat* queries read the same entries and float lists to
 * work out the width left for a line. When isClosed or insideReplacedContent is set, no entries
 * are added.
 */
using System;
using System.Collections.Generic;

internal sealed class LineBoxBuilder
{
	private ContentElement content;

	private int availableWidth;

	/// <summary>
	/// Offset recorded by the latest EndInline; BeginInline and later EndInline calls emit
	/// InlineOffset entries measured against it.
	/// </summary>
	private int lastInlineOffset;

	/// <summary>
	/// Float slot most recently created by AddBox; it keeps its old value when AddBox meets an
	/// unknown float kind.
	/// </summary>
	private SlotBase currentBox;

	/// <summary>
	/// Shared by all builders, so each new instance takes the next id, starting at 1.
	/// </summary>
	private static int instanceCounter;

	private int instanceId;

	/// <summary>
	/// Holds only LayoutNode7 slots, since FindLeftFloat casts every item to that type; rightFloats
	/// holds StackBox slots in the same way.
	/// </summary>
	private List<SlotBase> leftFloats = new List<SlotBase>();

	private List<SlotBase> rightFloats = new List<SlotBase>();

	private FloatContext floatContext;

	/// <summary>
	/// Position passed to floatContext when AddBox reserves space; setting it also turns
	/// useFloatContext on.
	/// </summary>
	private int floatOffset;

	private bool useFloatContext;

	private EntryList5 boxes = new EntryList5();

	/// <summary>
	/// Starts at -1 so the first AdvanceItemIndex scans from entry 0.
	/// </summary>
	private int itemIndex = -1;

	/// <summary>
	/// Set by BeginBlock for flagged elements or children of a LayoutBox8; block margins and inline
	/// tracking are ignored until EndBlock clears it.
	/// </summary>
	private bool skipBlockBoxes;

	/// <summary>
	/// Set inside replaced content; AppendBox then rejects every entry.
	/// </summary>
	private bool insideReplacedContent;

	/// <summary>
	/// ComputeFloatPlacement subtracts the top value from the line width.
	/// </summary>
	internal Stack<int> indentStack = new Stack<int>();

	private LayoutBox3.DisplayType lastDisplay = LayoutBox3.DisplayType.Block;

	/// <summary>
	/// Nesting depth of BeginInline/EndInline; ComputeFloatPlacement only reports whether it is
	/// above zero.
	/// </summary>
	private int inlineDepth;

	/// <summary>
	/// Holds boxes.Count taken just after a block's MarginTop entry is added.
	/// </summary>
	private Stack<int> blockStarts = new Stack<int>();

	internal bool isClosed;

	internal LineBoxBuilder(ContentElement screenView)
	{
		content = screenView;
		// Pre-increment, so the first builder gets id 1.
		instanceId = ++instanceCounter;
		availableWidth = content.GetAvailableWidth();
	}

	internal Stack<int> GetIndentStack()
	{
		return indentStack;
	}

	internal int GetInstanceId()
	{
		return instanceId;
	}

	/// <summary>
	/// Gets the current float box.
	/// </summary>
	public SlotBase GetCurrentBox()
	{
		return currentBox;
	}

	internal int GetAvailableWidth()
	{
		return availableWidth;
	}

	/// <summary>
	/// Scans forward from index + 1 for the next MarginTop entry whose display is not ListItem.
	/// When none is left it returns list.Count, so -1 comes back only when index already starts at
	/// or past the end. For example, starting at -1 on an empty list returns 0.
	/// </summary>
	private static int FindNextItemIndex(int index, EntryList5 list)
	{
		while (index < list.Count)
		{
			++index;
			if (index >= list.Count || (list[index].GetKind() == LayoutBox3.BoxProperty.MarginTop && list[index].GetDisplay() != LayoutBox3.DisplayType.ListItem))
			{
				return index;
			}
		}
		return -1;
	}

	internal int AdvanceItemIndex()
	{
		itemIndex = FindNextItemIndex(itemIndex, boxes);
		return itemIndex;
	}

	internal int GetNextItemIndex()
	{
		return FindNextItemIndex(itemIndex, boxes);
	}

	/// <summary>
	/// Walks up the parent chain and returns true as soon as it meets an ElementBase6 whose
	/// intrinsic size type code is not 9. It returns false on reaching scope itself or the root
	/// (null).
	/// </summary>
	private bool IsOutsideScope(ILayoutNode2 node, ILayoutNode2 scope)
	{
		if (node == null || (object)node == (object)scope)
		{
			return false;
		}
		ElementBase6 element = node as ElementBase6;
		if (element != null && element.GetIntrinsicSize().GetTypeCode() != 9)
		{
			return true;
		}
		return IsOutsideScope(node.GetParent(), scope);
	}

	private List<SlotBase> FilterByScope(List<SlotBase> floats, ILayoutNode2 scope)
	{
		SlotBase slot = null;
		List<SlotBase> list = new List<SlotBase>();
		foreach (SlotBase item in floats)
		{
			slot = item;
			if (!IsOutsideScope(slot.GetSource().GetParent(), scope))
			{
				list.Add(slot);
			}
		}
		return list;
	}

	/// <summary>
	/// Uses the lowest end among right floats in scope, and falls back to left floats only when
	/// that value is 0, which includes the case with no right floats.
	/// </summary>
	internal int GetFloatBottomFor(ILayoutNode2 scope)
	{
		int num = GetMaxEnd(FilterByScope(rightFloats, scope));
		if (num > 0)
		{
			return num;
		}
		return GetMaxEnd(FilterByScope(leftFloats, scope));
	}

	internal int GetMaxFloatBottom()
	{
		return Math.Max(GetMaxExtent(leftFloats), GetMaxExtent(rightFloats));
	}

	internal int GetFloatBottomInRange(int top, int bottom)
	{
		return Math.Max(GetMaxExtentInRange(leftFloats, top, bottom), GetMaxExtentInRange(rightFloats, top, bottom));
	}

	internal int GetMaxFloatExtent(ILayoutNode2 scope)
	{
		return Math.Max(GetMaxExtentWithin(leftFloats, scope), GetMaxExtentWithin(rightFloats, scope));
	}

	private int GetMaxExtentWithin(List<SlotBase> floats, ILayoutNode2 scope)
	{
		SlotBase slot = null;
		int num = 0;
		foreach (SlotBase item in floats)
		{
			slot = item;
			// The loop calls GetParent before each comparison, so scope is matched from the
			// source's great-grandparent upward, and the walk stops at the first ContentElement.
			ILayoutNode2 node = slot.GetSource().GetParent().GetParent();
			bool flag = false;
			do
			{
				node = node.GetParent();
				if (node == scope)
				{
					flag = true;
					break;
				}
			}
			while (!(node is ContentElement));
			if (flag)
			{
				num = Math.Max(num, slot.GetExtent());
			}
		}
		return num;
	}

	private int GetMaxExtent(List<SlotBase> floats)
	{
		SlotBase slot = null;
		int num = 0;
		foreach (SlotBase item in floats)
		{
			slot = item;
			num = Math.Max(num, slot.GetExtent());
		}
		return num;
	}

	private int GetMaxExtentInRange(List<SlotBase> floats, int top, int bottom)
	{
		SlotBase slot = null;
		int num = 0;
		foreach (SlotBase item in floats)
		{
			slot = item;
			if (Overlaps(top, bottom, slot.GetOffset(), slot.GetExtent()))
			{
				num = Math.Max(num, slot.GetExtent());
			}
		}
		return num;
	}

	private int GetMaxEnd(List<SlotBase> floats)
	{
		SlotBase slot = null;
		int num = 0;
		foreach (SlotBase item in floats)
		{
			slot = item;
			num = Math.Max(num, slot.GetEnd());
		}
		return num;
	}

	/// <summary>
	/// A LayoutNode7 slot gets the left float as neighbour and a StackBox slot gets the right
	/// float; other slot types get null.
	/// </summary>
	private SlotBase SelectNeighbor(LayoutNode7 leftFloat, StackBox rightFloat, SlotBase box)
	{
		SlotBase slot = box;
		if (slot is LayoutNode7)
		{
			LayoutNode7 left = leftFloat;
			return left;
		}
		SlotBase slot2 = box;
		if (slot2 is StackBox)
		{
			return rightFloat;
		}
		return null;
	}

	private List<SlotBase> GetFloatList(SlotBase box)
	{
		SlotBase slot = box;
		if (slot is LayoutNode7)
		{
			return leftFloats;
		}
		SlotBase slot2 = box;
		if (slot2 is StackBox)
		{
			return rightFloats;
		}
		return null;
	}

	/// <summary>
	/// Scans back from the newest entry. It returns the GetStart of the latest Inline entry unless
	/// a Line entry or a bottom margin, border or padding entry comes first; in that case, or with
	/// no entries, it returns 0.
	/// </summary>
	private int GetCurrentInlineStart()
	{
		for (int num = boxes.Count - 1; num >= 0; num--)
		{
			LayoutBox3 entry = boxes[num];
			switch (entry.GetKind())
			{
			case LayoutBox3.BoxProperty.Line:
			case LayoutBox3.BoxProperty.MarginBottom:
			case LayoutBox3.BoxProperty.BorderBottom:
			case LayoutBox3.BoxProperty.PaddingBottom:
				return 0;
			case LayoutBox3.BoxProperty.Inline:
				return entry.GetStart();
			}
		}
		return 0;
	}

	internal void AddBox(LayoutBox8 box)
	{
		SlotBase slot = null;
		ListElementRule rule = (ListElementRule)box.GetBounds();
		switch (rule.GetFloatKind())
		{
		// Float kind 39 builds a right-side StackBox and 135 a left-side LayoutNode7; any other
		// kind adds nothing.
		case 39:
			slot = new StackBox(box);
			break;
		case 135:
			slot = new LayoutNode7(box);
			break;
		}
		if (slot == null)
		{
			return;
		}
		currentBox = slot;
		// num is the slot's top, taken from the last entry's level, and num3 is its bottom, one
		// line height lower.
		int num = ((boxes.Count > 0) ? boxes.GetLast().GetLevel() : 0);
		int num2 = ((boxes.Count > 0) ? boxes.GetLast().GetEnd() : 0);
		int num3 = num + slot.GetLineHeight();
		// Directly after a MarginTop, the float tries to share space in floatContext; if it fits,
		// top and bottom move up by that margin's GetStart, and if not, the context is dropped for
		// later calls as well.
		if (useFloatContext && boxes.Count > 0 && boxes.GetLast().GetKind() == LayoutBox3.BoxProperty.MarginTop)
		{
			if (floatContext.GetRemainingSpace(floatOffset) >= slot.GetSize())
			{
				floatContext.ReserveSpace(slot.GetSize(), floatOffset);
				num -= boxes.GetLast().GetStart();
				num3 -= boxes.GetLast().GetStart();
			}
			else
			{
				useFloatContext = false;
			}
		}
		num2 += GetCurrentInlineStart();
		StackBox rightFloat = FindRightFloat(num + 1, num3);
		// The right boundary is the nearest right float's level, or the slot's baseline when there
		// is none; the left boundary is the overlapping left float's end, or 0.
		int num4 = ((rightFloat != null) ? rightFloat.GetLevel() : slot.GetBaseline());
		LayoutNode7 leftFloat = FindLeftFloat(num + 1, num3);
		int num5 = ((leftFloat != null) ? leftFloat.GetEnd() : 0);
		bool flag = true;
		bool flag2 = MustClear(slot.GetDepth(), leftFloat, rightFloat);
		// The slot stays on this row only if it fits between the boundaries and no clear applies;
		// for example, with a left end of 100, a right level of 300 and a size of 250, 300 - 350 <
		// 0, so it moves down.
		if (num4 - (num5 + slot.GetSize()) >= 0 && !flag2)
		{
			flag = false;
		}
		if (flag)
		{
			int num6;
			if (flag2)
			{
				// When clearing, the slot drops below every float that overlaps this span;
				// otherwise it goes one past the lower of the two overlapping floats' extents, or
				// stays at top when neither float exists.
				num6 = GetFloatBottomInRange(num + 1, num3);
			}
			else
			{
				int num7 = ((leftFloat != null) ? (leftFloat.GetExtent() + 1) : num);
				int num8 = ((rightFloat != null) ? (rightFloat.GetExtent() + 1) : num);
				num6 = Math.Max(num7, num8);
			}
			slot.ApplyOffset(null, num6, num2);
			// Records the downward shift as a FloatLine entry, which raises the level without
			// changing the end.
			AppendBox(num6 - num, LayoutBox3.BoxProperty.FloatLine, LayoutBox3.DisplayType.Float);
		}
		else
		{
			slot.ApplyOffset(SelectNeighbor(leftFloat, rightFloat, slot), num, num2);
		}
		GetFloatList(slot).Add(slot);
	}

	/// <summary>
	/// Clear value 19 always clears, 135 clears only when a left float overlaps, 39 only when a
	/// right float overlaps; any other value never clears.
	/// </summary>
	private bool MustClear(int clear, LayoutNode7 leftFloat, StackBox rightFloat)
	{
		switch (clear)
		{
		case 19:
			return true;
		default:
			switch (clear)
			{
			case 135:
				if (leftFloat == null)
				{
					break;
				}
				return true;
			case 39:
				if (rightFloat != null)
				{
					return true;
				}
				break;
			}
			break;
		}
		return false;
	}

	/// <summary>
	/// Adds margins and paddings at the start of container.
	/// ONLY CALL THIS FOR BLOCK OBJECTS AFTER MARGINS HAVE BEEN APPLIED
	/// </summary>
	internal void BeginBlock(int margin, ElementBase6 element)
	{
		// Flagged elements and children of a LayoutBox8 only set skipBlockBoxes; replaced content
		// only sets insideReplacedContent; a LayoutBox8 adds nothing.
		if (element.HasLayoutFlag() || element.GetParent() is LayoutBox8)
		{
			skipBlockBoxes = true;
			return;
		}
		if (!(element is LayoutBox8) && element.IsReplacedContent())
		{
			insideReplacedContent = true;
			return;
		}
		if (element is LayoutBox8)
		{
			return;
		}
		BoxModel boxModel = element.GetContext();
		AppendBox(margin, LayoutBox3.BoxProperty.MarginTop, LayoutBox3.DisplayType.BlockContainer);
		blockStarts.Push(boxes.Count);
		AppendBox(boxModel.GetEdges().GetBorderTop(false), LayoutBox3.BoxProperty.BorderTop, LayoutBox3.DisplayType.BlockContainer);
		AppendBox(boxModel.GetEdges().GetPaddingTop(false, element), LayoutBox3.BoxProperty.PaddingTop, LayoutBox3.DisplayType.BlockContainer);
	}

	/// <summary>
	/// Adds margins and paddings at the end of container.
	/// ONLY CALL THIS FOR BLOCK OBJECTS AFTER MARGINS HAVE BEEN APPLIED
	/// </summary>
	internal void EndBlock(int margin, ElementBase6 element)
	{
		if (element.HasLayoutFlag() || element.GetParent() is LayoutBox8)
		{
			skipBlockBoxes = false;
			return;
		}
		if (!(element is LayoutBox8) && element.IsReplacedContent())
		{
			insideReplacedContent = false;
			return;
		}
		if (element is LayoutBox8)
		{
			return;
		}
		BoxModel boxModel = element.GetContext();
		AppendBox(boxModel.GetEdges().GetBorderBottom(false), LayoutBox3.BoxProperty.BorderBottom, LayoutBox3.DisplayType.BlockContainer);
		AppendBox(boxModel.GetEdges().GetPaddingBottom(false, element), LayoutBox3.BoxProperty.PaddingBottom, LayoutBox3.DisplayType.BlockContainer);
		AppendBox(margin, LayoutBox3.BoxProperty.MarginBottom, LayoutBox3.DisplayType.BlockContainer);
		lastDisplay = LayoutBox3.DisplayType.BlockContainer;
		// For elements whose line count is 19, a FloatLine of size end minus level is added, which
		// brings the level up to the end.
		if (element.GetLineCount() == 19 && !(element is LayoutBox8))
		{
			AppendBox(boxes.GetLast().GetEnd() - boxes.GetLast().GetLevel(), LayoutBox3.BoxProperty.FloatLine, LayoutBox3.DisplayType.Float);
		}
	}

	/// <summary>
	/// Appends a top margin of block given height.
	/// </summary>
	internal void AddBlockStartMargin(int margin, ParagraphLayout3 _)
	{
		if (!skipBlockBoxes && !insideReplacedContent)
		{
			// Right after BeginBlock, the entry three from the end is the container's MarginTop,
			// so the child margin collapses against it: with a container margin of 20, a child
			// margin of 30 becomes 10 and one of 15 becomes 0.
			if (boxes.Count > 0 && boxes.GetLast().GetDisplay() == LayoutBox3.DisplayType.BlockContainer)
			{
				int num = boxes[boxes.Count - 3].GetStart();
				if (margin > num)
				{
					margin -= num;
				}
				else
				{
					margin = 0;
				}
			}
			AppendBox(margin, LayoutBox3.BoxProperty.MarginTop, LayoutBox3.DisplayType.Block);
		}
	}

	/// <summary>
	/// Appends a bottom margin of block given height.
	/// </summary>
	internal void AddBlockEndMargin(int margin, ParagraphLayout3 _)
	{
		if (!skipBlockBoxes && !insideReplacedContent)
		{
			AppendBox(margin, LayoutBox3.BoxProperty.MarginBottom, LayoutBox3.DisplayType.Block);
			lastDisplay = LayoutBox3.DisplayType.Block;
		}
	}

	internal bool AddLineBreak(int height)
	{
		if (lastDisplay == LayoutBox3.DisplayType.InlineContainer)
		{
			lastDisplay = LayoutBox3.DisplayType.Block;
		}
		// Back-to-back breaks merge: the previous HeightOffset entry's GetStart is added to height
		// and that entry is replaced.
		if (boxes.GetLast() != null && boxes.GetLast().GetKind() == LayoutBox3.BoxProperty.HeightOffset)
		{
			height += boxes.GetLast().GetStart();
			boxes.RemoveAt(boxes.Count - 1);
		}
		return AppendBox(height, LayoutBox3.BoxProperty.HeightOffset, LayoutBox3.DisplayType.Line);
	}

	internal void BeginInline()
	{
		if (!skipBlockBoxes && !insideReplacedContent)
		{
			inlineDepth++;
			// Inside a run of inline containers, a new inline first undoes the offset recorded by
			// the previous EndInline.
			if (lastDisplay == LayoutBox3.DisplayType.InlineContainer)
			{
				AppendBox(-lastInlineOffset, LayoutBox3.BoxProperty.InlineOffset, LayoutBox3.DisplayType.InlineContainer);
			}
		}
	}

	internal void EndInline(int offset)
	{
		if (!skipBlockBoxes && !insideReplacedContent)
		{
			inlineDepth--;
			// A larger or first offset is only recorded; a smaller one inside a run emits the
			// difference, e.g. 30 then 10 adds an InlineOffset of 20.
			if (lastDisplay != LayoutBox3.DisplayType.InlineContainer || offset >= lastInlineOffset)
			{
				lastDisplay = LayoutBox3.DisplayType.InlineContainer;
				lastInlineOffset = offset;
			}
			else
			{
				AppendBox(lastInlineOffset - offset, LayoutBox3.BoxProperty.InlineOffset, LayoutBox3.DisplayType.InlineContainer);
			}
		}
	}

	internal void Flush()
	{
	}

	internal void SetPendingOffset(int offset)
	{
	}

	internal void Finish()
	{
	}

	internal void Reserve(int height)
	{
	}

	private bool AppendBox(int size, LayoutBox3.BoxProperty kind, LayoutBox3.DisplayType display)
	{
		if (isClosed)
		{
			return false;
		}
		if (insideReplacedContent)
		{
			return false;
		}
		int num;
		int num2;
		// Inline entries copy the last end and level, FloatLine advances only the level, and every
		// other kind advances both. For example, with end 100 and level 40, a size-10 MarginTop
		// gives 110/50, a FloatLine gives 100/50 and an Inline entry gives 100/40. The first entry
		// gets end = size (0 for Inline or FloatLine) and level 0.
		switch (kind)
		{
		case LayoutBox3.BoxProperty.Inline:
			num = ((boxes.Count == 0) ? 0 : boxes.GetLast().GetEnd());
			num2 = ((boxes.Count == 0) ? 0 : boxes.GetLast().GetLevel());
			break;
		case LayoutBox3.BoxProperty.FloatLine:
			num = ((boxes.Count == 0) ? 0 : boxes.GetLast().GetEnd());
			num2 = ((boxes.Count == 0) ? 0 : (boxes.GetLast().GetLevel() + size));
			break;
		default:
			num = ((boxes.Count == 0) ? size : (boxes.GetLast().GetEnd() + size));
			num2 = ((boxes.Count == 0) ? 0 : (boxes.GetLast().GetLevel() + size));
			break;
		}
		boxes.Add(new LayoutBox3(size, num, num2, kind, display, kind == LayoutBox3.BoxProperty.Inline));
		return true;
	}

	internal void AddInlineSpace(int width)
	{
		AppendBox(width, LayoutBox3.BoxProperty.Inline, LayoutBox3.DisplayType.Line);
	}

	internal void SetFloatContext(FloatContext context)
	{
		floatContext = context;
		useFloatContext = true;
	}

	internal void SetFloatOffset(int offset)
	{
		floatOffset = offset;
		useFloatContext = true;
	}

	/// <summary>
	/// Adds one Line entry per count; a count of zero or less adds nothing.
	/// </summary>
	internal void AddSpaces(int count, int height)
	{
		while (count > 0)
		{
			AppendBox(height, LayoutBox3.BoxProperty.Line, LayoutBox3.DisplayType.Line);
			count--;
		}
	}

	/// <summary>
	/// Inclusive overlap test of [top, bottom] against [start, end]; for example, 10..20 and 20..30
	/// overlap.
	/// </summary>
	private bool Overlaps(int top, int bottom, int start, int end)
	{
		if (top >= start)
		{
			if (top <= start)
			{
				return true;
			}
			return top <= end;
		}
		return start <= bottom;
	}

	/// <summary>
	/// Among overlapping left floats, keeps the one with the largest end, which callers use as the
	/// left boundary.
	/// </summary>
	private LayoutNode7 FindLeftFloat(int top, int bottom)
	{
		LayoutNode7 found = null;
		LayoutNode7 candidate = null;
		foreach (LayoutNode7 item in leftFloats)
		{
			candidate = item;
			if (Overlaps(top, bottom, candidate.GetOffset(), candidate.GetExtent()) && (found == null || found.GetEnd() < candidate.GetEnd()))
			{
				found = candidate;
			}
		}
		return found;
	}

	/// <summary>
	/// Among overlapping right floats, keeps the one with the smallest level, which callers use as
	/// the right boundary.
	/// </summary>
	private StackBox FindRightFloat(int top, int bottom)
	{
		StackBox found = null;
		StackBox candidate = null;
		foreach (StackBox item in rightFloats)
		{
			candidate = item;
			if (Overlaps(top, bottom, candidate.GetOffset(), candidate.GetExtent()) && (found == null || found.GetLevel() > candidate.GetLevel()))
			{
				found = candidate;
			}
		}
		return found;
	}

	internal TreeNode12 ComputeFloatPlacement(int lineIndex, int lineHeight, int width, RenderOptions6 options)
	{
		if (leftFloats.Count == 0 && rightFloats.Count == 0)
		{
			return new TreeNode12(width, isClosed, inlineDepth > 0);
		}
		if (isClosed)
		{
			return new TreeNode12(width, true, inlineDepth > 0);
		}
		// The line's span starts one past the last entry's end plus lineIndex whole lines, and
		// covers lineHeight units.
		int num = ((boxes.Count > 0) ? boxes.GetLast().GetEnd() : 0) + lineIndex * lineHeight + 1;
		int num2 = num + lineHeight - 1;
		StackBox rightFloat = FindRightFloat(num, num2);
		int num3 = ((rightFloat != null) ? rightFloat.GetLevel() : width);
		LayoutNode7 leftFloat = FindLeftFloat(num, num2);
		// The left boundary is the float's end plus its parent's Indent, reduced by options.Left
		// and set to 0 when not larger than it.
		int num4 = ((leftFloat != null) ? (leftFloat.GetEnd() + leftFloat.GetParent().Indent) : 0);
		if (num4 > options.Left)
		{
			num4 -= options.Left;
		}
		else
		{
			num4 = 0;
		}
		int num5 = 0;
		if (indentStack.Count > 0)
		{
			num5 = indentStack.Peek();
		}
		// For example, with width 600, right level 500, a left boundary of 120 - 20 = 100 and an
		// indent of 10, the result is min(600, 390) = 390, minus options.Right because a right
		// float exists.
		int num6 = Math.Min(width, num3 - (num4 + num5));
		if (rightFloat != null)
		{
			num6 -= options.Right;
		}
		return new TreeNode12(num6, leftFloat, rightFloat, inlineDepth > 0, num);
	}

	internal int GetFloatWidthAt(int lineIndex, int lineHeight)
	{
		if (leftFloats.Count == 0)
		{
			return 0;
		}
		int num = ((boxes.Count > 0) ? boxes.GetLast().GetEnd() : 0) + lineIndex * lineHeight + 1;
		int bottom = num + lineHeight - 1;
		LayoutNode7 leftFloat = FindLeftFloat(num, bottom);
		if (leftFloat != null)
		{
			return leftFloat.GetEnd();
		}
		return 0;
	}

	internal int GetFloatWidthBefore(int index, out LayoutNode7 leftFloat)
	{
		leftFloat = null;
		// An index out of range, or an entry whose GetStart is 0, yields 0 with leftFloat left
		// null.
		int num = ((index >= 0 && index < boxes.Count) ? boxes[index].GetStart() : 0);
		if (num == 0)
		{
			return 0;
		}
		int num2 = boxes[index].GetEnd();
		int start = num2 - num;
		// Searches strictly inside the entry's span, one unit in from each edge.
		leftFloat = FindLeftFloat(start + 1, num2 - 1);
		if (leftFloat == null)
		{
			return 0;
		}
		return leftFloat.GetEnd() + leftFloat.GetParent().Indent;
	}
}
