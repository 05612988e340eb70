/*
 * Groups a block's voices into a chain of staves, merges their per-column point boxes into one
 * shared column grid, and exposes its fields and methods through integer-keyed accessors.
 * BuildSegments walks Voices in order, opening a new staff whenever a break condition holds and
 * narrowing each staff's horizontal range. SplitSegments then peels off leading voices that start
 * anew. SpreadPositions merges every staff's points into this segment's own Points by index and
 * makes them square. FillGaps reads those merged columns to pad shorter staves with pinned bands,
 * so SpreadPositions must run first with the same count. UpdateBounds tightens this segment's
 * edges and writes them into the owning block.
 */
using System;
using System.Collections.Generic;

internal partial class LayoutSegment : Staff
{
    public static int version;

    /// <summary>
    /// Left value that SpreadPositions passes to GetOrAddPoint when it creates a column.
    /// </summary>
    public static double defaultLeft;

    /// <summary>
    /// Height given to columns that SpreadPositions creates. It is also the value SpreadPositions
    /// reads as a column height that no staff has set yet.
    /// </summary>
    public static double defaultHeight;

    public int depth;

    /// <summary>
    /// Staves that BuildSegments builds in voice order. GetFirstSegment, GetLastSegment and
    /// GetEndSegment index this list directly, so it must not be empty when they run.
    /// </summary>
    public ElementList3<object> staves;

    /// <summary>
    /// Initialize does not create this list. Create copies it from the block's children, or
    /// SetField supplies it, and both listener attach methods walk it.
    /// </summary>
    public ElementList3<object> children;

    public ElementList3<object> spans;

    public ElementList3<object> labels;

    public ElementList3<object> groups;

    public IntervalLayout layout;

    public string title;

    public int count;

    /// <summary>
    /// The block whose insets, Bounds and OuterBounds UpdateBounds writes to.
    /// </summary>
    public BlockNode block;

    public int index;

    static LayoutSegment()
    {
        version = 2;
        // Both defaults start at 0.0, which SpreadPositions also treats as the not-yet-set value
        // for Left and Height.
        defaultLeft = 0.0;
        defaultHeight = 0.0;
    }

    /// <summary>
    /// Passes a default BaseArgs to Staff, then resets all state through Initialize. Initialize is
    /// protected and static, so subclasses can apply the same reset to an instance.
    /// </summary>
    public LayoutSegment(BlockNode a) : base(default(BaseArgs))
    {
        Initialize(this, a);
    }

    protected static void Initialize(LayoutSegment a, BlockNode b)
    {
        a.index = 0;
        a.count = 0;
        Staff.SetOwner(a, null);
        a.block = b;
        // -1.0 marks each edge as unset. UpdateBounds takes the first value it gets for such an
        // edge and only narrows the edge after that.
        a.Right = -1.0;
        a.Left = -1.0;
        a.Top = -1.0;
        a.Bottom = -1.0;
        a.depth = 0;
        // Every list except children is created fresh here, so a new segment starts with no
        // staves, spans, labels or groups.
        a.layout = new IntervalLayout();
        a.staves = new ElementList3<object>();
        a.spans = new ElementList3<object>();
        a.labels = new ElementList3<object>();
        a.groups = new ElementList3<object>();
    }

    /// <summary>
    /// Does not construct a segment. It reuses the one the block already holds in its Segment
    /// property, renames it from a looked-up prefix plus the block id, and replaces its children
    /// with the block's current children.
    /// </summary>
    public static LayoutSegment Create(BlockNode a)
    {
        LayoutSegment b = a.Segment;
        b.SetTitle(ValueConverter2.Concat(StringTable5.Lookup(-843734831), ValueConverter2.ToText((object)a.GetId())));
        b.children = a.GetChildren();
        return b;
    }

    /// <summary>
    /// Applies one shared CacheListener to every element of the list. The shared instance is
    /// created on first use and reused afterwards, and the ForEach runs between the profiler
    /// scope's Begin and End.
    /// </summary>
    public static void AttachCacheListener(ElementList3<object> a)
    {
        ProfilerScope.Begin(StringTable5.Lookup(-843734811));
        ElementList3<object> b = a;
        CacheListener d;
        if (CacheListener.Instance == null)
        {
            d = new CacheListener();
            CacheListener.Instance = d;
        }
        else
        {
            d = CacheListener.Instance;
        }

        b.ForEach(d);
        ProfilerScope.End();
    }

    /// <summary>
    /// Same lazy shared-instance pattern as AttachCacheListener, but with PointComparer and no
    /// profiler scope.
    /// </summary>
    public static void AttachDefaultListener(ElementList3<object> a)
    {
        ElementList3<object> b = a;
        PointComparer d;
        if (PointComparer.Instance == null)
        {
            d = new PointComparer();
            PointComparer.Instance = d;
        }
        else
        {
            d = PointComparer.Instance;
        }

        b.ForEach(d);
    }

    /// <summary>
    /// Returns the last staff. With an empty staves list there is no valid index here, so
    /// BuildSegments must have produced at least one staff.
    /// </summary>
    public virtual Staff GetLastSegment()
    {
        return (Staff)staves[staves.Count - 1];
    }

    /// <summary>
    /// Pads Points with new boxes until index a exists, then returns the box at a. Each pass
    /// appends one box built from the same arguments and recurses. For example, with 2 points and a
    /// = 4, three calls append boxes at 2, 3 and 4, and the fourth returns Points[4]. An existing
    /// box comes back unchanged, so the arguments only affect boxes that are added.
    /// </summary>
    public virtual BoundingBox5 GetOrAddPoint(int a, double b, double c, double d, double e)
    {
        if (Points.Count <= a)
        {
            BoundingBox5 f = new BoundingBox5(0.0, (double)b, (double)d, (double)e);
            f.Height = c;
            Points.Add(f);
            return GetOrAddPoint(a, b, c, d, e);
        }

        return (BoundingBox5)Points[a];
    }

    /// <summary>
    /// Numbers every voice from 1 in list order and numbers the bands inside each voice from 0. The
    /// band counter restarts for each voice, so voices with 3 and 2 bands get ordinals 0, 1, 2 and
    /// 0, 1, with voice numbers 1 and 2.
    /// </summary>
    public virtual void AssignOrdinals()
    {
        ProfilerScope.Begin(StringTable5.Lookup(-843734897));
        int a;
        int b;
        int c;
        int d = 0;
        a = 0;
        b = 0;
        ElementList3<object> g = Voices;
        while (b < g.Count)
        {
            BindingInfo h = (BindingInfo)g[b];
            b++;
            a = 0;
            c = 0;
            ElementList3<object> k = h.GetBands();
            while (c < k.Count)
            {
                PriceBand l = (PriceBand)k[c];
                c++;
                l.Ordinal = a;
                a++;
            }

            h.Number = d + 1;
            d++;
        }

        ProfilerScope.End();
    }

    /// <summary>
    /// Merges the points of all staves column by column into this segment's Points, then makes each
    /// merged box square. Column k takes the largest Width, the smallest Height that is not the
    /// default, and the smallest non-zero Left across staves. The parameter a is the expected
    /// column count. A staff's last point adds its Width and Height only when that staff has
    /// exactly a points; otherwise only its Left is merged.
    /// </summary>
    public virtual void SpreadPositions(int a)
    {
        ProfilerScope.Begin(StringTable5.Lookup(-843734888));
        int f = 0;
        ElementList3<object> i = staves;
        while (f < i.Count)
        {
            Staff d = (Staff)i[f];
            f++;
            int g = 0;
            ElementList3<object> j = d.Points;
            while (g < j.Count)
            {
                BoundingBox5 e = (BoundingBox5)j[g];
                int k = g++;
                // Creates column k the first time it is reached, using the defaults and this
                // staff's Top and Bottom. Later staves reuse the same box.
                BoundingBox5 b = GetOrAddPoint(k, defaultLeft, defaultHeight, d.Top, d.Bottom);
                if (k != d.Points.Count - 1 || d.Points.Count == a)
                {
                    b.Width = System.Math.Max((double)e.Width, (double)b.Width);
                    // A height still equal to defaultHeight counts as unset and is replaced rather
                    // than compared, so an unset 0 never wins the Min.
                    if (b.Height == defaultHeight)
                    {
                        b.Height = e.Height;
                    }
                    else
                    {
                        b.Height = System.Math.Min((double)e.Height, (double)b.Height);
                    }
                }

                // A Left of 0.0 likewise means the column's Left is not yet set.
                if (b.Left == 0.0)
                {
                    b.Left = e.Left;
                }
                else
                {
                    b.Left = System.Math.Min((double)b.Left, (double)e.Left);
                }
            }
        }

        // Second pass: each column becomes square using the larger of its two sides, so Width 30
        // and Height 40 both become 40. A column whose sides are both 0 gets Height 50 while its
        // Width stays 0.
        int s = 0;
        ElementList3<object> t = Points;
        while (s < t.Count)
        {
            BoundingBox5 c = (BoundingBox5)t[s];
            s++;
            if (c.Height > c.Width)
            {
                c.Width = c.Height;
            }
            else
            {
                c.Height = c.Width;
            }

            if (c.Height == 0.0)
            {
                c.Height = 50.0;
            }
        }

        ProfilerScope.End();
    }

    /// <summary>
    /// For every staff that has points but fewer than a, adds pinned bands for each missing column
    /// whose merged box starts left of the Right edge of the staff's last point. Points must
    /// already hold at least a columns, as it does after SpreadPositions with the same a. The last
    /// point and the source band index m - 1 stay fixed for the whole gap.
    /// </summary>
    public virtual void FillGaps(int a)
    {
        Staff b;
        PriceBand c;
        int d = 0;
        BoundingBox5 e;
        int f;
        BindingInfo g;
        int h;
        int i;
        ElementList3<object> j = staves;
        while (d < j.Count)
        {
            b = (Staff)j[d];
            d++;
            if (b.Points.Count != 0)
            {
                if (b.Points.Count < a)
                {
                    ElementList3<object> k;
                    BoundingBox5 l = b.GetLastPoint();
                    int m = b.Points.Count;
                    h = b.Points.Count;
                    int n = a;
                    while (h < n)
                    {
                        i = h++;
                        e = (BoundingBox5)Points[i];
                        // Only columns overlapped by the staff's last point are filled. A column
                        // starting at or beyond that Right edge is skipped, but later columns are
                        // still checked.
                        if (l.Right > e.Left)
                        {
                            f = 0;
                            k = b.Voices;
                            while (f < k.Count)
                            {
                                g = (BindingInfo)k[f];
                                f++;
                                // Takes the voice's band for the staff's last point, which assumes
                                // every voice holds at least m bands.
                                c = (PriceBand)g.GetBands()[m - 1];
                                // Hidden, binding-flagged and skipped bands are not extended.
                                // Otherwise each filled column adds one pinned band at index i and
                                // raises the source band's level by 1. A voice that fills columns
                                // 2 and 3 after a 2-point staff therefore ends with band 1 two
                                // levels higher.
                                if (!c.IsHidden() && !c.HasBindingFlag() && !c.IsSkipped())
                                {
                                    PriceBand p = g.AddBand(b.CreatePoint(i, e.Left, e.Width, e.Height, g.Top, g.Bottom), i);
                                    p.IsPinned = true;
                                    c.SetLevel(c.GetLevel() + 1);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Gives the same result as GetLastSegment.
    /// </summary>
    public virtual Staff GetEndSegment()
    {
        Staff b = (Staff)staves[staves.Count - 1];
        return b;
    }

    public virtual Staff GetFirstSegment()
    {
        Staff a = (Staff)staves[0];
        return a;
    }

    /// <summary>
    /// Builds a one-voice staff owned by the given segment and copies the voice's Top, Right, Left
    /// and computed bottom. The voice's Owner is not changed here.
    /// </summary>
    public virtual Staff CreateSegment(LayoutSegment a, BindingInfo b)
    {
        Staff c = new Staff(a);
        c.Top = b.Top;
        c.Right = b.Right;
        c.Left = b.Left;
        c.Bottom = b.GetBottom();
        c.Voices.Add(b);
        return c;
    }

    /// <summary>
    /// When a staff's first voice starts anew and the staff has other voices, moves that voice into
    /// its own staff. The new staff is inserted just before the old one, and their Next and
    /// Previous links are set. The loop bound is the staff count read once at the start, so the
    /// loop runs that many iterations even after inserts.
    /// </summary>
    public virtual void SplitSegments()
    {
        Staff a;
        Staff b = null;
        Staff c;
        int d = 0;
        BindingInfo e;
        int f;
        int g = staves.Count;
        while (d < g)
        {
            f = d++;
            a = (Staff)staves[f];
            // Every staff needs at least one voice, because its first voice decides whether to
            // split.
            e = (BindingInfo)a.Voices[0];
            if (e.StartsNew)
            {
                if (a.Voices.Count > 1)
                {
                    c = CreateSegment(this, e);
                    // Inserting at f shifts the old staff to f + 1, which the next iteration
                    // visits again. A staff whose next leading voice also starts anew therefore
                    // loses one voice per iteration.
                    staves.Insert(f, c);
                    a.Voices.Remove(e);
                    c.Next = a.Next;
                    c.Previous = a;
                    a.Next = c;
                    // Setting b to the same staff makes the next iteration skip relinking, because
                    // b and a are then the same object.
                    b = a;
                    continue;
                }
            }

            // Links the previously visited staff with this one: this staff's Next becomes the
            // earlier staff, and the earlier staff's Previous becomes this one.
            if (b != null)
            {
                if ((object)b != (object)a)
                {
                    b.Previous = a;
                    a.Next = b;
                }
            }

            b = a;
        }
    }

    /// <summary>
    /// Walks Voices in order, filling one staff at a time and closing it when a break applies. Each
    /// voice's Owner is set to the staff that receives it, and an empty Voices list adds no staff.
    /// For example, voices V1, V2 and V3, where V2 forces a break and has more than one band, give
    /// [V1] and [V2, V3], provided V3 triggers no break itself.
    /// </summary>
    public virtual void BuildSegments()
    {
        ProfilerScope.Begin(StringTable5.Lookup(-843734716));
        Staff a = new Staff(this);
        BindingInfo b;
        BindingInfo c = null;
        int d = 0;
        ElementList3<object> e = Voices;
        while (d < e.Count)
        {
            b = (BindingInfo)e[d];
            d++;
            if (a.Voices.Count != 0)
            {
                // A break happens when this voice forces one, when the previous voice forces one
                // and has a single band, or when this voice allows a break without starting anew.
                if (b.ForcesBreak || (c != null && c.GetBands().Count == 1 && c.ForcesBreak) || (b.AllowsBreak && !b.StartsNew))
                {
                    // c is never null here, because a non-empty staff means an earlier iteration
                    // set it. A closing staff whose last voice has both bottom and left anchors
                    // takes its Bottom from the bottom anchor's offset.
                    if (c.HasBottomAnchor() && c.HasLeftAnchor())
                    {
                        a.Bottom = c.BottomAnchor.Offset;
                    }

                    staves.Add(a);
                    a = new Staff(this);
                    a.Top = b.Top;
                    // The new staff inherits the closed staff's old Previous, then becomes that
                    // staff's Previous, and the closed staff becomes its Next. The two assignments
                    // after this one set the same back link again through a.Next.
                    a.Previous = ((Staff)staves[staves.Count - 1]).Previous;
                    ((Staff)staves[staves.Count - 1]).Previous = a;
                    a.Next = (Staff)staves[staves.Count - 1];
                    a.Next.Previous = a;
                }
            }
            else
            {
                a.Top = b.Top;
            }

            // A Right of -1.0 means this staff has no horizontal range yet, so the first voice
            // sets it directly. Later voices narrow it, with Min for Right and Max for Left. An
            // anchor's Position replaces the voice's own edge and locks the staff.
            if (a.Right == -1.0)
            {
                if (b.GetRightAnchor() != null)
                {
                    a.Right = b.GetRightAnchor().Position;
                    a.IsLocked = true;
                }
                else
                {
                    a.Right = b.Right;
                }

                if (b.GetLeftAnchor() != null)
                {
                    a.Left = b.GetLeftAnchor().Position;
                    a.IsLocked = true;
                }
                else
                {
                    a.Left = b.Left;
                }
            }
            else
            {
                if (b.GetRightAnchor() != null)
                {
                    a.Right = System.Math.Min((double)a.Right, (double)b.GetRightAnchor().Position);
                    a.IsLocked = true;
                }
                else
                {
                    a.Right = System.Math.Min((double)a.Right, (double)b.Right);
                }

                if (b.GetLeftAnchor() != null)
                {
                    a.Left = System.Math.Max((double)a.Left, (double)b.GetLeftAnchor().Position);
                    a.IsLocked = true;
                }
                else
                {
                    a.Left = System.Math.Max((double)a.Left, (double)b.Left);
                }
            }

            b.Owner = a;
            a.Voices.Add(b);
            // Bottom follows the most recently added voice, so a staff ends with its last voice's
            // bottom unless the anchor rule replaces it when the staff closes.
            a.Bottom = b.GetBottom();
            c = b;
        }

        // Adds the final open staff, which is empty only when Voices was empty.
        if (a.Voices.Count > 0)
        {
            staves.Add(a);
        }

        ProfilerScope.End();
    }

    /// <summary>
    /// Merges new edges into this segment with the same rules on every call. An edge still at -1.0
    /// takes the argument; otherwise Right and Bottom keep the smaller value, and Left and Top keep
    /// the larger. The merged edges then become the block's Bounds and insets, and when e is true
    /// the raw arguments also tighten the block's OuterBounds.
    /// </summary>
    public virtual void UpdateBounds(double a, double b, double c, double d, bool e)
    {
        if (Right == -1.0)
        {
            Right = a;
        }
        else
        {
            Right = System.Math.Min((double)Right, (double)a);
        }

        if (Left == -1.0)
        {
            Left = b;
        }
        else
        {
            Left = System.Math.Max((double)Left, (double)b);
        }

        if (Top == -1.0)
        {
            Top = c;
        }
        else
        {
            Top = System.Math.Max((double)Top, (double)c);
        }

        if (Bottom == -1.0)
        {
            Bottom = d;
        }
        else
        {
            Bottom = System.Math.Min((double)Bottom, (double)d);
        }

        // Insets are floored at 0: with block Height 500 and Top 20 the top inset is 480, while
        // Top 600 gives 0. The right inset is block Width minus Left, capped at
        // BlockNode.MaxInset.
        block.SetInsetTop(System.Math.Max(0.0, (double)(block.Height - Top)));
        block.SetInsetRight(System.Math.Max(0.0, (double)System.Math.Min((double)BlockNode.MaxInset, (double)(block.Width - Left))));
        block.SetInsetLeft(System.Math.Max(0.0, (double)Right));
        block.SetInsetBottom(System.Math.Max(0.0, (double)Bottom));
        block.Bounds.Right = Right;
        block.Bounds.Left = Left;
        block.Bounds.Top = Top;
        block.Bounds.Bottom = Bottom;
        // OuterBounds uses the arguments, not the merged edges, and has no -1.0 check. Each of its
        // edges only moves one way: Left and Top up, Right and Bottom down.
        if (e)
        {
            double f = System.Math.Max((double)block.OuterBounds.Left, (double)b);
            block.OuterBounds.Left = f;
            double g = System.Math.Min((double)block.OuterBounds.Right, (double)a);
            block.OuterBounds.Right = g;
            double h = System.Math.Max((double)block.OuterBounds.Top, (double)c);
            block.OuterBounds.Top = h;
            double i = System.Math.Min((double)block.OuterBounds.Bottom, (double)d);
            block.OuterBounds.Bottom = i;
        }
    }

    public virtual int GetIndex2()
    {
        int a = index;
        return a;
    }

    public virtual int SetIndex2(int a)
    {
        index = a;
        return a;
    }

    public virtual BlockNode GetPlot()
    {
        BlockNode a = block;
        return a;
    }

    /// <summary>
    /// Requires children to be set, as Create or SetField do.
    /// </summary>
    public virtual void AttachHandlers()
    {
        AttachCacheListener(children);
    }

    public virtual void AttachWatchers()
    {
        AttachDefaultListener(children);
    }

    public virtual string GetTitle()
    {
        string a = title;
        return a;
    }

    public virtual string SetTitle(string a)
    {
        title = a;
        return a;
    }

    /// <summary>
    /// Numeric writes are routed by the integer key b, and the name a is only passed on to the
    /// base. For a matching key the value is stored truncated to int, but the original double is
    /// returned. Any other key goes to Staff.
    /// </summary>
    public override double SetNumberField(string a, int b, double c, bool d)
    {
        int e = b;
        switch (e)
        {
            case 996960205:
                index = (int)c;
                return c;
            case 1564428205:
                SetIndex2((int)c);
                return c;
            case 2121838510:
                count = (int)c;
                return c;
            case 1924098195:
                depth = (int)c;
                return c;
        }

        double f = base.SetNumberField(a, b, c, d);
        return f;
    }

    /// <summary>
    /// List fields are unwrapped from an IAttributeMap2, so a non-null value that does not
    /// implement it fails the cast. The two title keys end in the same field, one of them through
    /// SetTitle. An unmatched key in the lower range falls through to the second switch, which
    /// holds only higher keys, and then reaches the base.
    /// </summary>
    public override object SetField(string a, int b, object c, bool d)
    {
        int e = b;
        if (e <= 869834347)
        {
            switch (e)
            {
                case 50354538:
                    groups = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)c);
                    return c;
                case 137317855:
                    layout = (IntervalLayout)c;
                    return c;
                case 261142408:
                    spans = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)c);
                    return c;
                case 480335491:
                    children = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)c);
                    return c;
                case 572071632:
                    labels = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)c);
                    return c;
                case 869834347:
                    SetTitle(ValueConverter2.ToText(c));
                    return c;
            }
        }

        switch (e)
        {
            case 996960205:
                index = ValueConverter2.ToInt32(c);
                return c;
            case 1768155289:
                block = (BlockNode)c;
                return c;
            case 2121838510:
                count = ValueConverter2.ToInt32(c);
                return c;
            case 1224700491:
                title = ValueConverter2.ToText(c);
                return c;
            case 1564428205:
                SetIndex2(ValueConverter2.ToInt32(c));
                return c;
            case 1011099698:
                staves = (ElementList3<object>)ElementList3<object>.Unwrap<object>((IAttributeMap2)c);
                return c;
            case 1924098195:
                depth = ValueConverter2.ToInt32(c);
                return c;
        }

        object f = base.SetField(a, b, c, d);
        return f;
    }

    /// <summary>
    /// Data keys return field values. Method keys return a PropertyAccessor bound to this segment
    /// with the same key, and each such key matches a case in InvokeMethod. Keys up to 996413156 go
    /// to the first switch and all others to the second; anything unmatched goes to the base.
    /// </summary>
    public override object GetField(string a, int b, bool c, bool d, bool e)
    {
        int f = b;
        if (f <= 996413156)
        {
            switch (f)
            {
                case 50354538:
                    return groups;
                case 94150635:
                    return (object)this.GetLastSegment();
                case 137317855:
                    return layout;
                case 202156866:
                    return (object)new PropertyAccessor(this, StringTable5.Lookup(-843734384), 202156866);
                case 218342374:
                    return (object)new PropertyAccessor(this, StringTable5.Lookup(-843734758), 218342374);
                case 261142408:
                    return spans;
                case 480335491:
                    return children;
                case 503489952:
                    return (object)new PropertyAccessor(this, StringTable5.Lookup(-843734544), 503489952);
                case 514005892:
                    return (object)new PropertyAccessor(this, StringTable5.Lookup(-843734556), 514005892);
                case 572071632:
                    return labels;
                case 649492905:
                    return (object)new PropertyAccessor(this, StringTable5.Lookup(-843734331), 649492905);
                case 667744661:
                    return (object)new PropertyAccessor(this, StringTable5.Lookup(-843734516), 667744661);
                case 745370593:
                    return (object)new PropertyAccessor(this, StringTable5.Lookup(-843734491), 745370593);
                case 865294836:
                    return (object)new PropertyAccessor(this, StringTable5.Lookup(-843734665), 865294836);
                case 866025598:
                    return (object)new PropertyAccessor(this, StringTable5.Lookup(-843734287), 866025598);
                case 869834347:
                    return GetTitle();
                case 996413156:
                    return (object)new PropertyAccessor(this, StringTable5.Lookup(-843734635), 996413156);
            }
        }

        switch (f)
        {
            case 1643164520:
                return (object)new PropertyAccessor(this, StringTable5.Lookup(-843734682), 1643164520);
            case 1356493206:
                return (object)new PropertyAccessor(this, StringTable5.Lookup(-843734664), 1356493206);
            case 1443525890:
                return (object)new PropertyAccessor(this, StringTable5.Lookup(-843734723), 1443525890);
            case 1672019344:
                return (object)new PropertyAccessor(this, StringTable5.Lookup(-843734584), 1672019344);
            case 996663818:
                return (object)new PropertyAccessor(this, StringTable5.Lookup(-843734607), 996663818);
            case 1443083741:
                return (object)new PropertyAccessor(this, StringTable5.Lookup(-843734435), 1443083741);
            case 1302595111:
                return (object)new PropertyAccessor(this, StringTable5.Lookup(-843734412), 1302595111);
            case 1606915339:
                return (object)new PropertyAccessor(this, StringTable5.Lookup(-843734311), 1606915339);
            case 1122097164:
                return (object)new PropertyAccessor(this, StringTable5.Lookup(-843734400), 1122097164);
            case 996960205:
                return index;
            case 1768155289:
                return block;
            case 2121838510:
                return count;
            case 1224700491:
                return title;
            case 1564428205:
                return GetIndex2();
            case 1011099698:
                return staves;
            case 1924098195:
                return depth;
            case 1611984057:
                return GetPlot();
        }

        object g = base.GetField(a, b, c, d, e);
        return g;
    }

    /// <summary>
    /// Reads the same four integer fields that SetNumberField writes, widened to double.
    /// </summary>
    public override double GetNumberField(string a, int b, bool c, bool d)
    {
        int e = b;
        switch (e)
        {
            case 996960205:
                return index;
            case 1564428205:
                return GetIndex2();
            case 2121838510:
                return count;
            case 1924098195:
                return depth;
        }

        double f = base.GetNumberField(a, b, c, d);
        return f;
    }

    /// <summary>
    /// Runs the method for key b, taking arguments by position from c and converting them through
    /// ValueConverter2; void methods return null. c must hold as many entries as the chosen method
    /// needs, for example five for UpdateBounds and two for CreateSegment.
    /// </summary>
    public override object InvokeMethod(string a, int b, object[] c)
    {
        int d = b;
        if (d <= 866025598)
        {
            switch (d)
            {
                case 202156866:
                    return GetLastSegment();
                case 218342374:
                    AttachHandlers();
                    return null;
                case 503489952:
                    UpdateBounds((double)ValueConverter2.ToDouble(c[0]), (double)ValueConverter2.ToDouble(c[1]), (double)ValueConverter2.ToDouble(c[2]), (double)ValueConverter2.ToDouble(c[3]), ValueConverter2.ToBoolean(c[4]));
                    return null;
                case 514005892:
                    return GetIndex2();
                case 649492905:
                    SpreadPositions(ValueConverter2.ToInt32(c[0]));
                    return null;
                case 667744661:
                    return GetEndSegment();
                case 745370593:
                    FillGaps(ValueConverter2.ToInt32(c[0]));
                    return null;
                case 865294836:
                    return GetTitle();
                case 866025598:
                    AssignOrdinals();
                    return null;
            }
        }

        switch (d)
        {
            case 1643164520:
                return SetTitle(ValueConverter2.ToText(c[0]));
            case 1356493206:
                AttachWatchers();
                return null;
            case 1443525890:
                return GetPlot();
            case 1672019344:
                return SetIndex2(ValueConverter2.ToInt32(c[0]));
            case 996413156:
                BuildSegments();
                return null;
            case 996663818:
                SplitSegments();
                return null;
            case 1443083741:
                return CreateSegment((LayoutSegment)c[0], (BindingInfo)c[1]);
            case 1302595111:
                return GetFirstSegment();
            case 1606915339:
                return GetSummary();
            case 1122097164:
                BoundingBox5 f = GetOrAddPoint(ValueConverter2.ToInt32(c[0]), (double)ValueConverter2.ToDouble(c[1]), (double)ValueConverter2.ToDouble(c[2]), (double)ValueConverter2.ToDouble(c[3]), (double)ValueConverter2.ToDouble(c[4]));
                return f;
        }

        object e = base.InvokeMethod(a, b, c);
        return e;
    }

    /// <summary>
    /// Adds fifteen names before the base class's own names, so this class's entries come first.
    /// </summary>
    public override void ListProperties(ElementList3<string> a)
    {
        a.Add(StringTable5.Lookup(-844739806));
        a.Add(StringTable5.Lookup(-843734360));
        a.Add(StringTable5.Lookup(-843734344));
        a.Add(StringTable5.Lookup(-843734185));
        a.Add(StringTable5.Lookup(-844749392));
        a.Add(StringTable5.Lookup(-843734173));
        a.Add(StringTable5.Lookup(-844729333));
        a.Add(StringTable5.Lookup(-843734157));
        a.Add(StringTable5.Lookup(-843734260));
        a.Add(StringTable5.Lookup(-843734238));
        a.Add(StringTable5.Lookup(-843734073));
        a.Add(StringTable5.Lookup(-843734057));
        a.Add(StringTable5.Lookup(-843734045));
        a.Add(StringTable5.Lookup(-843734030));
        a.Add(StringTable5.Lookup(-843734129));
        base.ListProperties(a);
    }
}
