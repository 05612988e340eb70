/*
 * Lays out and places a panel whose host is an AssignNode: it sizes the panel's columns, produces
 * the graphics items for its lines and positions one draw surface. PrepareLayout reads the margins
 * and half-border paddings. BuildItems then fixes the width, runs DistributeColumns for a
 * suppressed host, builds lines through a LayoutBuilder4 and adds border, decoration and spacing
 * items. PlaceItems later lays the elements out on the surface, centres wrapped margins, writes
 * queued item borders and edges, and sets position and level. PlaceItems reuses the layoutBuilder
 * that BuildItems creates, so BuildItems must run first. Edge flags and vectors gathered between
 * the calls are cleared at the end of both methods, and the surface is dropped after placement.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class ChartBarPanel : ContentElement, ITagBinder
{
    /// <summary>
    /// Created in BuildItems, and also in DistributeColumns; PlaceItems and GetMetricValue read the
    /// instance left from the latest build.
    /// </summary>
    private LayoutBuilder4 layoutBuilder;
    /// <summary>
    /// Column allocator for the host; DistributeColumns replaces it with a fresh instance after
    /// distributing, so each pass starts from a new allocator.
    /// </summary>
    private AmountAllocator metricsCache;
    /// <summary>
    /// Created lazily by EnsureVisual and set back to null at the end of PlaceItems and in
    /// ResetState, so each placement pass gets its own surface.
    /// </summary>
    internal ItemLayout drawSurface;
    /// <summary>
    /// Computed once by BuildItems while it is zero and the host is not suppressed; GetMetricValue
    /// returns it for kind 11 queries.
    /// </summary>
    private double defaultExtent;
    /// <summary>
    /// Cleared by PrepareLayout when the host is not suppressed and has an explicit mid width
    /// bound; nothing in this class sets it back to true.
    /// </summary>
    private bool widthUnset = true;
    /// <summary>
    /// These four flags are set only by MarkStartEmpty and MarkEndEmpty when no edge vector is
    /// given, and PlaceItems passes them to the start and end edge writers.
    /// </summary>
    private bool startEmptyAtStart;
    private bool startEmptyAtCenter;
    private bool endEmptyAtStart;
    private bool endEmptyAtCenter;
    private IntVector3 startVector;
    private IntVector3 centerVector;
    private int leftPadding;
    private int topPadding;
    /// <summary>
    /// Items queued by QueueDraw whose borders can only be written once PlaceItems knows the
    /// laid-out height; created on first use and cleared after writing.
    /// </summary>
    private System.Collections.Generic.List<ChartBarPanel.DeferredDraw> deferredDraws;
    private NodeBase6 renderer;
    /// <summary>
    /// Float width at line position 0 with argument 3, taken from the line builder in BuildItems;
    /// it is also the surface's order value and part of the base offset in PlaceItems.
    /// </summary>
    private int measuredWidth;
    private int measuredHeight;
    private int startOffset;
    private int endOffset;
    public ChartBarPanel(AssignNode host) : base(host)
    {
        metricsCache = new AmountAllocator(host);
    }
    public AssignNode GetHost()
    {
        return (AssignNode)Owner;
    }
    public AmountAllocator GetMetricsCache()
    {
        return metricsCache;
    }
    public override void PrepareLayout()
    {
        // Margins are evaluated against this panel, so their slot values depend on its current
        // layout state.
        StartMargin = ((ITimingValues)GetHost().GetMargins().StartExpression).GetSlot(this);
        EndMargin = ((ITimingValues)GetHost().GetMargins().EndExpression).GetSlot(this);
        if (GetHost().HasBorder())
        {
            // Padding is half of each border's unit value, using integer division: a left border
            // of 3 gives a padding of 1.
            leftPadding = ((ITimingValues)GetHost().GetBorderSet().GetLeftBorder().GetIfUnit()).GetSlot(this) / 2;
            topPadding = ((ITimingValues)GetHost().GetBorderSet().GetTopBorder().GetIfUnit()).GetSlot(this) / 2;
        }
        else
        {
            leftPadding = 0;
            topPadding = 0;
        }
        // Any mid-bound count other than 9 is treated as an explicit width. Once set, this lets
        // BuildItems widen the panel to the allocator's column sum.
        if (!GetHost().IsSuppressed() && GetHost().GetWidthBounds().GetMidBound(this).GetCount() != 9)
        {
            widthUnset = false;
        }
    }
    /// <summary>
    /// Called at the end of both BuildItems and PlaceItems so edge state from one pass cannot leak
    /// into the next.
    /// </summary>
    private void ClearEdgeFlags()
    {
        startEmptyAtStart = false;
        startEmptyAtCenter = false;
        endEmptyAtStart = false;
        endEmptyAtCenter = false;
        startVector = null;
        centerVector = null;
    }
    /// <summary>
    /// Only Start and Center have surfaces; any other side yields null.
    /// </summary>
    public DualSurfaceState GetSideHandle(Position3 side)
    {
        if (Position3.Start == side)
        {
            return GetStartSurface();
        }
        else if (Position3.Center == side)
        {
            return GetCenterSurface();
        }
        return null;
    }
    public int GetLeftPadding()
    {
        return leftPadding;
    }
    public int GetTopPadding()
    {
        return topPadding;
    }
    internal int GetMeasuredWidth()
    {
        return measuredWidth;
    }
    internal int GetMeasuredHeight()
    {
        return measuredHeight;
    }
    internal void SetMeasuredHeight(int value)
    {
        measuredHeight = value;
    }
    internal int GetStartOffset()
    {
        return startOffset;
    }
    internal void SetStartOffset(int value)
    {
        startOffset = value;
    }
    internal int GetEndOffset()
    {
        return endOffset;
    }
    internal void SetEndOffset(int value)
    {
        endOffset = value;
    }
    /// <summary>
    /// Measures the panel and returns its graphics items. The width is fixed first, from the
    /// explicit mid bound or automatically, then it may grow to the column sum. For a suppressed
    /// host the columns are distributed before the lines are built. Line items are wrapped by
    /// leading and trailing decorations, border items and optional spacing ranges, and the total
    /// vertical extent is reported back to the line builder as spaces.
    /// </summary>
    public override System.Collections.Generic.List<IGraphicsState2> BuildItems(RenderOptions6 options, int depth)
    {
        LineBoxBuilder lineBuilder = ContentElement.FindLineContext(this).GetLineBuilder();
        // Stored for later use as the surface's order value and as part of the placement base
        // offset.
        measuredWidth = lineBuilder.GetFloatWidthAt(0, 3);
        System.Collections.Generic.List<IGraphicsState2> items = new System.Collections.Generic.List<IGraphicsState2>();
        AvailableDepth = options.GetDepth();
        // A mid bound whose count is not 9 supplies a fixed width. Otherwise an automatic width is
        // reported (only for a non-suppressed host) and chosen by FixWidth.
        if (GetHost().GetWidthBounds().GetMidBound(this).GetCount() != 9)
        {
            int explicitWidth = ((ITimingValues)GetHost().GetWidthBounds().GetMidBound(this).GetIfUnit()).GetSlot(this);
            FixWidth(explicitWidth);
        }
        else
        {
            if (!GetHost().IsSuppressed())
            {
                ServiceLocator3.ResolveService(GetHost().GetOwnerDocument().GetServiceKey()).ReportAutoWidth(this, GetHost().GetLocation());
            }
            FixWidth();
        }
        int totalWidth = metricsCache.SumAll(this);
        // Only hosts with an explicit width and no suppression widen here. If the columns sum to
        // 520 and the fixed width is 500, the width becomes 520.
        if (!widthUnset)
        {
            if (totalWidth > GetLayoutWidth())
            {
                FixWidth(totalWidth);
            }
        }
        // The limit is the available depth minus the reserved extent. A wider layout is reported
        // as an overflow but is not clamped here.
        int limit = AvailableDepth - GetReservedExtent();
        if (GetLayoutWidth() > limit)
        {
            ServiceLocator3.ResolveService(GetHost().GetOwnerDocument().GetServiceKey()).ReportOverflow(this, GetHost().GetName(), GetLayoutWidth(), options.GetDepth(), GetHost().GetLocation());
        }
        if (!GetHost().IsSuppressed() && defaultExtent == 0)
        {
            defaultExtent = metricsCache.ComputeDefaultExtent(this);
        }
        // Leading items and start border items are added with the first-time flag only before
        // DecorationsAdded is set, so repeated builds do not duplicate the leading decorations.
        if (!DecorationsAdded)
        {
            AddLeadingItems(items, depth);
        }
        if (GetHost().HasBorder())
        {
            AddStartBorderItems(items, DecorationsAdded ? false : true);
            DecorationsAdded = true;
            ApplyBorderStyles(options);
        }
        if (GetHost().IsSuppressed())
        {
            // A suppressed host sets its column widths here, before the line building below reads
            // them.
            DistributeColumns(options, depth);
        }
        layoutBuilder = new LayoutBuilder4(this);
        // The child options inherit depth and rules from the caller; the styles they collect are
        // merged back into options below.
        RenderOptions6 lineOptions = new RenderOptions6(0, options);
        lineOptions.SetDepth(options.GetDepth());
        lineOptions.CopyRules(options);
        System.Collections.Generic.List<IGraphicsState2> lines = layoutBuilder.BuildLines(lineOptions, depth);
        ICursor2<IGraphicsState2> cursor = new ListCursor3<IGraphicsState2>(lines);
        // Every line item is expected to be a WxyHolderBase, and its parent node is resolved
        // before the lines are appended.
        while (cursor.MoveNext())
        {
            WxyHolderBase holder = (WxyHolderBase)cursor.Next();
            Resolve(holder.GetParentNode());
        }
        AppendItems(lines, items);
        // After the lines are built the width is synced to the allocator sum: always when there is
        // no explicit mid width, otherwise only when the sum is larger.
        if (GetHost().GetWidthBounds().GetMidBound(this).GetCount() == 9 || GetLayoutWidth() < GetMetricsCache().SumAll(this))
        {
            SetLayoutWidth(GetMetricsCache().SumAll(this));
        }
        // Own styles are added before the ones collected from the lines, separately for the end
        // and the start lists.
        options.AddEndStyle(GetOwnEndStyle());
        options.AddEndStyle(lineOptions.GetEndStyle());
        options.AddStartStyle(GetOwnStartStyle());
        options.AddStartStyle(lineOptions.GetStartStyle());
        if (GetHost().HasBorder())
        {
            AddEndBorderItems(items, true);
        }
        AddTrailingItems(items, depth);
        // The leading spacing range is skipped for hidden options. Each range uses the
        // higher-priority value of the host's setting and the line options' value, and a result of
        // 9 adds no range.
        if (!options.IsHidden())
        {
            int leading;
            leading = PriorityResolver.HigherPriority(GetHost().GetColumns(), lineOptions.GetSpacing());
            if (leading != 9)
            {
                items.Insert(0, new OperatorRange(GetRenderer(), 0, -OperandBase.DefaultLimit, leading, options));
            }
        }
        int trailing = PriorityResolver.HigherPriority(GetHost().GetRowSpacing(), lineOptions.GetIndent());
        if (trailing != 9)
        {
            items.Add(new OperatorRange(GetRenderer(), 0, -OperandBase.DefaultLimit, trailing, options));
        }
        SetDirty(true);
        ClearEdgeFlags();
        // Reports the summed vertical extent of the produced items to the enclosing line builder.
        lineBuilder.AddSpaces(1, SuixraViatents(items));
        return items;
    }
    /// <summary>
    /// Sums the Y extent of every BracketedNode, BracketedNode2 and SeparatorNode item, plus the
    /// operand of every StatusDescriptor item. Items of any other type add nothing, and an empty
    /// list gives 0.
    /// </summary>
    private int SuixraViatents(System.Collections.Generic.List<IGraphicsState2> items)
    {
        IGraphicsState2 current = null;
        int total = 0;
        foreach (IGraphicsState2 item in items)
        {
            current = item;
            BracketedNode bracketed = current as BracketedNode;
            if (bracketed != null)
            {
                total += bracketed.GetExtent().GetY();
                continue;
            }
            BracketedNode2 bracketed2 = current as BracketedNode2;
            if (bracketed2 != null)
            {
                total += bracketed2.GetExtent().GetY();
                continue;
            }
            SeparatorNode separator = current as SeparatorNode;
            if (separator != null)
            {
                total += separator.GetExtent().GetY();
                continue;
            }
            StatusDescriptor status = current as StatusDescriptor;
            if (status != null)
            {
                total += status.GetOperand();
                continue;
            }
        }
        return total;
    }
    /// <summary>
    /// Assigns widths to the allocator's active columns. Only the call that wins the thread-wide
    /// LayoutScope claim computes preferred widths and scales them. A call that does not win the
    /// claim only totals the minimum and preferred widths and publishes them as the layout width
    /// and output mode. Either way the allocator is replaced at the end, and the scope is always
    /// disposed.
    /// </summary>
    private void DistributeColumns(RenderOptions6 options, int depth)
    {
        LayoutScope scope = CreateScope();
        try
        {
            int count = GetMetricsCache().GetActiveCount();
            if (count == 0)
            {
                // With no active columns nothing is computed, and the allocator is not replaced.
                return;
            }
            // Without an explicit mid width, the caller's depth is the space to share.
            bool hasExplicitWidth = GetHost().GetWidthBounds().GetMidBound(this).GetCount() != 9;
            int available;
            if (hasExplicitWidth)
            {
                available = ((ITimingValues)GetHost().GetWidthBounds().GetMidBound(this).GetIfUnit()).GetSlot(this);
            }
            else
            {
                available = options.GetDepth();
            }
            layoutBuilder = new LayoutBuilder4(this);
            RenderOptions6 lineOptions = new RenderOptions6(0, options);
            lineOptions.SetDepth(available);
            lineOptions.CopyRules(options);
            // Lines are built here only so the columns' scopes and value nodes are filled in; the
            // result is discarded.
            layoutBuilder.BuildLines(lineOptions, depth);
            System.Collections.Generic.List<ContainerNode3> flexible = new System.Collections.Generic.List<ContainerNode3>();
            int preferredTotal = 0;
            if (scope.IsOwner())
            {
                GetMetricsCache().ApplyCaps(this);
                int required = GetMetricsCache().SumRequired(this);
                // With an explicit width, no pending slot and a required total different from the
                // available space, the allocator spreads the width itself, and the rest of this
                // method is skipped.
                if (hasExplicitWidth && !GetMetricsCache().HasPendingSlot(this) && available != required)
                {
                    GetMetricsCache().Distribute(this, available);
                    metricsCache = new AmountAllocator(GetHost());
                    return;
                }
                int allocated = GetMetricsCache().Allocate(this, available);
                bool pendingNonFixed = metricsCache.HasPendingNonFixed(this);
                // Non-fixed columns still pending are reduced only when space is left over after
                // the required and allocated amounts.
                if (available > required + allocated && pendingNonFixed)
                {
                    metricsCache.ReduceToFit(this, available);
                }
                required = GetMetricsCache().SumRequired(this);
                // From here on, available means the space left after the required widths are
                // taken.
                available = available - required;
                for (int index = 1; index <= count; index++)
                {
                    ContainerNode3 column = GetMetricsCache().GetSlot(index);
                    // Columns that already have a ready, non-zero value keep it; only the rest are
                    // sized below.
                    if (!column.GetValueNode().IsReady() || ((ITimingValues)column.GetValueNode()).GetSlot(this) == 0)
                    {
                        WeightedValue weighted = column.GetValueNode() as WeightedValue;
                        if (weighted != null)
                        {
                            int preferred;
                            int maximum;
                            // A weighted column's preferred and maximum widths start at its
                            // percentage of the remaining space: 25 percent of 400 gives 100. If
                            // the scope's minimum exceeds that, the preferred width becomes the
                            // scope's Y, the maximum is at least the preferred width, and the
                            // minimum comes from the scope's X.
                            preferred = maximum = (int)(weighted.WeightPercent() / 100d * available);
                            IntVector3 range = column.GetScope();
                            int minimum = 0;
                            if (range != null)
                            {
                                if (range.GetX() > preferred)
                                {
                                    preferred = range.GetY();
                                }
                                maximum = range.GetZ() > preferred ? range.GetZ() : preferred;
                                minimum = range.GetX();
                            }
                            column.SetScope(IntVector3.Create(minimum, preferred, maximum));
                        }
                        IntVector3 columnRange = column.GetScope();
                        if (columnRange != null)
                        {
                            // A uniform scope with Y equal to -1 gets an equal share of the line
                            // depth: with 4 columns and a depth of 800, each gets 200.
                            if (!columnRange.IsNotUniform() && columnRange.GetY() == -1)
                            {
                                int share = (int)(1f / count * lineOptions.GetDepth());
                                column.SetScope(IntVector3.CreateUniform(share));
                            }
                            flexible.Add(column);
                            preferredTotal += column.GetScope().GetY();
                        }
                        else if (column.FixedExtent == 0)
                        {
                            column.SetValueNode(Defaults.CreateLength(0));
                        }
                    }
                }
            }
            else
            {
                int minimumTotal = 0;
                int preferredSum = 0;
                for (int index = 1; index <= count; index++)
                {
                    ContainerNode3 column = GetMetricsCache().GetSlot(index);
                    if (column.GetScope() == null)
                    {
                        column.SetScope(IntVector3.CreateUniform(column.FixedExtent));
                    }
                    // Padding is added to both bounds, and a column that already has a value node
                    // counts its preferred width as its minimum too.
                    int minimum = column.GetScope().GetX() + column.Padding;
                    int preferred = column.GetScope().GetY() + column.Padding;
                    if (column.HasValueNode())
                    {
                        minimum = preferred;
                    }
                    minimumTotal += minimum;
                    preferredSum += preferred;
                }
                // An explicit non-weighted width sets a floor on the minimum total, and the
                // preferred total is raised to at least that minimum. The output mode carries the
                // minimum, preferred and preferred totals.
                if (GetHost().GetWidthBounds().GetMidBound(this).GetCount() != 9 && !(GetHost().GetWidthBounds().GetMidBound(this) is WeightedValue))
                {
                    minimumTotal = System.Math.Max(((ITimingValues)GetHost().GetWidthBounds().GetMidBound(this).GetIfUnit()).GetSlot(this), minimumTotal);
                    if (preferredSum < minimumTotal)
                    {
                        preferredSum = minimumTotal;
                    }
                    SetLayoutWidth(minimumTotal);
                    options.SetOutputMode(IntVector3.Create(minimumTotal, preferredSum, preferredSum));
                }
                else
                {
                    // Without an explicit width the space falls back to the allocator's sum when
                    // it is zero or smaller than the sum, is raised to the minimum total, and then
                    // has both border widths added.
                    if (available == 0 || GetMetricsCache().SumAll(this) > available)
                    {
                        available = GetMetricsCache().SumAll(this);
                    }
                    if (minimumTotal > available)
                    {
                        available = minimumTotal;
                    }
                    if (GetHost().HasBorder())
                    {
                        available = available + GetHost().GetBorderInfo().GetStartWidth(false);
                        available = available + GetHost().GetBorderInfo().GetEndWidth(false);
                    }
                    SetLayoutWidth(available);
                    options.SetOutputMode(IntVector3.Create(minimumTotal, available, available));
                }
            }
            if (scope.IsOwner())
            {
                bool hasSpace = available > 0;
                double ratio = 0d;
                if (hasSpace)
                {
                    // A ratio below 1 means the flexible columns prefer more than the space left.
                    // With 300 available and preferred widths of 200 and 200, the ratio is 0.75.
                    ratio = preferredTotal == 0 ? 0d : (double)available / (double)preferredTotal;
                    if (ratio < 1d)
                    {
                        for (int position = 0; position < flexible.Count; position++)
                        {
                            ContainerNode3 column = flexible[position];
                            IntVector3 range = column.GetScope();
                            // Columns whose minimum equals their maximum cannot shrink, so they
                            // take that width, leave the flexible set, and the ratio is recomputed
                            // over the rest. The index steps back after each removal so no column
                            // is skipped.
                            if (range.GetX() == range.GetZ())
                            {
                                int fixedWidth = range.GetX();
                                column.SetValueNode(Defaults.CreateLength((double)fixedWidth, StringDecoder2.GetString(1579522080)));
                                available -= fixedWidth;
                                preferredTotal -= fixedWidth;
                                flexible.RemoveAt(position);
                                position--;
                            }
                        }
                        ratio = preferredTotal == 0 ? 0d : (double)available / (double)preferredTotal;
                    }
                }
                foreach (ContainerNode3 column in flexible)
                {
                    bool clamped = false;
                    IntVector3 range = column.GetScope();
                    int width;
                    if (hasSpace)
                    {
                        // With an explicit width and spare space, preferred widths are scaled up:
                        // 100 at a ratio of 1.5 becomes 150.
                        if (ratio > 1d && hasExplicitWidth)
                        {
                            width = (int)(range.GetY() * ratio);
                        }
                        else if (available < preferredTotal)
                        {
                            width = (int)(range.GetY() * ratio);
                            // Continuing the 0.75 example: a column with minimum 180 is clamped
                            // from 150 to 180. The ratio is then recomputed as 120 / 200 = 0.6, so
                            // the next column gets 120.
                            if (width < range.GetX())
                            {
                                width = range.GetX();
                                clamped = true;
                            }
                        }
                        else
                        {
                            width = range.GetY();
                        }
                    }
                    else
                    {
                        width = range.GetY();
                    }
                    available -= width;
                    preferredTotal -= range.GetY();
                    if (clamped)
                    {
                        ratio = preferredTotal == 0 ? 0d : (double)available / (double)preferredTotal;
                    }
                    // A negative reserved extent caps each width at the caller's depth unless the
                    // width is explicit; both branches then store the width as a length value.
                    if (GetReservedExtent() < 0)
                    {
                        int depthLimit = options.GetDepth();
                        if (width > depthLimit && !hasExplicitWidth)
                        {
                            width = depthLimit;
                        }
                        column.SetValueNode(Defaults.CreateLength((double)width, StringDecoder2.GetString(1579522080)));
                    }
                    else
                    {
                        column.SetValueNode(Defaults.CreateLength((double)width, StringDecoder2.GetString(1579522080)));
                    }
                }
            }
            metricsCache = new AmountAllocator(GetHost());
        }
        finally
        {
            ((System.IDisposable)scope).Dispose();
        }
    }
    /// <summary>
    /// Each call makes a new scope that tries to claim ownership for this thread immediately.
    /// </summary>
    private LayoutScope CreateScope()
    {
        return new LayoutScope(this);
    }
    /// <summary>
    /// Marks which panel on the current thread is distributing columns, so that a nested
    /// DistributeColumns call from another panel, such as one reached through line building, sees
    /// no ownership and takes the totals-only branch.
    /// </summary>
    private sealed class LayoutScope : System.IDisposable
    {
        [System.ThreadStatic]
        private static ChartBarPanel activeOwner;
        private ChartBarPanel owner;
        private bool claimed;
        public LayoutScope(ChartBarPanel panel)
        {
            owner = panel;
            claimed = TryClaim(panel);
        }
        /// <summary>
        /// Succeeds when no panel is active or the same panel is already active; fails only when a
        /// different panel holds the claim.
        /// </summary>
        public bool TryClaim(ChartBarPanel panel)
        {
            if (activeOwner == null)
            {
                activeOwner = panel;
                return true;
            }
            else if (activeOwner != panel)
            {
                return false;
            }
            else
            {
                activeOwner = panel;
                return true;
            }
        }
        /// <summary>
        /// Clears the thread's claim only if this scope's panel is the active one.
        /// </summary>
        public void Release()
        {
            if (owner == activeOwner)
            {
                activeOwner = null;
            }
        }
        public bool IsOwner()
        {
            return claimed;
        }
        public void Dispose()
        {
            if (activeOwner != null)
            {
                Release();
            }
        }
    }
    /// <summary>
    /// A queued border write: the item, the layout holding it and its offset, all kept until
    /// PlaceItems knows the height.
    /// </summary>
    internal sealed class DeferredDraw
    {
        internal ContainerNode3 item;
        internal ItemLayout layout;
        internal int offset;
        internal DeferredDraw(ContainerNode3 item, ItemLayout layout, int offset)
        {
            this.item = item;
            this.layout = layout;
            this.offset = offset;
        }
    }
    /// <summary>
    /// The renderer is created on first use and then reused for every spacing range this panel
    /// emits.
    /// </summary>
    protected override NodeBase6 GetRenderer()
    {
        if (renderer == null)
        {
            renderer = new LabeledValue((ILayoutNode2)this, 0);
        }
        return renderer;
    }
    /// <summary>
    /// Requires drawSurface to exist, because AdoptVisual attaches the layout to it at once; only
    /// the border write is deferred.
    /// </summary>
    internal void QueueDraw(ContainerNode3 item, ItemLayout layout, int offset)
    {
        AdoptVisual(layout);
        if (deferredDraws == null)
        {
            deferredDraws = new System.Collections.Generic.List<ChartBarPanel.DeferredDraw>();
        }
        deferredDraws.Add(new ChartBarPanel.DeferredDraw(item, layout, offset));
    }
    /// <summary>
    /// Places the built elements on the draw surface. It creates the surface and centres wrapped
    /// margins, then lays out the nodes at the layout width. It writes queued borders with the
    /// resulting height, writes edges, margins and spacing, and sets the stacking level and
    /// position. Finally it clears the edge state and drops the surface, so BuildItems must have
    /// created layoutBuilder before this runs.
    /// </summary>
    public override void PlaceItems(ICursor2<NodeBase6> nodes, RenderOptions6 options)
    {
        EnsureVisual(null);
        SyncState();
        if (options.GetColumnWidth() != 0)
        {
            ApplyColumnRange(0, IntVector3.CreateUniform(options.GetColumnWidth()));
        }
        // When both margins are ValueWrapper2 values they are replaced by equal centring margins.
        // A structural value of 600 and a width of 400 give 100 on each side, and a negative
        // result becomes 0.
        if (GetHost().GetMargins().StartValue is ValueWrapper2 && GetHost().GetMargins().EndValue is ValueWrapper2)
        {
            int width;
            if (GetHost().GetWidthBounds().GetMidBound(this).GetCount() == 9)
            {
                // Without an explicit mid width, the width is the column sum plus both border
                // widths.
                width = GetMetricsCache().SumAll(this);
                width = width + GetHost().GetBorderInfo().GetStartWidth(false);
                width = width + GetHost().GetBorderInfo().GetEndWidth(false);
            }
            else
            {
                width = GetLayoutWidth();
            }
            int margin = (GetStructuralValue() - width) / 2;
            if (margin < 0)
            {
                margin = 0;
            }
            BlockValue marginValue = Defaults.CreateLength(margin);
            ((ArithmeticNode)GetHost().GetMargins().StartExpression).ReplaceOperand(GetHost().GetMargins().StartValue, marginValue);
            ((ArithmeticNode)GetHost().GetMargins().EndExpression).ReplaceOperand(GetHost().GetMargins().EndValue, marginValue);
            StartMargin = ((ITimingValues)GetHost().GetMargins().StartExpression).GetSlot(this);
            EndMargin = ((ITimingValues)GetHost().GetMargins().EndExpression).GetSlot(this);
        }
        // Computed before the layout below; see ComputePosition for how the surface's current size
        // is used.
        System.Drawing.Point position = ComputePosition();
        int baseOffset = 0;
        // Position kinds 1 and 215 start at offset 0; other kinds start at the start margin. The
        // start border width is subtracted when the host has no border, and measuredWidth is
        // always added.
        if (GetHost().GetPosition().Kind == 1 || GetHost().GetPosition().Kind == 215)
        {
            baseOffset = 0;
        }
        else
        {
            baseOffset = ((ITimingValues)GetHost().GetMargins().StartExpression).GetSlot(this);
        }
        if (!GetHost().HasBorder())
        {
            baseOffset = baseOffset - GetHost().GetBorderInfo().GetStartWidth(false);
        }
        baseOffset = baseOffset + measuredWidth;
        int height = 0;
        RenderOptions6 placeOptions = new RenderOptions6(0, options);
        placeOptions.SetDepth(GetLayoutWidth());
        layoutBuilder.SetBaseOffset(baseOffset);
        layoutBuilder.LayoutElements(nodes, placeOptions);
        // Height starts at 0, so it equals the builder's accumulated extent; it is used for the
        // surface and for every queued border write.
        height = height + layoutBuilder.GetAccumulatedExtent();
        drawSurface.SetHeight(height);
        drawSurface.SetOwner(GetHost().GetWidthBounds().GetMidBound(this).GetIfUnit());
        System.Drawing.RectangleF area = new System.Drawing.RectangleF(0, 0, GetLayoutWidth(), layoutBuilder.GetAccumulatedExtent());
        Point22 origin = new Point22(0, 0);
        ((PositionedElement5)drawSurface).Owner(AffineMatrix5.GetPageTransform(0, GetHost().GetOrientation(), area, origin));
        if (deferredDraws != null)
        {
            ICursor2<ChartBarPanel.DeferredDraw> cursor = new ListCursor3<ChartBarPanel.DeferredDraw>(deferredDraws);
            while (cursor.MoveNext())
            {
                DeferredDraw pending = cursor.Next();
                // Each queued item is written with its own offset, the negated order of its
                // layout, its value slot and the panel height.
                CacheWriter.WriteBorders(pending.layout, pending.item.GetBorderInfo(), this, pending.offset, -pending.layout.GetOrder2(), ((ITimingValues)pending.item.GetValueNode()).GetSlot(this), height);
            }
            deferredDraws.Clear();
        }
        if (GetHost().HasBorder())
        {
            CacheWriter.WriteStartEdges(drawSurface, GetHost().GetBorderInfo(), startEmptyAtStart, startEmptyAtCenter, false, false, this);
            CacheWriter.WriteEndEdges(drawSurface, GetHost().GetBorderInfo(), endEmptyAtStart, endEmptyAtCenter, false, false, this);
        }
        CacheWriter.WriteBorders(drawSurface, GetHost().GetBorderInfo(), this);
        CacheWriter.WriteMargins(drawSurface, GetHost().GetBorderInfo(), StartMargin, EndMargin, this);
        CacheWriter.WriteSpacing(drawSurface, GetHost().GetColumns(), GetHost().GetRowSpacing());
        CacheWriter.WriteEdgeVectors(drawSurface, options.GetOffset(), startVector, centerVector);
        LayoutValue placement = GetHost().GetPosition();
        // Position kinds map to stacking levels: 110 to 1, 1 to 2, 51 to 3, 206 to 4 and 215 to 5.
        // Any other kind leaves the level unchanged.
        if (placement.Kind == 1)
        {
            drawSurface.SetLevel(2);
        }
        else if (placement.Kind == 206)
        {
            drawSurface.SetLevel(4);
        }
        else if (placement.Kind == 215)
        {
            drawSurface.SetLevel(5);
        }
        else if (placement.Kind == 51)
        {
            drawSurface.SetLevel(3);
        }
        else if (placement.Kind == 110)
        {
            drawSurface.SetLevel(1);
        }
        // The boolean arguments tell whether the left/right and top/bottom position bounds have a
        // count of 9.
        drawSurface.SetDepthState(position.X, placement.Left.GetCount() == 9, placement.Right.GetCount() == 9);
        drawSurface.SetOrderState(position.Y, placement.Top.GetCount() == 9, placement.Bottom.GetCount() == 9);
        CompletePlacement();
        ClearEdgeFlags();
        // Dropping the surface makes the next EnsureVisual create a new one.
        drawSurface = null;
        ReleaseState();
    }
    /// <summary>
    /// Resolves X and Y from the host's position bounds. They are measured against the owning
    /// span's bounds when it has them, and otherwise against this panel. Left takes precedence over
    /// Right, and Top over Bottom; any case not covered leaves the coordinate at 0.
    /// </summary>
    private System.Drawing.Point ComputePosition()
    {
        IDocumentModel span = FindOwningSpan(false);
        Argument2 horizontalRef = null;
        Argument2 verticalRef = null;
        if (span != null && span.GetBoundsValue() != null)
        {
            horizontalRef = new ChainLink2(null, 5, span.GetBoundsValue().X);
            verticalRef = new ChainLink2(null, 6, span.GetBoundsValue().Y);
        }
        else
        {
            horizontalRef = this;
            verticalRef = this;
        }
        int x = 0, y = 0;
        if (GetHost().GetPosition().Left.GetCount() != 9)
        {
            x = ((ITimingValues)GetHost().GetPosition().Left).GetSlot(horizontalRef);
        }
        else if (GetHost().GetPosition().Right.GetCount() != 9)
        {
            // Right-anchoring subtracts the right offset and the surface width from a reference
            // edge. With a parent 800 wide, a right offset of 20 and a surface 300 wide, X is 480.
            // Within a span this applies only to kinds 1 and 215.
            int surfaceWidth = drawSurface.GetWidth();
            if (span != null)
            {
                if (GetHost().GetPosition().Kind == 1 || GetHost().GetPosition().Kind == 215)
                {
                    x = span.GetBoundsValue().X - ((ITimingValues)GetHost().GetPosition().Right).GetSlot(horizontalRef) - surfaceWidth;
                }
            }
            else
            {
                x = GetParent().GetLayoutWidth() - ((ITimingValues)GetHost().GetPosition().Right).GetSlot(horizontalRef) - surfaceWidth;
            }
        }
        if (GetHost().GetPosition().Top.GetCount() != 9)
        {
            y = ((ITimingValues)GetHost().GetPosition().Top).GetSlot(verticalRef);
        }
        else if (GetHost().GetPosition().Bottom.GetCount() != 9)
        {
            // Bottom-anchoring uses the surface's current height and applies only within a span.
            if (span != null)
            {
                y = span.GetBoundsValue().Y - ((ITimingValues)GetHost().GetPosition().Bottom).GetSlot(verticalRef) - drawSurface.GetHeight();
            }
        }
        return new System.Drawing.Point(x, y);
    }
    /// <summary>
    /// The surface is created only once per pass; its creation also advances the line builder's
    /// item index once. The context node is applied only when there is a context and no parent is
    /// given.
    /// </summary>
    public override LayoutBox7 EnsureVisual(LayoutBox7 parent)
    {
        if (drawSurface == null)
        {
            drawSurface = new PositionedElement5();
            drawSurface.SetOrder2(measuredWidth);
            Current.Merge(drawSurface);
            CacheWriter.WriteStyle(drawSurface, GetHost().GetStyleInfo());
            drawSurface.SetWidth(GetLayoutWidth());
            RegisterVisual(drawSurface);
            ContentElement.FindLineContext(this).GetLineBuilder().AdvanceItemIndex();
        }
        if (GetContext() != null && parent == null)
        {
            CachedNodeSource.ApplyNode(drawSurface, GetContext(), GetPlan());
        }
        return drawSurface;
    }
    public override void AttachVisual(LayoutBox7 child)
    {
        if (drawSurface != null)
        {
            drawSurface.Append2((ItemLayout)child);
        }
    }
    internal void AdoptVisual(ItemLayout layout)
    {
        drawSurface.OnAttached(layout);
    }
    public override int GetItemOffset(int index, OperandBase operand)
    {
        return 0;
    }
    public override void OnPlacementChanged(Segment segment)
    {
    }
    public override Node6 GetTopLine()
    {
        return GetHost().GetTopRule();
    }
    public override Node6 GetRightLine()
    {
        return GetHost().GetRightRule();
    }
    public override Node6 GetBottomLine()
    {
        return GetHost().GetBottomRule();
    }
    public bool IsSuppressed()
    {
        return GetHost().IsSuppressed();
    }
    public override bool IsBreakable()
    {
        return false;
    }
    /// <summary>
    /// Answers metric queries from children. For a ContainerNode3 that sits directly in this
    /// panel's bounds, kind 5 gives the layout width and kind 11 gives the default extent. A
    /// suppressed panel instead returns the builder's cached box, or 0, for columns with a default
    /// value. For a ProfileComponent two levels down, kind 6 gives the host's low height bound. Any
    /// other node gets defaultExtent for kind 11 and the base answer otherwise.
    /// </summary>
    public override int GetMetricValue(int kind, TreeNodeBase node)
    {
        if (node is ContainerNode3 column && node.GetContainer() == GetBounds())
        {
            switch (kind)
            {
                case 5:
                    return GetLayoutWidth();
                case 11:
                    if (layoutBuilder != null && IsSuppressed() && column.HasDefaultValue())
                    {
                        object cached = layoutBuilder.FindCachedBox(node);
                        if (cached != null)
                        {
                            return (int)cached;
                        }
                        return 0;
                    }
                    else
                    {
                        return (int)defaultExtent;
                    }
                default:
                    return 0;
            }
        }
        else if (node is ProfileComponent && node.GetContainer().GetContainer() == GetBounds())
        {
            if (kind == 6)
            {
                return ((ITimingValues)GetHost().GetHeightBounds().GetLowBound(this).GetIfUnit()).GetSlot(this);
            }
            return 0;
        }
        else if (kind == 11)
        {
            return (int)defaultExtent;
        }
        return base.GetMetricValue(kind, node);
    }
    /// <summary>
    /// Any side other than Start is stored as the center vector.
    /// </summary>
    public void SetEdgeVector(Position3 side, IntVector3 vector)
    {
        if (Position3.Start == side)
        {
            startVector = vector;
        }
        else
        {
            centerVector = vector;
        }
    }
    /// <summary>
    /// Only a null vector marks the side empty; a non-null vector leaves the flags as they are.
    /// </summary>
    public void MarkStartEmpty(Position3 side, IntVector3 vector)
    {
        if (vector == null)
        {
            if (side == Position3.Start)
            {
                startEmptyAtStart = true;
            }
            else
            {
                startEmptyAtCenter = true;
            }
        }
    }
    public void MarkEndEmpty(Position3 side, IntVector3 vector)
    {
        if (vector == null)
        {
            if (side == Position3.Start)
            {
                endEmptyAtStart = true;
            }
            else
            {
                endEmptyAtCenter = true;
            }
        }
    }
    /// <summary>
    /// Clearing defaultExtent makes the next BuildItems recompute it, and clearing drawSurface
    /// forces EnsureVisual to create a new surface.
    /// </summary>
    public override void ResetState()
    {
        base.ResetState();
        drawSurface = null;
        defaultExtent = 0;
    }
}
