/*
 * Breaks content into lines or pages. LayoutPage repeatedly gathers block lists through
 * GetNextBreak and runs a fresh Document2 breaking pass over each list. It then either emits areas
 * for the breaks found or hands the result to OnLineRetained. When a pass reports a width
 * difference, areas are emitted, gathering restarts just after the last node before the change,
 * and the loop starts over on the new lists. In one layout mode the boxes are first justified,
 * spreading each line's surplus or shortfall over adjustable segments. Subclasses supply content,
 * containers and callbacks through the abstract and virtual hooks.
 */
using System;
using System.Collections.Generic;

internal abstract partial class PageLayoutBase
{
	/// <summary>
	/// Lists gathered for the current page. The field is created at the start of LayoutPage,
	/// cleared before every gather, read after the GetNextBreak call that refills it, and set back
	/// to null when layout ends.
	/// </summary>
	private List<LineBox> blockLists;
	protected int lineLength;
	private int lastLineLength;
	/// <summary>
	/// Starts true and stays true only while no gather in LayoutPage has produced any block list;
	/// after one non-empty gather it remains false for the object's life.
	/// </summary>
	private bool stable = true;
	protected IntVector3 leadingStyle = IntVector3.Zero;
	protected IntVector3 trailingStyle = IntVector3.Zero;

	protected PageLayoutBase()
	{
	}

	protected abstract int GetLayoutMode();

	protected abstract bool HasMorePages();

	protected abstract void AddAreas(ICursor2<NodeBase6> elements, RenderOptions6 context);

	protected abstract ILayoutNode2 GetCurrentContainer();

	protected abstract ILayoutNode2 GetParentContainer();

	protected abstract List<IGraphicsState2> GatherPassLines(RenderOptions6 context, int startOn);

	protected abstract void OnLineLaidOut(Document2 algorithm, AreaSpec area);

	protected abstract void OnLineRetained(Document2 algorithm, int partCount, LineBox originalList, LineBox effectiveList);

	/// <summary>
	/// Ids outside the listed cases get a name built from two fixed strings with the numeric id
	/// between them, so every id yields some text.
	/// </summary>
	internal static string GetObjectName(int id)
	{
		switch ((PropertyId)id)
		{
			case PropertyId.FO_BOOKMARK_TREE:
				return StringDecoder2.GetString(1579518138);
			case PropertyId.FO_CHANGE_BAR_BEGIN:
				return StringDecoder2.GetString(1579521444);
			case PropertyId.FO_CHANGE_BAR_END:
				return StringDecoder2.GetString(1579517090);
			case PropertyId.FO_INDEX_PAGE_NUMBER_SUFFIX:
				return StringDecoder2.GetString(1579517903);
			case PropertyId.FO_MARKER:
				return StringDecoder2.GetString(1579547728);
			case PropertyId.FO_TABLE_CELL:
				return StringDecoder2.GetString(1579517993);
			case PropertyId.PR_FLOAT:
				return StringDecoder2.GetString(1580437002);
			case PropertyId.PR_FONT:
				return StringDecoder2.GetString(1579547744);
			case PropertyId.PR_FONT_SIZE_ADJUST:
				return StringDecoder2.GetString(1580671555);
			default:
				return StringDecoder2.GetString(1579547761) + id.ToString() + StringDecoder2.GetString(1580704161);
		}
	}

	protected virtual bool AllowStretch()
	{
		return true;
	}

	protected virtual bool IsSinglePartFavored()
	{
		return false;
	}

	protected virtual PageWindow GetBorderStyle()
	{
		return null;
	}

	protected virtual IGridSetter GetTextStyle()
	{
		return null;
	}

	/// <summary>
	/// The base has no restart support and always throws, so only subclasses that override this can
	/// restart gathering from a given position.
	/// </summary>
	protected virtual List<IGraphicsState2> Fetch(RenderOptions6 context, int startOn, NodeBase6 restartPosition, ILayoutNode2 restartContainer)
	{
		throw new NotSupportedException(StringDecoder2.GetString(1579547653));
	}

	public bool IsStable()
	{
		return stable;
	}

	protected virtual void OnSegmentStart(LineBox effectiveList, int breakClass)
	{
	}

	protected virtual void OnEmptySegment()
	{
	}

	/// <summary>
	/// Each LayoutPage call works on a derived context, so the parse mode and font size set there
	/// do not change the caller's options object.
	/// </summary>
	protected virtual RenderOptions6 CloneContext(RenderOptions6 context)
	{
		return new RenderOptions6(0, context);
	}

	protected virtual void OnContextChanged(RenderOptions6 context)
	{
	}

	protected virtual void ValidateLine(List<IGraphicsState2> line)
	{
		ListenerRegistry3.NotifyListeners(line, StringDecoder2.GetString(1579547711), null);
	}

	/// <summary>
	/// Runs until HasMorePages returns false. Each gathered list is broken by its own Document2
	/// instance, built from the current containers, styles and the lengths chosen below.
	/// </summary>
	public void LayoutPage(int availableLength, bool autoHeight, RenderOptions6 options)
	{
		RenderOptions6 context = CloneContext(options);
		context.SetParseMode(IntVector3.CreateUniform(availableLength));
		// Layout modes 162 and 163 give a line length of 70, and any other mode gives 135. The
		// last line is 135 unless a single part is favoured and the line length is 70.
		if (GetLayoutMode() == 162)
		{
			lineLength = 70;
		}
		else if (GetLayoutMode() == 163)
		{
			lineLength = 70;
		}
		else
		{
			lineLength = 135;
		}
		lastLineLength = 135;
		if (IsSinglePartFavored() && lineLength == 70)
		{
			lastLineLength = 70;
		}
		context.SetFontSize(lineLength);
		blockLists = new List<LineBox>();
		// Gathering starts from 8. Each call returns the start value for the next gather, and a
		// restart after a change always passes 28.
		int startOn = 8;
		while (HasMorePages())
		{
			blockLists.Clear();
			startOn = GetNextBreak(context, startOn);
			stable = stable && blockLists.Count == 0;
			for (int index = 0; index < blockLists.Count; index++)
			{
				LineBox blockList = blockLists[index];
				ValidateLine(blockList);
				Document2 algorithm = new Document2(GetCurrentContainer(), GetBorderStyle(), GetTextStyle(), lineLength, lastLineLength, leadingStyle, trailingStyle, AllowStretch(), autoHeight, IsSinglePartFavored());
				LineBox effectiveList;
				// Only mode 162 justifies the boxes before breaking. The other modes break the
				// gathered list as it stands.
				if (GetLayoutMode() == 162)
				{
					effectiveList = JustifyBoxes(blockList, algorithm, availableLength);
				}
				else
				{
					effectiveList = blockList;
				}
				algorithm.SetConstantLineWidth(availableLength);
				// The returned count is the number of parts (breaks) the pass found in the list,
				// and it drives how many areas are emitted.
				int partCount = algorithm.FindBreakingPoints(effectiveList, 1d, true, DefaultFlags.All);
				// A nonzero width difference means the list cannot be kept as broken. Its areas
				// are emitted, the lists are regathered from after the best node before the
				// change, and setting index to -1 makes the increment restart the loop at the
				// first new list.
				if (algorithm.GetWidthDifference() != 0)
				{
					AddAreas(algorithm, partCount, blockList, effectiveList);
					blockLists.Clear();
					startOn = GetNextBreakAfterChange(context, algorithm, effectiveList);
					index = -1;
				}
				else
				{
					OnLineRetained(algorithm, partCount, blockList, effectiveList);
				}
			}
		}
		blockLists = null;
	}

	/// <summary>
	/// Walks the chain of nodes through GetNext and reports true as soon as any node's parent
	/// exists and is not restartable. The recursion goes one level deeper per node in the chain.
	/// </summary>
	private bool ContainsNonRestartable(NodeBase6 position)
	{
		ILayoutNode2 owner = position.GetParent();
		if (owner != null && !owner.IsRestartable())
		{
			return true;
		}
		NodeBase6 inner = position.GetNext();
		return inner != null && ContainsNonRestartable(inner);
	}

	protected void AddAreas(Document2 algorithm, int partCount, LineBox originalList, LineBox effectiveList)
	{
		AddAreas(algorithm, 0, partCount, originalList, effectiveList);
	}

	/// <summary>
	/// Emits one area group per part from startPart on. Each part covers the elements after the
	/// previous break up to this break's ordinal, minus leading spacing, trailing elements and
	/// non-box prefixes.
	/// </summary>
	protected void AddAreas(Document2 algorithm, int startPart, int partCount, LineBox originalList, LineBox effectiveList)
	{
		int startIndex = 0;
		int endIndex = 0;
		int lastBreak = -1;
		for (int part = startPart; part < startPart + partCount; part++)
		{
			AreaSpec area = algorithm.GetPageBreaks()[part];
			int breakClass;
			// The first part takes its break class from the list start. Later parts use the
			// secondary value of the element at the previous break when that element is focusable,
			// and 28 otherwise.
			if (part == 0)
			{
				breakClass = effectiveList.GetStart();
			}
			else
			{
				WxyHolderBase lastElement = effectiveList.ItemAt(endIndex);
				if (lastElement.IsFocusable())
				{
					breakClass = ((ValueRecord)lastElement).GetSecondaryValue();
				}
				else
				{
					breakClass = 28;
				}
			}
			endIndex = area.GetOrdinal();
			// Only while startIndex is still 0 (the segment that starts at the list head) are the
			// list's leading Spacing elements skipped; later segments already start after a break.
			startIndex += startIndex == 0 ? effectiveList.Spacing : 0;
			OnSegmentStart(effectiveList, breakClass);
			int layoutMode = GetLayoutMode();
			// The untrimmed break index is kept for MarkBoundaries, while endIndex is trimmed
			// below for the range of areas.
			int notifyEndIndex = endIndex;
			// Trailing elements are dropped only when the break is the last element of the
			// original list. For example, Count 10, ordinal 9 and TrailingCount 2 give endIndex 7,
			// and a replaced element there moves it back to 6.
			endIndex -= endIndex == originalList.Count - 1 ? effectiveList.TrailingCount : 0;
			if (((OperandBase)effectiveList[endIndex]).IsReplaced())
			{
				endIndex--;
			}
			// Advances startIndex past leading elements that cannot have children. The loop stops
			// on the first element that can, without counting it, so startIndex lands on that box.
			IQueue<IGraphicsState2> cursor = new ListCursor3<IGraphicsState2>(effectiveList, startIndex);
			while (cursor.MoveNext() && !((OperandBase)cursor.Next()).CanHaveChildren())
			{
				startIndex++;
			}
			// When trimming leaves no box in the segment, no areas are added and OnEmptySegment is
			// called, but OnLineLaidOut still runs for the break.
			if (startIndex <= endIndex)
			{
				RenderOptions6 context = new RenderOptions6(0, (RenderOptions6)null);
				context.SetOffset(area.Ratio);
				// A nonzero amount sets the column width: half the amount in mode 23, the full
				// amount in mode 3.
				if (area.Amount != 0 && layoutMode == 23)
				{
					context.SetColumnWidth(area.Amount / 2);
				}
				else if (area.Amount != 0 && layoutMode == 3)
				{
					context.SetColumnWidth(area.Amount);
				}
				else if (area.Amount != 0 && layoutMode == 163 && part < partCount - 1)
				{
					int boxCount = 0;
					cursor = new ListCursor3<IGraphicsState2>(effectiveList, startIndex);
					while (cursor.GetPosition() <= endIndex)
					{
						OperandBase element = (OperandBase)cursor.Next().Unwrap();
						if (element.CanHaveChildren() && element.GetOperand() > 0)
						{
							boxCount++;
						}
					}
					if (boxCount >= 2)
					{
						context.SetRowHeight(area.Amount / (boxCount - 1));
					}
				}
				// In mode 162 the segment's parse mode is replaced by the average block length
				// when OptimizeLineLength finds one; a result of 0 leaves the mode as set above.
				if (layoutMode == 162)
				{
					int optimizedLength = OptimizeLineLength(effectiveList, startIndex, endIndex);
					if (optimizedLength != 0)
					{
						context.SetParseMode(IntVector3.CreateUniform(optimizedLength));
					}
				}
				SegmentMerger2.MarkBoundaries(effectiveList, startIndex, notifyEndIndex, lastBreak);
				// The range end is exclusive, so endIndex + 1 keeps the trimmed last element
				// inside the segment.
				RangeEnumerator2<IGraphicsState2> range = new RangeEnumerator2<IGraphicsState2>(effectiveList, startIndex, endIndex + 1);
				AddAreas((ICursor2<NodeBase6>)range, context);
			}
			else
			{
				OnEmptySegment();
			}
			OnLineLaidOut(algorithm, area);
			// The trimmed end becomes the previous-break marker for the next MarkBoundaries call,
			// while the next segment starts right after the untrimmed break ordinal.
			lastBreak = endIndex;
			startIndex = area.GetOrdinal() + 1;
		}
	}

	protected virtual int AdjustIndent(RenderOptions6 context, int indent)
	{
		return indent;
	}

	protected virtual int GetNextBreak(RenderOptions6 context, int startOn)
	{
		return GetNextBreak(context, startOn, (NodeBase6)null, (ILayoutNode2)null, (List<IGraphicsState2>)null);
	}

	/// <summary>
	/// Finds where to restart gathering after a pass reported a width difference. The element at
	/// the best node before the change must belong to a ProxyNode, otherwise NotSupportedException
	/// is thrown. The restart position is the node after that proxy.
	/// </summary>
	private int GetNextBreakAfterChange(RenderOptions6 context, Document2 algorithm, LineBox effectiveList)
	{
		NodeBase6 position;
		NodeBase6 lastPosition;
		int index = algorithm.GetBestNodeBeforeChange().Line;
		position = algorithm.GetElement(index).GetParentNode();
		if (!(position is SegmentMerger2.ProxyNode))
		{
			throw new NotSupportedException(StringDecoder2.GetString(1579547857) + (position == null ? null : position.ToString()));
		}
		position = position.GetNext();
		List<IGraphicsState2> elements = new List<IGraphicsState2>();
		ILayoutNode2 restartContainer = null;
		// If the restart chain holds non-restartable content, a positive width difference is
		// reported to the events service. The elements after the change point are then carried
		// over from the first box on, until an element whose position is restartable has been
		// read.
		if (ContainsNonRestartable(position))
		{
			if (algorithm.GetWidthDifference() > 0)
			{
				ServiceLocator3.ResolveService(GetParentContainer().GetBounds().GetOwner().GetEvents()).ReportNonRestartableContent(this);
			}
			elements = new List<IGraphicsState2>();
			bool boxSeen = false;
			ICursor2<IGraphicsState2> cursor = new ListCursor3<IGraphicsState2>(effectiveList, index + 1);
			NodeBase6 elementPosition = null;
			while (cursor.MoveNext() && (elementPosition == null || ContainsNonRestartable(elementPosition)))
			{
				index++;
				OperandBase element = (OperandBase)cursor.Next();
				elementPosition = element.GetParentNode();
				if (element.CanHaveChildren())
				{
					boxSeen = true;
					elements.Add((IGraphicsState2)element);
				}
				else if (boxSeen)
				{
					elements.Add((IGraphicsState2)element);
				}
			}
			// Restarting continues after the proxy that ended the carried-over run. If that run
			// did not end on a proxy, the position is null.
			if (elementPosition is SegmentMerger2.ProxyNode)
			{
				position = elementPosition.GetNext();
			}
			else
			{
				position = null;
			}
		}
		// A restart position with index -1 needs an explicit container. The scan moves forward to
		// the first element whose parent node is real, skipping null nodes, FallbackNodes and
		// proxies followed by another index -1 node. It then steps along GetNext to the node
		// sharing the position's parent, and uses the parent of the node after it.
		if (position != null && position.GetIndex() == -1)
		{
			ICursor2<IGraphicsState2> restartCursor = new ListCursor3<IGraphicsState2>(effectiveList, index + 1);
			do
			{
				lastPosition = ((OperandBase)restartCursor.Next()).GetParentNode();
			}
			while (lastPosition == null || lastPosition is SegmentMerger2.FallbackNode || lastPosition is SegmentMerger2.ProxyNode && lastPosition.GetNext().GetIndex() == -1);
			ILayoutNode2 parent = position.GetParent();
			while (lastPosition.GetParent() != parent)
			{
				lastPosition = lastPosition.GetNext();
			}
			restartContainer = lastPosition.GetNext().GetParent();
		}
		return GetNextBreak(context, 28, position, restartContainer, elements);
	}

	/// <summary>
	/// Averages the positive GetIndex values of the TableBlock2 elements in the inclusive range,
	/// raised to at least the largest GetKind().GetX(). For example, indexes 100, 140 and 0 give
	/// 240 / 2 = 120, and a largest minimum of 130 turns that into 130. The result is 0 when no
	/// block has a positive index.
	/// </summary>
	private static int OptimizeLineLength(NodeStack effectiveList, int startIndex, int endIndex)
	{
		int blockCount = 0;
		int totalLength = 0;
		int maxMinimum = 0;
		int optimizedLength;
		IQueue<IGraphicsState2> cursor = new ListCursor3<IGraphicsState2>(effectiveList, startIndex);
		while (cursor.GetPosition() <= endIndex)
		{
			object element = (OperandBase)cursor.Next();
			TableBlock2 block = element as TableBlock2;
			if (block != null)
			{
				if (block.GetIndex() > 0)
				{
					blockCount++;
					totalLength += block.GetIndex();
				}
				if (block.GetKind().GetX() > maxMinimum)
				{
					maxMinimum = block.GetKind().GetX();
				}
			}
		}
		optimizedLength = 0;
		if (totalLength > 0 && blockCount > 0)
		{
			optimizedLength = totalLength / blockCount;
			if (optimizedLength < maxMinimum)
			{
				optimizedLength = maxMinimum;
			}
		}
		return optimizedLength;
	}

	/// <summary>
	/// Runs a breaking pass, then for each break spreads that line's Amount over the line's
	/// adjustable segments through their owners. It returns a rebuilt list without the trailing
	/// elements and clears the breaks so the caller's second pass starts fresh.
	/// </summary>
	private LineBox JustifyBoxes(LineBox blockList, Document2 algorithm, int availableLength)
	{
		algorithm.SetConstantLineWidth(availableLength);
		algorithm.FindBreakingPoints(blockList, 1d, true, DefaultFlags.All);
		OperandBase element = null;
		IQueue<IGraphicsState2> elementCursor = new ListCursor3<IGraphicsState2>(blockList);
		IQueue<AreaSpec> breakCursor = new ListCursor3<AreaSpec>(algorithm.GetPageBreaks());
		while (breakCursor.MoveNext())
		{
			AreaSpec area = breakCursor.Next();
			int adjusted = 0;
			// Skips non-box elements before the line's first box and applies the frame to replaced
			// ones. Previous then steps back so the box is read again by the loop below.
			while (elementCursor.MoveNext())
			{
				OperandBase next = (OperandBase)elementCursor.Next().Unwrap();
				if (next.CanHaveChildren())
				{
					break;
				}
				if (next.IsReplaced())
				{
					((IPaintLayer)next.GetOwnerContext()).ApplyFrame((Segment)next);
				}
			}
			elementCursor.Previous();
			IntVector3 lineAdjustment = IntVector3.Zero;
			IntVector3 spaceAdjustment = IntVector3.Zero;
			List<Segment> blockSpaces = new List<Segment>();
			List<Segment> unconfirmed = new List<Segment>();
			List<Segment> adjustableLines = new List<Segment>();
			bool boxSeen = false;
			while (elementCursor.MoveNext() && elementCursor.GetPosition() <= area.GetOrdinal())
			{
				element = (OperandBase)elementCursor.Next();
				if (element.IsReplaced())
				{
					Segment segment = (Segment)element;
					NameToken kind = segment.GetKind();
					// Spaces of the second and third kinds stay unconfirmed until a later box
					// follows a first box. Spaces before the first box or after the last box of
					// the line are never adjusted.
					if (kind.Equals(NameToken.Second) || kind.Equals(NameToken.Third))
					{
						unconfirmed.Add(segment);
					}
					else if (kind.Equals(NameToken.Fourth))
					{
						lineAdjustment = lineAdjustment.AddZ(element.ReadSecondOperand());
						lineAdjustment = lineAdjustment.SubtractX(element.ReadThirdOperand());
						adjustableLines.Add(segment);
					}
				}
				else if (element.CanHaveChildren())
				{
					if (!boxSeen)
					{
						boxSeen = true;
					}
					else
					{
						while (unconfirmed.Count != 0)
						{
							Segment space = unconfirmed[0];
							unconfirmed.RemoveAt(0);
							spaceAdjustment = spaceAdjustment.AddZ(space.ReadSecondOperand());
							spaceAdjustment = spaceAdjustment.SubtractX(space.ReadThirdOperand());
							blockSpaces.Add(space);
						}
					}
				}
			}
			// After the line, a focusable final element with a positive operand has that operand
			// passed to its owner's ComputeIndex.
			if (element.IsFocusable() && element.GetOperand() > 0)
			{
				((IPaintLayer)element.GetOwnerContext()).ComputeIndex(element.GetOperand(), element);
			}
			// When the line was adjusted and the block spaces can absorb the whole amount (stretch
			// capacity for a positive amount, shrink capacity for a negative one), only the spaces
			// change. Otherwise the adjustable lines take what they can and the spaces get the
			// remainder.
			if (area.Ratio != 0d && (area.Amount > 0 && area.Amount <= spaceAdjustment.GetZ() || area.Amount < 0 && area.Amount >= spaceAdjustment.GetX()))
			{
				adjusted += AdjustBlockSpaces(blockSpaces, area.Amount, area.Amount > 0 ? spaceAdjustment.GetZ() : -spaceAdjustment.GetX());
			}
			else if (area.Ratio != 0d)
			{
				adjusted += AdjustLineNumbers(adjustableLines, area.Amount, area.Amount > 0 ? lineAdjustment.GetZ() : -lineAdjustment.GetX());
				adjusted += AdjustBlockSpaces(blockSpaces, area.Amount - adjusted, area.Amount - adjusted > 0 ? spaceAdjustment.GetZ() : -spaceAdjustment.GetX());
			}
		}
		LineBox result = new LineBox(blockList.GetStart(), blockList.GetEnd(), this);
		result.AddRange(GetParentContainer().RebuildElements(blockList.GetRange(0, blockList.Count - blockList.TrailingCount), 0));
		result.Clone();
		ListenerRegistry3.NotifyListeners(result, StringDecoder2.GetString(1579547780), null);
		algorithm.GetPageBreaks().Clear();
		return result;
	}

	/// <summary>
	/// Shares difference across the spaces in proportion to their stretch (second operand) or
	/// shrink (third operand), with cumulative rounding so truncation error does not pile up. For
	/// example, stretches 10, 10 and 20 (total 40) with difference 9 give prefix targets 2, 4 and
	/// 9. That is requests of 2, 2 and 5 if each is applied in full. ComputeIndex's return, not the
	/// request, is added.
	/// </summary>
	private static int AdjustBlockSpaces(List<Segment> spaces, int difference, int total)
	{
		IQueue<Segment> cursor = new ListCursor3<Segment>(spaces);
		int adjusted = 0;
		int partial = 0;
		while (cursor.MoveNext())
		{
			Segment space = cursor.Next();
			partial += difference > 0 ? space.ReadSecondOperand() : space.ReadThirdOperand();
			int change = ((IPaintLayer)space.GetOwnerContext()).ComputeIndex((int)((float)partial * difference / total) - adjusted, space);
			adjusted += change;
		}
		return adjusted;
	}

	/// <summary>
	/// Uses the same cumulative proportional scheme as AdjustBlockSpaces, applied to the adjustable
	/// line segments. The sum it returns is what the owners actually applied.
	/// </summary>
	private static int AdjustLineNumbers(List<Segment> lines, int difference, int total)
	{
		IQueue<Segment> cursor = new ListCursor3<Segment>(lines);
		int adjusted = 0;
		int partial = 0;
		while (cursor.MoveNext())
		{
			Segment line = cursor.Next();
			partial += difference > 0 ? line.ReadSecondOperand() : line.ReadThirdOperand();
			int change = ((IPaintLayer)line.GetOwnerContext()).ComputeIndex((int)((float)partial * difference / total) - adjusted, line);
			adjusted += change;
		}
		return adjusted;
	}

	/// <summary>
	/// One break found by the breaking pass. The ordinal held by the base is the index of the break
	/// element in the list. Ratio is tested against zero before any adjustment, and Amount is the
	/// length to distribute or to turn into column width or row height.
	/// </summary>
	internal sealed class AreaSpec : LabeledValue
	{
		internal double Ratio;
		internal int Amount;
		internal int Left;
		internal int Right;
		internal int Before;
		internal int After;
		internal int Leading;
		internal int Trailing;

		internal AreaSpec(ILayoutNode2 container, int ordinal, int left, int right, int before, int after, int leading, int trailing, double ratio, int amount)
			: base(container, ordinal)
		{
			Ratio = ratio;
			Amount = amount;
			Left = left;
			Right = right;
			Before = before;
			After = after;
			Leading = leading;
			Trailing = trailing;
		}
	}

	internal sealed class LineBox : ActiveNodeSet
	{
		/// <summary>
		/// Spacing is the number of leading elements skipped by the first segment, and
		/// TrailingCount the number of elements dropped at the end of the last segment and from a
		/// justified rebuild.
		/// </summary>
		internal int Spacing;
		internal int TrailingCount;
		private int start;
		private int end;
		private PageLayoutBase owner;

		public LineBox(int start, int end, PageLayoutBase owner)
		{
			this.start = start;
			this.end = end;
			this.owner = owner;
		}

		/// <summary>
		/// The start value serves as the break class of a list's first part in AddAreas.
		/// </summary>
		public int GetStart()
		{
			return start;
		}

		public int GetEnd()
		{
			return end;
		}

		public override NodeStack Clone()
		{
			return Clone((NodeBase6)null);
		}

		/// <summary>
		/// Returns null when the trimmed clone is null. The copy keeps start, end, owner and
		/// TrailingCount, while Spacing stays at its default.
		/// </summary>
		public LineBox CloneTrimmed(NodeBase6 position)
		{
			NodeStack trimmed = Clone(position);
			if (trimmed != null)
			{
				LineBox copy = new LineBox(start, end, owner);
				copy.AddRange(trimmed);
				copy.TrailingCount = TrailingCount;
				return copy;
			}
			return null;
		}
	}
}
