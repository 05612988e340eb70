/// <summary>
/// Computes sizes for one host layer along the width or height axis from the host's alignment
/// values, the parent's sizes and the bounds of registered items. Items arrive in width/length
/// pairs through RegisterItemPair, and the two lists feed ArrangeAxis, ComputeExtent and
/// ComputeAutoSize. ArrangeAxis writes its size back into the host, while MeasureAxis returns a
/// float and may also change the host's margins, glow and gradient state. The static Compute*
/// methods take a GridSizer explicitly and read its base and trailing offsets, so set those offsets
/// before calling them. Any method whose axis is not Width treats the axis as height.
/// </summary>
internal sealed class GridSizer
{
    /// <summary>
    /// Length-side items, read by ArrangeAxis for the height axis and by ComputeAutoSize for the
    /// width axis; entries are kept distinct by RegisterItemPair.
    /// </summary>
    private System.Collections.Generic.List<LayoutItem2> lengthItems;
    /// <summary>
    /// Width-side items, read by ArrangeAxis for the width axis and by ComputeAutoSize for the
    /// height axis; entries are kept distinct by RegisterItemPair.
    /// </summary>
    private System.Collections.Generic.List<LayoutItem2> widthItems;
    /// <summary>
    /// Starting value for ComputeExtent and one of ComputeBaseSize's branches.
    /// </summary>
    private LayoutLength baseOffset;
    /// <summary>
    /// Added to the leading size by ComputeEndOffset, and used by ComputeLeadingSize as the height
    /// fallback.
    /// </summary>
    private LayoutLength trailingOffset;
    /// <summary>
    /// Set to true by RegisterItemPair; otherwise it changes only through SetNeedsRefresh.
    /// </summary>
    private bool needsRefresh;
    /// <summary>
    /// Built from the host's ginx/ginz values and read by ArrangeAxis for the width axis.
    /// </summary>
    private LayoutMetrics primaryMetrics;
    /// <summary>
    /// Built from the host's giob/giod values and read by ArrangeAxis for the height axis.
    /// </summary>
    private LayoutMetrics secondaryMetrics;
    private ILayer host;
    private SpacingOptions spacing;

    public GridSizer(ILayer parentPage)
    {
        // The host must be stored first, because the two metrics built below read the host's
        // alignment.
        this.SetHost(parentPage);
        this.widthItems = new System.Collections.Generic.List<LayoutItem2>();
        this.lengthItems = new System.Collections.Generic.List<LayoutItem2>();
        // Both metrics are captured once, at construction, so later changes to the host alignment
        // do not reach them unless a setter replaces them.
        this.SetPrimaryMetrics(new LayoutMetrics(this.GetHost().GetAlignment().ginx(), this.GetHost().GetAlignment().ginz()));
        this.SetSecondaryMetrics(new LayoutMetrics(this.GetHost().GetAlignment().giob(), this.GetHost().GetAlignment().giod()));
    }

    internal LayoutLength GetBaseOffset()
    {
        return this.baseOffset;
    }

    internal void SetBaseOffset(LayoutLength value)
    {
        this.baseOffset = value;
    }

    internal LayoutLength GetTrailingOffset()
    {
        return this.trailingOffset;
    }

    internal void SetTrailingOffset(LayoutLength value)
    {
        this.trailingOffset = value;
    }

    internal bool GetNeedsRefresh()
    {
        return this.needsRefresh;
    }

    internal void SetNeedsRefresh(bool value)
    {
        this.needsRefresh = value;
    }

    internal LayoutMetrics GetPrimaryMetrics()
    {
        return this.primaryMetrics;
    }

    internal void SetPrimaryMetrics(LayoutMetrics value)
    {
        this.primaryMetrics = value;
    }

    internal LayoutMetrics GetSecondaryMetrics()
    {
        return this.secondaryMetrics;
    }

    internal void SetSecondaryMetrics(LayoutMetrics value)
    {
        this.secondaryMetrics = value;
    }

    internal ILayer GetHost()
    {
        return this.host;
    }

    /// <summary>
    /// Private, so the host is fixed for the life of the sizer.
    /// </summary>
    private void SetHost(ILayer value)
    {
        this.host = value;
    }

    internal SpacingOptions GetSpacing()
    {
        return this.spacing;
    }

    internal void SetSpacing(SpacingOptions value)
    {
        this.spacing = value;
    }

    /// <summary>
    /// Returns a new array, so a caller that changes it does not change the registered lists. A
    /// value of 0 selects the width items, and every other value selects the length items; for
    /// example, both 1 and 7 return the length items.
    /// </summary>
    public LayoutItem2[] GetItemsFor(ushort whichSide)
    {
        if (whichSide == 0)
        {
            return this.widthItems.ToArray();
        }

        return this.lengthItems.ToArray();
    }

    /// <summary>
    /// Each list is checked on its own, so a pair whose width item is already registered still adds
    /// a new length item. The refresh flag is raised even when neither item is added.
    /// </summary>
    public void RegisterItemPair(LayoutItem2 width, LayoutItem2 length)
    {
        this.SetNeedsRefresh(true);
        if (!this.widthItems.Contains(width))
        {
            this.widthItems.Add(width);
        }

        if (!this.lengthItems.Contains(length))
        {
            this.lengthItems.Add(length);
        }
    }

    /// <summary>
    /// Resolves the host's size on one axis and stores it in the host: the width goes through
    /// __nabf61051d207412fcea04c17, and the height goes through SetDescent. The heightOrWidth
    /// argument is only forwarded to ComputeAutoSize.
    /// </summary>
    public void ArrangeAxis(LayoutContext2 context, BoundsKind side, IContainer parentElement, LayoutLength heightOrWidth)
    {
        LayoutLength size = (side == BoundsKind.Width) ? this.GetHost().GetAlignment().gieo() : this.GetHost().GetAlignment().gies();
        LayoutLength parentSize = (side == BoundsKind.Width) ? parentElement.GetScale() : parentElement.GetRuler();
        // The host size is resolved against the parent only when the parent's size passes efbp()
        // and the host size passes efbf() or efbd().
        if (parentSize.efbp())
        {
            if (size.efbf() || size.efbd())
            {
                size = LengthMath.amcu(size, parentSize);
            }
        }

        // An auto size is computed only for a size that still passes efbb() after the parent
        // resolution above.
        if (size.efbb())
        {
            if (side == BoundsKind.Width)
            {
                // Starts as true, so with any overflow mode other than Scroll, Auto or Hidden the
                // auto size is always computed.
                bool computeAuto = true;
                if (this.GetHost().GetAlignment().gifh() == OverflowMode2.Scroll || this.GetHost().GetAlignment().gifh() == OverflowMode2.Auto || this.GetHost().GetAlignment().gifh() == OverflowMode2.Hidden)
                {
                    // Trace: gifh is Scroll, eeus() is 1 and no width item's atzw() passes efbb().
                    // The guard is entered, and computeAuto becomes 1 > 1, which is false, so the
                    // size is left as it is. With eeus() at 3 and no item answering auag(),
                    // computeAuto stays true.
                    if (!(this.GetPrimaryMetrics().eeus() >= 1 && System.Linq.Enumerable.Any<LayoutItem2>(this.widthItems, (LayoutItem2 g) => g.eirs().atzw().efbb())))
                    {
                        computeAuto = this.GetPrimaryMetrics().eeus() > 1 && !System.Linq.Enumerable.Any<LayoutItem2>(this.widthItems, (LayoutItem2 g) => g.eirs().auag());
                    }
                }

                if (computeAuto)
                {
                    size = this.ComputeAutoSize(context, side, parentElement, heightOrWidth);
                }
            }
            else if ((this.GetHost().GetAlignment().gifj() != OverflowMode2.Scroll && this.GetHost().GetAlignment().gifj() != OverflowMode2.Auto && this.GetHost().GetAlignment().gifj() != OverflowMode2.Hidden)
                || (this.GetSecondaryMetrics().eeus() > 1 && System.Linq.Enumerable.Any<LayoutItem2>(this.lengthItems, (LayoutItem2 g) => g.eirs().atzw().efbb()))
                || (this.GetSecondaryMetrics().eeus() > 1 && !System.Linq.Enumerable.Any<LayoutItem2>(this.lengthItems, (LayoutItem2 g) => g.eirs().auag())))
            {
                size = this.ComputeAutoSize(context, side, parentElement, heightOrWidth);
            }
        }

        // Any size still passing efbb() is replaced by LayoutLength.efao, so the host never
        // receives it unchanged.
        if (size.efbb())
        {
            size = LayoutLength.efao;
        }

        if (side == BoundsKind.Width)
        {
            this.GetHost().__nabf61051d207412fcea04c17(size);
            return;
        }

        this.GetHost().SetDescent(size);
    }

    /// <summary>
    /// Checks the host's own alignment for the axis first and falls back to the page's value only
    /// when the host's is Auto. The result can therefore still be Auto when both are Auto.
    /// </summary>
    public AlignmentMode ResolveAlignment(IStyleSource page, BoundsKind side)
    {
        AlignmentMode alignment = AlignmentMode.Auto;
        if (side == BoundsKind.Width)
        {
            alignment = this.GetHost().GetAlignment().giov();
            if (alignment == AlignmentMode.Auto)
            {
                alignment = page.GetAlignment().giot();
            }
        }
        else
        {
            alignment = this.GetHost().GetAlignment().giop();
            if (alignment == AlignmentMode.Auto)
            {
                alignment = page.GetAlignment().gion();
            }
        }

        return alignment;
    }

    /// <summary>
    /// Returns the host's used size on one axis. It starts from the host's giek/giem size and, when
    /// that fails efbp(), measures the content instead. Along the way it may write the host's
    /// baseline-related value, glow, ascent, auto-padding state and the wrapped layer's sizes, so
    /// the call has side effects beyond its result.
    /// </summary>
    public float MeasureAxis(BoundsKind side, IContainer parentElement, IStyleSource page, LayoutContext2 context, LayoutLength desiredValue, bool keepAspectRatio, uji measurementState)
    {
        ILayer layer = this.GetHost();
        LayoutLength size = (side == BoundsKind.Width) ? layer.GetAlignment().giek() : layer.GetAlignment().giem();
        LayoutLength containerSize = (side == BoundsKind.Width) ? parentElement.GetScale() : parentElement.GetRuler();
        AlignmentMode alignment = this.ResolveAlignment(page, side);
        ILayer content;
        // A non-wrapped host is searched as a container for its layout entry, and a wrapped host
        // uses its next layer as the content.
        if (!(layer is IWrappedHost))
        {
            content = ((IContainer)layer).Find(layer.GetLayout());
        }
        else
        {
            content = layer.GetNext();
        }

        bool autoMargins;
        // Auto margins are checked on the axis's two giip/giir (width) or giil/giin (height)
        // values; either one passing efbb() enables padding distribution below.
        if (side != BoundsKind.Height)
        {
            autoMargins = layer.GetAlignment().giip().efbb() || layer.GetAlignment().giir().efbb();
        }
        else
        {
            autoMargins = layer.GetAlignment().giil().efbb() || layer.GetAlignment().giin().efbb();
        }

        if (!size.efbp())
        {
            if (layer is IWrappedHost)
            {
                // In this branch the next layer is measured as the wrapped host. Its gieu and gies
                // values are resolved against the parent's ruler before the measuring pass,
                // whenever they pass efbf().
                IWrappedHost wrapped = (IWrappedHost)content;
                bool hasRatio = wrapped.GetUnit().azyy().HasValue;
                bool hasSize = size.efbp();
                if (wrapped.GetAlignment().gieu().efbf())
                {
                    wrapped.SetBaseline(LengthMath.amcu(wrapped.GetAlignment().gieu(), parentElement.GetRuler()));
                }

                if (wrapped.GetAlignment().gies().efbf())
                {
                    wrapped.SetDescent(LengthMath.amcu(wrapped.GetAlignment().gies(), parentElement.GetRuler()));
                }

                // The measuring pass gets fresh, empty item lists, so nothing collected here leaks
                // into other passes; only the returned layer's scale or ruler is used.
                ILayer measured = LayoutPass.diyo(context, wrapped, parentElement, measurementState, (float)desiredValue, true, new System.Collections.Generic.List<ContentItem2>(), new System.Collections.Generic.List<ContentItem2>(), new System.Collections.Generic.List<ContentItem2>()).Item1;
                if (side == BoundsKind.Width)
                {
                    size = measured.GetScale();
                }
                else
                {
                    size = measured.GetRuler();
                }

                // Normal alignment becomes Stretch only when the wrapped layer has no azyy()
                // value. Otherwise Normal becomes Start, and the container-minus-edges size below
                // is skipped.
                if (!hasRatio && !hasSize && alignment == AlignmentMode.Normal)
                {
                    alignment = AlignmentMode.Stretch;
                }
                else if (alignment == AlignmentMode.Normal)
                {
                    alignment = AlignmentMode.Start;
                }

                if (alignment == AlignmentMode.Stretch && !autoMargins)
                {
                    // Example: a 400 container with edge values summing to 40 gives a size of 360.
                    // Height subtracts the six strike-line through border values, and width
                    // subtracts the six highlight through left-margin values.
                    size = containerSize - ((side == BoundsKind.Height) ?
                        layer.GetStrikeLine() +
                        layer.GetGlow() +
                        layer.__nbc6e7a86a9ca9021fbed5e73() +
                        layer.GetKerning() +
                        layer.GetRightMargin() +
                        layer.GetBorder()
                        :
                        layer.GetHighlight() +
                        layer.GetUnderline() +
                        layer.GetOutdent() +
                        layer.GetFirstLine() +
                        layer.GetSidebar() +
                        layer.GetLeftMargin()
                        );
                }
            }
            else
            {
                if (side == BoundsKind.Height)
                {
                    // The height is measured with LayoutLength.efaq as the available size and with
                    // new, empty item lists.
                    MeasureResult measureResult = LayoutPass.diyl(context, content, LayoutLength.efaq, measurementState, parentElement, keepAspectRatio, new System.Collections.Generic.List<ContentItem2>(), new System.Collections.Generic.List<ContentItem2>(), new System.Collections.Generic.List<ContentItem2>(), new System.Collections.Generic.List<LayoutLength>());
                    ILayer box = measureResult.biak();
                    if (box != null)
                    {
                        float? baseline = ValueSelector2.dhxc(box, new PriorityLevel[] { PriorityLevel.Baseline });
                        // GetValueOrDefault turns a missing value into 0, so the host always
                        // receives a number here.
                        layer.__ncfbaa65b07e4faba5f4807c0(new System.Nullable<float>(baseline.GetValueOrDefault()));
                        if (box.GetRuler().efbp())
                        {
                            size = box.GetRuler();
                        }
                        else
                        {
                            // When the box's ruler fails efbp(), the size is rebuilt by combining
                            // the box's ruler with its baseline and then with
                            // __ncb6339123d5c366436beacc6.
                            size = LayoutLength.efay(box.__ncb6339123d5c366436beacc6(), LayoutLength.efaz(box.GetRuler(), box.GetBaseline()));
                        }
                    }
                    else
                    {
                        size = content.GetRuler();
                    }

                    if (measureResult.biaq().Count > 0)
                    {
                        // Items reported in biaq() add LayoutPass.diza's total on top of the
                        // host's current glow, so repeating the call adds to the glow again.
                        layer.__n59eb44afab0b6e3b72a81da9(layer.GetGlow() + LayoutPass.diza(measureResult.biaq()));
                    }
                }
                else
                {
                    LayoutPass.dize(context, content, parentElement);
                    // The host's ascent and __n0600f826d19aece11d58b691 value are filled from the
                    // content only when they test efbl() or efbk(); values already set are kept.
                    if (layer.GetAscent().efbl())
                    {
                        layer.SetAscent((LayoutLength)LayoutHelpers.gzry(context, content, false));
                    }

                    if (layer.__n0600f826d19aece11d58b691().efbk())
                    {
                        layer.__nabf61051d207412fcea04c17((LayoutLength)LayoutHelpers.gzrx(context, content, false));
                    }

                    size = LayoutLength.efay(layer.__n0600f826d19aece11d58b691(), LayoutLength.efaz(content.GetScale(), layer.GetAscent()));
                }

                // Unlike the wrapped branch, Auto and Normal stretch here as well, so in this
                // branch only Start and other explicit alignments keep the measured size.
                if ((alignment == AlignmentMode.Stretch || alignment == AlignmentMode.Auto || alignment == AlignmentMode.Normal) && !autoMargins)
                {
                    size = containerSize - ((side == BoundsKind.Height) ?
                        layer.GetStrikeLine() +
                        layer.GetGlow() +
                        layer.__nbc6e7a86a9ca9021fbed5e73() +
                        layer.GetKerning() +
                        layer.GetRightMargin() +
                        layer.GetBorder()
                        :
                        layer.GetHighlight() +
                        layer.GetUnderline() +
                        layer.GetOutdent() +
                        layer.GetFirstLine() +
                        layer.GetSidebar() +
                        layer.GetLeftMargin()
                        );
                }
                else if (side == BoundsKind.Width)
                {
                    // A non-stretching width is taken from the content's giek() resolved against
                    // the container when that passes efbf(), and otherwise from
                    // LayoutHelpers.gzsi's result.
                    if (content.GetAlignment().giek().efbf())
                    {
                        size = LengthMath.amcu(content.GetAlignment().giek(), (LayoutLength)(float)containerSize);
                    }
                    else
                    {
                        size = (LayoutLength)LayoutHelpers.gzsi(context, content, (float)containerSize);
                    }
                }
            }
        }

        if (autoMargins)
        {
            // The state is read, its padding fields are written through ref, and it is then handed
            // back with SetGradient, so DistributeAutoPadding's writes reach the host.
            ElementLayoutState state = layer.GetGradient();
            if (side == BoundsKind.Width)
            {
                this.DistributeAutoPadding(containerSize, size, layer.GetAlignment().giip().efbb(), layer.GetAlignment().giir().efbb(), ref state.gtsj, ref state.gtsk);
            }
            else
            {
                this.DistributeAutoPadding(containerSize, size, layer.GetAlignment().giil().efbb(), layer.GetAlignment().giin().efbb(), ref state.gtsl, ref state.gtsm);
            }

            layer.SetGradient(state);
        }

        // The final width always combines with the host's __n0600f826d19aece11d58b691 value and
        // ascent. The final height combines with its counterparts only when it passes efbp().
        if (side == BoundsKind.Width)
        {
            size = LayoutLength.efay(layer.__n0600f826d19aece11d58b691(), LayoutLength.efaz(size, layer.GetAscent()));
        }
        else if (size.efbp())
        {
            size = LayoutLength.efay(layer.__ncb6339123d5c366436beacc6(), LayoutLength.efaz(size, layer.GetBaseline()));
        }

        return (float)size;
    }

    /// <summary>
    /// Starts at the base offset, combines it with the largest resolvable item minimum (efaz) and
    /// the smallest resolvable maximum (efay), then combines the result with ComputeBaseSize's
    /// value. The heightOrWidth argument is only forwarded.
    /// </summary>
    public static LayoutLength ComputeExtent(LayoutContext2 context, GridSizer factory, BoundsKind side, IContainer parentElement, LayoutLength heightOrWidth, ushort whichSides)
    {
        LayoutLength result = factory.GetBaseOffset();
        LayoutLength baseSize = ComputeBaseSize(context, factory, side, parentElement, heightOrWidth);
        LayoutItem2[] items = factory.GetItemsFor(whichSides);
        LayoutLength parentSize = (side == BoundsKind.Width) ? parentElement.GetScale() : parentElement.GetRuler();
        if (CollectionHelpers.eifc<LayoutItem2>(items))
        {
            System.Collections.Generic.List<float> minimums = new System.Collections.Generic.List<float>();
            System.Collections.Generic.List<float> maximums = new System.Collections.Generic.List<float>();
            foreach (LayoutItem2 item in items)
            {
                LayoutLength value = item.eirs().atzy();
                // Values passing efbf() or efbd() are kept only when the parent size passes
                // efbp(); otherwise that item adds no bound.
                if (value.efbp())
                {
                    minimums.Add((float)item.eirs().atzy());
                }
                else if (value.efbf() || value.efbd())
                {
                    if (parentSize.efbp())
                    {
                        minimums.Add((float)LengthMath.amcu(item.eirs().atzy(), parentSize));
                    }
                }

                value = item.eirs().atzw();
                if (value.efbp())
                {
                    maximums.Add((float)item.eirs().atzw());
                }
                else if (value.efbf() || value.efbd())
                {
                    if (parentSize.efbp())
                    {
                        maximums.Add((float)LengthMath.amcu(item.eirs().atzw(), parentSize));
                    }
                }
            }

            // Example: minimums [10, 40] give 40, and maximums [300, 120] give 120. If no item
            // yields a minimum, largestMinimum stays efaq; if no item yields a maximum,
            // smallestMaximum becomes efao. Each bound is applied only when it passes efbp().
            LayoutLength largestMinimum = LayoutLength.efaq;
            if (CollectionHelpers.eifb<float>(minimums))
            {
                largestMinimum = (LayoutLength)System.Linq.Enumerable.Max(minimums);
            }

            if (largestMinimum.efbp())
            {
                result = LayoutLength.efaz(largestMinimum, result);
            }

            LayoutLength smallestMaximum = CollectionHelpers.eifb<float>(maximums) ? (LayoutLength)System.Linq.Enumerable.Min(maximums) : LayoutLength.efao;
            if (smallestMaximum.efbp())
            {
                result = LayoutLength.efay(smallestMaximum, result);
            }
        }

        result = LayoutLength.efay(baseSize, result);
        return result;
    }

    /// <summary>
    /// Combines ComputeLeadingSize's result with the trailing offset using LayoutLength.efaz.
    /// </summary>
    public static LayoutLength ComputeEndOffset(LayoutContext2 context, GridSizer factory, BoundsKind side, IContainer parentElement, LayoutLength heightOrWidth)
    {
        return LayoutLength.efaz(ComputeLeadingSize(context, factory, side, parentElement, heightOrWidth), factory.GetTrailingOffset());
    }

    public static LayoutLength ComputeBaseSize(LayoutContext2 context, GridSizer factory, BoundsKind side, IContainer parentElement, LayoutLength heightOrWidth)
    {
        // In this method the parent size comes from the parent's own giek/giem alignment values,
        // not from its scale or ruler as in ArrangeAxis.
        LayoutLength minimum = (side == BoundsKind.Width) ? factory.GetHost().GetAlignment().giek() : factory.GetHost().GetAlignment().giem();
        LayoutLength preferred = (side == BoundsKind.Width) ? factory.GetHost().GetAlignment().gieo() : factory.GetHost().GetAlignment().gies();
        LayoutLength parentSize = (side == BoundsKind.Width) ? parentElement.GetAlignment().giek() : parentElement.GetAlignment().giem();
        LayoutLength result = LayoutLength.efao;
        if (minimum.efbp())
        {
            result = minimum;
        }
        else if (parentSize.efbp())
        {
            if (minimum.efbd() || minimum.efbf())
            {
                result = LengthMath.amcu(minimum, parentSize);
            }
        }

        // Every branch of this chain assigns result: the preferred size, the preferred size
        // resolved against the parent, or otherwise the base offset.
        if (preferred.efbp())
        {
            result = preferred;
        }
        else if (parentSize.efbp() && (preferred.efbd() || preferred.efbf()))
        {
            result = LengthMath.amcu(preferred, parentSize);
        }
        else
        {
            result = factory.GetBaseOffset();
        }

        if (preferred.efbp())
        {
            result = LayoutLength.efay(result, preferred);
        }

        // Every result passes through LayoutHelpers.gzsy for this host and axis before it is
        // returned.
        result = LayoutHelpers.gzsy(result, factory.GetHost(), side);
        return result;
    }

    /// <summary>
    /// Uses the host's giek/giem value when it resolves. When that value still passes efbb(), it
    /// falls back to gieq/gieu. If that fallback is efbb() or efbi(), the width comes from gzst on
    /// the parent and the height from the trailing offset.
    /// </summary>
    public static LayoutLength ComputeLeadingSize(LayoutContext2 context, GridSizer factory, BoundsKind side, IContainer parentElement, LayoutLength heightOrWidth)
    {
        ILayer layer = factory.GetHost();
        LayoutLength size = (side == BoundsKind.Width) ?
        layer.GetAlignment().giek() :
        layer.GetAlignment().giem();
        LayoutLength fallback = (side == BoundsKind.Width) ?
        layer.GetAlignment().gieq() :
        layer.GetAlignment().gieu();
        LayoutLength parentSize = (side == BoundsKind.Width) ?
        parentElement.GetAlignment().giek() :
        parentElement.GetAlignment().giem();
        if (parentSize.efbp() && (size.efbd() || size.efbf()))
        {
            size = LengthMath.amcu(size, parentSize);
        }

        if (size.efbb())
        {
            if (fallback.efbb() || fallback.efbi())
            {
                if (side == BoundsKind.Width)
                {
                    // The parent is cast to ILayer here, so parentElement must also implement
                    // ILayer on the width axis.
                    size = (LayoutLength)LayoutHelpers.gzst(context, (ILayer)parentElement);
                }
                else
                {
                    size = factory.GetTrailingOffset();
                }
            }
            else
            {
                size = fallback;
            }
        }

        return LayoutHelpers.gzsy(size, layer, side);
    }

    public static LayoutLength ComputeMinSize(LayoutContext2 context, BoundsKind side, ILayer parentElement, ILayer styleEnv, LayoutLength heightOrWidth)
    {
        LayoutLength result = LayoutLength.efao;
        if (side == BoundsKind.Width)
        {
            // The width is gzry's value for the parent, capped at context.erae().egfz(); for
            // example, 500 with a cap of 400 returns 400.
            result = (LayoutLength)LayoutHelpers.gzry(context, parentElement);
            result = (LayoutLength)System.Math.Min((float)result, context.erae().egfz());
        }
        else
        {
            if (parentElement is IBoundsSource)
            {
                ElementSizeSource sizeSource = ((IBoundsSource)parentElement).GetUnit();
                float? ratio = sizeSource.azyy();
                // A missing azyy() value differs from 0f, so a null ratio also enters this branch.
                // In that case ratioSize becomes 1 when the scale does not pass efbb(), and
                // otherwise stays efap.
                if (ratio != 0f)
                {
                    LayoutLength ratioSize = LayoutLength.efap;
                    if (!parentElement.GetScale().efbb())
                    {
                        LayoutLength width = LayoutLength.efay(
                        parentElement.__n0600f826d19aece11d58b691(),
                        LayoutLength.efaz(
                        parentElement.GetScale(),
                        parentElement.GetAscent())
                        );
                        ratio = sizeSource.azyy();
                        // Example: a combined width of 200 with a ratio of 2 gives 100.
                        ratioSize = ratio.HasValue ? width / (LayoutLength)ratio.Value : (LayoutLength)1;
                    }

                    ratioSize = LayoutHelpers.gzsy(ratioSize, parentElement, side);
                    if (ratioSize.efbp())
                    {
                        // A ratio-derived size that passes efbp() ends the method early, and the
                        // content is not measured.
                        return (LayoutLength)LayoutHelpers.gzsn(parentElement, true, ratioSize, true, true, true);
                    }
                }
            }

            ILayer computedParent;

            if (!(parentElement is IWrappedHost))
            {
                computedParent = ((IContainer)parentElement).Find(parentElement.GetLayout());
            }
            else
            {
                computedParent = parentElement.GetNext();
            }

            // The content's ruler is passed to its gien before measuring.
            computedParent.GetAlignment().gien(computedParent.GetRuler());
            ElementLayoutState state = computedParent.GetGradient();
            // The gtsj and gtsk fields are zeroed only when they pass efbb(), so values already
            // set survive the measurement.
            if (state.gtsj.efbb())
            {
                state.gtsj = (LayoutLength)0;
            }

            if (state.gtsk.efbb())
            {
                state.gtsk = (LayoutLength)0;
            }

            computedParent.SetGradient(state);
            LayoutPass.dize(context, computedParent, styleEnv);
            // A null measurementState is passed, and styleEnv serves as the parent for both
            // passes.
            MeasureResult measureResult = LayoutPass.diyl(context, computedParent, LayoutLength.efaq, null, styleEnv, true, new System.Collections.Generic.List<ContentItem2>(), new System.Collections.Generic.List<ContentItem2>(), new System.Collections.Generic.List<ContentItem2>(), new System.Collections.Generic.List<LayoutLength>());
            ILayer measuredBox = measureResult.biak();
            LayoutLength maxHeight = (measuredBox != null) ? (LayoutLength)(float)measuredBox.GetRuler() : LayoutLength.efao;
            if (measureResult.biaq().Count > 0)
            {
                computedParent.__n59eb44afab0b6e3b72a81da9(computedParent.GetGlow() + LayoutPass.diza(measureResult.biaq()));
                // The parent receives the content's updated glow, so after this call the two glow
                // values match.
                parentElement.__n59eb44afab0b6e3b72a81da9(computedParent.GetGlow());
            }

            // LayoutHelpers.gzsn gets the measured height, or efao when no box was returned.
            result = (LayoutLength)LayoutHelpers.gzsn(parentElement, true, maxHeight, true, true, true);
        }

        return result;
    }

    /// <summary>
    /// Mirrors ComputeMinSize, but measures with the caller's heightOrWidth instead of efaq. The
    /// ratio size is folded into the measured height rather than returned early.
    /// </summary>
    public static LayoutLength ComputeMaxSize(LayoutContext2 context, BoundsKind side, ILayer parentElement, ILayer styleEnv, LayoutLength heightOrWidth)
    {
        LayoutLength result = LayoutLength.efao;
        if (side == BoundsKind.Width)
        {
            result = (LayoutLength)LayoutHelpers.gzrx(context, parentElement);
            result = (LayoutLength)System.Math.Min((float)result, context.erae().egfz());
        }
        else
        {
            ILayer content;
            if (!(parentElement is IWrappedHost))
            {
                content = ((IContainer)parentElement).Find(parentElement.GetLayout());
            }
            else
            {
                content = parentElement.GetNext();
            }

            // The content takes the parent's gire() alignment, then has giet and giev set to efao
            // and efaq after dize runs, so those two settings override whatever dize produced.
            content.SetAlignment(parentElement.GetAlignment().gire());
            LayoutPass.dize(context, content, styleEnv);
            content.GetAlignment().giet(LayoutLength.efao);
            content.GetAlignment().giev(LayoutLength.efaq);
            // content is reassigned to the measured box and may become null. The result then stays
            // efao unless the ratio step below replaces it.
            content = LayoutPass.diyl(context, content, heightOrWidth, null, styleEnv, true, new System.Collections.Generic.List<ContentItem2>(), new System.Collections.Generic.List<ContentItem2>(), new System.Collections.Generic.List<ContentItem2>(), new System.Collections.Generic.List<LayoutLength>()).biak();
            if (content != null)
            {
                result = (LayoutLength)(float)content.GetRuler();
            }

            if (parentElement is IBoundsSource)
            {
                ElementSizeSource sizeSource = ((IBoundsSource)parentElement).GetUnit();
                float? ratio = sizeSource.azyy();
                if (ratio != 0f)
                {
                    LayoutLength ratioSize = LayoutLength.efap;
                    if (!parentElement.GetScale().efbb())
                    {
                        LayoutLength width = LayoutLength.efay(
                        parentElement.__n0600f826d19aece11d58b691(),
                        LayoutLength.efaz(
                        parentElement.GetScale(),
                        parentElement.GetAscent())
                        );
                        ratio = sizeSource.azyy();
                        ratioSize = ratio.HasValue ? width / (LayoutLength)ratio.Value : (LayoutLength)1;
                    }

                    ratioSize = LayoutHelpers.gzsy(ratioSize, parentElement, side);
                    if (ratioSize.efbp())
                    {
                        // The ratio size is combined with the measured height through efaz instead
                        // of replacing it.
                        result = LayoutLength.efaz(result, ratioSize);
                    }
                }
            }

            result = (LayoutLength)LayoutHelpers.gzsn(parentElement, true, result, true, true, true);
        }

        return result;
    }

    /// <summary>
    /// Example: a total of 300 and a desired size of 200 leave 100. With both sides auto, each side
    /// gets 50; with one side auto, that side gets all 100. A desired size above the total leaves a
    /// share of 0, and a side that is not auto keeps its value.
    /// </summary>
    private LayoutLength DistributeAutoPadding(LayoutLength totalSize, LayoutLength desiredValue, bool isPaddingLeftAuto, bool isPaddingRightAuto, ref LayoutLength paddingLeftWidth, ref LayoutLength paddingRightWidth)
    {
        LayoutLength share = totalSize - desiredValue;
        if (share < (LayoutLength)0)
        {
            share = (LayoutLength)0;
        }

        if (isPaddingLeftAuto && isPaddingRightAuto)
        {
            LayoutLength half = share / (LayoutLength)2f;
            paddingRightWidth = half;
            paddingLeftWidth = half;
        }
        else if (isPaddingLeftAuto)
        {
            paddingLeftWidth = share;
        }
        else if (isPaddingRightAuto)
        {
            paddingRightWidth = share;
        }

        // Returns 0 only when both sides are auto and the desired size is 0; in every other case
        // the desired size is returned unchanged.
        if (isPaddingLeftAuto && isPaddingRightAuto && desiredValue == (LayoutLength)0)
        {
            return (LayoutLength)0;
        }

        return desiredValue;
    }

    /// <summary>
    /// Tries the explicit gieo/gies size first, then a size derived from the cross axis and the
    /// azyy() ratio, then ComputeBaseSize. The result is then combined with the largest item
    /// minimum and with the host's current size values on the axis.
    /// </summary>
    private LayoutLength ComputeAutoSize(LayoutContext2 context, BoundsKind side, IContainer parentElement, LayoutLength desiredSkippedValue)
    {
        LayoutLength result = LayoutLength.efap;
        LayoutLength explicitSize = (side == BoundsKind.Width) ? this.GetHost().GetAlignment().gieo() : this.GetHost().GetAlignment().gies();
        LayoutLength crossSize;
        LayoutLength crossLeading;
        LayoutLength crossTrailing;
        // The cross axis is the other dimension: measuring the width reads the host's ruler and
        // baseline values, and measuring the height reads its scale and ascent.
        if (side == BoundsKind.Width)
        {
            crossSize = this.GetHost().GetRuler();
            crossLeading = this.GetHost().__ncb6339123d5c366436beacc6();
            crossTrailing = this.GetHost().GetBaseline();
        }
        else
        {
            crossSize = this.GetHost().GetScale();
            crossLeading = this.GetHost().__n0600f826d19aece11d58b691();
            crossTrailing = this.GetHost().GetAscent();
        }

        if (explicitSize.efbp())
        {
            result = explicitSize;
        }
        else if (this.GetHost() is IBoundsSource)
        {
            ElementSizeSource sizeSource = ((IBoundsSource)this.GetHost()).GetUnit();
            float? ratio = sizeSource.azyy();
            // As in ComputeMinSize, a null ratio passes the 0f test; it yields 1 provided the
            // cross size does not pass efbb().
            if (ratio != 0f && !crossSize.efbb())
            {
                LayoutLength total = LayoutLength.efay(crossLeading, LayoutLength.efaz(crossSize, crossTrailing));
                ratio = sizeSource.azyy();
                result = ratio.HasValue ? total / (LayoutLength)ratio.Value : (LayoutLength)1;
            }
        }

        if (result.efbb())
        {
            result = ComputeBaseSize(context, this, side, parentElement, desiredSkippedValue);
            LayoutLength scale = this.GetHost().GetAlignment().gilf().eocx();
            // When the gilf().eocx() scale fails efbg() and the cross leading value passes efbp(),
            // the base size is combined with the cross leading divided by that scale. For example,
            // 30 divided by 1.5 gives 20.
            if (!scale.efbg() && crossLeading.efbp())
            {
                result = LayoutLength.efaz(result, crossLeading / this.GetHost().GetAlignment().gilf().eocx());
            }
        }

        // The width side reads the length items and the height side reads the width items, which
        // is the reverse of ArrangeAxis. Only items whose atzy() passes efbp() count.
        System.Collections.Generic.IEnumerable<LayoutItem2> sizedItems = System.Linq.Enumerable.Where<LayoutItem2>(
            (side == BoundsKind.Width) ? this.lengthItems : this.widthItems,
            (LayoutItem2 s) => s.eirs().atzy().efbp());
        LayoutLength largestItem = System.Linq.Enumerable.Any<LayoutItem2>(sizedItems)
            ? System.Linq.Enumerable.Max<LayoutItem2, LayoutLength>(sizedItems, (LayoutItem2 s) => s.eirs().atzy())
            : LayoutLength.efao;
        if (largestItem.efbp())
        {
            result = LayoutLength.efaz(result, largestItem);
        }

        // The host's existing scale and ascent (width) or ruler and baseline (height) are folded
        // in only when they pass efbp().
        if (side == BoundsKind.Width)
        {
            if (this.GetHost().GetScale().efbp())
            {
                result = LayoutLength.efaz(this.GetHost().GetScale(), result);
            }

            if (this.GetHost().GetAscent().efbp())
            {
                result = LayoutLength.efaz(this.GetHost().GetAscent(), result);
            }
        }
        else if (side == BoundsKind.Height)
        {
            if (this.GetHost().GetRuler().efbp())
            {
                result = LayoutLength.efaz(this.GetHost().GetRuler(), result);
            }

            if (this.GetHost().GetBaseline().efbp())
            {
                result = LayoutLength.efaz(this.GetHost().GetBaseline(), result);
            }
        }

        return result;
    }
}
