/*
 * Models one table row for layout as an ordered list of lines (ArcSegment) and a list of cells
 * (RouteGroup), where each cell holds ChartNode stops matched to lines by position or by Index.
 * UpdateLineWidths and UpdateLineBounds derive line sizes and bounds from those stops, and
 * UpdateHeight derives the row's height from the previous sibling row. MergeInto folds one row
 * into another in four steps: it resets the target's odd heights, aligns the two line lists, moves
 * the cells with a Y offset, and removes the source from its table. The remaining overrides expose
 * fields and methods through integer ids, so SetValue, GetDoubleWithFlag, GetFlags,
 * GetNumberWithFlags and Invoke must agree on which id means what.
 */
using System;

internal class Command : IntervalNode
{
    /// <summary>
    /// Lines for this table row.
    /// </summary>
    public DynamicArray<object> Lines;
    /// <summary>
    /// Cells for this table row.
    /// </summary>
    public DynamicArray<object> Cells;
    /// <summary>
    /// Table model to which this table row belongs to.
    /// </summary>
    public GridLayout3 Table;
    /// <summary>
    /// Overridden margin info.
    /// </summary>
    public Dimensions2 MarginOverride;
    /// <summary>
    /// Previous sibling row.
    /// </summary>
    public Command PreviousRow;
    /// <summary>
    /// Next sibling row.
    /// </summary>
    public Command NextRow;
    /// <summary>
    /// Span over rows count, &gt; = 1. Rows are grouped in the following way: rows following first one (which is grid owner of the group) are designated as grid children. If a grid child
    /// has RowSpan &gt; 1 then group contains RowSpan number of rows.
    /// </summary>
    public int RowSpan;
    /// <summary>
    /// Max height: The maximum amount of space that every paragraph of this table uses.
    /// </summary>
    public double MaxHeight;
    /// <summary>
    /// If this row is first row of a group?
    /// </summary>
    public bool IsGroupFirst;
    /// <summary>
    /// The table odd heights only. Any change of Height property deletes the Odd Heights.
    /// </summary>
    public bool HasOddHeights;
    /// <summary>
    /// Height in local container space. For spanned rows height is sum of all heights.
    /// </summary>
    public double Height;
    /// <summary>
    /// Min height: The minimum amount of space that this table uses.
    /// </summary>
    public double MinHeight;
    /// <summary>
    /// The actual table, to which this row belongs to. It can be either real table or a row group.
    /// </summary>
    public Dimensions2 ActualTable;

    /// <summary>
    /// The base receives handle 0, and all field setup happens in Initialize, which is static and
    /// protected so it can be run on any Command instance.
    /// </summary>
    public Command(GridLayout3 a) : base((Handle3)0)
    {
        Initialize(this, a);
    }

    /// <summary>
    /// Resets the node part through IntervalNode.InitializeNode, then gives the row its defaults:
    /// empty Cells and Lines, RowSpan 1, zero Height and MinHeight, MaxHeight 36, both X bounds at
    /// -1, and no siblings, actual table or margin override.
    /// </summary>
    protected static void Initialize(Command a, GridLayout3 b)
    {
        IntervalNode.InitializeNode(a);
        a.Table = b;
        a.XMax = -1;
        a.XMin = -1;
        a.Cells = new DynamicArray<object>();
        a.Lines = new DynamicArray<object>();
        a.Height = 0;
        a.MinHeight = 0;
        a.IsGroupFirst = false;
        a.ActualTable = null;
        a.PreviousRow = null;
        a.NextRow = null;
        a.RowSpan = 1;
        a.MaxHeight = 36;
        a.HasOddHeights = false;
        a.MarginOverride = null;
    }

    public virtual bool HasActualTable()
    {
        Command a = this;
        return a.ActualTable != null;
    }

    /// <summary>
    /// Reads index Lines.Count - 1, so the row needs at least one line; GetFirstCell and
    /// GetLastCell below likewise need at least one cell.
    /// </summary>
    public virtual ArcSegment GetLastLine()
    {
        Command a = this;
        return (ArcSegment)a.Lines[a.Lines.Count - 1];
    }

    public virtual RouteGroup GetFirstCell()
    {
        Command a = this;
        return (RouteGroup)a.Cells[0];
    }

    public virtual RouteGroup GetLastCell()
    {
        Command a = this;
        return (RouteGroup)a.Cells[a.Cells.Count - 1];
    }

    public virtual ArcSegment GetOrCreateLine(int a, double b, double c, double d, double e, double f)
    {
        if (Lines.Count <= a)
        {
            ArcSegment g = new ArcSegment((double)b, (double)c, (double)e, (double)f);
            g.PreferredSize = d;
            Lines.Add(g);
            return GetOrCreateLine(a, b, c, d, e, f);
        }
        else
        {
            return (ArcSegment)Lines[a];
        }
    }

    /// <summary>
    /// Widens lines to fit their cells. For each stop of weight 1 in every cell, the width of its
    /// point plus any extra room becomes the size of the line at the stop's Index, but only when
    /// that exceeds the line's RequiredSize. Sizes only grow, so each line ends at the largest need
    /// among all cells.
    /// </summary>
    public virtual void UpdateLineWidths()
    {
        foreach (RouteGroup aa in Cells)
        {
            foreach (ChartNode a in aa.GetStops())
            {
                double b = 0;
                int c = a.Index;
                if (a.GetWeight() == 1)
                {
                    b = a.CreatePoint().Width();
                    // Extra room toward the next stop applies only when this stop is undecorated
                    // and its neighbour sits in the directly following line, has entries and
                    // weight 1, has no upper spacer, and uses neither of the two excluded line
                    // styles. Example: width 40, next offset 10, back span 2 and left clearance 3
                    // give 40 + (10 - 2 - 3) = 45.
                    if (!a.IsDecorated() && a.Next != null && !a.Next.HasUpperSpacer() && a.Index == a.Next.Index - 1 && a.Next.Entries.Count > 0 && a.Next.GetWeight() == 1 && a.Next.LineStyle != ProviderRegistry3.ThirdProvider && a.Next.LineStyle != ProviderRegistry3.FourthProvider)
                        b = b + (a.GetNextOffset() - a.GetBackSpan() - a.Next.GetLeftClearance());
                    // An undecorated stop with entries and no next stop gets a fixed 5 more.
                    if (!a.IsDecorated() && a.Next == null && a.Entries.Count > 0)
                        b = b + 5;
                    // PreferredSize and RequiredSize are both raised to b together, so a smaller
                    // PreferredSize set earlier by GetOrCreateLine is replaced as well.
                    if (((ArcSegment)Lines[c]).RequiredSize < b)
                    {
                        ((ArcSegment)Lines[c]).PreferredSize = b;
                        ((ArcSegment)Lines[c]).RequiredSize = b;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds a line at position a spanning the row's YMin to YMax, and gives every cell a stop tied
    /// to it at the same position so each cell keeps one stop per line. The new stops are fixed
    /// group heads with Level a.
    /// </summary>
    public virtual void InsertLine(int a, double b, double c)
    {
        ArcSegment d = new ArcSegment((double)b, (double)c, (double)YMin, (double)YMax);
        Lines.Insert(a, d);
        foreach (RouteGroup e in Cells)
        {
            ChartNode f = e.InsertStop(d, a);
            f.Level = a;
            f.IsFixed = true;
            f.IsGroupHead = true;
        }
    }

    /// <summary>
    /// Puts a group-head spacer stop at position b + c in every cell, taking its X bounds from line
    /// a (XMax from StartAngle, XMin from EndAngle) and its Y bounds from the cell. The stops after
    /// it then have their Level raised by one to follow the shift; the spacer's own Level is left
    /// as ChartNode gives it. Example: b = 2 and c = 1 put the spacer at 3 and raise the Levels of
    /// stops from 4 on.
    /// </summary>
    public virtual void InsertSpacerCells(ArcSegment a, int b, int c)
    {
        foreach (RouteGroup d in Cells)
        {
            ChartNode e = new ChartNode();
            e.XMax = a.StartAngle;
            e.XMin = a.EndAngle;
            e.YMin = d.YMin;
            e.YMax = d.YMax;
            e.IsGroupHead = true;
            d.InsertStopAt(b + c, e);
            int f = b + c;
            if (f < d.GetStops().Count + 1)
            {
                // Starts just after the spacer, and the end count is read once, before the loop
                // runs.
                int g = f + 1;
                for (int h = d.GetStops().Count; g < h; g++)
                {
                    ChartNode i = (ChartNode)d.GetStops()[g];
                    i.Level = ((ChartNode)d.GetStops()[g]).Level + 1;
                }
            }
        }
    }

    /// <summary>
    /// Walks this row's lines against a's, with c as a one-based position and b as the number of
    /// spacers added so far, so this row's line c - 1 is compared with a's line c - 1 + b. When a's
    /// line ends before this row's line starts, spacer stops built from a's line go into this row's
    /// cells. Example: lines starting at 0 and 50 against a's lines ending at 30 and 45 add one
    /// spacer at 1, since 45 &lt; 50. At most one spacer is added per line of this row, and reading
    /// a's line c - 1 + b needs a to have that many lines.
    /// </summary>
    public virtual void AlignLines(Command a)
    {
        int b = 0;
        int c = 0;
        foreach (ArcSegment e in Lines)
        {
            ArcSegment f = e;
            c++;
            if (((ArcSegment)a.Lines[c - 1 + b]).EndAngle < f.StartAngle)
            {
                // The spacer's bounds come from a's line at c - 1 + b, the line that was compared,
                // and its position includes the shift as well.
                InsertSpacerCells((ArcSegment)a.Lines[c - 1 + b], c - 1, b);
                b++;
            }
        }
    }

    /// <summary>
    /// Acts on a, not this row. When a has odd heights, the flag is cleared, a's first cell loses
    /// its anchor, and LayoutSolver.ResetAndSolve runs from that cell's first stop; a row without
    /// odd heights is left untouched.
    /// </summary>
    public virtual void ResetOddHeights(Command a)
    {
        if (a.HasOddHeights)
        {
            a.HasOddHeights = false;
            a.GetFirstCell().IsAnchored = false;
            LayoutSolver.ResetAndSolve(a.GetFirstCell().GetFirstStop());
        }
    }

    /// <summary>
    /// Brings both rows to one line structure. When this row has more lines, a takes this row's
    /// Lines and each of a's single-stop cells gets a weight equal to the new line count, so that
    /// stop covers all lines. When a has more lines, AlignLines adds spacers to this row's cells.
    /// Equal counts change nothing, and after the first branch the counts are equal, so at most one
    /// branch runs.
    /// </summary>
    public virtual void MergeLines(Command a)
    {
        if (Lines.Count > a.Lines.Count)
        {
            a.Lines = Lines;
            foreach (RouteGroup b in a.Cells)
            {
                if (b.GetStops().Count == 1)
                {
                    b.GetFirstStop().SetWeight(a.Lines.Count);
                }
            }
        }
        if (a.Lines.Count > Lines.Count)
        {
            AlignLines(a);
        }
    }

    /// <summary>
    /// Appends every cell of this row to a, adding k to each stop's YMin and YMax and setting each
    /// cell's ParentTrack to a. This row's own Cells list is not emptied here.
    /// </summary>
    public virtual void MoveCellsTo(Command a)
    {
        int b;
        int c;
        int d;
        int e;
        ChartNode f;
        ChartNode g;
        ChartNode h;
        RouteGroup i;
        PageLayout5 j = Table.GetOwner();
        // Offset for the moved stops, built from a's YMax and the owner's margin and width.
        // Example: YMax 100, margin 10 and width 30 give k = 100 - 20 - 10 + 30 = 100, so a stop
        // at YMin 5 moves to 105.
        double k = a.YMax - 20 - j.Margin + j.GetWidth();
        // The boundary cells are linked to each other: this row's first cell points back to a's
        // last cell, and a's last cell points forward to this row's first cell.
        GetFirstCell().PreviousGroup = a.GetLastCell();
        a.GetLastCell().NextGroup = GetFirstCell();
        // Pairs stops across the boundary: every stop of a's last cell is tested against every
        // stop of this row's first cell, and each separated pair is linked both ways. If several
        // pairs match, the later match overwrites Partner and Previous. The test sees the stops'
        // coordinates from before the shift below.
        for (b = 0; b < a.GetLastCell().GetStops().Count; b++)
        {
            g = (ChartNode)a.GetLastCell().GetStops()[b];
            for (c = 0; c < GetFirstCell().GetStops().Count; c++)
            {
                h = (ChartNode)GetFirstCell().GetStops()[c];
                if (g.IsSeparatedFrom(h))
                {
                    g.Partner = h;
                    h.Previous = g;
                }
            }
        }
        // Cells keep their order and follow a's existing cells.
        for (d = 0; d < Cells.Count; d++)
        {
            RouteGroup l = (RouteGroup)Cells[d];
            i = l;
            for (e = 0; e < i.GetStops().Count; e++)
            {
                f = (ChartNode)i.GetStops()[e];
                f.YMin = k + f.YMin;
                f.YMax = k + f.YMax;
            }
            i.ParentTrack = a;
            a.Cells.Add(i);
        }
    }

    /// <summary>
    /// Folds this row into a in a fixed order. First a's odd heights are reset. Then the lines are
    /// made to match, which may add spacers to this row's cells while they still belong here. Next
    /// the cells move with their Y shift, a takes this row's Height, and this row leaves
    /// Table.Rows. a's Height is replaced, not added to.
    /// </summary>
    public virtual void MergeInto(Command a)
    {
        ResetOddHeights(a);
        MergeLines(a);
        MoveCellsTo(a);
        a.Height = Height;
        Table.Rows.Remove(this);
    }

    /// <summary>
    /// For each line index, narrows the line to its cells: starting from the line's own values,
    /// Step becomes the largest YMin and Padding the smallest YMax among the stops at that index.
    /// Group-head stops, such as the spacers and inserted stops made above, are skipped, and cells
    /// with fewer stops are passed over.
    /// </summary>
    public virtual void UpdateLineBounds()
    {
        int a = 0;
        foreach (ArcSegment b in Lines)
        {
            foreach (RouteGroup c in Cells)
            {
                if (c.GetStops().Count > a && !((ChartNode)c.GetStops()[a]).IsGroupHead)
                {
                    b.Step = System.Math.Max((double)b.Step, (double)((ChartNode)c.GetStops()[a]).YMin);
                    b.Padding = System.Math.Min((double)b.Padding, (double)((ChartNode)c.GetStops()[a]).YMax);
                }
            }
            a++;
        }
    }

    /// <summary>
    /// Returns the largest stop count over all cells, or 0 when the row has no cells.
    /// </summary>
    public virtual int GetMaxCellCount()
    {
        int a = 0;
        foreach (RouteGroup b in Cells)
        {
            if (a < b.GetStops().Count)
            {
                a = b.GetStops().Count;
            }
        }
        return a;
    }

    /// <summary>
    /// Starts from a decoded prefix and appends, for each cell, its description followed by a
    /// decoded separator; ToString returns the same text.
    /// </summary>
    public virtual string ToDetailString()
    {
        string a = StringDecoder2.GetString(1579438103);
        foreach (RouteGroup b in Cells)
        {
            a = StringOps.Concat(a, StringOps.Concat(TextEscaper.DescribeValue(b), StringDecoder2.GetString(1579438121)));
        }
        return a;
    }

    /// <summary>
    /// Flattens the stops of all cells into a new list, cell by cell and in stop order within each
    /// cell.
    /// </summary>
    public virtual DynamicArray<object> GetAllCells()
    {
        DynamicArray<object> a = new DynamicArray<object>();
        foreach (RouteGroup b in Cells)
        {
            foreach (ChartNode c in b.GetStops())
            {
                a.Add(c);
            }
        }
        return a;
    }

    public virtual bool IsFirst()
    {
        Command a = this;
        return a.PreviousRow == null;
    }

    public virtual bool IsLast()
    {
        Command a = this;
        return a.NextRow == null;
    }

    public virtual bool IsSpanned()
    {
        Command a = this;
        return a.RowSpan > 1;
    }

    /// <summary>
    /// Measures the gap from the previous row. This row's end is YMax, or its UpperAnchor position
    /// when anchored, and the previous row's side is its YMin, or its LowerAnchor position.
    /// Example: YMax 120 and a previous YMin of 80 with no anchors give Height 40. A row with no
    /// cells or no previous row keeps its Height.
    /// </summary>
    public virtual void UpdateHeight()
    {
        if (Cells.Count == 0)
        {
            return;
        }
        if (PreviousRow == null)
        {
            return;
        }
        double a = YMax;
        if (HasUpperAnchor())
        {
            a = UpperAnchor.Position;
        }
        double b = PreviousRow.YMin;
        if (PreviousRow.HasLowerAnchor())
        {
            b = PreviousRow.LowerAnchor.Position;
        }
        Height = a - b;
    }

    /// <summary>
    /// Clears the lower anchors of the row, its first cell, each stop of that cell and each stop's
    /// first item, and drops each stop's PrimaryValue. Only the first cell is touched.
    /// </summary>
    public virtual void ClearLowerAnchors()
    {
        LowerAnchor = null;
        GetFirstCell().LowerAnchor = null;
        foreach (ChartNode a in GetFirstCell().GetStops())
        {
            a.LowerAnchor = null;
            a.PrimaryValue = null;
            if (a.GetFirstItem() != null)
            {
                a.GetFirstItem().LowerAnchor = null;
            }
        }
    }

    /// <summary>
    /// Mirrors ClearLowerAnchors on the last cell instead, clearing SecondaryValue and the upper
    /// anchor of each stop's first entry.
    /// </summary>
    public virtual void ClearUpperAnchors()
    {
        UpperAnchor = null;
        GetLastCell().UpperAnchor = null;
        foreach (ChartNode a in GetLastCell().GetStops())
        {
            a.UpperAnchor = null;
            a.SecondaryValue = null;
            if (a.GetFirstEntry() != null)
            {
                a.GetFirstEntry().UpperAnchor = null;
            }
        }
    }

    /// <summary>
    /// Numeric setter keyed by id for MinHeight, Height, MaxHeight and RowSpan; it returns the
    /// value given. RowSpan keeps only the integer part, so 2.7 becomes 2. Other ids go to the base
    /// class.
    /// </summary>
    public override double GetDoubleWithFlag(string a, int b, double c, bool d)
    {
        switch (b)
        {
        case 2072926069:
            {
                MinHeight = c;
                return c;
            }
        case 152858073:
            {
                Height = c;
                return c;
            }
        case 1861792571:
            {
                MaxHeight = c;
                return c;
            }
        case 2009548364:
            {
                RowSpan = (int)c;
                return c;
            }
        default:
            {
                return base.GetDoubleWithFlag(a, b, c, d);
            }
        }
    }

    /// <summary>
    /// Object setter keyed by id, using the same ids as GetFlags for the same fields. Numbers and
    /// flags pass through StringOps conversion, references are cast, and Cells and Lines are
    /// resolved through DynamicArray.ResolveObject. It returns the object as passed, not the
    /// converted value, and unknown ids go to the base class.
    /// </summary>
    public override object SetValue(string a, int b, object c, bool d)
    {
        switch (b)
        {
        case 484663410:
            {
                ActualTable = (Dimensions2)c;
                return c;
            }
        case 2072926069:
            {
                MinHeight = StringOps.ToDouble(c);
                return c;
            }
        case 152858073:
            {
                Height = StringOps.ToDouble(c);
                return c;
            }
        case 528838148:
            {
                HasOddHeights = StringOps.ToBoolean(c);
                return c;
            }
        case 1098959383:
            {
                IsGroupFirst = StringOps.ToBoolean(c);
                return c;
            }
        case 1861792571:
            {
                MaxHeight = StringOps.ToDouble(c);
                return c;
            }
        case 2009548364:
            {
                RowSpan = StringOps.ToInt32(c);
                return c;
            }
        case 1169396639:
            {
                NextRow = (Command)c;
                return c;
            }
        case 1947674400:
            {
                PreviousRow = (Command)c;
                return c;
            }
        case 803000763:
            {
                MarginOverride = (Dimensions2)c;
                return c;
            }
        case 571636042:
            {
                Table = (GridLayout3)c;
                return c;
            }
        case 914891065:
            {
                Cells = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)c);
                return c;
            }
        case 1084937405:
            {
                Lines = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)c);
                return c;
            }
        default:
            {
                return base.SetValue(a, b, c, d);
            }
        }
    }

    /// <summary>
    /// Getter keyed by id. Method ids return a TargetMethodBinding for this row with a decoded name
    /// and the same id, and every such id has a case in Invoke. Field ids return the field, and
    /// some ids return results such as IsSpanned, IsLast or GetFirstCell directly; those that read
    /// the first or last cell or line need a non-empty list here too.
    /// </summary>
    public override object GetFlags(string a, int b, bool c, bool d, bool e)
    {
        switch (b)
        {
        case 692218011:
            {
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579438112), 692218011);
            }
        case 636431649:
            {
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579438236), 636431649);
            }
        case 310998902:
            {
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579439042), 310998902);
            }
        case 1836343421:
            {
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579438283), 1836343421);
            }
        case 271938559:
            {
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579438623), 271938559);
            }
        case 1657094572:
            {
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579438289), 1657094572);
            }
        case 474321899:
            {
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579438669), 474321899);
            }
        case 750913131:
            {
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579439072), 750913131);
            }
        case 934136790:
            {
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579438327), 934136790);
            }
        case 613084322:
            {
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579438976), 613084322);
            }
        case 1886299101:
            {
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579447926), 1886299101);
            }
        case 946786476:
            {
                return new TargetMethodBinding(this, StringDecoder2.GetString(1580888417), 946786476);
            }
        case 1797925647:
            {
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579438249), 1797925647);
            }
        case 1330820899:
            {
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579438925), 1330820899);
            }
        case 170898249:
            {
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579447892), 170898249);
            }
        case 808924950:
            {
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579439023), 808924950);
            }
        case 2126449235:
            {
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579438930), 2126449235);
            }
        case 1449448457:
            {
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579438944), 1449448457);
            }
        case 238869538:
            {
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579438890), 238869538);
            }
        case 1860450815:
            {
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579438850), 1860450815);
            }
        case 720875867:
            {
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579438677), 720875867);
            }
        case 484663410:
            {
                return ActualTable;
            }
        case 2114764341:
            {
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579438704), 2114764341);
            }
        case 2145505267:
            {
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579438695), 2145505267);
            }
        case 2072926069:
            {
                return MinHeight;
            }
        case 528838148:
            {
                return HasOddHeights;
            }
        case 152858073:
            {
                return Height;
            }
        case 856612685:
            {
                return IsSpanned();
            }
        case 1098959383:
            {
                return IsGroupFirst;
            }
        case 1786004422:
            {
                return IsLast();
            }
        case 803000763:
            {
                return MarginOverride;
            }
        case 1861792571:
            {
                return MaxHeight;
            }
        case 571636042:
            {
                return Table;
            }
        case 620581188:
            {
                return GetLastCell();
            }
        case 2009548364:
            {
                return RowSpan;
            }
        case 1169396639:
            {
                return NextRow;
            }
        case 1947674400:
            {
                return PreviousRow;
            }
        case 1254628330:
            {
                return GetFirstCell();
            }
        case 430457728:
            {
                return IsFirst();
            }
        case 914891065:
            {
                return Cells;
            }
        case 1084937405:
            {
                return Lines;
            }
        case 163932328:
            {
                return HasActualTable();
            }
        case 135738860:
            {
                return GetLastLine();
            }
        default:
            {
                return base.GetFlags(a, b, c, d, e);
            }
        }
    }

    /// <summary>
    /// Numeric getter for the same four ids as GetDoubleWithFlag; RowSpan comes back as a
    /// whole-number double.
    /// </summary>
    public override double GetNumberWithFlags(string a, int b, bool c, bool d)
    {
        switch (b)
        {
        case 2072926069:
            {
                return MinHeight;
            }
        case 152858073:
            {
                return Height;
            }
        case 1861792571:
            {
                return MaxHeight;
            }
        case 2009548364:
            {
                return RowSpan;
            }
        default:
            {
                return base.GetNumberWithFlags(a, b, c, d);
            }
        }
    }

    /// <summary>
    /// Runs the method for an id with arguments taken from c in parameter order: numbers pass
    /// through StringOps, and rows and lines are cast. Methods with no result return null, and
    /// unknown ids go to the base class.
    /// </summary>
    public override object Invoke(string a, int b, object[] c)
    {
        switch (b)
        {
        case 692218011:
            {
                ClearUpperAnchors();
                return null;
            }
        case 636431649:
            {
                return GetAllCells();
            }
        case 310998902:
            {
                AlignLines((Command)c[0]);
                return null;
            }
        case 1836343421:
            {
                ClearLowerAnchors();
                return null;
            }
        case 271938559:
            {
                return HasActualTable();
            }
        case 1657094572:
            {
                UpdateHeight();
                return null;
            }
        case 474321899:
            {
                return GetOrCreateLine(StringOps.ToInt32(c[0]), StringOps.ToDouble(c[1]), StringOps.ToDouble(c[2]), StringOps.ToDouble(c[3]), StringOps.ToDouble(c[4]), StringOps.ToDouble(c[5]));
            }
        case 750913131:
            {
                InsertSpacerCells((ArcSegment)c[0], StringOps.ToInt32(c[1]), StringOps.ToInt32(c[2]));
                return null;
            }
        case 934136790:
            {
                return IsSpanned();
            }
        case 1886299101:
            {
                return IsLast();
            }
        case 613084322:
            {
                InsertLine(StringOps.ToInt32(c[0]), StringOps.ToDouble(c[1]), StringOps.ToDouble(c[2]));
                return null;
            }
        case 946786476:
            {
                return ToDetailString();
            }
        case 1797925647:
            {
                return GetMaxCellCount();
            }
        case 808924950:
            {
                UpdateLineWidths();
                return null;
            }
        case 1330820899:
            {
                UpdateLineBounds();
                return null;
            }
        case 2126449235:
            {
                MergeInto((Command)c[0]);
                return null;
            }
        case 170898249:
            {
                return IsFirst();
            }
        case 1449448457:
            {
                MoveCellsTo((Command)c[0]);
                return null;
            }
        case 238869538:
            {
                ResetOddHeights((Command)c[0]);
                return null;
            }
        case 1860450815:
            {
                MergeLines((Command)c[0]);
                return null;
            }
        case 2145505267:
            {
                return GetFirstCell();
            }
        case 2114764341:
            {
                return GetLastLine();
            }
        case 720875867:
            {
                return GetLastCell();
            }
        default:
            {
                return base.Invoke(a, b, c);
            }
        }
    }

    /// <summary>
    /// Adds twenty decoded names to a before the base class appends its own.
    /// </summary>
    public override void SetHandler(DynamicArray<string> a)
    {
        a.Add(StringDecoder2.GetString(1579438631));
        a.Add(StringDecoder2.GetString(1579438641));
        a.Add(StringDecoder2.GetString(1579449830));
        a.Add(StringDecoder2.GetString(1579449841));
        a.Add(StringDecoder2.GetString(1579438813));
        a.Add(StringDecoder2.GetString(1579438831));
        a.Add(StringDecoder2.GetString(1579447976));
        a.Add(StringDecoder2.GetString(1579447999));
        a.Add(StringDecoder2.GetString(1579449650));
        a.Add(StringDecoder2.GetString(1579438838));
        a.Add(StringDecoder2.GetString(1579438748));
        a.Add(StringDecoder2.GetString(1579438761));
        a.Add(StringDecoder2.GetString(1579438772));
        a.Add(StringDecoder2.GetString(1579441475));
        a.Add(StringDecoder2.GetString(1580231945));
        a.Add(StringDecoder2.GetString(1579441519));
        a.Add(StringDecoder2.GetString(1579441534));
        a.Add(StringDecoder2.GetString(1579441420));
        a.Add(StringDecoder2.GetString(1580722920));
        a.Add(StringDecoder2.GetString(1581235617));
        base.SetHandler(a);
    }

    public override string ToString()
    {
        Command a = this;
        return a.ToDetailString();
    }
}
