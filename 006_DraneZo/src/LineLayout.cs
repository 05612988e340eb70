/*
 * Lays out a table-like container: ArrangeRows works out one width per column, spreads spare space
 * and writes the widths back with SetXOffsets. FindExtent and MeasureItem search the node tree for
 * a text baseline. CollectSpanBackgrounds turns cells spanning several rows into background
 * rectangles, and ArrangeTree runs ArrangeGrid over a row grid and its transpose. The nested
 * classes hold state captured for delegates. PlacementStep, LayoutContext and PlacementState place
 * a leading item, body rows and a trailing item within a limit, passing TreeNode7 break nodes
 * along so placement can stop and carry on later.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

internal static partial class LineLayout {
    /// <summary>
    /// Widths are settled in this order: explicit column widths, then first-row cells that fill the
    /// columns they span, then open columns sharing what is left of the container. A final pass
    /// either enlarges container.Front() when the columns overflow it or spreads surplus width
    /// evenly over all columns.
    /// </summary>
    public static void ArrangeRows(IContentWriter writer) {
        FlowContainer2 container = writer.GetResources();
        List<IPropertySet> groups = container.GetChildren4();
        // Each group's children are the column entries. This is a deferred query, so it is
        // enumerated once for the count and again in the loop below.
        IEnumerable<IPropertySet> columns = Enumerable.SelectMany<IPropertySet, IPropertySet>(groups, group => group.Extent());
        IList<IPropertySet> firstRowCells;
        // The first-row cells are the children of the first child of the first group; an empty
        // list stands in when either level has no children.
        if (container.Extent().Count != 0 && container.Extent()[0].Extent().Count != 0) {
            firstRowCells = container.Extent()[0].Extent()[0].Extent();
        } else {
            firstRowCells = new List<IPropertySet>();
        }
        // The column count is the larger of the number of column entries and the total colspan of
        // the first row. For example, 2 column entries and first-row spans of 1 and 3 give 4
        // columns.
        int columnCount = Math.Max(SequenceHelpers.Count<IPropertySet>(columns), Enumerable.Sum(Enumerable.Select<IPropertySet, int>(firstRowCells, DelegateCache.Instance.GetSpan)));
        // A null entry marks a column whose width is not known yet. Later steps fill only null
        // entries or treat them as open.
        float?[] widths = new float?[columnCount];
        for (int n = 0; n < columnCount; n++) {
            widths[n] = null;
        }
        int index = 0;
        foreach (IPropertySet column in columns) {
            // The column's width style is resolved against the container's Front and stored in the
            // column's own Front. An inherit result means the column has no fixed width and its
            // slot stays null.
            column.Front(FilterLengthExtensions.ResolveProperty(column, StringDecoder2.GetString(1580724628), column.Style().WidthValue(), container.Front()));
            if (!column.Front().IsInherit()) {
                widths[index] = (float)column.Front();
            }
            index++;
        }
        CssValue spacing;
        // Border spacing counts only when BorderCollapse holds its default value; any other value
        // makes the gaps zero.
        if (container.Style().BorderCollapse() == default) {
            spacing = container.Style().BorderSpacing();
        } else {
            spacing = (CssValue)0;
        }
        index = 0;
        foreach (IExtendedWriter cell in firstRowCells) {
            // Bounds are applied to the cell before its Front and Stretch are read, because the
            // width test below depends on them.
            FilterLengthExtensions.ApplyNodeBounds((IPropertySet)cell, (IPropertySet)container);
            // Only cells with a resolved width that is not a reference value help size columns;
            // other cells just advance the column index.
            if (!cell.Front().IsInherit() && !cell.Style().WidthValue().IsReference()) {
                CssValue remaining = cell.Stretch();
                // A cell spanning n columns covers n-1 inner gaps, so those gaps are taken off its
                // width before it is split. For example, Stretch 300, span 3 and spacing 10 leave
                // 280.
                remaining -= spacing * (CssValue)(cell.ColSpan() - 1);
                List<int> unset = new List<int>();
                // Known column widths in the span are subtracted, and what remains goes equally to
                // the unset columns. Continuing the example, with one column already at 100, 180
                // is left and the two unset columns get 90 each. The index stays inside widths
                // because columnCount is at least the total first-row colspan.
                foreach (int col in SequenceHelpers.Range(index, cell.ColSpan())) {
                    if (!widths[col].HasValue) {
                        unset.Add(col);
                    } else {
                        remaining -= (CssValue)widths[col].Value;
                    }
                }
                if (unset.Any()) {
                    CssValue share = remaining / (CssValue)SequenceHelpers.Count<int>(unset);
                    foreach (int col in unset) {
                        widths[col] = (float)share;
                    }
                }
            }
            // Advancing by the colspan keeps index on the first column of the next cell.
            index += cell.ColSpan();
        }
        // Spacing counts columnCount + 1 gaps: one before the first column, one between each pair
        // and one after the last. With 4 columns and spacing 10 this is 50.
        CssValue totalSpacing = spacing * (CssValue)(columnCount + 1);
        // Known widths are summed with open columns counted as zero.
        float? known = Enumerable.Sum(Enumerable.Select<float?, float?>(widths, DelegateCache.Instance.ZeroIfNull));
        CssValue? used = known.HasValue ? (CssValue?)((CssValue)known.GetValueOrDefault() + totalSpacing) : null;
        // The positions of the columns that still have no width are collected here.
        int[] open = Enumerable.Select<float?, Tuple<float?, int>>(widths, DelegateCache.Instance.CreatePair)
            .Where(DelegateCache.Instance.HasNoValue)
            .Select(pair => pair.Item2)
            .ToArray();
        // Open columns share the container width left after known widths and all gaps, but only
        // when that remainder is not negative. For example, Front 500, known 300 and spacing 50
        // leave 150, so 3 open columns get 50 each; otherwise open columns get 0.
        if (open.Any() && used.HasValue && container.Front() >= used.GetValueOrDefault()) {
            CssValue share = (container.Front() - used.GetValueOrDefault()) / (CssValue)SequenceHelpers.Count<int>(open);
            foreach (int col in open) {
                widths[col] = (float)share;
            }
        } else {
            foreach (int col in open) {
                widths[col] = 0f;
            }
        }
        // The Size and TrailingSize of the first-row cells are added in, with zero values counted
        // as 0.
        float fixedExtent = Enumerable.Sum<IPropertySet>(firstRowCells, DelegateCache.Instance.SumExtent);
        // Excess is the container width that the columns, gaps and those cell sizes leave unused.
        CssValue excess = container.Front() - (CssValue)widths.Sum().Value - totalSpacing - (CssValue)fixedExtent;
        // When excess is zero or negative, subtracting it grows Front to fit the columns. For
        // example, Front 400 against 380 of widths plus 50 of spacing gives excess -30, and Front
        // becomes 430.
        if (excess <= (CssValue)0) {
            container.Front(container.Front() - excess);
        } else if (columnCount != 0) {
            // Positive excess is split evenly, for example 40 over 4 columns adds 10 to each. With
            // no columns the surplus is left unused.
            OffsetAdder adder = new OffsetAdder();
            adder.Offset = excess / (CssValue)columnCount;
            widths = Enumerable.Select<float?, float?>(widths, adder.AddOffset).ToArray();
        }
        // By now every entry has a value, because open columns were filled with a share or with 0.
        container.SetXOffsets(widths.Select(width => (float)width.Value).ToArray());
    }
    public static float? FindExtent(IPropertySet node, IEnumerable<NodeKind8> kinds) {
        return FindExtent(node, kinds, false);
    }
    /// <summary>
    /// The search is depth-first and returns Position plus Baseline of the first node whose Font
    /// equals one of the kinds. A matching node without a baseline yields null for its branch, so
    /// the search moves on to its siblings. Only nodes that are IContentWriter but not IIdentity
    /// are descended into, and only children where IsSelected is true are visited. Passing reverse
    /// walks children last to first, which finds the last match instead of the first.
    /// </summary>
    public static float? FindExtent(IPropertySet node, IEnumerable<NodeKind8> kinds, bool reverse) {
        TargetMatcher matcher = new TargetMatcher();
        matcher.Target = node;
        if (Enumerable.Any<NodeKind8>(Enumerable.Where<NodeKind8>(kinds, new Func<NodeKind8, bool>(matcher.MatchesKey)))) {
            // Adding Position to the baseline gives an absolute position rather than one relative
            // to the node.
            float top = (float)matcher.Target.Position();
            float? baseline = matcher.Target.Baseline();
            if (!baseline.HasValue) {
                return null;
            }
            return top + baseline.GetValueOrDefault();
        }
        if ((object)matcher.Target is IContentWriter && !((object)matcher.Target is IIdentity)) {
            IEnumerable<IPropertySet> children;
            if (!reverse) {
                children = matcher.Target.Extent();
            } else {
                children = Enumerable.Reverse<IPropertySet>(matcher.Target.Extent());
            }
            foreach (IPropertySet child in children) {
                if (child.IsSelected()) {
                    float? found = FindExtent(child, kinds, reverse);
                    if (found.HasValue) {
                        return found;
                    }
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Returns the distance from the item's top to its first text-line or inline-box baseline. When
    /// no baseline is found, it falls back to the sum of Skew, Ratio and Host.
    /// </summary>
    public static float? MeasureItem(IExtendedWriter item) {
        float? baseline = FindExtent((IPropertySet)item, new NodeKind8[] { NodeKind8.TextLine, NodeKind8.InlineBox });
        if (baseline.HasValue) {
            float top = (float)item.Position();
            return baseline.GetValueOrDefault() - top;
        }
        return (float)(item.Skew() + item.Ratio() + item.Host());
    }
    /// <summary>
    /// Null grids, null rows and null cells are skipped; the method returns true on the first cell
    /// whose RowSpan is above 1.
    /// </summary>
    private static bool HasRowSpans(IExtendedWriter[][] grid) {
        if (grid == null) {
            return false;
        }
        foreach (IExtendedWriter[] row in grid) {
            if (row != null) {
                foreach (IExtendedWriter cell in row) {
                    if (cell != null && cell.RowSpan() > 1) {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// The container's backgrounds are cleared first, so earlier rectangles do not survive a call
    /// that finds nothing. Only rows listed in rowIndices are visited, and the list is stored only
    /// when at least one rectangle was made.
    /// </summary>
    private static void CollectSpanBackgrounds(FlowContainer2 container, IExtendedWriter[][] grid, Dictionary<IPropertySet, int> rowIndices) {
        List<KeyValuePair<RectangleF, Color>> backgrounds = new List<KeyValuePair<RectangleF, Color>>();
        container.SetBackgrounds(null);
        if (grid == null || (rowIndices == null || rowIndices.Count == 0)) {
            return;
        }
        foreach (IPropertySet group in container.Extent()) {
            foreach (IPropertySet row in group.Extent()) {
                int rowIndex;
                if (rowIndices.TryGetValue(row, out rowIndex)) {
                    CollectRowSpanBackgrounds(container, grid, (IContentWriter)(object)row, rowIndex, backgrounds);
                }
            }
        }
        if (backgrounds.Count != 0) {
            container.SetBackgrounds(backgrounds);
        }
    }
    /// <summary>
    /// For the row at rowIndex, grid rows 0 to rowIndex are scanned for spanning cells that reach
    /// down into this row. The GetOffset() == col test counts a cell only at its starting column,
    /// so a span stored in several grid slots is not counted twice. A row whose Host is at or below
    /// Initial is skipped.
    /// </summary>
    private static void CollectRowSpanBackgrounds(FlowContainer2 container, IExtendedWriter[][] grid, IContentWriter row, int rowIndex, List<KeyValuePair<RectangleF, Color>> backgrounds) {
        if (row == null || row.Host() <= CssValue.Initial || grid == null || rowIndex < 0 || rowIndex >= grid.Length) {
            return;
        }
        for (int r = 0; r <= rowIndex; r++) {
            IExtendedWriter[] cells = grid[r];
            if (cells != null) {
                for (int col = 0; col < cells.Length; col++) {
                    IExtendedWriter cell = cells[col];
                    // The test r + RowSpan > rowIndex checks reach. For example, a cell starting
                    // at row 1 with RowSpan 3 covers rows 1 to 3: for rowIndex 3, 1 + 3 > 3
                    // passes, and for rowIndex 4 it fails.
                    if (cell != null && cell.RowSpan() > 1 && cell.GetOffset() == col && r + cell.RowSpan() > rowIndex) {
                        // In rows below the cell's starting row, a background is added only if
                        // that row has no cell of its own overlapping the spanned columns.
                        if (r == rowIndex || !HasOverlappingCell(row, cell.GetOffset(), cell.ColSpan())) {
                            // In the cell's starting row, a background is added only when the cell
                            // does not already reach the row's bottom edge.
                            if (r != rowIndex || !EndsAtRowBottom(cell, row)) {
                                AddBackground(container, row, cell, backgrounds);
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Returns false when no matching cell is found, when the row's Host is inherit, or when the
    /// cell's bottom cannot be computed.
    /// </summary>
    private static bool EndsAtRowBottom(IExtendedWriter cell, IContentWriter row) {
        IExtendedWriter match = FindMatchingCell(cell, row);
        CssValue bottom = CssValue.Initial;
        if (match == null || (row == null || row.Host().IsInherit())) {
            return false;
        }
        if (!TryGetCellBottom(match, out bottom)) {
            return false;
        }
        // A 0.01 tolerance absorbs float rounding: the cell counts as reaching the bottom when its
        // bottom is at or below the row's bottom plus that margin.
        return (float)(row.Position() + row.Host() - bottom) <= 0.01f;
    }
    private static IExtendedWriter FindMatchingCell(IExtendedWriter cell, IContentWriter row) {
        if (cell == null || row == null) {
            return null;
        }
        // Children that are not IExtendedWriter are skipped. The same object matches first;
        // otherwise the first child with equal offset, colspan and rowspan is taken.
        foreach (IPropertySet child in row.Extent()) {
            IExtendedWriter candidate = (object)child as IExtendedWriter;
            if (candidate == null) {
                continue;
            }
            if ((object)candidate == (object)cell) {
                return candidate;
            }
            if (candidate.GetOffset() == cell.GetOffset() && candidate.ColSpan() == cell.ColSpan() && candidate.RowSpan() == cell.RowSpan()) {
                return candidate;
            }
        }
        return null;
    }
    private static bool TryGetCellBottom(IExtendedWriter cell, out CssValue bottom) {
        bottom = CssValue.Initial;
        if (cell == null || cell.Host().IsInherit()) {
            return false;
        }
        // The bottom edge stacks Position, Skew, Ratio, Host, Step and Origin. An inherit Host
        // makes the method return false with bottom left at Initial.
        bottom = cell.Position() + cell.Skew() + cell.Ratio() + cell.Host() + cell.Step() + cell.Origin();
        return true;
    }
    private static bool HasOverlappingCell(IContentWriter row, int start, int span) {
        // Columns are compared as half-open ranges, with spans below 1 treated as 1. For example,
        // start 2 and span 2 give [2,4): a cell at 3 overlaps it, while a cell at 4 does not.
        int end = start + Math.Max(1, span);
        foreach (IExtendedWriter other in row.Extent()) {
            int otherEnd = other.GetOffset() + Math.Max(1, other.ColSpan());
            if (other.GetOffset() >= end || start >= otherEnd) {
                continue;
            }
            return true;
        }
        return false;
    }
    private static void AddBackground(FlowContainer2 container, IContentWriter row, IExtendedWriter cell, List<KeyValuePair<RectangleF, Color>> backgrounds) {
        Color color = GetBackgroundColor(cell);
        RectangleF bounds = RectangleF.Empty;
        // Fully transparent colors are dropped, including Color.Empty, whose alpha is 0.
        if (color.A == 0) {
            return;
        }
        bounds = GetCellBounds(container, row, cell);
        // Rectangles with no area are dropped, since they would draw nothing.
        if (bounds.Width <= 0f || bounds.Height <= 0f) {
            return;
        }
        backgrounds.Add(new KeyValuePair<RectangleF, Color>(bounds, color));
    }
    /// <summary>
    /// The cell's own background color is used when it is not fully transparent; otherwise the
    /// color of its Target is used, and Color.Empty when there is no Target.
    /// </summary>
    private static Color GetBackgroundColor(IExtendedWriter cell) {
        Color color = cell.Style().BackgroundColor();
        if (color.A != 0) {
            return color;
        }
        IPropertySet target = cell.Target();
        if (target == null) {
            return Color.Empty;
        }
        return target.Style().BackgroundColor();
    }
    /// <summary>
    /// Left comes from Pivot and width from Stretch. Top and height always come from the row, so
    /// the rectangle covers one row's strip of a spanning cell.
    /// </summary>
    private static RectangleF GetCellBounds(FlowContainer2 container, IContentWriter row, IExtendedWriter cell) {
        float left = (float)cell.Pivot();
        float width = (float)cell.Stretch();
        if (width <= 0f) {
            // When the cell has no width of its own, position and width come from the container's
            // Shifts and XOffsets instead, but only if both arrays are present.
            if (container.GetShifts() != null && container.GetXOffsets() != null && container.GetXOffsets().Length != 0) {
                int col = cell.GetOffset();
                // With right alignment, the cell is placed by its last spanned column, capped at
                // the final entry of Shifts; otherwise its first column is used.
                if (container.Style().Alignment() == Alignment7.Right) {
                    col = Math.Min(container.GetShifts().Length - 1, cell.GetOffset() + Math.Max(1, cell.ColSpan()) - 1);
                }
                if (col >= 0 && col < container.GetShifts().Length) {
                    left = container.GetShifts()[col];
                }
                width = GetSpanWidth(container, cell.GetOffset(), cell.ColSpan());
            }
        }
        return new RectangleF(left, (float)row.Position(), width, (float)row.Host());
    }
    private static float GetSpanWidth(FlowContainer2 container, int start, int span) {
        float total = 0f;
        // Spacing follows the same BorderCollapse rule as ArrangeRows.
        float spacing = container.Style().BorderCollapse() == default ? (float)container.Style().BorderSpacing() : 0f;
        // The span is cut off at the end of XOffsets, and a span below 1 counts as 1.
        int end = Math.Min(container.GetXOffsets().Length, start + Math.Max(1, span));
        for (int col = start; col < end; col++) {
            total += container.GetXOffsets()[col];
        }
        // Gaps between the spanned columns are added. For example, widths 100, 80 and 60 spanning
        // all three with spacing 10 give 240 + 20 = 260.
        if (end > start + 1) {
            total += spacing * (end - start - 1);
        }
        return total;
    }
    /// <summary>
    /// Ratio grows by offset, and each child moves by the same amount on the y axis, so the
    /// children stay aligned with the enlarged node.
    /// </summary>
    public static void OffsetChildren(IPropertySet node, float offset) {
        node.Ratio(node.Ratio() + (CssValue)offset);
        foreach (IPropertySet child in node.Extent()) {
            child.Translate(0f, offset);
        }
    }
    public static IPropertySet ArrangeTree(IPropertySet node, TextLayoutEngine3 engine, Tuple<CssValue, CssValue> bounds, IContentWriter writer) {
        FlowContainer2 container = (FlowContainer2)(object)node;
        // The column grid is the transpose of the row grid, so the same cell can be reached from
        // either direction.
        IExtendedWriter[][] rows = LayoutCalculator.BuildRowGrid(container);
        IExtendedWriter[][] columns = LayoutCalculator.TransposeGrid(rows);
        // The first pass uses the rows to build the tree and passes the column grid with false.
        // The second pass swaps the grids and passes true. Both passes write to the same
        // container, so their order matters.
        ArrangeGrid(engine, LayoutCalculator.BuildLayoutTree(engine, writer, false, rows, columns), container, writer, bounds, columns, false);
        ArrangeGrid(engine, LayoutCalculator.BuildLayoutTree(engine, writer, false, columns, rows, true), container, writer, bounds, rows, true);
        return container;
    }
    /// <summary>
    /// For each child of a node, picks that child's children, cast to IExtendedWriter, whose
    /// GetOffset equals Kind.GetDepth(). Both delegates are created on first use and then reused.
    /// </summary>
    private sealed class DescendantFinder {
        public ILayout Kind;
        public Func<IExtendedWriter, bool> ItemTest;
        public Func<IPropertySet, IEnumerable<IExtendedWriter>> ItemSelector;
        internal IEnumerable<IExtendedWriter> SelectItems(IPropertySet node) {
            if (ItemSelector == null) {
                ItemSelector = new Func<IPropertySet, IEnumerable<IExtendedWriter>>(SelectDescendants);
            }
            return Enumerable.SelectMany<IPropertySet, IExtendedWriter>(node.Extent(), ItemSelector);
        }
        internal IEnumerable<IExtendedWriter> SelectDescendants(IPropertySet node) {
            IEnumerable<IExtendedWriter> items = Enumerable.Select<IPropertySet, IExtendedWriter>(node.Extent(), DelegateCache.Instance.ToIrx);
            if (ItemTest == null) {
                ItemTest = new Func<IExtendedWriter, bool>(MatchesStartIndex);
            }
            return Enumerable.Where<IExtendedWriter>(items, ItemTest);
        }
        internal bool MatchesStartIndex(IExtendedWriter item) {
            return item.GetOffset() == Kind.GetDepth();
        }
    }
    /// <summary>
    /// Lets one sizing routine work on either axis: UseInnerSize selects Host and the y offsets,
    /// and otherwise Front and the x offsets are used.
    /// </summary>
    private sealed class ExtentAdapter {
        public bool UseInnerSize;
        public FlowContainer2 Target;
        internal void SetSize(float size) {
            if (UseInnerSize) {
                Target.Host((CssValue)size);
                return;
            }
            Target.Front((CssValue)size);
        }
        /// <summary>
        /// The stored size is returned clamped to its bounds, and an inherit or zero size is
        /// returned as is.
        /// </summary>
        internal CssValue GetSize() {
            if (UseInnerSize) {
                if (!Target.Host().IsInherit()) {
                    if (!Target.Host().IsZero()) {
                        if (!Target.MaxHeight().IsZero()) {
                            if (!Target.MaxHeight().IsZeroNumber()) {
                                // The maximum is checked before the minimum, so a Host above the
                                // maximum returns the maximum even if the minimum is larger. For
                                // example, Host 120 with MaxHeight 100 gives 100.
                                if (Target.Host() > Target.MaxHeight()) {
                                    return Target.MaxHeight();
                                }
                            }
                        }
                        // A nonzero MinHeight raises a smaller Host up to it.
                        if (!Target.MinHeight().IsZero() && Target.Host() < Target.MinHeight()) {
                            return Target.MinHeight();
                        }
                    }
                }
                return Target.Host();
            }
            // On the outer axis, Spacing acts as the upper bound and Limit as the lower bound on
            // Front, following the same order as the Host branch.
            if (!Target.Front().IsInherit()) {
                if (!Target.Front().IsZero()) {
                    if (!Target.Spacing().IsZero()) {
                        if (!Target.Spacing().IsZeroNumber() && Target.Front() > Target.Spacing()) {
                            return Target.Spacing();
                        }
                    }
                    if (!Target.Limit().IsZeroNumber()) {
                        if (!Target.Limit().IsZero() && Target.Front() < Target.Limit()) {
                            return Target.Limit();
                        }
                    }
                }
            }
            return Target.Front();
        }
        internal void SetSizes(float[] sizes) {
            if (UseInnerSize) {
                Target.SetYOffsets(sizes);
                return;
            }
            Target.SetXOffsets(sizes);
        }
    }
    /// <summary>
    /// Holds parallel per-slot arrays: Values, Flags, Weights and Extents, all indexed by slot.
    /// Indices lists the slots that take part in weighted sharing.
    /// </summary>
    private sealed class SlotState {
        public Tuple<int, int> Span;
        public float TotalWeight;
        public int[] Indices;
        public float[] Values;
        public bool[] Flags;
        public float[] Weights;
        public float[] Extents;
        internal int GetEndIndex(IExtendedWriter[] row, int index) {
            return index + Span.Item1;
        }
        internal void AddWeighted(Func<int, float> weigher) {
            IndexedWeight weight = new IndexedWeight();
            weight.Weighter = weigher;
            // The scale makes the added amounts total TotalWeight. For example, TotalWeight 90
            // with weights 1 and 2 gives a scale of 30, so the slots get 30 and 60.
            float scale = TotalWeight / Enumerable.Sum(Enumerable.Select<int, float>(Indices, new Func<int, float>(weight.Weigh)));
            foreach (int index in Indices) {
                Values[index] += weight.Weighter.Invoke(index) * scale;
            }
        }
        /// <summary>
        /// True for an unflagged slot with zero weight and a positive extent.
        /// </summary>
        internal bool IsBlocked(int index) {
            if (Flags[index]) {
                return false;
            }
            if (Weights[index] != 0f) {
                return false;
            }
            return Extents[index] > 0f;
        }
        internal float GetExtent(int index) {
            return Extents[index];
        }
        internal int GetStartIndex(IExtendedWriter[] row, int index) {
            return index + Span.Item1;
        }
        /// <summary>
        /// True for an unflagged slot with zero weight, whatever its extent.
        /// </summary>
        internal bool IsUnblockedZero(int index) {
            if (Flags[index]) {
                return false;
            }
            return Weights[index] == 0f;
        }
        /// <summary>
        /// True for a flagged slot with zero weight and a positive extent, the flagged counterpart
        /// of IsBlocked.
        /// </summary>
        internal bool IsFlaggedExtent(int index) {
            if (!Flags[index]) {
                return false;
            }
            if (Weights[index] != 0f) {
                return false;
            }
            return Extents[index] > 0f;
        }
        internal float GetExtentValue(int index) {
            return Extents[index];
        }
        internal bool HasWeight(int index) {
            return Weights[index] > 0f;
        }
        internal float GetWeight(int index) {
            return Weights[index];
        }
    }
    private sealed class LinearBlend {
        public float Scale;
        internal float Blend(float start, float value) {
            return start + value * Scale;
        }
    }
    /// <summary>
    /// Adds the same offset to each known width and leaves null entries null; ArrangeRows uses it
    /// to spread surplus width.
    /// </summary>
    private sealed class OffsetAdder {
        public CssValue Offset;
        internal float? AddOffset(float? amount) {
            if (!amount.HasValue) {
                return null;
            }
            return (float)((CssValue)amount.GetValueOrDefault() + Offset);
        }
    }
    private sealed class IndexedWeight {
        public Func<int, float> Weighter;
        internal float Weigh(int index) {
            return Weighter.Invoke(index);
        }
    }
    /// <summary>
    /// Captures a break node, an index, a container and member items so that the predicates below
    /// can be passed as delegates.
    /// </summary>
    private sealed class BreakContext {
        public TreeNode7 Node;
        public int Index;
        public IContentWriter Container;
        public List<IPropertySet> Members;
        /// <summary>
        /// True when no child of Node sits at the given level; the item argument is not read.
        /// </summary>
        internal bool IsIndexFree(IPropertySet item, int index) {
            IndexContext context = new IndexContext();
            context.Index = index;
            return !Enumerable.Any<TreeNode7>(Node.GetChildren(), new Func<TreeNode7, bool>(context.IsAtTargetIndex));
        }
        internal bool IsAtIndex(TreeNode7 node) {
            return node.GetLevel() == Index;
        }
        internal bool IsAtSameIndex(TreeNode7 node) {
            return node.GetLevel() == Index;
        }
        /// <summary>
        /// The right edge adds the container's Host to the item's Position.
        /// </summary>
        internal float RightEdge(IPropertySet item) {
            return (float)(item.Position() + Container.Host());
        }
        /// <summary>
        /// True when some member's column offset equals the break node's level.
        /// </summary>
        internal bool HasMember(TreeNode7 node) {
            IndexMatcher matcher = new IndexMatcher();
            matcher.Break = node;
            return Enumerable.Any<IPropertySet>(Members, new Func<IPropertySet, bool>(matcher.MatchesBreakIndex));
        }
    }
    /// <summary>
    /// Carries the running offset, the first-item flag and the placed items and breaks across calls
    /// to TryPlace for one body pass.
    /// </summary>
    private sealed class PlacementState {
        public CssValue Offset;
        public CssValue Limit;
        public bool IsFirst;
        public List<TreeNode7> Breaks;
        public List<IPropertySet> Placed;
        public LayoutContext Context;
        /// <summary>
        /// Returns false when placement should stop and true to go on to the next entry.
        /// </summary>
        internal bool TryPlace(Tuple<TreeNode7, IPropertySet> entry) {
            TreeNode7 node = entry.Item1;
            IPropertySet item = entry.Item2;
            int level = node.GetLevel();
            // Items flagged IsWriting or IsReading are the leading and trailing items that
            // PlacementStep places on its own, so they are skipped here without ending the pass.
            if (((IStreamWrapper)(object)item).IsWriting() || ((IStreamWrapper)(object)item).IsReading()) {
                return true;
            }
            // The item is placed at the running offset within Limit, passing whether it is first
            // and the break node to resume from.
            Tuple<IContentWriter, TreeNode7> result = Context.PlaceItem.Invoke((IContentWriter)(object)item, Offset, Limit, IsFirst, node, true);
            IContentWriter placed = result.Item1;
            TreeNode7 rest = result.Item2;
            // When the item cannot be placed at all, a fresh break at its level is recorded so a
            // later pass can start again from this item.
            if (placed == null) {
                Breaks.Add(new TreeNode7(level));
                return false;
            }
            Placed.Add((IPropertySet)placed);
            // The offset moves past the placed item's height plus the gap, and later items are no
            // longer first.
            Offset += (CssValue)((float)placed.Host() + Context.Gap);
            IsFirst = false;
            // A break returned for a partly placed item is kept. Placement stops unless that break
            // is final, meaning the item finished.
            if (rest != null) {
                Breaks.Add(rest);
                if (!rest.GetIsFinal()) {
                    return false;
                }
            }
            return true;
        }
    }
    /// <summary>
    /// A single shared instance whose small methods serve as delegates for LINQ calls and callbacks
    /// elsewhere in the layout.
    /// </summary>
    private sealed class DelegateCache {
        public static readonly DelegateCache Instance = new DelegateCache();
        internal bool IsWzeNode(IPropertySet node) {
            return (object)node is IStreamWrapper;
        }
        internal bool IsWzeFlagged(IPropertySet node) {
            return ((IStreamWrapper)(object)node).IsReading();
        }
        internal bool IsPresent(IExtendedWriter item) {
            return item != null;
        }
        internal bool IsOpenBreak(TreeNode7 node) {
            return !node.GetIsFinal();
        }
        internal int GetBreakIndex(TreeNode7 node) {
            return node.GetLevel();
        }
        internal bool IsOpenLine(TreeNode7 node) {
            return !node.GetIsFinal();
        }
        internal float GetSecondWidth(Tuple<Tuple<int, float, int>, Tuple<Border2, float, Color>> entry) {
            return entry.Item2.Item2;
        }
        internal bool IsXehNode(IPropertySet node) {
            return (object)node is PanelNode;
        }
        internal bool AnyNonNullItem(IExtendedWriter[] items) {
            return Enumerable.Any<IExtendedWriter>(items, new Func<IExtendedWriter, bool>(Instance.IsNotNullItem));
        }
        internal bool IsNotNullItem(IExtendedWriter item) {
            return item != null;
        }
        internal bool HasStartFlag(TreeNode7 node) {
            return node.GetIsNested();
        }
        /// <summary>
        /// A node counts here when it is enabled or selected.
        /// </summary>
        internal bool IsCollapsible(IPropertySet node) {
            if (node.IsEnabled()) {
                return true;
            }
            return node.IsSelected();
        }
        internal bool ReturnFlag(bool flag) {
            return flag;
        }
        internal bool ReturnFlagAlt(bool flag) {
            return flag;
        }
        internal bool IsIrxNode(IPropertySet node) {
            return ((IExtendedWriter)(object)node).IsEnabled4();
        }
        internal float GetOffsetOrZero(IExtendedWriter item) {
            return item.Baseline().GetValueOrDefault();
        }
        internal CssValue GetRightEdge(IPropertySet node) {
            return node.Position() + node.Offset();
        }
        internal CssValue GetWidth(IPropertySet node) {
            return node.Offset();
        }
        internal bool IsOpenTail(TreeNode7 node) {
            return !node.GetIsFinal();
        }
        internal bool ReturnFlagOther(bool flag) {
            return flag;
        }
        internal void DoNothing() {
        }
        internal bool IsNonNullBreak(TreeNode7 node) {
            return node != null;
        }
        internal bool IsNonNullLine(TreeNode7 node) {
            return node != null;
        }
        internal CssValue GetBottomEdge(IPropertySet node) {
            return node.Gap() + node.Host();
        }
        internal void NoOpAction() {
        }
        internal IEnumerable<IExtendedWriter> SelectDescendants(IPropertySet node, ILayout kind) {
            DescendantFinder finder = new DescendantFinder();
            finder.Kind = kind;
            return Enumerable.SelectMany<IPropertySet, IExtendedWriter>(node.Extent(), new Func<IPropertySet, IEnumerable<IExtendedWriter>>(finder.SelectItems));
        }
        internal IExtendedWriter ToIrx(IPropertySet node) {
            return (IExtendedWriter)(object)node;
        }
        internal int GetSpan(IPropertySet node) {
            return ((IExtendedWriter)(object)node).ColSpan();
        }
        internal float? ZeroIfNull(float? value) {
            if (!value.HasValue) {
                return 0f;
            }
            return value;
        }
        internal Tuple<float?, int> CreatePair(float? value, int index) {
            return Tuple.Create<float?, int>(value, index);
        }
        internal bool HasNoValue(Tuple<float?, int> pair) {
            return !pair.Item1.HasValue;
        }
        /// <summary>
        /// Adds Size and TrailingSize, treating zero values as 0; ArrangeRows subtracts this from
        /// the width available to the columns.
        /// </summary>
        internal float SumExtent(IPropertySet node) {
            CssValue size = node.Size();
            float first = size.IsZero() ? 0f : (float)node.Size();
            size = node.TrailingSize();
            float second = size.IsZero() ? 0f : (float)node.TrailingSize();
            return first + second;
        }
        internal float Subtract(float left, float right) {
            return left - right;
        }
        /// <summary>
        /// Pairs an index with whether the array at that index has elements.
        /// </summary>
        internal Tuple<int, bool> MakeCountPair(IExtendedWriter[] items, int index) {
            return Tuple.Create<int, bool>(index, ArrayHelper.HasElements<IExtendedWriter>(items));
        }
        internal bool GetSecondFlag(Tuple<int, bool> pair) {
            return pair.Item2;
        }
        internal int GetFirstCount(Tuple<int, bool> pair) {
            return pair.Item1;
        }
        internal bool AnyItem(IExtendedWriter[] items) {
            return Enumerable.Any<IExtendedWriter>(items, new Func<IExtendedWriter, bool>(Instance.IsNonNullIrx));
        }
        internal bool IsNonNullIrx(IExtendedWriter item) {
            return item != null;
        }
    }
    private sealed class TargetMatcher {
        public IPropertySet Target;
        internal bool MatchesKey(NodeKind8 kind) {
            // The node's Font is compared with the kind through Equals, so a kind matches only a
            // node whose Font holds that same value.
            return Target.Font().Equals((object)kind);
        }
    }
    /// <summary>
    /// Places one fragment: the first root child flagged IsWriting as the head, the last child
    /// flagged IsReading as the tail, and body rows in between. It returns the head/tail pair, the
    /// body rows, the end offset and the break node to carry on from.
    /// </summary>
    private sealed class PlacementStep {
        public float Offset;
        public LayoutContext Context;
        internal Tuple<Tuple<IPropertySet, IPropertySet>, List<IPropertySet>, CssValue, TreeNode7> PlaceNext() {
            IPropertySet head = null;
            IPropertySet tail;
            TreeNode7 breakNode = null;
            float headExtent = 0f;
            float tailExtent;
            // The session direction is saved before each trial placement and restored on every
            // exit from the block, so a trial placement cannot change it for later steps.
            if (Context.Root.Extent().Count != 0 && ((IStreamWrapper)(object)Context.Root.Extent()[0]).IsWriting()) {
                SavedState3 state = Context.Session.GetDirection();
                head = Context.Root.Extent()[0];
                // A pending break that is expanded is handed to the head, so the head can resume
                // from it.
                bool expanded = Context.PendingBreak != null && Context.PendingBreak.GetIsExpanded();
                Tuple<IContentWriter, TreeNode7> placed = Context.PlaceItem.Invoke((IContentWriter)(object)head, (CssValue)Offset, Context.Limit, false, expanded ? Context.PendingBreak : null, expanded);
                head = placed.Item1;
                // When the head yields neither an item nor a break, nothing fits: empty rows are
                // returned at the original offset with a fresh level-0 break.
                if (head == null && placed.Item2 == null) {
                    Context.Session.SetDirection(state);
                    return Tuple.Create<Tuple<IPropertySet, IPropertySet>, List<IPropertySet>, CssValue, TreeNode7>(new Tuple<IPropertySet, IPropertySet>(head, (IPropertySet)null), new List<IPropertySet>(), (CssValue)Offset, new TreeNode7(0, (IEnumerable<TreeNode7>)null));
                }
                breakNode = placed.Item2;
                if (head != null) {
                    // The head takes up its Host plus the gap before the body starts.
                    headExtent = (float)head.Host() + Context.Gap;
                    // A head that itself broke ends this fragment: the break takes over the
                    // pending break's data and the body is not placed.
                    if (breakNode != null) {
                        breakNode.CopyFrom(Context.PendingBreak);
                        float next = Offset + headExtent;
                        Context.Session.SetDirection(state);
                        return Tuple.Create<Tuple<IPropertySet, IPropertySet>, List<IPropertySet>, CssValue, TreeNode7>(Tuple.Create<IPropertySet, IPropertySet>(head, (IPropertySet)null), new List<IPropertySet>(), (CssValue)next, breakNode);
                    }
                }
                // An expanded pending break was used up by the head, so it is replaced with a
                // fresh level-0 break before the body is placed.
                if (expanded) {
                    Context.PendingBreak = new TreeNode7(0);
                }
                Context.Session.SetDirection(state);
            } else {
                head = null;
            }
            tail = null;
            tailExtent = 0f;
            // The tail is placed at Offset on trial only, to learn its height. It is kept only if
            // it fits whole, with no break or a final one, and is moved to the end of the body
            // later.
            if (Context.Root.Extent().Count != 0 && ((IStreamWrapper)(object)Context.Root.Extent()[Context.Root.Extent().Count - 1]).IsReading()) {
                SavedState3 state = Context.Session.GetDirection();
                tail = Context.Root.Extent()[Context.Root.Extent().Count - 1];
                Tuple<IContentWriter, TreeNode7> placedTail = Context.PlaceItem.Invoke((IContentWriter)(object)tail, (CssValue)Offset, Context.Limit, false, (TreeNode7)null, false);
                tail = placedTail.Item1;
                breakNode = placedTail.Item2;
                if (tail != null && (breakNode == null || breakNode.GetIsFinal())) {
                    tailExtent = (float)tail.Host() + Context.Gap;
                } else {
                    tail = null;
                }
                Context.Session.SetDirection(state);
            } else {
                tail = null;
            }
            // With both head and tail, the body starts below the head and its limit is reduced by
            // the tail's height, so the tail still fits.
            if (head != null && tail != null) {
                Tuple<List<IPropertySet>, TreeNode7, CssValue> both = Context.PlaceBreak.Invoke(Context.PendingBreak, (CssValue)(Offset + headExtent), Context.Limit - (CssValue)tailExtent, Context.AllowSplit);
                List<IPropertySet> rows = both.Item1;
                breakNode = both.Item2;
                CssValue end = both.Item3;
                // If splitting is allowed and the body produced no rows, the trailing item is
                // dropped and placement retries without it.
                if (rows.Count != 0 || !Context.AllowSplit) {
                    // The tail is moved so its top meets the end of the body, and end then passes
                    // it. For example, body end 400 with tail extent 30 gives a final end of 430.
                    tail.Translate(0f, (float)(end - tail.Position()));
                    end += (CssValue)tailExtent;
                    return Tuple.Create<Tuple<IPropertySet, IPropertySet>, List<IPropertySet>, CssValue, TreeNode7>(Tuple.Create<IPropertySet, IPropertySet>(head, tail), rows, end, breakNode);
                }
                tail = null;
            }
            if (head != null && tail == null) {
                Tuple<List<IPropertySet>, TreeNode7, CssValue> headOnly = Context.PlaceBreak.Invoke(Context.PendingBreak, (CssValue)(Offset + headExtent), Context.Limit, Context.AllowSplit);
                List<IPropertySet> rows = headOnly.Item1;
                breakNode = headOnly.Item2;
                CssValue end = headOnly.Item3;
                // The head-only result is kept when the body placed rows, when the head has
                // children, or when splitting is off. Otherwise the head is dropped and placement
                // falls through.
                if (rows.Count != 0 || head.Extent().Count != 0 || !Context.AllowSplit) {
                    // With splitting off, no rows and a pending break, the head is not returned;
                    // only the break is passed on.
                    if (!Context.AllowSplit && rows.Count == 0 && breakNode != null) {
                        head = null;
                    }
                    return Tuple.Create<Tuple<IPropertySet, IPropertySet>, List<IPropertySet>, CssValue, TreeNode7>(Tuple.Create<IPropertySet, IPropertySet>(head, tail), rows, end, breakNode);
                }
                head = null;
            }
            if (tail != null && head == null) {
                // For the tail-only case, PlaceBreak is called with false for splitting, and the
                // body limit leaves room for the tail.
                Tuple<List<IPropertySet>, TreeNode7, CssValue> tailOnly = Context.PlaceBreak.Invoke(Context.PendingBreak, (CssValue)Offset, Context.Limit - (CssValue)tailExtent, false);
                List<IPropertySet> rows = tailOnly.Item1;
                breakNode = tailOnly.Item2;
                CssValue end = tailOnly.Item3;
                if (rows.Count != 0 || !Context.AllowSplit) {
                    tail.Translate(0f, (float)(end - tail.Position()));
                    end += (CssValue)tailExtent;
                    return Tuple.Create<Tuple<IPropertySet, IPropertySet>, List<IPropertySet>, CssValue, TreeNode7>(Tuple.Create<IPropertySet, IPropertySet>(head, tail), rows, end, breakNode);
                }
                tail = null;
            }
            // Both head and tail are null at this point, so the body is placed over the full range
            // from Offset to Limit.
            Tuple<List<IPropertySet>, TreeNode7, CssValue> body = Context.PlaceBreak.Invoke(Context.PendingBreak, (CssValue)Offset, Context.Limit, Context.AllowSplit);
            breakNode = body.Item2;
            return Tuple.Create<Tuple<IPropertySet, IPropertySet>, List<IPropertySet>, CssValue, TreeNode7>(Tuple.Create<IPropertySet, IPropertySet>(head, tail), body.Item1, body.Item3, breakNode);
        }
    }
    private sealed class IndexMatcher {
        public TreeNode7 Break;
        internal bool MatchesBreakIndex(IPropertySet node) {
            return ((IExtendedWriter)(object)node).GetOffset() == Break.GetLevel();
        }
    }
    /// <summary>
    /// Shared state for one placement run: geometry, grids, spacing, the pending break and the
    /// PlaceItem and PlaceBreak callbacks used by PlacementStep and PlacementState.
    /// </summary>
    private sealed class LayoutContext {
        public FlowContainer2 Root;
        public CssValue MarginLeft;
        public CssValue MarginTop;
        public CssValue Limit;
        public TextLayoutEngine3 Session;
        public float[] Widths;
        public bool ForceFit;
        public float[] Heights;
        public IExtendedWriter[][] Grid;
        public float Spacing;
        public List<SpriteDecorator> FirstRow;
        public List<SpriteDecorator> SecondRow;
        public List<SpriteDecorator> ThirdRow;
        public float Gap;
        public Direction4 Direction;
        public int Columns;
        public bool Wrap;
        public bool Stretch;
        public Dictionary<IPropertySet, int> IndexMap;
        public Func<IContentWriter, CssValue, CssValue, bool, TreeNode7, bool, Tuple<IContentWriter, TreeNode7>> PlaceItem;
        public TreeNode7 PendingBreak;
        public Func<TreeNode7, CssValue, CssValue, bool, Tuple<List<IPropertySet>, TreeNode7, CssValue>> PlaceBreak;
        public bool AllowSplit;
        /// <summary>
        /// Places the targets tagged under a break node with a fresh PlacementState, starting at
        /// offset within limit.
        /// </summary>
        internal Tuple<List<IPropertySet>, TreeNode7, CssValue> PlaceChildren(TreeNode7 node, CssValue offset, CssValue limit, bool first) {
            PlacementState state = new PlacementState();
            state.Context = this;
            state.Offset = offset;
            state.Limit = limit;
            state.IsFirst = first;
            state.Placed = new List<IPropertySet>();
            state.Breaks = new List<TreeNode7>();
            SequenceHelpers.ForEachOrElse<Tuple<TreeNode7, IPropertySet>>(Root.GetTaggedTargets(node), new Func<Tuple<TreeNode7, IPropertySet>, bool>(state.TryPlace), new Action(DelegateCache.Instance.NoOpAction));
            // The breaks gathered from the children are wrapped in one break at the node's level,
            // or null when none were recorded. The running offset is returned as the end position.
            return new Tuple<List<IPropertySet>, TreeNode7, CssValue>(state.Placed, state.Breaks.Count == 0 ? null : new TreeNode7(node.GetLevel(), (IEnumerable<TreeNode7>)state.Breaks), state.Offset);
        }
    }
    private sealed class IndexContext {
        public int Index;
        internal bool IsAtTargetIndex(TreeNode7 node) {
            return node.GetLevel() == Index;
        }
    }
    /// <summary>
    /// Fields only; no code in this file reads them.
    /// </summary>
    private sealed class PassState {
        public IContentWriter Host;
        public bool HasBreak;
        public bool Wrapped;
        public int Rank;
        public CssValue Extent;
        public ElementNode5.ChildList Items;
        public bool Dirty;
        public bool Grown;
        public CssValue Remaining;
        public bool Done;
        public List<TreeNode7> Breaks;
        public List<List<IPropertySet>> Rows;
        public List<TreeNode7> PendingBreaks;
        public LayoutContext Context;
    }
}
