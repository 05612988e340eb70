/*
 * Collects formatting runs into segments. Flush() turns the text buffered in pendingText into a
 * NumberFormatSection, Flush(flag, merge) adds or extends a FractionFormatter, and Flush(flag,
 * position) closes the current segment. Each run is stored with the length of fullText when it was
 * added, and closing a segment turns those offsets into sizes measured against position.
 * pendingText is cleared here, while fullText is only read, so appending to fullText is up to the
 * caller. Closing a segment always adds one entry each to segmentRuns, segmentSizes and bidiState,
 * keeping them index-aligned for the getters.
 */
using System;
using System.Text;
using System.Collections;

internal sealed class TextSegmentBuilder
{
    readonly FormatContext2 context;
    readonly bool useGrouping;
    readonly StringBuilder pendingText;
    readonly StringBuilder fullText;
    /// <summary>
    /// Created lazily, only when a segment closes with a true flag and a positive pendingLength.
    /// From then on, every closed segment adds its pending length.
    /// </summary>
    IndexList startMarks;
    IndexList featureMarks;
    IndexList tagMarks;
    IndexList spanMarks;
    /// <summary>
    /// Holds one array per closed segment, or null for a segment that had no runs. It always grows
    /// together with segmentSizes.
    /// </summary>
    readonly ArrayList segmentRuns = new ArrayList(4);
    readonly ArrayList segmentSizes = new ArrayList(4);
    readonly BitList bidiState = new BitList();
    /// <summary>
    /// Holds the runs of the open segment, paired by index with currentOffsets, which keeps the
    /// fullText length when each run was added. Both are emptied when the segment closes with runs.
    /// </summary>
    readonly ArrayList currentRuns = new ArrayList(4);
    readonly IndexList currentOffsets = new IndexList(4);
    /// <summary>
    /// Running total of the pendingLength values moved out when segments close.
    /// </summary>
    private int committedLength;
    private int pendingLength;
    /// <summary>
    /// The fullText length when the previous segment closed, or 0 before the first close.
    /// </summary>
    private int lastSegmentEnd;
    /// <summary>
    /// Counts FractionFormatters newly added in the open segment. Merges do not count.
    /// </summary>
    private int elementCount;

    /// <summary>
    /// 构造函数
    /// </summary>
    internal TextSegmentBuilder(FormatContext2 context, ParseOptions2 options, StringBuilder pendingText, StringBuilder fullText)
    {
        this.context = context;
        this.useGrouping = options.biin();
        this.pendingText = pendingText;
        this.fullText = fullText;
    }

    /// <summary>
    /// 加入一个内容区块
    /// </summary>
    internal void Flush()
    {
        // Empty buffered text is skipped, so no zero-length section and no offset are recorded.
        if (this.pendingText.Length < 1)
        {
            return;
        }

        NumberFormatSection section = new NumberFormatSection(this.context, this.pendingText.ToString());
        this.pendingText.Length = 0;
        this.pendingLength += section.GetTotalLength();

        if (section.GetFillOffsets() != null)
        {
            if (this.tagMarks == null)
            {
                this.tagMarks = new IndexList(4);
            }
            // Fill offsets from every section are appended to the same tagMarks list, which is
            // never reset between segments.
            foreach (int offset in section.GetFillOffsets())
            {
                this.tagMarks.lxu(offset);
            }
        }

        this.currentRuns.Add(section);
        this.currentOffsets.lxu(this.fullText.Length);
    }

    /// <summary>
    /// 加入一个元素
    /// </summary>
    /// <param name="flag">标记</param>
    /// <param name="merge">是否合并</param>
    internal void Flush(bool flag, bool merge)
    {
        this.Flush();

        ArrayList runs = this.currentRuns;
        // A merge only extends the last run when it is a FractionFormatter with the same flag. It
        // bumps that run's integer digits and records no new offset or element.
        if (merge && runs.Count > 0)
        {
            CharSkipper last = (CharSkipper)runs[runs.Count - 1];
            if (last.ndt() == FormatFlags.Fraction)
            {
                FractionFormatter formatter = (FractionFormatter)last;
                if (formatter.HasExtendedFlag() == flag)
                {
                    formatter.IncrementIntegerDigits();
                    return;
                }
            }
        }

        runs.Add(new FractionFormatter(this.context, flag));
        this.currentOffsets.lxu(this.fullText.Length);
        this.elementCount++;
    }

    /// <summary>
    /// 段落结束
    /// </summary>
    /// <param name="flag">标记</param>
    /// <param name="position">序号</param>
    internal void Flush(bool flag, int position)
    {
        this.Flush();

        // One bit per closed segment, in the same order as segmentRuns.
        this.bidiState.Add(flag);

        if (this.startMarks != null)
        {
            // Once startMarks exists, every later segment appends its pending length. In this
            // branch pendingLength is then reset to zero, as in the branch below.
            this.startMarks.lxu(this.pendingLength);
            this.committedLength += this.pendingLength;
            this.pendingLength = 0;
        }
        else if (this.pendingLength > 0)
        {
            if (flag)
            {
                // Capacity is at least 4. The earlier segments are first filled in with lxu(0,
                // segmentRuns.Count - 1) before this segment's length is added.
                this.startMarks = new IndexList(Math.Max(this.segmentSizes.Count, 4));
                if (this.segmentRuns.Count > 0)
                {
                    this.startMarks.lxu(0, this.segmentRuns.Count - 1);
                }
                this.startMarks.lxu(this.pendingLength);
            }
            // With a false flag and no startMarks, the length is still committed, but no mark is
            // recorded.
            this.committedLength += this.pendingLength;
            this.pendingLength = 0;
        }

        if (this.currentRuns.Count > 0)
        {
            int[] sizes;
            CharSkipper[] runs;
            int index;
            int distance;
            int forward;
            int reverse;

            ArrayList pending = this.currentRuns;
            IndexList offsets = this.currentOffsets;
            runs = new CharSkipper[pending.Count];
            sizes = new int[runs.Length];

            if (flag)
            {
                if (this.useGrouping && this.elementCount > 0)
                {
                    // Walks the runs from last to first. Each size is the distance from the run's
                    // recorded offset to position.
                    for (index = runs.Length - 1; index > -1; index--)
                    {
                        FractionFormatter formatter;
                        CharSkipper run = (CharSkipper)pending[index];
                        runs[index] = run;
                        if (run.ndt() != FormatFlags.Fraction)
                        {
                            sizes[index] = position - offsets[index];
                        }
                        else
                        {
                            distance = position - offsets[index];
                            sizes[index] = distance;
                            formatter = (FractionFormatter)run;
                            if (distance <= 3)
                            {
                                // Example: with distance 3 and one integer digit, the numerator
                                // count is 2.
                                formatter.SetNumeratorCount(distance - formatter.GetIntegerDigits());
                            }
                            else
                            {
                                // Example: with distance 7 and 2 integer digits, (7 - 2 - 6 / 4) %
                                // 3 = (7 - 2 - 1) % 3 = 1, so the numerator count is 1.
                                distance = (distance - formatter.GetIntegerDigits() - (distance - 1) / 4) % 3;
                                // A remainder of 0 maps to 3, so the count set here is always 1, 2
                                // or 3.
                                formatter.SetNumeratorCount(distance == 0 ? 3 : distance);
                            }
                        }
                    }
                }
                else
                {
                    for (forward = 0; forward < runs.Length; forward++)
                    {
                        runs[forward] = (CharSkipper)pending[forward];
                        sizes[forward] = position - offsets[forward];
                    }
                }
            }
            else
            {
                for (reverse = 0; reverse < runs.Length; reverse++)
                {
                    runs[reverse] = (CharSkipper)pending[reverse];
                    // With a false flag, sizes are measured the other way, from position forward
                    // to each run's offset.
                    sizes[reverse] = offsets[reverse] - position;
                }
            }

            if (flag)
            {
                // This matches when the first run was recorded exactly at lastSegmentEnd. Example:
                // lastSegmentEnd 10, offset 10 and position 15 give size 5 = 15 - 10. A
                // non-fraction run found there gets int.MaxValue instead.
                if (sizes[0] == position - this.lastSegmentEnd && runs[0].ndt() != FormatFlags.Fraction)
                {
                    sizes[0] = int.MaxValue;
                }
            }
            else
            {
                // The mirror case for a false flag: the last run's offset equals the current
                // fullText length.
                if (sizes[sizes.Length - 1] == this.fullText.Length - position && runs[sizes.Length - 1].ndt() != FormatFlags.Fraction)
                {
                    sizes[sizes.Length - 1] = int.MaxValue;
                }
            }

            this.segmentRuns.Add(runs);
            this.segmentSizes.Add(sizes);

            this.currentRuns.Clear();
            this.currentOffsets.lxx();
        }
        else
        {
            // Null entries keep segmentRuns and segmentSizes index-aligned with bidiState for
            // segments without runs.
            this.segmentRuns.Add(null);
            this.segmentSizes.Add(null);
        }

        if (this.tagMarks != null)
        {
            if (this.featureMarks == null)
            {
                this.featureMarks = new IndexList(4);
                // On first creation, the earlier segments are filled in through lxu(0,
                // segmentSizes.Count - 1) before this segment's entry is added.
                this.featureMarks.lxu(0, this.segmentSizes.Count - 1);
            }
            this.featureMarks.lxu(this.tagMarks.lxt());
        }

        // spanMarks records the element count of each segment. Once the list exists, segments
        // without elements add 0, and elementCount restarts for the next segment.
        if (this.elementCount > 0)
        {
            if (this.spanMarks == null)
            {
                this.spanMarks = new IndexList(this.currentOffsets.lxv());
                this.spanMarks.lxu(0, this.segmentSizes.Count - 1);
            }
            this.spanMarks.lxu(this.elementCount);
            this.elementCount = 0;
        }
        else if (this.spanMarks != null)
        {
            this.spanMarks.lxu(0);
        }

        // The next segment's first-run check in the flag branch compares against this value.
        this.lastSegmentEnd = this.fullText.Length;
    }

    internal StringBuilder GetPendingText()
    {
        return this.pendingText;
    }

    internal StringBuilder GetFullText()
    {
        return this.fullText;
    }

    /// <summary>
    /// 获取Text的长度
    /// </summary>
    internal int GetCommittedLength()
    {
        return this.committedLength;
    }

    internal CharSkipper[][] GetSegmentRuns()
    {
        // Returns null if no segment has closed yet. Segments stored as null stay null in the
        // result.
        if (this.segmentRuns.Count > 0)
        {
            CharSkipper[][] result = new CharSkipper[this.segmentRuns.Count][];
            for (int i = 0; i < result.Length; i++)
            {
                if (this.segmentRuns[i] != null)
                {
                    result[i] = (CharSkipper[])this.segmentRuns[i];
                }
            }
            return result;
        }
        return null;
    }

    internal int[][] GetSegmentSizes()
    {
        // Tests segmentRuns rather than segmentSizes, which is equivalent because both lists
        // always receive an entry together.
        if (this.segmentRuns.Count > 0)
        {
            int[][] result = new int[this.segmentSizes.Count][];
            for (int i = 0; i < result.Length; i++)
            {
                if (this.segmentSizes[i] != null)
                {
                    result[i] = (int[])this.segmentSizes[i];
                }
            }
            return result;
        }
        return null;
    }

    internal int[] GetStartMarks()
    {
        if (this.startMarks != null)
        {
            // Returns null if no segment ever created startMarks.
            return this.startMarks.lxu(true);
        }
        return null;
    }

    internal FlagSet2 GetBidiState()
    {
        // Returns null if no segment has closed, even though bidiState exists from construction.
        if (this.segmentRuns.Count > 0)
        {
            return this.bidiState.GetBits();
        }
        return null;
    }

    internal int[] GetTagMarks()
    {
        if (this.tagMarks != null)
        {
            return this.tagMarks.lxu(true);
        }
        return null;
    }

    internal int[] GetFeatureMarks()
    {
        if (this.featureMarks != null)
        {
            return this.featureMarks.lxu(true);
        }
        return null;
    }

    internal int[] GetSpanMarks()
    {
        if (this.spanMarks != null)
        {
            return this.spanMarks.lxu(true);
        }
        return null;
    }
}
