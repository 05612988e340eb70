/*
 * Holds a line-style operator (PathData2), a line-breaking scanner over grid items (LineLayout4)
 * and an exception carrying an optional symbol location. PathData2 parses text after a
 * two-character prefix into four coordinates, an optional kind and, for Tiled, two radii. Accept
 * then pushes a LineStyle2 into the graphics state, and ToString writes the same fields back out.
 * LineLayout4 keeps three LineState records (previous, current and next) and scans ahead one break
 * opportunity at a time. Callers alternate GetBreakClass, NextLine and CreateFragment to cut lines
 * against a position limit.
 */
using System.Text;
internal sealed class PathData2 : NumberFormatterBase {
    private float[] coordinates;
    private SaveMode kind;
    /// <summary>
    /// -1 marks a radius as unset; ToString appends both radii only when radiusX differs from -1.
    /// </summary>
    private float radiusX = -1f;
    private float radiusY = -1f;
    public PathData2() {
        Reset();
    }
    private void Reset() {
        // Only kind is reset here; coordinates stay null and the radii keep their -1 initial
        // values.
        kind = default;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKey() {
        return (StringDecoder2.GetString(1581197187));
    }
    public float[] GetCoordinates() {
        return (coordinates);
    }
    public void SetCoordinates(float[] value) {
        coordinates = value;
    }
    public SaveMode GetKind() {
        return (kind);
    }
    public void SetKind(SaveMode value) {
        kind = value;
    }
    public float GetRadiusX() {
        return (radiusX);
    }
    public void SetRadiusX(float value) {
        radiusX = value;
    }
    public float GetRadiusY() {
        return (radiusY);
    }
    public void SetRadiusY(float value) {
        radiusY = value;
    }
    public override int Parse(string text) {
        // Text of two characters or fewer leaves every field unchanged; otherwise the first two
        // characters are skipped before tokenizing.
        if (text.Length > 2) {
            var tokens = new Tokenizer(text.Substring(2), (StringDecoder2.GetString(1581196675)));
            // Four coordinates are read unconditionally before the optional kind and radii.
            coordinates = new float[4];
            for (var i = 0; i < 4; i++)
                coordinates[i] = float.Parse(tokens.NextToken(), NumberFormatterBase.NumberFormat);
            if (tokens.HasNext())
                kind = EnumLookup.Lookup(int.Parse(tokens.NextToken()));
            // Radii are read only when a kind token was present and resolved to Tiled; the two are
            // then read as a pair.
            if (tokens.HasNext() && kind.Equals(SaveMode.Tiled)) {
                radiusX = float.Parse(tokens.NextToken(), NumberFormatterBase.NumberFormat);
                radiusY = float.Parse(tokens.NextToken(), NumberFormatterBase.NumberFormat);
            }
        }
        // Returns 0 in every case.
        return (0);
    }
    public override void Accept(IGraphicsContext3 context) {
        // With no parsed coordinates, dashing is switched off instead of setting a style.
        if (coordinates == null) {
            context.GetGraphicsState().SetDashEnabled(false);
            return;
        }
        // The Tiled kind passes the radii through a separate setter; any other kind uses the
        // two-argument LineStyle2.
        if (kind.Equals(SaveMode.Tiled)) {
            context.GetGraphicsState().SetTiledLineStyle(new LineStyle2(coordinates, kind, radiusX, radiusY));
            return;
        }
        context.GetGraphicsState().SetLineStyle(new LineStyle2(coordinates, kind));
    }
    public override string ToString() {
        // Starts with the same string that GetKey returns.
        var builder = new StringBuilder(StringDecoder2.GetString(1581197187));
        if (coordinates != null) {
            foreach (float value in coordinates) {
                builder.Append(FormatNumber(value, null));
                builder.Append(',');
            }
            // Drops the comma after the last coordinate, then appends one before the kind. For
            // four coordinates and kind 0, the output is the four formatted numbers joined by
            // commas, then ",0", then the closing ';'.
            builder.Remove(builder.Length - 1, 1);
            builder.Append(',');
            builder.Append((int)kind);
            if (radiusX != -1) {
                builder.Append(',');
                builder.Append(FormatNumber(radiusX, null));
                builder.Append(',');
                builder.Append(FormatNumber(radiusY, null));
            }
        }
        builder.Append(';');
        return (builder.ToString());
    }
}
internal sealed partial class LineLayout4 {
    private GridLayout2 layout;
    private System.Collections.Generic.List<IGraphicsState2> items;
    private IQueue<IGraphicsState2> cursor;
    /// <summary>
    /// Set to startIndex plus the owner's span count minus one; IsLastIndex compares against it.
    /// </summary>
    private int lastIndex;
    private int trailingSpace;
    private int contentWidth;
    private int breakOffset;
    private int firstLead;
    private int nextLead;
    private int firstTrail;
    private int nextTrail;
    private int leadMargin;
    private int lineMargin;
    private int trailMargin;
    private int lineTrailMargin;
    private bool lastRow;
    private AlignmentKind alignment;
    private int lineCount;
    private LineState previous;
    private LineState current;
    private LineState next;
    internal LineLayout4(GridLayout2 grid, TagGroup group, int startIndex, int indent, ChartBarPanel panel) {
        layout = grid;
        var style = grid.GetOwner().GetStyleSpec();
        var cell = grid.GetNavigator();
        // Lead and trail sizes for the first line (false) and later lines (true) are combined
        // below with grid extents into the margins that begin positions include.
        firstLead = style.SizedKindZero(false, cell);
        nextLead = style.SizedKindZero(true, cell);
        firstTrail = style.SizedKindOne(false, cell);
        nextTrail = style.SizedKindOne(true, cell);
        leadMargin = firstLead + grid.ComputeRensaViotent(0, 0);
        lineMargin = nextLead + grid.ComputeRensaViotent(0, 2);
        trailMargin = firstTrail + grid.ComputeTrailingExtent(0);
        lineTrailMargin = nextTrail + grid.ComputeRowExtent(0, 2);
        items = grid.GetItems();
        // Padding is inserted before the cursor is built, so the cursor walks the padded list.
        InsertPadding(grid.GetOwner().GetGrid().GetSpan(panel), group.GetTail());
        cursor = new ListCursor3<IGraphicsState2>(items);
        breakOffset = -1;
        // Indent plus the total width of all items; trailingSpace starts as that total minus the
        // indent, which is the item widths alone.
        contentWidth = indent + ElementScanner.SumAllShallow(items);
        lastIndex = startIndex + grid.GetOwner().GetSpanCount() - 1;
        alignment = AlignmentKind.Default;
        trailingSpace = contentWidth - indent;
        // next starts at the indent with endIndex -1. The first scan result is copied into
        // current, and a second scan pre-fetches next unless the first line already reached the
        // last item.
        next = new LineState(indent);
        previous = new LineState(next);
        ScanNextLine();
        current = new LineState(next);
        if (next.endIndex < items.Count - 1)
            ScanNextLine();
    }
    /// <summary>
    /// A RunItem reports its stored original width rather than its base operand, and a FillerItem
    /// counts as zero.
    /// </summary>
    internal static int GetItemWidth(OperandBase item) {
        if (item is RunItem)
            return (((RunItem)item).width);
        else if (item is FillerItem)
            return (0);
        return (item.GetOperand());
    }
    /// <summary>
    /// Pads the list toward the larger X of span and tail. While the running width is below that
    /// target, a replaced item after a container gets a zero-width RunItem inserted before it. A
    /// plain item whose width would keep the total under the target is swapped for a RunItem
    /// spanning the remaining columns. Example: target 5 and a first plain item of width 2 give
    /// 0+2&lt;5, so it becomes a RunItem of span 5 that keeps width 2.
    /// </summary>
    private void InsertPadding(IntVector3 span, IntVector3 tail) {
        int width;
        var columns = System.Math.Max(span.GetX(), tail.GetX());
        if (columns > 0) {
            OperandBase item;
            var scan = new ListCursor3<IGraphicsState2>(items);
            width = 0;
            var afterContainer = false;
            while (scan.MoveNext() && width < columns) {
                item = (OperandBase)scan.Next();
                if (item.CanHaveChildren()) {
                    afterContainer = true;
                    width += item.GetOperand();
                } else if (item.IsReplaced()) {
                    if (afterContainer)
                        items.Insert(scan.GetPosition() - 1, new RunItem(columns - width));
                    afterContainer = false;
                    width += item.GetOperand();
                } else {
                    afterContainer = false;
                    if ((width + item.GetOperand()) < columns)
                        scan.Replace(new RunItem((ValueRecord)item, columns - width));
                }
            }
        }
        // The row target is the largest of columns and both Y values; a FillerItem makes up any
        // shortfall in the layout's item count.
        var rows = System.Math.Max(columns, System.Math.Max(span.GetY(), tail.GetY()));
        if (layout.ComputeItemCount() < rows)
            items.Add(new FillerItem(rows - layout.ComputeItemCount()));
    }
    internal GridLayout2 GetContext() {
        return (layout);
    }
    internal bool IsLastIndex(int index) {
        return (index == lastIndex);
    }
    internal int GetTrailingSpace() {
        // There is no trailing space once the current break is taken and it ends on the last item.
        if (IsAtBreak() && current.endIndex == items.Count - 1)
            return (0);
        return (lineMargin + trailingSpace + trailMargin);
    }
    /// <summary>
    /// Advances the shared cursor to the next break opportunity, accumulating into 'next'. A
    /// focusable item ends the line when its first operand is below DefaultLimit or its secondary
    /// value is 104. A replaced item ends it only right after text. Other items count as content,
    /// and table blocks with columns contribute their columns as annotations. breakClass stays 9
    /// unless a selectable break record sets it.
    /// </summary>
    private void ScanNextLine() {
        next.breakWidth = 0;
        next.measure = 0;
        next.trailing = 0;
        next.breakClass = 9;
        if (next.annotations != null)
            next.annotations.Clear();
        ValueRecord record;
        bool done = false;
        bool afterText = false;
        var seenContent = false;
        while (!done && cursor.MoveNext()) {
            OperandBase item = (OperandBase)cursor.Next();
            if (item.IsFocusable()) {
                afterText = false;
                if (OperandBase.DefaultLimit > item.ReadFirstOperand() || ((ValueRecord)item).GetSecondaryValue().Equals(104)) {
                    done = true;
                    record = (ValueRecord)item;
                    next.breakWidth = record.GetOperand();
                    next.measure = record.ReadFirstOperand();
                    if (record.IsSelectable())
                        next.breakClass = record.GetSecondaryValue();
                }
            } else if (item.IsReplaced()) {
                if (afterText)
                    done = true;
                else {
                    // offset is never reset between scans, so it is a running position across the
                    // whole list; before any content, replaced widths also count as trailing.
                    next.offset += item.GetOperand();
                    if (!seenContent)
                        next.trailing += item.GetOperand();
                }
                afterText = false;
            } else {
                if (item is TableBlock2) {
                    if (((TableBlock2)item).HasColumns()) {
                        if (next.annotations == null)
                            next.annotations = new System.Collections.Generic.List<TreeWalker>();
                        next.annotations.AddRange(((TableBlock2)item).GetColumns());
                    }
                }
                afterText = true;
                seenContent = true;
                next.offset += item.GetOperand();
            }
        }
        // endIndex is the last item consumed; begin adds the lead margin, running offset, break
        // width and current line trailing margin.
        next.endIndex = cursor.GetPosition() - 1;
        next.begin = leadMargin + next.offset + next.breakWidth + lineTrailMargin;
    }
    internal int GetEndPosition() {
        return (current.begin);
    }
    internal int GetStartPosition() {
        return (leadMargin + contentWidth + firstTrail + layout.ComputeTrailingExtent(1));
    }
    private void Advance(int limit) {
        if (current.endIndex < items.Count - 1) {
            // Moves current forward over scanned lines whose begin fits within limit while
            // current's break class is still 9, keeping current's own trailing value across each
            // copy.
            while (next.begin <= limit && current.breakClass == 9) {
                var trailing = current.trailing;
                current.CopyFrom(next);
                current.trailing = trailing;
                if (next.endIndex >= items.Count - 1)
                    break;
                ScanNextLine();
            }
        }
    }
    internal void MoveTo(int limit) {
        Advance(limit);
    }
    internal void MoveForward(int limit) {
        Advance(limit);
    }
    /// <summary>
    /// Commits only when the last GetBreakClass call chose current's offset; otherwise it returns
    /// current.begin unchanged. At the final item it sets startIndex past the end and returns -1.
    /// </summary>
    internal int NextLine() {
        if (IsAtBreak()) {
            previous.CopyFrom(current);
            if (current.endIndex >= items.Count - 1) {
                current.startIndex = items.Count;
                return (-1);
            }
            current.CopyFrom(next);
            current.startIndex = previous.endIndex + 1;
            next.startIndex = current.startIndex;
            if (next.endIndex < items.Count - 1)
                ScanNextLine();
        }
        return (current.begin);
    }
    private bool IsAtBreak() {
        // breakOffset starts at -1, so nothing counts as a break before the first successful
        // GetBreakClass.
        return (breakOffset == current.offset);
    }
    internal int GetBreakClass(int limit) {
        if (current.begin <= limit) {
            breakOffset = current.offset;
            // Remaining trailing space is measured from the chosen break, excluding the trailing
            // width already scanned into next.
            trailingSpace = contentWidth - breakOffset - next.trailing;
            return (current.breakClass);
        }
        // 9 is returned when current does not fit within limit, and breakOffset is left as it was.
        return (9);
    }
    /// <summary>
    /// Swaps the old line trailing margin out of both begin positions for the one computed for the
    /// new line count, keeping the two begins consistent.
    /// </summary>
    internal void ShiftLine() {
        lineCount++;
        current.begin -= lineTrailMargin;
        next.begin -= lineTrailMargin;
        lineTrailMargin = nextTrail + layout.ComputeRowExtent(lineCount, 2);
        current.begin += lineTrailMargin;
        next.begin += lineTrailMargin;
    }
    /// <summary>
    /// On the last index, the trailing margin switches to the first-trail form with extent 1 and
    /// lastRow is set; otherwise only the lead margin for the following line is recomputed.
    /// </summary>
    internal void AdjustMargin(int index) {
        if (IsLastIndex(index)) {
            current.begin -= lineTrailMargin;
            lineTrailMargin = firstTrail + layout.ComputeTrailingExtent(1);
            current.begin += lineTrailMargin;
            lastRow = true;
        } else
            lineMargin = nextLead + layout.ComputeRensaViotent(lineCount + 1, 2);
    }
    internal bool IsLastLineAt(int limit) {
        return (current.begin <= limit && current.endIndex == items.Count - 1);
    }
    internal Revision CreateFragment() {
        int extent;
        int lead;
        // Vertical alignment is taken only once the current line reaches the final item.
        if (current.endIndex + 1 == items.Count)
            alignment = layout.GetVerticalAlignment();
        if (current.startIndex == 0)
            lead = layout.ComputeRensaViotent(0, 1) + firstLead;
        else
            lead = lineMargin;
        // Width of the current line: its running offset minus its trailing width minus the
        // previous offset. Example: previous 40, current 100, trailing 6 gives extent 54.
        extent = current.offset - current.trailing - previous.offset;
        // Without an accepted break, or once the list is exhausted, the fragment runs from
        // current.startIndex to previous.endIndex with zero trailing and zero extent.
        if (!IsAtBreak() || current.startIndex == items.Count)
            return new Revision(layout, current.startIndex, previous.endIndex, lastRow, 0, 0, previous.breakWidth, leadMargin, lead, trailMargin, lineTrailMargin);
        else
            return new Revision(layout, current.startIndex, current.endIndex, lastRow, current.trailing, extent, current.breakWidth, leadMargin, lead, trailMargin, lineTrailMargin);
    }
    internal void TakeAnnotations(System.Collections.Generic.List<TreeWalker> target) {
        // Annotations are handed over once and then cleared, so a repeated call adds nothing.
        if (IsAtBreak() && current.annotations != null) {
            target.AddRange(current.annotations);
            current.annotations.Clear();
        }
    }
    internal AlignmentKind GetBreakType() {
        return (alignment);
    }
    internal int GetMeasure() {
        // Falls back to the previous line's measure when the current break was not taken.
        if (IsAtBreak())
            return (current.measure);
        else
            return (previous.measure);
    }
    public string DescribePosition() {
        return StringDecoder2.GetString(1579533159) + (layout.GetDepth() + 1) + StringDecoder2.GetString(1580704052) + (layout.GetIndex() + 1);
    }
    /// <summary>
    /// width holds the replaced item's own width (0 for pure padding), and GetItemWidth reports it
    /// instead of the span passed to the base.
    /// </summary>
    private sealed class RunItem : ValueRecord {
        internal int width;
        internal RunItem(ValueRecord source, int span) : base(span, source.ReadFirstOperand(), source.GetFlag(), source.GetSecondaryValue(), source.GetParentNode(), source.IsWide()) {
            width = source.GetOperand();
        }
        internal RunItem(int span) : base(span, 0, false, (NodeBase6)null, true) {
            width = 0;
        }
    }
    /// <summary>
    /// Snapshot of one scanned line: item range, running offset, begin position, break data,
    /// trailing width and collected annotations.
    /// </summary>
    private sealed class LineState {
        internal int startIndex;
        internal int endIndex;
        internal int offset;
        internal int begin;
        internal int breakWidth;
        internal int measure;
        internal System.Collections.Generic.List<TreeWalker> annotations;
        internal int breakClass;
        internal int trailing;
        internal LineState(int initialOffset) {
            offset = initialOffset;
            endIndex = -1;
        }
        internal LineState(LineState source) {
            CopyFrom(source);
        }
        /// <summary>
        /// Copies every field except annotations, which are appended to this state's existing list
        /// rather than replacing it.
        /// </summary>
        internal void CopyFrom(LineState source) {
            startIndex = source.startIndex;
            endIndex = source.endIndex;
            offset = source.offset;
            begin = source.begin;
            breakWidth = source.breakWidth;
            measure = source.measure;
            if (source.annotations != null) {
                if (annotations == null)
                    annotations = new System.Collections.Generic.List<TreeWalker>();
                annotations.AddRange(source.annotations);
            }
            trailing = source.trailing;
            breakClass = source.breakClass;
        }
        public override string ToString() {
            return (StringDecoder2.GetString(1579532465) + startIndex + StringDecoder2.GetString(1579533122) + endIndex + StringDecoder2.GetString(1579533142) + begin);
        }
    }
}
internal sealed class ErrorContextException : System.Exception {
    private SymbolReference2 context;
    /// <summary>
    /// When message is null, the symbol's text becomes the exception message.
    /// </summary>
    public ErrorContextException(string message, System.Exception inner = null, SymbolReference2 symbol = null) : base(message ?? symbol.ToString(), inner) {
        SetContext(symbol);
    }
    internal SymbolReference2 GetContext() {
        return (context);
    }
    private void SetContext(SymbolReference2 value) {
        context = value;
    }
    internal string GetReason() {
        // These two accessors return null when there is no context. The accessors below
        // return defaults of -1, 0 and 1 instead.
        return GetContext()?.Name();
    }
    internal string GetSource() {
        return GetContext()?.Qualifier();
    }
    /// <summary>
    /// Line, column and offset come from the context's Index, Length and End, respectively.
    /// </summary>
    internal int GetLine() {
        if (GetContext() == null)
            return -1;
        return GetContext().Index();
    }
    internal int GetColumn() {
        if (GetContext() == null)
            return 0;
        return GetContext().Length();
    }
    internal int GetOffset() {
        if (GetContext() == null)
            return 1;
        return GetContext().End();
    }
}
