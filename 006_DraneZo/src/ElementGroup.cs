/*
 * Keeps PathNode2 elements in lines inside a LabelArranger and presents them as one PathNode2
 * whose offset, rotation, location, density and flags come from its members. Adding, removing or
 * pruning members marks these values dirty, and the next getter recomputes them through
 * UpdateMetrics. The group is its own enumerator: GetEnumerator resets and returns the same
 * object, which yields GridCursor (row, column) positions from the arranger's position, so spatial
 * queries save and restore that position around their loops. On top of this sit rectangle
 * selection, row-to-row and within-row neighbor searches bounded by vertical and horizontal gap
 * limits, and static helpers that combine values over any sequence of cursors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;

/// <summary>
/// A composite node: it is a PathNode2 itself and also the ChainEnumerator and IEnumerator over its
/// own members, so one enumeration state is shared by every caller of the same instance.
/// </summary>
internal class ElementGroup : PathNode2, ChainEnumerator
{
    /// <summary>
    /// Cached combined context flags; ReleaseChain sets them to None and UpdateMetrics fills them
    /// from the members.
    /// </summary>
    private ElementFlags2 flags;

    /// <summary>
    /// Cached mean of the members' offsets, written by ComputeMetrics as its center output.
    /// </summary>
    private PointF offset;

    /// <summary>
    /// Cached mean rotation of the members.
    /// </summary>
    private float rotation;

    /// <summary>
    /// Cached location of the first element of the first line; SetLocation can overwrite it until
    /// the next recompute.
    /// </summary>
    private PointF location;

    /// <summary>
    /// Receives the density output of ComputeMetrics (weighted member area divided by the group's
    /// bounds area), and GetOpacity returns it.
    /// </summary>
    private float opacity;

    /// <summary>
    /// Reused by every GetSelection call, so a selection returned earlier is emptied and refilled
    /// by the next call.
    /// </summary>
    protected SortedItems cachedSelection;

    /// <summary>
    /// Starts true so that the first getter call computes the cached metrics; ReleaseChain and
    /// PruneEmptyGroups set it back to true.
    /// </summary>
    private bool isDirty = true;

    /// <summary>
    /// Holds the members by line and also the current enumeration position that MoveNext, Current
    /// and SavePosition/RestorePosition work on.
    /// </summary>
    protected readonly LabelArranger elements = new LabelArranger();

    protected static readonly int NoIndex = -1;

    internal ElementGroup()
    {
    }

    /// <summary>
    /// Adds the items one at a time through AddElement, so each one gets this group as its next
    /// link and the chain is released once per item.
    /// </summary>
    internal ElementGroup(List<PathNode2> items)
    {
        foreach (PathNode2 item in items)
        {
            AddElement(item);
        }
    }

    internal virtual bool AddElement(PathNode2 element)
    {
        // After inserting, the element is linked back to this group, and ReleaseChain marks the
        // cached metrics dirty so the next getter sees the new member. The method always returns
        // true.
        elements.InsertItem(element);
        element.SetNext(this);
        ReleaseChain();
        return true;
    }

    internal void AddFromGroup(ElementGroup group)
    {
        // The foreach resets the source group's shared enumerator. Elements are linked to this
        // group, but this method does not remove them from the source.
        foreach (GridCursor cursor in group)
        {
            AddElement(cursor.GetCurrent());
        }
    }

    /// <summary>
    /// Flattens lines in order, line by line then column by column; elements marked removed are
    /// included, unlike GetSelection.
    /// </summary>
    internal List<PathNode2> ToElementList()
    {
        List<PathNode2> list = new List<PathNode2>();
        for (int i = 0; i < elements.GetLineCount(); i++)
        {
            for (int j = 0; j < elements[i].Count; j++)
            {
                list.Add(elements[i][j]);
            }
        }
        return list;
    }

    internal override void ReleaseChain()
    {
        // Clearing flags and setting isDirty makes every cached getter recompute before returning.
        flags = ElementFlags2.None;
        isDirty = true;
        base.ReleaseChain();
    }

    internal override void ApplyStyle(SizedItem target)
    {
        // GetLocation may trigger UpdateMetrics when the group is dirty; the marker is a line two
        // units long running right from the group location.
        PointF start = GetLocation();
        PointF end = new PointF(start.X + 2f, GetLocation().Y);
        GraphicsPath2 marker = GraphicsPath2.FromLine(GetLocation(), end);
        marker.SetFillPaint(new StrokeStyle5(ColorValue9.Highlight));
        target.AddElement(marker);
        // Each member then styles itself into the same target, so nested groups draw their own
        // markers as well.
        foreach (GridCursor item in this)
        {
            item.GetCurrent().ApplyStyle(target);
        }
    }

    internal SortedItems GetSelection(SortKey sortKey, bool descending)
    {
        // The first call creates the instance; later calls clear it and apply the new key and
        // direction before refilling it.
        if (cachedSelection == null)
        {
            cachedSelection = new SortedItems(sortKey, descending);
        }
        else
        {
            cachedSelection.ClearAll();
            cachedSelection.EnsureSorted(sortKey, descending);
        }
        for (int i = 0; i < RowCount(); i++)
        {
            for (int j = 0; j < elements[i].Count; j++)
            {
                // Removed elements are skipped, so only live positions get cursors.
                if (!elements[i][j].IsRemoved())
                {
                    GridCursor cursor = new GridCursor(i, j, elements);
                    cachedSelection.Append(cursor);
                }
            }
        }
        // Sorting again after appending orders the cursors just added.
        cachedSelection.EnsureSorted(sortKey, descending);
        return cachedSelection;
    }

    internal virtual void AddElements(List<PathNode2> items)
    {
        // Batch version of AddElement: every item is linked back to this group, but the chain is
        // released only once at the end.
        elements.InsertItems(items);
        foreach (PathNode2 item in items)
        {
            item.SetNext(this);
        }
        ReleaseChain();
    }

    internal bool ContainsLabel()
    {
        bool result = false;
        // Checks only direct members, not elements inside nested groups, and resets this group's
        // shared enumerator.
        foreach (GridCursor item in this)
        {
            PathNode2 element = item.GetCurrent();
            if (element is ShapeSequence)
            {
                result = true;
                break;
            }
        }
        return result;
    }

    internal void RemoveElement(PathNode2 element)
    {
        // Releasing the chain marks the cached metrics dirty after the removal.
        elements.RemoveItem(element);
        ReleaseChain();
    }

    void ChainEnumerator.ResetEnumerator()
    {
        Reset();
    }

    public override void Reset()
    {
        elements.ResetPosition();
    }

    bool ChainEnumerator.NextLine()
    {
        // Moves the arranger to the next line; used by ChainEnumerator callers that walk line by
        // line.
        return elements.MoveToNextLine();
    }

    bool ChainEnumerator.NextItem()
    {
        return elements.AdvanceItem();
    }

    public override bool MoveNext()
    {
        // Tries the next item in the current line; when that line is used up, moves to later lines
        // until one yields an item, so empty lines are skipped. Returns false once no line
        // remains.
        bool moved = elements.AdvanceItem();
        while (!moved && elements.MoveToNextLine())
        {
            moved = elements.AdvanceItem();
        }
        return moved;
    }

    internal ChainEnumerator GetCursor()
    {
        ((ChainEnumerator)this).ResetEnumerator();
        return this;
    }

    public override IEnumerator<GridCursor> GetEnumerator()
    {
        ((IEnumerator)this).Reset();
        return this;
    }

    internal bool CanAdvance()
    {
        return elements.RemoveTemporaryItems();
    }

    internal SortedItems SelectIntersecting(RectangleF area)
    {
        // Same-line filtering is on by default.
        return SelectIntersecting(area, true);
    }

    internal RegionLayout SelectToCollection(RectangleF area)
    {
        // Non-strict selection with threshold 2: an element is taken when its overlap with the
        // area is more than 2 units wide or tall, for example an overlap of 1.5 by 3.
        SortedItems selection = SelectNear(area, 2f, false);
        RegionLayout layout = new RegionLayout();
        using (IEnumerator<GridCursor> enumerator = selection.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                GridCursor current = enumerator.Current;
                // Each selected element is moved into the new layout and its slot here is cleared
                // through the cursor.
                layout.AddElement(current.GetCurrent());
                current.ClearCurrent();
            }
        }
        // Clearing slots can leave nested groups empty, so they are pruned and dead items are
        // removed before returning.
        PruneEmptyGroups();
        return layout;
    }

    internal SortedItems SelectIntersecting(RectangleF area, bool sameLine)
    {
        // An empty area returns null rather than an empty selection, so callers must check for
        // null.
        if (area.IsEmpty)
        {
            return null;
        }
        SortedItems result = new SortedItems();
        // The foreach below resets the shared enumerator, so the caller's position is saved here
        // and restored after the loop.
        elements.SavePosition();
        foreach (GridCursor item in this)
        {
            GridCursor cursor = item;
            if (RectangleF.Intersect(cursor.GetCurrent().GetBounds2(), area).IsEmpty)
            {
                continue;
            }
            // With sameLine false, any intersecting element is taken; otherwise the element's
            // bounds must also pass LayoutMath.IsSameLineRect against the area.
            if (!sameLine || LayoutMath.IsSameLineRect(cursor.GetCurrent().GetBounds2(), area))
            {
                result.Append(cursor);
            }
        }
        elements.RestorePosition();
        return result;
    }

    internal SortedItems SelectNear(RectangleF area, float threshold)
    {
        // Strict matching is the default.
        return SelectNear(area, threshold, true);
    }

    internal SortedItems SelectNested(RectangleF area, float threshold)
    {
        SortedItems result = new SortedItems();
        foreach (GridCursor item in SelectNear(area, threshold))
        {
            GridCursor cursor = item;
            // A nested group found near the area is replaced by the elements it finds recursively
            // with the same area and threshold, so the result holds leaf cursors from any depth.
            if (cursor.GetCurrent() is ElementGroup)
            {
                result.TryAdd(((ElementGroup)cursor.GetCurrent()).SelectNested(area, threshold));
            }
            else
            {
                result.Append(cursor);
            }
        }
        return result;
    }

    internal SortedItems SelectNear(RectangleF area, float threshold, bool strict)
    {
        // An empty area returns null.
        if (area.IsEmpty)
        {
            return null;
        }
        SortedItems result = new SortedItems();
        elements.SavePosition();
        foreach (GridCursor item in this)
        {
            GridCursor cursor = item;
            RectangleF overlap = RectangleF.Intersect(cursor.GetCurrent().GetBounds2(), area);
            if (overlap.IsEmpty)
            {
                continue;
            }
            // Strict mode uses the relative tests in IsSignificantOverlap; non-strict mode uses
            // the absolute width or height test in ExceedsSize.
            if ((strict && IsSignificantOverlap(cursor, threshold, overlap, area)) || (!strict && ExceedsSize(threshold, overlap)))
            {
                result.Append(cursor);
            }
        }
        elements.RestorePosition();
        return result;
    }

    private static bool IsSignificantOverlap(GridCursor cursor, float threshold, RectangleF overlap, RectangleF area)
    {
        // First test: the overlap's share of the area. If LayoutMath.Area gives 60 for the overlap
        // and 100 for the area, the share is 0.6, which passes a threshold of 0.5.
        if (LayoutMath.Area(overlap) / LayoutMath.Area(area) > threshold)
        {
            return true;
        }
        RectangleF bounds = cursor.GetCurrent().GetBounds2();
        // Second and third tests: a horizontal overlap ratio of exactly 1 combined with a vertical
        // ratio above the threshold, checked with the element and area arguments in both orders.
        if (LayoutMath.HorizontalOverlapRatio(bounds, area) == 1f && LayoutMath.VerticalOverlapRatio(bounds, area) > threshold)
        {
            return true;
        }
        return LayoutMath.HorizontalOverlapRatio(area, bounds) == 1f && LayoutMath.VerticalOverlapRatio(area, bounds) > threshold;
    }

    private static bool ExceedsSize(float threshold, RectangleF overlap)
    {
        // Either dimension is enough; an overlap of 1.5 by 3 with threshold 2 passes because its
        // height is 3.
        return overlap.Width > threshold || overlap.Height > threshold;
    }

    internal SortedItems FindPreviousRow(GridCursor cursor, float maxVerticalGap, float maxHorizontalGap)
    {
        // Walks backward and stops at the first row that yields matches; rows beyond the vertical
        // gap are stepped over and the walk goes on toward row 0.
        return FindInDirection(cursor.GetRowIndex(), cursor.GetColumnIndex(), maxVerticalGap, maxHorizontalGap, false, true);
    }

    internal SortedItems FindPreviousRowAll(GridCursor cursor, float maxVerticalGap, float maxHorizontalGap)
    {
        // Like FindPreviousRow, but the backward walk also stops at the first non-empty row that
        // is too far away vertically.
        return FindInDirection(cursor.GetRowIndex(), cursor.GetColumnIndex(), maxVerticalGap, maxHorizontalGap, false, true, true);
    }

    internal bool HasNeighborBefore(int row, float maxVerticalGap, float maxHorizontalGap)
    {
        return HasNeighbor(row, maxVerticalGap, maxHorizontalGap, false, true, true);
    }

    internal SortedItems FindNextRowAll(GridCursor cursor, float maxVerticalGap, float maxHorizontalGap)
    {
        // Forward walks already stop at a too-distant row, so this call takes the same path as
        // FindNextRow.
        return FindInDirection(cursor.GetRowIndex(), cursor.GetColumnIndex(), maxVerticalGap, maxHorizontalGap, true, true, true);
    }

    internal bool HasNeighborAfter(int row, float maxVerticalGap, float maxHorizontalGap)
    {
        return HasNeighbor(row, maxVerticalGap, maxHorizontalGap, true, true, true);
    }

    internal SortedItems FindNextRow(GridCursor cursor, float maxVerticalGap, float maxHorizontalGap)
    {
        return FindInDirection(cursor.GetRowIndex(), cursor.GetColumnIndex(), maxVerticalGap, maxHorizontalGap, true, true);
    }

    internal SortedItems ExtendNextInRow(GridCursor cursor, float maxVerticalGap, float maxHorizontalGap)
    {
        // Collects matches from each following row until a row is too far away, then adds the
        // nearby elements of the cursor's own row, skipping the cursor's own column.
        SortedItems result = FindInDirection(cursor.GetRowIndex(), cursor.GetColumnIndex(), maxVerticalGap, maxHorizontalGap, true, false);
        foreach (int index in FindNearbyIndices(cursor.GetCurrent(), this[cursor.GetRowIndex()], maxHorizontalGap, maxVerticalGap))
        {
            if (index != cursor.GetColumnIndex())
            {
                result.InsertFirst(new GridCursor(cursor.GetRowIndex(), index, elements));
            }
        }
        return result;
    }

    internal SortedItems ExtendPrevious(GridCursor cursor, float maxVerticalGap, float maxHorizontalGap)
    {
        // Backward and without stopOnGap, so the walk continues through too-distant rows to row 0;
        // nearby elements of the cursor's own row, except the cursor itself, are added to the
        // front.
        SortedItems result = FindInDirection(cursor.GetRowIndex(), cursor.GetColumnIndex(), maxVerticalGap, maxHorizontalGap, false, false);
        foreach (int index in FindNearbyIndices(cursor.GetCurrent(), this[cursor.GetRowIndex()], maxHorizontalGap, maxVerticalGap))
        {
            if (index != cursor.GetColumnIndex())
            {
                result.InsertFirst(new GridCursor(cursor.GetRowIndex(), index, elements));
            }
        }
        return result;
    }

    internal SortedItems FindNearestRight(GridCursor cursor, float maxVerticalGap, float maxHorizontalGap)
    {
        // A null cursor gives null, not an empty selection.
        if (cursor == null)
        {
            return null;
        }
        // Passes forward true and stopAtFirst false, so every matching element in every row is
        // collected.
        return FindAdjacent(cursor.GetRowIndex(), cursor.GetColumnIndex(), maxVerticalGap, maxHorizontalGap, true, false);
    }

    internal SortedItems FindNearestLeft(GridCursor cursor, float maxVerticalGap, float maxHorizontalGap)
    {
        if (cursor == null)
        {
            return null;
        }
        // Same search with forward false; in FindAdjacent this means candidates must start at or
        // to the right of the origin's left edge.
        return FindAdjacent(cursor.GetRowIndex(), cursor.GetColumnIndex(), maxVerticalGap, maxHorizontalGap, false, false);
    }

    internal virtual bool PruneEmptyGroups()
    {
        // Nested groups are pruned bottom-up first, so a group that only held empty groups is
        // itself counted as empty and cleared.
        foreach (GridCursor item in this)
        {
            GridCursor cursor = item;
            if (!(cursor.GetCurrent() is ElementGroup))
            {
                continue;
            }
            ElementGroup group = (ElementGroup)cursor.GetCurrent();
            group.PruneEmptyGroups();
            if (group.CountElements() == 0)
            {
                cursor.ClearCurrent();
            }
        }
        // The base chain state is released here, and the cached metrics are marked dirty because
        // pruning changes membership.
        isDirty = true;
        base.ReleaseChain();
        // Dead items, including the slots cleared above, are removed from the arranger, and its
        // result is returned.
        return elements.RemoveDeadItems();
    }

    internal GridCursor ElementAt(int row, int column)
    {
        // No range check is done here; the cursor is only built from the indices.
        return new GridCursor(row, column, elements);
    }

    internal void ResetRows()
    {
        // Does not release the chain, so cached metrics keep their old values until something
        // marks the group dirty.
        elements.ClearLines();
    }

    internal bool IsEmptyGroup()
    {
        for (int i = 0; i < elements.GetLineCount(); i++)
        {
            // A group with no lines, or only empty lines, counts as empty.
            if (this[i].GetCount() != 0)
            {
                return false;
            }
        }
        return true;
    }

    internal void DetachElement(PathNode2 element)
    {
        // Grows this group's bounds to include the element; a child calls this from Detach.
        elements.ExpandBounds(element);
    }

    internal void Detach()
    {
        // Recomputes this group's bounds from its members and then widens the immediate parent's
        // bounds with them; the parent does not pass the change further up. The next link is cast
        // to ElementGroup.
        elements.RecalculateBounds();
        if (GetNext() != null)
        {
            ((ElementGroup)GetNext()).DetachElement(this);
        }
    }

    internal static ElementFlags2 CommonFlags(IEnumerable<GridCursor> items)
    {
        ElementFlags2 result = ElementFlags2.None;
        bool first = true;
        foreach (GridCursor item in items)
        {
            // The first item's context becomes the reference; any later item with a different
            // context turns the result into Mixed. No items gives None.
            if (first)
            {
                result = item.GetCurrent().GetContext();
                first = false;
            }
            if (result != item.GetCurrent().GetContext())
            {
                result = ElementFlags2.Mixed;
                break;
            }
        }
        return result;
    }

    internal static PointF AveragePosition(IEnumerable<GridCursor> items)
    {
        float sumX = 0f;
        float sumY = 0f;
        float count = 0f;
        foreach (GridCursor item in items)
        {
            PathNode2 element = item.GetCurrent();
            sumX += element.GetOffset().X;
            sumY += element.GetOffset().Y;
            count += 1f;
        }
        // With no items, count stays 0, so both coordinates become NaN through float division by
        // zero.
        return new PointF(sumX / count, sumY / count);
    }

    /// <summary>
    /// Derives a group's metrics in one pass: mean offset as center, mean rotation, a density, and
    /// ORed context flags. ShapeElement3 members add their full bounds area and others add area
    /// times opacity; for example a 4 by 2 ShapeElement3 (8) plus a 2 by 2 element at opacity 0.5
    /// (2) over an area of 20 gives density 0.5.
    /// </summary>
    internal static void ComputeMetrics(IEnumerable<GridCursor> items, float area, out PointF center, out float averageRotation, out float density, out ElementFlags2 combinedFlags)
    {
        averageRotation = 0f;
        combinedFlags = ElementFlags2.None;
        int count = 0;
        float weightedArea = 0f;
        float sumX = 0f;
        float sumY = 0f;
        foreach (GridCursor item in items)
        {
            PathNode2 element = item.GetCurrent();
            sumX += element.GetOffset().X;
            sumY += element.GetOffset().Y;
            averageRotation += element.GetRotation();
            if (element is ShapeElement3)
            {
                weightedArea += element.GetBounds2().Width * element.GetBounds2().Height;
            }
            else
            {
                weightedArea += element.GetOpacity() * element.GetBounds2().Width * element.GetBounds2().Height;
            }
            combinedFlags |= item.GetCurrent().GetContext();
            count++;
        }
        // The ORed flags are passed through ResolveMixed once for each of the three style bits;
        // each call may replace the whole value with Mixed.
        combinedFlags = ResolveMixed(combinedFlags, ElementFlags2.Bold);
        combinedFlags = ResolveMixed(combinedFlags, ElementFlags2.Underline);
        combinedFlags = ResolveMixed(combinedFlags, ElementFlags2.Italic);
        // A zero area gives density 0 instead of dividing by zero; an empty item sequence still
        // leaves center and rotation as NaN.
        density = ((area != 0f) ? (weightedArea / area) : 0f);
        center = new PointF(sumX / (float)count, sumY / (float)count);
        averageRotation /= count;
    }

    private static ElementFlags2 ResolveMixed(ElementFlags2 value, ElementFlags2 flag)
    {
        // The test masks with the flag that is passed, so each of the three calls in
        // ComputeMetrics examines its own bit.
        if ((value & flag) == flag && (value ^ flag) != flag)
        {
            value = ElementFlags2.Mixed;
        }
        return value;
    }

    /// <summary>
    /// Averages the members' GetRotation values; with no items the result is NaN.
    /// </summary>
    internal static float AverageWeight(IEnumerable<GridCursor> items)
    {
        float sum = 0f;
        int count = 0;
        foreach (GridCursor item in items)
        {
            PathNode2 element = item.GetCurrent();
            sum += element.GetRotation();
            count++;
        }
        return sum / count;
    }

    /// <summary>
    /// Uses the same weighting as ComputeMetrics, but divides by width times height; for example a
    /// weighted area of 10 over a 4 by 5 box gives 0.5.
    /// </summary>
    internal static float ComputeDensity(IEnumerable<GridCursor> items, float width, float height)
    {
        float weightedArea = 0f;
        foreach (GridCursor item in items)
        {
            PathNode2 element = item.GetCurrent();
            if (element is ShapeElement3)
            {
                weightedArea += element.GetBounds2().Width * element.GetBounds2().Height;
            }
            else
            {
                weightedArea += element.GetOpacity() * element.GetBounds2().Width * element.GetBounds2().Height;
            }
        }
        // A zero-sized box returns 0 instead of dividing by zero.
        if (width * height == 0f)
        {
            return 0f;
        }
        return weightedArea / (width * height);
    }

    /// <summary>
    /// Scans every row for elements next to the origin at (row, column) along the horizontal
    /// direction. A candidate must pass the forward or backward edge rule, be vertically
    /// overlapping or within maxVerticalGap, and be horizontally near by a style-based or absolute
    /// gap. With stopAtFirst, the first match ends the whole search.
    /// </summary>
    private SortedItems FindAdjacent(int row, int column, float maxVerticalGap, float maxHorizontalGap, bool forward, bool stopAtFirst)
    {
        PathNode2 origin = this[row][column];
        SortedItems result = new SortedItems();
        bool found = false;
        for (int i = 0; i < RowCount(); i++)
        {
            List<PathNode2> line = elements[i];
            // Empty rows are never scanned.
            bool scanning = line.Count != 0;
            // For rows with more than 10 elements, the vertical band of the live members is
            // computed first, and the row is scanned only if the origin overlaps that band or lies
            // within maxVerticalGap of it. Shorter rows are always scanned.
            if (line.Count > 10)
            {
                float top = float.MaxValue;
                float bottom = float.MinValue;
                float maxRotation = float.MinValue;
                for (int j = 0; j < line.Count; j++)
                {
                    PathNode2 member = line[j];
                    if (!member.IsRemoved())
                    {
                        if (top > member.GetBounds2().Top)
                        {
                            top = member.GetBounds2().Top;
                        }
                        if (bottom < member.GetBounds2().Bottom)
                        {
                            bottom = member.GetBounds2().Bottom;
                        }
                        if (maxRotation < member.GetRotation())
                        {
                            maxRotation = member.GetRotation();
                        }
                    }
                }
                // Only the top and height of this rectangle matter for the vertical checks; its x
                // and width are fixed placeholders.
                RectangleF lineArea = new RectangleF(0f, top, 1f, bottom - top);
                scanning = LayoutMath.VerticalOverlapRatio(origin.GetBounds2(), lineArea) > 0f || LayoutMath.VerticalGapToRect(origin, lineArea, maxRotation) <= maxVerticalGap;
            }
            int index = 0;
            while (scanning)
            {
                // The origin's own position is stepped over; if it is the last element, scanning
                // ends.
                if (row == i && column == index)
                {
                    scanning = scanning && index + 1 < elements[i].Count;
                    index++;
                    continue;
                }
                PathNode2 candidate = line[index];
                if (!candidate.IsRemoved())
                {
                    // With forward true, the row scan ends at the first live candidate whose right
                    // edge lies beyond the origin's right edge; with forward false this never ends
                    // the scan.
                    scanning = !forward || candidate.GetBounds2().Right <= origin.GetBounds2().Right;
                    if (scanning && (forward || candidate.GetBounds2().Left >= origin.GetBounds2().Left) && (LayoutMath.HasVerticalOverlap(origin, candidate) || LayoutMath.VerticalGapBetween(origin, candidate) <= maxVerticalGap))
                    {
                        bool isNear;
                        // When either element is a ShapeElement3, the horizontal gap ratio is
                        // compared with the space width of that element's style, with the origin
                        // checked first; otherwise overlap or an absolute gap below
                        // maxHorizontalGap is enough.
                        if (origin is ShapeElement3)
                        {
                            isNear = LayoutMath.HorizontalGapRatio(origin.GetBounds2(), candidate.GetBounds2(), 1.0) < LayoutMath.GetSpaceWidth(((ShapeElement3)origin).GetStyle());
                        }
                        else if (candidate is ShapeElement3)
                        {
                            isNear = LayoutMath.HorizontalGapRatio(origin.GetBounds2(), candidate.GetBounds2(), 1.0) < LayoutMath.GetSpaceWidth(((ShapeElement3)candidate).GetStyle());
                        }
                        else
                        {
                            isNear = LayoutMath.HasHorizontalOverlap(origin, candidate) || LayoutMath.HorizontalGapBetween(origin, candidate) < maxHorizontalGap;
                        }
                        if (isNear)
                        {
                            result.Append(new GridCursor(i, index, elements));
                            found = true;
                            if (stopAtFirst)
                            {
                                break;
                            }
                        }
                    }
                }
                scanning = scanning && index + 1 < elements[i].Count;
                index++;
            }
            // Ends the outer row loop as well once a match was found in stopAtFirst mode.
            if (found && stopAtFirst)
            {
                break;
            }
        }
        return result;
    }

    internal SortedItems FindInDirection(int row, int column, float maxVerticalGap, float maxHorizontalGap, bool forward, bool stopAtFirst)
    {
        // Public form with stopOnGap off.
        return FindInDirection(row, column, maxVerticalGap, maxHorizontalGap, forward, stopAtFirst, false);
    }

    /// <summary>
    /// Walks rows one at a time from the origin's row, skipping empty rows or rows with empty
    /// bounds. A row that overlaps the origin row, or lies within maxVerticalGap of it, adds every
    /// nearby index. A row that is too far ends a forward walk, and a backward walk only when
    /// stopOnGap is set. Example: forward from row 2, with row 3 empty and row 4 five units away
    /// against a limit of 3, the result is empty.
    /// </summary>
    private SortedItems FindInDirection(int row, int column, float maxVerticalGap, float maxHorizontalGap, bool forward, bool stopAtFirst, bool stopOnGap)
    {
        SortedItems result = new SortedItems();
        PathNode2 origin = this[row][column];
        int current = row;
        PathSegmentList originRow = this[row];
        bool proceed;
        do
        {
            proceed = true;
            current = (forward ? (current + 1) : (current - 1));
            if ((forward && current < RowCount()) || (!forward && current >= 0))
            {
                PathSegmentList candidateRow = this[current];
                if (candidateRow.GetCount() != 0 && !candidateRow.GetBounds2().IsEmpty)
                {
                    if (LayoutMath.VerticalGapBetween(originRow, candidateRow) <= maxVerticalGap || LayoutMath.HasVerticalOverlap(originRow, candidateRow))
                    {
                        List<int> indices = FindNearbyIndices(origin, candidateRow, maxHorizontalGap, maxVerticalGap);
                        if (indices.Count != 0)
                        {
                            foreach (int index in indices)
                            {
                                result.Append(new GridCursor(current, index, elements));
                            }
                            // Only a row that yields at least one index stops the walk in
                            // stopAtFirst mode; reachable rows without matches let it continue.
                            if (stopAtFirst)
                            {
                                proceed = false;
                            }
                        }
                    }
                    else if (forward | stopOnGap)
                    {
                        proceed = false;
                    }
                }
            }
            else
            {
                proceed = false;
            }
        }
        while (proceed);
        return result;
    }

    /// <summary>
    /// Uses the same row walk as FindInDirection but returns true at the first reachable non-empty
    /// row, without checking whether any element in it is horizontally near.
    /// </summary>
    private bool HasNeighbor(int row, float maxVerticalGap, float maxHorizontalGap, bool forward, bool stopAtFirst, bool stopOnGap)
    {
        int current = row;
        PathSegmentList originRow = this[row];
        bool proceed;
        do
        {
            proceed = true;
            current = (forward ? (current + 1) : (current - 1));
            if ((forward && current < RowCount()) || (!forward && current >= 0))
            {
                PathSegmentList candidateRow = this[current];
                if (candidateRow.GetCount() != 0 && !candidateRow.GetBounds2().IsEmpty)
                {
                    if (LayoutMath.VerticalGapBetween(originRow, candidateRow) <= maxVerticalGap || LayoutMath.HasVerticalOverlap(originRow, candidateRow))
                    {
                        return true;
                    }
                    if (forward | stopOnGap)
                    {
                        proceed = false;
                    }
                }
            }
            else
            {
                proceed = false;
            }
        }
        while (proceed);
        return false;
    }

    /// <summary>
    /// Returns the positions in row whose live elements lie strictly within maxVerticalGap of
    /// origin and either overlap it horizontally or lie within maxHorizontalGap of it. The origin's
    /// own index is included when row is the origin's row.
    /// </summary>
    private static List<int> FindNearbyIndices(PathNode2 origin, PathSegmentList row, float maxHorizontalGap, float maxVerticalGap)
    {
        List<int> list = new List<int>();
        for (int i = 0; i < row.GetCount(); i++)
        {
            PathNode2 candidate = row[i];
            if (!candidate.IsRemoved() && LayoutMath.VerticalGapBetween(origin, candidate) < maxVerticalGap && (LayoutMath.HasHorizontalOverlap(origin, candidate) || LayoutMath.HorizontalGapBetween(origin, candidate) < maxHorizontalGap))
            {
                list.Add(i);
            }
        }
        return list;
    }

    private void UpdateMetrics()
    {
        // Cleared first, so any getter reached again during the recomputation returns the fields
        // instead of starting another update.
        isDirty = false;
        if (!IsEmptyGroup())
        {
            // ComputeMetrics enumerates this group, which resets the shared position, so the
            // position is saved and restored around it.
            elements.SavePosition();
            Detach();
            // Detach has just recomputed the bounds, so the area passed in is the current bounds
            // width times height.
            ComputeMetrics(this, elements.GetBounds().Width * elements.GetBounds().Height, out offset, out rotation, out opacity, out flags);
            UpdateLocation();
            elements.RestorePosition();
        }
        else
        {
            // An empty group gets zeroed metrics, and no exception is thrown here.
            offset = default(PointF);
            rotation = 0f;
            location = default(PointF);
            opacity = 0f;
            flags = ElementFlags2.None;
        }
    }

    private void UpdateLocation()
    {
        // Requires the first line to hold an element; a group whose first line is empty while
        // later lines are not still reaches this throw from UpdateMetrics.
        if (elements.GetLineCount() == 0 || elements[0].Count == 0)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580687475));
        }
        location = elements[0][0].GetLocation();
    }

    internal int RowCount()
    {
        return elements.GetLineCount();
    }

    [IndexerName("Row")]
    internal PathSegmentList this[int row]
    {
        get
        {
            // Each get wraps the line in a new PathSegmentList object.
            return new PathSegmentList(elements[row]);
        }
        set
        {
            // The setter replaces the line's contents but does not mark the cached metrics dirty.
            elements[row] = value.ToElementList();
        }
    }

    internal override RectangleF GetBounds2()
    {
        // Same lazy pattern as the other getters: recompute when dirty, then read the bounds the
        // arranger holds.
        if (isDirty)
        {
            UpdateMetrics();
        }
        return elements.GetBounds();
    }

    internal override string GetLabel()
    {
        // Joins member labels line by line and ends each line, including the last and any empty
        // line, with a newline; removed elements are included.
        StringBuilder stringBuilder = new StringBuilder();
        for (int i = 0; i < elements.GetLineCount(); i++)
        {
            foreach (PathNode2 item in elements[i])
            {
                stringBuilder.Append(item.GetLabel());
            }
            stringBuilder.Append('\n');
        }
        return stringBuilder.ToString();
    }

    internal override void Refresh()
    {
        for (int i = 0; i < elements.GetLineCount(); i++)
        {
            foreach (PathNode2 item in elements[i])
            {
                item.Refresh();
            }
        }
        // After refreshing the members, writes one of two messages to the console, depending on
        // whether this instance is a TextLineLayout3.
        Console.Out.WriteLine((this is TextLineLayout3) ? StringDecoder2.GetString(1580687583) : StringDecoder2.GetString(1580687563));
    }

    internal override PointF GetOffset()
    {
        // Returns the mean member offset computed by ComputeMetrics.
        if (isDirty)
        {
            UpdateMetrics();
        }
        return offset;
    }

    internal override float GetRotation()
    {
        if (isDirty)
        {
            UpdateMetrics();
        }
        return rotation;
    }

    internal override PointF GetLocation()
    {
        if (isDirty)
        {
            UpdateMetrics();
        }
        return location;
    }

    internal override void SetLocation(PointF value)
    {
        // Does not touch isDirty, so if the group is already dirty the next getter replaces this
        // value with the first element's location.
        location = value;
    }

    internal override float GetOpacity()
    {
        if (isDirty)
        {
            UpdateMetrics();
        }
        return opacity;
    }

    internal override ElementFlags2 GetContext()
    {
        if (isDirty)
        {
            UpdateMetrics();
        }
        return flags;
    }

    internal double TotalLength()
    {
        return elements.ComputeSpacing();
    }

    GridCursor ChainEnumerator.GetCurrentItem()
    {
        // Same value as Current: the arranger's cursor at the shared position.
        return Current;
    }

    public override GridCursor Current => elements.GetCursor();

    /// <summary>
    /// Counts every slot in every line, including elements marked removed.
    /// </summary>
    internal int CountElements()
    {
        int count = 0;
        for (int i = 0; i < elements.GetLineCount(); i++)
        {
            count += elements[i].Count;
        }
        return count;
    }

    internal override bool IsSelected()
    {
        return true;
    }

    /// <summary>
    /// Keeps the line value with the largest absolute skew and its sign; lines at -3 and 2 give -3.
    /// A group with no lines gives 0.
    /// </summary>
    internal override float GetMaxSkew()
    {
        float max = float.NegativeInfinity;
        for (int i = 0; i < RowCount(); i++)
        {
            if (max == float.NegativeInfinity || Math.Abs(max) < Math.Abs(this[i].GetMaxSkew()))
            {
                max = this[i].GetMaxSkew();
            }
        }
        if (max != float.NegativeInfinity)
        {
            return max;
        }
        return 0f;
    }

    internal override string GetTitle()
    {
        string text = string.Empty;
        // An empty group gives an empty string. Otherwise the first element's title is kept if
        // every member's title equals it, and is replaced by a fixed string as soon as one
        // differs.
        if (!IsEmptyGroup())
        {
            text = this[0][0].GetTitle();
            foreach (GridCursor item in this)
            {
                string other = item.GetCurrent().GetTitle();
                if (text != other)
                {
                    text = StringDecoder2.GetString(1580688917);
                    break;
                }
            }
        }
        return text;
    }

    internal override float GetScale()
    {
        float sum = 0f;
        // Sums per-line scales over all lines, empty ones included, and divides by the line count;
        // two lines at 1.0 and 2.0 give 1.5. An empty group gives 0.
        for (int i = 0; i < RowCount(); i++)
        {
            sum += this[i].GetScale();
        }
        if (!IsEmptyGroup())
        {
            return sum / (float)RowCount();
        }
        return 0f;
    }

    internal override bool IsVisible()
    {
        return true;
    }

    public override ElementGroup GetHitTarget()
    {
        return this;
    }

    /// <summary>
    /// Returns null here.
    /// </summary>
    public virtual PositionedElement3 GetParent()
    {
        return null;
    }
}
