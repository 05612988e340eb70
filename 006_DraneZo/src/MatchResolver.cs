/// <summary>
/// Chooses a FillStyle for a ChartNode from four distances measured to its neighbours or to
/// adjacent layout entries, where -1 means a distance could not be measured. ResolveMatch tests
/// cases in a fixed order. Tiny gaps copy the parent's style, a band match assigns FourthProvider,
/// and a below-band fit or a detached node assigns SixthProvider. Otherwise the style is copied
/// from a previous or partner node whose combined spans lie within 10 percent.
/// </summary>
internal sealed class MatchResolver : DynamicMemberBase
{
    public MatchResolver()
        : base()
    { 
        Initialize(this);
    }

    protected static void Initialize(MatchResolver resolver)
    { 
    }

    public static void EvaluateCandidate(ChartNode node)
    {
        bool codeclas = ResolveMatch(node);
    }

    /// <summary>
    /// Top and bottom come from the right-neighbour or next-entry side, left and right from the
    /// lower-neighbour or prior-entry side. The return value follows the branch taken, not whether
    /// FillStyle changed: the previous-node branch returns true even when nothing is copied, and
    /// the last branch returns false even when a style is.
    /// </summary>
    public static bool ResolveMatch(ChartNode node)
    {
        node.GetCountIndex().GetUpperLimit();
        node.GetCountIndex().GetLowerLimit();

        double top = GetLeftGap(node);
        double bottom = GetLeadingSpan(node);
        double left = GetRightGap(node);
        double right = GetTrailingSpan(node);

        if (top != -1)
        {
            if (left != -1)
            {
                // Gaps below 4 on both sides tie the node to its parent: the parent's style is
                // taken when it exists and is not FirstProvider, and the method ends either way.
                if (AreBothSmall(top, left))
                {
                    if (TryAdoptStatus(node))
                        return true;

                    return false;
                }

                // MatchesBand and IsBelowBand both scale by the first node's height, so a node
                // without a first node stops here with false.
                if (node.GetFirstNode() == null)
                    return false;

                if (MatchesBand(top, bottom, left, right, node))
                {
                    node.FillStyle = ProviderRegistry3.FourthProvider;
                    return true;
                }

                if (IsBelowBand(top, left, node))
                {
                    node.FillStyle = ProviderRegistry3.SixthProvider;
                    return true;
                }
            }
        }

        if (node.IsDetached())
        {
            node.FillStyle = ProviderRegistry3.SixthProvider;
            return true;
        }

        if (top != -1 && left == -1)
        {
            // Reached when the next-side distance exists but the prior-side one does not; the node
            // inherits from its predecessor only if the spacing pattern holds.
            PropagateFromPrevious(node);
            return true;
        }

        PropagateFromNext(node);
        return false;
    }

    public static void PropagateFromPrevious(ChartNode node)
    {
        // Copies the previous node's style only when there is no lower anchor and the span to the
        // previous node is within 10 percent of the span one step further back, so an evenly
        // spaced run keeps one style.
        if (!node.HasLowerAnchor() && node.Previous != null && node.Previous.Previous != null && PixelMath.IsWithinPercent(node.CombinedSpanEnd(node.Previous), node.Previous.CombinedSpanEnd(node.Previous.Previous), 10))
        {
            node.FillStyle = node.Previous.FillStyle;
        }
    }

    public static void PropagateFromNext(ChartNode node)
    {
        // ResolveMatch runs on the partner last, only after both span checks pass, and may set the
        // partner's style before it is copied; this recurses along the Partner chain until a link
        // has no partner or breaks the 10 percent pattern.
        if (node.Partner != null && node.Partner.Partner != null && PixelMath.IsWithinPercent(node.CombinedSpanEnd(node.Partner), node.Partner.CombinedSpanEnd(node.Partner.Partner), 10) && ResolveMatch(node.Partner))
        {
            node.FillStyle = node.Partner.FillStyle;
        }
    }

    public static bool MatchesBand(double top, double bottom, double left, double right, ChartNode node)
    {
        if (IsWithinTolerance(top, bottom, left, right, node.GetFirstNode().Height()))
        {
            return HasSufficientVotes(node);
        }

        return false;
    }

    public static bool NearlyEqual(double first, double second, double scale)
    {
        // The tolerance is a tenth of the scale; a scale of 50 passes 5 to
        // PixelMath.AreApproximatelyEqual.
        double delta = (scale / 10);
        return PixelMath.AreApproximatelyEqual(first, second, new OptionalValue<double>(delta, true));
    }

    public static bool IsBelowBand(double top, double left, ChartNode node)
    {
        // With a first-node height of 40 the tolerance is 4, so left 30 and top 27 count as equal.
        // Top 15 is under half the height and passes at once, while top 30 passes only if
        // HasNoCloseNeighbor agrees.
        if ((left > top) ||
            PixelMath.AreApproximatelyEqual(left, top, new OptionalValue<double>(node.GetFirstNode().Height() / 10, true)))
        {
            if (top < (node.GetFirstNode().Height() * 0.5))
                return true;

            return top < node.GetFirstNode().Height() && HasNoCloseNeighbor(node, top);
        }

        return false;
    }

    public static bool AreBothSmall(double first, double second)
    {
        // Both values must be strictly below 4; ResolveMatch calls this only after ruling out -1
        // for both.
        return first < 4 && second < 4;
    }

    /// <summary>
    /// Without a right neighbour this measures from the node's start to the end of the next layout
    /// entry; Start 100 and Next.End 130 give 30. The result is -1 when there is no next entry or
    /// its head has the single-node flag.
    /// </summary>
    public static double GetLeftGap(ChartNode node)
    {
        if (node.RightNeighbor != null)
            return node.GetRightSpan();

        if (node.GetLayout().Next != null)
        {
            if (node.GetLayout().Next.Head != null)
                if (node.GetLayout().Next.Head.HasSingleNodeFlag())
                    return -1;

            return node.GetLayout().Next.End - node.Start;
        }

        return -1;
    }

    public static double GetRightGap(ChartNode node)
    {
        if (node.LowerNeighbor != null)
            return node.GetLowerSpan();

        if (node.GetLayout().Prior != null)
            return node.End - node.GetLayout().Prior.Start;

        return -1;
    }

    /// <summary>
    /// Mirrors GetRightGap, but halves End minus Prior.Start when a right neighbour is also
    /// present.
    /// </summary>
    public static double GetTrailingSpan(ChartNode node)
    {
        if (node.LowerNeighbor != null)
            return node.GetLowerSpan();

        if (node.GetLayout().Prior != null)
        {
            double span = node.End - node.GetLayout().Prior.Start;
            if (node.RightNeighbor != null)
                return span / 2;

            return span;
        }
        return -1;
    }

    /// <summary>
    /// Same measure as GetLeftGap without the single-node check, halved when a lower neighbour
    /// exists, so Start 100 and Next.End 130 give 15.
    /// </summary>
    public static double GetLeadingSpan(ChartNode node)
    {
        if (node.RightNeighbor != null)
            return node.GetRightSpan();

        if (node.GetLayout().Next != null)
        {
            double span = node.GetLayout().Next.End - node.Start;
            if (node.LowerNeighbor != null)
                return span / 2;

            return span;
        }

        return -1;
    }

    public static bool HasSufficientVotes(ChartNode node)
    {
        // Both limits must be met: with an upper limit of 3 and a lower limit of 1, a count of 2
        // fails the first test and 3 passes both.
        if (node.GetCountIndex().GetCount() < node.GetCountIndex().GetUpperLimit())
            return false;

        return node.GetCountIndex().GetCount() >= node.GetCountIndex().GetLowerLimit();
    }

    public static bool TryAdoptStatus(ChartNode node)
    {
        return TryCopyStatus(node, node.Parent);
    }

    public static bool TryCopyStatus(ChartNode target, ChartNode source)
    {
        if (source != null && source.FillStyle != ProviderRegistry3.FirstProvider)
        {
            target.FillStyle = source.FillStyle;
            return true;
        }

        return false;
    }

    public static bool HasNoCloseNeighbor(ChartNode node, double limit)
    {
        int index = 0;
        DynamicArray<object> collection = node.GetLayout().GetNodes();
        // Returns false as soon as any node in the layout has a right span shorter than the limit
        // minus a quarter of this node's height; with limit 30 and height 40 the cut-off is 20.
        while (index < collection.Count)
        {
            ChartNode iter = (ChartNode)collection[index];
            index++;
            if (iter.GetRightSpan() < limit - node.Height() / 4)
            {
                return false;
            }
        }

        return true;
    }

    public static bool IsWithinTolerance(double first, double second, double lower, double upper, double scale)
    {
        // Equal bounds are tested once, against upper only; the first != second guards likewise
        // skip a repeat comparison when both values coincide.
        if (lower != upper)
        {
            if ((first != second) && (IsWithinBandAt(first, lower, scale)))
                return true;

            if (IsWithinBandAt(second, lower, scale))
                return true;
        }

        if ((first != second) && (IsWithinBandAt(first, upper, scale)))
            return true;

        return IsWithinBandAt(second, upper, scale);
    }

    public static bool IsWithinBandAt(double value, double reference, double scale)
    {
        // Smaller values get wider tolerances: with scale 30, values of 6 or less use 60 percent,
        // values above 6 and below 10 use 50, and 10 or more use 30.
        if (value > scale / 5)
        {
            if (value < scale / 3)
                return PixelMath.IsWithinPercent(value, reference, 50);

            return PixelMath.IsWithinPercent(value, reference, 30);
        }
        return PixelMath.IsWithinPercent(value, reference, 60);
    }
}
