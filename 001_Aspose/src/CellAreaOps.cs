/*
 * Computes with CellArea rectangles: it grows an area toward nearby cells, builds address strings,
 * tests and combines areas, and rebuilds areas when rows or columns are inserted or deleted inside
 * a bounded range. ExpandToDataExtent and GetEdgeOccupancy read cell storage, while the other
 * methods work only on the coordinates they are given. CellArea is a struct, so methods change
 * their own parameter copies and return the result, and ArrayList results hold boxed CellArea
 * values. The insert and delete helpers come in layers: list drivers call per-area workers, and
 * those workers cut an area at the borders of the affected range and sort the pieces into kept and
 * moved lists. Indexes are zero-based, with 1048575 as the highest row and 16383 as the highest
 * column, or 65535 and 255 on the paths where isLargeSheet is false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Aspose.Cells;

/// <summary>
/// Has no fields, so its static methods share no state and need no calling order.
/// </summary>
internal sealed class CellAreaOps
{
    /// <summary>
    /// Pushes the bottom edge down one row at a time, then the right edge right one column at a
    /// time. A step continues only while cells.cbmz returns a cell whose cbkb() is false. Rows are
    /// walked first, so the column walk starts from the bottom that the row walk produced.
    /// </summary>
    internal static CellArea ExpandToDataExtent(CellArea area, Aspose.Cells.Cells cells)
    {
        // Every later write goes to result, the value built by CellArea.cblr from area.
        CellArea result = CellArea.cblr(area);
        int row;
        while (true)
        {
            // Each step probes the row just below the current bottom, in the current last column.
            row = result.EndRow + 1;
            int column = result.EndColumn;
            // Going past the highest row ends the walk and leaves EndRow where it was.
            if (row > 1048575)
            {
                row = 1048575;
                break;
            }
            // EndRow is written before the probe, so a failed probe still leaves EndRow on the
            // probed row. For example, with bottom 4, a cell in row 5 and none in row 6, the loop
            // ends with EndRow 6.
            result.EndRow = row;
            // When the last row is reached, the walk stops without probing that row.
            if (row == 1048575)
            {
                break;
            }
            // A null cell, or one whose cbkb() is true, ends the walk; any other cell lets the
            // next row be tried.
            Cell cell = cells.cbmz(row, column, true);
            if (cell != null && !cell.cbkb())
            {
                continue;
            }
            break;
        }
        while (true)
        {
            // The column walk probes row EndRow - 1, the row just above the bottom the first loop
            // left behind. In the example above it probes row 5.
            int lastRow = result.EndRow - 1;
            int column;
            column = result.EndColumn + 1;
            // Going past the highest column ends the walk without changing EndColumn, in the same
            // way as the row limit.
            if (column > 16383)
            {
                column = 16383;
                break;
            }
            // As with rows, EndColumn is written before its probe, so a failed probe still leaves
            // the area widened onto that column.
            result.EndColumn = column;
            if (column == 16383)
            {
                break;
            }
            Cell cell = cells.cbmz(lastRow, column, true);
            if (cell != null && !cell.cbkb())
            {
                continue;
            }
            break;
        }
        return result;
    }

    /// <summary>
    /// Moves each edge whose flag is false one step outward and leaves edges flagged true alone.
    /// The flags are read in the order top, left, bottom, right, which is the order
    /// GetEdgeOccupancy fills. For example, rows 5-9 and columns 2-4 with flags {false, true, true,
    /// false} become rows 4-9 and columns 2-5.
    /// </summary>
    internal static CellArea ExpandEdgesByFlags(CellArea area, bool[] edgesFree)
    {
        CellArea result = CellArea.cblr(area);
        if (!edgesFree[0])
        {
            // A negative StartRow is kept as it is, and any other value moves up by one.
            result.StartRow = ((area.StartRow < 0) ? area.StartRow : (area.StartRow - 1));
        }
        if (!edgesFree[1])
        {
            result.StartColumn = ((area.StartColumn < 0) ? area.StartColumn : (area.StartColumn - 1));
        }
        if (!edgesFree[2])
        {
            // An EndRow already above 1048575 is kept, and otherwise the bottom moves down by one.
            // The column edges follow the same pattern using 16383.
            result.EndRow = ((area.EndRow > 1048575) ? area.EndRow : (area.EndRow + 1));
        }
        if (!edgesFree[3])
        {
            result.EndColumn = ((area.EndColumn > 16383) ? area.EndColumn : (area.EndColumn + 1));
        }
        return result;
    }

    /// <summary>
    /// Returns four flags in the order top, left, bottom, right. A flag starts true and becomes
    /// false when a cell on that border of area has a nonzero GetColumn(position). Rows come from a
    /// cursor returned by cells.cbnh().LocateSegment, and each row's cells come from a second
    /// cursor over its chnu node.
    /// </summary>
    internal static bool[] GetEdgeOccupancy(Aspose.Cells.Cells cells, CellArea area)
    {
        bool[] edgesFree = new bool[] {
        true,
        true,
        true,
        true
    };
        int position;
        IPositionCursor rowCursor = null;
        bool isEdgeRow;
        // The row bounds are clamped to 0..1048575 only for locating the cursor; the edge tests
        // below still compare against area's own StartRow and EndRow.
        int startRow = (area.StartRow < 0) ? 0 : area.StartRow;
        int endRow = (area.EndRow > 1048575) ? 1048575 : area.EndRow;
        rowCursor = cells.cbnh().LocateSegment(startRow, endRow, false);
        // With a null cursor all four flags come back true.
        if (rowCursor == null)
        {
            return edgesFree;
        }
        while (true)
        {
            // A negative cursor position ends the row walk; any other position selects the row
            // through Rows.chou(position, false).
            position = rowCursor.Position();
            if (position >= 0)
            {
                Row row = cells.Rows.chou(position, false);
                isEdgeRow = false;
                // On the first and last rows of area every column in range can touch an edge. On
                // the rows between, only StartColumn and EndColumn can.
                if (row.Index == area.StartRow || row.Index == area.EndRow)
                {
                    isEdgeRow = true;
                }
                TreeNode cellNode = row.chnu;
                // A row whose chnu node reports GetSize() <= 0 has no cells to test, so it is
                // skipped.
                if (cellNode.GetSize() <= 0)
                {
                    continue;
                }
                IPositionCursor cellCursor = cellNode.GetSegment();
                while (true)
                {
                    position = cellCursor.Position();
                    // A negative position ends this row's cell walk.
                    if (position < 0)
                    {
                        break;
                    }
                    // FindPosition turns the cursor position into a column index, which is
                    // compared with area's columns.
                    int column = cellNode.FindPosition(position);
                    // Cells to the left of area are passed over.
                    if (column < area.StartColumn)
                    {
                        continue;
                    }
                    // Column filter: StartColumn and EndColumn always reach the test below.
                    // Columns strictly between them reach it only on an edge row, and the first
                    // column past EndColumn ends this row's scan, so no later cell in the row is
                    // examined.
                    if (column != area.StartColumn)
                    {
                        if (column < area.EndColumn)
                        {
                            if (!isEdgeRow)
                            {
                                continue;
                            }
                        }
                        else if (column > area.EndColumn)
                        {
                            break;
                        }
                    }
                    // A single cell can clear more than one flag. For example, a cell at
                    // (StartRow, StartColumn) clears both top and left, and a one-cell area can
                    // have all four cleared by one cell.
                    if (cellNode.GetColumn(position) != 0)
                    {
                        if (row.Index == area.StartRow)
                        {
                            edgesFree[0] = false;
                        }
                        if (column == area.StartColumn)
                        {
                            edgesFree[1] = false;
                        }
                        if (row.Index == area.EndRow)
                        {
                            edgesFree[2] = false;
                        }
                        if (column == area.EndColumn)
                        {
                            edgesFree[3] = false;
                        }
                    }
                }
                continue;
            }
            break;
        }
        return edgesFree;
    }

    /// <summary>
    /// Appends the start cell, and then ':' and the end cell unless start and end are the same
    /// cell. Columns are written through CellsHelper.cbpb and rows through NumberFormatter.aped as
    /// one-based numbers, because startRow + 1 is passed. For example, (0,0,0,0) writes one cell
    /// part, and (2,1,5,3) writes the start with row 3, a colon, and the end with row 6.
    /// </summary>
    internal static void AppendRangeReference(StringBuilder builder, int startRow, int startColumn, int endRow, int endColumn)
    {
        CellsHelper.cbpb(builder, startColumn);
        builder.Append(NumberFormatter.aped(startRow + 1));
        if (startRow != endRow || startColumn != endColumn)
        {
            builder.Append(':');
            CellsHelper.cbpb(builder, endColumn);
            builder.Append(NumberFormatter.aped(endRow + 1));
        }
    }

    /// <summary>
    /// Gives the same text as AppendRangeReference but builds it in a new StringBuilder and returns
    /// the string.
    /// </summary>
    internal static string ToRangeAddress(int startRow, int startColumn, int endRow, int endColumn)
    {
        StringBuilder stringBuilder = new StringBuilder();
        CellsHelper.cbpb(stringBuilder, startColumn);
        stringBuilder.Append(NumberFormatter.aped(startRow + 1));
        if (startRow != endRow || startColumn != endColumn)
        {
            stringBuilder.Append(':');
            CellsHelper.cbpb(stringBuilder, endColumn);
            stringBuilder.Append(NumberFormatter.aped(endRow + 1));
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Returns as a string what AppendRangeAddress writes, including its whole-row and whole-column
    /// short forms.
    /// </summary>
    internal static string ToSheetRangeAddress(int startRow, int startColumn, int endRow, int endColumn, int maxRow, int maxColumn)
    {
        StringBuilder stringBuilder = new StringBuilder();
        AppendRangeAddress(stringBuilder, startRow, startColumn, endRow, endColumn, maxRow, maxColumn);
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Chooses among three forms, using caller-supplied limits so it works for either sheet size. A
    /// row span of 0..maxRow writes columns only, a column span of 0..maxColumn writes rows only,
    /// and anything else writes the cell form. The row test comes first, so an area covering the
    /// whole sheet gets the columns-only form.
    /// </summary>
    internal static void AppendRangeAddress(StringBuilder builder, int startRow, int startColumn, int endRow, int endColumn, int maxRow, int maxColumn)
    {
        // Columns-only form always has a colon, even when startColumn equals endColumn.
        if (startRow == 0 && endRow == maxRow)
        {
            CellsHelper.cbpb(builder, startColumn);
            builder.Append(':');
            CellsHelper.cbpb(builder, endColumn);
        }
        else if (startColumn == 0 && endColumn == maxColumn)
        {
            // Rows-only form writes one-based row numbers; for example, rows 2..4 give the numbers
            // 3 and 5 around the colon.
            builder.Append(NumberFormatter.aped(startRow + 1));
            builder.Append(':');
            builder.Append(NumberFormatter.aped(endRow + 1));
        }
        else
        {
            // Cell form, the same output as AppendRangeReference.
            CellsHelper.cbpb(builder, startColumn);
            builder.Append(NumberFormatter.aped(startRow + 1));
            if (startRow != endRow || startColumn != endColumn)
            {
                builder.Append(':');
                CellsHelper.cbpb(builder, endColumn);
                builder.Append(NumberFormatter.aped(endRow + 1));
            }
        }
    }

    /// <summary>
    /// All four comparisons are inclusive, so an area contains itself and two equal areas contain
    /// each other. Coordinates are compared as given, with no check that start is at or before end.
    /// </summary>
    internal static bool Contains(CellArea outer, CellArea inner)
    {
        return outer.StartRow <= inner.StartRow && outer.StartColumn <= inner.StartColumn && outer.EndRow >= inner.EndRow && outer.EndColumn >= inner.EndColumn;
    }

    /// <summary>
    /// Calls MergeAdjacentPass again and again until a pass removes nothing. One pass is not
    /// enough, because a pass only compares each slot with later slots, and an area that grows may
    /// become mergeable with an earlier one. Each pass that does not end the loop has removed at
    /// least one entry, so there are at most Count passes. A null list or one with fewer than two
    /// entries is left untouched.
    /// </summary>
    internal static void MergeAreasUntilStable(List<CellArea> areas)
    {
        if (areas != null && areas.Count >= 2)
        {
            int count;
            int previousCount;
            do
            {
                previousCount = areas.Count;
                MergeAdjacentPass(areas);
                count = areas.Count;
            }
            while (previousCount != count);
        }
    }

    /// <summary>
    /// Works in place. For each slot i it tries every later entry against the value accumulated so
    /// far, so an entry is tested against the area as already grown by earlier merges in the same
    /// sweep.
    /// </summary>
    internal static void MergeAdjacentPass(List<CellArea> areas)
    {
        int count = areas.Count;
        for (int i = 0; i < count; i++)
        {
            CellArea current = areas[i];
            int next = i + 1;
            while (next < count)
            {
                bool merged;
                // When nothing merges, TryMergeAreas returns current unchanged, so current stays
                // valid for the next comparison.
                current = TryMergeAreas(current, areas[next], out merged);
                if (merged)
                {
                    // The merged area is stored at slot i and the absorbed entry is removed. next
                    // is stepped back so the increment lands on the entry that slid into the
                    // removed slot, and count follows the shrinking list.
                    areas[i] = current;
                    areas.RemoveAt(next);
                    next--;
                    count--;
                }
                next++;
            }
        }
    }

    /// <summary>
    /// Returns a union that is still a rectangle, or returns area unchanged with merged false. A
    /// union is made when one area contains the other, when the column spans are equal and the rows
    /// overlap or touch, or when the row spans are equal and the columns overlap or touch. Touching
    /// means no gap at all; a gap of one row or column blocks the merge.
    /// </summary>
    internal static CellArea TryMergeAreas(CellArea area, CellArea other, out bool merged)
    {
        merged = false;
        // Containment in either direction returns the larger area as is, and this also covers
        // equal areas.
        if (Contains(area, other))
        {
            merged = true;
            return area;
        }
        if (Contains(other, area))
        {
            merged = true;
            return other;
        }
        // Equal column spans allow a vertical union. For example, rows 2-4 and rows 5-7 give rows
        // 2-7, while rows 2-4 and rows 6-7 do not merge.
        if (area.StartColumn == other.StartColumn && area.EndColumn == other.EndColumn)
        {
            if (other.StartRow <= area.StartRow)
            {
                // When other starts at or above area's top, it must end no higher than the row
                // just above area to join.
                if (other.EndRow >= area.StartRow - 1)
                {
                    area.StartRow = other.StartRow;
                    merged = true;
                }
                if (other.EndRow > area.EndRow)
                {
                    area.EndRow = other.EndRow;
                    merged = true;
                }
            }
            else if (other.StartRow <= area.EndRow + 1)
            {
                // When other starts below area's top, it joins if it starts no lower than the row
                // right after area's bottom, and EndRow takes the larger of the two ends.
                area.EndRow = ((other.EndRow > area.EndRow) ? other.EndRow : area.EndRow);
                merged = true;
            }
        }
        else
        {
            // With different column spans, only equal row spans can merge side by side; any other
            // pair, such as an L shape, comes back unchanged.
            if (area.StartRow != other.StartRow || area.EndRow != other.EndRow)
            {
                return area;
            }
            if (other.StartColumn <= area.StartColumn)
            {
                // Here other starts at or left of area and must end no further left than the
                // column just before area.
                if (other.EndColumn >= area.StartColumn - 1)
                {
                    area.StartColumn = other.StartColumn;
                    merged = true;
                }
                if (other.EndColumn > area.EndColumn)
                {
                    area.EndColumn = other.EndColumn;
                    merged = true;
                }
            }
            else if (other.StartColumn <= area.EndColumn + 1 && other.EndColumn >= area.EndColumn)
            {
                // Here other starts inside area or just right of it and reaches at least area's
                // right edge, so the union extends to other's EndColumn.
                area.EndColumn = other.EndColumn;
                merged = true;
            }
        }
        return area;
    }

    /// <summary>
    /// Tries to fold area into the first compatible entry and stops there. It returns true when
    /// that happens and false when area is appended as a new entry. The list is not consolidated
    /// further, so the entry that grew is not compared with the other entries.
    /// </summary>
    internal static bool AddOrMergeArea(ArrayList areas, CellArea area)
    {
        bool result = false;
        for (int i = 0; i < areas.Count; i++)
        {
            // Unboxing gives a copy, so a change to existing takes effect only when it is stored
            // back into areas[i].
            CellArea existing = (CellArea)areas[i];
            object overlap = GetIntersection(existing, area);
            // Any overlap ends the search with true. If one area contains the other, the larger
            // one ends up in slot i. A partial overlap leaves the slot as it was and does not add
            // area.
            if (overlap != null)
            {
                CellArea intersection = (CellArea)overlap;
                if (AreEqual(intersection, area))
                {
                    areas[i] = existing;
                }
                else if (AreEqual(intersection, existing))
                {
                    areas[i] = area;
                }
                result = true;
                break;
            }
            // Equal row spans join side by side when area starts right after existing ends or ends
            // right before existing starts. For example, existing columns 0-2 and area columns 3-5
            // give columns 0-5.
            if (existing.StartRow == area.StartRow && existing.EndRow == area.EndRow)
            {
                if (area.StartColumn == existing.EndColumn + 1)
                {
                    existing.EndColumn = area.EndColumn;
                    areas[i] = existing;
                    result = true;
                    break;
                }
                if (area.EndColumn == existing.StartColumn - 1)
                {
                    existing.StartColumn = area.StartColumn;
                    areas[i] = existing;
                    result = true;
                    break;
                }
            }
            else if (existing.StartColumn == area.StartColumn && existing.EndColumn == area.EndColumn)
            {
                // With equal column spans, the same test is made vertically. For example, existing
                // rows 4-6 and area rows 7-8 give rows 4-8.
                if (area.StartRow == existing.EndRow + 1)
                {
                    existing.EndRow = area.EndRow;
                    areas[i] = existing;
                    result = true;
                    break;
                }
                if (area.EndRow == existing.StartRow - 1)
                {
                    existing.StartRow = area.StartRow;
                    areas[i] = existing;
                    result = true;
                    break;
                }
            }
        }
        // Appending happens only when no entry took area, so the list never holds both an area and
        // the entry it was merged into.
        if (!result)
        {
            areas.Add(area);
        }
        return result;
    }

    /// <summary>
    /// Takes the part of area that lies in rows startRow..startRow+count-1 and moves it so that
    /// startRow maps to destinationRow, keeping its columns and its offset from startRow. For
    /// example, area rows 3-10 with startRow 5, count 4 and destination 20 extracts rows 5-8 and
    /// returns rows 20-23. When the rows do not meet the area, it returns null, and otherwise it
    /// returns a boxed CellArea.
    /// </summary>
    internal static object RelocateRowSpan(CellArea area, int startRow, int count, int destinationRow)
    {
        object span = ExtractRowSpan(area, startRow, count);
        if (span == null)
        {
            return null;
        }
        area = (CellArea)span;
        CellArea result = default(CellArea);
        // The offset of the extracted start from startRow is carried over to destinationRow, and
        // the height is carried over to the end.
        result.StartRow = destinationRow + area.StartRow - startRow;
        result.StartColumn = area.StartColumn;
        result.EndRow = area.EndRow - area.StartRow + result.StartRow;
        result.EndColumn = area.EndColumn;
        return result;
    }

    /// <summary>
    /// A positive count inserts count rows before index, and a negative count deletes -count rows
    /// starting at index. removed is set on every path except count 0, where it keeps the value the
    /// caller passed in.
    /// </summary>
    internal static CellArea AdjustRowsForInsert(CellArea area, int index, int count, ref bool removed)
    {
        if (count == 0)
        {
            return area;
        }
        // Deleted rows run from index to index - count - 1. An area lying entirely inside them is
        // reported removed and returned as it was. For example, index 5 and count -3 delete rows
        // 5-7, so area 5-7 is removed.
        if (count < 0 && area.StartRow >= index && index - count - 1 >= area.EndRow)
        {
            removed = true;
            return area;
        }
        // A start at or after index moves by count. A start that falls back before index was
        // inside the deleted block, so it is set to index, the first row after the deletion. For
        // example, deleting rows 5-7 moves start 6 to 3, which is then raised to 5.
        if (area.StartRow >= index)
        {
            area.StartRow += count;
            if (area.StartRow < index)
            {
                area.StartRow = index;
            }
            // An insert that pushes the start past the highest row means nothing is left on the
            // sheet, so the area is reported removed.
            if (area.StartRow > 1048575)
            {
                removed = true;
                return area;
            }
        }
        // The end moves by count the same way. An insert clamps it to the highest row, and an end
        // that was inside the deleted block becomes index - 1. For example, area 3-6 with rows 5-7
        // deleted ends at 4, giving rows 3-4.
        if (area.EndRow >= index)
        {
            area.EndRow += count;
            if (area.EndRow > 1048575)
            {
                area.EndRow = 1048575;
            }
            else if (area.EndRow < index)
            {
                area.EndRow = index - 1;
            }
        }
        removed = false;
        return area;
    }

    /// <summary>
    /// Does for columns what AdjustRowsForInsert does for rows, with 16383 as the highest column. A
    /// negative count deletes -count columns starting at index.
    /// </summary>
    internal static CellArea AdjustColumnsForInsert(CellArea area, int index, int count, ref bool removed)
    {
        if (count == 0)
        {
            return area;
        }
        if (count < 0 && area.StartColumn >= index && index - count - 1 >= area.EndColumn)
        {
            removed = true;
            return area;
        }
        if (area.StartColumn >= index)
        {
            area.StartColumn += count;
            if (area.StartColumn < index)
            {
                area.StartColumn = index;
            }
            if (area.StartColumn > 16383)
            {
                removed = true;
                return area;
            }
        }
        // EndColumn > index - 1 is the same test as EndColumn >= index.
        if (area.EndColumn > index - 1)
        {
            area.EndColumn += count;
            if (area.EndColumn > 16383)
            {
                area.EndColumn = 16383;
            }
            else if (area.EndColumn < index)
            {
                area.EndColumn = index - 1;
            }
        }
        removed = false;
        return area;
    }

    /// <summary>
    /// Compares all four coordinates for exact equality.
    /// </summary>
    internal static bool AreEqual(CellArea first, CellArea second)
    {
        return first.StartRow == second.StartRow && first.StartColumn == second.StartColumn && first.EndRow == second.EndRow && first.EndColumn == second.EndColumn;
    }

    /// <summary>
    /// Returns true when the areas share no cell, or when inner lies wholly inside outer. It
    /// returns false for a partial overlap, or when inner overlaps outer and also sticks out of it.
    /// For example, outer rows 0-9 and inner rows 5-12 with the same columns give false.
    /// </summary>
    internal static bool IsSubareaOrSeparate(CellArea outer, CellArea inner)
    {
        if (GetIntersection(outer, inner) == null)
        {
            return true;
        }
        return (outer.StartRow <= inner.StartRow && outer.EndRow >= inner.EndRow && outer.StartColumn <= inner.StartColumn && outer.EndColumn >= inner.EndColumn) ? true : false;
    }

    /// <summary>
    /// Returns the smallest area that covers both inputs, even when they are far apart, so the
    /// result can include cells that belong to neither.
    /// </summary>
    internal static CellArea GetBoundingArea(CellArea first, CellArea second)
    {
        int top = (first.StartRow < second.StartRow) ? first.StartRow : second.StartRow;
        int left = (first.StartColumn < second.StartColumn) ? first.StartColumn : second.StartColumn;
        int bottom = (first.EndRow > second.EndRow) ? first.EndRow : second.EndRow;
        int right = (first.EndColumn > second.EndColumn) ? first.EndColumn : second.EndColumn;
        return new CellArea
        {
            StartRow = top,
            StartColumn = left,
            EndRow = bottom,
            EndColumn = right
        };
    }

    /// <summary>
    /// Returns up to four pieces that cover area minus removed. The above and below pieces span
    /// area's full width, and the left and right pieces use removed's own row bounds. For example,
    /// area rows 0-9 and columns 0-9 minus rows 3-5 and columns 2-4 gives rows 0-2, rows 6-9,
    /// columns 0-1 in rows 3-5, and columns 5-9 in rows 3-5. The list is empty when removed covers
    /// area.
    /// </summary>
    internal static ArrayList SubtractArea(CellArea area, CellArea removed)
    {
        ArrayList arrayList = new ArrayList();
        if (removed.StartRow > area.StartRow)
        {
            CellArea above = default(CellArea);
            above.StartRow = area.StartRow;
            above.EndRow = removed.StartRow - 1;
            above.StartColumn = area.StartColumn;
            above.EndColumn = area.EndColumn;
            arrayList.Add(above);
        }
        if (removed.EndRow < area.EndRow)
        {
            CellArea below = default(CellArea);
            below.StartRow = removed.EndRow + 1;
            below.EndRow = area.EndRow;
            below.StartColumn = area.StartColumn;
            below.EndColumn = area.EndColumn;
            arrayList.Add(below);
        }
        if (removed.StartColumn > area.StartColumn)
        {
            CellArea left = default(CellArea);
            left.StartRow = removed.StartRow;
            left.EndRow = removed.EndRow;
            left.StartColumn = area.StartColumn;
            left.EndColumn = removed.StartColumn - 1;
            arrayList.Add(left);
        }
        if (removed.EndColumn < area.EndColumn)
        {
            CellArea right = default(CellArea);
            right.StartRow = removed.StartRow;
            right.EndRow = removed.EndRow;
            right.StartColumn = removed.EndColumn + 1;
            right.EndColumn = area.EndColumn;
            arrayList.Add(right);
        }
        return arrayList;
    }

    /// <summary>
    /// Returns the shared rectangle as a boxed CellArea, or null when the areas share no row or no
    /// column. Rows are checked first, so a row miss returns before the columns are looked at.
    /// </summary>
    internal static object GetIntersection(CellArea first, CellArea second)
    {
        int top = (first.StartRow < second.StartRow) ? second.StartRow : first.StartRow;
        int bottom = (first.EndRow > second.EndRow) ? second.EndRow : first.EndRow;
        if (top > bottom)
        {
            return null;
        }
        int left = (first.StartColumn < second.StartColumn) ? second.StartColumn : first.StartColumn;
        int right = (first.EndColumn > second.EndColumn) ? second.EndColumn : first.EndColumn;
        if (left > right)
        {
            return null;
        }
        return new CellArea
        {
            StartRow = top,
            EndRow = bottom,
            StartColumn = left,
            EndColumn = right
        };
    }

    /// <summary>
    /// Builds the bounding box of every entry and returns what bounds.cblp(area) reports. The box
    /// can include cells that no entry covers. areas[0] is read without a check, so an empty list
    /// makes ArrayList throw ArgumentOutOfRangeException.
    /// </summary>
    internal static bool IsWithinCombinedBounds(ArrayList areas, CellArea area)
    {
        CellArea current = (CellArea)areas[0];
        int i;
        int top = current.StartRow;
        int left = current.StartColumn;
        int bottom = current.EndRow;
        int right = current.EndColumn;
        for (i = 1; i < areas.Count; i++)
        {
            current = (CellArea)areas[i];
            if (current.StartRow < top)
            {
                top = current.StartRow;
            }
            if (current.StartColumn < left)
            {
                left = current.StartColumn;
            }
            if (current.EndRow > bottom)
            {
                bottom = current.EndRow;
            }
            if (current.EndColumn > right)
            {
                right = current.EndColumn;
            }
        }
        // CreateCellArea takes its arguments in the order top row, left column, bottom row, right
        // column, as do the other calls in this class.
        CellArea bounds = CellArea.CreateCellArea(top, left, bottom, right);
        return bounds.cblp(area);
    }

    /// <summary>
    /// Removes rows startRow..startRow+count-1 from area and returns what is left as zero, one or
    /// two pieces. The pieces keep their original row numbers and are not moved up. For example,
    /// area rows 2-9 with startRow 4 and count 3 gives rows 2-3 and rows 7-9, and a span covering
    /// the whole area gives an empty list.
    /// </summary>
    internal static ArrayList RemoveRowSpan(CellArea area, int startRow, int count)
    {
        ArrayList arrayList = new ArrayList();
        int lastRow = startRow + count - 1;
        CellArea remainder = default(CellArea);
        remainder.StartColumn = area.StartColumn;
        remainder.EndColumn = area.EndColumn;
        if (startRow < area.StartRow)
        {
            // A span that ends above area leaves the area whole.
            if (lastRow < area.StartRow)
            {
                arrayList.Add(area);
                return arrayList;
            }
            // A span that starts above area and ends inside it keeps only the rows below the span.
            // If the span reaches past the bottom, nothing is kept.
            if (lastRow < area.EndRow)
            {
                remainder.StartRow = lastRow + 1;
                remainder.EndRow = area.EndRow;
                arrayList.Add(remainder);
            }
        }
        else if (startRow >= area.StartRow)
        {
            // A span that starts below area leaves it whole. A span starting inside keeps the rows
            // above it and the rows below it, whichever exist.
            if (startRow > area.EndRow)
            {
                arrayList.Add(area);
                return arrayList;
            }
            if (startRow != area.StartRow)
            {
                remainder.StartRow = area.StartRow;
                remainder.EndRow = startRow - 1;
                arrayList.Add(remainder);
            }
            if (lastRow < area.EndRow)
            {
                area.StartRow = lastRow + 1;
                arrayList.Add(area);
            }
        }
        return arrayList;
    }

    /// <summary>
    /// Returns the rows of area that fall inside startRow..startRow+count-1, with area's columns,
    /// or null when they do not meet. For example, area rows 3-10 with startRow 8 and count 5 gives
    /// rows 8-10.
    /// </summary>
    internal static object ExtractRowSpan(CellArea area, int startRow, int count)
    {
        int lastRow = startRow + count - 1;
        CellArea result = default(CellArea);
        result.StartColumn = area.StartColumn;
        result.EndColumn = area.EndColumn;
        if (startRow < area.StartRow)
        {
            if (lastRow < area.StartRow)
            {
                return null;
            }
            if (lastRow <= area.EndRow)
            {
                result.StartRow = area.StartRow;
                result.EndRow = lastRow;
            }
            else
            {
                result.StartRow = area.StartRow;
                result.EndRow = area.EndRow;
            }
        }
        else if (startRow >= area.StartRow)
        {
            if (startRow > area.EndRow)
            {
                return null;
            }
            if (lastRow <= area.EndRow)
            {
                result.StartRow = startRow;
                result.EndRow = lastRow;
            }
            else
            {
                result.StartRow = startRow;
                result.EndRow = area.EndRow;
            }
        }
        return result;
    }

    /// <summary>
    /// Does the same as ExtractRowSpan for columns, keeping area's rows. For example, area columns
    /// 2-6 with startColumn 0 and count 4 gives columns 2-3.
    /// </summary>
    internal static object ExtractColumnSpan(CellArea area, int startColumn, int count)
    {
        int lastColumn = startColumn + count - 1;
        CellArea result = default(CellArea);
        result.StartRow = area.StartRow;
        result.EndRow = area.EndRow;
        if (startColumn < area.StartColumn)
        {
            if (lastColumn < area.StartColumn)
            {
                return null;
            }
            if (lastColumn <= area.EndColumn)
            {
                result.StartColumn = area.StartColumn;
                result.EndColumn = lastColumn;
            }
            else
            {
                result.StartColumn = area.StartColumn;
                result.EndColumn = area.EndColumn;
            }
        }
        else if (startColumn >= area.StartColumn)
        {
            if (startColumn > area.EndColumn)
            {
                return null;
            }
            if (lastColumn <= area.EndColumn)
            {
                result.StartColumn = startColumn;
                result.EndColumn = lastColumn;
            }
            else
            {
                result.StartColumn = startColumn;
                result.EndColumn = area.EndColumn;
            }
        }
        return result;
    }

    /// <summary>
    /// Inserts count rows at range.StartRow, but only under range's columns. Area is cut at range's
    /// left and right column edges. In the strip under range, rows at or after the insertion row
    /// move down by count, and strips beside range keep their rows. Only range's start row and its
    /// columns are read, never its EndRow. Nothing is clamped to the sheet limit.
    /// </summary>
    internal static ArrayList ShiftRowsInArea(CellArea range, int count, CellArea area, out bool changed)
    {
        ArrayList parts = new ArrayList();
        // No change when range's columns miss area or range starts below area's bottom. The empty
        // list returned then does not contain area.
        if (range.StartColumn > area.EndColumn || range.EndColumn < area.StartColumn || range.StartRow > area.EndRow)
        {
            changed = false;
            return parts;
        }
        // Range reaches area's left edge.
        if (range.StartColumn <= area.StartColumn)
        {
            if (range.EndColumn >= area.EndColumn)
            {
                // Insertion at or above the top moves the whole area. For example, rows 4-6 with 2
                // rows inserted at row 1 become rows 6-8.
                if (range.StartRow <= area.StartRow)
                {
                    area.StartRow += count;
                    area.EndRow += count;
                    parts.Add(area);
                    changed = true;
                    return parts;
                }
                // Insertion inside area splits it, leaving a gap of count rows that is in neither
                // piece. For example, rows 2-9 with 3 rows inserted at row 5 give rows 2-4 and
                // rows 8-12.
                CellArea upper = default(CellArea);
                upper.StartColumn = area.StartColumn;
                upper.EndColumn = area.EndColumn;
                upper.StartRow = area.StartRow;
                upper.EndRow = range.StartRow - 1;
                parts.Add(upper);
                CellArea lower = default(CellArea);
                lower.StartColumn = area.StartColumn;
                lower.EndColumn = area.EndColumn;
                lower.StartRow = range.StartRow + count;
                lower.EndRow = area.EndRow + count;
                parts.Add(lower);
                changed = true;
                return parts;
            }
            // range.StartRow is at or above area.EndRow here. Only an insert at or above the
            // area's top shifts the whole covered block; otherwise the block is split.
            if (range.StartRow <= area.StartRow)
            {
                CellArea shifted = default(CellArea);
                shifted.StartColumn = area.StartColumn;
                shifted.EndColumn = range.EndColumn;
                shifted.StartRow = area.StartRow + count;
                shifted.EndRow = area.EndRow + count;
                parts.Add(shifted);
            }
            else
            {
                CellArea upper = default(CellArea);
                upper.StartRow = area.StartRow;
                upper.EndRow = range.StartRow - 1;
                upper.StartColumn = area.StartColumn;
                upper.EndColumn = range.EndColumn;
                parts.Add(upper);
                CellArea lower = default(CellArea);
                lower.StartColumn = area.StartColumn;
                lower.EndColumn = range.EndColumn;
                lower.StartRow = range.StartRow + count;
                lower.EndRow = area.EndRow + count;
                parts.Add(lower);
            }
            // Columns right of range are not under the insertion, so they keep area's original
            // rows.
            CellArea rightSide = default(CellArea);
            rightSide.StartRow = area.StartRow;
            rightSide.EndRow = area.EndRow;
            rightSide.StartColumn = range.EndColumn + 1;
            rightSide.EndColumn = area.EndColumn;
            parts.Add(rightSide);
            changed = true;
            return parts;
        }
        // Range starts inside area, so columns left of it are untouched.
        CellArea left = default(CellArea);
        left.StartRow = area.StartRow;
        left.EndRow = area.EndRow;
        left.StartColumn = area.StartColumn;
        left.EndColumn = range.StartColumn - 1;
        parts.Add(left);
        // Range reaches area's right edge, so only the columns from range.StartColumn onward shift
        // or split.
        if (range.EndColumn >= area.EndColumn)
        {
            if (range.StartRow <= area.StartRow)
            {
                CellArea shifted = default(CellArea);
                shifted.StartColumn = range.StartColumn;
                shifted.EndColumn = area.EndColumn;
                shifted.StartRow = area.StartRow + count;
                shifted.EndRow = area.EndRow + count;
                parts.Add(shifted);
            }
            else
            {
                CellArea upper = default(CellArea);
                upper.StartColumn = range.StartColumn;
                upper.EndColumn = area.EndColumn;
                upper.StartRow = area.StartRow;
                upper.EndRow = range.StartRow - 1;
                parts.Add(upper);
                CellArea lower = default(CellArea);
                lower.StartColumn = range.StartColumn;
                lower.EndColumn = area.EndColumn;
                lower.StartRow = range.StartRow + count;
                lower.EndRow = area.EndRow + count;
                parts.Add(lower);
            }
            changed = true;
            return parts;
        }
        // Range lies strictly inside area's columns, giving a left strip, a right strip and a
        // middle strip that shifts or splits.
        CellArea right = default(CellArea);
        right.StartRow = area.StartRow;
        right.EndRow = area.EndRow;
        right.StartColumn = range.EndColumn + 1;
        right.EndColumn = area.EndColumn;
        parts.Add(right);
        if (range.StartRow <= area.StartRow)
        {
            CellArea shifted = default(CellArea);
            shifted.StartColumn = range.StartColumn;
            shifted.EndColumn = range.EndColumn;
            shifted.StartRow = area.StartRow + count;
            shifted.EndRow = area.EndRow + count;
            parts.Add(shifted);
        }
        else
        {
            CellArea upper = default(CellArea);
            upper.StartColumn = range.StartColumn;
            upper.EndColumn = range.EndColumn;
            upper.StartRow = area.StartRow;
            upper.EndRow = range.StartRow - 1;
            parts.Add(upper);
            CellArea lower = default(CellArea);
            lower.StartColumn = range.StartColumn;
            lower.EndColumn = range.EndColumn;
            lower.StartRow = range.StartRow + count;
            lower.EndRow = area.EndRow + count;
            parts.Add(lower);
        }
        changed = true;
        return parts;
    }

    /// <summary>
    /// Cuts area at range's column edges like ShiftRowsInArea. The difference is that when the
    /// insertion row falls inside area, below its top, the strip under range grows by count instead
    /// of splitting, so it stays one rectangle. isLargeSheet chooses 65535 or 1048575 as the last
    /// row. An area running from row 0 to that last row spans whole columns, and it is returned
    /// with changed false and no pieces.
    /// </summary>
    internal static ArrayList ShiftAreaDifference(bool isLargeSheet, CellArea range, int count, CellArea area, out bool changed)
    {
        ArrayList parts = new ArrayList();
        if (range.StartColumn > area.EndColumn || range.EndColumn < area.StartColumn || range.StartRow > area.EndRow)
        {
            changed = false;
            return parts;
        }
        // The small-sheet branch repeats the large-sheet logic below, with 65535 as the limit.
        if (!isLargeSheet)
        {
            if (area.StartRow == 0 && area.EndRow >= 65535)
            {
                changed = false;
                return parts;
            }
            if (range.StartColumn <= area.StartColumn)
            {
                if (range.EndColumn >= area.EndColumn)
                {
                    // The whole area moves down, and its end is clamped to the last row. For
                    // example, rows 65530-65534 moved by 3 become rows 65533-65535.
                    if (range.StartRow <= area.StartRow)
                    {
                        area.StartRow += count;
                        area.EndRow += count;
                        if (area.EndRow > 65535)
                        {
                            area.EndRow = 65535;
                        }
                        parts.Add(area);
                        changed = true;
                        return parts;
                    }
                    // Insertion inside the area stretches it. For example, rows 2-9 with 3 rows
                    // inserted at row 5 become rows 2-12.
                    area.EndRow += count;
                    parts.Add(area);
                    changed = true;
                    return parts;
                }
                // Only the strip under range moves or grows; the strip to its right keeps its
                // rows.
                if (range.StartRow <= area.StartRow)
                {
                    CellArea shifted = default(CellArea);
                    shifted.StartColumn = area.StartColumn;
                    shifted.EndColumn = range.EndColumn;
                    shifted.StartRow = area.StartRow + count;
                    shifted.EndRow = area.EndRow + count;
                    parts.Add(shifted);
                }
                else
                {
                    CellArea grown = default(CellArea);
                    grown.StartColumn = area.StartColumn;
                    grown.EndColumn = range.EndColumn;
                    grown.StartRow = area.StartRow;
                    grown.EndRow = area.EndRow + count;
                    parts.Add(grown);
                }
                CellArea rightSide = default(CellArea);
                rightSide.StartRow = area.StartRow;
                rightSide.EndRow = area.EndRow;
                rightSide.StartColumn = range.EndColumn + 1;
                rightSide.EndColumn = area.EndColumn;
                parts.Add(rightSide);
                changed = true;
                return parts;
            }
            // Range starts inside area, so the strip left of it is unchanged.
            CellArea leftSide = default(CellArea);
            leftSide.StartRow = area.StartRow;
            leftSide.EndRow = area.EndRow;
            leftSide.StartColumn = area.StartColumn;
            leftSide.EndColumn = range.StartColumn - 1;
            parts.Add(leftSide);
            if (range.EndColumn >= area.EndColumn)
            {
                if (range.StartRow <= area.StartRow)
                {
                    CellArea shifted = default(CellArea);
                    shifted.StartColumn = range.StartColumn;
                    shifted.EndColumn = area.EndColumn;
                    shifted.StartRow = area.StartRow + count;
                    shifted.EndRow = area.EndRow + count;
                    parts.Add(shifted);
                }
                else
                {
                    CellArea grown = default(CellArea);
                    grown.StartColumn = range.StartColumn;
                    grown.EndColumn = area.EndColumn;
                    grown.StartRow = area.StartRow;
                    grown.EndRow = area.EndRow + count;
                    parts.Add(grown);
                }
                changed = true;
                return parts;
            }
            if (range.StartRow <= area.StartRow)
            {
                CellArea shifted = default(CellArea);
                shifted.StartColumn = range.StartColumn;
                shifted.EndColumn = range.EndColumn;
                shifted.StartRow = area.StartRow + count;
                shifted.EndRow = area.EndRow + count;
                // In this branch the moved strip's end is clamped to 65535.
                if (shifted.EndRow > 65535)
                {
                    shifted.EndRow = 65535;
                }
                parts.Add(shifted);
            }
            else
            {
                CellArea grown = default(CellArea);
                grown.StartColumn = range.StartColumn;
                grown.EndColumn = range.EndColumn;
                grown.StartRow = area.StartRow;
                grown.EndRow = area.EndRow + count;
                parts.Add(grown);
            }
            // The strip right of range keeps area's original rows.
            CellArea rest = default(CellArea);
            rest.StartRow = area.StartRow;
            rest.EndRow = area.EndRow;
            rest.StartColumn = range.EndColumn + 1;
            rest.EndColumn = area.EndColumn;
            parts.Add(rest);
            changed = true;
            return parts;
        }
        // On the large-sheet path the whole-column test and the clamping use 1048575.
        if (area.StartRow == 0 && area.EndRow >= 1048575)
        {
            changed = false;
            return parts;
        }
        if (range.StartColumn <= area.StartColumn)
        {
            if (range.EndColumn >= area.EndColumn)
            {
                if (range.StartRow <= area.StartRow)
                {
                    area.StartRow += count;
                    area.EndRow += count;
                    // Whole-area moves are clamped to the last row here as well.
                    if (area.EndRow > 1048575)
                    {
                        area.EndRow = 1048575;
                    }
                    parts.Add(area);
                    changed = true;
                    return parts;
                }
                // Insertion inside the area grows it by count with no clamp.
                area.EndRow += count;
                parts.Add(area);
                changed = true;
                return parts;
            }
            if (range.StartRow <= area.StartRow)
            {
                CellArea shifted = default(CellArea);
                shifted.StartColumn = area.StartColumn;
                shifted.EndColumn = range.EndColumn;
                shifted.StartRow = area.StartRow + count;
                shifted.EndRow = area.EndRow + count;
                parts.Add(shifted);
            }
            else
            {
                CellArea grown = default(CellArea);
                grown.StartColumn = area.StartColumn;
                grown.EndColumn = range.EndColumn;
                grown.StartRow = area.StartRow;
                grown.EndRow = area.EndRow + count;
                parts.Add(grown);
            }
            CellArea rightSide = default(CellArea);
            rightSide.StartRow = area.StartRow;
            rightSide.EndRow = area.EndRow;
            rightSide.StartColumn = range.EndColumn + 1;
            rightSide.EndColumn = area.EndColumn;
            parts.Add(rightSide);
            changed = true;
            return parts;
        }
        // From here on the cuts match the small-sheet branch, without the 65535 clamps.
        CellArea left = default(CellArea);
        left.StartRow = area.StartRow;
        left.EndRow = area.EndRow;
        left.StartColumn = area.StartColumn;
        left.EndColumn = range.StartColumn - 1;
        parts.Add(left);
        if (range.EndColumn >= area.EndColumn)
        {
            if (range.StartRow <= area.StartRow)
            {
                CellArea shifted = default(CellArea);
                shifted.StartColumn = range.StartColumn;
                shifted.EndColumn = area.EndColumn;
                shifted.StartRow = area.StartRow + count;
                shifted.EndRow = area.EndRow + count;
                parts.Add(shifted);
            }
            else
            {
                CellArea grown = default(CellArea);
                grown.StartColumn = range.StartColumn;
                grown.EndColumn = area.EndColumn;
                grown.StartRow = area.StartRow;
                grown.EndRow = area.EndRow + count;
                parts.Add(grown);
            }
            changed = true;
            return parts;
        }
        if (range.StartRow <= area.StartRow)
        {
            CellArea shifted = default(CellArea);
            shifted.StartColumn = range.StartColumn;
            shifted.EndColumn = range.EndColumn;
            shifted.StartRow = area.StartRow + count;
            shifted.EndRow = area.EndRow + count;
            parts.Add(shifted);
        }
        else
        {
            CellArea grown = default(CellArea);
            grown.StartColumn = range.StartColumn;
            grown.EndColumn = range.EndColumn;
            grown.StartRow = area.StartRow;
            grown.EndRow = area.EndRow + count;
            parts.Add(grown);
        }
        CellArea right = default(CellArea);
        right.StartRow = area.StartRow;
        right.EndRow = area.EndRow;
        right.StartColumn = range.EndColumn + 1;
        right.EndColumn = area.EndColumn;
        parts.Add(right);
        changed = true;
        return parts;
    }

    /// <summary>
    /// Runs ShiftRowsOfArea on each entry in order, appending pieces to kept and moved. areas
    /// itself is not changed.
    /// </summary>
    internal static void ApplyRowShiftToList(ArrayList areas, bool isLargeSheet, CellArea range, int count, ArrayList kept, ArrayList moved)
    {
        for (int j = 0; j < areas.Count; j++)
        {
            ShiftRowsOfArea(isLargeSheet, range, count, (CellArea)areas[j], kept, moved);
        }
    }

    /// <summary>
    /// Runs DeleteColumnsOfArea on each entry in order, appending pieces to kept and moved. areas
    /// itself is not changed.
    /// </summary>
    internal static void ApplyRowDeleteToList(ArrayList areas, bool isLargeSheet, CellArea range, int count, ArrayList kept, ArrayList moved)
    {
        for (int j = 0; j < areas.Count; j++)
        {
            DeleteColumnsOfArea(isLargeSheet, range, count, (CellArea)areas[j], kept, moved);
        }
    }

    /// <summary>
    /// Uses the same cuts as ShiftAreaDifference but sorts the pieces. Pieces that move down by
    /// count go to moved, and pieces that stay in place or grow there go to kept. Areas spanning
    /// whole columns, from row 0 to the last row, go to kept unchanged. Nothing is clamped.
    /// </summary>
    internal static void ShiftRowsOfArea(bool isLargeSheet, CellArea range, int count, CellArea area, ArrayList kept, ArrayList moved)
    {
        // An area that range does not touch goes to kept as is.
        if (range.StartColumn > area.EndColumn || range.EndColumn < area.StartColumn || range.StartRow > area.EndRow)
        {
            kept.Add(area);
            return;
        }
        if (!isLargeSheet)
        {
            if (area.StartRow == 0 && area.EndRow >= 65535)
            {
                kept.Add(area);
                return;
            }
        }
        else if (area.StartRow == 0 && area.EndRow >= 1048575)
        {
            kept.Add(area);
            return;
        }
        if (range.StartColumn <= area.StartColumn)
        {
            if (range.EndColumn >= area.EndColumn)
            {
                // Insertion at or above the top moves the whole area, so it is listed in moved.
                if (range.StartRow <= area.StartRow)
                {
                    area.StartRow += count;
                    area.EndRow += count;
                    moved.Add(area);
                    return;
                }
                // Insertion inside the area grows it in place, so it is listed in kept. For
                // example, rows 2-9 with 3 rows inserted at row 5 become rows 2-12.
                area.EndRow += count;
                kept.Add(area);
                return;
            }
            // Of the strip under range, only the part that moves goes to moved, and the strip
            // right of range goes to kept.
            if (range.StartRow <= area.StartRow)
            {
                CellArea shifted = default(CellArea);
                shifted.StartColumn = area.StartColumn;
                shifted.EndColumn = range.EndColumn;
                shifted.StartRow = area.StartRow + count;
                shifted.EndRow = area.EndRow + count;
                moved.Add(shifted);
            }
            else
            {
                CellArea grown = default(CellArea);
                grown.StartColumn = area.StartColumn;
                grown.EndColumn = range.EndColumn;
                grown.StartRow = area.StartRow;
                grown.EndRow = area.EndRow + count;
                kept.Add(grown);
            }
            CellArea rightSide = default(CellArea);
            rightSide.StartRow = area.StartRow;
            rightSide.EndRow = area.EndRow;
            rightSide.StartColumn = range.EndColumn + 1;
            rightSide.EndColumn = area.EndColumn;
            kept.Add(rightSide);
            return;
        }
        // Range starts inside area, so the left strip is kept unchanged.
        CellArea left = default(CellArea);
        left.StartRow = area.StartRow;
        left.EndRow = area.EndRow;
        left.StartColumn = area.StartColumn;
        left.EndColumn = range.StartColumn - 1;
        kept.Add(left);
        if (range.EndColumn >= area.EndColumn)
        {
            if (range.StartRow <= area.StartRow)
            {
                CellArea shifted = default(CellArea);
                shifted.StartColumn = range.StartColumn;
                shifted.EndColumn = area.EndColumn;
                shifted.StartRow = area.StartRow + count;
                shifted.EndRow = area.EndRow + count;
                moved.Add(shifted);
            }
            else
            {
                CellArea grown = default(CellArea);
                grown.StartColumn = range.StartColumn;
                grown.EndColumn = area.EndColumn;
                grown.StartRow = area.StartRow;
                grown.EndRow = area.EndRow + count;
                kept.Add(grown);
            }
            return;
        }
        else if (range.StartRow <= area.StartRow)
        {
            // Range lies strictly inside area's columns. The middle strip moves or grows, and the
            // right strip below is kept.
            CellArea shifted = default(CellArea);
            shifted.StartColumn = range.StartColumn;
            shifted.EndColumn = range.EndColumn;
            shifted.StartRow = area.StartRow + count;
            shifted.EndRow = area.EndRow + count;
            moved.Add(shifted);
        }
        else
        {
            CellArea grown = default(CellArea);
            grown.StartColumn = range.StartColumn;
            grown.EndColumn = range.EndColumn;
            grown.StartRow = area.StartRow;
            grown.EndRow = area.EndRow + count;
            kept.Add(grown);
        }
        CellArea right = default(CellArea);
        right.StartRow = area.StartRow;
        right.EndRow = area.EndRow;
        right.StartColumn = range.EndColumn + 1;
        right.EndColumn = area.EndColumn;
        kept.Add(right);
    }

    /// <summary>
    /// Deletes rows range.StartRow..range.EndRow from area and moves rows below the block up by
    /// count, so count should equal the block's height. Every piece goes to moved. For example,
    /// area rows 10-19 with rows 12-14 deleted and count 3 becomes rows 10-16.
    /// </summary>
    internal static void DeleteRowsOfArea(bool isLargeSheet, CellArea range, int count, CellArea area, ArrayList kept, ArrayList moved)
    {
        if (range.StartRow <= area.StartRow)
        {
            // A block wholly above the area moves it up. For example, area rows 10-19 with rows
            // 2-4 deleted and count 3 becomes rows 7-16.
            if (range.EndRow < area.StartRow)
            {
                area.StartRow -= count;
                area.EndRow -= count;
                moved.Add(area);
                return;
            }
            // A block covering the top leaves the rows below it, moved up. For example, area rows
            // 10-19 with rows 8-12 deleted and count 5 becomes rows 8-14. If the block also
            // reaches the bottom, neither branch runs and the area is dropped from both lists.
            if (range.EndRow < area.EndRow)
            {
                CellArea remainder = CellArea.CreateCellArea(range.EndRow + 1, area.StartColumn, area.EndRow, area.EndColumn);
                remainder.StartRow -= count;
                remainder.EndRow -= count;
                moved.Add(remainder);
                return;
            }
        }
        else
        {
            // The block starts inside the area, and DeleteColumnsOfArea has already filtered out
            // blocks below it. A block ending before the bottom shrinks the area by count. A block
            // reaching the bottom cuts the area back to the rows above the block; for example,
            // rows 10-19 with rows 15-25 deleted become rows 10-14.
            if (range.EndRow < area.EndRow)
            {
                area.EndRow -= count;
                moved.Add(area);
                return;
            }
            area.EndRow = range.StartRow - 1;
            moved.Add(area);
        }
    }

    /// <summary>
    /// Does the same arithmetic as DeleteRowsOfArea but returns a single boxed result instead of
    /// filling lists. It returns null when the block covers the area, and returns the area
    /// unchanged when the block starts below it.
    /// </summary>
    internal static object ShiftAreaRows(CellArea range, int count, CellArea area)
    {
        if (range.StartRow <= area.StartRow)
        {
            if (range.EndRow < area.StartRow)
            {
                area.StartRow -= count;
                area.EndRow -= count;
            }
            else
            {
                if (range.EndRow < area.EndRow)
                {
                    CellArea remainder = CellArea.CreateCellArea(range.EndRow + 1, area.StartColumn, area.EndRow, area.EndColumn);
                    remainder.StartRow -= count;
                    remainder.EndRow -= count;
                    return remainder;
                }
                return null;
            }
        }
        else if (range.StartRow <= area.EndRow)
        {
            if (range.EndRow < area.EndRow)
            {
                area.EndRow -= count;
            }
            else
            {
                area.EndRow = range.StartRow - 1;
            }
        }
        return area;
    }

    /// <summary>
    /// Deletes rows range.StartRow..range.EndRow, but only under range's columns. Area is cut at
    /// range's column edges. The strip under range goes through DeleteRowsOfArea into moved, and
    /// the strips beside it go to kept unchanged. For example, area rows 10-19 and columns 0-9,
    /// with rows 2-4 deleted under columns 3-5 and count 3, gives kept columns 0-2, moved columns
    /// 3-5 as rows 7-16, and kept columns 6-9.
    /// </summary>
    internal static void DeleteColumnsOfArea(bool isLargeSheet, CellArea range, int count, CellArea area, ArrayList kept, ArrayList moved)
    {
        // A block wholly above the area is not filtered out here, so it still moves the covered
        // strip up.
        if (range.StartColumn > area.EndColumn || range.EndColumn < area.StartColumn || range.StartRow > area.EndRow)
        {
            kept.Add(area);
            return;
        }
        // Areas spanning whole columns go to kept unchanged.
        if (!isLargeSheet)
        {
            if (area.StartRow == 0 && area.EndRow >= 65535)
            {
                kept.Add(area);
                return;
            }
        }
        else if (area.StartRow == 0 && area.EndRow >= 1048575)
        {
            kept.Add(area);
            return;
        }
        if (range.StartColumn <= area.StartColumn)
        {
            if (range.EndColumn >= area.EndColumn)
            {
                DeleteRowsOfArea(isLargeSheet, range, count, area, kept, moved);
                return;
            }
            // Range covers the left part of the columns: that strip is deleted from, and the rest
            // to the right is kept.
            CellArea covered = CellArea.CreateCellArea(area.StartRow, area.StartColumn, area.EndRow, range.EndColumn);
            DeleteRowsOfArea(isLargeSheet, range, count, covered, kept, moved);
            CellArea rest = CellArea.CreateCellArea(area.StartRow, range.EndColumn + 1, area.EndRow, area.EndColumn);
            kept.Add(rest);
        }
        else
        {
            // Range starts inside the columns: the left strip is kept, and the strip from
            // range.StartColumn onward is handled next.
            CellArea leftSide = CellArea.CreateCellArea(area.StartRow, area.StartColumn, area.EndRow, range.StartColumn - 1);
            kept.Add(leftSide);
            CellArea rest = CellArea.CreateCellArea(area.StartRow, range.StartColumn, area.EndRow, area.EndColumn);
            if (range.EndColumn >= area.EndColumn)
            {
                DeleteRowsOfArea(isLargeSheet, range, count, rest, kept, moved);
                return;
            }
            CellArea covered = CellArea.CreateCellArea(area.StartRow, range.StartColumn, area.EndRow, range.EndColumn);
            DeleteRowsOfArea(isLargeSheet, range, count, covered, kept, moved);
            // rest is reused as the strip right of range once the covered strip has been handled.
            rest.StartColumn = range.EndColumn + 1;
            kept.Add(rest);
        }
    }

    /// <summary>
    /// Cuts area horizontally at range's row edges into two or three pieces that together still
    /// cover all of area, including the overlapping band. For example, area rows 0-9 with range
    /// rows 3-5 gives rows 0-2, 3-5 and 6-9. split is true whenever pieces are returned.
    /// </summary>
    internal static ArrayList SubtractRows(CellArea range, CellArea area, out bool split)
    {
        ArrayList parts = new ArrayList();
        // No pieces and split false when the row spans do not meet, or when range starts right of
        // area.
        if (range.StartRow > area.EndRow || range.EndRow < area.StartRow || range.StartColumn > area.EndColumn)
        {
            split = false;
            return parts;
        }
        if (range.StartRow <= area.StartRow)
        {
            // A range covering every row of the area also gives no pieces and split false.
            if (range.EndRow >= area.EndRow)
            {
                split = false;
                return parts;
            }
            CellArea overlap = default(CellArea);
            overlap.StartRow = area.StartRow;
            overlap.EndRow = range.EndRow;
            overlap.StartColumn = area.StartColumn;
            overlap.EndColumn = area.EndColumn;
            parts.Add(overlap);
            CellArea below = default(CellArea);
            below.StartRow = range.EndRow + 1;
            below.EndRow = area.EndRow;
            below.StartColumn = area.StartColumn;
            below.EndColumn = area.EndColumn;
            parts.Add(below);
            split = true;
            return parts;
        }
        // Range starts below the top, so the band above it is always a piece.
        CellArea above = default(CellArea);
        above.StartColumn = area.StartColumn;
        above.EndColumn = area.EndColumn;
        above.StartRow = area.StartRow;
        above.EndRow = range.StartRow - 1;
        parts.Add(above);
        if (range.EndRow >= area.EndRow)
        {
            CellArea overlap = default(CellArea);
            overlap.StartRow = range.StartRow;
            overlap.EndRow = area.EndRow;
            overlap.StartColumn = area.StartColumn;
            overlap.EndColumn = area.EndColumn;
            parts.Add(overlap);
            split = true;
            return parts;
        }
        CellArea middle = default(CellArea);
        middle.StartRow = range.StartRow;
        middle.EndRow = range.EndRow;
        middle.StartColumn = area.StartColumn;
        middle.EndColumn = area.EndColumn;
        parts.Add(middle);
        CellArea bottom = default(CellArea);
        bottom.StartColumn = area.StartColumn;
        bottom.EndColumn = area.EndColumn;
        bottom.StartRow = range.EndRow + 1;
        bottom.EndRow = area.EndRow;
        parts.Add(bottom);
        split = true;
        return parts;
    }

    /// <summary>
    /// Cuts area vertically at range's column edges into two or three pieces that together cover
    /// it. For example, area columns 0-9 with range columns 3-5 gives columns 0-2, 3-5 and 6-9.
    /// </summary>
    internal static ArrayList SubtractColumns(CellArea range, CellArea area, out bool split)
    {
        ArrayList parts = new ArrayList();
        if (range.StartColumn > area.EndColumn || range.EndColumn < area.StartColumn || range.StartRow > area.EndRow)
        {
            split = false;
            return parts;
        }
        if (range.StartColumn <= area.StartColumn)
        {
            // Unlike SubtractRows, a range covering every column returns an empty list with split
            // true.
            if (range.EndColumn >= area.EndColumn)
            {
                split = true;
                return parts;
            }
            CellArea overlap = default(CellArea);
            overlap.StartColumn = area.StartColumn;
            overlap.EndColumn = range.EndColumn;
            overlap.StartRow = area.StartRow;
            overlap.EndRow = area.EndRow;
            parts.Add(overlap);
            CellArea after = default(CellArea);
            after.StartRow = area.StartRow;
            after.EndRow = area.EndRow;
            after.StartColumn = range.EndColumn + 1;
            after.EndColumn = area.EndColumn;
            parts.Add(after);
            split = true;
            return parts;
        }
        CellArea before = default(CellArea);
        before.StartRow = area.StartRow;
        before.EndRow = area.EndRow;
        before.StartColumn = area.StartColumn;
        before.EndColumn = range.StartColumn - 1;
        parts.Add(before);
        if (range.EndColumn >= area.EndColumn)
        {
            CellArea overlap = default(CellArea);
            overlap.StartColumn = range.StartColumn;
            overlap.EndColumn = area.EndColumn;
            overlap.StartRow = area.StartRow;
            overlap.EndRow = area.EndRow;
            parts.Add(overlap);
            split = true;
            return parts;
        }
        CellArea middle = default(CellArea);
        middle.StartColumn = range.StartColumn;
        middle.EndColumn = range.EndColumn;
        middle.StartRow = area.StartRow;
        middle.EndRow = area.EndRow;
        parts.Add(middle);
        CellArea tail = default(CellArea);
        tail.StartRow = area.StartRow;
        tail.EndRow = area.EndRow;
        tail.StartColumn = range.EndColumn + 1;
        tail.EndColumn = area.EndColumn;
        parts.Add(tail);
        split = true;
        return parts;
    }

    /// <summary>
    /// Inserts count columns at range.StartColumn, but only within range's rows. Area is cut at
    /// range's top and bottom row edges. In the bands inside range's rows, columns at or after the
    /// insertion column move right by count, leaving a gap of count columns when the insertion is
    /// inside the area. range.EndColumn is never read.
    /// </summary>
    internal static ArrayList ShiftRowsOutsideArea(CellArea range, int count, CellArea area, out bool changed)
    {
        ArrayList parts = new ArrayList();
        // With no overlap the result is a one-item list holding area unchanged and changed false.
        if (range.StartRow > area.EndRow || range.EndRow < area.StartRow || range.StartColumn > area.EndColumn)
        {
            parts.Add(area);
            changed = false;
            return parts;
        }
        if (range.StartRow <= area.StartRow)
        {
            if (range.EndRow >= area.EndRow)
            {
                // Insertion at or left of area's left edge moves the whole area. For example,
                // columns 2-6 with 2 columns inserted at column 2 become columns 4-8.
                if (range.StartColumn <= area.StartColumn)
                {
                    area.StartColumn += count;
                    area.EndColumn += count;
                    parts.Add(area);
                    changed = true;
                    return parts;
                }
                // Insertion inside the columns splits the area. For example, columns 2-6 with 2
                // columns inserted at column 4 give columns 2-3 and columns 6-8.
                CellArea leftPart = default(CellArea);
                leftPart.StartRow = area.StartRow;
                leftPart.EndRow = area.EndRow;
                leftPart.StartColumn = area.StartColumn;
                leftPart.EndColumn = range.StartColumn - 1;
                parts.Add(leftPart);
                CellArea shiftedPart = default(CellArea);
                shiftedPart.StartRow = area.StartRow;
                shiftedPart.EndRow = area.EndRow;
                shiftedPart.StartColumn = range.StartColumn + count;
                shiftedPart.EndColumn = area.EndColumn + count;
                parts.Add(shiftedPart);
                changed = true;
                return parts;
            }
            // Range covers only the top rows: that band shifts or splits, and the band below keeps
            // its columns.
            if (range.StartColumn <= area.StartColumn)
            {
                CellArea shiftedTop = default(CellArea);
                shiftedTop.StartRow = area.StartRow;
                shiftedTop.EndRow = range.EndRow;
                shiftedTop.StartColumn = area.StartColumn + count;
                shiftedTop.EndColumn = area.EndColumn + count;
                parts.Add(shiftedTop);
                CellArea bottomPart = default(CellArea);
                bottomPart.StartRow = range.EndRow + 1;
                bottomPart.EndRow = area.EndRow;
                bottomPart.StartColumn = area.StartColumn;
                bottomPart.EndColumn = area.EndColumn;
                parts.Add(bottomPart);
                changed = true;
                return parts;
            }
            CellArea leftSide = default(CellArea);
            leftSide.StartRow = area.StartRow;
            leftSide.EndRow = range.EndRow;
            leftSide.StartColumn = area.StartColumn;
            leftSide.EndColumn = range.StartColumn - 1;
            parts.Add(leftSide);
            CellArea shiftedSide = default(CellArea);
            shiftedSide.StartRow = area.StartRow;
            shiftedSide.EndRow = range.EndRow;
            shiftedSide.StartColumn = range.StartColumn + count;
            shiftedSide.EndColumn = area.EndColumn + count;
            parts.Add(shiftedSide);
            CellArea below = default(CellArea);
            below.StartRow = range.EndRow + 1;
            below.EndRow = area.EndRow;
            below.StartColumn = area.StartColumn;
            below.EndColumn = area.EndColumn;
            parts.Add(below);
            changed = true;
            return parts;
        }
        // Range starts below the top, so the band above it is untouched.
        CellArea above = default(CellArea);
        above.StartColumn = area.StartColumn;
        above.EndColumn = area.EndColumn;
        above.StartRow = area.StartRow;
        above.EndRow = range.StartRow - 1;
        parts.Add(above);
        if (range.EndRow >= area.EndRow)
        {
            if (range.StartColumn <= area.StartColumn)
            {
                CellArea shifted = default(CellArea);
                shifted.StartRow = range.StartRow;
                shifted.EndRow = area.EndRow;
                shifted.StartColumn = area.StartColumn + count;
                shifted.EndColumn = area.EndColumn + count;
                parts.Add(shifted);
                changed = true;
                return parts;
            }
            CellArea leftPart = default(CellArea);
            leftPart.StartRow = range.StartRow;
            leftPart.EndRow = area.EndRow;
            leftPart.StartColumn = area.StartColumn;
            leftPart.EndColumn = range.StartColumn - 1;
            parts.Add(leftPart);
            CellArea shiftedPart = default(CellArea);
            shiftedPart.StartRow = range.StartRow;
            shiftedPart.EndRow = area.EndRow;
            shiftedPart.StartColumn = range.StartColumn + count;
            shiftedPart.EndColumn = area.EndColumn + count;
            parts.Add(shiftedPart);
            changed = true;
            return parts;
        }
        // Range lies strictly inside the rows. The band below is untouched, and the middle band
        // shifts or splits.
        CellArea belowRange = default(CellArea);
        belowRange.StartColumn = area.StartColumn;
        belowRange.EndColumn = area.EndColumn;
        belowRange.StartRow = range.EndRow + 1;
        belowRange.EndRow = area.EndRow;
        parts.Add(belowRange);
        if (range.StartColumn <= area.StartColumn)
        {
            CellArea shifted = default(CellArea);
            shifted.StartRow = range.StartRow;
            shifted.EndRow = range.EndRow;
            shifted.StartColumn = area.StartColumn + count;
            shifted.EndColumn = area.EndColumn + count;
            parts.Add(shifted);
        }
        else
        {
            CellArea leftPart = default(CellArea);
            leftPart.StartRow = range.StartRow;
            leftPart.EndRow = range.EndRow;
            leftPart.StartColumn = area.StartColumn;
            leftPart.EndColumn = range.StartColumn - 1;
            parts.Add(leftPart);
            CellArea shiftedPart = default(CellArea);
            shiftedPart.StartRow = range.StartRow;
            shiftedPart.EndRow = range.EndRow;
            shiftedPart.StartColumn = range.StartColumn + count;
            shiftedPart.EndColumn = area.EndColumn + count;
            parts.Add(shiftedPart);
        }
        changed = true;
        return parts;
    }

    /// <summary>
    /// Runs DeleteRowSpanFromArea on each entry in order, appending pieces to kept and moved. areas
    /// itself is not changed.
    /// </summary>
    internal static void ApplyColumnShiftToList(ArrayList areas, bool isLargeSheet, CellArea range, int count, ArrayList kept, ArrayList moved)
    {
        for (int j = 0; j < areas.Count; j++)
        {
            DeleteRowSpanFromArea(isLargeSheet, range, count, (CellArea)areas[j], kept, moved);
        }
    }

    /// <summary>
    /// Runs ShiftColumnsOfArea on each entry in order, appending pieces to kept and moved. areas
    /// itself is not changed.
    /// </summary>
    internal static void ApplyColumnInsertToList(ArrayList areas, bool isLargeSheet, CellArea range, int count, ArrayList kept, ArrayList moved)
    {
        for (int j = 0; j < areas.Count; j++)
        {
            ShiftColumnsOfArea(isLargeSheet, range, count, (CellArea)areas[j], kept, moved);
        }
    }

    /// <summary>
    /// Inserts count columns within range's rows and sorts the pieces. Pieces that move right go to
    /// moved, and pieces left in place or widened go to kept. Areas spanning whole rows, from
    /// column 0 to 16383 or to 255 on the small-sheet path, go to kept unchanged.
    /// </summary>
    internal static void ShiftColumnsOfArea(bool isLargeSheet, CellArea range, int count, CellArea area, ArrayList kept, ArrayList moved)
    {
        if (range.StartRow > area.EndRow || range.EndRow < area.StartRow || range.StartColumn > area.EndColumn)
        {
            kept.Add(area);
            return;
        }
        if (isLargeSheet)
        {
            if (area.StartColumn == 0 && area.EndColumn == 16383)
            {
                kept.Add(area);
                return;
            }
        }
        else if (area.StartColumn == 0 && area.EndColumn == 255)
        {
            kept.Add(area);
            return;
        }
        if (range.StartRow <= area.StartRow)
        {
            if (range.EndRow >= area.EndRow)
            {
                if (range.StartColumn <= area.StartColumn)
                {
                    // The whole area moves right. If its start passes 16383 the area is added to
                    // neither list and is dropped. Otherwise its end is clamped; for example,
                    // columns 16380-16383 moved by 2 become columns 16382-16383.
                    area.StartColumn += count;
                    if (area.StartColumn > 16383)
                    {
                        return;
                    }
                    area.EndColumn += count;
                    if (area.EndColumn > 16383)
                    {
                        area.EndColumn = 16383;
                    }
                    moved.Add(area);
                    return;
                }
                // Insertion inside the columns widens the area by count, clamped to 16383, and it
                // stays in kept.
                area.EndColumn += count;
                if (area.EndColumn > 16383)
                {
                    area.EndColumn = 16383;
                }
                kept.Add(area);
                return;
            }
            // Range covers only the top rows: that band moves to moved, and the band below stays
            // in kept.
            if (range.StartColumn <= area.StartColumn)
            {
                CellArea shiftedTop = default(CellArea);
                shiftedTop.StartRow = area.StartRow;
                shiftedTop.EndRow = range.EndRow;
                shiftedTop.StartColumn = area.StartColumn + count;
                shiftedTop.EndColumn = area.EndColumn + count;
                moved.Add(shiftedTop);
                CellArea bottomRest = default(CellArea);
                bottomRest.StartRow = range.EndRow + 1;
                bottomRest.EndRow = area.EndRow;
                bottomRest.StartColumn = area.StartColumn;
                bottomRest.EndColumn = area.EndColumn;
                kept.Add(bottomRest);
                return;
            }
            // Insertion inside the columns widens only the top band; the bottom band keeps its
            // width.
            CellArea grownTop = default(CellArea);
            grownTop.StartRow = area.StartRow;
            grownTop.EndRow = range.EndRow;
            grownTop.StartColumn = area.StartColumn;
            grownTop.EndColumn = area.EndColumn + count;
            kept.Add(grownTop);
            CellArea bottom = default(CellArea);
            bottom.StartRow = range.EndRow + 1;
            bottom.EndRow = area.EndRow;
            bottom.StartColumn = area.StartColumn;
            bottom.EndColumn = area.EndColumn;
            kept.Add(bottom);
        }
        else
        {
            // Range starts below the top, so the band above goes to kept unchanged.
            CellArea above = default(CellArea);
            above.StartColumn = area.StartColumn;
            above.EndColumn = area.EndColumn;
            above.StartRow = area.StartRow;
            above.EndRow = range.StartRow - 1;
            kept.Add(above);
            if (range.EndRow >= area.EndRow)
            {
                if (range.StartColumn <= area.StartColumn)
                {
                    CellArea shifted = default(CellArea);
                    shifted.StartRow = range.StartRow;
                    shifted.EndRow = area.EndRow;
                    shifted.StartColumn = area.StartColumn + count;
                    shifted.EndColumn = area.EndColumn + count;
                    moved.Add(shifted);
                }
                else
                {
                    CellArea grown = default(CellArea);
                    grown.StartRow = range.StartRow;
                    grown.EndRow = area.EndRow;
                    grown.StartColumn = area.StartColumn;
                    grown.EndColumn = area.EndColumn + count;
                    kept.Add(grown);
                }
                return;
            }
            else if (range.StartColumn <= area.StartColumn)
            {
                // Range lies strictly inside the rows. The middle band moves or widens, and the
                // band below is kept.
                CellArea shifted = default(CellArea);
                shifted.StartRow = range.StartRow;
                shifted.EndRow = range.EndRow;
                shifted.StartColumn = area.StartColumn + count;
                shifted.EndColumn = area.EndColumn + count;
                moved.Add(shifted);
            }
            else
            {
                CellArea grown = default(CellArea);
                grown.StartRow = range.StartRow;
                grown.EndRow = range.EndRow;
                grown.StartColumn = area.StartColumn;
                grown.EndColumn = area.EndColumn + count;
                kept.Add(grown);
            }
            CellArea below = default(CellArea);
            below.StartColumn = area.StartColumn;
            below.EndColumn = area.EndColumn;
            below.StartRow = range.EndRow + 1;
            below.EndRow = area.EndRow;
            kept.Add(below);
        }
    }

    /// <summary>
    /// Deletes columns range.StartColumn..range.EndColumn from area and moves columns right of the
    /// block left by count. Every piece goes to moved. For example, area columns 10-19 with columns
    /// 12-14 deleted and count 3 becomes columns 10-16. A block covering the whole area adds
    /// nothing, so the area is dropped.
    /// </summary>
    internal static void DeleteColumnSpanOfArea(bool isLargeSheet, CellArea range, int count, CellArea area, ArrayList kept, ArrayList moved)
    {
        if (range.StartColumn <= area.StartColumn)
        {
            if (range.EndColumn < area.StartColumn)
            {
                area.StartColumn -= count;
                area.EndColumn -= count;
                moved.Add(area);
                return;
            }
            if (range.EndColumn < area.EndColumn)
            {
                // A block covering the left part keeps the columns after it, moved left. For
                // example, columns 10-19 with columns 8-12 deleted and count 5 become columns
                // 8-14.
                CellArea remainder = CellArea.CreateCellArea(area.StartRow, range.EndColumn + 1, area.EndRow, area.EndColumn);
                remainder.StartColumn -= count;
                remainder.EndColumn -= count;
                moved.Add(remainder);
                return;
            }
        }
        else
        {
            if (range.EndColumn < area.EndColumn)
            {
                area.EndColumn -= count;
                moved.Add(area);
                return;
            }
            // A block reaching the right edge cuts the area back to the columns before the block.
            area.EndColumn = range.StartColumn - 1;
            moved.Add(area);
        }
    }

    /// <summary>
    /// Does the same column arithmetic as DeleteColumnSpanOfArea but returns a single boxed result.
    /// It returns null when the block covers the area, and returns the area unchanged when the
    /// block starts right of it.
    /// </summary>
    internal static object ShiftAreaColumns(CellArea range, int count, CellArea area)
    {
        if (range.StartColumn <= area.StartColumn)
        {
            if (range.EndColumn < area.StartColumn)
            {
                area.StartColumn -= count;
                area.EndColumn -= count;
            }
            else
            {
                if (range.EndColumn < area.EndColumn)
                {
                    CellArea remainder = CellArea.CreateCellArea(area.StartRow, range.EndColumn + 1, area.EndRow, area.EndColumn);
                    remainder.StartColumn -= count;
                    remainder.EndColumn -= count;
                    return remainder;
                }
                return null;
            }
        }
        else if (range.StartColumn <= area.EndColumn)
        {
            if (range.EndColumn < area.EndColumn)
            {
                area.EndColumn -= count;
            }
            else
            {
                area.EndColumn = range.StartColumn - 1;
            }
        }
        return area;
    }

    /// <summary>
    /// Deletes columns range.StartColumn..range.EndColumn, but only within range's rows. Area is
    /// cut at range's row edges. The band inside range's rows goes through DeleteColumnSpanOfArea
    /// into moved, and the bands above and below go to kept. A block wholly left of the area is not
    /// filtered out, so it still moves that band left. Areas spanning whole rows are kept
    /// unchanged.
    /// </summary>
    internal static void DeleteRowSpanFromArea(bool isLargeSheet, CellArea range, int count, CellArea area, ArrayList kept, ArrayList moved)
    {
        if (range.StartRow > area.EndRow || range.EndRow < area.StartRow || range.StartColumn > area.EndColumn)
        {
            kept.Add(area);
            return;
        }
        if (isLargeSheet)
        {
            if (area.StartColumn == 0 && area.EndColumn == 16383)
            {
                kept.Add(area);
                return;
            }
        }
        else if (area.StartColumn == 0 && area.EndColumn == 255)
        {
            kept.Add(area);
            return;
        }
        if (range.StartRow <= area.StartRow)
        {
            if (range.EndRow >= area.EndRow)
            {
                DeleteColumnSpanOfArea(isLargeSheet, range, count, area, kept, moved);
                return;
            }
            // Range covers the top rows: that band is deleted from, and the rows below are kept.
            CellArea covered = CellArea.CreateCellArea(area.StartRow, area.StartColumn, range.EndRow, area.EndColumn);
            DeleteColumnSpanOfArea(isLargeSheet, range, count, covered, kept, moved);
            CellArea rest = CellArea.CreateCellArea(range.EndRow + 1, area.StartColumn, area.EndRow, area.EndColumn);
            kept.Add(rest);
        }
        else
        {
            // Range starts below the top, so the rows above it are kept first.
            CellArea aboveSide = CellArea.CreateCellArea(area.StartRow, area.StartColumn, range.StartRow - 1, area.EndColumn);
            kept.Add(aboveSide);
            CellArea rest = CellArea.CreateCellArea(range.StartRow, area.StartColumn, area.EndRow, area.EndColumn);
            if (range.EndRow >= area.EndRow)
            {
                DeleteColumnSpanOfArea(isLargeSheet, range, count, rest, kept, moved);
                return;
            }
            CellArea covered = CellArea.CreateCellArea(range.StartRow, area.StartColumn, range.EndRow, area.EndColumn);
            DeleteColumnSpanOfArea(isLargeSheet, range, count, covered, kept, moved);
            // rest is reused as the band below range once the covered band has been handled.
            rest.StartRow = range.EndRow + 1;
            kept.Add(rest);
        }
    }
}
