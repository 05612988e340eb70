/*
 * Groups laid-out text cells into larger regions by their geometry, then merges each region's
 * contents into its first cell. RegionGrouper indexes every leaf cell twice, by top then left and
 * by left then top, and offers three passes (BuildGroups, MergeAll, GroupEverything). Each pass
 * seeds a group at every non-empty cell and grows it through a stack of group snapshots and a
 * matching stack of bounds. MergeGroup then pops the newest snapshot and moves its cells into the
 * seed, and both stacks are cleared before the next seed. Other types: a writer that records
 * entries and writes them as a list with a count on close, a double hash helper, an indexed image
 * tile with a maximum width, and a float converter that builds animated numbers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;

/// <summary>
/// Collects the results of Context.GetOrAddEntry for each recorded name, and writes them out as one
/// list followed by its length when closed.
/// </summary>
internal sealed class ItemRecorder : ValueWriter2
{
    /// <summary>
    /// Keeps the order of the RecordItem calls, and a name recorded twice adds a second entry.
    /// </summary>
    internal List<Object> recordedItems = new List<Object>();
    internal ItemRecorder(CrossReferenceWriter writer, Emitter3 emitter, BlockWriter2 blockWriter, NamedRange range) : base(writer, emitter, blockWriter, range)
    {
        // Writes one keyed value, a name created by the cross-reference writer, before any items
        // can be recorded.
        Write(StringDecoder2.GetString(1580725613), writer.CreateName(StringDecoder2.GetString(1580717382)));
    }
    public void RecordItem(string name)
    {
        ItemRecorder recorder = this;
        recorder.recordedItems.Add(Context.GetOrAddEntry(name));
    }
    internal override void Close4()
    {
        // Copies to an array so the list entry and the count entry come from the same snapshot.
        Object[] items = new Object[recordedItems.Count];
        recordedItems.CopyTo(items);
        WriteList(StringDecoder2.GetString(1580231742), items);
        Write(StringDecoder2.GetString(1580219903), items.Length);
        // The base close runs last, so the list and count are written before the base class
        // finishes.
        base.Close4();
    }
}
internal static class HashHelper
{
    public static int HashDouble(double value)
    {
        return value.GetHashCode();
    }
}
/// <summary>
/// Index and region-growing state for one LayoutRow, with nested rows flattened into a single grid.
/// </summary>
internal sealed class RegionGrouper
{
    /// <summary>
    /// Outer key is a cell's left edge and inner key its top edge, so each column is ordered top to
    /// bottom; keys match only on exact float equality.
    /// </summary>
    private SortedList<float, SortedList<float, GridCursor>> cellsByColumn = new SortedList<float, SortedList<float, GridCursor>>();
    /// <summary>
    /// Outer key is a cell's top edge and inner key its left edge, so each row is ordered left to
    /// right.
    /// </summary>
    private SortedList<float, SortedList<float, GridCursor>> cellsByRow = new SortedList<float, SortedList<float, GridCursor>>();
    /// <summary>
    /// Each entry is a full snapshot of the growing region as a list of groups. An extension step
    /// pushes a copy, so a rejected step leaves the snapshot below it untouched.
    /// </summary>
    private Stack<List<List<GridCursor>>> groupStack = new Stack<List<List<GridCursor>>>();
    /// <summary>
    /// Holds the union bounds after each accepted step, with the seed cell's bounds at the bottom.
    /// </summary>
    private Stack<RectangleF> boundsStack = new Stack<RectangleF>();
    internal RegionGrouper(LayoutRow row)
    {
        IndexCells(row);
    }
    /// <summary>
    /// Walks the row's sources and items, recursing into nested LayoutRows so only leaf cells are
    /// indexed.
    /// </summary>
    private void IndexCells(LayoutRow row)
    {
        ChainEnumerator cells = row.GetCursor();
        while (cells.MoveNextSource())
        {
            while (cells.MoveNext())
            {
                GridCursor cell = cells.GetItem();
                if (cell.GetCurrent() is LayoutRow nested)
                {
                    IndexCells(nested);
                    continue;
                }
                // Row lists are created on first use for a given top edge.
                if (!cellsByRow.TryGetValue(cell.GetCurrent().GetBounds2().Top, out var rowCells))
                {
                    rowCells = new SortedList<float, GridCursor>();
                    cellsByRow.Add(cell.GetCurrent().GetBounds2().Top, rowCells);
                }
                // A second cell at the same top-left point is not indexed. Its content is added to
                // the first cell's layout when that cell is a TextLineLayout3.
                if (rowCells.TryGetValue(cell.GetCurrent().GetBounds2().Left, out var existing))
                {
                    (existing.GetCurrent() as TextLineLayout3)?.AddElement(cell.GetCurrent());
                    continue;
                }
                // Adds the cell to both maps. The duplicate check above keeps them holding the
                // same cells.
                rowCells.Add(cell.GetCurrent().GetBounds2().Left, cell);
                if (!cellsByColumn.TryGetValue(cell.GetCurrent().GetBounds2().Left, out var columnCells))
                {
                    columnCells = new SortedList<float, GridCursor>();
                    cellsByColumn.Add(cell.GetCurrent().GetBounds2().Left, columnCells);
                }
                columnCells.Add(cell.GetCurrent().GetBounds2().Top, cell);
            }
        }
    }
    /// <summary>
    /// Row-major pass: top to bottom, left to right. Only seeds whose layout has one row (with
    /// mergeSingles) or a uniform label try to extend to the right. ExtendRight returns !uniform,
    /// so a uniform seed extends at most one step, while others keep extending until a step is
    /// rejected.
    /// </summary>
    internal bool BuildGroups(bool mergeSingles, out LayoutRow result)
    {
        bool merged = false;
        result = new LayoutRow(false);
        for (int i = 0; i < cellsByRow.Count; i++)
        {
            SortedList<float, GridCursor> rowCells = cellsByRow.Values[i];
            for (int j = 0; j < rowCells.Count; j++)
            {
                GridCursor cell = rowCells.Values[j];
                if (!cell.GetCurrent().IsEmpty())
                {
                    groupStack.Push(new List<List<GridCursor>>() { new List<GridCursor>() { cell } });
                    boundsStack.Push(cell.GetCurrent().GetBounds2());
                    bool uniform = HasUniformLabel((TextLineLayout3)cell.GetCurrent());
                    if ((mergeSingles && ((TextLineLayout3)cell.GetCurrent()).RowCount() == 1) || uniform)
                    {
                        while (ExtendRight(cell, uniform)) ;
                    }
                    // A rejected step leaves an unchanged copy on top of groupStack, so the popped
                    // snapshot still holds the last accepted groups.
                    merged |= MergeGroup(cell, result);
                    groupStack.Clear();
                    boundsStack.Clear();
                }
            }
        }
        result.PruneEmptyGroups();
        return merged;
    }
    /// <summary>
    /// Tries to add the cells in the nearest column to the right that vertically overlap the
    /// region, appending them to the seed's group.
    /// </summary>
    private bool ExtendRight(GridCursor start, bool uniform)
    {
        List<GridCursor> group;
        List<List<GridCursor>> previous = groupStack.Peek();
        groupStack.Push(new List<List<GridCursor>>());
        foreach (var x in previous)
        {
            group = x;
            groupStack.Peek().Add(new List<GridCursor>(group));
        }

        List<GridCursor> found = new List<GridCursor>();

        // Starts at the first column whose left edge is at or right of bounds.Right. It walks each
        // column upward from the last cell whose top is at or above Bottom-0.1, and stops at a
        // cell ending at or above bounds.Top. Example: with Top 10 and Bottom 20, cells with tops
        // 15 and 5 are visited, while one starting at 20 only touches the edge and is excluded.
        RectangleF bounds = boundsStack.Peek();
        for (int column = IndexAtOrAfter(cellsByColumn, bounds.Right); column >= 0 && column < cellsByColumn.Count; column++)
        {
            int index = IndexAtOrBefore(cellsByColumn, column, bounds.Bottom - 0.1f);
            while (index >= 0)
            {
                GridCursor cell = cellsByColumn.Values[column].Values[index];
                if (cell.GetCurrent().IsEmpty()) { index--; continue; }
                if (cell.GetCurrent().GetBounds2().Bottom <= bounds.Top) break;
                found.Add(cell);
                index--;
            }
            // Only the first column that contributes any cell is used.
            if (found.Count > 0)
                break;
        }
        if (found.Count == 0)
            return false;

        int rowCount = 0;
        foreach (var cell in found)
        {
            bounds = RectangleF.Union(bounds, cell.GetCurrent().GetBounds2());
            rowCount += ((TextLineLayout3)cell.GetCurrent()).RowCount();
        }

        TextLineLayout3 startLayout = (TextLineLayout3)start.GetCurrent();
        // Unless the label is uniform, the row counts must balance. Example: a 3-row seed accepts
        // cells of 1 and 2 rows, but not a single 2-row cell.
        if (!uniform)
        {
            // Different cell counts -> no merge
            if (startLayout.RowCount() != rowCount) return false;
        }

        // Rejects the step if any other non-empty cell that is not part of the region intersects
        // the grown bounds. Shared edges give an empty intersection, so they do not count.
        for (int row = IndexAtOrBefore(cellsByRow, bounds.Bottom - 0.1f); row >= 0; row--)
        {
            int index = IndexAtOrBefore(cellsByRow, row, bounds.Right - 0.1f);
            while (index >= 0)
            {
                GridCursor other = cellsByRow.Values[row].Values[index];
                if (other.GetCurrent().IsEmpty())
                {
                    index--;
                    continue;
                }
                if (other.GetCurrent().GetBounds2().Right <= bounds.Left)
                    break;
                if (other.GetCurrent().GetBounds2().Bottom <= bounds.Top)
                {
                    index--;
                    continue;
                }
                if (other != start && !found.Contains(other) && !IsGrouped(other))
                    if (!RectangleF.Intersect(bounds, other.GetCurrent().GetBounds2()).IsEmpty)
                        return false; // Intersection with others -> no merge
                index--;
            }
        }

        foreach (GridCursor cell in found)
        {
            if (!CanCombine(startLayout, (TextLineLayout3)cell.GetCurrent()))
                return false;
        }

        // Only a step that passes all checks pushes bounds and adds the found cells.
        boundsStack.Push(bounds);
        groupStack.Peek()[groupStack.Peek().Count - 1].AddRange(found);

        return !uniform;
    }
    /// <summary>
    /// Orders the pair by RowCount and asks the larger one whether it can stack the smaller; on a
    /// tie the first argument is treated as the smaller.
    /// </summary>
    private bool CanCombine(TextLineLayout3 first, TextLineLayout3 second)
    {
        TextLineLayout3 smaller = first.RowCount() <= second.RowCount() ? first : second;
        TextLineLayout3 larger = first.RowCount() <= second.RowCount() ? second : first;
        return larger.CanStackWith(smaller);
    }
    /// <summary>
    /// True when the label, after removing one decoded substring, is a single character repeated
    /// once per row. Example: "aaa" with 3 rows passes, "aab" fails. An empty label after the
    /// removal makes label[0] throw.
    /// </summary>
    private bool HasUniformLabel(TextLineLayout3 layout)
    {
        string label = layout.GetLabel().Replace(StringDecoder2.GetString(1580688937), string.Empty);
        char first = label[0];
        string repeated = string.Empty.PadLeft(label.Length, first);
        if (layout.RowCount() == label.Length && label == repeated)
            return true;
        return false;
    }
    /// <summary>
    /// Row-major pass that grows each seed downward, alternating ExtendDown with AbsorbOverlaps
    /// until either one stops the growth.
    /// </summary>
    internal bool MergeAll(out LayoutRow result)
    {
        bool merged = false;
        result = new LayoutRow(false);

        for (int row = 0; row < cellsByRow.Count; row++)
        {
            for (int index = 0; index < cellsByRow.Values[row].Count; index++)
            {
                GridCursor cell = cellsByRow.Values[row].Values[index];
                if (cell.GetCurrent().IsEmpty())
                    continue;

                boundsStack.Push(cell.GetCurrent().GetBounds2());
                groupStack.Push(new List<List<GridCursor>>() { new List<GridCursor>() { cell } });
                while (ExtendDown(true) && !AbsorbOverlaps()) ;
                // Discards the snapshot pushed by the step that ended the loop, so only steps that
                // passed both checks are merged.
                groupStack.Pop();

                merged |= MergeGroup(cell, result);
                groupStack.Clear();
                boundsStack.Clear();
            }
        }

        result.PruneEmptyGroups();
        return merged;
    }
    /// <summary>
    /// Tries to extend the region downward by one cell, which is recorded as a new group appended
    /// to the copied snapshot.
    /// </summary>
    private bool ExtendDown(bool allowMerge)
    {
        List<GridCursor> group;
        List<List<GridCursor>> previous = groupStack.Peek();
        groupStack.Push(new List<List<GridCursor>>());
        using (var enumerator = previous.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                group = enumerator.Current;
                groupStack.Peek().Add(new List<GridCursor>(group));
            }

        }

        List<GridCursor> found = new List<GridCursor>();
        groupStack.Peek().Add(found);

        RectangleF bounds = boundsStack.Peek();

        // Rows are searched from the first one whose top is at or below Bottom-0.05. Example: with
        // Bottom 20, rows at 19.97 and 20 qualify, but a row at 19.9 does not.
        for (int row = IndexAtOrAfter(cellsByRow, boundsStack.Peek().Bottom - 0.05f); row >= 0 && row < cellsByRow.Count; row++)
        {
            // Within a row, cells are visited right to left, starting at the last one whose left
            // edge is before Right-0.1, until a cell ends at or left of the region's left edge.
            int index = IndexAtOrBefore(cellsByRow, row, boundsStack.Peek().Right - 0.1f);
            while (index >= 0)
            {
                GridCursor cell = cellsByRow.Values[row].Values[index];
                if (cell.GetCurrent().IsEmpty())
                {
                    index--;
                    continue;
                }
                if (cell.GetCurrent().GetBounds2().Right <= boundsStack.Peek().Left)
                    break;
                bounds = RectangleF.Union(bounds, cell.GetCurrent().GetBounds2());
                found.Add(cell);
                index--;
            }

            // found is not reset between rows, so cells that did not grow the bounds still count.
            // The step succeeds only when the first growth comes from exactly one cell.
            if (bounds != boundsStack.Peek())
            {
                if (found.Count != 1)
                    break;
                boundsStack.Push(bounds);
                return true;
            }
        }

        return false;
    }
    /// <summary>
    /// Like ExtendDown, but looks in columns to the right. Each new cell must pass FitsPath, and on
    /// any rejection the step's snapshot is popped here.
    /// </summary>
    private bool ExtendToNextColumn()
    {
        List<GridCursor> group;
        List<List<GridCursor>> previous = groupStack.Peek();
        groupStack.Push(new List<List<GridCursor>>());
        using (var enumerator = previous.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                group = enumerator.Current;
                groupStack.Peek().Add(new List<GridCursor>(group));
            }

        }

        List<GridCursor> found = new List<GridCursor>();
        groupStack.Peek().Add(found);

        RectangleF bounds = boundsStack.Peek();

        for (int column = IndexAtOrAfter(cellsByColumn, boundsStack.Peek().Right); column >= 0 && column < cellsByColumn.Count; column++)
        {
            int index = IndexAtOrBefore(cellsByColumn, column, boundsStack.Peek().Bottom - 0.1f);
            while (index >= 0)
            {
                GridCursor cell = cellsByColumn.Values[column].Values[index];
                if (cell.GetCurrent().IsEmpty())
                {
                    index--;
                    continue;
                }
                if (cell.GetCurrent().GetBounds2().Bottom <= boundsStack.Peek().Top)
                    break;
                bounds = RectangleF.Union(bounds, cell.GetCurrent().GetBounds2());
                if (!FitsPath(cell))
                {
                    groupStack.Pop();
                    return false;
                }
                found.Add(cell);
                index--;
            }

            // Bounds only grow through found cells, so reaching this point means at least one was
            // found; more than one rejects the step.
            if (bounds != boundsStack.Peek())
            {
                if (found.Count > 1)
                {
                    // In any way wrong
                    groupStack.Pop();
                    return false;
                }
                boundsStack.Push(bounds);
                return true;
            }
        }

        groupStack.Pop();
        return false;
    }
    /// <summary>
    /// Checks the candidate against every member of the last two groups in the top snapshot. This
    /// needs at least two groups, which both callers ensure by appending a new group first.
    /// </summary>
    internal bool FitsPath(GridCursor candidate)
    {
        for (int i = groupStack.Peek().Count - 2; i < groupStack.Peek().Count; i++)
        {
            foreach (var member in groupStack.Peek()[i])
            {
                if (!CanCombine((TextLineLayout3)member.GetCurrent(), (TextLineLayout3)candidate.GetCurrent()))
                    return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Runs after a successful ExtendDown. It returns true to stop growth and false to let it
    /// continue.
    /// </summary>
    private bool AbsorbOverlaps()
    {
        GridCursor member;
        RectangleF lastGroupBounds = RectangleF.Empty;
        // The last group holds the cell ExtendDown just found; its vertical span decides which
        // neighbours may be absorbed.
        foreach (var item in groupStack.Peek()[groupStack.Peek().Count - 1])
        {
            member = item;
            lastGroupBounds = lastGroupBounds == RectangleF.Empty ? member.GetCurrent().GetBounds2() : RectangleF.Union(lastGroupBounds, member.GetCurrent().GetBounds2());
        }

        List<GridCursor> absorbed = new List<GridCursor>();

        // Drops the newest bounds and builds the area between the previous region's left and right
        // edges, reaching down to the new bottom.
        RectangleF bounds = boundsStack.Pop();
        RectangleF area = boundsStack.Peek();
        area = RectangleF.FromLTRB(area.Left, area.Top, area.Right, bounds.Bottom);
        bool blocked = false;
        for (int row = IndexAtOrBefore(cellsByRow, bounds.Bottom - 0.1f); row >= 0 && !blocked; row--)
        {
            int index = IndexAtOrBefore(cellsByRow, row, bounds.Right - 0.1f);
            while (index >= 0 && !blocked)
            {
                GridCursor cell = cellsByRow.Values[row].Values[index];
                if (cell.GetCurrent().IsEmpty())
                {
                    index--;
                    continue;
                }
                if (cell.GetCurrent().GetBounds2().Right <= bounds.Left)
                    break;
                if (cell.GetCurrent().GetBounds2().Bottom <= bounds.Top)
                {
                    index--;
                    continue;
                }
                // Cells already in the region are skipped. A cell whose top or bottom lies within
                // the new cell's span is absorbed and widens the region. A cell outside that span
                // is absorbed only if it fits inside the bounds, and otherwise stops growth.
                if (!RectangleF.Intersect(area, cell.GetCurrent().GetBounds2()).IsEmpty)
                {
                    index--;
                    if (IsGrouped(cell))
                        continue;

                    if (IsBetween(cell.GetCurrent().GetBounds2().Top, lastGroupBounds.Top, lastGroupBounds.Bottom)
                        || IsBetween(cell.GetCurrent().GetBounds2().Bottom, lastGroupBounds.Top, lastGroupBounds.Bottom))
                    {
                        bounds = RectangleF.Union(bounds, cell.GetCurrent().GetBounds2());
                        area = RectangleF.FromLTRB(Math.Min(area.Left, cell.GetCurrent().GetBounds2().Left), area.Top, Math.Max(area.Right, cell.GetCurrent().GetBounds2().Right), area.Bottom);
                    }
                    // Found non-overlapping cell on same row
                    else if (RectangleF.Union(bounds, cell.GetCurrent().GetBounds2()) != bounds)
                        return true;

                    absorbed.Add(cell);
                    continue;
                }
                // A cell in the scanned range that misses the area stops growth.
                blocked = true;
            }
        }

        if (blocked)
            return true;

        // With nothing absorbed, the popped bounds are restored and growth continues.
        if (absorbed.Count == 0)
        {
            boundsStack.Push(bounds);
            return false;
        }

        foreach (GridCursor cell in absorbed)
        {
            if (!FitsPath(cell))
                return true;
        }

        // All absorbed cells must have passed FitsPath before any of them is added.
        groupStack.Peek()[groupStack.Peek().Count - 1].AddRange(absorbed);
        boundsStack.Push(bounds);
        return false;
    }
    /// <summary>
    /// Both ends are inclusive.
    /// </summary>
    private static bool IsBetween(float value, float min, float max)
    {
        if (min <= value && value <= max)
            return true;
        return false;
    }
    /// <summary>
    /// Moves every element of each grouped non-empty cell, other than the seed, into the seed's
    /// layout. It then resets the source rows and clears the cell. The seed is added to result even
    /// when nothing moved, and the return value is true only if at least one element moved.
    /// </summary>
    private bool MergeGroup(GridCursor start, LayoutRow result)
    {
        TextLineLayout3 source;
        bool merged = false;
        TextLineLayout3 target = (TextLineLayout3)start.GetCurrent();
        foreach (var group in groupStack.Pop())
        {
            if (group.Count == 1 && group[0] == start)
                continue;

            foreach (var cell in group)
            {
                if (cell.GetCurrent().IsEmpty() || cell == start)
                    continue;

                source = (TextLineLayout3)cell.GetCurrent();
                foreach (var part in source)
                {
                    target.AddElement(part.GetCurrent());
                    merged = true;
                }
                source.ResetRows();
                source.PruneEmptyGroups();
                cell.ClearCurrent();
            }
        }
        result.AddElement(target);
        return merged;
    }
    /// <summary>
    /// Column-major pass, left to right and top to bottom within each column. GrowRegion grows each
    /// seed to the right.
    /// </summary>
    internal bool GroupEverything(out LayoutRow result)
    {
        bool merged = false;
        result = new LayoutRow(false);

        groupStack.Clear();
        boundsStack.Clear();
        for (int column = 0; column < cellsByColumn.Count; column++)
        {
            for (int index = 0; index < cellsByColumn.Values[column].Count; index++)
            {
                GridCursor cell = cellsByColumn.Values[column].Values[index];
                if (cell.GetCurrent().IsEmpty())
                    continue;
                boundsStack.Push(cell.GetCurrent().GetBounds2());
                groupStack.Push(new List<List<GridCursor>>() { new List<GridCursor>() { cell } });
                GrowRegion();
                merged |= MergeGroup(cell, result);
                groupStack.Clear();
                boundsStack.Clear();
            }
        }
        result.PruneEmptyGroups();
        return merged;
    }
    /// <summary>
    /// Alternates ExtendToNextColumn and FillBelow and stops at the first failure. The recursion
    /// depth grows by one for each column taken in.
    /// </summary>
    private void GrowRegion()
    {
        if (!ExtendToNextColumn())
            return;
        if (!FillBelow())
            return;
        GrowRegion();
    }
    /// <summary>
    /// Collects the ungrouped cells that intersect the current region, scanning rows upward from
    /// the bottom. It accepts them only if they lie fully inside the region and can combine with
    /// the earlier groups and with the first cell of the newest group.
    /// </summary>
    private bool FillBelow()
    {
        List<GridCursor> found = new List<GridCursor>();
        bool blocked = false;
        for (int row = IndexAtOrBefore(cellsByRow, boundsStack.Peek().Bottom - 0.1f); row >= 0 && !blocked; row--)
        {
            int index = IndexAtOrBefore(cellsByRow, row, boundsStack.Peek().Right - 0.1f);
            while (index >= 0 && !blocked)
            {
                GridCursor cell = cellsByRow.Values[row].Values[index];
                if (cell.GetCurrent().IsEmpty())
                {
                    index--;
                    continue;
                }
                if (cell.GetCurrent().GetBounds2().Right <= boundsStack.Peek().Left)
                    break;
                if (cell.GetCurrent().GetBounds2().Bottom <= boundsStack.Peek().Top)
                {
                    index--;
                    continue;
                }
                if (IsGrouped(cell))
                {
                    index--;
                    continue;
                }
                // A cell in the scanned range that does not intersect the region ends the scan;
                // cells found before it are kept.
                if (!RectangleF.Intersect(boundsStack.Peek(), cell.GetCurrent().GetBounds2()).IsEmpty)
                {
                    index--;
                    found.Add(cell);
                }
                else
                    blocked = true;
            }
        }

        // Finding nothing still counts as success, so GrowRegion tries the next column.
        if (found.Count == 0)
            return true;

        RectangleF bounds = boundsStack.Peek();
        foreach (GridCursor cell in found)
        {
            bounds = RectangleF.Union(bounds, cell.GetCurrent().GetBounds2());
        }

        // A found cell reaching outside the region rejects the whole step.
        if (boundsStack.Peek() != bounds)
        {
            groupStack.Pop();
            return false;
        }

        for (int i = 0; i < groupStack.Peek().Count - 1; i++)
        {
            foreach (var member in groupStack.Peek()[i])
            {
                foreach (GridCursor cell in found)
                {
                    if (!CanCombine((TextLineLayout3)member.GetCurrent(), (TextLineLayout3)cell.GetCurrent()))
                    {
                        groupStack.Pop();
                        return false;
                    }
                }
            }
        }

        // Test cells in latest row last:
        List<GridCursor> lastGroup = groupStack.Peek()[groupStack.Peek().Count - 1];
        GridCursor first = lastGroup[0];
        foreach (GridCursor cell in found)
        {
            if (!CanCombine((TextLineLayout3)first.GetCurrent(), (TextLineLayout3)cell.GetCurrent()))
            {
                groupStack.Pop();
                return false;
            }
        }

        // The found cells join the newest group, the one ExtendToNextColumn created for the new
        // column.
        lastGroup.AddRange(found);

        return true;
    }
    /// <summary>
    /// Looks only at the top snapshot.
    /// </summary>
    private bool IsGrouped(GridCursor cell)
    {
        foreach (List<GridCursor> group in groupStack.Peek())
        {
            if (group.Contains(cell))
                return true;
        }
        return false;
    }
    /// <summary>
    /// Returns the index of the first key at or above key, or -1 past the end. It briefly inserts a
    /// placeholder key to find its position. Example: for keys 10, 20, 30 and key 15 it returns 1,
    /// the index of 20. An empty list makes Keys[Count-1] throw.
    /// </summary>
    private int IndexAtOrAfter(SortedList<float, SortedList<float, GridCursor>> list, float key)
    {
        if (list.ContainsKey(key))
            return list.IndexOfKey(key);

        if (key > list.Keys[list.Count - 1])
            return -1;
        list.Add(key, (SortedList<float, GridCursor>)null);
        int index = list.IndexOfKey(key);
        list.RemoveAt(index);

        return index;
    }
    /// <summary>
    /// Returns the index of the last key at or below key, or -1 before the start. Example: for keys
    /// 10, 20, 30 and key 25, the placeholder lands at 2, so 1 (key 20) is returned.
    /// </summary>
    private int IndexAtOrBefore(SortedList<float, SortedList<float, GridCursor>> list, float key)
    {
        if (list.ContainsKey(key))
            return list.IndexOfKey(key);

        if (key < list.Keys[0])
            return -1;
        list.Add(key, (SortedList<float, GridCursor>)null);
        int index = list.IndexOfKey(key) - 1;
        list.RemoveAt(index + 1);

        return index;
    }
    /// <summary>
    /// Same lookup as above, applied to the inner list at the given outer index.
    /// </summary>
    private int IndexAtOrBefore(SortedList<float, SortedList<float, GridCursor>> list, int position, float key)
    {
        SortedList<float, GridCursor> inner = list.Values[position];
        if (inner.ContainsKey(key))
            return inner.IndexOfKey(key);

        if (key < inner.Keys[0])
            return -1;
        inner.Add(key, (GridCursor)null);
        int index = inner.IndexOfKey(key) - 1;
        inner.RemoveAt(index + 1);

        return index;
    }
}
/// <summary>
/// Indexed image tile whose style builds its segment with maxWidth as the first size argument;
/// maxWidth is 100 unless a constructor or SetMaxWidth sets it.
/// </summary>
internal sealed class MaxWidthLayout : ImageTile
{
    private int maxWidth = 100;
    public MaxWidthLayout() : base(FillKind2.Indexed)
    {
    }
    public MaxWidthLayout(int maxWidth) : base(FillKind2.Indexed)
    {
        this.maxWidth = maxWidth;
    }
    public MaxWidthLayout(int maxWidth, int size) : base(FillKind2.Indexed, size)
    {
        this.maxWidth = maxWidth;
    }
    public int GetMaxWidth()
    {
        MaxWidthLayout layout = this;
        int width = layout.maxWidth;
        return width;
    }
    public void SetMaxWidth(int value)
    {
        maxWidth = value;
    }
    [SpecialName]
    public override ColorValue8 CreateStyle()
    {
        ColorValue8 style;
        style = new ColorValue8();
        style.SetKind(PixelFormat3.Indexed);
        // A compressed tile returns a fresh default source's style, and the indexed style prepared
        // above is dropped.
        if (Compressed)
            return new DefaultColorSource().CreateStyle();

        // Without pixel data there is no style.
        if (Data == null)
            return null;

        // Copies the tile's position, radius, style and visibility onto the segment before
        // attaching it.
        var segment = new IndexedByteSegment(maxWidth, Height, Depth, Data);
        segment.SetPositionX(Position.X);
        segment.SetPositionY(Position.Y);
        segment.SetStrokeWidth(Radius);
        segment.SetOrigin(Style);
        segment.SetIsVisible(IsVisible);
        style.SetShade(segment);
        return style;
    }
}
/// <summary>
/// Converts a float and a transform function into an AnimatedNumber, and sets incoming values as
/// the base value of the current one.
/// </summary>
internal sealed class FloatTransition : ConverterBase4<AnimatedNumber, float>
{
    protected override AnimatedNumber Create(float value, Func<float, float> transform)
    {
        float start = value;
        Func<float, float> function = transform;
        {
            AnimatedNumber number;
            number = new AnimatedNumber(start, function);
            return number;
        }
    }
    protected override void SetBaseValue(float value)
    {
        FloatTransition transition = this;
        AnimatedNumber number = transition.GetTypedValue();
        float newValue = value;
        // Only BaseVal is set; the transform given at creation is left as it was.
        number.BaseVal = newValue;
    }
}
