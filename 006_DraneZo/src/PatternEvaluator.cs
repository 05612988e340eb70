/*
 * Assigns a StartKind (an Alignment6 value) to a PriceBand from its wave geometry, its start, end
 * and peak counts, its parent and its binding segment. ResolveState is the entry point. It tries
 * fixed rules in priority order and stops at the first that decides: TryMatchSetup,
 * ContinuePriorTrend, ClassifyPattern, HasConfirmedBreakout, then count comparisons that may call
 * ClassifyRange, and finally two geometric overrides. The level field is exposed to the scripting
 * layer through the field accessor overrides under a single numeric id.
 */
using System;

internal sealed class PatternEvaluator : MemberAccessor
{
    /// <summary>
    /// Set to 2 by the constructor through ApplyDefaults, and read or written by the field
    /// accessors.
    /// </summary>
    public int level;
    public PatternEvaluator()
    {
        ApplyDefaults(this);
    }
    #region Methods

    protected static void ApplyDefaults(PatternEvaluator setupHandler)
    {
        setupHandler.level = 2;
    }

    /// <summary>
    /// Takes height from the left width, or from the inset width when the left width is 0. It
    /// returns None2 when both are 0 or when the extra width is 0. Then it picks Center when the
    /// two values pass IsWithinPercent with epsilon, Left when height is larger, and None2
    /// otherwise. Example: left 0, inset 12, extra 10 gives height 12. If that is not within
    /// tolerance, 12 &gt; 10 gives Left.
    /// </summary>
    public static Alignment6 ClassifyRange(PriceBand l, int epsilon)
    {
        double height = l.GetLeftWidth();
        double width = l.GetExtraWidth();

        if (l.GetLeftWidth() == 0) 
        {
            if (l.GetInsetWidth() != 0) 
            {
                height = l.GetInsetWidth();
            }
            else 
            {
                return Alignment6.None2;
            }
        }

        if (width == 0)
            return Alignment6.None2;

        if (DoubleComparer.IsWithinPercent(height, width, epsilon))
        {
            return Alignment6.Center;
        }
        else if (height > width)
        {
            return Alignment6.Left;
        }
        else
        {
            return Alignment6.None2;
        }
    }

    public static bool HasConfirmedBreakout(PriceBand gRet, LayoutSegment pret)
    {
        int num = gRet.GetIndex().GetStartCount();
        int num2 = gRet.GetIndex().GetEndCount();
        int num3 = gRet.GetIndex().GetPeakCount();

        // The first rule needs a nonzero start count and start and end counts each at least
        // Voices.Count - 1. The binding must be primary, and the band must be wider than 70% of
        // the segment. Example: 4 voices, counts 3 and 3, width 80 against segment 100 (limit 70)
        // gives true.
        if (num > 0)
        {
            if (((num >= gRet.GetBoundTarget().Voices.Count - 1) && (num2 > 0) && (num2 >= gRet.GetBoundTarget().Voices.Count - 1))
                && ((gRet.GetBinding().IsPrimary) && (gRet.GetWidth() > pret.GetWidth() * 0.7)))
            {
                return true;
            }
        }

        // The second rule applies when start, end and peak counts are equal or the binding flag is
        // set. It also needs a Justify parent. The band must share the parent's right edge when it
        // has no left mark, or the parent's left edge when it has one.
        if ((num2 == num && num2 == gRet.GetIndex().GetPeakCount()) 
            || gRet.HasBindingFlag())
        {
            if (gRet.ParentNode != null && gRet.ParentNode.StartKind == Alignment6.Justify)
            {
                if ((!gRet.HasLeftMark
                    && DoubleComparer.AreApproximatelyEqual(gRet.Right, gRet.ParentNode.Right, default(Tolerance<double>))) || 
                    (gRet.HasLeftMark
                    && DoubleComparer.AreApproximatelyEqual(gRet.Left, gRet.ParentNode.Left, default(Tolerance<double>))))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Returns false at the first binding entry whose crossing position lies below grCrossing minus
    /// a quarter of gRet's thickness. An empty entry list gives true. Example: crossing 100 and
    /// thickness 8 set the floor at 98. Every entry is cast to PriceBand.
    /// </summary>
    public static bool AllNeighborsAbove(PriceBand gRet, double grCrossing)
    {
        int i = 0;
        ElementList3<object> entries = gRet.GetBinding().GetEntries();

        while (i < entries.Count)
        {
            PriceBand line = (PriceBand) entries[i];
            i++;
            if (line.GetCrossingPosition() < grCrossing - (gRet.GetThickness() / 4))
                return false;
        }
        return true;
    }

    public static bool TryMatchSetup(PriceBand gRet)
    {
        int num = gRet.GetIndex().GetStartCount();
        int num2 = gRet.GetIndex().GetEndCount();

        if (gRet.RightAnchor != null)
        {
            // Both anchors are required, and the larger of left and extra width must be under 1.2
            // times the smaller. For example, 10 and 11 (ratio 1.1) pass, while 10 and 13 (ratio
            // 1.3) do not.
            if (gRet.TopAnchor != null
                && (Math.Max(gRet.GetLeftWidth(), gRet.GetExtraWidth()) / Math.Min(gRet.GetLeftWidth(), gRet.GetExtraWidth()) < 1.2))
            {
                if ((num2 < num) || (DoubleComparer.Larger(num2, num) == gRet.GetIndex().GetPeakCount()) || (DoubleComparer.MinOverDifference(num2, num) < 1))
                {
                    // Justify needs the end count to equal the peak count, a first entry, a left
                    // width under 1.2 times that entry's reference width, and ClassifyPattern
                    // agreeing. Any other case in this branch becomes Center.
                    if (num2 == gRet.GetIndex().GetPeakCount()
                        && gRet.GetFirstEntry() != null
                        && gRet.GetLeftWidth() < gRet.GetFirstEntry().GetReferenceWidth() * 1.2
                        && ClassifyPattern(gRet) == Alignment6.Justify)
                    {
                        gRet.StartKind = Alignment6.Justify;
                    }
                    else
                    {
                        gRet.StartKind = Alignment6.Center;
                    }
                    return true;
                }
            }
        }
        // This fallback returns true without assigning StartKind. ResolveState then stops and
        // leaves StartKind as it was.
        if (gRet.RightAnchor != null && gRet.TopAnchor != null && gRet.GetLeftWidth() < gRet.GetExtraWidth())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Copies the parent's StartKind when the parent exists and neither band has the binding flag.
    /// Left needs matching left edges, and Center needs matching centers. None2 needs matching
    /// right edges and exactly one wave. A Justify parent is never copied here.
    /// </summary>
    public static bool ContinuePriorTrend(PriceBand gRet)
    {
        if (gRet.ParentNode != null && !gRet.HasBindingFlag() && !gRet.ParentNode.HasBindingFlag())
        {
            if (gRet.ParentNode.StartKind == Alignment6.Left)
            {
                if (DoubleComparer.AreApproximatelyEqual(gRet.Left, gRet.ParentNode.Left, default(Tolerance<double>)))
                {
                    gRet.StartKind = Alignment6.Left;
                    return true;
                }
            }
            if (gRet.ParentNode.StartKind == Alignment6.Center)
            {
                if (DoubleComparer.AreApproximatelyEqual(gRet.GetCenterX(), gRet.ParentNode.GetCenterX(), default(Tolerance<double>)))
                {
                    gRet.StartKind = Alignment6.Center;
                    return true;
                }
            }
            if (gRet.ParentNode.StartKind == Alignment6.None2)
            {
                if (DoubleComparer.AreApproximatelyEqual(gRet.Right, gRet.ParentNode.Right, default(Tolerance<double>)) && gRet.Waves != null && gRet.Waves.Count == 1)
                {
                    gRet.StartKind = Alignment6.None2;
                    return true;
                }
            }
        }
        return false;
    }

    public static void ResolveState(PriceBand gRet)
    {
        // An already resolved band is left alone, so repeat calls do nothing once StartKind is
        // set.
        if (gRet.StartKind != Alignment6.Undefined)
        {
            return;
        }

        int num = gRet.GetIndex().GetStartCount();
        int num2 = gRet.GetIndex().GetEndCount();
        int num3 = gRet.GetIndex().GetPeakCount();
        gRet.GetPeakHeight();
        // Tolerance handed to ClassifyRange in both count branches below.
        int epsilon = 29;

        // Each rule below sets StartKind itself (or leaves it, see TryMatchSetup), so the order of
        // these checks is their priority.
        if (TryMatchSetup(gRet))
        {
            return;
        }

        if (ContinuePriorTrend(gRet))
        {
            return;
        }

        Alignment6 slope = ClassifyPattern(gRet);
        if (slope != Alignment6.Undefined)
        {
            gRet.StartKind = slope;
            return;
        }

        LayoutSegment pret = gRet.GetBinding().Segment;

        if (HasConfirmedBreakout(gRet, pret))
        {
            gRet.StartKind = Alignment6.Justify;
            return;
        }

        // Count comparisons: equal counts or the binding flag go to ClassifyRange. An end count
        // strictly largest gives None2. A start count greater than the end and at least the peak
        // gives Left, or goes to ClassifyRange when start equals peak. A peak strictly largest
        // gives Center. A case such as end equal to peak and above start matches none and stays
        // Undefined here.
        if (num2 == num && num2 == gRet.GetIndex().GetPeakCount() || gRet.HasBindingFlag())
        {
            gRet.StartKind = ClassifyRange(gRet, epsilon);
        }
        else if ((num2 > num) && (num2 > gRet.GetIndex().GetPeakCount()))
        {
            gRet.StartKind = Alignment6.None2;
        }
        else if ((num > num2) && (num >= gRet.GetIndex().GetPeakCount()))
        {
            if (num == gRet.GetIndex().GetPeakCount())
            {
                gRet.StartKind = ClassifyRange(gRet, epsilon);
                // A None2 from ClassifyRange is not kept in this branch. It becomes Left with an
                // inset over 5 and no effective extra width, and Center otherwise.
                if (gRet.StartKind == Alignment6.None2)
                {
                    if (gRet.GetInsetWidth() > 5 && gRet.GetEffectiveExtra() == 0)
                    {
                        gRet.StartKind = Alignment6.Left;
                    }
                    else
                    {
                        gRet.StartKind = Alignment6.Center;
                    }
                }
            }
            else
            {
                gRet.StartKind = Alignment6.Left;
            }
        }
        else if ((gRet.GetIndex().GetPeakCount() > num) && (gRet.GetIndex().GetPeakCount() > num2))
        {
            gRet.StartKind = Alignment6.Center;
        }

        // The overrides run on whatever the count step produced. The first sets Left. That makes
        // the second, which needs None2, unable to fire after it.
        if (IsCloseToTarget(gRet, pret)
            && IsWithinTolerance(gRet, pret)
            && !HasExtendedRange(gRet))
        {
            gRet.StartKind = Alignment6.Left;
        }

        if (num2 == 0
            && gRet.StartKind == Alignment6.None2
            && IsNearSwing(gRet, pret)
            && gRet.PreviousNode == null
            )
        {
            gRet.StartKind = Alignment6.Center;
        }
    }

    /// <summary>
    /// True when the centers differ by less than 10 according to DoubleComparer.Range and the
    /// widths fail IsWithinPercent with 10.
    /// </summary>
    public static bool IsNearSwing(PriceBand current, LayoutSegment next)
    {
        return ((DoubleComparer.Range(next.GetCenterX(), current.GetCenterX()) < 10.0)
                && (!DoubleComparer.IsWithinPercent(next.GetWidth(), current.GetWidth(), 10.0)));
    }

    public static bool IsCloseToTarget(PriceBand current, LayoutSegment next)
    {
        return DoubleComparer.AreApproximatelyEqual(current.Left, next.Left, default(Tolerance<double>));
    }

    /// <summary>
    /// Returns true when the right edges fail IsWithinPercent, with a tenth of the segment width as
    /// the bound. For example, a segment width of 200 passes 20.
    /// </summary>
    public static bool IsWithinTolerance(PriceBand current, LayoutSegment next)
    {
        return !DoubleComparer.IsWithinPercent(current.Right, next.Right, next.GetWidth() / 10.0);
    }

    /// <summary>
    /// True when the end count exceeds the start count, or the margin above is under three times
    /// the peak height. For example, a peak of 4 needs a margin of at least 12 to return false.
    /// </summary>
    public static bool HasExtendedRange(PriceBand gRet)
    {
        return (gRet.GetIndex().GetEndCount() > gRet.GetIndex().GetStartCount())
            || (gRet.GetMarginAbove() < gRet.GetPeakHeight() * 3.0);
    }

    /// <summary>
    /// Bands with fewer than two waves give Undefined. Two waves are compared directly. Three or
    /// more are checked edge by edge against reference values. The three flags record whether right
    /// edges (H), left edges (V) and centers (U) stay aligned.
    /// </summary>
    public static Alignment6 ClassifyPattern(PriceBand gRet)
    {
        if (gRet.Waves == null || gRet.Waves.Count < 2)
        {
            return Alignment6.Undefined;
        }

        bool first = true;
        bool isLast = false;
        bool isSlopeV = true;
        bool isSlopeH = true;
        bool isSlopeU = true;
        double hStart = 0, vStart = 0, slopeU = 0;
        int count = 0;
        switch (gRet.Waves.Count)
        {
            default:
                ElementList3<object> waves = gRet.Waves;
                for (int index = 0; index < waves.Count; index++)
                {
                    Block pixb = (Block) waves[index];
                    isLast = count == gRet.Waves.Count - 1;
                    // Each wave's own thickness sets its tolerance, so thicker waves allow more
                    // drift.
                    double epsilon = (pixb.GetThickness() / 2.1);
                    if (first)
                    {
                        first = false;
                        // The first wave fixes the reference for one edge: its right edge with a
                        // left mark, its left edge otherwise. It also fixes the center reference.
                        // The second wave then fixes the other edge's reference.
                        if (gRet.HasLeftMark)
                        {
                            hStart = pixb.Right;
                        }
                        else
                        {
                            vStart = pixb.Left;
                        }
                        slopeU = pixb.GetCenterX();
                        count++;
                        continue;
                    }

                    if (count == 1)
                    {
                        if (gRet.HasLeftMark)
                        {
                            vStart = pixb.Left;
                        }
                        else
                        {
                            hStart = pixb.Right;
                        }
                    }
                    else
                    {
                        // From the third wave on, the edge referenced by the second wave is
                        // compared on every wave, including the last.
                        if (gRet.HasLeftMark)
                        {
                            if (isSlopeV &&
                                !DoubleComparer.AreApproximatelyEqual(vStart, pixb.Left, new Tolerance<double>(epsilon, true)))
                            {
                                isSlopeV = false;
                            }
                        }
                        else
                        {
                            if (isSlopeH &&
                                !DoubleComparer.AreApproximatelyEqual(hStart, pixb.Right, new Tolerance<double>(epsilon, true)))
                            {
                                isSlopeH = false;
                            }
                        }
                    }

                    // The edge referenced by the first wave is compared on every wave except the
                    // last. Example without a left mark: lefts 10, 10, 10 keep V. Rights 100, 90,
                    // 95 are compared against 90 (the second wave's right), so 95 clears H if a
                    // difference of 5 exceeds the tolerance.
                    if (!isLast)
                    {
                        if (gRet.HasLeftMark)
                        {
                            if (isSlopeH &&
                                !DoubleComparer.AreApproximatelyEqual(hStart, pixb.Right, new Tolerance<double>(epsilon, true)))
                            {
                                isSlopeH = false;
                            }
                        }
                        else
                        {
                            if (isSlopeV &&
                                !DoubleComparer.AreApproximatelyEqual(vStart, pixb.Left, new Tolerance<double>(epsilon, true)))
                            {
                                isSlopeV = false;
                            }
                        }
                    }

                    if (isSlopeU && !DoubleComparer.AreApproximatelyEqual(slopeU, pixb.GetCenterX(), new Tolerance<double>(epsilon, true)))
                    {
                        isSlopeU = false;
                    }
                    count++;
                }
                break;
            case 1:
                return Alignment6.Undefined;
            case 2:
                // With exactly two waves the tolerance is a sixth of the first wave's thickness.
                // That is tighter than the thickness / 2.1 used for three or more.
                double epsilon1 = (gRet.GetFirstWave().GetThickness() / 6.0);
                if (!DoubleComparer.AreApproximatelyEqual(gRet.GetFirstWave().Right, ((Block) gRet.Waves[1]).Right, new Tolerance<double>(epsilon1, true)))
                {
                    isSlopeH = false;
                }
                if (!DoubleComparer.AreApproximatelyEqual(gRet.GetFirstWave().Left, ((Block) gRet.Waves[1]).Left, new Tolerance<double>(epsilon1, true)))
                {
                    isSlopeV = false;
                }
                if (!DoubleComparer.AreApproximatelyEqual(gRet.GetFirstWave().GetCenterX(), ((Block) gRet.Waves[1]).GetCenterX(), new Tolerance<double>(epsilon1, true)))
                {
                    isSlopeU = false;
                }

                // Decision order for two waves: both edges aligned gives Justify, and aligned
                // centers without aligned rights give Center. Aligned lefts without a left mark
                // give Left, and aligned rights with a left mark give None2. Anything else gives
                // Undefined.
                if (isSlopeH && isSlopeV)
                {
                    return Alignment6.Justify;
                }

                if (isSlopeU && !isSlopeH)
                {
                    return Alignment6.Center;
                }

                if (isSlopeV && !gRet.HasLeftMark)
                {
                    return Alignment6.Left;
                }

                if (isSlopeH && gRet.HasLeftMark)
                {
                    return Alignment6.None2;
                }
                return Alignment6.Undefined;
        }
        // For three or more waves the result is never Undefined. Both edges give Justify, then
        // centers give Center, then lefts give Left, and otherwise None2.
        if (isSlopeH && isSlopeV)
        {
            return Alignment6.Justify;
        }
        if (isSlopeU)
        {
            return Alignment6.Center;
        }
        if (isSlopeV)
        {
            return Alignment6.Left;
        }
        return Alignment6.None2;
    }

    #endregion Methods

    #region Field Accessors

    public override double SetNumberField(string param, int paramType, double param1, bool fValue)
    {
        {
            // The numeric id routes to level, and any other id falls through to the base class.
            // The cast truncates, so 2.9 stores 2.
            switch (paramType)
            {
                case 1298714369:
                    level = (int)param1;
                    return param1;
            }
        }
        return base.SetNumberField(param, paramType, param1, fValue);
    }
    public override object SetField(string param, int paramType, object param1, bool fValue)
    {
        switch (paramType)
        {
            case 1298714369:
                level = ValueConverter2.ToInt32(param1);
                return param1;
        }
        return base.SetField(param, paramType, param1, fValue);
    }
    public override object GetField(string param, int paramType, bool retValue, bool set,
                                                       bool fValue)
    {
        switch (paramType)
        {
            case 1298714369:
                return level;
        }
        return base.GetField(param, paramType, retValue, set, fValue);
    }
    public override double GetNumberField(string param, int paramType, bool retValue, bool set)
    {
        switch (paramType)
        {
            case 1298714369:
                return level;
        }
        return base.GetNumberField(param, paramType, retValue, set);
    }
    public override void ListProperties(ElementList3<string> supportedParamsList)
    {
        // Adds this class's property name ahead of the names the base class lists.
        supportedParamsList.Add(StringTable5.Lookup(-843930957));
        base.ListProperties(supportedParamsList); // get all other supported parameters
    }
    #endregion Field Accessors
}
