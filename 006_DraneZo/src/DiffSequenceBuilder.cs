/*
 * Lays out a block with two children: a left one and a right one set after it on the same lines.
 * ComputeChanges collects both children's items, pushing the left width as an indent before the
 * right child runs. It then zips the two item lists into one sequence of combined steps, each
 * holding a DiffRange of inclusive indices into both lists. AdjustItems and Render use leftItems
 * and rightItems from that pass, so ComputeChanges must run first. Render turns the DiffRanges it
 * is given back into slices of each list, renders both, and drops the lazily built layout.
 */
using System.Collections.Generic;
using System.Text;
using System;

internal sealed class DiffSequenceBuilder : ContentElement, ITagBinder {
    private LayoutNode5 leftNode;
    private LayoutNode5 rightNode;
    private ItemLayout layout;
    private List<IGraphicsState2> leftItems;
    private List<IGraphicsState2> rightItems;
    /// <summary>
    /// These four empty-edge flags are set only when MarkStartEmpty or MarkEndEmpty gets a null
    /// value. GetOrCreateResult reads them when it adds borders, and ResetBoundaryFlags clears them
    /// after every ComputeChanges and Render.
    /// </summary>
    private bool startEmptyAtStart;
    private bool startEmptyAtEnd;
    private bool endEmptyAtStart;
    private bool endEmptyAtEnd;
    private IntVector3 startPosition;
    private IntVector3 endPosition;
    /// <summary>
    /// Each holds the start style a child reported during ComputeChanges. MergeSequences folds it
    /// into the break style once that child's sequence has been used up.
    /// </summary>
    private AlignmentKind leftEndStyle;
    private AlignmentKind rightEndStyle;
    private int currentIndex = -1;
    public DiffSequenceBuilder(FlowLayoutBlock block) : base(block) {
        SetLeftSource(block.GetFirstChild());
        SetRightSource(block.GetSecondChild());
    }
    internal int GetCurrentIndex() {
        return this.currentIndex;
    }
    protected FlowLayoutBlock GetSourceNode() {
        return (FlowLayoutBlock)this.Owner;
    }
    public void SetLeftSource(TrackedElement source) {
        leftNode = new LayoutNode5(source);
        leftNode.Attach(this);
    }
    public void SetRightSource(AttachableItem source) {
        rightNode = new LayoutNode5(source);
        rightNode.Attach(this);
    }
    /// <summary>
    /// Both spacing slots come from the source block's box, resolved for this element.
    /// </summary>
    public override void InitializeSpacing() {
        spaceBefore = ((ITimingValues)GetSourceNode().GetBox().SpaceBefore).GetSlot(this);
        spaceAfter = ((ITimingValues)GetSourceNode().GetBox().SpaceAfter).GetSlot(this);
    }
    private void ResetBoundaryFlags() {
        startEmptyAtStart = false;
        startEmptyAtEnd = false;
        endEmptyAtStart = false;
        endEmptyAtEnd = false;
        startPosition = null;
        endPosition = null;
    }
    /// <summary>
    /// Collects the left child with the line builder closed, then the right child offset by the
    /// left's total width, and merges the two lists. If BeginLayout refuses, the empty list goes
    /// back at once. If merging yields nothing, the right child's own items are returned instead.
    /// </summary>
    public override List<IGraphicsState2> ComputeChanges(RenderOptions6 options, int limit) {
        currentDepth = options.GetDepth();
        List<IGraphicsState2> result = new List<IGraphicsState2>();
        if (!BeginLayout(options, result)) {
            return result;
        }
        PrepareChanges(result, options, limit);
        RenderOptions6 childOptions = CreateChildLayout(options);
        leftNode.InitializeSpacing();
        LineBoxBuilder lineBuilder = ContentElement.GetLayoutContext(this).GetLineBuilder();
        // The builder is flushed and closed so the left child's items are gathered without joining
        // a pending line. It reopens only after the left width is known.
        lineBuilder.Flush();
        lineBuilder.isClosed = true;
        leftItems = leftNode.Collect(childOptions, limit);
        int leftWidth = ElementScanner.SumAllShallow(leftItems);
        // For example, a left width of 120 is pushed as an indent and set as the pending offset,
        // so the right child's content begins 120 units in. The push is popped near the end of
        // this method.
        lineBuilder.GetIndentStack().Push(leftWidth);
        lineBuilder.isClosed = false;
        lineBuilder.SetPendingOffset(leftWidth);
        // A missing output mode is treated as zero. The right child's X and Z are later raised
        // into it, while Y stays the left child's.
        IntVector3 outputMode = childOptions.GetOutputMode() ?? IntVector3.Zero;
        SegmentMerger2.ProcessSequence(leftItems);
        ListenerRegistry3.NotifyListeners(leftItems, StringDecoder2.GetString(1580719023), leftNode.GetOwner().GetIdentifier());
        options.AddEndStyle(childOptions.GetEndStyle());
        leftEndStyle = childOptions.GetStartStyle();
        childOptions = CreateChildLayout(options);
        rightNode.InitializeSpacing();
        rightItems = rightNode.Collect(childOptions, limit);
        IntVector3 rightMode = childOptions.GetOutputMode() ?? IntVector3.Zero;
        outputMode = outputMode.RaiseX(rightMode.GetX()).RaiseZ(rightMode.GetZ());
        options.SetOutputMode(outputMode);
        SegmentMerger2.ProcessSequence(rightItems);
        ListenerRegistry3.NotifyListeners(rightItems, StringDecoder2.GetString(1580672034), rightNode.GetOwner().GetIdentifier());
        options.AddEndStyle(childOptions.GetEndStyle());
        rightEndStyle = childOptions.GetStartStyle();
        List<IGraphicsState2> merged = MergeSequences(leftItems, rightItems, options);
        AppendItems(merged, result, true);
        FinishItems(result, options, limit);
        ApplyBreaks(result, options);
        // Both children's start styles and this element's kind go into the caller's options only
        // after merging, so the merged break styles are not affected by them.
        options.AddStartStyle(leftEndStyle);
        options.AddStartStyle(rightEndStyle);
        options.AddStartStyle(GetKind());
        options.AddEndStyle(GetCategory());
        SetDirty(true);
        ResetBoundaryFlags();
        // The extent is the larger of the right child's maximum extent and the smaller of output Y
        // and depth. For example, extents 30, Y 50 and depth 40 give max(30, min(50, 40)) = 40. It
        // is raised into the grandparent box only when that box is a LayoutBox8.
        int extent = Math.Max(rightNode.GetMaxExtent(), Math.Min(options.GetOutputMode().GetY(), options.GetDepth()));
        LayoutBox8 parentBox = GetParent().GetParent() as LayoutBox8;
        if (parentBox != null) {
            parentBox.SetMaxExtent(Math.Max(parentBox.GetMaxExtent(), extent));
        }
        if (lineBuilder.GetIndentStack().Count > 0) {
            lineBuilder.GetIndentStack().Pop();
        }
        if (result.Count == 0) {
            return rightItems;
        }
        return result;
    }
    protected override void PrepareChanges(List<IGraphicsState2> items, RenderOptions6 options, int limit) {
        AddBreakItems(items, limit);
        AddLeadingItems(items, !hasStarted);
        hasStarted = true;
        ApplyOptions(options);
    }
    /// <summary>
    /// Walks both lists in parallel through AdvanceStep. Each step adds one combined item covering
    /// the index range just taken from each list. An OperatorRange follows it between steps, but
    /// none after the step that reaches the larger total.
    /// </summary>
    private List<IGraphicsState2> MergeSequences(List<IGraphicsState2> left, List<IGraphicsState2> right, RenderOptions6 options) {
        List<IGraphicsState2>[] copies = new List<IGraphicsState2>[] {
            new List<IGraphicsState2>(left),
            new List<IGraphicsState2>(right)
        };
        List<IGraphicsState2>[] sequences = copies;
        int[] totalsInit = new int[] {
            ElementScanner.SumAllShallow(sequences[0]),
            ElementScanner.SumAllShallow(sequences[1])
        };
        int[] consumedInit = new int[2];
        int[] startsInit = new int[] {
            -1,
            -1
        };
        int[] endsInit = new int[] {
            -1,
            -1
        };
        int[] totals = totalsInit;
        int[] consumed = consumedInit;
        int[] starts = startsInit;
        int[] ends = endsInit;
        // Totals are the shallow sums of each list. The larger one marks the end of layout, and
        // placed counts how far the output has got toward it.
        int maxTotal = Math.Max(totals[0], totals[1]);
        int placed = 0;
        AlignmentKind style = AlignmentKind.None;
        List<IGraphicsState2> output = new List<IGraphicsState2>();
        int step;
        // The loop also runs while the right list still has unconsumed items, even after
        // AdvanceStep returns 0.
        while ((step = AdvanceStep(sequences, starts, ends, consumed)) > 0 || sequences[1].Count - 1 > ends[1]) {
            // A sequence whose end index has reached its last item has been used up, so its
            // child's start style joins the break style.
            if (ends[0] + 1 == sequences[0].Count) {
                style = style.Combine(leftEndStyle);
            }
            if (ends[1] + 1 == sequences[1].Count) {
                style = style.Combine(rightEndStyle);
            }
            // shift is how far this step plus the longest remaining tail overshoots the larger
            // total. For example, totals 10 and 8 with 4 consumed from each give 4 + max(6, 4) -
            // 10 = 0.
            int shift = (step + GetMaxRemaining(totals, consumed)) - maxTotal;
            int extra = 0;
            int firstOperand = 0;
            int seq;
            OperandBase operand;
            // Only the item at each sequence's current end is checked. When it is a ValueRecord,
            // its operand and first operand raise extra and the break minimum.
            operand = (OperandBase)sequences[0][ends[0]];
            if (operand is ValueRecord) {
                extra = operand.GetOperand();
                firstOperand = Math.Max(firstOperand, operand.ReadFirstOperand());
            }
            operand = (OperandBase)sequences[1][ends[1]];
            if (operand is ValueRecord) {
                extra = Math.Max(extra, operand.GetOperand());
                firstOperand = Math.Max(firstOperand, operand.ReadFirstOperand());
            }
            // advance is computed from shift before extra is added, so extra affects only the
            // OperatorRange and not the step's size.
            int advance = (step - placed) - shift;
            shift += extra;
            List<TreeWalker> columns = null;
            // Columns from every TableBlock2 in either range are gathered. If there are any, the
            // step is emitted as one TableBlock2 carrying all of them instead of a
            // StatusDescriptor.
            for (seq = 0; seq < sequences.Length; seq++) {
                int index;
                for (index = starts[seq]; index <= ends[seq]; index++) {
                    WxyHolderBase holder = (WxyHolderBase)sequences[seq][index];
                    if (holder is TableBlock2 && ((TableBlock2)holder).HasColumns()) {
                        if (columns == null) {
                            columns = new List<TreeWalker>();
                        }
                        columns.AddRange(((TableBlock2)holder).GetColumns());
                    }
                }
            }
            placed += advance;
            DiffSequenceBuilder.DiffRange range = new DiffSequenceBuilder.DiffRange(this, starts[0], ends[0], starts[1], ends[1]);
            if (columns == null) {
                output.Add(new StatusDescriptor(advance, range, false));
            }
            else {
                output.Add(new TableBlock2(advance, columns, new List<ColumnSpan>(), range, false));
            }
            if (placed < maxTotal) {
                AlignmentKind breakStyle = style.Combine(GetBreakStyle());
                int minimum = firstOperand;
                // A first operand at or below -DefaultLimit is kept as it is. Otherwise the break
                // style's minimum can raise it.
                if (minimum > -OperandBase.DefaultLimit) {
                    minimum = Math.Max(minimum, breakStyle.GetMinimum());
                }
                output.Add(new OperatorRange(range, shift, minimum, breakStyle.GetValue(), options));
            }
        }
        return output;
    }
    /// <summary>
    /// Moves each sequence's start past its last end, then extends its end up to the next stop
    /// item. The operands of the items passed over add to consumed. It returns the cumulative
    /// amount to which both sequences are aligned, or 0 if neither moved. A sequence that went past
    /// that amount is rolled back to take nothing this step.
    /// </summary>
    private int AdvanceStep(List<IGraphicsState2>[] sequences, int[] starts, int[] ends, int[] consumed) {
        int[] saved = new int[] {
            consumed[0],
            consumed[1]
        };
        starts[0] = ends[0] + 1;
        starts[1] = ends[1] + 1;
        int advancedCount = 0;
        for (int seq = 0; seq < starts.Length; seq++) {
            // A focusable item stops the scan unless its first operand is at or above
            // DefaultLimit, in which case it is skipped. The stopping item stays inside the range,
            // but its operand is not added.
            while (ends[seq] + 1 < sequences[seq].Count) {
                ends[seq]++;
                OperandBase item = (OperandBase)sequences[seq][ends[seq]];
                if (item.IsFocusable()) {
                    if (item.ReadFirstOperand() >= OperandBase.DefaultLimit) {
                        continue;
                    }
                    break;
                }
                // A replaced item also stops the scan when the item before it can have children.
                if (item.IsReplaced() && ends[seq] > 0 && ((OperandBase)sequences[seq][ends[seq] - 1]).CanHaveChildren()) {
                    break;
                }
                consumed[seq] = consumed[seq] + item.GetOperand();
            }
            // An end still before its start means nothing was taken, so consumed is restored to
            // its saved value.
            if (ends[seq] < starts[seq]) {
                consumed[seq] = saved[seq];
            }
            else {
                advancedCount++;
            }
        }
        if (advancedCount == 0) {
            return 0;
        }
        int step;
        // On the first step, when both saved totals are zero, the larger consumed amount of the
        // sequences that moved is taken. After that the smaller one is taken. For example, saved 5
        // and 5 with consumed 12 and 9 give step 9, and the first sequence is rolled back to 5.
        if (saved[0] == 0 && saved[1] == 0) {
            step = Math.Max(ends[0] >= starts[0] ? consumed[0] : int.MinValue, ends[1] >= starts[1] ? consumed[1] : int.MinValue);
        }
        else {
            step = Math.Min(ends[0] >= starts[0] ? consumed[0] : int.MaxValue, ends[1] >= starts[1] ? consumed[1] : int.MaxValue);
        }
        int index;
        // Any sequence that consumed more than the step gets its consumed value back and an empty
        // range (end = start - 1), so it catches up on a later step.
        for (index = 0; index < consumed.Length; index++) {
            if (consumed[index] > step) {
                consumed[index] = saved[index];
                ends[index] = starts[index] - 1;
            }
        }
        return step;
    }
    private int GetMaxRemaining(int[] totals, int[] consumed) {
        return Math.Max(totals[0] - consumed[0], totals[1] - consumed[1]);
    }
    /// <summary>
    /// The left items are re-adjusted on their own. Each incoming item is moved to its parent's
    /// next node, or to a new node owned by this element when there is none. The items then go to
    /// the right child, and every result is wrapped in a NestedNode pointing at this element.
    /// </summary>
    public override List<IGraphicsState2> AdjustItems(List<IGraphicsState2> items, int limit) {
        leftItems = leftNode.AdjustItems(leftItems, limit);
        List<IGraphicsState2> result;
        IQueue<IGraphicsState2> cursor = new ListCursor3<IGraphicsState2>(items);
        while (cursor.MoveNext()) {
            OperandBase item = (OperandBase)cursor.Next();
            NodeBase6 next = item.GetParentNode().GetNext();
            if (next != null) {
                item.SetParentNode(next);
            }
            else {
                item.SetParentNode(new NodeBase6(this));
            }
        }
        result = rightNode.AdjustItems(items, limit);
        List<IGraphicsState2> adjusted = result;
        result = new List<IGraphicsState2>();
        IQueue<IGraphicsState2> resultCursor = new ListCursor3<IGraphicsState2>(adjusted);
        while (resultCursor.MoveNext()) {
            OperandBase entry = (OperandBase)resultCursor.Next();
            entry.SetParentNode(new NestedNode(this, entry.GetParentNode()));
            result.Add(entry);
        }
        return result;
    }
    /// <summary>
    /// Collects the DiffRanges behind the NestedNode positions. It renders the left and right
    /// slices from the first range's starts to the last range's ends, and sets the layout height to
    /// the taller of its one or two children.
    /// </summary>
    public override void Render(ICursor2<NodeBase6> positions, RenderOptions6 options) {
        GetOrCreateResult(null);
        SyncState();
        RenderOptions6 childOptions = new RenderOptions6(0, options);
        List<NodeBase6> ranges = new List<NodeBase6>();
        NodeBase6 first = null;
        NodeBase6 last = null;
        while (positions.MoveNext()) {
            NodeBase6 position = positions.Next();
            // Only positions with a non-negative index count as the first or last position for the
            // flag updates.
            if (position.GetIndex() >= 0) {
                if (first == null) {
                    first = position;
                }
                last = position;
            }
            if (position is NestedNode && position.GetNext() != null) {
                ranges.Add(position.GetNext());
            }
        }
        ApplyFlags(true, UpdateMin(first), IsCurrentPosition(last));
        // ranges[0] is indexed without a check, so at least one NestedNode with a next node must
        // be among the positions.
        int leftStart = ((DiffSequenceBuilder.DiffRange)ranges[0]).GetLeftStart();
        int rightStart;
        int leftEnd = ((DiffSequenceBuilder.DiffRange)ranges[ranges.Count - 1]).GetLeftEnd();
        rightStart = ((DiffSequenceBuilder.DiffRange)ranges[0]).GetRightStart();
        int rightEnd = ((DiffSequenceBuilder.DiffRange)ranges[ranges.Count - 1]).GetRightEnd();
        // Boundaries on each list are marked from the nearest break before the slice start, so
        // items from an earlier break up to the slice are included.
        int breakIndex = ElementScanner.FindPrecedingBreak(leftItems, leftStart);
        SegmentMerger2.MarkBoundaries(leftItems, leftStart, leftEnd, breakIndex);
        breakIndex = ElementScanner.FindPrecedingBreak(rightItems, rightStart);
        SegmentMerger2.MarkBoundaries(rightItems, rightStart, rightEnd, breakIndex);
        int height;
        // A side whose start is past its end has an empty slice and is not rendered. Both sides
        // share the same child options, with flags 32 and 128 copied from the italic and underline
        // state.
        if (leftStart <= leftEnd) {
            RangeEnumerator2<IGraphicsState2> leftRange = new RangeEnumerator2<IGraphicsState2>(leftItems, leftStart, leftEnd + 1);
            childOptions.SetFlag(32, options.IsItalic());
            childOptions.SetFlag(128, options.IsUnderlined());
            childOptions.SetOffset(options.GetOffset());
            childOptions.SetParseMode(options.GetParseMode());
            leftNode.Render(leftRange, childOptions);
        }
        if (rightStart <= rightEnd) {
            RangeEnumerator2<IGraphicsState2> rightRange = new RangeEnumerator2<IGraphicsState2>(rightItems, rightStart, rightEnd + 1);
            childOptions.SetFlag(32, options.IsItalic());
            childOptions.SetFlag(128, options.IsUnderlined());
            childOptions.SetOffset(options.GetOffset());
            childOptions.SetParseMode(options.GetParseMode());
            rightNode.Render(rightRange, childOptions);
        }
        int childCount = layout.GetChildren().Count;
        height = ((ItemLayout)layout.GetChildren()[0]).ComputeTotalHeight();
        if (childCount == 2) {
            height = Math.Max(height, ((ItemLayout)layout.GetChildren()[1]).ComputeTotalHeight());
        }
        layout.SetHeight(height);
        ApplyFlags(false, UpdateMin(first), IsCurrentPosition(last));
        CacheWriter.AdjustHeight((LayoutBox7)layout, GetSourceNode().GetContentArea(), this);
        CacheWriter.AddBoundaryMarkers(layout, options.GetOffset(), startPosition, endPosition);
        FinishRender();
        // Clearing the layout makes the next GetOrCreateResult build a new box. It also makes
        // AppendChild ignore children until then.
        layout = null;
        ResetBoundaryFlags();
        Detach(last);
    }
    /// <summary>
    /// Builds the layout box only once per render. It sets the identifier, start and end borders
    /// from the empty-edge flags, background and columns, and a width of currentDepth minus the
    /// indent.
    /// </summary>
    public override LayoutBox7 GetOrCreateResult(LayoutBox7 parent) {
        if (layout == null) {
            layout = new ItemLayout();
            Current.Merge(layout);
            FlowLayoutBlock block = this.GetSourceNode();
            CacheWriter.SetIdentifier(layout, block.GetIdentifier());
            CacheWriter.AddStartBorders((LayoutBox7)layout, block.GetContentArea(), startEmptyAtStart, startEmptyAtEnd, false, false, this);
            CacheWriter.AddEndBorders((LayoutBox7)layout, block.GetContentArea(), endEmptyAtStart, endEmptyAtEnd, false, false, this);
            CacheWriter.AddBackground((LayoutBox7)layout, block.GetContentArea(), block.GetBox(), this);
            CacheWriter.AddColumns(layout, block.GetColumns(), block.GetColumnGap());
            int width = currentDepth - GetIndent();
            layout.SetWidth(width);
            RegisterLayout(layout);
        }
        // The cached node plan is applied on every call made with no parent, including calls that
        // reuse an existing layout.
        if (GetContext() != null && parent == null) {
            CachedNodeSource.ApplyNode(layout, GetContext(), GetPlan());
        }
        return layout;
    }
    public override void AppendChild(LayoutBox7 child) {
        if (this.layout != null) {
            this.layout.Append2((ItemLayout)child);
        }
    }
    /// <summary>
    /// The left, middle and right tags map to the source block's keep-together, keep-with-previous
    /// and keep-with-next values.
    /// </summary>
    public override Node6 GetLeftTag() {
        return GetSourceNode().GetKeepTogether();
    }
    public override Node6 GetMiddleTag() {
        return GetSourceNode().GetKeepWithPrevious();
    }
    public override Node6 GetRightTag() {
        return GetSourceNode().GetKeepWithNext();
    }
    /// <summary>
    /// Any position other than Start is stored as the end position.
    /// </summary>
    public void SetBoundaryPosition(Position3 position, IntVector3 value) {
        if (Position3.Start == position) {
            startPosition = value;
        }
        else {
            endPosition = value;
        }
    }
    /// <summary>
    /// Only a null value marks an edge as empty. A non-null value leaves the flags as they are.
    /// </summary>
    public void MarkStartEmpty(Position3 position, IntVector3 value) {
        if (value == null) {
            if (Position3.Start == position) {
                startEmptyAtStart = true;
            }
            else {
                startEmptyAtEnd = true;
            }
        }
    }
    public void MarkEndEmpty(Position3 position, IntVector3 value) {
        if (value == null) {
            if (Position3.Start == position) {
                endEmptyAtStart = true;
            }
            else {
                endEmptyAtEnd = true;
            }
        }
    }
    /// <summary>
    /// The base caches and both children's caches are invalidated together.
    /// </summary>
    public override void ResetCaches() {
        base.ResetCaches();
        leftNode.Invalidate();
        rightNode.Invalidate();
    }
    /// <summary>
    /// Holds inclusive index ranges into the left and right item lists. Render treats each end as
    /// inclusive by passing end + 1 as the exclusive bound.
    /// </summary>
    private sealed class DiffRange : NodeBase6 {
        private int leftStart;
        private int leftEnd;
        private int rightStart;
        private int rightEnd;
        public DiffRange(ILayoutNode2 owner, int leftStart, int leftEnd, int rightStart, int rightEnd) : base(owner) {
            this.leftStart = leftStart;
            this.leftEnd = leftEnd;
            this.rightStart = rightStart;
            this.rightEnd = rightEnd;
        }
        public int GetLeftStart() {
            return this.leftStart;
        }
        public int GetLeftEnd() {
            return this.leftEnd;
        }
        public int GetRightStart() {
            return this.rightStart;
        }
        public int GetRightEnd() {
            return this.rightEnd;
        }
        public override bool HasChildren() {
            return true;
        }
        public override string ToString() {
            StringBuilder text = new StringBuilder(StringDecoder2.GetString(1579532423));
            text.Append(GetIndex()).Append('(');
            text.Append(StringDecoder2.GetString(1579532463));
            text.Append(leftStart).Append('-').Append(leftEnd);
            text.Append(StringDecoder2.GetString(1579532450)).Append(rightStart).Append('-').Append(rightEnd);
            text.Append(')');
            return text.ToString();
        }
    }
}
