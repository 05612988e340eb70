/*
 * Lays out replacement text lines inside an optional target region by grouping them into blocks by
 * their top coordinate, and can search for a font scale that makes the text fit. The constructor
 * stores the fragment, segments, anchor and options. Fit is the entry point: it either lays out
 * once or bisects over trial scales before the final arrangement. Each BuildLines pass rebuilds
 * the mapper, the TextLine list, the SegmentNode blocks and the line step, and several helpers
 * read a cached first-line height that these passes reset. Flowable lines are left out of
 * grouping, unless every line flows, and are attached to the nearest block just before all lines
 * are arranged.
 */
using DraneZo.Text;
using DraneZo;
using System;
using System.Collections.Generic;

internal sealed class TextFitLayout
{
    /// <summary>
    /// Cached height of the first block's first item. The value 0.0 means "not read yet", so
    /// GetFirstLineHeight fills it lazily, and the rebuild paths reset it to 0.0 to force a fresh
    /// read.
    /// </summary>
    private double lineHeight;

    internal readonly double Origin;

    /// <summary>
    /// Rebuilt on every BuildLines call; it holds only lines with at least one segment, and each
    /// line's index is its position in this list.
    /// </summary>
    private List<TextLine> lines;

    /// <summary>
    /// Ordered from the highest top to the lowest by the descending grouping, so index 0 is the
    /// topmost block and the last index is the lowest.
    /// </summary>
    private List<SegmentNode> blocks;

    /// <summary>
    /// Set by ComputeLineStep after each build, and overwritten by DistributeBlocks when blocks are
    /// spread over the region.
    /// </summary>
    private double lineStep;

    private readonly TextSegment3 anchorItem;

    private readonly TextFragment fragment;

    private List<TextSegment3> segments;

    private readonly TextFitOptions options;

    /// <summary>
    /// Taken from the anchor segment, or from the first segment when there is no anchor, and
    /// replaced on every build. All edge and Scale helpers below read it.
    /// </summary>
    private Matrix2D mapper;

    /// <summary>
    /// Both offsets are recomputed by BuildBlocks only when a region exists; otherwise they keep
    /// their earlier values.
    /// </summary>
    private double leadingOffset;

    private double trailingOffset;

    /// <summary>
    /// Only ever set to 1.0. ApplyScale passes trial scales straight to BuildLines without storing
    /// them here, so the grouping tolerance in BuildBlocks is always computed at this value.
    /// </summary>
    private double scale;

    internal TextFitLayout(double y, TextFragment source, List<TextSegment3> lineJoins, TextSegment3 blockJoin, TextFitOptions opts)
    {
        Origin = y;
        fragment = source;
        anchorItem = blockJoin;
        options = opts;
        SetSegments(lineJoins);
        SetScale(1.0);
        SetMapper(Matrix2D.FromPage(blockJoin));
    }

    internal List<TextLine> GetLines()
    {
        return lines;
    }

    internal void SetLines(List<TextLine> el)
    {
        lines = el;
    }

    internal List<SegmentNode> GetBlocks()
    {
        return blocks;
    }

    internal void SetBlocks(List<SegmentNode> ln)
    {
        blocks = ln;
    }

    internal double GetLineStep()
    {
        return lineStep;
    }

    internal void SetLineStep(double s)
    {
        lineStep = s;
    }

    internal TextSegment3 GetAnchorItem()
    {
        return anchorItem;
    }

    internal TextFragment GetFragment()
    {
        return fragment;
    }

    private List<TextSegment3> GetSegments()
    {
        return segments;
    }

    private void SetSegments(List<TextSegment3> l)
    {
        segments = l;
    }

    internal TextFitOptions GetOptions()
    {
        return options;
    }

    internal Matrix2D GetMapper()
    {
        return mapper;
    }

    private void SetMapper(Matrix2D v)
    {
        mapper = v;
    }

    /// <summary>
    /// Zero means unset and falls back to 1.2. For example, a first-line height of 10 gives a step
    /// of 12.
    /// </summary>
    private double GetEffectiveLineSpacing()
    {
        if (GetOptions().GetLineSpacing() == 0.0)
        {
            return 1.2;
        }

        return GetOptions().GetLineSpacing();
    }

    internal bool HasRegion()
    {
        return GetOptions().GetRegion() != null;
    }

    /// <summary>
    /// Returns 0 when there are no blocks, which makes the tolerance 0 as well. A measured height
    /// of exactly 0 is never cached, so it is re-read on every call.
    /// </summary>
    private double GetFirstLineHeight()
    {
        if (GetBlocks().Count == 0)
        {
            return 0.0;
        }

        if (lineHeight == 0.0)
        {
            lineHeight = GetBlocks()[0].GetItems().First.Value.GetScaledWeight();
        }

        return lineHeight;
    }

    /// <summary>
    /// Ten percent of the first-line height; for example, a height of 12 gives 1.2. It is used as
    /// slack in every fit test and as the vertical margin when estimating the scale.
    /// </summary>
    private double GetTolerance()
    {
        return GetFirstLineHeight() * 0.1;
    }

    internal double GetLeadingOffset()
    {
        return leadingOffset;
    }

    internal void SetLeadingOffset(double m)
    {
        leadingOffset = m;
    }

    internal double GetTrailingOffset()
    {
        return trailingOffset;
    }

    internal void SetTrailingOffset(double m)
    {
        trailingOffset = m;
    }

    private double GetScale()
    {
        return scale;
    }

    private void SetScale(double v)
    {
        scale = v;
    }

    /// <summary>
    /// These helpers delegate to the current mapper, so their results change whenever UpdateMapper
    /// replaces it.
    /// </summary>
    internal double ScaleX(double leftRatio, double bottomRatio)
    {
        return GetMapper().TransformX(leftRatio, bottomRatio);
    }

    internal double ScaleY(double rightRatio, double topRatio)
    {
        return GetMapper().TransformY(rightRatio, topRatio);
    }

    internal Extent CreateBounds(double hr, double vr)
    {
        return GetMapper().TransformPoint(hr, vr);
    }

    internal double GetLeft(DraneZo.Rectangle rect)
    {
        return GetMapper().TransformedMinX(rect);
    }

    internal double GetRight(DraneZo.Rectangle rect)
    {
        return GetMapper().TransformedMaxX(rect);
    }

    internal double GetBottom(DraneZo.Rectangle rect)
    {
        return GetMapper().TransformedMinY(rect);
    }

    internal double GetTop(DraneZo.Rectangle rect)
    {
        return GetMapper().TransformedMaxY(rect);
    }

    /// <summary>
    /// Size adjustment runs only when a region is set; without a region, any adjustment mode is
    /// ignored and the text is laid out once.
    /// </summary>
    internal void Fit()
    {
        if (HasRegion() && GetOptions().GetSizeAdjustment() != TextReplaceOptions.FontSizeAdjustment.None)
        {
            FitWithSizeAdjustment();
            return;
        }

        LayOut();
    }

    private void LayOut()
    {
        // If no line has segments, the method returns before rebalancing, reflowing or arranging,
        // and the blocks from any earlier pass stay as they were.
        if (!BuildLines(GetSegments(), GetScale()))
        {
            return;
        }

        GetBlocks()[0].Rebalance();

        // Surplus is applied to every block only when reflow is enabled.
        if (GetOptions().GetReflow())
        {
            var enumerator2 = GetBlocks().GetEnumerator();

            while (enumerator2.MoveNext())
            {
                enumerator2.Current.ApplySurplus();
            }
        }

        AssignAndArrange();
    }

    private void FitWithSizeAdjustment()
    {
        double upper, mid;
        double lower = 0.0;
        double remaining = 0.0;
        upper = 1.0;
        bool hasSpace, search;
        // Reflow is turned off for the initial and trial builds and restored afterwards; the early
        // return below restores it as well.
        bool reflow = GetOptions().GetReflow();
        GetOptions().SetReflow(false);
        if (!BuildLines(GetSegments(), GetScale()))
        {
            GetOptions().SetReflow(reflow);
            return;
        }

        GetBlocks()[0].Rebalance();
        hasSpace = HasFreeSpace();

        // Only ScaleToFill with spare room raises the upper bound above 1.0; every other case
        // searches within (0, 1].
        if (GetOptions().GetSizeAdjustment() == TextReplaceOptions.FontSizeAdjustment.ScaleToFill && hasSpace)
        {
            upper = EstimateScale();
        }

        // ShrinkToFit text that already has room skips the search and keeps its current size;
        // every other case runs the search.
        search = !hasSpace || GetOptions().GetSizeAdjustment() != TextReplaceOptions.FontSizeAdjustment.ShrinkToFit;
        var fittingScales = new SortedSet<double>();

        // Bisection stops once the interval is at most 0.00001. For example, with lower 0 and
        // upper 1 the first trial is 0.5; if its remaining space is at least the tolerance, lower
        // becomes 0.5 and the next trial is 0.75.
        while (search && upper - lower > 0.00001)
        {
            mid = (upper + lower) / 2.0;
            ApplyScale(mid);
            remaining = GetRemainingSpace();

            // Every trial with positive remaining space is recorded, whichever bound it moves, and
            // the largest recorded scale is applied below.
            if (remaining > 0.0)
            {
                fittingScales.Add(mid);
            }

            // Remaining space below the tolerance lowers the upper bound; anything else raises the
            // lower bound.
            if (FitsIn(remaining))
            {
                upper = mid;
            }
            else
            {
                lower = mid;
            }
        }

        // Turns the best scale into a real font size and rebuilds at scale 1.0. For example, size
        // 10 with a best scale of 0.8 gives 8. If no scale was recorded, the layout from the last
        // trial stays in place.
        if (fittingScales.Count > 0)
        {
            ApplyFontSize(GetFragment().TextState.FontSize * (float)fittingScales.Max);
        }

        if (reflow)
        {
            GetOptions().SetReflow(true);
            var enumerator4 = GetBlocks().GetEnumerator();

            while (enumerator4.MoveNext())
            {
                enumerator4.Current.ApplySurplus();
            }
        }

        // The remaining value comes from the last trial, or is 0.0 if no trial ran, and
        // distribution happens only after a search.
        if (search && ShouldDistribute(remaining))
        {
            DistributeBlocks();
        }

        AssignAndArrange();
    }

    /// <summary>
    /// Changes the fragment's text state and then re-reads its segments, so every later build uses
    /// the new segment list instead of the one passed to the constructor.
    /// </summary>
    private void ApplyFontSize(float v)
    {
        SetScale(1.0);
        GetFragment().TextState.hlvr(v);
        SetSegments(GetFragment().hltk());
        BuildLines(GetSegments(), GetScale());
        GetBlocks()[0].Rebalance();
        lineHeight = 0.0;
    }

    /// <summary>
    /// Builds a trial layout at the given scale without storing it as the current scale.
    /// </summary>
    private void ApplyScale(double p)
    {
        BuildLines(GetSegments(), p);
        GetBlocks()[0].Rebalance();
        lineHeight = 0.0;
    }

    /// <summary>
    /// ShrinkToFit distributes only when the remaining space is below the tolerance; all other
    /// modes always distribute.
    /// </summary>
    private bool ShouldDistribute(double v)
    {
        return GetOptions().GetSizeAdjustment() == TextReplaceOptions.FontSizeAdjustment.ShrinkToFit
            ? !(v >= GetTolerance())
            : true;
    }

    private bool HasFreeSpace()
    {
        return GetRemainingSpace() > GetTolerance();
    }

    private bool FitsIn(double v)
    {
        return v < GetTolerance();
    }

    /// <summary>
    /// Rebuilds at the current scale and compares the region's area with the content's area. For
    /// example, a 200 by 100 region (height already reduced by the tolerance) and 100 by 50 content
    /// give sqrt(4) times 1.2, which is 2.4.
    /// </summary>
    private double EstimateScale()
    {
        DraneZo.Rectangle block, region;
        double h, w, regionWidth, regionHeight;
        BuildLines(GetSegments(), GetScale());
        GetBlocks()[0].Rebalance();
        block = GetContentBounds();
        w = block.Width;
        h = block.Height;
        region = GetOptions().GetRegion();
        regionWidth = GetRight(region) - GetLeft(region);
        regionHeight = GetTop(region) - GetBottom(region) - GetTolerance();
        return Math.Sqrt(regionWidth * regionHeight / (w * h)) * 1.2;
    }

    /// <summary>
    /// Example: a last-block finish of 520, a region bottom of 500, a trailing offset of 5 and a
    /// tolerance of 1.2 give 26.2.
    /// </summary>
    private double GetRemainingSpace()
    {
        var e = GetBlocks()[GetBlocks().Count - 1].GetItems().First.Value.GetFinish();
        return e - GetBottom(GetOptions().GetRegion()) + GetTrailingOffset() + GetTolerance();
    }

    private DraneZo.Rectangle GetContentBounds()
    {
        var l = GetBlocks()[0].GetStartTime();
        var v = GetBlocks()[GetBlocks().Count - 1].GetEndTime();
        double v1 = double.MinValue;
        var en = GetBlocks().GetEnumerator();

        while (en.MoveNext())
        {
            var s = en.Current;

            if (s.GetLastEnd() > v1)
            {
                v1 = s.GetLastEnd();
            }
        }

        // The top edge is the first block's first item finish plus 1.1 times the first-line
        // height; the horizontal values come from the first and last blocks and the largest last
        // end.
        var t = GetBlocks()[0].GetItems().First.Value.GetFinish() + GetFirstLineHeight() * 1.1;
        return new DraneZo.Rectangle(l, v, v1, t, true);
    }

    private void AssignAndArrange()
    {
        AttachFlowingLines();
        var en = GetLines().GetEnumerator();

        while (en.MoveNext())
        {
            en.Current.Arrange();
        }
    }

    /// <summary>
    /// Returns false when no segment produces a non-empty line; in that case the lines list is
    /// empty, while the blocks and line step are left unchanged.
    /// </summary>
    private bool BuildLines(List<TextSegment3> l, double gs)
    {
        UpdateMapper(l);
        SetLines(new List<TextLine>());
        var en = l.GetEnumerator();

        while (en.MoveNext())
        {
            var l2 = en.Current;
            // The anchor flag is true only for the segment that is the anchor by reference, not by
            // equality.
            var lt = new TextLine(this, l2, ReferenceEquals(l2, GetAnchorItem()), gs);

            if (lt.GetSegments().Count != 0)
            {
                lt.SetLineIndex(GetLines().Count);
                GetLines().Add(lt);
            }
        }

        if (GetLines().Count == 0)
        {
            return false;
        }

        BuildBlocks();
        ComputeLineStep();
        return true;
    }

    private void UpdateMapper(List<TextSegment3> l)
    {
        // Prefers the anchor. When the anchor is null and the list is null or empty, FromPage
        // receives null.
        var l2 = GetAnchorItem();

        if (l2 == null)
        {
            if (l != null && l.Count > 0)
            {
                l2 = l[0];
            }
        }

        SetMapper(Matrix2D.FromPage(l2));
    }

    /// <summary>
    /// Spreads blocks evenly over the region height. For example, with top 700, bottom 500 and 4
    /// blocks, the step is 50; if the first block ends at 680, the others get end times 630, 580
    /// and 530, and each is marked detached.
    /// </summary>
    private void DistributeBlocks()
    {
        var region = GetOptions().GetRegion();
        SetLineStep((GetTop(region) - GetBottom(region)) / GetBlocks().Count);
        double position = 0.0;

        foreach (var block in GetBlocks())
        {
            // Levels count up from 1 in block order, so only the topmost block keeps its own end
            // time and serves as the reference.
            if (block.GetLevel() == 1)
            {
                position = block.GetEndTime() - GetLineStep();
            }
            else
            {
                block.SetEndTime(position);
                block.SetDetached(true);
                block.UpdateAllStartTimes();
                position -= GetLineStep();
            }
        }
    }

    private void BuildBlocks()
    {
        // Grouping tolerance is 10% of the anchor's line height at the stored scale.
        double tolerance = GetAnchorItem().GetLineHeight() * 0.1 * GetScale();
        var fixedLines = new List<TextLine>();

        foreach (var lt in GetLines())
        {
            if (lt.CanFlow())
            {
                continue;
            }

            fixedLines.Add(lt);
        }

        // When every line can flow, all lines are grouped; otherwise flowing lines are attached
        // later by AttachFlowingLines.
        if (fixedLines.Count == 0)
        {
            fixedLines.AddRange(GetLines());
        }

        var groups = GroupByTop(fixedLines, tolerance);
        SetBlocks(new List<SegmentNode>());
        SegmentNode previous = null;
        int level = 1;

        foreach (var pair in groups)
        {
            bool anyLocked;
            var nodes = CollectNodes(pair.Value, out anyLocked);
            double start = GetBlockStart(nodes);
            var block = new SegmentNode(this, start, pair.Key, nodes, level);
            level++;

            // Each block becomes the parent of the block above it, and each block's next node
            // points back to that upper block.
            if (previous != null)
            {
                previous.SetParent(block);
                block.SetNextNode(previous);
            }

            block.SetLocked(anyLocked);
            GetBlocks().Add(block);
            previous = block;
        }

        // The trailing offset measures the gap from the region top to the first block's top, its
        // first item's scaled height times 1.1, and its first item's length. The leading offset
        // measures the horizontal gap from the region's aligned edge to the first block's text.
        if (HasRegion())
        {
            var region = GetOptions().GetRegion();
            var first = GetBlocks()[0].GetItems().First.Value;
            SetTrailingOffset(GetTop(region) - groups.Keys[0] - first.GetScaledWeight() * 1.1 - first.GetLength());
            SetLeadingOffset(GetOptions().IsRightAligned()
                ? GetRight(region) - GetBlocks()[0].GetItems().Last.Value.GetEnd()
                : GetLeft(region) - first.GetEarliestStart());
        }
    }

    /// <summary>
    /// Blocks are scanned from top to bottom, and the scan stops as soon as the distance to a
    /// block's end time grows. On a tie, the upper block is kept. Lines with no block that has
    /// items are skipped.
    /// </summary>
    private void AttachFlowingLines()
    {
        foreach (var lineParagraph in GetLines())
        {
            if (!lineParagraph.CanFlow())
            {
                continue;
            }

            SegmentNode ln = null;
            double vch = double.MaxValue;
            var en2 = GetBlocks().GetEnumerator();

            while (en2.MoveNext())
            {
                var a = en2.Current;

                if (a.GetItems() != null && a.GetItems().Count != 0)
                {
                    var ab = Math.Abs(a.GetEndTime() - lineParagraph.GetTop());

                    if (ab > vch)
                    {
                        break;
                    }

                    if (ab < vch)
                    {
                        vch = ab;
                        ln = a;
                    }
                }
            }

            if (ln == null)
            {
                continue;
            }

            var en3 = lineParagraph.GetSegments().GetEnumerator();

            while (en3.MoveNext())
            {
                en3.Current.Attach(ln);
            }
        }
    }

    /// <summary>
    /// Right-aligned blocks start at the last node's end plus the top gap; otherwise they start at
    /// the first node's earliest start plus the left gap.
    /// </summary>
    private double GetBlockStart(LinkedList<TimingNode> nodes)
    {
        if (GetOptions().IsRightAligned())
        {
            return nodes.Last.Value.GetGraph().GetEnd() + GetOptions().GetTopGap();
        }

        return nodes.First.Value.GetEarliestStart() + GetOptions().GetLeftGap();
    }

    /// <summary>
    /// Sorts the caller's list in place by TextLine's own ordering, then concatenates all segments.
    /// The out flag is true if any segment is locked.
    /// </summary>
    private static LinkedList<TimingNode> CollectNodes(List<TextLine> paragraphs, out bool anyLocked)
    {
        paragraphs.Sort();
        var t = new LinkedList<TimingNode>();
        anyLocked = false;

        var en = paragraphs.GetEnumerator();

        while (en.MoveNext())
        {
            var p = en.Current;
            var lines = p.GetSegments().GetEnumerator();

            while (lines.MoveNext())
            {
                var line = lines.Current;
                t.AddLast(line);

                if (line.GetIsLocked())
                {
                    anyLocked = true;
                }
            }
        }

        return t;
    }

    /// <summary>
    /// With a region or a single block, the step comes from the line height. Otherwise it is the
    /// average gap between block end times; for example, ends of 700 and 640 across 4 blocks give
    /// 20.
    /// </summary>
    private void ComputeLineStep()
    {
        if (HasRegion() || GetBlocks().Count == 1)
        {
            lineHeight = 0.0;
            // A spacing of 0 or one within 0.00001 of 1.2 counts as the default, which is the only
            // case that allows the fixed step without a region.
            bool defaultSpacing = GetOptions().GetLineSpacing() == 0.0 || Math.Abs(GetOptions().GetLineSpacing() - 1.2) < 0.00001;
            double step;

            if (!HasRegion() && defaultSpacing && GetOptions().GetFixedLineStep() > 0.0)
            {
                step = GetOptions().GetFixedLineStep();
            }
            else
            {
                step = GetFirstLineHeight() * GetEffectiveLineSpacing();
            }

            SetLineStep(step);
            return;
        }

        var w = GetBlocks()[0].GetEndTime();
        var v = GetBlocks()[GetBlocks().Count - 1].GetEndTime();
        SetLineStep((w - v) / (GetBlocks().Count - 1));
    }

    /// <summary>
    /// Each top snaps to the first existing key, highest first, that lies within the tolerance.
    /// With a tolerance of 1.2, tops 100, 99.5 and 98.9 all join key 100, while 98.5 starts a new
    /// key. The result therefore depends on the order of the input lines.
    /// </summary>
    private static SortedList<double, List<TextLine>> GroupByTop(List<TextLine> lineParagraphs, double gs)
    {
        var s = new SortedList<double, List<TextLine>>(new DescendingComparer());

        foreach (var lt in lineParagraphs)
        {
            var sz = lt.GetTop();

            foreach (var m in s.Keys)
            {
                if (Math.Abs(m - sz) <= gs)
                {
                    sz = m;
                    break;
                }
            }

            if (!s.ContainsKey(sz))
            {
                s[sz] = new List<TextLine>();
            }

            s[sz].Add(lt);
        }

        return s;
    }

    /// <summary>
    /// Plain settings holder. A null region disables size adjustment in Fit, and a line spacing of
    /// 0 means the default of 1.2.
    /// </summary>
    internal sealed class TextFitOptions
    {
        private DraneZo.Rectangle region;

        private bool reflow;

        private bool preserveLineBreaks;

        private double lineSpacing;

        private double fixedLineStep;

        private double topGap;

        private double leftGap;

        private double bottomGap;

        private double rightGap;

        private DraneZo.Text.TextReplaceOptions.FontSizeAdjustment sizeAdjustment;

        private bool rightAligned;

        internal DraneZo.Rectangle GetRegion()
        {
            return region;
        }

        internal void SetRegion(DraneZo.Rectangle l)
        {
            region = l;
        }

        internal bool GetReflow()
        {
            return reflow;
        }

        internal void SetReflow(bool n)
        {
            reflow = n;
        }

        internal bool GetPreserveLineBreaks()
        {
            return preserveLineBreaks;
        }

        internal void SetPreserveLineBreaks(bool n)
        {
            preserveLineBreaks = n;
        }

        internal double GetLineSpacing()
        {
            return lineSpacing;
        }

        internal void SetLineSpacing(double x)
        {
            lineSpacing = x;
        }

        internal double GetFixedLineStep()
        {
            return fixedLineStep;
        }

        internal void SetFixedLineStep(double l)
        {
            fixedLineStep = l;
        }

        internal double GetTopGap()
        {
            return topGap;
        }

        internal void SetTopGap(double b)
        {
            topGap = b;
        }

        internal double GetLeftGap()
        {
            return leftGap;
        }

        internal void SetLeftGap(double v)
        {
            leftGap = v;
        }

        internal double GetBottomGap()
        {
            return bottomGap;
        }

        internal void SetBottomGap(double v)
        {
            bottomGap = v;
        }

        internal double GetRightGap()
        {
            return rightGap;
        }

        internal void SetRightGap(double x)
        {
            rightGap = x;
        }

        internal DraneZo.Text.TextReplaceOptions.FontSizeAdjustment GetSizeAdjustment()
        {
            return sizeAdjustment;
        }

        internal void SetSizeAdjustment(DraneZo.Text.TextReplaceOptions.FontSizeAdjustment d)
        {
            sizeAdjustment = d;
        }

        public bool IsRightAligned()
        {
            return rightAligned;
        }

        public void SetRightAligned(bool e)
        {
            rightAligned = e;
        }
    }

    /// <summary>
    /// Reverses the natural order so the SortedList keeps the highest top first, which is why
    /// Keys[0] is the topmost group.
    /// </summary>
    internal sealed class DescendingComparer : IComparer<double>
    {
        public int Compare(double first, double second)
        {
            return second.CompareTo(first);
        }
    }
}
