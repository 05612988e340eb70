/*
 * Keeps layout items in rows held by a LineLayoutTracker and is itself a LayoutItem3, so groups
 * can nest inside groups. The group is its own enumerator: foreach, MoveNext, Current and the
 * IStateMachine members all move one cursor kept in the tracker. Methods that loop over items
 * while another loop may be running save and restore that cursor. Offset, size, spacing, kind and
 * position are cached and rebuilt lazily by Recalculate whenever Invalidate has set needsUpdate.
 * Selection methods pick items whose bounds intersect a rectangle, and neighbour methods walk rows
 * up or down, comparing vertical and horizontal gaps through TextBlockGeometry.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;

internal class ShapeGroup2 : LayoutItem3, IStateMachine
{
    #region Fields

    /// <summary>
    /// Cached kind of the group's items; Invalidate clears it to None and Recalculate fills it from
    /// ComputeMetrics.
    /// </summary>
    private ElementKind2 kind;
    /// <summary>
    /// Cached centroid of the items' offsets, as returned by GetOffset.
    /// </summary>
    private PointF offset;
    /// <summary>
    /// Cached average item size, as returned by GetSize.
    /// </summary>
    private float size;
    /// <summary>
    /// Cached position of the first item, as returned by GetPosition; SetPosition can overwrite it
    /// until the next recalculation.
    /// </summary>
    private PointF position;
    /// <summary>
    /// Cached density, that is coverage divided by bounds area, as returned by GetSpacing.
    /// </summary>
    private float spacing;
    /// <summary>
    /// CollectElements fills and returns this same instance on each call, so a later call clears
    /// the collection that an earlier caller still holds.
    /// </summary>
    protected ElementCollection4 lastQuery;
    /// <summary>
    /// Starts as true, so the first metric getter runs Recalculate.
    /// </summary>
    private bool needsUpdate = true;
    /// <summary>
    /// Holds every row of items, the group bounds and the enumeration cursor; all navigation and
    /// metrics go through it.
    /// </summary>
    protected readonly LineLayoutTracker rows = new LineLayoutTracker();

    protected static readonly int NoIndex = -1;

    #endregion

    #region Constructor

    internal ShapeGroup2()
    {
    }

    /// <summary>
    /// Each item is added through AddElement, so owner links are set and the cache is invalidated
    /// once per item.
    /// </summary>
    internal ShapeGroup2(List<LayoutItem3> items)
    {
        foreach (LayoutItem3 item in items)
            this.AddElement(item);
    }

    #endregion

    #region Internal Methods

    /// <summary>
    /// Every overload path that adds items ends in Invalidate, so cached metrics never outlive a
    /// change made through this method; this base version always returns true.
    /// </summary>
    internal virtual bool AddElement(LayoutItem3 item)
    {
        rows.InsertItem(item);
        item.SetOwner(this);
        Invalidate();
        return true;
    }

    /// <summary>
    /// Enumerating the source group moves that group's own cursor, so it should not be in the
    /// middle of another enumeration.
    /// </summary>
    internal void AddAll(ShapeGroup2 group)
    {
        foreach (PositionedItem item in group)
            this.AddElement(item.GetItem());
    }

    /// <summary>
    /// Flattens the rows in row-major order: all of row 0, then row 1, and so on. UpdatePosition
    /// and GetText rely on index 0 being the first item of the first non-empty row.
    /// </summary>
    internal List<LayoutItem3> ToList()
    {
        List<LayoutItem3> lst = new List<LayoutItem3>();

        for (int i = 0; i < rows.GroupCount(); i++)
        {
            for (int j = 0; j < rows[i].Count; j++)
                lst.Add(rows[i][j]);
        }
        return lst;
    }

    /// <summary>
    /// Resets only the local flags; the values themselves are rebuilt the next time any metric
    /// getter runs.
    /// </summary>
    internal override void Invalidate()
    {
        this.kind = ElementKind2.None;
        this.needsUpdate = true;
        base.Invalidate();
    }

    /// <summary>
    /// Adds a short marker line at the group position and renders every item.
    /// </summary>
    internal override void Render(ResizableBox box)
    {
        // GetPosition may trigger Recalculate, so the marker follows the current first item.
        PointF start = GetPosition();
        PointF end = new PointF(start.X + 2f, GetPosition().Y);

        PathElement path = PathElement.CreateLine(GetPosition(), end);
        path.SetPen(new PenSettings(ColorValue6.Highlight));
        box.AddElement(path);
        // Nested groups render recursively through their own Render override.
        foreach (PositionedItem item in this)
            item.GetItem().Render(box);
    }

    internal ElementCollection4 CollectElements(Orientation2 orientation, bool flag)
    {
        // The first call creates the collection; later calls clear and rebuild the same instance.
        if (lastQuery == null)
        {
            this.lastQuery = new ElementCollection4(orientation, flag);
        }
        else
        {
            this.lastQuery.Clear();
            this.lastQuery.Build(orientation, flag);
        }

        for (int i = 0; i < this.GetCount(); i++)
        {
            for (int j = 0; j < this.rows[i].Count; j++)
            {
                // Flagged items are left out; each entry records its row and column so callers can
                // reach it again in the tracker.
                if (!this.rows[i][j].IsFlagged())
                {
                    PositionedItem ment = new PositionedItem(i, j, this.rows);
                    lastQuery.Add(ment);
                }
            }
        }
        // Build runs again after filling, so the collection is prepared from the items that were
        // just added.
        this.lastQuery.Build(orientation, flag);

        return lastQuery;
    }

    internal virtual void SetElements(List<LayoutItem3> items)
    {
        // Unlike AddElement, the whole list is handed to the tracker in one call before the owners
        // are set.
        rows.InsertAll(items);
        foreach (LayoutItem3 item in items)
        {
            item.SetOwner(this);
        }
        Invalidate();
    }

    /// <summary>
    /// Looks only at direct children; a ContourMarker inside a nested group is not found.
    /// </summary>
    internal bool HasMarkerChild()
    {
        bool found = false;
        foreach (PositionedItem item in this)
        {
            if (item.GetItem() is ContourMarker)
            {
                found = true;
                break;
            }
        }
        return found;
    }

    internal void RemoveElement(LayoutItem3 item)
    {
        rows.RemoveItem(item);
        Invalidate();
    }

    #endregion

    #region IStateMachine Members

    /// <summary>
    /// Opening the state machine just rewinds the shared cursor, as Reset does.
    /// </summary>
    void IStateMachine.Open()
    {
        this.Reset();
    }

    /// <summary>
    /// Reset pointer to first element
    /// </summary>
    public override void Reset()
    {
        this.rows.ResetCursor();
    }

    /// <summary>
    /// Advances the cursor to the next row and returns whether one exists.
    /// </summary>
    bool IStateMachine.IsOpen()
    {
        return this.rows.MoveToNextGroup();
    }

    /// <summary>
    /// Advances the cursor to the next item in the current row and returns whether one exists.
    /// </summary>
    bool IStateMachine.IsClosed()
    {
        return this.rows.MoveToNextItem();
    }

    /// <summary>
    /// Tries the next item in the current row first; when the row runs out it keeps stepping rows
    /// until one yields an item, so empty rows are skipped. For rows of sizes 2, 0 and 1 it yields
    /// (0,0), (0,1) and then (2,0).
    /// </summary>
    public override bool MoveNext()
    {
        bool moved = this.rows.MoveToNextItem();

        while (!moved && this.rows.MoveToNextGroup())
        {
            moved = this.rows.MoveToNextItem();
        }

        return moved;
    }

    /// <summary>
    /// Returns this group itself, not a copy, so the cursor is shared with any foreach running over
    /// the group.
    /// </summary>
    internal IStateMachine AsCursor()
    {
        IStateMachine cursor = this;
        cursor.Open();
        return cursor;
    }

    /// <summary>
    /// GetEnumerator
    /// </summary>
    /// <returns>GetEnumerator</returns>
    public override IEnumerator<PositionedItem> GetEnumerator()
    {
        // Returning this means two nested foreach loops over the same group would move one cursor;
        // each call rewinds it to the start.
        IEnumerator<PositionedItem> e = this;
        e.Reset();
        return e;
    }

    /// <summary>
    /// Returns whatever rows.RemoveHiddenItems reports.
    /// </summary>
    internal bool IsExhausted()
    {
        return this.rows.RemoveHiddenItems();
    }

    PositionedItem IStateMachine.Handle()
    {
        return this.Current;
    }

    public override PositionedItem Current
    {
        get
        {
            return this.rows.GetCursor();
        }
    }

    #endregion

    #region Selection

    internal ElementCollection4 SelectWithin(RectangleF rect)
    {
        return SelectWithin(rect, true);
    }

    /// <summary>
    /// Picks items whose overlap with rect is wider and taller than 2 units, moves them into a new
    /// PageLayout2, removes them from this group, and then compacts it so nested groups left empty
    /// are dropped.
    /// </summary>
    internal PageLayout2 CutOut(RectangleF rect)
    {
        ElementCollection4 selection = SelectWithin(rect, 2f, false);
        PageLayout2 result = new PageLayout2();
        // SelectWithin returns null for an empty rect, so an empty collection is used in that
        // case.
        foreach (PositionedItem item in selection ?? new ElementCollection4())
        {
            result.AddElement(item.GetItem());
            item.Remove();
        }
        Compact();
        return result;
    }

    /// <summary>
    /// Returns null when rect is empty. With significantOnly false, any intersection is enough;
    /// otherwise TextBlockGeometry.IsSignificantOverlap decides.
    /// </summary>
    internal ElementCollection4 SelectWithin(RectangleF rect, bool significantOnly)
    {
        if (rect.IsEmpty)
            return null;

        ElementCollection4 ret = new ElementCollection4();
        // Saving the cursor lets this foreach run while a caller is itself partway through
        // enumerating the group.
        rows.SaveCursor();

        foreach (PositionedItem item in this)
        {
            if (RectangleF.Intersect(item.GetItem().GetBounds2(), rect).IsEmpty)
                continue;

            if (!significantOnly || TextBlockGeometry.IsSignificantOverlap(item.GetItem().GetBounds2(), rect))
            {
                ret.Add(item);
            }
        }
        rows.RestoreCursor();
        return ret;
    }

    internal ElementCollection4 SelectWithin(RectangleF rect, float threshold)
    {
        return SelectWithin(rect, threshold, true);
    }

    /// <summary>
    /// Recurses into nested groups, so the result holds only items that are not ShapeGroup2, each
    /// found with the same rect and threshold.
    /// </summary>
    internal ElementCollection4 SelectDeep(RectangleF rect, float threshold)
    {
        ElementCollection4 result = new ElementCollection4();
        ElementCollection4 selection = SelectWithin(rect, threshold);
        foreach (PositionedItem item in selection ?? new ElementCollection4())
        {
            ShapeGroup2 group = item.GetItem() as ShapeGroup2;
            if (group != null)
                result.AddRange(group.SelectDeep(rect, threshold));
            else
                result.Add(item);
        }
        return result;
    }

    /// <summary>
    /// byCoverage chooses between IsCoveredEnough, which tests area and overlap ratios, and
    /// ExceedsSize, which tests the absolute size of the overlap. The result is null for an empty
    /// rect.
    /// </summary>
    internal ElementCollection4 SelectWithin(RectangleF rect, float threshold, bool byCoverage)
    {
        if (rect.IsEmpty)
            return null;

        ElementCollection4 retComponent = new ElementCollection4();
        rows.SaveCursor();

        foreach (PositionedItem item in this)
        {
            RectangleF resultRect = RectangleF.Intersect(item.GetItem().GetBounds2(), rect);

            if (resultRect.IsEmpty)
                continue;

            if (byCoverage && IsCoveredEnough(item, threshold, resultRect, rect)
                || !byCoverage && ExceedsSize(threshold, resultRect))
            {
                retComponent.Add(item);
            }
        }
        rows.RestoreCursor();
        return retComponent;
    }

    /// <summary>
    /// Three tests, any of which is enough. First, the overlap covers more than threshold of rect:
    /// a 10x10 rect with a 6x10 overlap gives 60/100 = 0.6, which passes at a threshold of 0.5.
    /// Second, HorizontalOverlapRatio(itemRect, rect) is exactly 1 and the vertical ratio exceeds
    /// threshold. Third, the same test with the arguments swapped.
    /// </summary>
    private static bool IsCoveredEnough(PositionedItem item, float threshold, RectangleF intersection, RectangleF rect)
    {
        if (TextBlockGeometry.Area(intersection) / TextBlockGeometry.Area(rect) > threshold)
            return true;

        RectangleF itemRect = item.GetItem().GetBounds2();
        if (TextBlockGeometry.HorizontalOverlapRatio(itemRect, rect) == 1f
            && TextBlockGeometry.VerticalOverlapRatio(itemRect, rect) > threshold)
            return true;

        return TextBlockGeometry.HorizontalOverlapRatio(rect, itemRect) == 1f
            && TextBlockGeometry.VerticalOverlapRatio(rect, itemRect) > threshold;
    }

    /// <summary>
    /// Both sides must be strictly larger; with a threshold of 2, a 3x2 overlap fails.
    /// </summary>
    private static bool ExceedsSize(float threshold, RectangleF rect)
    {
        return rect.Width > threshold && rect.Height > threshold;
    }

    #endregion

    #region Neighbours

    /// <summary>
    /// Looks at earlier rows and stops at the first row that contributes close items; the seventh
    /// argument is false, so rows beyond verticalDistance do not end the search.
    /// </summary>
    internal ElementCollection4 FindPrevious(PositionedItem item, float verticalDistance, float horizontalDistance)
    {
        return FindSiblings(item.GetRow(), item.GetColumn(), verticalDistance, horizontalDistance, false, true);
    }

    /// <summary>
    /// Same search backwards, but a row that is too far away ends the search.
    /// </summary>
    internal ElementCollection4 FindPreviousAll(PositionedItem item, float verticalDistance, float horizontalDistance)
    {
        return FindSiblings(item.GetRow(), item.GetColumn(), verticalDistance, horizontalDistance, false, true, true);
    }

    /// <summary>
    /// Answers only whether some earlier non-empty row lies within verticalDistance or overlaps
    /// vertically; horizontal closeness is not checked.
    /// </summary>
    internal bool HasPrevious(int row, float verticalDistance, float horizontalDistance)
    {
        return HasSibling(row, verticalDistance, horizontalDistance, false, true, true);
    }

    internal ElementCollection4 FindNextAll(PositionedItem item, float verticalDistance, float horizontalDistance)
    {
        return FindSiblings(item.GetRow(), item.GetColumn(), verticalDistance, horizontalDistance, true, true, true);
    }

    internal bool HasNext(int row, float verticalDistance, float horizontalDistance)
    {
        return HasSibling(row, verticalDistance, horizontalDistance, true, true, true);
    }

    internal ElementCollection4 FindNext(PositionedItem item, float verticalDistance, float horizontalDistance)
    {
        return FindSiblings(item.GetRow(), item.GetColumn(), verticalDistance, horizontalDistance, true, true);
    }

    /// <summary>
    /// Collects close items from every later row reached before the first row that is too far away,
    /// then adds close items from the item's own row except the item itself; AddUnique keeps
    /// entries from being listed twice.
    /// </summary>
    internal ElementCollection4 CollectRowAhead(PositionedItem item, float verticalDistance, float horizontalDistance)
    {
        ElementCollection4 result = FindSiblings(item.GetRow(), item.GetColumn(), verticalDistance, horizontalDistance, true, false);
        List<int> indices = FindCloseItems(item.GetItem(), this[item.GetRow()], horizontalDistance, verticalDistance);
        foreach (int index in indices)
        {
            if (index != item.GetColumn())
                result.AddUnique(new PositionedItem(item.GetRow(), index, rows));
        }
        return result;
    }

    /// <summary>
    /// Mirror of CollectRowAhead towards earlier rows. Backward searches do not stop at a distant
    /// row here, so rows further up are still examined.
    /// </summary>
    internal ElementCollection4 CollectRowBehind(PositionedItem item, float verticalDistance, float horizontalDistance)
    {
        ElementCollection4 result = FindSiblings(item.GetRow(), item.GetColumn(), verticalDistance, horizontalDistance, false, false);
        List<int> indices = FindCloseItems(item.GetItem(), this[item.GetRow()], horizontalDistance, verticalDistance);
        foreach (int index in indices)
        {
            if (index != item.GetColumn())
                result.AddUnique(new PositionedItem(item.GetRow(), index, rows));
        }
        return result;
    }

    internal ElementCollection4 FindNeighborsAhead(PositionedItem item, float verticalDistance, float horizontalDistance)
    {
        // A null item gives null rather than an empty collection.
        if (item == null)
            return null;

        return FindNeighbors(item.GetRow(), item.GetColumn(), verticalDistance, horizontalDistance, true, false);
    }

    internal ElementCollection4 FindNeighborsBehind(PositionedItem item, float verticalDistance, float horizontalDistance)
    {
        if (item == null)
            return null;

        return FindNeighbors(item.GetRow(), item.GetColumn(), verticalDistance, horizontalDistance, false, false);
    }

    /// <summary>
    /// Scans every row, including the origin's own row, for unflagged items that are vertically
    /// near the origin and horizontally close to it. With forward set, a row's scan ends at the
    /// first unflagged item whose right edge lies past the origin's right edge. Without it, only
    /// items whose left edge is at or right of the origin's left edge are tested.
    /// </summary>
    private ElementCollection4 FindNeighbors(int row, int column, float verticalDistance, float horizontalDistance, bool forward, bool stopAtFirst)
    {
        ElementCollection4 result = new ElementCollection4();
        LayoutItem3 origin = this[row][column];
        bool found = false;

        for (int i = 0; i < GetCount(); i++)
        {
            List<LayoutItem3> items = rows[i];
            // Empty rows are never scanned.
            bool scan = items.Count != 0;

            // Rows with more than 10 items are first tested as a whole: the band from the highest
            // top to the lowest bottom of their unflagged items must overlap the origin
            // vertically, or lie within verticalDistance of it, before any item is examined.
            if (items.Count > 10)
            {
                float top = float.MaxValue;
                float bottom = float.MinValue;
                float maxSize = float.MinValue;

                for (int k = 0; k < items.Count; k++)
                {
                    LayoutItem3 candidate = items[k];
                    if (!candidate.IsFlagged())
                    {
                        if (top > candidate.GetBounds2().Top)
                            top = candidate.GetBounds2().Top;
                        if (bottom < candidate.GetBounds2().Bottom)
                            bottom = candidate.GetBounds2().Bottom;
                        if (maxSize < candidate.GetSize())
                            maxSize = candidate.GetSize();
                    }
                }

                // Only the band's vertical extent matters for the tests that follow, so x and
                // width are arbitrary.
                RectangleF band = new RectangleF(0f, top, 1f, bottom - top);
                scan = TextBlockGeometry.VerticalOverlapRatio(origin.GetBounds2(), band) > 0f
                    || TextBlockGeometry.VerticalGap(origin, band, maxSize) <= verticalDistance;
            }

            int j = 0;
            while (scan)
            {
                if (row == i && column == j)
                {
                    // The origin itself is skipped; the scan goes on only if another item follows
                    // it.
                    scan = j + 1 < rows[i].Count;
                }
                else
                {
                    LayoutItem3 other = items[j];
                    if (!other.IsFlagged())
                    {
                        // For backward searches this always stays true, so the whole row is
                        // walked.
                        scan = !forward || other.GetBounds2().Right <= origin.GetBounds2().Right;

                        if (scan && (forward || other.GetBounds2().Left >= origin.GetBounds2().Left))
                        {
                            if (TextBlockGeometry.HasVerticalOverlap(origin, other)
                                || TextBlockGeometry.VerticalGap(origin, other) <= verticalDistance)
                            {
                                bool close;
                                // Text blocks use the width of a space in their own text state as
                                // the horizontal limit instead of horizontalDistance, and the
                                // origin's text state takes priority when both items are text
                                // blocks.
                                if (origin is BlockWrapper)
                                {
                                    close = TextBlockGeometry.HorizontalGap(origin.GetBounds2(), other.GetBounds2(), 1d)
                                        < TextBlockGeometry.GetSpaceWidth(((BlockWrapper)origin).GetTextState());
                                }
                                else if (other is BlockWrapper)
                                {
                                    close = TextBlockGeometry.HorizontalGap(origin.GetBounds2(), other.GetBounds2(), 1d)
                                        < TextBlockGeometry.GetSpaceWidth(((BlockWrapper)other).GetTextState());
                                }
                                else
                                {
                                    close = TextBlockGeometry.HasHorizontalOverlap(origin, other)
                                        || TextBlockGeometry.HorizontalGap(origin, other) < horizontalDistance;
                                }

                                if (close)
                                {
                                    result.Add(new PositionedItem(i, j, rows));
                                    found = true;
                                    // With stopAtFirst, leaving the inner loop here also ends the
                                    // outer loop through the check below.
                                    if (stopAtFirst)
                                        break;
                                }
                            }
                        }
                    }
                    // Flagged items leave scan unchanged, so they neither stop a row nor count as
                    // matches.
                    scan = scan && j + 1 < rows[i].Count;
                }
                j++;
            }

            if (found && stopAtFirst)
                break;
        }
        return result;
    }

    internal ElementCollection4 FindSiblings(int row, int column, float verticalDistance, float horizontalDistance, bool forward, bool stopAtFirst)
    {
        return FindSiblings(row, column, verticalDistance, horizontalDistance, forward, stopAtFirst, false);
    }

    /// <summary>
    /// Steps one row at a time away from row. Rows that are empty or have empty bounds are passed
    /// over. A row within verticalDistance, or overlapping vertically, contributes its close items,
    /// and with stopAtFirst the walk ends once a row has contributed. A row that is too far away
    /// ends the walk when going forward or when stopOnGap is set; otherwise a backward walk carries
    /// on. Reaching either end of the rows always ends it.
    /// </summary>
    private ElementCollection4 FindSiblings(int row, int column, float verticalDistance, float horizontalDistance, bool forward, bool stopAtFirst, bool stopOnGap)
    {
        ElementCollection4 result = new ElementCollection4();
        LayoutItem3 origin = this[row][column];
        int current = row;
        TextLineGroup originRow = this[row];
        bool more;

        do
        {
            more = true;
            if (forward)
                current++;
            else
                current--;

            if (forward && current < GetCount() || !forward && current >= 0)
            {
                TextLineGroup candidateRow = this[current];
                // Passing over such rows, rather than stopping at them, lets a walk cross blank
                // lines.
                if (candidateRow.GetItemCount() != 0 && !candidateRow.GetBounds2().IsEmpty)
                {
                    if (TextBlockGeometry.VerticalGap(originRow, candidateRow) <= verticalDistance
                        || TextBlockGeometry.HasVerticalOverlap(originRow, candidateRow))
                    {
                        List<int> indices = FindCloseItems(origin, candidateRow, horizontalDistance, verticalDistance);
                        if (indices.Count != 0)
                        {
                            foreach (int index in indices)
                                result.Add(new PositionedItem(current, index, rows));

                            if (stopAtFirst)
                                more = false;
                        }
                    }
                    else if (forward || stopOnGap)
                    {
                        more = false;
                    }
                }
            }
            else
            {
                more = false;
            }
        } while (more);

        return result;
    }

    /// <summary>
    /// Follows the same row walk as FindSiblings, but returns true at the first non-empty row
    /// within range, without looking at individual items.
    /// </summary>
    private bool HasSibling(int row, float verticalDistance, float horizontalDistance, bool forward, bool stopAtFirst, bool stopOnGap)
    {
        int current = row;
        TextLineGroup originRow = this[row];
        bool more;

        do
        {
            more = true;
            if (forward)
                current++;
            else
                current--;

            if (forward && current < GetCount() || !forward && current >= 0)
            {
                TextLineGroup candidateRow = this[current];
                if (candidateRow.GetItemCount() != 0 && !candidateRow.GetBounds2().IsEmpty)
                {
                    if (TextBlockGeometry.VerticalGap(originRow, candidateRow) <= verticalDistance
                        || TextBlockGeometry.HasVerticalOverlap(originRow, candidateRow))
                        return true;

                    if (forward || stopOnGap)
                        more = false;
                }
            }
            else
            {
                more = false;
            }
        } while (more);

        return false;
    }

    /// <summary>
    /// The vertical test here is strict (&lt;), while the row-level tests in FindSiblings and
    /// HasSibling allow equality (&lt;=). Items must also overlap horizontally or lie closer than
    /// horizontalDistance; flagged items are never returned.
    /// </summary>
    private static List<int> FindCloseItems(LayoutItem3 origin, TextLineGroup row, float horizontalDistance, float verticalDistance)
    {
        List<int> indices = new List<int>();
        for (int i = 0; i < row.GetItemCount(); i++)
        {
            LayoutItem3 candidate = row[i];
            if (!candidate.IsFlagged() && TextBlockGeometry.VerticalGap(origin, candidate) < verticalDistance)
            {
                if (TextBlockGeometry.HasHorizontalOverlap(origin, candidate)
                    || TextBlockGeometry.HorizontalGap(origin, candidate) < horizontalDistance)
                    indices.Add(i);
            }
        }
        return indices;
    }

    #endregion

    #region Structure

    /// <summary>
    /// Compacts nested groups depth first and removes those left with no elements. Invalidate is
    /// called afterwards, so cached metrics are recalculated on the next getter.
    /// </summary>
    internal virtual bool Compact()
    {
        // Children are compacted first, so a nested group that empties only after its own
        // compaction is removed in the same pass.
        foreach (PositionedItem item in this)
        {
            ShapeGroup2 group = item.GetItem() as ShapeGroup2;
            if (group == null)
                continue;

            group.Compact();
            if (group.CountElements() == 0)
                item.Remove();
        }
        Invalidate();
        // The return value is whatever RemoveEmptyGroups reports about dropping rows that are now
        // empty.
        return rows.RemoveEmptyGroups();
    }

    /// <summary>
    /// Builds a handle over the shared tracker; the indices are not checked here.
    /// </summary>
    internal PositionedItem ElementAt(int row, int column)
    {
        return new PositionedItem(row, column, this.rows);
    }

    /// <summary>
    /// Empties the tracker without calling Invalidate, so cached metrics keep their old values
    /// until something else invalidates the group.
    /// </summary>
    internal void ClearRows()
    {
        this.rows.Clear();
    }

    /// <summary>
    /// Returns true if no row holds an item
    /// </summary>
    internal bool IsEmptyLayout()
    {
        for (int i = 0; i < rows.GroupCount(); i++)
        {
            if (this[i].GetItemCount() != 0)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Only passes item to rows.ExpandBounds; unlike AddElement, it puts the item in no row and
    /// sets no owner.
    /// </summary>
    internal void InsertElement(LayoutItem3 item)
    {
        this.rows.ExpandBounds(item);
    }

    /// <summary>
    /// Rebuilds this group's bounds, then lets the owner widen its bounds by this group. The owner,
    /// when set, must be a ShapeGroup2, or the cast throws.
    /// </summary>
    internal void RemoveFromParent()
    {
        this.rows.RecalculateBounds();
        if (GetOwner() != null)
            ((ShapeGroup2)GetOwner()).InsertElement(this);
    }

    #endregion

    #region Metrics

    /// <summary>
    /// An empty sequence gives None. Otherwise the result is the first item's kind, or Mixed as
    /// soon as any item differs from it.
    /// </summary>
    internal static ElementKind2 CommonKind(IEnumerable<PositionedItem> items)
    {
        ElementKind2 kind = ElementKind2.None;
        bool first = true;
        foreach (PositionedItem item in items)
        {
            if (first)
            {
                kind = item.GetItem().GetFont();
                first = false;
            }
            if (kind != item.GetItem().GetFont())
            {
                kind = ElementKind2.Mixed;
                break;
            }
        }
        return kind;
    }

    /// <summary>
    /// The mean of the item offsets; an empty sequence divides 0 by 0 and gives NaN for both
    /// coordinates.
    /// </summary>
    internal static PointF Centroid(IEnumerable<PositionedItem> items)
    {
        float sumX = 0f;
        float sumY = 0f;
        float count = 0f;
        foreach (PositionedItem item in items)
        {
            LayoutItem3 element = item.GetItem();
            sumX += element.GetOffset().X;
            sumY += element.GetOffset().Y;
            count++;
        }
        return new PointF(sumX / count, sumY / count);
    }

    /// <summary>
    /// Runs one pass to gather the offset sums, the size total, the area coverage and an OR of
    /// every item's kind. Text blocks count their full bounds area, while other items scale their
    /// area by their own spacing. Density is coverage divided by area, or 0 when area is 0;
    /// centroid and average size become NaN for an empty sequence.
    /// </summary>
    internal static void ComputeMetrics(IEnumerable<PositionedItem> items, float area, out PointF centroid, out float averageSize, out float density, out ElementKind2 kind)
    {
        averageSize = 0f;
        kind = ElementKind2.None;
        int count = 0;
        float sumX = 0f;
        float sumY = 0f;
        float coverage = 0f;

        foreach (PositionedItem item in items)
        {
            LayoutItem3 element = item.GetItem();
            sumX += element.GetOffset().X;
            sumY += element.GetOffset().Y;
            averageSize = averageSize + element.GetSize();
            if (element is BlockWrapper)
                coverage += element.GetBounds2().Width * element.GetBounds2().Height;
            else
                coverage += element.GetSpacing() * element.GetBounds2().Width * element.GetBounds2().Height;
            kind = kind | item.GetItem().GetFont();
            count++;
        }

        // Each reduction turns the combined flags into Mixed when they contain that part together
        // with other bits; Text combined with Image becomes Mixed at the first step.
        kind = ReduceKind(kind, ElementKind2.Text);
        kind = ReduceKind(kind, ElementKind2.Graphics);
        kind = ReduceKind(kind, ElementKind2.Image);
        density = area == 0f ? 0f : coverage / area;
        centroid = new PointF(sumX / count, sumY / count);
        averageSize = averageSize / count;
    }

    /// <summary>
    /// Returns kind unchanged when it lacks part or equals part exactly.
    /// </summary>
    private static ElementKind2 ReduceKind(ElementKind2 kind, ElementKind2 part)
    {
        if ((kind & part) == part && kind != part)
            kind = ElementKind2.Mixed;
        return kind;
    }

    /// <summary>
    /// Plain mean of GetSize; an empty sequence gives NaN.
    /// </summary>
    internal static float AverageSize(IEnumerable<PositionedItem> items)
    {
        float total = 0f;
        int count = 0;
        foreach (PositionedItem item in items)
        {
            LayoutItem3 element = item.GetItem();
            total += element.GetSize();
            count++;
        }
        return total / count;
    }

    /// <summary>
    /// Uses the same coverage rule as ComputeMetrics but takes the area as width times height,
    /// returning 0 when that product is 0.
    /// </summary>
    internal static float ComputeDensity(IEnumerable<PositionedItem> items, float width, float height)
    {
        float coverage = 0f;
        foreach (PositionedItem item in items)
        {
            LayoutItem3 element = item.GetItem();
            if (element is BlockWrapper)
            {
                coverage += element.GetBounds2().Width * element.GetBounds2().Height;
                continue;
            }
            coverage += element.GetSpacing() * element.GetBounds2().Width * element.GetBounds2().Height;
        }

        if (width * height == 0f)
            return 0f;

        return coverage / (width * height);
    }

    /// <summary>
    /// Recalculates cached metrics of the group
    /// </summary>
    private void Recalculate()
    {
        // Cleared first, so that any metric getter reached while recalculating returns the fields
        // as they stand instead of starting Recalculate again.
        needsUpdate = false;
        if (!IsEmptyLayout())
        {
            // ComputeMetrics enumerates this group and resets the shared cursor, so the caller's
            // cursor position is saved around it.
            rows.SaveCursor();
            RemoveFromParent();
            // RemoveFromParent has just rebuilt the bounds, so this reads the refreshed rectangle;
            // the area passed on is width times height.
            RectangleF bounds = rows.Bounds();
            ComputeMetrics(this, bounds.Width * rows.Bounds().Height, out offset, out size, out spacing, out kind);
            UpdatePosition();
            rows.RestoreCursor();
            return;
        }

        // An empty layout resets every cached value instead of calling UpdatePosition, which would
        // throw.
        offset = default(PointF);
        size = 0f;
        position = default(PointF);
        spacing = 0f;
        kind = ElementKind2.None;
    }

    private void UpdatePosition()
    {
        // Position comes from the first item of the first row that holds items. A group with no
        // items throws here.
        if (IsEmptyLayout())
        {
            throw new InvalidOperationException(StringTable5.Lookup(-844708581));
        }

        position = ToList()[0].GetPosition();
    }

    #endregion

    #region Public Props

    /// <summary>
    /// Returns count of rows
    /// </summary>
    internal int GetCount()
    {
        return this.rows.GroupCount();
    }

    /// <summary>
    /// Returns a row
    /// </summary>
    internal TextLineGroup this[int index]
    {
        // Each read wraps the stored row in a new TextLineGroup.
        get
        {
            return new TextLineGroup(this.rows[index]);
        }
        set
        {
            // Replaces the stored row with the list from value; no Invalidate follows, so cached
            // metrics stay unchanged until the next invalidation.
            this.rows[index] = value.ToList();
        }
    }

    /// <summary>
    /// Recalculating refreshes the tracker's bounds through RemoveFromParent before they are
    /// returned.
    /// </summary>
    internal override RectangleF GetBounds2()
    {
        if (this.needsUpdate)
            Recalculate();

        return this.rows.Bounds();
    }

    /// <summary>
    /// String data
    /// </summary>
    internal override string GetLabel()
    {
        // Labels of one row are joined with no separator, and every row, the last one and empty
        // ones included, ends with a newline: two empty rows give two newline characters.
        int k;
        StringBuilder sb = new StringBuilder();

        for (k = 0; k < rows.GroupCount(); k++)
        {
            List<LayoutItem3> objs = rows[k];

            foreach (LayoutItem3 obj in objs)
                sb.Append(obj.GetLabel());

            sb.Append('\n');
        }
        return sb.ToString();
    }

    internal override PointF GetOffset()
    {
        if (needsUpdate)
            Recalculate();
        return offset;
    }

    internal override float GetSize()
    {
        if (needsUpdate)
            Recalculate();
        return size;
    }

    /// <summary>
    /// Coordinates of the first item in the group
    /// </summary>
    internal override PointF GetPosition()
    {
        if (needsUpdate)
            Recalculate();
        return position;
    }

    /// <summary>
    /// The value lasts only until the next Recalculate, which happens after any Invalidate.
    /// </summary>
    internal override void SetPosition(PointF point)
    {
        position = point;
    }

    internal override float GetSpacing()
    {
        if (needsUpdate)
            Recalculate();
        return spacing;
    }

    internal override ElementKind2 GetFont()
    {
        if (needsUpdate)
            Recalculate();
        return kind;
    }

    /// <summary>
    /// Returns whatever rows.ComputeSpacing gives; this value is separate from the cached spacing
    /// that GetSpacing returns.
    /// </summary>
    internal double GetTotal()
    {
        return this.rows.ComputeSpacing();
    }

    /// <summary>
    /// Qty of objects in group
    /// </summary>
    internal int CountElements()
    {
        // Counts items in every row, flagged ones included, without going through the cursor.
        int count = 0;
        int i = 0;
        while (i < rows.GroupCount())
        {
            count += rows[i].Count;
            i++;
        }
        return count;
    }

    internal override bool IsEnabled()
    {
        return true;
    }

    internal override float GetMeasure()
    {
        // Takes the largest row measure. When there are no rows the start value is never replaced,
        // and 0 is returned instead.
        float maxPointWidth = float.NegativeInfinity;

        for (int i = 0; i < this.GetCount(); i++)
        {
            if (maxPointWidth < this[i].GetMeasure())
                maxPointWidth = this[i].GetMeasure();
        }

        if (maxPointWidth != float.NegativeInfinity)
            return maxPointWidth;

        return 0;
    }

    internal override string GetText()
    {
        // With no items the result is an empty string. When all items share one text, that text is
        // returned; any difference gives the looked-up string instead.
        string fName = string.Empty;
        if (!this.IsEmptyLayout())
        {
            fName = ToList()[0].GetText();
            foreach (PositionedItem ment in this)
            {
                string curName = ment.GetItem().GetText();
                if (fName != curName)
                {
                    fName = StringTable5.Lookup(-844710960);
                    break;
                }
            }
        }
        return fName;
    }

    /// <summary>
    /// Averages row widths over every row, empty rows included, so rows of width 10 and 30 give 20;
    /// a layout with no items gives 0.
    /// </summary>
    internal override float GetWidth()
    {
        float pointHeight = 0;

        int i = 0;
        while (i < this.GetCount())
        {
            pointHeight += this[i].GetWidth();
            i++;
        }

        if (!this.IsEmptyLayout())
            return pointHeight / this.GetCount();
        else
            return 0;
    }

    internal override bool IsVisible()
    {
        return true;
    }

    /// <summary>
    /// Returns the group itself as its own layout information.
    /// </summary>
    public override ShapeGroup2 GetLayoutInfo()
    {
        return this;
    }

    public virtual ContainerBlock GetHandle()
    {
        return null;
    }

    #endregion
}
