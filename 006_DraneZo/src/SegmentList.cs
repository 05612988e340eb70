/*
 * Keeps an ordered list of line segments and merges those that lie close together. AddSegment adds
 * each segment once by reference, records the smallest and largest sizes, and tells an optional
 * ChangeSink. MergeAdjacent repeatedly joins neighbouring same-colored segments whose positions
 * differ by at most half their summed tolerance. MergeNearby sorts this list and a crossing list,
 * groups runs lying within 3 units across the axis, and lets MergeGroup join those whose gap is
 * under twice ComputeSpacing. Sorting first flips each segment into a set direction, so
 * comparisons can use the start point.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class SegmentList : PointMarker
{
    private bool notifySink;

    private ChangeSink sink;

    private readonly List<LineSegment> segments;

    /// <summary>
    /// maxSize starts at -32768 and minSize at 32767, so the first added segment sets both bounds.
    /// </summary>
    private int maxSize = -32768;

    private int minSize = 32767;

    internal SegmentList()
    {
        this.segments = new List<LineSegment>();
    }

    internal SegmentList(ChangeSink changeSink)
    {
        this.segments = new List<LineSegment>();
        this.sink = changeSink;
        // The parameterless constructor leaves notification off, so AddSegment never touches the
        // unset sink.
        this.notifySink = true;
    }

    internal LineSegment this[int index]
    {
        get
        {
            return this.segments[index];
        }
        set
        {
            // Only the upper bound is checked here; List<T> itself rejects a negative index with
            // ArgumentOutOfRangeException.
            if (index >= this.GetCount())
            {
                throw new ArgumentException(StringTable5.Lookup(-844709266));
            }
            this.segments[index] = value;
        }
    }

    internal void MergeNearby(bool horizontal, SegmentList crossing)
    {
        this.AlignWith(horizontal, crossing);
        List<int> group = new List<int>();
        List<int> removed = new List<int>();
        // index also advances inside the do loop while consecutive segments stay close, so each
        // pass gathers one unbroken run into group and the for loop resumes after it. For
        // horizontal lines with start Y values of 10, 11.5, 13 and 20, indices 0 to 2 form one
        // group (each step is under 3) and index 3 stays alone.
        for (int index = 1; index < this.GetCount(); index++)
        {
            group.Clear();
            bool close;
            do
            {
                LineSegment previous = this[index - 1];
                LineSegment current = this[index];
                if (!horizontal)
                {
                    close = Math.Abs(previous.GetStart().X - current.GetStart().X) < 3f;
                }
                else
                {
                    close = Math.Abs(previous.GetStart().Y - current.GetStart().Y) < 3f;
                }
                if (close)
                {
                    if (!group.Contains(index - 1))
                    {
                        group.Add(index - 1);
                    }
                    if (!group.Contains(index))
                    {
                        group.Add(index);
                    }
                    index++;
                    if (index == this.GetCount())
                    {
                        break;
                    }
                }
            }
            while (close);
            // Also runs for an empty group, where MergeGroup does nothing.
            this.MergeGroup(horizontal, this, crossing, group, removed);
        }
        // Deletions wait until the end because removing during the scan would shift the indices
        // held in group and removed.
        removed.Sort(ArrayHelper.GetIndexComparer());
        for (int i = 0; i < removed.Count; i++)
        {
            this.segments.RemoveAt(removed[i]);
        }
    }

    internal void MergeGroup(bool horizontal, SegmentList list, SegmentList crossing, List<int> group, List<int> removed)
    {
        // Takes each segment's position along its axis, the left X for horizontal lines and the
        // top Y for vertical ones. It then compares neighbours in the order
        // ArrayHelper.GetSortedIndices returns.
        float[] positions = new float[group.Count];
        if (horizontal)
        {
            for (int i = 0; i < group.Count; i++)
            {
                positions[i] = list[group[i]].GetLeftPoint().X;
            }
        }
        else
        {
            for (int i = 0; i < group.Count; i++)
            {
                positions[i] = list[group[i]].GetTopPoint().Y;
            }
        }
        int[] order = ArrayHelper.GetSortedIndices(positions);
        int index = 1;
        while (index < group.Count)
        {
            bool merged;
            do
            {
                LineSegment first = list[group[order[index - 1]]];
                LineSegment second = list[group[order[index]]];
                float gap;
                if (!horizontal)
                {
                    // The gap runs from the second segment's start to the nearer of the first
                    // segment's start and end, measured along the line.
                    gap = Math.Min(Math.Abs(first.GetStart().Y - second.GetStart().Y), Math.Abs(first.GetEnd().Y - second.GetStart().Y));
                }
                else
                {
                    gap = Math.Min(Math.Abs(first.GetStart().X - second.GetStart().X), Math.Abs(first.GetEnd().X - second.GetStart().X));
                }
                // The colors must match and the gap must be below twice ComputeSpacing; with no
                // crossing list and tolerances of 1 and 1, the limit is 2 × 2 = 4.
                merged = ArrayHelper.ColorsEqual(first.GetLineColor(), second.GetLineColor()) && gap < 2f * this.ComputeSpacing(horizontal, first, second, crossing);
                if (merged)
                {
                    // The merged segment replaces the later one and the earlier index is queued
                    // for removal, so a chain of merges collects into the last segment of the
                    // chain.
                    list[group[order[index]]] = LineSegment.Merge(second, first);
                    removed.Add(group[order[index - 1]]);
                    index++;
                    if (index == group.Count)
                    {
                        break;
                    }
                }
            }
            while (merged);
            // After a failed pair, the next comparison pairs the second segment of that pair with
            // its successor.
            index++;
        }
    }

    internal void AlignWith(bool horizontal, SegmentList crossing)
    {
        // With no crossing list nothing is sorted here, and ComputeSpacing uses only the two
        // tolerances.
        if (crossing == null)
        {
            return;
        }
        // Horizontal segments are sorted by Y and the crossing segments by X, so each list is
        // ordered across its own lines.
        if (horizontal)
        {
            this.SortByY();
            crossing.SortByX();
            return;
        }
        this.SortByX();
        crossing.SortByY();
    }

    internal float ComputeSpacing(bool horizontal, LineSegment first, LineSegment second, SegmentList crossing)
    {
        float spacing = 0f;
        if (crossing == null)
        {
            return first.GetTolerance() + second.GetTolerance();
        }
        if (horizontal)
        {
            for (int i = 0; i < crossing.GetCount(); i++)
            {
                LineSegment segment = crossing[i];
                // Uses the tolerance of the first crossing segment whose start X lies between
                // first's right end and second's left end, each widened by that tolerance. With
                // first ending at X 10, second starting at X 14 and a crossing line at X 12 with
                // tolerance 1, 12 falls within [9, 15] and 1 is added.
                if (segment.GetStart().X <= second.GetLeftPoint().X + segment.GetTolerance() && segment.GetStart().X >= first.GetRightPoint().X - segment.GetTolerance())
                {
                    spacing = segment.GetTolerance();
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < crossing.GetCount(); i++)
            {
                LineSegment segment = crossing[i];
                if (segment.GetStart().Y <= second.GetTopPoint().Y + segment.GetTolerance() && segment.GetStart().Y >= first.GetBottomPoint().Y - segment.GetTolerance())
                {
                    spacing = segment.GetTolerance();
                    break;
                }
            }
        }
        // When no crossing segment is in range, the extra term stays 0.
        return spacing + first.GetTolerance() + second.GetTolerance();
    }

    internal void MergeAdjacent(bool horizontal)
    {
        // Sorting across the line direction puts lines that may merge next to each other.
        if (horizontal)
        {
            this.SortByY();
        }
        else
        {
            this.SortByX();
        }
        // The pass repeats until it makes no merge, because a merged segment can be wide enough to
        // reach another one.
        bool changed;
        do
        {
            List<int> removed = new List<int>();
            changed = false;
            // Scans from the end and compares each segment with the one before it; a merge is
            // written into index - 1, so the next step compares the merged segment with its
            // predecessor.
            for (int index = this.GetCount() - 1; index >= 1; index--)
            {
                bool merge = false;
                LineSegment current = this[index];
                LineSegment previous = this[index - 1];
                LineSegment merged = null;
                float offset = 0f;
                // With tolerances of 1.5 and 2.5 the sum is 4, so horizontal lines merge when
                // their start Y values differ by at most 2. For Y values of 10 and 11.5, the
                // merged line lies at Y 10.75, spans both X ranges and gets tolerance 2 + 1.5 =
                // 3.5.
                float tolerance = current.GetTolerance() + previous.GetTolerance();
                if (SegmentList.Overlaps(horizontal, current, previous, tolerance))
                {
                    if (horizontal)
                    {
                        if (ArrayHelper.ColorsEqual(current.GetLineColor(), previous.GetLineColor()) && current.GetStart().Y - previous.GetStart().Y <= tolerance / 2f)
                        {
                            merge = true;
                            offset = current.GetStart().Y - previous.GetStart().Y;
                            float y = previous.GetStart().Y + offset / 2f;
                            merged = new LineSegment(new PointF(Math.Min(current.GetLeftPoint().X, previous.GetLeftPoint().X), y), new PointF(Math.Max(current.GetRightPoint().X, previous.GetRightPoint().X), y));
                        }
                    }
                    else if (ArrayHelper.ColorsEqual(current.GetLineColor(), previous.GetLineColor()))
                    {
                        if (current.GetStart().X - previous.GetStart().X <= tolerance / 2f)
                        {
                            merge = true;
                            offset = current.GetStart().X - previous.GetStart().X;
                            float x = previous.GetStart().X + offset / 2f;
                            merged = new LineSegment(new PointF(x, Math.Min(current.GetTopPoint().Y, previous.GetTopPoint().Y)), new PointF(x, Math.Max(current.GetBottomPoint().Y, previous.GetBottomPoint().Y)));
                        }
                    }
                }
                if (merge)
                {
                    removed.Add(index);
                    merged.SetTolerance(tolerance / 2f + offset);
                    // The merged line keeps the smaller of the two sizes and the color of the
                    // current segment.
                    merged.SetSize(Math.Min(current.GetSize(), previous.GetSize()));
                    merged.SetLineColor(current.GetLineColor());
                    this[index - 1] = merged;
                    changed = true;
                }
            }
            // removed holds indices in descending order because the scan runs backwards, so each
            // RemoveAt leaves the indices still to remove in place.
            for (int i = 0; i < removed.Count; i++)
            {
                this.segments.RemoveAt(removed[i]);
            }
        }
        while (changed);
    }

    private static bool Overlaps(bool horizontal, LineSegment first, LineSegment second, float margin)
    {
        float low;
        float high;
        float start;
        float end;
        if (horizontal)
        {
            low = first.GetLeftPoint().X - margin;
            high = first.GetRightPoint().X + margin;
            start = second.GetLeftPoint().X;
            end = second.GetRightPoint().X;
        }
        else
        {
            low = first.GetTopPoint().Y - margin;
            high = first.GetBottomPoint().Y + margin;
            start = second.GetTopPoint().Y;
            end = second.GetBottomPoint().Y;
        }
        // Only the two endpoints of second are tested, against first's extent widened by margin at
        // both ends.
        return (start >= low && start <= high) || (end >= low && end <= high);
    }

    public override void Draw(Graphics graphics, PointF location)
    {
        int num = 0;
        while (num < this.GetCount())
        {
            // Each segment is drawn and labelled with its list index in a 3-point black font at
            // its top-left corner, shifted by location.
            this[num].Draw(graphics, location);
            using (Font font = new Font(StringTable5.Lookup(-844734844), 3f))
            using (SolidBrush brush = new SolidBrush(Color.Black))
            {
                graphics.DrawString(num.ToString(), font, brush, this[num].GetLeftPoint().X - location.X, this[num].GetTopPoint().Y - location.Y);
            }
            num++;
        }
    }

    internal void SortByX()
    {
        // Flips a segment that runs right to left, or a vertical one that runs bottom to top, so
        // its start is the left or upper end before the X sort.
        for (int i = 0; i < this.GetCount(); i++)
        {
            PointF start = this[i].GetStart();
            PointF end = this[i].GetEnd();
            if (start.X > end.X)
            {
                this[i].Swap();
            }
            else if (start.X == end.X && start.Y > end.Y)
            {
                this[i].Swap();
            }
        }
        this.segments.Sort(LineSegment.GetXOrderComparer());
    }

    internal void SortByY()
    {
        // Same as SortByX with the axes swapped: start becomes the upper end, or the left end of a
        // horizontal line.
        for (int i = 0; i < this.GetCount(); i++)
        {
            PointF start = this[i].GetStart();
            PointF end = this[i].GetEnd();
            if (start.Y > end.Y)
            {
                this[i].Swap();
            }
            else if (start.Y == end.Y && start.X > end.X)
            {
                this[i].Swap();
            }
        }
        this.segments.Sort(LineSegment.GetYOrderComparer());
    }

    internal void AddSegment(LineSegment segment)
    {
        if (segment == null)
        {
            return;
        }
        // Duplicates are found with == against each stored segment; a duplicate neither changes
        // the size bounds nor notifies the sink.
        if (!this.ContainsSegment(segment))
        {
            this.segments.Add(segment);
            this.minSize = Math.Min(this.minSize, segment.GetSize());
            this.maxSize = Math.Max(this.maxSize, segment.GetSize());
            if (this.notifySink)
            {
                this.sink.OnSegmentAdded(segment);
            }
        }
    }

    internal bool ContainsSegment(LineSegment segment)
    {
        bool found = false;
        for (int i = 0; i < this.GetCount(); i++)
        {
            if (this[i] == segment)
            {
                found = true;
                break;
            }
        }
        return found;
    }

    internal bool RemoveSegment(LineSegment segment)
    {
        bool removed = false;
        // Scans from the end and removes only the last matching occurrence.
        for (int i = this.GetCount() - 1; i >= 0; i--)
        {
            if (this[i] == segment)
            {
                this.segments.RemoveAt(i);
                removed = true;
                break;
            }
        }
        return removed;
    }

    /// <summary>
    /// Returns true if at least one of other's segments was found and removed here.
    /// </summary>
    internal bool RemoveSegmentsOf(SegmentList other)
    {
        bool removed = false;
        int i = 0;
        while (i < other.GetCount())
        {
            removed |= this.RemoveSegment(other[i]);
            i++;
        }
        return removed;
    }

    internal int GetCount()
    {
        return this.segments.Count;
    }
}
