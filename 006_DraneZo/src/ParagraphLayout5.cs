/*
 * Builds pages from a queue of layout items. ProcessQueue moves items from the head of sourceItems
 * onto placedItems and tracks used height, pending space and accumulated amounts in measureState.
 * It scores each legal breakpoint and remembers the cheapest one. When a breakpoint becomes
 * infinitely bad or a forced penalty arrives, CommitBreak cuts the page at the best item, merges,
 * splits or carries over column items, returns the rest to the queue head and hands the fitted
 * page (column slot 255) to the binder. FindBreak applies the same scoring to one item list for a
 * fixed height, and both column splitting and BreakLine use it.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Holds per-page builder state. In the code shown, an instance gets its collaborators only through
/// Clone, which calls the private Initialize.
/// </summary>
internal class ParagraphLayout5 : LayoutRuleBase
{
    #region ------------ Fields --------------------------------
    private ExpressionParser4 context;
    private ScriptDecompiler decompiler;
    private FlowAdjuster adjuster;
    private Binder binder;
    /// <summary>
    /// Scratch totals for FindBreak, replaced on every call. Key 1 is the offset reached, keys 2 to
    /// 5 collect horizontal.size by side, and key 6 collects vertical.size.
    /// </summary>
    private TextMetrics breakMetrics;
    /// <summary>
    /// Offset of the best break from the latest FindBreak call, which is its height plus the amount
    /// held back. ProcessQueue reads it right after calling FindBreak, so no other FindBreak call
    /// may come in between.
    /// </summary>
    private int bestOffset;
    private LayoutMode mode;
    /// <summary>
    /// Caps the pending space carried in ProcessQueue and is passed as the limit when CommitBreak
    /// fits the finished page.
    /// </summary>
    private int columnReserve;
    /// <summary>
    /// The best candidate so far, its score and the available height at that moment; CommitBreak
    /// uses all three.
    /// </summary>
    private ResourceBase2 bestItem;
    private int bestScore;
    private int bestHeight;
    /// <summary>
    /// Derived from the queue head on each ProcessQueue pass and exposed only through the getters.
    /// </summary>
    private TextPlacement currentGlue;
    private int pendingPenalty;
    private int pendingKern;
    /// <summary>
    /// Added to every page score. It sums penalties of split column items, GetCount of column items
    /// whose id is already split, and one per column item carried to the next page; a total of
    /// 10000 or more makes every result infinite.
    /// </summary>
    private int runningWidth;
    private int lineKind;

    /// <summary>
    /// One state per column id, kept in ascending id order by the insert in ProcessQueue and
    /// cleared after each commit.
    /// </summary>
    private List<ParseState2> columnStates = new List<ParseState2>();

    private List<ResourceBase2> placedItems = new List<ResourceBase2>();

    /// <summary>
    /// Input queue; the item at index 0 is always the one being handled.
    /// </summary>
    private List<ResourceBase2> sourceItems = new List<ResourceBase2>();

    /// <summary>
    /// Key 0 is available height, key 1 used height, keys 2 to 5 accumulate horizontal.size by
    /// side, key 6 accumulates vertical.size, and key 7 is pending space not yet added to used
    /// height.
    /// </summary>
    private TaggedValueStore measureState = new TaggedValueStore();
    #endregion

    internal ParagraphLayout5() { }

    /// <summary>
    /// Binds the collaborators, points the queue at the context's frameValues and clears the page
    /// state.
    /// </summary>
    private void Initialize(ExpressionParser4 context, ScriptDecompiler decompiler, FlowAdjuster adjuster, Binder binder) {
        this.context = context;
        this.decompiler = decompiler;
        this.adjuster = adjuster;
        this.binder = binder;

        sourceItems = this.context.frameValues;

        Reset(true);
    }

    protected ExpressionParser4 GetContext() {
        return context;
    }

    protected ScriptDecompiler GetWriter() {
        return decompiler;
    }

    protected FlowAdjuster GetNodeFactory() {
        return adjuster;
    }

    internal bool HasNoPlacedItems() {
        return placedItems.Count == 0;
    }

    /// <summary>
    /// Key 1 of breakMetrics holds the offset FindBreak has accumulated so far.
    /// </summary>
    private int GetBreakOffset() { return breakMetrics.Get(1); }

    private void SetBreakOffset(int value) {
        breakMetrics.Set(1, value);
    }

    internal LayoutMode GetMode() { return mode; }

    internal TaggedValueStore GetMeasureState() { return measureState; }

    private int GetAvailableHeight() { return measureState.Get(0); }

    private void SetAvailableHeight(int value) {
        measureState.Set(0, value);
    }

    private int GetUsedHeight() { return measureState.Get(1); }

    private void SetUsedHeight(int value) {
        measureState.Set(1, value);
    }

    private int GetStretch() { return measureState.Get(6); }

    private void SetStretch(int value) {
        measureState.Set(6, value);
    }

    private int GetPendingSpace() { return measureState.Get(7); }

    private void SetPendingSpace(int value) {
        measureState.Set(7, value);
    }

    internal TextPlacement GetCurrentGlue() { return currentGlue; }

    internal int GetPendingPenalty() { return pendingPenalty; }

    internal int GetPendingKern() { return pendingKern; }

    internal int GetLineKind() { return lineKind; }

    internal int GetRunningWidth() { return runningWidth; }

    internal void SetRunningWidth(int value) { runningWidth = value; }

    /// <summary>
    /// Writes a trace of the page, the column states and the queue; it changes no layout state.
    /// </summary>
    internal void FlushLines() {
        if (placedItems.Count > 0) {
            decompiler.GetWriter().BeginLine("OutPageColumns");

            if (context.GetFlagPending()) {
                decompiler.GetWriter().Append(" (RETRY)");
            }

            decompiler.GetWriter().AppendList(placedItems);

            if (mode > 0) {
                decompiler.GetWriter().BeginLine(StringDecoder2.DecodeString(1579633433));
                TraceState();
                decompiler.GetWriter().BeginLine(" BreakingState(").AppendValue(GetAvailableHeight());

                for (int i = 0; i < columnStates.Count; i++) {
                    int value = columnStates[i].GetColorDepth();
                    bool overflow = false;
                    int remainder = 0;
                    decompiler.GetWriter().AppendIndent().AppendText(":Column.Reflow(").AppendNumber(value).Append(")=");
                    // A scale of 1000 keeps the raw buffer length. Otherwise the length is divided
                    // by 1000, dropping the remainder, and multiplied by the scale: 2500 at scale
                    // 500 gives 2 * 500 = 1000.
                    value = decompiler.GetColumnScale(value) == 1000 ? columnStates[i].GetBufferLength() : FixedPointMath.DivRemChecked(columnStates[i].GetBufferLength(), 1000, ref overflow, ref remainder) * decompiler.GetColumnScale(value);
                    decompiler.GetWriter().AppendValue(value);

                    // For a split column, counts the placed column items with this id up to and
                    // including the split one, giving its 1-based position. The loop relies on the
                    // split item still being in placedItems.
                    if (columnStates[i].GetColorSpace() == ColorSpaceData.Broken) {
                        value = 0;
                        int itemIndex = -1;

                        do {
                            itemIndex++;
                            var column = placedItems[itemIndex] as StyleState2;
                            if (column != null && column.GetFlags() == columnStates[i].GetColorDepth()) { value++; }
                        } while ((object)placedItems[itemIndex] != (object)columnStates[i].GetPrimaryPoints());

                        decompiler.GetWriter().Append(".OutOfPageColumns(index=").AppendNumber(value).Append(",error):");
                    }
                }
            }
        }

        if (sourceItems.Count > 0) {
            decompiler.GetWriter().BeginLine("PageSourceElements:").AppendList(sourceItems);
        }
    }

    /// <summary>
    /// Cleans the head of a list left over after a split. Leading Line, Spacing and Penalty items
    /// are disposed and removed; Column, Marker and Skip items are kept unless TryApply handles
    /// them, which ends the method. At the first Block, Page or Container, a RepeatNode2 built from
    /// request slot 11 is inserted before it and the walk ends.
    /// </summary>
    protected void ProcessItems(List<ResourceBase2> items, bool boxed) {
        int index = 0;
        while (index < items.Count) {
            switch (items[index].GetCategory()) {
                case NodeKind13.Block:
                case NodeKind13.Page:
                case NodeKind13.Container: {
                        var node = (BaseNode)items[index];
                        var repeat = RepeatNode2.CreateWithoutCapture(decompiler.GetRequestSlot11(), TokenType.Option10);
                        // The inserted item's offset is reduced by the block's Start and floored
                        // at zero: offset 10 with Start 4 gives 6, and Start 12 gives 0.
                        repeat.operand.offset = repeat.operand.offset > node.Start ? repeat.operand.offset - node.Start : 0;
                        items.Insert(index, repeat);
                        // Jumping to Count stops the loop. The insert moved the block to index +
                        // 1, so the block is never revisited.
                        index = items.Count;
                        break;
                    }
                case NodeKind13.Column:
                case NodeKind13.Marker:
                case NodeKind13.Skip: {
                        if (TryApply(items, index, boxed)) { return; }
                        index++;
                        break;
                    }
                case NodeKind13.Line:
                case NodeKind13.Spacing:
                case NodeKind13.Penalty: {
                        // The index is not advanced, because RemoveAt shifts the next item into
                        // this position.
                        DisposeAndRemove(items, index, boxed);
                        break;
                    }
                case NodeKind13.Float:
                case NodeKind13.Footnote:
                case NodeKind13.Anchor:
                case NodeKind13.Insert:
                default: {
                        decompiler.WriteCallStatement("page-vertical turning");
                        break;
                    }
            }
        }
    }

    protected virtual void DisposeAndRemove(List<ResourceBase2> items, int index, bool boxed) {
        items[index].Dispose();
        items.RemoveAt(index);
    }

    /// <summary>
    /// Walks the items, accumulating height, and returns the index of the cheapest breakpoint for
    /// limit. An index equal to items.Count means the break falls at the end of the list. The
    /// break's offset is left in bestOffset, and maxSqueeze caps the trailing amount held back from
    /// the offset.
    /// </summary>
    protected int FindBreak(List<ResourceBase2> items, int limit, int maxSqueeze) {
        int index = 0;
        // State 0 marks a legal breakpoint, 1 an item whose amounts are added without a break, 2
        // an item that takes no part in accumulation, and 3 ends the walk.
        byte state;
        int squeeze;
        int penalty;
        int score;
        TextPlacement placement;
        RepeatNode2 repeat;
        int previous = 0;
        // 1073741823 serves as the infinite score throughout; any finite score replaces it.
        int lowestScore = 1073741823;

        breakMetrics = new TextMetrics();
        squeeze = 0;
        penalty = 0;
        int bestIndex = -1;

        while (true) {
            state = 0;

            // The end of the list acts as a forced break with penalty -10000. This always sets
            // state 3, so items[index] is never read past the end.
            if (index >= items.Count) { penalty = -10000; } else {
                switch (items[index].GetCategory()) {
                    case NodeKind13.Block:
                    case NodeKind13.Page:
                    case NodeKind13.Container: {
                            var node = (BaseNode)items[index];
                            // The offset gains the amount held from before plus this block's
                            // Start, and the block's Length is held in squeeze. That held Length
                            // reaches the result only through a later item or through bestOffset.
                            SetBreakOffset(GetBreakOffset() + (squeeze + node.Start));
                            squeeze = node.Length;
                            state = 2;
                            break;
                        }
                    case NodeKind13.Skip: { state = 2; break; }
                    case NodeKind13.Line: {
                            // A Line item is a breakpoint only when the item before it reports
                            // IsCompact. At index 0, previous is also 0, so the item is tested
                            // against itself.
                            if (items[previous].IsCompact()) { penalty = 0; }
                            else { state = 1; }
                            break;
                        }
                    case NodeKind13.Spacing: {
                            // Spacing is a breakpoint only when a Line follows it. At the end of
                            // the list the lookahead counts as Penalty, so it is not a breakpoint
                            // there.
                            NodeKind13 next = index + 1 == items.Count ? NodeKind13.Penalty : items[index + 1].GetCategory();
                            if (next == NodeKind13.Line) { penalty = 0; }
                            else { state = 1; }
                            break;
                        }
                    case NodeKind13.Penalty: {
                            penalty = ((ChildSelector2)items[index]).index;
                            break;
                        }
                    case NodeKind13.Column:
                    case NodeKind13.Marker: { state = 2; break; }
                    default: {
                            decompiler.WriteCallStatement("BreakingState");
                            break;
                        }
                }
            }

            // Penalties of 10000 or more are never candidates.
            if (state == 0 && penalty < 10000) {
                score = 0;

                // When short of the limit, the score is 0 if any of keys 3 to 5 is nonzero;
                // otherwise it is ComputeScale of the gap against key 2. When past the limit, the
                // score is infinite if the excess exceeds key 6; otherwise it is ComputeScale of
                // the excess against key 6.
                if (GetBreakOffset() < limit) {
                    score = breakMetrics.Get(3) != 0 || breakMetrics.Get(4) != 0 || breakMetrics.Get(5) != 0
                        ? 0 : FixedPointMath.ComputeScale(limit - GetBreakOffset(), breakMetrics.Get(2));
                }
                else {
                    score = GetBreakOffset() - limit > breakMetrics.Get(6) ? 1073741823 : FixedPointMath.ComputeScale(GetBreakOffset() - limit, breakMetrics.Get(6));
                }

                if (score < 1073741823) {
                    // A forced penalty (-10000 or less) becomes the score by itself, a score under
                    // 10000 adds the penalty, and anything else is capped at 100000. Example:
                    // score 40 with penalty 150 gives 190.
                    score = penalty <= -10000 ? penalty : score < 10000 ? score + penalty : 100000;
                }

                // Using <= lets a later breakpoint with an equal score replace an earlier one.
                if (score <= lowestScore) {
                    bestIndex = index;
                    lowestScore = score;
                    bestOffset = GetBreakOffset() + squeeze;
                }

                // The walk stops at an infinitely bad or forced break, since nothing after it can
                // be chosen.
                if (score == 1073741823 || penalty == -10000) {
                    state = 3;
                }
            }

            // Only items whose category lies between Line and Spacing in the enumeration go on to
            // accumulate; other candidates, such as penalties, are treated as state 2.
            if (state == 0 && ((int)items[index].GetCategory() < (int)NodeKind13.Line || (int)items[index].GetCategory() > (int)NodeKind13.Spacing)) {
                state = 2;
            }

            if (state < 2) {
                // Spacing adds the held amount plus its Indent to the offset.
                if (items[index] is LeadingSpacing) { SetBreakOffset(GetBreakOffset() + (squeeze + ((LeadingSpacing)items[index]).Indent)); }
                else {
                    repeat = (RepeatNode2)items[index];
                    placement = repeat.operand;

                    // horizontal.size is summed under key 2 plus its side, and vertical.size under
                    // key 6.
                    breakMetrics.Add((byte)(2 + (int)placement.horizontal.side), placement.horizontal.size);
                    breakMetrics.Add(6, placement.vertical.size);

                    // When the vertical side is set with a nonzero size, this is reported, and the
                    // node's operand is replaced by one with BorderSpec.None that keeps the offset
                    // and both sizes.
                    if ((int)placement.vertical.side != 0 && placement.vertical.size != 0) {
                        decompiler.BeginStatement("Using of fragmentable header - min: ");
                        decompiler.AddLine("margin: ", true).AddLine("border: ", false).AddLine("padding: ", false).AddLine("total: ", false);
                        decompiler.FinishStatement();

                        repeat.operand = new TextPlacement(placement.offset, placement.horizontal.size, placement.horizontal.side, placement.vertical.size, BorderSpec.None);
                    }

                    // Adds the held amount plus the operand offset, which is read after any
                    // replacement.
                    breakMetrics.Add(1, squeeze + repeat.operand.offset);
                }

                squeeze = 0;
            }

            if (state == 3) {
                break;
            }

            // The held amount is capped at maxSqueeze, and the excess goes into the offset:
            // squeeze 12 with max 5 adds 7 and keeps 5.
            if (squeeze > maxSqueeze) {
                SetBreakOffset(GetBreakOffset() + (squeeze - maxSqueeze));
                squeeze = maxSqueeze;
            }

            previous = index;
            index++;
        }

        return bestIndex;
    }

    /// <summary>
    /// Splits the column box at columnIndex to fit height. The children from the break on are
    /// cleaned and stored back as the column's box, or null if nothing is left. The children before
    /// the break are returned fitted to height. Returns null when CheckBox refuses the box.
    /// </summary>
    internal virtual TagWriterElement BreakLine(int columnIndex, int height) {
        var node = decompiler.GetColumn(columnIndex);

        // Clears group three and four so that TrimMarks records the first and last marks of this
        // split only.
        ResetCurrent();

        if (CheckBox(node)) {
            return null;
        }
        else {
            int breakIndex = FindBreak(node.GetChildren(), height, decompiler.GetLimitSlot07());
            // GetRange copies the tail before TrimMarks cuts the child list down to the first
            // breakIndex items.
            var rest = node.GetChildren().GetRange(breakIndex, node.GetChildren().Count - breakIndex);

            TrimMarks(node, breakIndex);

            ProcessItems(rest, false);

            decompiler.SetColumn(columnIndex, rest.Count == 0 ? null : (StyledElement2)adjuster.Fit(rest, 0, true));

            return adjuster.FitWithinLimit(node.GetChildren(), height, false, decompiler.GetLimitSlot07());
        }
    }

    /// <summary>
    /// Clears group three and four, but only when group three is set.
    /// </summary>
    protected virtual void ResetCurrent() {
        if (context.GetGroupThree() == null) { return; }

        context.SetGroupThree(null);
        context.SetGroupFour(null);
    }

    /// <summary>
    /// Returns true, meaning refuse, for null; returns false for a Page node. Any other category is
    /// reported and refused.
    /// </summary>
    protected bool CheckBox(BaseNode node) {
        if (node == null) { return true; }
        if (node.GetCategory() == NodeKind13.Page) { return false; }

        decompiler.BeginStatement(string.Empty).AppendText("Page.Break - page content has been saved and NULL page is returned by user core code to stop page breaking and regression.").Append(StringDecoder2.DecodeString(1579636092)).AppendText(StringDecoder2.DecodeString(1579635980));
        decompiler.AddLine("page", true).AddLine("activated to rebreak another page.", false);
        decompiler.FinishStatement();
        return true;
    }

    /// <summary>
    /// Applies each Marker among the first count children, then keeps only those children. count
    /// must not exceed the number of children.
    /// </summary>
    protected void TrimMarks(BaseNode node, int count) {
        for (int i = 0; i < count; i++) {
            if (node.GetChildren()[i].GetCategory() != NodeKind13.Marker) { continue; }

            ApplyItemAt(node, i);
        }

        node.SetChildren(node.GetChildren().GetRange(0, count));
    }

    /// <summary>
    /// The first marker sets both group three and four, and later markers set only four. Three
    /// therefore holds the first mark and four the last.
    /// </summary>
    protected virtual void ApplyItemAt(BaseNode node, int index) {
        SerializedIndexList list = (SerializedIndexList)node.GetChildren()[index];
        if (context.GetGroupThree() == null) {
            context.SetGroupThree(list.GetIndexes());
            context.SetGroupFour(context.GetGroupThree());
        }
        else {
            context.SetGroupFour(list.GetIndexes());
        }
    }

    #region ------------- Debug Routines --------------------------------
    /// <summary>
    /// Writes the value under key only when it is nonzero.
    /// </summary>
    private void TraceValue(byte key, string label) {
        if (measureState.Get(key) == 0) { return; }

        decompiler.GetWriter().Append(StringDecoder2.DecodeString(1579636218)).AppendValue(measureState.Get(key)).Append(label);
    }

    private void TraceState() {
        decompiler.GetWriter().AppendValue(GetUsedHeight()); TraceValue(2, "(o,p,pl,pp)");
        TraceValue(3, "(b,bl,bt,bp)"); TraceValue(4, "(m,ml,mt,mp)"); TraceValue(5, "(d,dl,dt,dp)");
        if (GetStretch() != 0) { decompiler.GetWriter().Append("(s = reform, e=endWidth)").AppendValue(GetStretch()); }
    }
    #endregion

    /// <summary>
    /// Starts a new page measurement. Replacing measureState resets used height, the accumulated
    /// amounts and pending space to zero. Available height comes from limit slot 05 and the reserve
    /// from limit slot 06, and bestScore is set to infinite so the first candidate always
    /// qualifies.
    /// </summary>
    private void BeginMode(LayoutMode value) {
        mode = value;
        measureState = new TaggedValueStore();
        SetAvailableHeight(decompiler.GetLimitSlot05());
        columnReserve = decompiler.GetLimitSlot06();
        SetPendingSpace(0);
        bestScore = 1073741823;

        if (decompiler.IsTracing() && decompiler.GetCounterSlot34() > 0) {
            decompiler.BeginIndent();
            decompiler.GetWriter().BeginLine("Margins debug: breakableHeight=").AppendValue(GetAvailableHeight()).Append("; ReflowedContentWidth=").AppendValue(columnReserve);
            decompiler.EndIndent(false);
        }
    }

    /// <summary>
    /// Clears per-page flags. Apart from pending space, measureState is left alone, and so are
    /// bestItem and runningWidth. With createList false, placedItems is null until the caller
    /// assigns a list, as CommitBreak does.
    /// </summary>
    internal void Reset(bool createList) {
        mode = LayoutMode.None;
        placedItems = createList ? new List<ResourceBase2>() : null;
        currentGlue = TextPlacement.Empty;
        pendingPenalty = 0;
        pendingKern = 0;
        lineKind = -1;
        SetPendingSpace(0);
        columnReserve = 0;
    }

    /// <summary>
    /// Moves items from the queue head to the page one at a time. Each item gets an action code: 5
    /// evaluate it as a breakpoint, 4 an item was inserted ahead of it, 3 add its amounts then
    /// place it, 2 place it, 1 discard it, 0 handled. It runs until the queue is empty. It stops
    /// early when the pending flag is set, or when a lone Spacing item has nothing after it.
    /// </summary>
    internal void ProcessQueue() {
        ResourceBase2 item;
        int stateIndex;
        byte action;
        TextPlacement placement;
        StyleState2 column;
        byte columnId;
        int scale;
        int penalty;
        ResourceBase2 breakItem;
        int score;
        ParseState2 state;
        TextPlacement columnPlacement;
        int available;
        int result;
        BaseNode node;
        RepeatNode2 repeat;
        int columnLimit;
        BaseNode columnNode;
        int height;
        int breakIndex;

        if (sourceItems.Count == 0 || context.GetFlagPending()) { return; }

        while (true) {
            penalty = 0;
            item = sourceItems[0];
            pendingPenalty = 0;
            pendingKern = 0;
            lineKind = (int)item.GetCategory() + 1;

            switch (item.GetCategory()) {
                case NodeKind13.Line: currentGlue = ((RepeatNode2)item).operand; break;
                case NodeKind13.Penalty: currentGlue = TextPlacement.Empty; pendingPenalty = ((ChildSelector2)item).index; break;
                case NodeKind13.Spacing: currentGlue = TextPlacement.Empty; pendingKern = ((LeadingSpacing)item).Indent; break;
                default: currentGlue = TextPlacement.Empty; break;
            }

            action = 5;

            switch (item.GetCategory()) {
                case NodeKind13.Block:
                case NodeKind13.Page:
                case NodeKind13.Container: {
                        node = (BaseNode)item;

                        // In modes below value 2, a block with no parent node first gets a
                        // RepeatNode2 from request slot 10 placed ahead of it. Action 4 leaves
                        // both in the queue, so the inserted item is handled on the next pass. Its
                        // offset is floored at zero as in ProcessItems.
                        if ((int)mode < 2 && node.GetParentNode() == null) {
                            if (mode == LayoutMode.None) { BeginMode(LayoutMode.Blocks); } else { mode = LayoutMode.Blocks; }

                            repeat = RepeatNode2.CreateWithoutCapture(decompiler.GetRequestSlot10(), TokenType.Option9);
                            repeat.operand.offset = repeat.operand.offset > node.Start ? repeat.operand.offset - node.Start : 0;
                            sourceItems.Insert(0, repeat); action = 4;
                        }
                        else {
                            // Used height gains the pending space plus the block's Start, and the
                            // block's Length becomes the new pending space.
                            SetUsedHeight(GetUsedHeight() + (GetPendingSpace() + node.Start));
                            SetPendingSpace(node.Length); action = 2;
                        }

                        break;
                    }
                case NodeKind13.Skip: { action = 2; break; }
                case NodeKind13.Line: {
                        // Below mode 2 a Line item is discarded. Otherwise it is a breakpoint only
                        // if the last placed item is compact; if not, it is accumulated as action
                        // 3.
                        if ((int)mode < 2) { action = 1; }
                        else {
                            if (placedItems.Count == 0 || !placedItems[placedItems.Count - 1].IsCompact()) { action = 3; }
                            else { penalty = 0; }
                        }

                        break;
                    }
                case NodeKind13.Spacing: {
                        // A lone Spacing item stays queued and the method returns, because whether
                        // it is a breakpoint depends on what follows it.
                        if ((int)mode < 2) { action = 1; } else if (sourceItems.Count == 1) { return; }
                        else if (!(sourceItems[1] is RepeatNode2)) { action = 3; } else { penalty = 0; }
                        break;
                    }
                case NodeKind13.Penalty: {
                        if ((int)mode < 2) { action = 1; } else { penalty = ((ChildSelector2)item).index; }
                        break;
                    }
                case NodeKind13.Marker: { action = 2; break; }
                // Column items reserve height for their column id. An item that fits whole is
                // added, otherwise it is split with FindBreak, and the first split marks the id
                // Broken for the rest of the page.
                case NodeKind13.Column: {
                        if (mode == LayoutMode.None) { BeginMode(LayoutMode.Columns); }

                        column = (StyleState2)item;
                        columnId = column.GetFlags();
                        stateIndex = -1;
                        // Finds the last state whose id is not greater than columnId. Because the
                        // list is ascending, a new state is inserted right after that one.
                        while (stateIndex + 1 < columnStates.Count && !(columnId < columnStates[stateIndex + 1].GetColorDepth())) { stateIndex++; }
                        scale = decompiler.GetColumnScale(columnId);
                        columnLimit = decompiler.GetColumnLimit(columnId);

                        bool overflow = false;
                        int remainder = 0;

                        // For the first item of this id on the page, the existing box height
                        // (Start + Length, or 0) is scaled and taken from available height,
                        // together with the placement offset. The placement's amounts are also
                        // added to measureState.
                        if (stateIndex == -1 || !(columnStates[stateIndex].GetColorDepth() == columnId)) {
                            state = new ParseState2();
                            columnStates.Insert(stateIndex + 1, state); stateIndex++;
                            state.SetColorDepth(columnId);
                            state.SetColorSpace(ColorSpaceData.Open);
                            decompiler.EmitByteIfNeeded(columnId);
                            columnNode = decompiler.GetColumn((int)columnId);
                            state.SetBufferLength(columnNode == null ? 0 : columnNode.Start + columnNode.Length);

                            available = scale == 1000 ? state.GetBufferLength() : FixedPointMath.DivRemChecked(state.GetBufferLength(), 1000, ref overflow, ref remainder) * scale;

                            columnPlacement = decompiler.GetColumnPlacement(columnId);
                            SetAvailableHeight(GetAvailableHeight() - (available + columnPlacement.offset));

                            measureState.Add((byte)(2 + (int)columnPlacement.horizontal.side), columnPlacement.horizontal.size);
                            SetStretch(GetStretch() + columnPlacement.vertical.size);

                            if ((int)columnPlacement.vertical.side != 0 && columnPlacement.vertical.size != 0) {
                                decompiler.BeginStatement("TableBorderBoxReflow").AppendText("(index:").AppendNumber(columnId);
                                decompiler.AddLine("), Columns: ", true).AddLine("Row: ", false).AddLine("total: ", false);
                                decompiler.FinishStatement();
                            }
                        }

                        // Once this id is split, later items of the id are not measured; their
                        // GetCount goes into runningWidth instead.
                        if (stateIndex == -1 || columnStates[stateIndex].GetColorSpace() == ColorSpaceData.Broken) { runningWidth += column.GetCount(); }
                        else {
                            // The latest column item of this id, which a best break snapshots for
                            // CommitBreak.
                            columnStates[stateIndex].SetSecondaryCurve(column);
                            // Free height plus key 6. Example: 500 - 300 - 20 + 10 = 190.
                            int remaining = GetAvailableHeight() - GetUsedHeight() - GetPendingSpace() + GetStretch();

                            height = scale == 1000 ? column.GetOffsetX() : FixedPointMath.DivRemChecked(column.GetOffsetX(), 1000, ref overflow, ref remainder) * scale;

                            // The item fits whole when its scaled height is nonpositive or within
                            // remaining, and its unscaled height keeps the id's total within
                            // columnLimit.
                            if ((height <= 0 || height <= remaining) && !(column.GetOffsetX() + columnStates[stateIndex].GetBufferLength() > columnLimit)) {
                                SetAvailableHeight(GetAvailableHeight() - height);
                                ParseState2 current = columnStates[stateIndex];
                                current.SetBufferLength(current.GetBufferLength() + column.GetOffsetX());
                            }
                            else {
                                // The room is unbounded for a nonpositive scale. Otherwise it is
                                // the free height converted back to unscaled units (divided by
                                // scale, times 1000), then capped by what columnLimit still
                                // allows.
                                available = scale <= 0 ? 1073741823 : GetAvailableHeight() - GetUsedHeight() - GetPendingSpace();
                                if (scale > 0 && scale != 1000) { available = FixedPointMath.DivRemChecked(available, scale, ref overflow, ref remainder) * 1000; }
                                if (available > columnLimit - columnStates[stateIndex].GetBufferLength()) { available = columnLimit - columnStates[stateIndex].GetBufferLength(); }

                                breakIndex = FindBreak(column.GetChildren(), available, column.GetOffsetY());
                                // breakItem is null when the break falls at the end of the
                                // children.
                                breakItem = breakIndex == -1 || breakIndex >= column.GetChildren().Count ? null : column.GetChildren()[breakIndex];

                                ParseState2 target = columnStates[stateIndex];
                                target.SetBufferLength(target.GetBufferLength() + bestOffset);

                                if (decompiler.IsTracing() && decompiler.GetCounterSlot34() > 0) {
                                    decompiler.BeginIndent();
                                    decompiler.GetWriter().BeginLine("SplittingVars(index)=").AppendNumber(columnId).Append(";resultMaxHeight=").AppendValue(available).AppendChar(',').AppendValue(bestOffset).Append(StringDecoder2.DecodeString(1579635849));
                                    if (breakItem == null) {
                                        decompiler.GetWriter().AppendNumber(-10000);
                                    } else if (breakItem is ChildSelector2) {
                                        decompiler.GetWriter().AppendNumber(((ChildSelector2)breakItem).index);
                                    } else {
                                        decompiler.GetWriter().AppendChar('0');
                                    }
                                    decompiler.EndIndent(false);
                                }

                                // Buffer length grew by the unscaled offset; available height
                                // shrinks by the scaled one.
                                if (scale != 1000) { bestOffset = FixedPointMath.DivRemChecked(bestOffset, 1000, ref overflow, ref remainder) * scale; }
                                SetAvailableHeight(GetAvailableHeight() - bestOffset);

                                columnStates[stateIndex].SetColorSpace(ColorSpaceData.Broken);
                                columnStates[stateIndex].SetPrimaryCurve(breakItem);
                                columnStates[stateIndex].SetPrimaryPoints(column);

                                // A break at the end adds -10000 to runningWidth, a penalty break
                                // adds its value, and other break items add nothing.
                                if (breakItem == null) { runningWidth += -10000; }
                                else if (breakItem is ChildSelector2) { runningWidth += ((ChildSelector2)breakItem).index; }
                            }
                        }

                        action = 2;
                        break;
                    }
                default: {
                        decompiler.WriteCallStatement("ElementType");
                        break;
                    }
            }

            if (action == 5) {
                if (penalty < 10000) {
                    if (GetUsedHeight() < GetAvailableHeight()) {
                        score = measureState.Get(3) != 0 || measureState.Get(4) != 0 || measureState.Get(5) != 0
                            ? 0 : FixedPointMath.ComputeScale(GetAvailableHeight() - GetUsedHeight(), measureState.Get(2));
                    }
                    else {
                        // When over the available height, the result is infinite if the excess
                        // exceeds key 6; otherwise it is scaled against key 6.
                        score = GetUsedHeight() - GetAvailableHeight() > GetStretch() ? 1073741823 : FixedPointMath.ComputeScale(GetUsedHeight() - GetAvailableHeight(), GetStretch());
                    }

                    // An infinite score stays infinite, a forced penalty stands alone, a score
                    // under 10000 adds the penalty and runningWidth, and anything else is capped
                    // at 100000. Example: score 30, penalty 50, runningWidth 2 gives 82.
                    result = score >= 1073741823 ? score : penalty <= -10000 ? penalty : score < 10000 ? score + penalty + runningWidth : 100000;
                    if (runningWidth >= 10000) { result = 1073741823; }

                    if (decompiler.IsTracing() && decompiler.GetCounterSlot34() > 0) { TraceScore(score, result, penalty); }

                    // Using <= makes the latest of equal results win. Each column state snapshots
                    // its latest item, so CommitBreak knows which column items come before this
                    // break.
                    if (result <= bestScore) {
                        bestItem = item; bestHeight = GetAvailableHeight(); bestScore = result;

                        foreach (ParseState2 columnState in columnStates) { columnState.SetSecondaryPoints((StyleState2)columnState.GetSecondaryCurve()); }
                    }

                    // The current item is still at the queue head, so after CommitBreak it is
                    // evaluated again against the new page. Setting action 0 keeps it from being
                    // placed or removed on this pass.
                    if (result == 1073741823 || !(penalty > -10000)) {
                        CommitBreak(item);

                        if (context.GetFlagPending()) { break; }
                        action = 0;
                    }
                }

                // Non-glue items that were evaluated as breakpoints, such as penalties, are simply
                // placed.
                if (action == 5 && ((int)item.GetCategory() < (int)NodeKind13.Line || (int)item.GetCategory() > (int)NodeKind13.Spacing)) { action = 2; }
            }

            if (action != 4) {
                if (action >= 3) {
                    if (item is LeadingSpacing) { SetUsedHeight(GetUsedHeight() + (GetPendingSpace() + ((LeadingSpacing)item).Indent)); }
                    else {
                        placement = ((RepeatNode2)item).operand;

                        measureState.Add((byte)(2 + (int)placement.horizontal.side), placement.horizontal.size);
                        SetStretch(GetStretch() + placement.vertical.size);

                        // The placement is reported, then replaced by a copy with BorderSpec.None,
                        // and the old placement is Reset.
                        if ((int)placement.vertical.side != 0 && placement.vertical.size != 0) {
                            decompiler.BeginStatement("Minimal table header");
                            decompiler.AddLine("heights: ", true).AddLine("margin: ", false).AddLine("border: ", false).AddLine("total: ", false);
                            decompiler.FinishStatement();

                            var replacement = new TextPlacement(placement.offset, placement.horizontal.size, placement.horizontal.side, placement.vertical.size, BorderSpec.None);
                            placement.Reset(); placement = replacement; ((RepeatNode2)item).operand = placement;
                        }

                        SetUsedHeight(GetUsedHeight() + (GetPendingSpace() + placement.offset));
                    }

                    SetPendingSpace(0);
                }

                if (action >= 2) {
                    // Pending space above columnReserve moves into used height: pending 12 with
                    // reserve 5 adds 7 and keeps 5.
                    if (GetPendingSpace() > columnReserve) {
                        SetUsedHeight(GetUsedHeight() + (GetPendingSpace() - columnReserve));
                        SetPendingSpace(columnReserve);
                    }

                    // Setting action 0 skips the discard step below for a placed item.
                    placedItems.Add(item); sourceItems.RemoveAt(0); action = 0;
                }

                if (action >= 1) {
                    sourceItems.RemoveAt(0);
                    DisposeItem(item);
                }
            }

            if (sourceItems.Count <= 0) { break; }
        }
    }

    protected virtual void DisposeItem(ResourceBase2 item) {
        item.Dispose();
    }

    /// <summary>
    /// Writes '*' for an infinite score or result, and '#' when the result would become the best.
    /// </summary>
    private void TraceScore(int score, int result, int penalty) {
        decompiler.BeginIndent();
        decompiler.GetWriter().BeginLine('%').Append("ConstVars");
        TraceState();
        decompiler.GetWriter().Append("; breakableHeight=").AppendValue(GetAvailableHeight()).Append("; rw,h,cresult=");

        if (score == 1073741823) { decompiler.GetWriter().AppendChar('*'); }
        else { decompiler.GetWriter().AppendNumber(score); }

        decompiler.GetWriter().Append(StringDecoder2.DecodeString(1579635849)).AppendNumber(penalty).Append("; resul,regulator=");

        if (result == 1073741823) { decompiler.GetWriter().AppendChar('*'); }
        else { decompiler.GetWriter().AppendNumber(result); }

        if (result <= bestScore) { decompiler.GetWriter().AppendChar('#'); }

        decompiler.EndIndent(false);
    }

    /// <summary>
    /// Cuts the page at bestItem and requires placedItems to be non-empty. Column items before the
    /// cut are merged into their column boxes or carried over, markers update the mark groups, and
    /// items from bestItem on return to the queue head. The rest is fitted into column slot 255 and
    /// emitted.
    /// </summary>
    private void CommitBreak(ResourceBase2 item) {
        var bestSelector = bestItem as ChildSelector2;
        // Records the best penalty, or 10000 when the best item is not a penalty. That penalty is
        // then set to 10000, which removes it as a candidate, since only penalties below 10000
        // qualify.
        decompiler.SetValue(NamedValue3.Option39, bestSelector != null ? bestSelector.index : 10000, true);

        if (bestSelector != null) {
            bestSelector.index = 10000;
        }

        ResetContext();

        // When the triggering item is itself the best, the walk below runs over all placed items,
        // and that item stays queued.
        if ((object)item == (object)bestItem) { bestItem = null; }

        if (decompiler.GetColumn(255) != null) {
            decompiler.BeginStatement(string.Empty).AppendText(StringDecoder2.DecodeString(1580411663)).Append(StringDecoder2.DecodeString(1579636624));
            decompiler.AddLine("Columns", true).AddLine("remaining.", false);

            decompiler.EmitByteLine(255);
        }

        // runningWidth restarts here and then counts the column items carried to the next page.
        runningWidth = 0;
        // Saved because splitting a column changes request slot 11 before ProcessItems runs.
        var savedRequest = decompiler.GetRequestSlot11();

        if (decompiler.GetCounterSlot57() <= 0) {
            // Each state holding a snapshot gets its column box, created if missing, and collects
            // into that box's child list.
            foreach (ParseState2 columnState in columnStates) {
                if (columnState.GetSecondaryPoints() == null) { continue; }

                var id = columnState.GetColorDepth();
                decompiler.EmitByteIfNeeded(id);
                var content = decompiler.GetColumn((int)id);

                if (content == null) {
                    content = StyledElement2.Create();
                    decompiler.SetColumn((int)id, content);
                }
                columnState.SetCurveList(content.GetChildren());
            }
        }

        var pushed = new List<ResourceBase2>();

        int previous = -1;
        int index = previous + 1;
        var current = placedItems[index];

        while ((object)current != (object)bestItem) {
            if (current.GetCategory() == NodeKind13.Column) {
                if (decompiler.GetCounterSlot57() <= 0) {
                    var column = (StyleState2)current;
                    int stateIndex;
                    for (stateIndex = 0; stateIndex < columnStates.Count && !(columnStates[stateIndex].GetColorDepth() == column.GetFlags()); stateIndex++) { }

                    // A state with no snapshot left sends this column item to the next page. This
                    // happens when there was none at the best break or when it was already
                    // consumed.
                    bool push = columnStates[stateIndex].GetSecondaryPoints() == null;

                    if (!push) {
                        var layout = columnStates[stateIndex].GetCurveList();
                        layout.AddRange(column.GetChildren());

                        if ((object)columnStates[stateIndex].GetSecondaryPoints() == (object)column) {
                            if (columnStates[stateIndex].GetColorSpace() == ColorSpaceData.Broken && (object)columnStates[stateIndex].GetPrimaryPoints() == (object)column && columnStates[stateIndex].GetPrimaryCurve() != null) {
                                int cut;
                                // Finds the split's break item in the merged list; everything from
                                // that item on is taken off the box and becomes the carried
                                // remainder.
                                for (cut = -1; cut < layout.Count - 1 && !((object)layout[cut + 1] == (object)columnStates[stateIndex].GetPrimaryCurve()); cut++) { }
                                List<ResourceBase2> remainder = layout.GetRange(cut + 1, layout.Count - cut - 1);

                                layout.RemoveRange(cut + 1, layout.Count - cut - 1);

                                // ProcessItems builds its inserted item from request slot 11, so
                                // the slot is set to this column's payload.
                                decompiler.SetRequestSlot11(column.GetPayload());
                                column.SetChildren(remainder);

                                ProcessItems(column.GetChildren(), false);

                                // The fitted box is only used to measure the carried remainder,
                                // with OffsetX set to Start + Length, and is disposed right after.
                                if (column.GetChildren().Count > 0) {
                                    var fitted = adjuster.Fit(column.GetChildren(), 0, true);
                                    column.SetOffsetX(fitted.Start + fitted.Length);
                                    fitted.Dispose();
                                    push = true;
                                }
                            }

                            // Clearing the snapshot makes later items of this id be carried over.
                            columnStates[stateIndex].SetSecondaryPoints(null);

                            var id = columnStates[stateIndex].GetColorDepth();
                            var previousContent = decompiler.GetColumn((int)id);
                            decompiler.SetColumn((int)id, (StyledElement2)adjuster.Fit(previousContent.GetChildren(), 0, true));
                            previousContent.Dispose();
                        }
                        else { columnStates[stateIndex].SetCurveList(layout); }
                    }

                    placedItems.RemoveAt(index);

                    if (push) { pushed.Add(column); runningWidth++; }
                    else { column.Dispose(); }

                    // Resetting index to previous makes the increment revisit the position the
                    // removal emptied.
                    index = previous;
                }
            }
            else if (current.GetCategory() == NodeKind13.Marker) {
                ApplyItem((SerializedIndexList)current);
            }

            previous = index;
            index++;
            current = index < placedItems.Count ? placedItems[index] : null;
        }

        decompiler.SetRequestSlot11(savedRequest);

        // When bestItem was found, it and everything after it go back to the queue head in their
        // order.
        if (current != null) {
            sourceItems.InsertRange(0, placedItems.GetRange(index, placedItems.Count - index));
            placedItems.RemoveRange(index, placedItems.Count - index);
        }

        // While the page is fitted to bestHeight, counter slot 28 is set to 10000 and limit slot
        // 10 to infinite; both are restored after.
        var savedCounter = decompiler.GetCounterSlot28();
        decompiler.SetCounterSlot28(10000);
        var savedLimit = decompiler.GetLimitSlot10();
        decompiler.SetLimitSlot10(1073741823);
        decompiler.SetColumn(255, (StyledElement2)adjuster.FitWithinLimit(placedItems, bestHeight, false, columnReserve));
        decompiler.SetCounterSlot28(savedCounter); decompiler.SetLimitSlot10(savedLimit);

        // The page list becomes the carried column items.
        Reset(false); placedItems = pushed;

        foreach (ParseState2 columnState in columnStates) {
            columnState.Reset();
        }
        columnStates.Clear();

        RestoreMark();

        // With list slot 01 set and the counter value below counter slot 44, the document restarts
        // and nothing is emitted. At or above that value, a report is written and emitting goes
        // on.
        if (decompiler.GetListSlot01() != null) {
            if (decompiler.GetCounterValue() >= decompiler.GetCounterSlot44()) {
                decompiler.BeginStatement("HTML pageBreak - reduction of iterations ").AppendNumber(decompiler.GetCounterValue()).Append(" to the ");
                decompiler.AddLine("number ", true).AddLine("of existing (breakableCount); internal error or ", false).AddLine("Total_Breaking_Iterations ", false);
                decompiler.FinishStatement();
            }
            else {
                context.StartDocument();
                return;
            }
        }

        // Carried column items are queued ahead of all other input.
        if (placedItems.Count > 0) {
            sourceItems.InsertRange(0, placedItems); placedItems.Clear();
        }

        Reset(true);

        if (binder != null) { binder.Emit(decompiler.GetColumn(255)); }

        decompiler.SetColumn(255, null);
    }

    /// <summary>
    /// Moves the previous page's last mark into group zero and clears group one before this page's
    /// markers are applied.
    /// </summary>
    protected virtual void ResetContext() {
        if (context.GetGroupTwo() == null) { return; }

        context.SetGroupZero(context.GetGroupTwo());

        context.SetGroupOne(null);
    }

    /// <summary>
    /// Group one keeps the first mark of the page and group two the last.
    /// </summary>
    protected virtual void ApplyItem(SerializedIndexList list) {
        if (context.GetGroupOne() == null) {
            context.SetGroupOne(list.GetIndexes());
        }
        context.SetGroupTwo(list.GetIndexes());
    }

    /// <summary>
    /// A page with no markers inherits group zero as its first mark.
    /// </summary>
    protected virtual void RestoreMark() {
        if (context.GetGroupZero() != null && context.GetGroupOne() == null) {
            context.SetGroupOne(context.GetGroupZero());
        }
    }

    /// <summary>
    /// Finishes the current frame. It reads any remaining tokens, unwinds and ends the scope, emits
    /// any leftover slot 255, queues the pending block's elements and the placed items ahead of the
    /// input, pops the frame and runs the queue again.
    /// </summary>
    internal void Finish() {
        if (decompiler.GetFrameLimit() < decompiler.GetFrameEnd() || decompiler.GetFrameKind() != ActionCode.Exit && decompiler.GetFrameKind() != ActionCode.Stop) {
            decompiler.BeginStatement("FloatElementsProcessor");
            decompiler.AddLine("{[1-ColumnWidth] replaced by ", true).AddLine("FS.CharacteristicDimension(TargetRectangle)@i.e. 'ColumnWidth-PageMargin'} should be performed now", false);
            decompiler.FinishStatement();

            // The do-while reads at least one token, even when only the frame-kind test triggered.
            do {
                context.ReadToken();
            }
            while (decompiler.GetFrameLimit() < decompiler.GetFrameEnd());
        }

        decompiler.Unwind();
        context.FlushExpression();
        decompiler.EndScope();
        context.SetFlagPending(false);

        runningWidth = 0;

        if (decompiler.GetColumn(255) != null) {
            decompiler.BeginStatement("OutOfPage column reset; index=255").AppendText(StringDecoder2.DecodeString(1580411663)).AppendNumber(255);
            decompiler.AddLine(StringDecoder2.DecodeString(1579634780), true).AddLine(StringDecoder2.DecodeString(1579634702), false).AddLine(StringDecoder2.DecodeString(1579634721), false);

            decompiler.EmitByteLine(255);
        }

        // The pending block's elements follow the placed items, and both then go to the queue
        // head.
        if (context.pendingBlock.elements.Count > 0) {
            placedItems.AddRange(context.pendingBlock.elements);
        }

        if (placedItems.Count > 0) {
            sourceItems.InsertRange(0, placedItems); placedItems.Clear();
        }

        Reset(true);

        context.PopFrame();

        ProcessQueue();
    }

    /// <summary>
    /// MemberwiseClone copies the fields shallowly, so bestItem, bestScore, runningWidth and the
    /// breakMetrics reference carry over. columnStates and measureState get fresh objects, and
    /// Initialize rebinds the collaborators, re-points the queue and resets the page state with a
    /// new placedItems list.
    /// </summary>
    internal ParagraphLayout5 Clone(ExpressionParser4 context, ScriptDecompiler decompiler, FlowAdjuster adjuster, Binder binder) {
        var copy = (ParagraphLayout5)MemberwiseClone();
        copy.columnStates = new List<ParseState2>();
        copy.measureState = new TaggedValueStore();
        copy.Initialize(context, decompiler, adjuster, binder);
        return copy;
    }
}
