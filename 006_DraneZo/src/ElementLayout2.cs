/*
 * Resolves one element's width or height from its style, its parent and the StyledRun edges it
 * spans, and writes the result back to the element's property set. AddPair fills two edge lists
 * and sets the dirty flag, and GetEntries and GetEntriesAboveThreshold read those lists back.
 * ResolveSize uses the edges and ComputeAutoSize to choose a size, which it writes through Limit
 * for width or Inset for height. ArrangeElement measures content on a working node, stretches the
 * size, splits auto margins, clamps the size and stores it through Front or Host. The static
 * helpers compute size contributions, and ApplyInsets resolves the eight Tint length fields
 * against the owner's node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Xml.Serialization;

using Sd = System.Drawing;
using DraneZo;
using System.Drawing.Text;

/// <summary>
/// Holds the sizing state for one element, taken from the IPropertySet passed to the constructor.
/// Most methods pick the axis by testing for AnchorFlags.Width, so any other flag follows the
/// height path.
/// </summary>
internal sealed class ElementLayout2
{
    /// <summary>
    /// Right-hand edges from AddPair. The width paths in ResolveSize and ComputeAutoSize read this
    /// list, and GetEntries returns it for any index except 0.
    /// </summary>
    private List<StyledRun> trailingEdges;
    /// <summary>
    /// Left-hand edges from AddPair. The height paths read this list, and GetEntries returns it for
    /// index 0.
    /// </summary>
    private List<StyledRun> leadingEdges;
    /// <summary>
    /// These four values are set from outside the class. ComputeGroupSpan starts from the override
    /// for its axis, and ComputeLeadingOffset falls back to it. ComputeMargin caps with the
    /// minimum, and ComputeStartOffset falls back to the height minimum.
    /// </summary>
    private CssValue heightOverride;
    private CssValue heightMinimum;
    private CssValue widthOverride;
    private CssValue widthMinimum;
    /// <summary>
    /// Within this class, only AddPair sets this flag, and it always sets it to true.
    /// </summary>
    private bool dirty;
    /// <summary>
    /// Built in the constructor from two style values. ResolveSize uses its ComputeStep() value,
    /// where 1 or less lets auto sizing go ahead.
    /// </summary>
    private AxisRangeResolver heightSpec;
    private AxisRangeResolver widthSpec;
    /// <summary>
    /// The element being sized. Every style read and every size or margin write in the instance
    /// methods goes through it.
    /// </summary>
    private IPropertySet propertySet;
    /// <summary>
    /// ApplyInsets uses this owner's node as the reference for length-valued insets. When the owner
    /// is null, those insets are reset to Initial.
    /// </summary>
    private TableLayout owner;

    public ElementLayout2(IPropertySet style)
    {
        // The context must be set before the two resolvers below are built, because both read its
        // style.
        SetContext(style);
        leadingEdges = new List<StyledRun>();
        trailingEdges = new List<StyledRun>();
        SetHeightSpec(new AxisRangeResolver(GetContext().Style().dyhc(), GetContext().Style().dyhe()));
        SetWidthSpec(new AxisRangeResolver(GetContext().Style().dyhg(), GetContext().Style().dyhi()));
    }

    internal CssValue GetHeightOverride()
    {
        return heightOverride;
    }
    internal void SetHeightOverride(CssValue value)
    {
        heightOverride = value;
    }

    internal CssValue GetHeightMinimum()
    {
        return heightMinimum;
    }
    internal void SetHeightMinimum(CssValue value)
    {
        heightMinimum = value;
    }

    internal CssValue GetWidthOverride()
    {
        return widthOverride;
    }
    internal void SetWidthOverride(CssValue value)
    {
        widthOverride = value;
    }

    internal CssValue GetWidthMinimum()
    {
        return widthMinimum;
    }
    internal void SetWidthMinimum(CssValue value)
    {
        widthMinimum = value;
    }

    internal bool IsDirty()
    {
        return dirty;
    }
    internal void SetDirty(bool value)
    {
        dirty = value;
    }
    internal AxisRangeResolver GetHeightSpec()
    {
        return heightSpec;
    }
    internal void SetHeightSpec(AxisRangeResolver value)
    {
        heightSpec = value;
    }
    internal AxisRangeResolver GetWidthSpec()
    {
        return widthSpec;
    }
    internal void SetWidthSpec(AxisRangeResolver value)
    {
        widthSpec = value;
    }
    internal IPropertySet GetContext()
    {
        return propertySet;
    }
    private void SetContext(IPropertySet style)
    {
        this.propertySet = style;
    }

    internal TableLayout GetOwner()
    {
        return this.owner;
    }
    internal void SetOwner(TableLayout value)
    {
        this.owner = value;
    }

    /// <summary>
    /// Returns a new array, so callers cannot change the stored list through it. Index 0 selects
    /// the leading edges, and every other index selects the trailing edges.
    /// </summary>
    public StyledRun[] GetEntries(ushort index)
    {
        return (index == 0 ? leadingEdges : trailingEdges).ToArray();
    }

    /// <summary>
    /// When startDepth is 0, the stored list itself is returned, not a copy. Otherwise SkipWhile
    /// drops only the first run of entries whose depth is below startDepth. For example, depths [1,
    /// 3, 2] with startDepth 2 give [3, 2], because the later 2 stays.
    /// </summary>
    public List<StyledRun> GetEntriesAboveThreshold(ushort index, int startDepth)
    {
        bool pred(StyledRun f) => f.GetDepth() < startDepth;

        List<StyledRun> list = index == 0 ? leadingEdges : trailingEdges;

        if (startDepth == 0)
            return list;

        return list.SkipWhile(pred).ToList();
    }

    /// <summary>
    /// Each edge is checked separately with Contains, so adding an existing pair adds nothing, and
    /// the two lists can end up with different lengths. The dirty flag is set even when neither
    /// edge is added.
    /// </summary>
    public void AddPair(StyledRun leftEdge, StyledRun rightEdge)
    {
        SetDirty(true);
        if (!this.leadingEdges.Contains(leftEdge))
        {
            this.leadingEdges.Add(leftEdge);
        }
        if (!trailingEdges.Contains(rightEdge))
        {
            trailingEdges.Add(rightEdge);
        }
    }
    public void ResolveSize(TextLayoutEngine3 context, AnchorFlags dim, IContentWriter parent, CssValue parentContentBlockSize)
    {
        // The element's own style size for the axis. A length or reference value becomes concrete
        // only when the parent's size in the same axis is numeric or a percent.
        CssValue size = dim == AnchorFlags.Width ? GetContext().Style().dxxt() : GetContext().Style().dxxx();

        var pDim = dim == AnchorFlags.Width ? parent.Front() : parent.Host();
        if (pDim.IsNumericOrPercent())
        {
            if (size.IsLength() || size.IsReference())
            {
                size = FilterLengthExtensions.ResolveLength(size, pDim);
            }
        }
        // A size that is still inherit is sized automatically only when three things hold.
        // Overflow in this axis must not be Scroll or Auto. At least one edge must have an inherit
        // fqyo. Either the spec step must be 1 or less, or no edge may have fqyy set. With an
        // empty edge list, the Any test fails and the size becomes Initial.
        if (size.IsInherit())
        {
            List<StyledRun> edgeArray = dim == AnchorFlags.Width ? this.trailingEdges : this.leadingEdges;
            var nextsize = dim == AnchorFlags.Width ? GetWidthSpec() : GetHeightSpec();
            var isBlockProgressionAsy = dim == AnchorFlags.Width ? (GetContext().Style().dxym() == OverflowMode.Scroll || GetContext().Style().dxym() == OverflowMode.Auto) : (GetContext().Style().dxyo() == OverflowMode.Scroll || GetContext().Style().dxyo() == OverflowMode.Auto);
            bool nxt = edgeArray.Any(e => e.GetFormat().fqyo().IsInherit());
            var nxt2 = nextsize.ComputeStep() <= 1 || !edgeArray.Any(n => n.GetFormat().fqyy());
            if (!isBlockProgressionAsy && nxt && nxt2)
            {
                size = ComputeAutoSize(context, dim, parent, parentContentBlockSize);
                // The auto size is capped by the summed edge sizes only when every edge has a
                // numeric fqyq or fqyw.
                if (edgeArray.All(v => v.GetFormat().fqyq().IsNumericOrPercent() || v.GetFormat().fqyw().IsNumericOrPercent()))
                {
                    // The cast goes through object, so it throws InvalidCastException when the
                    // parent is not a ResponsiveLayout.
                    var lDim = (ResponsiveLayout)(object)parent;
                    var ppWidth = dim == AnchorFlags.Width ? lDim.ProxyScale() : lDim.__n643b12d2f760e5dcffed094c();
                    var sDim = SumEdgeSizes(edgeArray, nextsize, ppWidth);
                    size = CssValue.Min(size, sDim);
                }
            }
            else
            {
                size = CssValue.Initial;
            }
        }
        // An inherit value that is still left, for example one returned by ComputeAutoSize,
        // becomes Initial, so Limit and Inset never receive inherit.
        if (size.IsInherit())
        {
            size = CssValue.Initial;
        }

        if (dim == AnchorFlags.Width)
        {
            GetContext().Limit(size);
        }
        else
        {
            GetContext().Inset(size);
        }
    }
    /// <summary>
    /// Returns the element's own alignment for the axis, or the parent's alignment when the
    /// element's is Auto. The result can still be Auto when both are Auto.
    /// </summary>
    public JustifyMode ResolveOverflow(ResponsiveLayout parent, AnchorFlags dim)
    {
        JustifyMode inlineAlign = JustifyMode.Auto;
        if (dim == AnchorFlags.Width)
        {
            inlineAlign = GetContext().Style().dyia();
            if (inlineAlign == JustifyMode.Auto)
            {
                inlineAlign = parent.Style().dyhy();
            }
        }
        else
        {
            inlineAlign = GetContext().Style().dyhu();
            if (inlineAlign == JustifyMode.Auto)
            {
                inlineAlign = parent.Style().dyhs();
            }
        }
        return inlineAlign;
    }
    /// <summary>
    /// Finds the used size on one axis. A numeric or percent style size is used as it is. Any other
    /// size is measured on a working node: block nodes are laid out through ArrangeCompound, and
    /// other nodes use a resolved length, line layout for height, or min and max widths for width.
    /// The size may then be stretched to the available space, auto margins are split, the size is
    /// clamped, and it is stored through Front or Host.
    /// </summary>
    public void ArrangeElement(AnchorFlags dim, IPropertySet parentContentBlockSize, ResponsiveLayout parent, TextLayoutEngine3 context, TreeNode7 siblingAlign)
    {
        IPropertySet o = GetContext();
        CssValue dimSize = dim == AnchorFlags.Width ? o.Style().dxxp() : o.Style().dxxr();
        // The available size in this axis, read from the containing property set. Stretching and
        // margin distribution use it only when it is numeric or a percent.
        var autoN = dim == AnchorFlags.Width ? parentContentBlockSize.Front() : parentContentBlockSize.Host();
        var align = ResolveOverflow(parent, dim);
        CssValue parentDimSize;
        bool isMarginAuto;
        // The working node is Next() for a BlockNode. Any other node must be an IContentWriter, or
        // the cast throws. Content is measured on this node, while results are written to o.
        IPropertySet dummy = o is BlockNode ? o.Next() : ((IContentWriter)o).Open(o.Extent());
        // isMarginAuto is true when either margin for the axis is inherit. The end margin is read
        // only when the start margin is not inherit. parentDimSize is reused here only as a
        // scratch value.
        if (dim != AnchorFlags.Height)
        {
            parentDimSize = o.Style().dybu();
            if (!parentDimSize.IsInherit())
            {
                parentDimSize = o.Style().dybw();
                isMarginAuto = parentDimSize.IsInherit();
            }
            else
            {
                isMarginAuto = true;
            }
        }
        else
        {
            parentDimSize = o.Style().dybq();
            if (!parentDimSize.IsInherit())
            {
                parentDimSize = o.Style().dybs();
                isMarginAuto = parentDimSize.IsInherit();
            }
            else
            {
                isMarginAuto = true;
            }
        }
        if (!dimSize.IsNumericOrPercent())
        {
            if (o is BlockNode)
            {
                // For a BlockNode, the node returned by Next() must also be a BlockNode, or this
                // cast throws.
                var absO = (BlockNode)dummy;
                var tabLayoutDetails = absO.GetMatrix();
                var useAvailableOutlineWidth = tabLayoutDetails.GetCachedValue() != null;
                var specWidth = dimSize.IsNumericOrPercent();

                // Both of these length values are resolved against the Host of
                // parentContentBlockSize, whichever axis is being arranged.
                parentDimSize = absO.Style().dxxz();
                if (parentDimSize.IsLength())
                {
                    absO.Reach(FilterLengthExtensions.ResolveLength(absO.Style().dxxz(), parentContentBlockSize.Host()));
                }
                parentDimSize = absO.Style().dxxx();
                if (parentDimSize.IsLength())
                {
                    absO.Inset(FilterLengthExtensions.ResolveLength(absO.Style().dxxx(), parentContentBlockSize.Host()));
                }
                // The working node is laid out with unbounded available space. The first item of
                // the result gives the measured content size for this axis.
                var backedResult = LayoutArranger2.ArrangeCompound(context, absO, parentContentBlockSize, siblingAlign, (float)CssValue.PositiveInfinity, true, new List<SpriteDecorator>(), new List<SpriteDecorator>(), new List<SpriteDecorator>()).Item1;
                if (dim == AnchorFlags.Width)
                {
                    dimSize = backedResult.Front();
                }
                else
                {
                    dimSize = backedResult.Host();
                }
                // Normal alignment becomes Stretch only when the matrix has no cached value.
                // Otherwise the next step turns it into Start.
                if (!useAvailableOutlineWidth && !specWidth && align == JustifyMode.Normal)
                {
                    align = JustifyMode.Stretch;
                }

                if (align == JustifyMode.Normal)
                {
                    align = JustifyMode.Start;
                }

                // The stretch size is the available size minus the element's six spacing values
                // for the axis, and it never falls below the measured content size. For example,
                // 500 minus spacings of 10+10+2+2+5+5 gives 466, which replaces a content size of
                // 300.
                if (align == JustifyMode.Stretch && !isMarginAuto && autoN.IsNumericOrPercent() && siblingAlign == null)
                {
                    CssValue nodimSize = autoN - (dim == AnchorFlags.Height
                        ? (o.Mass() + o.Depth() + o.Ratio() + o.Step() + o.Skew() + o.Origin())
                        : (o.Acceleration() + o.Friction() + o.Span() + o.Cursor() + o.Size() + o.__ncca1738c094a2355be93320d())
                        );
                    if (dimSize.IsNumericOrPercent())
                    {
                        dimSize = CssValue.Max(nodimSize, dimSize);
                    }
                    else
                    {
                        dimSize = nodimSize;
                    }
                }
            }
            else
            {
                if (dimSize.IsLength() && autoN.IsNumericOrPercent())
                {
                    dimSize = FilterLengthExtensions.ResolveLength(dimSize, autoN);
                }
                else if (dim == AnchorFlags.Height)
                {
                    // For height, the working node is laid out with unbounded space. The line
                    // extent found in the result is stored through Opacity, or the default when
                    // there is none. A numeric Host is used directly; otherwise the Host is
                    // clamped between the result's other two bounds.
                    var cc = LayoutArranger2.cubj(context, dummy, CssValue.PositiveInfinity, siblingAlign, parentContentBlockSize, true, new List<SpriteDecorator>(), new List<SpriteDecorator>(), new List<SpriteDecorator>(), new List<CssValue>());
                    var lst = cc.Host();
                    if (lst != null)
                    {
                        o.Opacity(LineLayout.FindExtent(lst, new NodeKind8[] { NodeKind8.Line }).GetValueOrDefault());
                        if (lst.Host().IsNumericOrPercent())
                        {
                            dimSize = lst.Host();
                        }
                        else
                            dimSize = CssValue.Max(lst.__nbb0cffffe73b26ea20d8749a(), CssValue.Min(lst.Host(), lst.__n78bfed7d865905c703cde4c5()));
                    }
                    else
                    {
                        dimSize = dummy.Host();
                    }
                    // When the layout reports routes, the element's Depth grows by the amount cubx
                    // computes from them.
                    if (cc.Routes().Count > 0)
                    {
                        o.Depth(o.Depth() + LayoutArranger2.cubx(cc.Routes()));
                    }
                }
                else
                {
                    // For width, the maximum and minimum width are filled in from measurement only
                    // when the IsSixInteger or IsFourInteger tests hold. The content width is then
                    // clamped with Max(Limit, Min(Front, Spacing)), so Limit wins when it exceeds
                    // Spacing.
                    LayoutArranger2.cucb(context, dummy, parentContentBlockSize);
                    parentDimSize = o.Spacing();
                    if (parentDimSize.IsSixInteger())
                    {
                        o.__n423d40ffebd5d4cf04b5022c((CssValue)LayoutCalculator.MeasureMaxWidth(context, dummy, false));
                    }
                    parentDimSize = o.Limit();
                    if (parentDimSize.IsFourInteger())
                    {
                        o.Limit((CssValue)LayoutCalculator.MeasureMinWidth(context, dummy, false));
                    }
                    dimSize = CssValue.Max(o.Limit(), CssValue.Min(dummy.Front(), o.Spacing()));
                }
                // Unlike the block path, this path replaces the measured size with the available
                // size minus the spacings, with no lower bound from the content.
                if ((align == JustifyMode.Stretch || align == JustifyMode.Auto || align == JustifyMode.Normal) && !isMarginAuto && autoN.IsNumericOrPercent())
                {
                    dimSize = autoN - (dim == AnchorFlags.Height
                        ? (o.Mass() + o.Depth() + o.Ratio() + o.Step() + o.Skew() + o.Origin())
                        : (o.Acceleration() + o.Friction() + o.Span() + o.Cursor() + o.Size() + o.__ncca1738c094a2355be93320d())
                        );
                }
                else if (dim == AnchorFlags.Width && autoN.IsNumericOrPercent())
                {
                    // For a width that is not stretched, a length style width on the working node
                    // is resolved against the available size. Otherwise the content size is
                    // clamped to that available size.
                    var nw = dummy.Style().dxxp();
                    if (nw.IsLength())
                    {
                        dimSize = FilterLengthExtensions.ResolveLength(dummy.Style().dxxp(), (CssValue)(float)autoN);
                    }
                    else
                    {
                        dimSize = (CssValue)LayoutCalculator.ClampContentSize(context, dummy, (float)autoN);
                    }
                }
            }
        }

        if (isMarginAuto)
        {
            // Width splits into the dcof and dcog fields, and height splits into Value03 and dcoi.
            // These are the same pairs that ApplyInsets fills from dybu/dybw and dybq/dybs. The
            // changed value is stored back through Tint.
            var llzzdd = o.Tint();
            if (dim == AnchorFlags.Width)
                DistributeAutoMargins(autoN, dimSize, o.Style().dybu().IsInherit(), o.Style().dybw().IsInherit(), ref llzzdd.dcof, ref llzzdd.dcog);
            else
                DistributeAutoMargins(autoN, dimSize, o.Style().dybq().IsInherit(), o.Style().dybs().IsInherit(), ref llzzdd.Value03, ref llzzdd.dcoi);
            o.Tint(llzzdd);
        }
        // Width is always clamped between Limit and Spacing. Height is clamped only when it is
        // numeric, so any other height reaches the float cast unchanged.
        if (dim == AnchorFlags.Width)
        {
            dimSize = CssValue.Max(o.Limit(), CssValue.Min(dimSize, o.Spacing()));
        }
        else
        {
            if (dimSize.IsNumericOrPercent())
            {
                dimSize = CssValue.Max(o.__nbb0cffffe73b26ea20d8749a(), CssValue.Min(dimSize, o.__n78bfed7d865905c703cde4c5()));
            }
        }
        if (dim == AnchorFlags.Width)
        {
            o.Front((CssValue)(float)dimSize);
        }
        else
        {
            o.Host((CssValue)(float)dimSize);
        }

    }

    /// <summary>
    /// Starts from the stored override for the axis. Each edge's fqyq is taken when numeric, or
    /// resolved when it is a length or reference and the parent size is numeric; other edges are
    /// skipped. The largest value caps the size, the smallest raises it, and ComputeLeadingOffset
    /// sets the floor. For example, values 100 and 200 with override 250 and floor 220 give 220.
    /// </summary>
    public static CssValue ComputeGroupSpan(TextLayoutEngine3 context, ElementLayout2 fb, AnchorFlags dim, IContentWriter parent, CssValue parentContentBlockSize, ushort startIndex = 0)
    {
        var pSize = dim == AnchorFlags.Width ? fb.GetWidthOverride() : fb.GetHeightOverride();
        var fixedSize = ComputeLeadingOffset(context, fb, dim, parent, parentContentBlockSize);
        var edgeArray = fb.GetEntries(startIndex);
        var pDim = dim == AnchorFlags.Width ? parent.Front() : parent.Host();

        if (ArrayHelper.HasElements(edgeArray))
        {
            var iObj = new List<float>();
            var jObj = new List<float>();
            foreach (var f in edgeArray)
            {
                var i = f.GetFormat().fqyq();
                if (i.IsNumericOrPercent())
                {
                    iObj.Add((float)f.GetFormat().fqyq());
                }
                else if (f.GetFormat().fqyq().IsLength() || f.GetFormat().fqyq().IsReference())
                {
                    if (pDim.IsNumericOrPercent())
                    {
                        var s = FilterLengthExtensions.ResolveLength(f.GetFormat().fqyq(), pDim);
                        iObj.Add((float)s);
                    }
                }
                var j = f.GetFormat().fqyo();
                if (j.IsNumericOrPercent())
                {
                    jObj.Add((float)f.GetFormat().fqyo());
                }
                else if (f.GetFormat().fqyo().IsLength() || f.GetFormat().fqyo().IsReference())
                {
                    if (pDim.IsNumericOrPercent())
                    {
                        var s = FilterLengthExtensions.ResolveLength(f.GetFormat().fqyo(), pDim);
                        jObj.Add((float)s);
                    }
                }
            }
            // When no edge gave a value, the bounds are PositiveInfinity and Initial. Each bound
            // applies only when IsNumericOrPercent holds for it.
            var wid = CssValue.PositiveInfinity;
            if (iObj.Any())
            {
                wid = (CssValue)iObj.Max();
            }
            if (wid.IsNumericOrPercent())
            {
                pSize = CssValue.Min(wid, pSize);
            }
            var hei = iObj.Any() ? (CssValue)iObj.Min() : CssValue.Initial;
            if (hei.IsNumericOrPercent())
            {
                pSize = CssValue.Max(hei, pSize);
            }
        }

        pSize = CssValue.Max(fixedSize, pSize);
        return pSize;
    }

    /// <summary>
    /// Returns the smaller of the ComputeStartOffset result and the stored minimum for the axis.
    /// </summary>
    public static CssValue ComputeMargin(TextLayoutEngine3 context, ElementLayout2 fb, AnchorFlags dim, IContentWriter parent, CssValue parentContentBlockSize)
    {
        var firstSize = ComputeStartOffset(context, fb, dim, parent, parentContentBlockSize);
        var lastSize = dim == AnchorFlags.Width ? fb.GetWidthMinimum() : fb.GetHeightMinimum();
        var size = CssValue.Min(firstSize, lastSize);
        return size;
    }
    public static CssValue ComputeLeadingOffset(TextLayoutEngine3 context, ElementLayout2 fb, AnchorFlags dim, IContentWriter parent, CssValue parentContentBlockSize)
    {
        var fixedSize = dim == AnchorFlags.Width ? fb.GetContext().Style().dxxp() : fb.GetContext().Style().dxxr();

        var minDim = dim == AnchorFlags.Width ? fb.GetContext().Style().dxxt() : fb.GetContext().Style().dxxx();

        var pdim = dim == AnchorFlags.Width ? parent.Style().dxxp() : parent.Style().dxxr();
        var size = CssValue.Initial;
        if (fixedSize.IsNumericOrPercent())
        {
            size = fixedSize;
        }
        else if (pdim.IsNumericOrPercent())
        {
            if (fixedSize.IsReference() || fixedSize.IsLength())
            {
                size = FilterLengthExtensions.ResolveLength(fixedSize, pdim);
            }
        }

        // The result is decided here by the minimum style value. A numeric value is used as it is.
        // A length or reference is resolved against the parent's style size when that size is
        // numeric. Otherwise the stored override for the axis is used. Outer spacing is then
        // added.
        if (minDim.IsNumericOrPercent())
        {
            size = minDim;
        }
        else if (pdim.IsNumericOrPercent() && (minDim.IsReference() || minDim.IsLength()))
        {
            size = FilterLengthExtensions.ResolveLength(minDim, pdim);
        }
        else
        {
            size = dim == AnchorFlags.Width ? fb.GetWidthOverride() : fb.GetHeightOverride();
        }

        if (minDim.IsNumericOrPercent())
        {
            size = CssValue.Max(size, minDim);
        }
        size = LayoutCalculator.AddOuterSpacing(size, fb.GetContext(), dim);
        return size;
    }
    /// <summary>
    /// Resolves the element's style size against the parent's style size. If that size is still
    /// inherit, it uses the preferred size when one is set. Without one, it uses the parent's
    /// max-content width for width, or the stored height minimum for height. Outer spacing is
    /// always added.
    /// </summary>
    public static CssValue ComputeStartOffset(TextLayoutEngine3 context, ElementLayout2 fb, AnchorFlags dim, IContentWriter parent, CssValue parentContentBlockSize)
    {
        var fixedSize = dim == AnchorFlags.Width ? fb.GetContext().Style().dxxp() : fb.GetContext().Style().dxxr();
        var prefSize = dim == AnchorFlags.Width ? fb.GetContext().Style().dxxv() : fb.GetContext().Style().dxxz();
        var pdim = dim == AnchorFlags.Width ? parent.Style().dxxp() : parent.Style().dxxr();
        if (pdim.IsNumericOrPercent())
        {
            if (fixedSize.IsReference() || fixedSize.IsLength())
            {
                fixedSize = FilterLengthExtensions.ResolveLength(fixedSize, pdim);
            }
        }

        if (fixedSize.IsInherit())
        {
            if (prefSize.IsInherit() || prefSize.IsPositiveInfinity())
            {
                if (dim == AnchorFlags.Width)
                {
                    // The parent must also be an IPropertySet, or this cast throws.
                    fixedSize = (CssValue)LayoutCalculator.MeasureMaxContentWidth(context, (IPropertySet)parent);
                }
                else
                {
                    fixedSize = dim == AnchorFlags.Width ? fb.GetWidthMinimum() : fb.GetHeightMinimum();
                }
            }
            else
            {
                fixedSize = prefSize;
            }
        }

        return LayoutCalculator.AddOuterSpacing(fixedSize, fb.GetContext(), dim);
    }

    /// <summary>
    /// Width is the maximum content width, capped at the context's fxua value. Height comes from a
    /// cached ratio when the node has a non-zero one. Otherwise it comes from laying out a working
    /// node with unbounded space. Both height results pass through ResolveSize.
    /// </summary>
    public static CssValue MeasureExtent(TextLayoutEngine3 context, AnchorFlags dim, IPropertySet node, IPropertySet parent, CssValue parentContentBlockSize)
    {
        CssValue dimSize = CssValue.Initial;
        if (dim == AnchorFlags.Width)
        {
            dimSize = (CssValue)LayoutCalculator.MeasureMaxWidth(context, node);
            dimSize = (CssValue)Math.Min((float)dimSize, context.GetSpacing().fxua());
        }
        else
        {
            if (node is ILayoutState _pa)
            {
                var dv = _pa.GetMatrix().GetCachedValue();
                // A null cached value fails this test, so only a set, non-zero value gives a
                // ratio size.
                if (dv != null && dv != 0f)
                {
                    // The clamped width is divided by the cached value. For example, a Front of
                    // 300 with bounds 0 to 1000 and a cached value of 1.5 gives 200 before outer
                    // spacing. When Front is inherit, the value stays inherit and fails the
                    // numeric test below.
                    var parentSize = CssValue.Inherit;
                    var od = node.Front();
                    if (!od.IsInherit())
                    {
                        parentSize = CssValue.Max(node.Limit(), CssValue.Min(node.Front(), node.Spacing()));
                        od = parentSize;
                        dv = _pa.GetMatrix().GetCachedValue();
                        var tabd = dv == null ? (CssValue?)null : (CssValue)dv.Value;
                        var p1 = tabd == null ? (CssValue?)null : od / tabd;

                        parentSize = p1 == null ? (CssValue)1 : p1.Value;
                    }
                    parentSize = LayoutCalculator.AddOuterSpacing(parentSize, node, dim);
                    if (parentSize.IsNumericOrPercent())
                    {
                        return (CssValue)LayoutCalculator.ResolveSize(node, true, parentSize, true, true, true);
                    }
                }
            }
            // Before layout, the working node's dxxs is set to its own Host, and inherit dcof and
            // dcog margins are set to 0.
            var dummy = node is BlockNode ? node.Next() : ((IContentWriter)node).Open(node.Extent());
            dummy.Style().dxxs(dummy.Host());
            var llzzdd = dummy.Tint();
            if (llzzdd.dcof.IsInherit())
            { llzzdd.dcof = (CssValue)0; }
            if (llzzdd.dcog.IsInherit())
            { llzzdd.dcog = (CssValue)0; }
            dummy.Tint(llzzdd);

            LayoutArranger2.cucb(context, dummy, parent);
            var cc = LayoutArranger2.cubj(context, dummy, CssValue.PositiveInfinity, null, parent, true, new List<SpriteDecorator>(), new List<SpriteDecorator>(), new List<SpriteDecorator>(), new List<CssValue>());
            var lst = cc.Host();
            var x = (CssValue)(float)lst.Host();
            // Route depth from the layout is added to the working node and then copied to the
            // node.
            if (cc.Routes().Count > 0)
            {
                dummy.Depth(dummy.Depth() + LayoutArranger2.cubx(cc.Routes()));
                node.Depth(dummy.Depth());
            }
            dimSize = (CssValue)LayoutCalculator.ResolveSize(node, true, x, true, true, true);

        }
        return dimSize;
    }
    /// <summary>
    /// Width is the minimum content width, capped at the context's fxua value. For an absolutely
    /// positioned node with a numeric dxxx, height is a bound minus four spacing values. Any other
    /// node gets height by laying out a styled working node, capping that with the cached ratio
    /// size, and resolving the result.
    /// </summary>
    public static CssValue MeasureTrailingExtent(TextLayoutEngine3 context, AnchorFlags dim, IPropertySet node, IPropertySet parent, CssValue parentContentBlockSize)
    {
        var dimSize = CssValue.Initial;
        if (dim == AnchorFlags.Width)
        {
            dimSize = (CssValue)LayoutCalculator.MeasureMinWidth(context, node);
            dimSize = (CssValue)Math.Min((float)dimSize, context.GetSpacing().fxua());
            return dimSize;
        }

        CssValue minDim = node.Style().dxxx();
        if (minDim.IsNumericOrPercent())
        {
            if (node.Style().dxyd() == PositionKind.Absolute)
            {
                dimSize = node.__nbb0cffffe73b26ea20d8749a() - node.Skew() - node.Origin() -
                    node.Ratio() - node.Step();
                return dimSize;
            }
        }
        var dummy = node is BlockNode ? node.Next() : ((IContentWriter)node).Open(node.Extent());
        // The working node takes the style returned by the node's dykj before layout.
        dummy.Style(node.Style().dykj());

        // The working node is replaced by the layout result's Host(), so the outer spacing below
        // comes from that result. When the result is null, the size stays Initial.
        dummy = LayoutArranger2.cubj(context, dummy, CssValue.PositiveInfinity, null, parent, true, new List<SpriteDecorator>(), new List<SpriteDecorator>(), new List<SpriteDecorator>(), new List<CssValue>()).Host();
        if (dummy != null)
        {
            dimSize = (CssValue)(float)dummy.Host();
            dimSize = LayoutCalculator.AddOuterSpacing(dimSize, dummy, dim);
        }
        if (node is ILayoutState _pa)
        {
            var dv = _pa.GetMatrix().GetCachedValue();
            if (dv != null && dv != 0f)
            {
                var parentSize = CssValue.Inherit;
                minDim = node.Front();
                if (!minDim.IsInherit())
                {
                    parentSize = CssValue.Max(node.Limit(), CssValue.Min(node.Front(), node.Spacing()));
                    minDim = parentSize;
                    dv = _pa.GetMatrix().GetCachedValue();
                    var tabd = dv == null ? (CssValue?)null : (CssValue)dv.Value;
                    var p1 = tabd == null ? (CssValue?)null : minDim / tabd;

                    parentSize = p1 == null ? (CssValue)1 : p1.Value;
                }
                parentSize = (CssValue)LayoutCalculator.AddOuterSpacing(parentSize, node, dim);
                // The ratio size only lowers the laid-out height, and only when it is numeric.
                if (parentSize.IsNumericOrPercent())
                {
                    dimSize = CssValue.Min(dimSize, parentSize);
                }
            }
        }
        dimSize = (CssValue)LayoutCalculator.ResolveSize(node, true, dimSize, false, false, true);
        return dimSize;
    }
    /// <summary>
    /// Resolves the eight Tint fields from their style values against the owner's node. When there
    /// is no owner, each length or reference value resets its field to Initial. The changed value
    /// is stored back through Tint.
    /// </summary>
    internal void ApplyInsets()
    {
        var a = GetContext().Tint();
        var ct = GetOwner() is null ? null : GetOwner().GetNode();

        ResolveMargin(GetContext().Style().dybq(), ref a.Value03, ct);
        ResolveMargin(GetContext().Style().dybs(), ref a.dcoi, ct);
        ResolveMargin(GetContext().Style().dybu(), ref a.dcof, ct);
        ResolveMargin(GetContext().Style().dybw(), ref a.dcog, ct);
        ResolveMargin(GetContext().Style().dyby(), ref a.dcol, ct);
        ResolveMargin(GetContext().Style().dyca(), ref a.dcom, ct);
        ResolveMargin(GetContext().Style().dycc(), ref a.Value05, ct);
        ResolveMargin(GetContext().Style().dyce(), ref a.dcok, ct);

        GetContext().Tint(a);
    }
    /// <summary>
    /// Only length or reference values are handled; any other value leaves the margin unchanged.
    /// When the reference node's value is not numeric, the margin also stays as it was.
    /// </summary>
    private void ResolveMargin(CssValue value, ref CssValue margin, IPropertySet dynFont)
    {
        if (value.IsLength() || value.IsReference())
        {
            var b = dynFont == null ? CssValue.Initial : dynFont.__ncbcece2801311a66a90fbe0b();
            if (dynFont == null)
            {
                margin = CssValue.Initial;
                return;
            }

            if (b.IsNumericOrPercent())
            {
                margin = FilterLengthExtensions.ResolveLength(value, dynFont.__ncbcece2801311a66a90fbe0b());
            }
        }
    }

    /// <summary>
    /// The free space is the available size minus the size, floored at 0. When both margins are
    /// auto, each gets half. When only one is auto, it gets all the free space. For example, 500
    /// minus 300 gives 200, so each margin becomes 100. When the available size is not numeric,
    /// neither margin changes.
    /// </summary>
    private static CssValue DistributeAutoMargins(CssValue available, CssValue size, bool startAuto, bool endAuto, ref CssValue startMargin, ref CssValue endMargin)
    {
        if (available.IsNumericOrPercent())
        {
            var _sec = available - size;
            if (_sec < (CssValue)0)
            {
                _sec = (CssValue)0;
            }

            CssValue topTt = _sec / (CssValue)2F;

            if (startAuto && endAuto)
            {
                endMargin = topTt;
                startMargin = topTt;
            }
            else if (startAuto)
            {
                startMargin = _sec;
            }
            else if (endAuto)
            {
                endMargin = _sec;
            }

            // Returns 0 only when both margins are auto and the size is 0; otherwise it returns
            // the size unchanged.
            if (startAuto && endAuto && size == (CssValue)0)
            {
                return (CssValue)0;
            }
        }
        return size;
    }
    /// <summary>
    /// Starts from a numeric style minimum for the axis. Without one, it derives the size from the
    /// cross axis and the cached ratio, or else from ComputeLeadingOffset. It then caps the size by
    /// the largest numeric fqyq among the axis's edges and by the element's own numeric bounds.
    /// </summary>
    private CssValue ComputeAutoSize(TextLayoutEngine3 context, AnchorFlags dim, IContentWriter parent, CssValue parentContentBlockSize)
    {
        var dimSize = CssValue.Inherit;
        var fixedSize = dim == AnchorFlags.Width ? GetContext().Style().dxxt() : GetContext().Style().dxxx();
        CssValue leftOrTop = default;
        CssValue rightOrBottom = default;
        CssValue sizing = default;
        // Width reads the cross-axis Host and its bounds, while height reads Front, Limit and
        // Spacing. The ratio step below therefore converts the other axis's size.
        if (dim == AnchorFlags.Width)
        {
            sizing = GetContext().Host();
            leftOrTop = GetContext().__nbb0cffffe73b26ea20d8749a();
            rightOrBottom = GetContext().__n78bfed7d865905c703cde4c5();
        }
        else
        {
            sizing = GetContext().Front();
            leftOrTop = GetContext().Limit();
            rightOrBottom = GetContext().Spacing();
        }
        if (fixedSize.IsNumericOrPercent())
        {
            dimSize = fixedSize;
        }
        else
        {
            if (GetContext() is ILayoutState)
            {
                var dummy1 = CssValue.Inherit;
                var tobj = ((ILayoutState)GetContext()).GetMatrix();
                var dv = tobj.GetCachedValue();
                // A null cached value fails this test, so the size falls back further down.
                if (dv != null && dv != 0f)
                {
                    if (!sizing.IsInherit())
                    {
                        // For example, a cross size of 200 with bounds 0 to 1000 and a cached
                        // value of 0.5 gives 200 / 0.5 = 400.
                        dummy1 = CssValue.Max(leftOrTop, CssValue.Min(sizing, rightOrBottom));
                        dv = tobj.GetCachedValue();
                        var lObj = dv == null ? (CssValue?)null : (CssValue)dv.Value;

                        var rObj = lObj == null ? (CssValue?)null : dummy1 / lObj;

                        dimSize = rObj == null ? (CssValue)1 : rObj.Value;
                    }
                }
            }
        }
        if (dimSize.IsInherit())
        {
            dimSize = ComputeLeadingOffset(context, this, dim, parent, parentContentBlockSize);
            var minDim = GetContext().Style().dyek().eqic();

            // The cap divides leftOrTop by eqic, and it applies only when eqic is non-zero and
            // leftOrTop is numeric.
            if (!minDim.IsZero())
            {
                if (leftOrTop.IsNumericOrPercent())
                {
                    dimSize = CssValue.Min(dimSize, leftOrTop / GetContext().Style().dyek().eqic());
                }
            }
        }

        var cf = dim == AnchorFlags.Width ? trailingEdges : leadingEdges;
        var edgeArray = cf.Where(n => n.GetFormat().fqyq().IsNumericOrPercent());
        var topSize = edgeArray.Any() ?
            (CssValue)edgeArray.Max(n => n.GetFormat().fqyq())
            : CssValue.Initial;
        if (topSize.IsNumericOrPercent())
        {
            dimSize = CssValue.Min(dimSize, topSize);
        }

        // For width, the size is capped by Front and Spacing when numeric. For height, it is
        // capped by Host and the upper bound when numeric.
        if (dim == AnchorFlags.Width)
        {
            var ml = GetContext().Front();
            if (ml.IsNumericOrPercent() || GetContext().Spacing().IsNumericOrPercent())
            {
                if (ml.IsNumericOrPercent())
                {
                    dimSize = CssValue.Min(GetContext().Front(), dimSize);
                }
                var mr = GetContext().Spacing();
                if (mr.IsNumericOrPercent())
                {
                    dimSize = CssValue.Min(GetContext().Spacing(), dimSize);
                }
            }
        }
        else if (dim == AnchorFlags.Height)
        {
            var ml = GetContext().Host();
            if (ml.IsNumericOrPercent() || GetContext().__n78bfed7d865905c703cde4c5().IsNumericOrPercent())
            {
                var mt = GetContext().Host();
                if (mt.IsNumericOrPercent())
                {
                    dimSize = CssValue.Min(GetContext().Host(), dimSize);
                }
                var mb = GetContext().__n78bfed7d865905c703cde4c5();
                if (mb.IsNumericOrPercent())
                {
                    dimSize = CssValue.Min(GetContext().__n78bfed7d865905c703cde4c5(), dimSize);
                }
            }
        }
        return dimSize;
    }

    /// <summary>
    /// For each edge, adds the first numeric value found among fqyq, fqys, fqyw and fqyu; an edge
    /// with none adds nothing. It then adds dimRef once for each gap between edges. For example,
    /// edges of 100, 50 and 80 with dimRef 10 give 230 + 20 = 250.
    /// </summary>
    private CssValue SumEdgeSizes(List<StyledRun> leftEdgeArray, AxisRangeResolver nextdim, float dimRef)
    {
        var b = CssValue.Initial;
        foreach (var e in leftEdgeArray)
        {
            if (e.GetFormat().fqyq().IsNumericOrPercent())
            {
                b += e.GetFormat().fqyq();
            }
            else if (e.GetFormat().fqys().IsNumericOrPercent())
            {
                b += e.GetFormat().fqys();
            }
            else if (e.GetFormat().fqyw().IsNumericOrPercent())
            {
                b += e.GetFormat().fqyw();
            }
            else if (e.GetFormat().fqyu().IsNumericOrPercent())
            {
                b += e.GetFormat().fqyu();
            }
        }
        if (leftEdgeArray.Count > 1)
        {
            b += (CssValue)(dimRef * (leftEdgeArray.Count - 1));
        }
        return b;
    }
}
