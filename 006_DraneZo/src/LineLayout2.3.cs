/*
 * Lays out a single row of items and then builds its visual. Layout settles the row width, shares
 * width among the items in DistributeWidths when IsFixedPosition() is true, and lays out the
 * children through a new LineBuilder. It then adds border groups at the ends and reports the
 * summed layer heights to the layout session. The drawing pass relies on the lineBuilder left by
 * Layout and on the canvas that AttachVisual creates. It positions and sizes that canvas, draws
 * the queued PendingDraw entries, and applies the fill, stroke and clip states recorded by the
 * IDrawingVisitor callbacks. ResetFlags clears those states after each pass.
 */
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Through the IDrawingVisitor callbacks the class collects fill values and flags for null stroke
/// and clip values, and the drawing pass hands them to LayoutHelper.
/// </summary>
internal sealed class LineLayout2 : ContainerBase2, IDrawingVisitor
{
    /// <summary>
    /// Replaced on every Layout call and inside DistributeWidths. The drawing pass and
    /// GetIntrinsicValue read the latest instance, so they need Layout to have run first.
    /// </summary>
    private LineBuilder lineBuilder;

    /// <summary>
    /// Replaced by a fresh SpacingCalculator on Context() at the end of DistributeWidths and on its
    /// early return, so values derived from the previous layout are not reused.
    /// </summary>
    private SpacingCalculator spacing;

    /// <summary>
    /// Created once by AttachVisual and filled by the drawing pass. It is set back to null at the
    /// end of that pass and in ResetVisual, so the next pass builds a new one.
    /// </summary>
    internal LineBox canvas;

    /// <summary>
    /// Cleared by ApplyMetrics and never set back to true here. Once it is false, Layout widens the
    /// row to the spacing minimum.
    /// </summary>
    private bool autoWidth = true;

    /// <summary>
    /// Computed by Layout only while it is 0.0 and IsFixedPosition() is false. ResetVisual zeroes
    /// it again, and GetIntrinsicValue returns it for kind 11.
    /// </summary>
    private double cachedBaseline;

    /// <summary>
    /// These four flags start false and are set to true only by VisitStroke and VisitClip when they
    /// receive a null value. The drawing pass reads them, and ResetFlags clears them.
    /// </summary>
    private bool strokePrimaryEmpty;

    private bool strokeSecondaryEmpty;

    private bool clipPrimaryEmpty;

    private bool clipSecondaryEmpty;

    /// <summary>
    /// Set by VisitFill and passed to LayoutHelper.ageg in the drawing pass. It stays null when no
    /// fill was visited.
    /// </summary>
    private IntVector3 primaryFill;

    private IntVector3 secondaryFill;

    /// <summary>
    /// Half of the context measure when efkg() is true, and 0 otherwise, as set in ApplyMetrics.
    /// </summary>
    private int horizontalPadding;

    private int verticalPadding;

    /// <summary>
    /// Created by the first QueuePendingDraw and emptied after the drawing pass has drawn every
    /// entry.
    /// </summary>
    private List<PendingDraw> pendingDraws;

    /// <summary>
    /// Created on first use and shared by the start and end EditGroups that Layout adds.
    /// </summary>
    private AnnotationEntry border;

    /// <summary>
    /// Read from the session at the start of Layout. It becomes the canvas offset in AttachVisual
    /// and is added to the left edge when drawing.
    /// </summary>
    private int sessionOffset;

    private int columnOffset;

    private int rowIndex;

    private int indexBase;

    public LineLayout2(CellValue cell)
        : base(cell)
    {
        spacing = new SpacingCalculator(cell);
    }

    public CellValue Context()
    {
        // A hard cast of the base field, so a value that is not a CellValue throws
        // InvalidCastException.
        return (CellValue)galu;
    }

    public SpacingCalculator Spacing()
    {
        return spacing;
    }

    /// <summary>
    /// Evaluates the two context offsets into fxjr and fxjs. The drawing pass evaluates them again
    /// after it rewrites the same expressions for centring.
    /// </summary>
    public override void ApplyMetrics()
    {
        fxjr = ((INumericValue2)Context().efka().cgmd).Offset(this);
        fxjs = ((INumericValue2)Context().efka().cgme).Offset(this);
        if (Context().efkg())
        {
            // Integer division halves the measure and drops any remainder, so 11 gives 5.
            horizontalPadding = ((INumericValue2)Context().efkh().fsgf().Simplify()).Offset(this) / 2;
            verticalPadding = ((INumericValue2)Context().efkh().fsge().Simplify()).Offset(this) / 2;
        }
        else
        {
            horizontalPadding = 0;
            verticalPadding = 0;
        }

        // Leaves autoWidth true when IsFixedPosition() is true or when the width count is 9.
        if (!Context().efjp() && Context().efjy().dgji(this).Count() != 9)
        {
            autoWidth = false;
        }
    }

    /// <summary>
    /// Runs at the end of Layout and of the drawing pass, so visitor results never carry over into
    /// the next pass.
    /// </summary>
    private void ResetFlags()
    {
        strokePrimaryEmpty = false;
        strokeSecondaryEmpty = false;
        clipPrimaryEmpty = false;
        clipSecondaryEmpty = false;
        primaryFill = null;
        secondaryFill = null;
    }

    public FrameResult GetFrame(Marker marker)
    {
        // Any marker other than the two tags gets null.
        if (Marker.PrimaryTag == marker)
        {
            return fxks();
        }

        if (Marker.SecondaryTag == marker)
        {
            return fxku();
        }

        return null;
    }

    public int HorizontalPadding()
    {
        return horizontalPadding;
    }

    public int VerticalPadding()
    {
        return verticalPadding;
    }

    internal int SessionOffset()
    {
        return sessionOffset;
    }

    internal int ColumnOffset()
    {
        return columnOffset;
    }

    internal void SetColumnOffset(int value)
    {
        columnOffset = value;
    }

    internal int RowIndex()
    {
        return rowIndex;
    }

    internal void SetRowIndex(int value)
    {
        rowIndex = value;
    }

    internal int IndexBase()
    {
        return indexBase;
    }

    internal void SetIndexBase(int value)
    {
        indexBase = value;
    }

    /// <summary>
    /// Measures the row, shares column widths when needed, lays out the children, and wraps the
    /// resulting layers with border groups. It then locks the layout and records the height total
    /// in the session.
    /// </summary>
    public override List<IShapeLayer> Layout(ShapeStyle4 style, int depth)
    {
        LayoutSession session = fxld(this).fxle();
        sessionOffset = session.gzob(0, 3);
        List<IShapeLayer> list = new List<IShapeLayer>();
        // fxjq takes the style opacity and then acts as the space limit in the overflow check
        // below.
        fxjq = style.GetOpacity();
        // A count other than 9 means the context gives an explicit width, which is resolved to an
        // offset. Otherwise the item adjuster runs first unless IsFixedPosition(), and fxkh() is
        // called with no width.
        if (Context().efjy().dgji(this).Count() != 9)
        {
            int width = ((INumericValue2)Context().efjy().dgji(this).Simplify()).Offset(this);
            fxkh(width);
        }
        else
        {
            if (!Context().efjp())
            {
                ItemAdjuster adjuster = ServiceResolver2.ResolveService(Context().bpcf().fbql());
                adjuster.__n972f7f66dd8a14228c1ff7d0(this, Context().bpce());
            }

            fxkh();
        }

        int minimumWidth = spacing.galg(this);
        // Only after ApplyMetrics cleared autoWidth. An explicit width of 80 with a minimum of 120
        // becomes 120.
        if (!autoWidth && minimumWidth > GetWidth())
        {
            fxkh(minimumWidth);
        }

        // The room left is fxjq less the inset. With fxjq 500 and an inset of 20, a width of 600
        // exceeds 480 and goes to the overflow adjuster.
        int available = fxjq - __n0d59f8a757cbe155fd887e62();
        if (GetWidth() > available)
        {
            ItemAdjuster overflowAdjuster = ServiceResolver2.ResolveService(Context().bpcf().fbql());
            overflowAdjuster.__nfec1e3ada72aa9e99cdc78ef(this, Context().bpcv(), GetWidth(), style.GetOpacity(), Context().bpce());
        }

        if (!Context().efjp() && cachedBaseline == 0.0)
        {
            cachedBaseline = spacing.galc(this);
        }

        // fxkz runs only while fxjp is false. The efkg() branch then sets fxjp to true, so later
        // passes skip fxkz and pass false to fxkv.
        if (!fxjp)
        {
            fxkz(list, depth);
        }

        if (Context().efkg())
        {
            fxkv(list, !fxjp);
            fxjp = true;
            fxkq(style);
        }

        // Width sharing runs only for fixed-position contexts. It makes its own LineBuilder, which
        // the next lines replace.
        if (Context().efjp())
        {
            DistributeWidths(style, depth);
        }

        lineBuilder = new LineBuilder(this);
        // rowStyle copies the opacity and segments of the caller's style, so the children measure
        // against the same width.
        ShapeStyle4 rowStyle = new ShapeStyle4(0, style);
        rowStyle.SetOpacity(style.GetOpacity());
        rowStyle.CopySegments(style);
        List<IShapeLayer> layers = lineBuilder.djoa(rowStyle, depth);
        IValueCell<IShapeLayer> iterator = new ListIterator<IShapeLayer>(layers);
        while (iterator.HasValue())
        {
            // Each layer is cast to Edit and its style is applied through ApplyStyle before the
            // layers are merged into list.
            Edit edit = (Edit)iterator.GetValue();
            ApplyStyle(edit.bqkr());
        }

        fxlb(layers, list);
        // An auto width, or one below the spacing minimum, is reported to the base as that
        // minimum.
        if (Context().efjy().dgji(this).Count() == 9 || GetWidth() < Spacing().galg(this))
        {
            __na0546e0178246757e85acbcb(Spacing().galg(this));
        }

        // This element's stroke and fill colours are added to the caller's style before the row's
        // colours.
        style.AddStrokeColor(__n512bc9f839173b2b35192165());
        style.AddStrokeColor(rowStyle.GetStrokeColor());
        style.AddFillColor(__n6216ed5be889429682da777c());
        style.AddFillColor(rowStyle.GetFillColor());
        if (Context().efkg())
        {
            fxkw(list, true);
        }

        fxla(list, depth);
        // The start group is inserted at index 0 only for styles that are not dashed, and only
        // when the higher priority is not 9. The end group is appended whenever its priority is
        // not 9.
        if (!style.IsDashed())
        {
            int startPriority = PriorityResolver.HigherPriority(Context().__n00a939a232bb77249df6a129(), rowStyle.GetShadowOffset());
            if (startPriority != 9)
            {
                list.Insert(0, new EditGroup(__nffa91c8bf5ad252affe54e13(), 0, -ElementBase2.DefaultLimit, startPriority, style));
            }
        }

        int endPriority = PriorityResolver.HigherPriority(Context().__n241cb17b5fd14cff1138a314(), rowStyle.GetShadowBlur());
        if (endPriority != 9)
        {
            list.Add(new EditGroup(__nffa91c8bf5ad252affe54e13(), 0, -ElementBase2.DefaultLimit, endPriority, style));
        }

        SetLocked(true);
        ResetFlags();
        // The session gets the height total of every layer in list, border groups included.
        session.gznx(1, SumHeights(list));
        return list;
    }

    /// <summary>
    /// Adds criq().GetY() for ExpandItem, ContentElement and SpanEdit layers, and aoun() for
    /// DeleteChange. Other types add nothing, so an empty list gives 0.
    /// </summary>
    private int SumHeights(List<IShapeLayer> layers)
    {
        int total = 0;
        foreach (IShapeLayer item in layers)
        {
            if (item is ExpandItem expandItem)
            {
                total += expandItem.criq().GetY();
                continue;
            }

            if (item is ContentElement contentElement)
            {
                total += contentElement.criq().GetY();
                continue;
            }

            if (item is SpanEdit spanEdit)
            {
                total += spanEdit.criq().GetY();
                continue;
            }

            if (item is DeleteChange deleteChange)
            {
                total += deleteChange.aoun();
            }
        }

        return total;
    }

    /// <summary>
    /// Shares the row width among its items under a thread-static scope. A call that claims the
    /// scope resolves each item's bounds and assigns widths. A call that cannot claim it only sums
    /// minimum and preferred widths and reports them through style.SetBlendMode.
    /// </summary>
    private void DistributeWidths(ShapeStyle4 style, int depth)
    {
        // The claim succeeds when no layout on this thread holds the scope or this same layout
        // holds it. A different layout nested inside another one gets the summing branch.
        ThreadScope scope = CreateScope();
        try
        {
            int itemCount = Spacing().gala();
            if (itemCount == 0)
            {
                // With no items the method returns before rebuilding spacing. The finally block
                // still disposes the scope.
                return;
            }

            bool hasFixedWidth = Context().efjy().dgji(this).Count() != 9;
            int available;
            if (hasFixedWidth)
            {
                available = ((INumericValue2)Context().efjy().dgji(this).Simplify()).Offset(this);
            }
            else
            {
                int opacity = style.GetOpacity();
                available = opacity;
            }

            lineBuilder = new LineBuilder(this);
            ShapeStyle4 rowStyle = new ShapeStyle4(0, style);
            // The builder runs with its width set to the available space, so item measures exist
            // before shares are computed.
            rowStyle.SetOpacity(available);
            rowStyle.CopySegments(style);
            lineBuilder.djoa(rowStyle, depth);
            List<FlexItem> flexible = new List<FlexItem>();
            int totalPreferred = 0;
            if (scope.IsOwner())
            {
                Spacing().galh(this);
                int used = Spacing().gali(this);
                // A fixed width that differs from the used total, with galj false, goes to gall.
                // Spacing is rebuilt and no shares are assigned.
                if (hasFixedWidth && !Spacing().galj(this) && available != used)
                {
                    Spacing().gall(this, available);
                    spacing = new SpacingCalculator(Context());
                    return;
                }

                int extra = Spacing().galm(this, available);
                bool canGrow = spacing.galk(this);
                // Growth to the full width happens only when galk allows it and the space exceeds
                // used plus extra.
                if (available > used + extra && canGrow)
                {
                    spacing.galq(this, available);
                }

                used = Spacing().gali(this);
                // Now holds the space left after the used amount. For example, 500 available with
                // 120 used leaves 380 for percentage items.
                available -= used;
                for (int i = 1; i <= itemCount; i++)
                {
                    FlexItem item = Spacing().gakz(i);
                    // Items with an enabled, non-zero width keep it and are left out of sharing.
                    if (item.gyyi().IsEnabled() && ((INumericValue2)item.gyyi()).Offset(this) != 0)
                    {
                        continue;
                    }

                    if (item.gyyi() is ScaledFactor factor)
                    {
                        // Preferred is that percentage of the remaining space, so 25 of 380 gives
                        // 95. A minimum X above it raises preferred, the maximum becomes Z unless
                        // Z is not above preferred, and the minimum is X.
                        int preferred = (int)((double)factor.GetScaledValue() / 100.0 * (double)available);
                        int maximum = preferred;
                        IntVector3 bounds = item.gyyj();
                        int minimum = 0;
                        if (bounds != null)
                        {
                            if (bounds.GetX() > preferred)
                            {
                                preferred = bounds.GetX();
                            }

                            maximum = ((bounds.GetZ() <= preferred) ? preferred : bounds.GetZ());
                            minimum = bounds.GetX();
                        }

                        item.gyyk(IntVector3.Create(minimum, preferred, maximum));
                    }

                    IntVector3 size = item.gyyj();
                    if (size != null)
                    {
                        // Bounds with all three values equal and Y of -1 get an even share of
                        // rowStyle's width. With 3 items over 400, each share is 133 after
                        // truncation.
                        if (!size.DiffersInAnyPair() && size.GetY() == -1)
                        {
                            int share = (int)(1f / itemCount * rowStyle.GetOpacity());
                            item.gyyk(IntVector3.Create(share));
                        }

                        flexible.Add(item);
                        totalPreferred += item.gyyj().GetY();
                        continue;
                    }

                    // Items with no bounds and gyyd 0 are given a zero length.
                    if (item.gyyd == 0)
                    {
                        item.gyyl(PointLength.Create(0.0));
                    }
                }
            }
            else
            {
                // Sums each item's minimum and preferred widths plus gyyf, creating bounds from
                // gyyd when none exist. When gyyg() is true the preferred width counts as the
                // minimum.
                int minimumTotal = 0;
                int preferredTotal = 0;
                for (int j = 1; j <= itemCount; j++)
                {
                    FlexItem item = Spacing().gakz(j);
                    if (item.gyyj() == null)
                    {
                        item.gyyk(IntVector3.Create(item.gyyd));
                    }

                    int minimumWidth = item.gyyj().GetX() + item.gyyf;
                    int preferredWidth = item.gyyj().GetY() + item.gyyf;
                    if (item.gyyg())
                    {
                        minimumWidth = preferredWidth;
                    }

                    minimumTotal += minimumWidth;
                    preferredTotal += preferredWidth;
                }

                if (Context().efjy().dgji(this).Count() != 9 && !(Context().efjy().dgji(this) is ScaledFactor))
                {
                    int fixedWidth = ((INumericValue2)Context().efjy().dgji(this).Simplify()).Offset(this);
                    // A fixed width lifts both totals. Fixed 300 with a minimum sum of 250 and a
                    // preferred sum of 280 reports 300, 300, 300.
                    minimumTotal = System.Math.Max(fixedWidth, minimumTotal);
                    if (preferredTotal < minimumTotal)
                    {
                        preferredTotal = minimumTotal;
                    }

                    __na0546e0178246757e85acbcb(minimumTotal);
                    style.SetBlendMode(IntVector3.Create(minimumTotal, preferredTotal, preferredTotal));
                }
                else
                {
                    // The auto width is raised to the spacing minimum if it is zero or smaller,
                    // then to the minimum total. When efkg() is true both ccgi and ccgj widths are
                    // added.
                    if (available == 0 || Spacing().galg(this) > available)
                    {
                        available = Spacing().galg(this);
                    }

                    if (minimumTotal > available)
                    {
                        available = minimumTotal;
                    }

                    if (Context().efkg())
                    {
                        available += Context().__n8dad6d6d4e45e81f67384f08().ccgi(false);
                        available += Context().__n8dad6d6d4e45e81f67384f08().ccgj(false);
                    }

                    __na0546e0178246757e85acbcb(available);
                    style.SetBlendMode(IntVector3.Create(minimumTotal, available, available));
                }
            }

            if (scope.IsOwner())
            {
                bool hasSpace = available > 0;
                double ratio = 0.0;
                if (hasSpace)
                {
                    // The ratio is space over total preferred width, so 380 over 500 gives 0.76.
                    // It is 0 when nothing is preferred.
                    ratio = ((totalPreferred != 0) ? ((double)available / (double)totalPreferred) : 0.0);
                    if (ratio < 1.0)
                    {
                        for (int k = 0; k < flexible.Count; k++)
                        {
                            FlexItem item = flexible[k];
                            IntVector3 bounds = item.gyyj();
                            // Items whose minimum equals their maximum keep that width and leave
                            // the list. Their width comes off both totals so the new ratio covers
                            // only items that can shrink, and k-- keeps the index on the next item
                            // after RemoveAt.
                            if (bounds.GetX() == bounds.GetZ())
                            {
                                int fixedWidth = bounds.GetX();
                                item.gyyl(PointLength.Create(fixedWidth, StringTable5.Lookup(-843835841)));
                                available -= fixedWidth;
                                totalPreferred -= fixedWidth;
                                flexible.RemoveAt(k);
                                k--;
                            }
                        }

                        ratio = ((totalPreferred != 0) ? ((double)available / (double)totalPreferred) : 0.0);
                    }
                }

                foreach (FlexItem item in flexible)
                {
                    bool clamped = false;
                    IntVector3 bounds = item.gyyj();
                    int width;
                    if (hasSpace)
                    {
                        // With a ratio above 1 and a fixed width, widths scale up. When space is
                        // short they scale down but never below X. Otherwise the preferred width
                        // is used.
                        if (ratio > 1.0 && hasFixedWidth)
                        {
                            width = (int)((double)bounds.GetY() * ratio);
                        }
                        else if (available < totalPreferred)
                        {
                            width = (int)((double)bounds.GetY() * ratio);
                            if (width < bounds.GetX())
                            {
                                width = bounds.GetX();
                                // Clamped items recompute the ratio from what is left. With a
                                // ratio of 0.76, Y 100 and X 90, the width becomes 90 and later
                                // items absorb the extra 14.
                                clamped = true;
                            }
                        }
                        else
                        {
                            width = bounds.GetY();
                        }
                    }
                    else
                    {
                        width = bounds.GetY();
                    }

                    // Both running totals shrink by this item's own values, so a recomputed ratio
                    // covers only the items still to come.
                    available -= width;
                    totalPreferred -= bounds.GetY();
                    if (clamped)
                    {
                        ratio = ((totalPreferred != 0) ? ((double)available / (double)totalPreferred) : 0.0);
                    }

                    int inset = __n0d59f8a757cbe155fd887e62();
                    // With a negative inset and no fixed width, a width above the style opacity is
                    // capped at it.
                    if (inset < 0)
                    {
                        int limit = style.GetOpacity();
                        if (width > limit && !hasFixedWidth)
                        {
                            width = limit;
                        }

                        item.gyyl(PointLength.Create(width, StringTable5.Lookup(-843835841)));
                        continue;
                    }

                    item.gyyl(PointLength.Create(width, StringTable5.Lookup(-843835841)));
                }
            }

            // Rebuilt so later calls on Spacing() see values from the new widths.
            spacing = new SpacingCalculator(Context());
        }
        finally
        {
            if (scope != null)
            {
                scope.Dispose();
            }
        }
    }

    /// <summary>
    /// Creates the BorderLine once and returns the same instance on every later call.
    /// </summary>
    protected override AnnotationEntry __nffa91c8bf5ad252affe54e13()
    {
        if (border == null)
        {
            border = new BorderLine(this, 0);
        }

        return border;
    }

    /// <summary>
    /// Attaches the box to the canvas at once, so AttachVisual must already have created it. The
    /// drawing pass later draws the entry with the final row height.
    /// </summary>
    internal void QueuePendingDraw(FlexItem item, LineBox box, int offset)
    {
        AttachCanvas(box);
        if (pendingDraws == null)
        {
            pendingDraws = new List<PendingDraw>();
        }

        pendingDraws.Add(new PendingDraw(item, box, offset));
    }

    /// <summary>
    /// Builds the visual. It centres the row when both margin operands are ColorWrapper, positions
    /// entries through the last lineBuilder, and sizes the canvas. It then draws queued items,
    /// applies the helper passes, sets a canvas code from awmg, places the canvas and drops it.
    /// </summary>
    public override void __nc31e9cbbf4630d75d3eced61(IValueCell<AnnotationEntry> entries, ShapeStyle4 style)
    {
        AttachVisual(null);
        __n6ee7d9bd17269db2a2645f08();
        if (style.GetPadding() != 0)
        {
            fxke(0.0, IntVector3.Create(style.GetPadding()));
        }

        if (Context().efka().cglz is ColorWrapper && Context().efka().cgma is ColorWrapper)
        {
            int width;
            if (Context().efjy().dgji(this).Count() == 9)
            {
                width = Spacing().galg(this);
                width += Context().__n8dad6d6d4e45e81f67384f08().ccgi(false);
                width += Context().__n8dad6d6d4e45e81f67384f08().ccgj(false);
            }
            else
            {
                width = GetWidth();
            }

            // The margin is half the space by which gamf() exceeds the width, floored at 0. gamf
            // 600 with width 400 gives 100.
            int margin = (gamf() - width) / 2;
            if (margin < 0)
            {
                margin = 0;
            }

            CellBox marginLength = PointLength.Create(margin);
            ArithmeticExpression expression = (ArithmeticExpression)Context().efka().cgmd;
            // The margin length replaces both operands in the context's expression objects, and
            // fxjr and fxjs are evaluated again from them.
            expression.ReplaceOperand(Context().efka().cglz, marginLength);
            expression = (ArithmeticExpression)Context().efka().cgme;
            expression.ReplaceOperand(Context().efka().cgma, marginLength);
            fxjr = ((INumericValue2)Context().efka().cgmd).Offset(this);
            fxjs = ((INumericValue2)Context().efka().cgme).Offset(this);
        }

        System.Drawing.Point point = ComputePosition();
        int left = 0;
        // For awmg 1 or 215 the left edge starts at 0. Otherwise it comes from the evaluated cgmd
        // offset.
        if (Context().efjo().awmg == 1 || Context().efjo().awmg == 215)
        {
            left = 0;
        }
        else
        {
            left = ((INumericValue2)Context().efka().cgmd).Offset(this);
        }

        if (!Context().efkg())
        {
            left -= Context().__n8dad6d6d4e45e81f67384f08().ccgi(false);
        }

        left += sessionOffset;
        int height = 0;
        ShapeStyle4 rowStyle = new ShapeStyle4(0, style);
        rowStyle.SetOpacity(GetWidth());
        // The builder gets the left edge before placing entries. Its height then sizes both the
        // canvas and the bounds rectangle.
        lineBuilder.djoi(left);
        lineBuilder.djoe(entries, rowStyle);
        height += lineBuilder.djoj();
        canvas.anuq(height);
        canvas.ezoo(Context().efjy().dgji(this).Simplify());
        System.Drawing.RectangleF bounds = new System.Drawing.RectangleF(0f, 0f, GetWidth(), lineBuilder.djoj());
        ((BlockNode2)canvas).bwwa(GeometryFactory2.fuka(0, Context().__nb6c9dc31503711462976a591(), bounds, new BoxContext(0, 0)));
        if (pendingDraws != null)
        {
            IValueCell<PendingDraw> iterator = new ListIterator<PendingDraw>(pendingDraws);
            while (iterator.HasValue())
            {
                PendingDraw pending = iterator.GetValue();
                // Each queued item is drawn with its offset, the negated box awnt(), the item's
                // evaluated width and the row height. The list is then cleared so no entry is
                // drawn twice.
                LayoutHelper.aged((ArgumentSet)pending.box, pending.item.__n8dad6d6d4e45e81f67384f08(), this, pending.offset, -pending.box.awnt(), ((INumericValue2)pending.item.gyyi()).Offset(this), height);
            }

            pendingDraws.Clear();
        }

        if (Context().efkg())
        {
            // Uses the stroke and clip flags recorded by the visitor callbacks during this pass.
            LayoutHelper.agdw((ArgumentSet)canvas, Context().__n8dad6d6d4e45e81f67384f08(), strokePrimaryEmpty, strokeSecondaryEmpty, false, false, this);
            LayoutHelper.agea((ArgumentSet)canvas, Context().__n8dad6d6d4e45e81f67384f08(), clipPrimaryEmpty, clipSecondaryEmpty, false, false, this);
        }

        LayoutHelper.aged((ArgumentSet)canvas, Context().__n8dad6d6d4e45e81f67384f08(), this);
        LayoutHelper.agee((ArgumentSet)canvas, Context().__n8dad6d6d4e45e81f67384f08(), fxjr, fxjs, this);
        LayoutHelper.agei(canvas, Context().__n00a939a232bb77249df6a129(), Context().__n241cb17b5fd14cff1138a314());
        LayoutHelper.ageg(canvas, style.GetMiterLimit(), primaryFill, secondaryFill);
        BlockContextInfo blockInfo = Context().efjo();
        // Maps awmg values 1, 206, 215, 51 and 110 to canvas codes 2, 4, 5, 3 and 1. Any other
        // value leaves ezoc uncalled.
        if (blockInfo.awmg == 1)
        {
            canvas.ezoc(2);
        }
        else if (blockInfo.awmg == 206)
        {
            canvas.ezoc(4);
        }
        else if (blockInfo.awmg == 215)
        {
            canvas.ezoc(5);
        }
        else if (blockInfo.awmg == 51)
        {
            canvas.ezoc(3);
        }
        else if (blockInfo.awmg == 110)
        {
            canvas.ezoc(1);
        }

        // Each coordinate is passed with flags telling whether each side's value has count 9.
        canvas.awno(point.X, blockInfo.awmk.Count() == 9, blockInfo.awmi.Count() == 9);
        canvas.awnp(point.Y, blockInfo.awmh.Count() == 9, blockInfo.awmj.Count() == 9);
        __nebbf844cf0050bb1bd4fe5b9();
        ResetFlags();
        canvas = null;
        fovr();
    }

    /// <summary>
    /// Offsets resolve against the structure's info when it exists, and against this layout
    /// otherwise. Sides with no value give 0.
    /// </summary>
    private System.Drawing.Point ComputePosition()
    {
        IDocumentStructure structure = gamc(false);
        LengthValue2 horizontalBase;
        LengthValue2 verticalBase;
        if (structure != null && structure.GetInfo() != null)
        {
            horizontalBase = new AnchorRef(null, 5, structure.GetInfo().arwf);
            verticalBase = new AnchorRef(null, 6, structure.GetInfo().arwg);
        }
        else
        {
            horizontalBase = this;
            verticalBase = this;
        }

        int x = 0;
        int y = 0;
        if (Context().efjo().awmk.Count() != 9)
        {
            x = ((INumericValue2)Context().efjo().awmk).Offset(horizontalBase);
        }
        else if (Context().efjo().awmi.Count() != 9)
        {
            // Measures from the right. With a structure this applies only for awmg 1 or 215, and
            // arwf 800, awmi 50 and a box width of 200 give 550. Without a structure, the clone's
            // width is used instead.
            int boxWidth = canvas.anup();
            if (structure != null)
            {
                if (Context().efjo().awmg == 1 || Context().efjo().awmg == 215)
                {
                    x = structure.GetInfo().arwf - ((INumericValue2)Context().efjo().awmi).Offset(horizontalBase) - boxWidth;
                }
            }
            else
            {
                x = Clone().GetWidth() - ((INumericValue2)Context().efjo().awmi).Offset(horizontalBase) - boxWidth;
            }
        }

        if (Context().efjo().awmh.Count() != 9)
        {
            y = ((INumericValue2)Context().efjo().awmh).Offset(verticalBase);
        }
        else if (Context().efjo().awmj.Count() != 9 && structure != null)
        {
            // Measures from the bottom, and only when a structure exists.
            y = structure.GetInfo().arwg - ((INumericValue2)Context().efjo().awmj).Offset(verticalBase) - canvas.__n0a773f2aafa6813bb3dbea3d();
        }

        return new System.Drawing.Point(x, y);
    }

    /// <summary>
    /// Creates the canvas once, with the session offset and the current width, and registers it
    /// with the session. Decoration is painted on every call with no parent while fouz() is not
    /// null.
    /// </summary>
    public override ArgumentSet AttachVisual(ArgumentSet parent)
    {
        if (canvas == null)
        {
            canvas = new BlockNode2();
            canvas.ezoq(sessionOffset);
            foum.Resolve(canvas);
            LayoutHelper.agem(canvas, Context().__n778e4ef03615385c4998a8ce());
            canvas.anuo(GetWidth());
            fxkd(canvas);
            LayoutSession session = fxld(this).fxle();
            session.gzmt();
        }

        if (fouz() != null && parent == null)
        {
            DecorationPainter.fovb(canvas, fouz(), GetStyle());
        }

        return canvas;
    }

    /// <summary>
    /// Children arriving before the canvas exists are ignored. Those arriving after it must be
    /// LineBox.
    /// </summary>
    public override void AddChildVisual(ArgumentSet child)
    {
        if (canvas != null)
        {
            canvas.__nd0af6a68682d9a1bba438e09((LineBox)child);
        }
    }

    internal void AttachCanvas(LineBox box)
    {
        canvas.__n920053d342909e1a38b493d7(box);
    }

    public override int ComputeExtent(int kind, ElementBase2 element)
    {
        return 0;
    }

    public override void OnEvent(EventArgsLite args)
    {
    }

    public override CompositeNode LeadingInset()
    {
        return Context().efkd();
    }

    public override CompositeNode TrailingInset()
    {
        return Context().efkc();
    }

    public override CompositeNode BaseInset()
    {
        return Context().efkb();
    }

    public bool IsFixedPosition()
    {
        return Context().efjp();
    }

    public override bool CanFocus()
    {
        return false;
    }

    /// <summary>
    /// For FlexItems owned by this layout, kind 5 gives the width and kind 11 gives the builder's
    /// value or the cached baseline. Other kinds give 0. CursorState2 two levels down answers kind
    /// 6. Any other element asking for kind 11 gets the baseline.
    /// </summary>
    public override int GetIntrinsicValue(int kind, ElementBase4 element)
    {
        if (element is FlexItem && (object)element.bpch() == (object)GetLayout())
        {
            switch (kind)
            {
                case 5:
                    return GetWidth();
                case 11:
                    if (lineBuilder != null && IsFixedPosition() && ((FlexItem)element).gyyt())
                    {
                        object value = lineBuilder.djnx(element);
                        if (value != null)
                        {
                            // Returns the builder's value for fixed-position items where gyyt() is
                            // true, and 0 when the builder has none.
                            return (int)value;
                        }

                        return 0;
                    }

                    return (int)cachedBaseline;
            }

            return 0;
        }
        else if (element is CursorState2 && (object)element.bpch().bpch() == (object)GetLayout())
        {
            switch (kind)
            {
                case 6:
                    return ((INumericValue2)Context().efjz().dgjg(this).Simplify()).Offset(this);
            }

            return 0;
        }
        else if (kind == 11)
        {
            return (int)cachedBaseline;
        }

        return base.GetIntrinsicValue(kind, element);
    }

    /// <summary>
    /// Any marker other than PrimaryTag sets the secondary fill.
    /// </summary>
    public void VisitFill(Marker marker, IntVector3 value)
    {
        if (Marker.PrimaryTag == marker)
        {
            primaryFill = value;
        }
        else
        {
            secondaryFill = value;
        }
    }

    /// <summary>
    /// Only null values set a flag. Non-null values leave the flags unchanged.
    /// </summary>
    public void VisitStroke(Marker marker, IntVector3 value)
    {
        if (value == null)
        {
            if (Marker.PrimaryTag == marker)
            {
                strokePrimaryEmpty = true;
            }
            else
            {
                strokeSecondaryEmpty = true;
            }
        }
    }

    public void VisitClip(Marker marker, IntVector3 value)
    {
        if (value == null)
        {
            if (Marker.PrimaryTag == marker)
            {
                clipPrimaryEmpty = true;
            }
            else
            {
                clipSecondaryEmpty = true;
            }
        }
    }

    /// <summary>
    /// Zeroing the baseline makes the next Layout compute it again.
    /// </summary>
    public override void ResetVisual()
    {
        base.ResetVisual();
        canvas = null;
        cachedBaseline = 0.0;
    }

    private ThreadScope CreateScope()
    {
        return new ThreadScope(this);
    }

    /// <summary>
    /// Holds one layout per thread in a static owner. Whether a scope claimed it is decided once,
    /// at construction.
    /// </summary>
    private sealed class ThreadScope : System.IDisposable
    {
        [System.ThreadStatic]
        private static LineLayout2 owner;

        private LineLayout2 layout;

        private readonly bool claimed;

        public ThreadScope(LineLayout2 layout)
        {
            this.layout = layout;
            claimed = TryClaim(layout);
        }

        /// <summary>
        /// Succeeds when no layout holds the scope or the same layout holds it again, and fails for
        /// any other layout.
        /// </summary>
        public bool TryClaim(LineLayout2 candidate)
        {
            if (owner == null)
            {
                owner = candidate;
                return true;
            }

            if (!System.Object.ReferenceEquals(owner, candidate))
            {
                return false;
            }

            owner = candidate;
            return true;
        }

        /// <summary>
        /// Clears the owner only when this scope's layout is the owner. A scope that failed to
        /// claim leaves the owner in place.
        /// </summary>
        public void Release()
        {
            if (System.Object.ReferenceEquals(layout, owner))
            {
                owner = null;
            }
        }

        public bool IsOwner()
        {
            return claimed;
        }

        public void Dispose()
        {
            if (owner != null)
            {
                Release();
            }
        }
    }

    /// <summary>
    /// Keeps an item, its box and its offset from QueuePendingDraw until the drawing pass draws
    /// them.
    /// </summary>
    internal sealed class PendingDraw
    {
        internal FlexItem item;

        internal LineBox box;

        internal int offset;

        internal PendingDraw(FlexItem item, LineBox box, int offset)
        {
            this.item = item;
            this.box = box;
            this.offset = offset;
        }
    }
}
