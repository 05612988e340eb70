/*
 * Lays out a payload node as one line of layout items and later applies width, level and style to
 * it. Collect fetches the payload, resolves the breakpoint and stores a SourceWindow. It then
 * returns a line of leading spacers, one LayoutItem3 and trailing spacers, and sets the dirty
 * flag. EmptyLinesLeftSpacing returns null while that flag is set; IsSplitted clears it, after
 * which EmptyLinesLeftSpacing rebuilds the same line from the stored Window, flagged true. Process
 * reads CurrentBreakpoint and Window, so it depends on an earlier Collect having set them.
 */
using System.Collections.Generic;

internal abstract class LayoutBase3 : CachedNodeSource, IListOperations, ILayoutNode2, Argument2
{
    /// <summary>
    /// Set by SetPayload or replaced in Collect through GetPayload; Process reaches it through
    /// LoadPayload.
    /// </summary>
    protected CounterNode Payload = null;

    /// <summary>
    /// While null, AddLeadingSpacers and AddTrailingSpacers add nothing and Process skips styling
    /// and margins.
    /// </summary>
    protected StyleSpec Observer = null;

    /// <summary>
    /// Resolved in Collect and read by ApplyDescriptor to set the payload's level.
    /// </summary>
    protected Breakpoint CurrentBreakpoint = null;

    protected bool IsLoaded = false;

    protected sealed class SourceWindow
    {
        internal short MinOffset;
        internal IntVector3 Extent;
        internal bool IsFinal;
        internal Breakpoint Breakpoint;
        public SourceWindow(short minOffset, IntVector3 extent, bool isFinal, Breakpoint breakpoint)
        {
            this.MinOffset = minOffset;
            this.Extent = extent;
            this.IsFinal = isFinal;
            this.Breakpoint = breakpoint;
        }
    }

    protected SourceWindow Window = null;

    #region Payload
    #region GetPayload

    public virtual CounterNode GetPayload(RenderOptions6 charparent)
    {
        return Payload;
    }
    #endregion //GetPayload

    public bool IsCancelled()
    {
        return false;
    }

    public void SetPayload(CounterNode newValue)
    {
        Payload = newValue;
    }
    #endregion //Payload

    #region Node
    #region Apply

    public override void Apply(LayoutBox7 iCaption)
    {
    }
    #endregion
    #region Merge

    public override LayoutBox7 Merge(LayoutBox7 iCaption)
    {
        return null;
    }
    #endregion //Merge

    protected void SetObserver(StyleSpec newValue)
    {
        Observer = newValue;
    }
    #endregion

    /// <summary>
    /// Builds the extent from the payload width through IntVector3.CreateUniform; Collect passes
    /// the container depth, which overrides can use.
    /// </summary>
    protected virtual IntVector3 CreateSource(int maxAvailableValue)
    {
        return IntVector3.CreateUniform(Payload.GetWidth());
    }

    #region Abstract methods implementation
    #region Process

    public override void Process(ICursor2<NodeBase6> ieIterator, RenderOptions6 iTextState)
    {
        SyncState();
        CounterNode pieChart = LoadPayload();

        // Only a payload with some width or height is decorated and applied; an empty payload
        // skips this block, but the cursor is still drained below.
        if (pieChart.ComputeTotalWidth() > 0 || pieChart.ComputeTotalHeight() > 0)
        {
            ApplyDescriptor(pieChart, iTextState);
            ApplyOffset(pieChart, iTextState);
            if (Observer != null)
            {
                CacheWriter.ApplyStyle(pieChart, Observer, false, false, this);
                CacheWriter.ApplyMargins(pieChart, Observer, this);
            }
            Current.Apply(pieChart);
        }
        // Advances the cursor until HasCurrent is false, consuming the remaining nodes whether or
        // not the payload was applied.
        while (ieIterator.HasCurrent())
        {
            ieIterator.MoveNext();
        }
    }
    #endregion
    #region LoadPayload

    protected virtual CounterNode LoadPayload()
    {
        return Payload;
    }
    #endregion //LoadPayload
    #region ApplyDescriptor

    protected void ApplyDescriptor(CounterNode pieChart, RenderOptions6 iTextState)
    {
        // Needs CurrentBreakpoint from Collect; without it this dereferences null.
        pieChart.SetLevel(CurrentBreakpoint.GetLevel());
    }
    #endregion //ApplyDescriptor
    #region ResolveDescriptor

    protected virtual Breakpoint ResolveDescriptor(RenderOptions6 iTextState)
    {
        return iTextState.GetBreakpoint();
    }
    #endregion //ResolveDescriptor

    #region ApplyOffset

    protected void ApplyOffset(CounterNode pieChart, RenderOptions6 iTextState)
    {
        // The scale picks which extent difference is added: for scale -0.5 and YMinusX 7, -3.5
        // truncates to -3, so width becomes Y minus 3; a scale of 0 leaves width at Y.
        double fontProps = iTextState.GetScale();
        int additionalWidth = 0;
        if (fontProps < 0)
        {
            additionalWidth += (int)(fontProps * Window.Extent.YMinusX());
        }
        else if (fontProps > 0)
        {
            additionalWidth += (int)(fontProps * Window.Extent.ZMinusY());
        }
        pieChart.SetWidth(Window.Extent.GetY() + additionalWidth);
        // Records the same added amount separately from the final width.
        pieChart.SetBreakdownValue(additionalWidth);
    }
    #endregion //ApplyOffset
    #endregion //Abstract methods implementation

    #region Splitting
    #region Collect
    public override List<IGraphicsState2> Collect(RenderOptions6 parentContainers, int maxHeight)
    {
        // A null payload sets the dirty flag and returns null, so a following
        // EmptyLinesLeftSpacing also returns null.
        Payload = GetPayload(parentContainers);
        if (Payload == null)
        {
            SetDirty(true);
            return null;
        }
        CurrentBreakpoint = ResolveDescriptor(parentContainers);
        IntVector3 extent = CreateSource(parentContainers.GetDepth());
        // Window must exist before the item is built, since ApplyOffset and EmptyLinesLeftSpacing
        // later read its Extent.
        Window = new SourceWindow(0, extent, false, CurrentBreakpoint);
        // The one returned line holds leading spacers, the item with height equal to the extent's
        // Y, then trailing spacers.
        NodeStack result = new TrailingSentinelList();
        AddLeadingSpacers(result);
        result.Add(new LayoutItem3(Window.Extent.GetY(), CurrentBreakpoint, Resolve(new LabeledValue(this, 0)), false));
        AddTrailingSpacers(result);
        // With the flag set, EmptyLinesLeftSpacing returns null until IsSplitted clears it.
        SetDirty(true);
        return new List<IGraphicsState2>() { result };
    }
    #endregion //Collect
    #region CopyItems
    public virtual List<IGraphicsState2> CopyItems(List<IGraphicsState2> lines)
    {
        return lines;
    }

    public virtual List<IGraphicsState2> CopyItems(List<IGraphicsState2> lines, int maxHeight)
    {
        return CopyItems(lines);
    }
    #endregion
    #endregion

    #region HTML
    #region GetLabel
    public virtual string GetLabel(NodeBase6 item)
    {
        return string.Empty;
    }

    public virtual void ApplyStyle(NodeBase6 item, OffsetCursor stringBuilder)
    {
    }
    #endregion //GetLabel
    #endregion //HTML

    #region SplittingHelpers
    #region IsSplitted
    public virtual bool IsSplitted(List<IGraphicsState2> lines)
    {
        // Clearing the flag lets the next EmptyLinesLeftSpacing call rebuild the line.
        SetDirty(false);
        return false;
    }
    public virtual bool IsSplitted(List<IGraphicsState2> lines, int height)
    {
        return IsSplitted(lines);
    }

    #endregion //IsSplitted
    #endregion //SplittingHelpers

    #region EmptyLinesLeftSpacing
    public List<IGraphicsState2> EmptyLinesLeftSpacing(List<IGraphicsState2> lines, int spacing, int extra)
    {
        return EmptyLinesLeftSpacing(lines, spacing);
    }

    public override List<IGraphicsState2> EmptyLinesLeftSpacing(List<IGraphicsState2> lines, int spacing)
    {
        if (IsDirty())
            return null;

        List<IGraphicsState2> result = new List<IGraphicsState2>();

        AddLeadingSpacers(result);

        // Uses the stored Window.Breakpoint from the last Collect, not a freshly resolved one, and
        // passes true where Collect passes false.
        result.Add(new LayoutItem3(Window.Extent.GetY(), Window.Breakpoint, Resolve(new LabeledValue(this, 0)), true));
        AddTrailingSpacers(result);

        // Sets the flag again, so each IsSplitted allows only one rebuild.
        SetDirty(true);

        return result;
    }
    #endregion //EmptyLinesLeftSpacing

    #region AddLeadingSpacers
    protected void AddLeadingSpacers(List<IGraphicsState2> result)
    {
        if (Observer != null)
        {
            // Spacing is the sum of both counts, e.g. 2 and 3 give a Segment of 5; a sum of 0 or
            // less adds no entries.
            int lineSpacing = Observer.CountKindTwo(false) + Observer.SizedKindTwo(false, this);
            if (lineSpacing > 0)
            {
                // Each spacer is two entries, a ValueRecord at OperandBase.DefaultLimit then the
                // Segment, both tagged with index -1 rather than the item's 0.
                result.Add(new ValueRecord(0, OperandBase.DefaultLimit, false, new LabeledValue(this, -1), true));
                result.Add(new Segment(lineSpacing, 0, 0, new LabeledValue(this, -1), true));
            }
        }
    }
    #endregion //AddLeadingSpacers

    #region AddTrailingSpacers
    protected void AddTrailingSpacers(List<IGraphicsState2> result)
    {
        if (Observer != null)
        {
            // Mirrors AddLeadingSpacers using CountKindThree and SizedKindThree.
            int lineSpacing = Observer.CountKindThree(false) + Observer.SizedKindThree(false, this);
            if (lineSpacing > 0)
            {
                result.Add(new ValueRecord(0, OperandBase.DefaultLimit, false, new LabeledValue(this, -1), true));
                result.Add(new Segment(lineSpacing, 0, 0, new LabeledValue(this, -1), true));
            }
        }
    }
    #endregion //AddTrailingSpacers
}
