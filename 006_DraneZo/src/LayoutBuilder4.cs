internal sealed partial class LayoutBuilder4 : Argument2 {
    /// <summary>
    /// The panel whose host supplies the columns, the header and footer sources, the style and the
    /// metrics that every pass here reads.
    /// </summary>
    private ChartBarPanel context;
    /// <summary>
    /// Builders are created with a section id: 0 for body, 1 for header, 2 for footer. BuildLines
    /// replaces a builder with a fresh one whenever a width pass asks for relayout.
    /// </summary>
    private RowGroupBuilder bodyBuilder;
    private RowGroupBuilder headerBuilder;
    private RowGroupBuilder footerBuilder;
    /// <summary>
    /// Header and footer rows are built once by BuildLines and kept across calls until a relayout
    /// resets them to null. They are exposed as the leading and trailing items.
    /// </summary>
    private System.Collections.Generic.List<IGraphicsState2> headerItems;
    private System.Collections.Generic.List<IGraphicsState2> footerItems;
    /// <summary>
    /// Shallow sums of the header and footer item widths, set by BuildLines when those sections are
    /// built.
    /// </summary>
    private int leadingWidth;
    private int trailingWidth;
    /// <summary>
    /// Added to every column offset in ComputeIndexOffset; set through SetBaseOffset.
    /// </summary>
    private int baseOffset;
    /// <summary>
    /// Reset at the start of LayoutElements and increased by the line layout's final offset at its
    /// end.
    /// </summary>
    private int accumulatedExtent;
    private RunLayoutSolver2 solver;
    /// <summary>
    /// The preferred width first recorded for a column entry. Later cells compare their preferred
    /// width against it to decide whether the section must be rebuilt.
    /// </summary>
    private System.Collections.Generic.Dictionary<TreeNodeBase, int> cachedWidths = new System.Collections.Generic.Dictionary<TreeNodeBase, int>();
    /// <summary>
    /// Multi-column cells deferred during a width pass. They are distributed after every
    /// single-column cell has been applied, and the list is cleared at the start of each pass.
    /// </summary>
    private System.Collections.Generic.List<GridLayout2> spannedCells = new System.Collections.Generic.List<GridLayout2>();
    /// <summary>
    /// Row count produced by each block group of the section being built, keyed by the group's
    /// first block. DistributeExtraWidth walks these counts to find each group's rows in the item
    /// list.
    /// </summary>
    private System.Collections.Generic.Dictionary<TagGroup, int> groupSizes = new System.Collections.Generic.Dictionary<TagGroup, int>();
    internal LayoutBuilder4(ChartBarPanel panel) {
        context = panel;
        AssignNode host = GetContext().GetHost();
        // The body builder always exists. Header and footer builders exist only when the host has
        // the matching source. The solver is created last because it receives this builder.
        bodyBuilder = new RowGroupBuilder(host, 0);
        if (host.GetHeaderSource() != null) {
            headerBuilder = new RowGroupBuilder(host, 1);
        }
        if (host.GetFooterSource() != null) {
            footerBuilder = new RowGroupBuilder(host, 2);
        }
        solver = new RunLayoutSolver2(this);
    }
    internal ChartBarPanel GetContext() {
        return context;
    }
    internal bool IsCompactMode() {
        return GetContext().GetHost().IsCompact();
    }
    internal AmountAllocator GetMetrics() {
        return GetContext().GetMetricsCache();
    }
    internal int GetLeadingWidth() {
        return leadingWidth;
    }
    internal int GetTrailingWidth() {
        return trailingWidth;
    }
    internal System.Collections.Generic.List<IGraphicsState2> GetLeadingItems() {
        return headerItems;
    }
    internal System.Collections.Generic.List<IGraphicsState2> GetTrailingItems() {
        return footerItems;
    }
    /// <summary>
    /// Returns the width boxed as object, or null when the node has no entry, so callers can tell a
    /// missing entry from a cached width of 0.
    /// </summary>
    public object FindCachedBox(TreeNodeBase node) {
        if (!cachedWidths.ContainsKey(node)) {
            return null;
        }
        return cachedWidths[node];
    }
    /// <summary>
    /// Records one single-column cell's measured width on its column entry. Spanned cells are
    /// queued and return false. Returns true only when a cached width exists and the new preferred
    /// width differs from it.
    /// </summary>
    private bool ApplyCellWidth(GridLayout2 cell) {
        // Multi-column cells are queued so DistributeSpannedCell runs only after every
        // single-column cell has set its column's scope.
        if (cell.GetOwner().GetSpan() != 1) {
            spannedCells.Add(cell);
            return false;
        }
        AssignNode host = context.GetHost();
        int index = cell.GetIndex();
        ContainerNode3 entry = host.GetEntry(index);
        // The column counts as measured from now on. One non-flexible cell clears the column's
        // flexible flag, and this method does not set it back.
        entry.isUnmeasured = false;
        if (!cell.GetNavigator().IsFlexible()) {
            entry.isFlexible = false;
        }
        // Because span is 1 past the check above, end is index + 1, the loop adds nothing, and
        // total is just this column's slot width.
        int total = ((ITimingValues)entry.GetValueNode()).GetSlot(context);
        int end = index + cell.GetOwner().GetSpan();
        for (int next = index + 1; next < end; next++) {
            ContainerNode3 other = host.GetEntry(next);
            total += ((ITimingValues)other.GetValueNode()).GetSlot(context);
        }
        object cached = FindCachedBox(entry);
        int preferred = cell.GetNavigator().GetPreferredWidth();
        cell.GetNavigator().Commit();
        // For the last column, maxExtent keeps the largest second bound reported by any of its
        // cells' owner cells.
        if (index == host.GetEntries().Count - 1) {
            entry.maxExtent = System.Math.Max(entry.maxExtent, cell.GetNavigator().ownerCell.ComputeBounds()[1]);
        }
        // A column whose value node is a ScaledMetric takes the cell's width spec instead, when
        // that spec is a WeightedValue whose count is not 9.
        if (entry.GetValueNode() is ScaledMetric && cell.GetOwner().GetWidthSpec().GetCount() != 9 && cell.GetOwner().GetWidthSpec() is WeightedValue) {
            entry.SetValueNode(cell.GetOwner().GetWidthSpec());
        }
        // This always holds here, since spanned cells returned earlier.
        if (cell.GetOwner().GetSpan() == 1) {
            // A ready width spec raises the range's Y by its fixed slot width. The column scope is
            // then raised by the range's X and Z, or replaced by the range when the column had no
            // scope yet.
            IntVector3 range = cell.GetNavigator().GetRange();
            if (cell.GetOwner().GetWidthSpec().IsReady()) {
                int fixedWidth = ((ITimingValues)cell.GetOwner().GetWidthSpec()).GetSlot(context);
                range = range.RaiseY(fixedWidth);
            }
            IntVector3 scope = entry.GetScope();
            if (scope != null) {
                if (range != null) {
                    scope = scope.RaiseX(range.GetX()).RaiseZ(range.GetZ());
                }
            } else {
                scope = range;
            }
            entry.SetScope(scope);
        }
        // A column with a zero slot takes the preferred width the first time it is seen. Example:
        // total 0, no cache, preferred 120; the cache, measuredWidth and widthsByDepth[depth] all
        // become 120. Later cells on that column change nothing here.
        if (total == 0) {
            if (cached == null) {
                cachedWidths[entry] = preferred;
                entry.measuredWidth = preferred;
                entry.widthsByDepth[cell.GetDepth()] = preferred;
            }
        } else {
            // With a nonzero slot and an existing cache, a preferred width above the slot is
            // stored, and a change is reported when it differs from the cached value. Example:
            // total 80, cached 100, preferred 120 stores 120 and returns true. The same inputs
            // with preferred 100 return false.
            if (total < preferred && index == end - 1 && cached != null) {
                cachedWidths[entry] = preferred;
                entry.measuredWidth = preferred;
                entry.widthsByDepth[cell.GetDepth()] = preferred;
                return (int)cached != preferred;
            }
            // A nonzero slot with no cache records the slot total but leaves the cache empty, so
            // the next cell on this column takes this branch again.
            if (cached == null) {
                entry.measuredWidth = total;
                entry.widthsByDepth[cell.GetDepth()] = total;
            }
        }
        return false;
    }
    /// <summary>
    /// Spreads a multi-column cell's required range over the columns it covers, separately on X, Y
    /// and Z. It then does the same width bookkeeping as ApplyCellWidth on the first spanned
    /// column.
    /// </summary>
    private bool DistributeSpannedCell(GridLayout2 cell) {
        AssignNode host = context.GetHost();
        int index = cell.GetIndex();
        ContainerNode3 entry = host.GetEntry(index);
        // Sums the slot widths of all spanned columns. Example: span 3 with slots 40, 0 and 60
        // gives 100.
        int total = ((ITimingValues)entry.GetValueNode()).GetSlot(context);
        int end = index + cell.GetOwner().GetSpan();
        for (int next = index + 1; next < end; next++) {
            ContainerNode3 other = host.GetEntry(next);
            total += ((ITimingValues)other.GetValueNode()).GetSlot(context);
        }
        object cached = FindCachedBox(entry);
        int preferred = cell.GetNavigator().GetPreferredWidth();
        if (index == host.GetEntries().Count - 1) {
            entry.maxExtent = System.Math.Max(entry.maxExtent, cell.GetNavigator().ownerCell.ComputeBounds()[1]);
        }
        if (entry.GetValueNode() is ScaledMetric && cell.GetOwner().GetWidthSpec().GetCount() != 9 && cell.GetOwner().GetWidthSpec() is WeightedValue) {
            entry.SetValueNode(cell.GetOwner().GetWidthSpec());
        }
        IntVector3 range = cell.GetNavigator().GetRange();
        // A zero range needs no distribution, and the method returns before the width bookkeeping
        // at the end.
        if (range.Equals(IntVector3.Zero)) {
            return false;
        }
        // A ready width spec makes Y and Z its fixed slot width, with X taken from the measured
        // range.
        if (cell.GetOwner().GetWidthSpec().IsReady()) {
            int fixedWidth = ((ITimingValues)cell.GetOwner().GetWidthSpec()).GetSlot(context);
            range = IntVector3.Create(0, fixedWidth, fixedWidth).RaiseX(range.GetX());
        }
        double[] sums = new double[3];
        double[] flexibleSums = new double[3];
        DistributionMode[] modes = new DistributionMode[] { DistributionMode.Proportional, DistributionMode.Proportional, DistributionMode.Proportional };
        int scopedCount = 0;
        int variableCount = 0;
        int flexibleCount = 0;
        // Per axis, sums the scopes of the spanned columns. It also counts columns that have a
        // scope, columns whose X differs from Y, and flexible columns, and keeps separate sums for
        // the flexible ones.
        for (int column = index; column < end; column++) {
            IntVector3 scope = host.GetEntry(column).GetScope();
            if (scope != null) {
                sums[0] += scope.GetX();
                sums[1] += scope.GetY();
                sums[2] += scope.GetZ();
                if (scope.GetX() != scope.GetY()) {
                    variableCount++;
                }
                scopedCount++;
            }
            if (host.GetEntry(column).isFlexible) {
                flexibleCount++;
                if (scope != null) {
                    flexibleSums[0] += scope.GetX();
                    flexibleSums[1] += scope.GetY();
                    flexibleSums[2] += scope.GetZ();
                }
            }
        }
        // The combined Y−X slack of the spanned columns. It is the denominator of each column's
        // proportional ratio below.
        double spread = sums[1] - sums[0];
        double[] extra = new double[3];
        // Each axis gets the whole range value where that value exceeds the column sum, and zero
        // where the columns already cover it. Example: X sum 50, range X 80 gives extra[0] = 80,
        // not 30.
        if (range.GetX() > sums[0]) {
            extra[0] = range.GetX();
        }
        if (range.GetY() > sums[1]) {
            extra[1] = range.GetY();
        }
        if (range.GetZ() > sums[2]) {
            extra[2] = range.GetZ();
        }
        if (extra[1] != 0d || extra[2] != 0d || extra[0] != 0d) {
            double span = cell.GetOwner().GetSpan();
            bool excludeFlexible = false;
            // When only some spanned columns are flexible, those columns keep their scope and
            // their sums are removed, so the extra is shared among the non-flexible columns.
            if (span != flexibleCount && flexibleCount != 0) {
                excludeFlexible = true;
                for (int axis = 0; axis < 3; axis++) {
                    sums[axis] -= flexibleSums[axis];
                }
                spread = sums[1] - sums[0];
            }
            double[] shares = new double[3];
            for (int axis = 0; axis < 3; axis++) {
                shares[axis] = extra[axis] / sums[axis];
            }
            // When fewer columns have slack than the span, every axis switches to ByMaximum, which
            // gives each column extra in proportion to its own Y over the Y sum.
            if (variableCount < span) {
                for (int axis = 0; axis < 3; axis++) {
                    modes[axis] = DistributionMode.ByMaximum;
                }
            }
            // With no slack at all, or fewer than two scoped columns, every axis splits evenly as
            // ceiling(extra / span). Example: extra 100 over span 3 gives 34 per column.
            if (spread == 0d || scopedCount < 2) {
                for (int axis = 0; axis < 3; axis++) {
                    shares[axis] = (int)System.Math.Ceiling(extra[axis] / span);
                    modes[axis] = DistributionMode.Uniform;
                }
            }
            // A non-uniform axis whose share is zero keeps each column's current value on that
            // axis.
            for (int axis = 0; axis < 3; axis++) {
                if (modes[axis] != DistributionMode.Uniform && shares[axis] == 0d) {
                    modes[axis] = DistributionMode.Keep;
                }
            }
            for (int column = index; column < end; column++) {
                ContainerNode3 target = host.GetEntry(column);
                IntVector3 scope = target.GetScope();
                if (scope == null) {
                    scope = IntVector3.Zero;
                }
                // The ratio is this column's slack over the current spread. For a two-column span,
                // Y and Z use 1 − ratio, while X keeps ratio. Example: slacks 10 and 30 with
                // spread 40 give the first column X weight 0.25 and Y and Z weight 0.75.
                double ratio = (scope.GetY() - scope.GetX()) / spread;
                double otherRatio = ratio;
                double maxRatio = scope.GetY() / sums[1];
                if (span == 2d) {
                    otherRatio = 1d - ratio;
                }
                double[] widths = new double[3];
                // Every mode below keeps each axis at or above the column's current scope value.
                int[] minimums = new int[] { scope.GetX(), scope.GetY(), scope.GetZ() };
                bool spreadReduced = false;
                for (int axis = 0; axis < 3; axis++) {
                    DistributionMode mode = modes[axis];
                    // Flexible columns excluded above keep their current scope on every axis.
                    if (excludeFlexible && target.isFlexible) {
                        mode = DistributionMode.Keep;
                    }
                    switch (mode) {
                    case DistributionMode.Uniform:
                        // If the even share is below this column's minimum, the share is
                        // recomputed from the extra left after the shortfall. It is written back
                        // into shares, so later columns use it. Example: extra 90, span 3, share
                        // 30, minimum 40 gives ceiling(80 / 3) = 27, and this column gets 40.
                        if (shares[axis] < minimums[axis]) {
                            shares[axis] = (int)System.Math.Ceiling((extra[axis] - (minimums[axis] - shares[axis])) / span);
                        }
                        widths[axis] = System.Math.Max((int)shares[axis], minimums[axis]);
                        continue;
                    case DistributionMode.Keep:
                        widths[axis] = minimums[axis];
                        continue;
                    case DistributionMode.ByMaximum:
                        widths[axis] = System.Math.Max((int)(extra[axis] * maxRatio), minimums[axis]);
                        continue;
                    case DistributionMode.Proportional:
                        break;
                    default:
                        continue;
                    }
                    double weight = ratio;
                    if (axis != 0) {
                        weight = otherRatio;
                    }
                    double share = extra[axis] * weight;
                    // A proportional share below the minimum keeps the minimum and subtracts it
                    // from the remaining extra. It also removes this column's slack from the
                    // spread once, so later columns divide by the smaller spread.
                    if (share < minimums[axis]) {
                        if (!spreadReduced) {
                            spread -= scope.GetY() - scope.GetX();
                            spreadReduced = true;
                        }
                        extra[axis] -= minimums[axis];
                        widths[axis] = minimums[axis];
                    } else {
                        widths[axis] = System.Math.Max((int)share, minimums[axis]);
                    }
                }
                // The new scope is built from zero by raising each axis to its computed width.
                target.SetScope(IntVector3.Zero.RaiseX((int)widths[0]).RaiseY((int)widths[1]).RaiseZ((int)widths[2]));
            }
        }
        // Same bookkeeping as ApplyCellWidth, applied to the first spanned column with the summed
        // slot total. This branch returns true when the preferred width equals the cached one.
        if (total == 0) {
            if (cached == null) {
                cachedWidths[entry] = preferred;
                entry.measuredWidth = preferred;
                entry.widthsByDepth[cell.GetDepth()] = preferred;
            }
        } else {
            if (total < preferred && index == end - 1 && cached != null) {
                cachedWidths[entry] = preferred;
                entry.measuredWidth = preferred;
                entry.widthsByDepth[cell.GetDepth()] = preferred;
                return (int)cached == preferred;
            }
            if (cached == null) {
                entry.measuredWidth = total;
                entry.widthsByDepth[cell.GetDepth()] = total;
            }
        }
        return false;
    }
    /// <summary>
    /// Applies every GridLayout2 item of the row's primary target. The non-short-circuit | keeps
    /// processing cells after a change has been seen.
    /// </summary>
    private bool ApplyCellWidths(LinkAnnotation2 row) {
        bool changed = false;
        ICursor2<ChannelBase2> cursor = new ListCursor3<ChannelBase2>(row.GetPrimaryTarget().GetItems());
        while (cursor.MoveNext()) {
            ChannelBase2 item = cursor.Next();
            if (item is GridLayout2) {
                changed = ApplyCellWidth((GridLayout2)item) | changed;
            }
        }
        return changed;
    }
    private bool ApplyCellWidths(ICursor2<IGraphicsState2> items) {
        bool changed = false;
        while (items.MoveNext()) {
            // Each item is cast to WxyHolderBase. Only items whose parent node is a
            // LinkAnnotation2 are processed; the rest are skipped.
            NodeBase6 parent = ((WxyHolderBase)items.Next()).GetParentNode();
            if (parent is LinkAnnotation2) {
                changed = ApplyCellWidths((LinkAnnotation2)parent) | changed;
            }
        }
        return changed;
    }
    private bool ApplyCellWidths(System.Collections.Generic.List<IGraphicsState2> items) {
        // Runs one full width pass: deferred spans are cleared, single-column cells are applied,
        // then spanned cells are distributed. Relayout is requested only when a single-column
        // change was seen and the host allows relayout.
        spannedCells.Clear();
        AssignNode host = context.GetHost();
        bool needsRelayout = ApplyCellWidths((ICursor2<IGraphicsState2>)new ListCursor3<IGraphicsState2>(items)) && host.AllowsRelayout();
        // Spanned cells are ordered by ascending X of their navigator range, so later spans see
        // scopes already raised by earlier ones.
        spannedCells.Sort((first, second) => first.GetNavigator().GetRange().GetX() - second.GetNavigator().GetRange().GetX());
        foreach (GridLayout2 cell in spannedCells) {
            DistributeSpannedCell(cell);
        }
        return needsRelayout;
    }
    /// <summary>
    /// Builds header, footer and body in that order, each followed by a width pass. When a pass
    /// asks for relayout, the affected builders are recreated, their cached lists are dropped, and
    /// the method calls itself again. This repeats until no pass reports a change.
    /// </summary>
    public System.Collections.Generic.List<IGraphicsState2> BuildLines(RenderOptions6 options, int width) {
        System.Collections.Generic.List<IGraphicsState2> body;
        StatusDescriptor headerAtStart = null;
        StatusDescriptor headerAtEnd = null;
        StatusDescriptor footer = null;
        if (headerBuilder != null) {
            // Header rows are inserted only in the call that builds them. When headerItems is
            // already set, both header descriptors stay null.
            if (headerItems == null) {
                headerItems = BuildSection(headerBuilder, options, width, 1);
                // A header change rebuilds only the header.
                if (ApplyCellWidths(headerItems)) {
                    AssignNode host = context.GetHost();
                    headerBuilder = new RowGroupBuilder(host, 1);
                    headerItems = null;
                    return BuildLines(options, width);
                }
                leadingWidth = ElementScanner.SumAllShallow(headerItems);
                HeaderContentElement header = new HeaderContentElement(GetContext(), true, headerItems);
                StatusDescriptor descriptor = new StatusDescriptor(leadingWidth, header, false);
                // The host decides whether the header descriptor goes before or after the body
                // rows.
                if (GetContext().GetHost().IsHeaderFirst()) {
                    headerAtStart = descriptor;
                } else {
                    headerAtEnd = descriptor;
                }
            }
        }
        if (footerBuilder != null && footerItems == null) {
            footerItems = BuildSection(footerBuilder, options, width, 2);
            // A footer change resets the header as well, when one exists, before rebuilding the
            // footer.
            if (ApplyCellWidths(footerItems)) {
                AssignNode host = context.GetHost();
                if (headerBuilder != null) {
                    headerBuilder = new RowGroupBuilder(host, 1);
                    headerItems = null;
                }
                footerBuilder = new RowGroupBuilder(host, 2);
                footerItems = null;
                return BuildLines(options, width);
            }
            trailingWidth = ElementScanner.SumAllShallow(footerItems);
            HeaderContentElement footerContent = new HeaderContentElement(GetContext(), false, footerItems);
            footer = new StatusDescriptor(trailingWidth, footerContent, false);
        }
        // The body is rebuilt on every call. A body change resets all three sections.
        body = BuildSection(bodyBuilder, options, width, 0);
        if (ApplyCellWidths(body)) {
            AssignNode host = context.GetHost();
            if (headerBuilder != null) {
                headerBuilder = new RowGroupBuilder(host, 1);
                headerItems = null;
            }
            if (footerBuilder != null) {
                footerBuilder = new RowGroupBuilder(host, 2);
                footerItems = null;
            }
            bodyBuilder = new RowGroupBuilder(host, 0);
            return BuildLines(options, width);
        }
        // A header at the start goes after a leading selectable row, so at index 1 in that case. A
        // header or footer at the end goes before a trailing selectable row. Example: five rows
        // with a selectable last row put the end header at 4; the footer then lands at 5, after
        // the header and before that row.
        if (headerAtStart != null) {
            int position = 0;
            if (body.Count > 0 && ((WxyHolderBase)body[0]).IsSelectable()) {
                position++;
            }
            body.Insert(position, headerAtStart);
        } else if (headerAtEnd != null) {
            int position = body.Count;
            if (body.Count > 0 && ((WxyHolderBase)body[body.Count - 1]).IsSelectable()) {
                position--;
            }
            body.Insert(position, headerAtEnd);
        }
        if (footer != null) {
            int position = body.Count;
            if (body.Count > 0 && ((WxyHolderBase)body[body.Count - 1]).IsSelectable()) {
                position--;
            }
            body.Insert(position, footer);
        }
        return body;
    }
    /// <summary>
    /// Lays out each block group returned by the builder until it returns null, concatenating the
    /// rows. The section argument is the same 0, 1 or 2 id that BuildLines uses.
    /// </summary>
    private System.Collections.Generic.List<IGraphicsState2> BuildSection(RowGroupBuilder builder, RenderOptions6 options, int width, int section) {
        System.Collections.Generic.List<IGraphicsState2> items = new System.Collections.Generic.List<IGraphicsState2>();
        // Cleared so DistributeExtraWidth sees only this section's groups.
        groupSizes.Clear();
        TagGroup[] groups = builder.BuildBlocks();
        options.ResetStyles();
        // The value 9 set here is the same value the loop later compares the resolved indent
        // against.
        options.SetSpacing(9);
        options.SetIndent(9);
        IQueue<IGraphicsState2> cursor;
        System.Collections.Generic.List<IGraphicsState2> rows;
        WxyHolderBase lastItem;
        AlignmentKind endStyle = AlignmentKind.None;
        int spacing = 9;
        if (groups != null) {
            // Outside compact mode, the panel records half the border width of the first cell's
            // primary style and of the last cell's secondary style. Integer division turns 3 into
            // 1.
            if (!IsCompactMode()) {
                System.Collections.Generic.List<ChannelBase2> cells = groups[0].GetItems();
                if (cells.Count != 0) {
                    context.SetMeasuredHeight(cells[0].primaryCursor.GetStyle().GetBorderWidth() / 2);
                    context.SetStartOffset(cells[cells.Count - 1].secondaryCursor.GetStyle().GetBorderWidth() / 2);
                }
            }
            GridLayout layout = new GridLayout(GetContext(), groups, solver);
            rows = layout.ArrangeRows(options, width, section);
            // Dictionary.Add throws if the same first block is seen twice in one section.
            groupSizes.Add(groups[0], rows.Count);
            endStyle = endStyle.Combine(options.GetEndStyle());
            spacing = options.GetSpacing();
            int indent = options.GetIndent();
            items.AddRange(rows);
            while ((groups = builder.BuildBlocks()) != null) {
                GridLayout nextLayout = new GridLayout(GetContext(), groups, solver);
                // For each later group, the previous group's end style is combined with this
                // group's start style and the base alignment to give the gap before and after. A
                // resolved indent other than 9 replaces them with −DefaultLimit and the indent.
                AlignmentKind startStyle = options.GetStartStyle();
                options.ResetStartStyle();
                rows = nextLayout.ArrangeRows(options, width, section);
                groupSizes.Add(groups[0], rows.Count);
                AlignmentKind combined = startStyle.Combine(options.GetEndStyle());
                options.ResetEndStyle();
                AlignmentKind aligned = combined.Combine(GetContext().GetBaseAlignment());
                int before = aligned.GetLeading();
                int after = aligned.GetTrailing();
                indent = PriorityResolver.HigherPriority(indent, options.GetSpacing());
                if (indent != 9) {
                    before = -OperandBase.DefaultLimit;
                    after = indent;
                }
                // The gap is written onto the last existing item, or onto the item before it when
                // the last item is a Segment.
                cursor = new ListCursor3<IGraphicsState2>(items, items.Count);
                lastItem = (WxyHolderBase)cursor.Previous();
                OperatorRange range;
                if (lastItem is Segment) {
                    range = (OperatorRange)cursor.Previous();
                } else {
                    range = (OperatorRange)lastItem;
                }
                range.SetIndex(before);
                range.SetCode(after);
                items.AddRange(rows);
                indent = options.GetIndent();
            }
        }
        // The panel receives the number of groups built in this section.
        GetContext().SetEndOffset(groupSizes.Count);
        // After all groups, a trailing Segment makes the item before it take DefaultLimit as its
        // index. Any other last item is removed.
        cursor = new ListCursor3<IGraphicsState2>(items, items.Count);
        lastItem = cursor.HasPrevious() ? (WxyHolderBase)cursor.Previous() : null;
        if (lastItem != null) {
            if (lastItem is Segment) {
                ((OperatorRange)cursor.Previous()).SetIndex(OperandBase.DefaultLimit);
            } else {
                cursor.RemoveCurrent();
            }
        }
        // Extra width is spread only when the resolved spacing's count is not 9.
        if (GetContext().GetHost().GetStyleResolver().ResolveSpacing(this).GetCount() != 9) {
            DistributeExtraWidth(items);
        }
        // The end style and spacing taken from the first group are written back onto the options
        // after the loop.
        options.AddEndStyle(endStyle);
        options.SetSpacing(spacing);
        // Leading and trailing limits apply only to the body, section 0. A limit of zero is
        // skipped.
        int leadingLimit = ((ITimingValues)GetContext().GetHost().GetLeadingLimit()).GetSlot();
        if (leadingLimit != 0 && section == 0) {
            ElementScanner.FitsWithinCount(items, leadingLimit);
        }
        int trailingLimit = ((ITimingValues)GetContext().GetHost().GetTrailingLimit()).GetSlot();
        if (trailingLimit != 0 && section == 0) {
            ElementScanner.FitsWithinCountReverse(items, trailingLimit);
        }
        return items;
    }
    /// <summary>
    /// Computes the available width from the resolved box width minus the style insets, and the
    /// used width from the sum of each group's head X. Groups whose leading width count is 9 share
    /// the rest when there are any; otherwise every group does. Each receiving group's head X grows
    /// by its share, and a padding of half the share is inserted before and after its rows.
    /// </summary>
    private void DistributeExtraWidth(System.Collections.Generic.List<IGraphicsState2> items) {
        StyleSpec style = GetContext().GetHost().GetStyleSpec();
        int available = ((ITimingValues)GetContext().GetHost().GetStyleResolver().ResolveBox(GetContext()).GetWidth()).GetSlot(GetContext());
        if (GetContext().GetHost().IsCompact()) {
            available -= style.TotalKindsZeroOne(false, GetContext());
        } else {
            available -= style.SizedKindZero(false, GetContext()) + style.SizedKindOne(false, GetContext());
        }
        int used = 0;
        int autoCount = 0;
        foreach (TagGroup group in groupSizes.Keys) {
            used += group.GetHead().GetX();
            if (group.GetLeadingRecord().GetWidthValue().GetCount() == 9) {
                autoCount++;
            }
        }
        if (available > used) {
            // Example: available 600, used 400, two groups with count 9 among four gives extra
            // 200, share 100 and padding 50 on each side of those two groups.
            int extra = available - used;
            bool onlyAuto = autoCount != 0;
            int share;
            if (onlyAuto) {
                share = extra / autoCount;
            } else {
                share = extra / groupSizes.Count;
            }
            int padding = share / 2;
            // Tracks the start index of the current group in items. It advances by the group's row
            // count, plus 2 for the two inserted paddings.
            int position = 0;
            foreach (TagGroup group in groupSizes.Keys) {
                if (!onlyAuto || group.GetLeadingRecord().GetWidthValue().GetCount() == 9) {
                    group.SetHead(group.GetHead().RaiseX(group.GetHead().GetX() + share));
                    int insertAt = ElementScanner.FindNextStart(items, position);
                    items.Insert(insertAt, new StatusDescriptor(padding, new NestedNode(GetContext(), null), true));
                    // The trailing padding goes after the last start found at the group's end,
                    // clamped to the final item when the group reaches the end of the list.
                    if (position + groupSizes[group] >= items.Count) {
                        insertAt = ElementScanner.FindLastStart(items, items.Count - 1);
                    } else {
                        insertAt = ElementScanner.FindLastStart(items, position + groupSizes[group]);
                    }
                    items.Insert(insertAt + 1, new StatusDescriptor(padding, new NestedNode(GetContext(), null), true));
                    position += 2;
                }
                position += groupSizes[group];
            }
        }
    }
    internal int GetOffsetOf(GridLayout2 cell) {
        return ComputeIndexOffset(cell.GetIndex());
    }
    /// <summary>
    /// Example: baseOffset 10 with a preceding total of 250 for index + 1 gives 260.
    /// </summary>
    protected internal int ComputeIndexOffset(int index) {
        return baseOffset + GetContext().GetMetricsCache().GetPrecedingTotal(index + 1, GetContext());
    }
    /// <summary>
    /// Sorts the incoming nodes into header, footer and body rows. It then lays out header, body
    /// and footer in that order through one TextLineLayout4, with the host's pending markers
    /// applied as opening before and closing after.
    /// </summary>
    internal void LayoutElements(ICursor2<NodeBase6> nodes, RenderOptions6 options) {
        accumulatedExtent = 0;
        System.Collections.Generic.List<IGraphicsState2> footerRows;
        TextLineLayout4 lineLayout = new TextLineLayout4(this, options);
        System.Collections.Generic.List<IGraphicsState2> headerRows;
        NodeBase6 first;
        System.Collections.Generic.Dictionary<string, MarkerClassHandler> pending;
        System.Collections.Generic.List<LinkAnnotation2> bodyRows = new System.Collections.Generic.List<LinkAnnotation2>();
        headerRows = null;
        footerRows = null;
        first = null;
        NodeBase6 last = null;
        NodeBase6 lastIndexed = null;
        while (nodes.MoveNext()) {
            NodeBase6 node = nodes.Next();
            // Proxy nodes are replaced by their target, and null targets are skipped.
            if (node is SegmentMerger2.ProxyNode) {
                node = ((SegmentMerger2.ProxyNode)node).GetTarget();
            }
            if (node != null) {
                if (first == null) {
                    first = node;
                }
                last = node;
                // The last node with a non-negative index decides whether the markers count as
                // trailing.
                if (node.GetIndex() >= 0) {
                    lastIndexed = node;
                }
                if (node is HeaderContentElement) {
                    HeaderContentElement header = (HeaderContentElement)node;
                    if (header.IsHeader) {
                        headerRows = header.Items;
                    } else {
                        footerRows = header.Items;
                    }
                } else if (!(node is ParenthesizedList) && node is LinkAnnotation2) {
                    bodyRows.Add((LinkAnnotation2)node);
                }
            }
        }
        if (last is ParenthesizedList) {
            ParenthesizedList list = (ParenthesizedList)last;
            if (list.leadingRows != null) {
                headerRows = list.leadingRows;
            }
            if (list.trailingRows != null) {
                footerRows = list.trailingRows;
            }
        }
        pending = GetContext().GetHost().GetPending();
        if (pending != null) {
            GetContext().GetMarkerDispatcher().ApplyMarkers(pending, true, GetContext().IsLeadingNode(first), GetContext().IsTrailingNode(lastIndexed));
        }
        if (headerRows != null) {
            LayoutSection(headerRows, context.GetHost().GetHeaderSource(), lineLayout, false);
        }
        if (bodyRows.Count != 0) {
            // The body closes as the last part only when no footer follows it.
            LayoutBody(new ListCursor3<LinkAnnotation2>(bodyRows), lineLayout, footerRows == null);
        }
        if (footerRows != null) {
            LayoutSection(footerRows, context.GetHost().GetFooterSource(), lineLayout, true);
        }
        accumulatedExtent += lineLayout.GetCurrentOffset();
        if (pending != null) {
            GetContext().GetMarkerDispatcher().ApplyMarkers(pending, false, GetContext().IsLeadingNode(first), GetContext().IsTrailingNode(lastIndexed));
        }
    }
    private void LayoutSection(System.Collections.Generic.List<IGraphicsState2> rows, LinkTarget source, TextLineLayout4 lineLayout, bool isFooter) {
        System.Collections.Generic.List<LinkAnnotation2> annotations = new System.Collections.Generic.List<LinkAnnotation2>(rows.Count);
        ICursor2<NodeBase6> cursor = new RangeEnumerator2<IGraphicsState2>(rows);
        while (cursor.MoveNext()) {
            NodeBase6 node = cursor.Next();
            if (node is LinkAnnotation2) {
                annotations.Add((LinkAnnotation2)node);
            }
        }
        LayoutRun(annotations, lineLayout, source, true, true, true, isFooter);
    }
    /// <summary>
    /// Groups consecutive rows that share the same first source, compared by reference, into runs.
    /// Example: sources A, A, B lay out [A, A] without closing the line, then [B] as last. Only the
    /// first run's start depends on the open bit and left marker, and only the last run's end
    /// depends on the closed bit and right marker.
    /// </summary>
    private void LayoutBody(ICursor2<LinkAnnotation2> rows, TextLineLayout4 lineLayout, bool isLast) {
        // The body is bracketed by MarkAllDirty before and ClearDirty after.
        lineLayout.MarkAllDirty();
        System.Collections.Generic.List<LinkAnnotation2> run = new System.Collections.Generic.List<LinkAnnotation2>();
        LinkAnnotation2 row = rows.Next();
        bool opensRun = row.IsBitSet(LinkAnnotation2.OpenBit) && row.GetPrimaryTarget().CheckMarker(TagGroup.LeftMarker);
        LinkTarget source = row.GetFirstSource();
        run.Add(row);
        while (rows.MoveNext()) {
            row = rows.Next();
            if (!object.ReferenceEquals(row.GetFirstSource(), source)) {
                LayoutRun(run, lineLayout, source, opensRun, true, false, false);
                opensRun = true;
                run.Clear();
                source = row.GetFirstSource();
            }
            run.Add(row);
        }
        bool closesRun = row.IsBitSet(LinkAnnotation2.ClosedBit) && row.GetPrimaryTarget().CheckMarker(TagGroup.RightMarker);
        LayoutRun(run, lineLayout, source, opensRun, closesRun, true, isLast);
        lineLayout.ClearDirty();
    }
    /// <summary>
    /// Applies the source's pending markers as opening, begins a line, adds every row's segments,
    /// then applies the closing markers before ending the line.
    /// </summary>
    private void LayoutRun(System.Collections.Generic.List<LinkAnnotation2> rows, TextLineLayout4 lineLayout, LinkTarget source, bool isStart, bool isEnd, bool closeLine, bool isLast) {
        GetContext().GetMarkerDispatcher().ApplyMarkers(source.GetPending(), true, isStart, isEnd);
        lineLayout.BeginLine(source);
        ICursor2<LinkAnnotation2> cursor = new ListCursor3<LinkAnnotation2>(rows);
        while (cursor.MoveNext()) {
            lineLayout.AddSegments(cursor.Next());
        }
        GetContext().GetMarkerDispatcher().ApplyMarkers(source.GetPending(), false, isStart, isEnd);
        lineLayout.EndLine(closeLine, isLast);
    }
    internal void SetBaseOffset(int offset) {
        baseOffset = offset;
    }
    internal int GetAccumulatedExtent() {
        return accumulatedExtent;
    }
    public int ComputeOffset(int index, TreeNodeBase node) {
        return context.GetMetricValue(index, node);
    }
}
