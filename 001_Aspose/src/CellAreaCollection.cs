/*
 * Keeps an ordered list of rectangular cell blocks and offers lookups, removals and the
 * bookkeeping that keeps the blocks in step with sheet edits. Adding a block through
 * AddAreaAndClear or MergeAreaWith validates the range, checks it against existing blocks, drops
 * contained ones, moves one cell's content into the top-left cell and clears the others before
 * appending the block. The shift, trim and clamp methods rewrite block bounds when rows or columns
 * move or are limited, and remove blocks that no longer fit. Copy helpers rebuild blocks at new
 * positions by keeping each block's offset from a source origin.
 */
using Aspose.Cells;
using System;
using System.Collections;

/// <summary>
/// Blocks have inclusive start and end rows and columns. A method that changes a block reads it
/// into a local, edits the local and writes it back into InnerList.
/// </summary>
internal sealed class CellAreaCollection : CollectionBase<CellArea>
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [System.Runtime.CompilerServices.IndexerName("cjpe")]
    public CellArea this[int index] => InnerList[index];

    internal void AddArea(CellArea area)
    {
        InnerList.Add(area);
    }

    internal void InsertArea(int index, CellArea area)
    {
        InnerList.Insert(index, area);
    }

    internal void ReplaceArea(int index, CellArea area)
    {
        InnerList[index] = area;
    }

    /// <summary>
    /// Runs every block through CellAreaOps.AdjustRowsForInsert with index and count. The adjusted
    /// block is kept unless the call sets flag or the result's cblm() is true, in which case the
    /// block is removed. The i-- after RemoveAt makes the loop look again at the block that moved
    /// into slot i.
    /// </summary>
    internal void TrimAreasToRowLimit(int index, int count)
    {
        if (InnerList.Count != 0)
        {
            for (int i = 0; i < InnerList.Count; i++)
            {
                CellArea area = InnerList[i];
                bool flag = false;
                area = CellAreaOps.AdjustRowsForInsert(area, index, count, ref flag);
                if (flag || area.cblm())
                {
                    InnerList.RemoveAt(i);
                    i--;
                }
                else
                {
                    InnerList[i] = area;
                }
            }
        }
    }

    /// <summary>
    /// Column counterpart of TrimAreasToRowLimit, with the same remove-or-write-back rule using
    /// CellAreaOps.AdjustColumnsForInsert.
    /// </summary>
    internal void TrimAreasToColumnLimit(int index, int count)
    {
        if (InnerList.Count != 0)
        {
            for (int i = 0; i < InnerList.Count; i++)
            {
                CellArea area = InnerList[i];
                bool flag = false;
                area = CellAreaOps.AdjustColumnsForInsert(area, index, count, ref flag);
                if (flag || area.cblm())
                {
                    InnerList.RemoveAt(i);
                    i--;
                }
                else
                {
                    InnerList[i] = area;
                }
            }
        }
    }

    /// <summary>
    /// Bounds are inclusive on all four sides, so a block at rows 2-4, columns 1-3 contains (4, 3)
    /// but not (5, 3). Returns at the first hit.
    /// </summary>
    internal bool ContainsCell(int row, int column)
    {
        for (int i = 0; i < InnerList.Count; i++)
        {
            CellArea ca = InnerList[i];
            if (ca.StartRow <= row && ca.EndRow >= row && ca.StartColumn <= column && ca.EndColumn >= column)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Looks at blocks that cover row and start right of column but before maxColumn, and returns
    /// the one that starts nearest to column. A block starting exactly at column wins at once.
    /// maxColumn shrinks to each better candidate's start, so later blocks must beat it. Example:
    /// row 5, column 2, maxColumn 10, with blocks starting at columns 7 and then 4, picks 7 first
    /// and then 4. With no candidate, CellArea.cblj is returned.
    /// </summary>
    internal CellArea FindNearestAreaRight(int row, int column, int maxColumn)
    {
        CellArea result = CellArea.cblj;
        for (int i = 0; i < InnerList.Count; i++)
        {
            CellArea ca = InnerList[i];
            if (ca.StartRow <= row && ca.EndRow >= row && ca.StartColumn < maxColumn)
            {
                if (ca.StartColumn > column)
                {
                    result = ca;
                    maxColumn = ca.StartColumn;
                }
                else if (ca.StartColumn == column)
                {
                    return ca;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Returns the first block for which cblo(row, column) is true, or CellArea.cblj when there is
    /// none.
    /// </summary>
    public CellArea FindAreaContaining(int row, int column)
    {
        for (int i = 0; i < InnerList.Count; i++)
        {
            CellArea ca = InnerList[i];
            if (ca.cblo(row, column))
            {
                return ca;
            }
        }
        return CellArea.cblj;
    }

    /// <summary>
    /// Turns the first block that covers the cell into a Range of the block's full size. A block at
    /// rows 2-4, columns 1-3 gives CreateRange(2, 1, 3, 3). Returns null when no block covers the
    /// cell.
    /// </summary>
    public Aspose.Cells.Range CreateRangeAt(Aspose.Cells.Cells cells, int row, int column)
    {
        for (int i = 0; i < InnerList.Count; i++)
        {
            CellArea ca = InnerList[i];
            if (ca.StartRow <= row && ca.EndRow >= row && ca.StartColumn <= column && ca.EndColumn >= column)
            {
                return cells.CreateRange(ca.StartRow, ca.StartColumn, ca.EndRow - ca.StartRow + 1, ca.EndColumn - ca.StartColumn + 1);
            }
        }
        return null;
    }

    /// <summary>
    /// A zero row or column count throws before validation. A single-cell rectangle removes only
    /// the first block that covers that cell, whatever the block's size.
    /// </summary>
    public void RemoveArea(int firstRow, int firstColumn, int totalRows, int totalColumns)
    {
        if (totalRows == 0 || totalColumns == 0)
        {
            throw new CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301354938));
        }

        SheetHelpers.ValidateRange(firstRow, firstColumn, firstRow + totalRows - 1, firstColumn + totalColumns - 1);
        if (totalRows == 1 && totalColumns == 1)
        {
            for (int k = 0; k < InnerList.Count; k++)
            {
                CellArea ca = InnerList[k];
                if (ca.StartRow <= firstRow && ca.EndRow >= firstRow && ca.StartColumn <= firstColumn && ca.EndColumn >= firstColumn)
                {
                    InnerList.RemoveAt(k);
                    break;
                }
            }
            return;
        }
        // A larger rectangle removes every block for which target.cblp(block) is true. The loop
        // runs backward so that removals do not shift blocks it has not checked yet.
        CellArea target = CellArea.CreateCellArea(firstRow, firstColumn, firstRow + totalRows - 1, firstColumn + totalColumns - 1);
        for (int j = InnerList.Count - 1; j >= 0; j--)
        {
            CellArea ca = InnerList[j];
            if (target.cblp(ca))
            {
                InnerList.RemoveAt(j);
            }
        }
    }

    /// <summary>
    /// Same as RemoveArea for a single cell. A larger rectangle removes only the first block whose
    /// four bounds equal it exactly; a block that merely overlaps it or contains it stays.
    /// </summary>
    public void RemoveExactArea(int firstRow, int firstColumn, int totalRows, int totalColumns)
    {
        if (totalRows == 0 || totalColumns == 0)
        {
            throw new CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301354938));
        }

        SheetHelpers.ValidateRange(firstRow, firstColumn, firstRow + totalRows - 1, firstColumn + totalColumns - 1);
        if (totalRows == 1 && totalColumns == 1)
        {
            for (int j = 0; j < InnerList.Count; j++)
            {
                CellArea ca = InnerList[j];
                if (ca.StartRow <= firstRow && ca.EndRow >= firstRow && ca.StartColumn <= firstColumn && ca.EndColumn >= firstColumn)
                {
                    InnerList.RemoveAt(j);
                    break;
                }
            }
            return;
        }
        for (int k = 0; k < InnerList.Count; k++)
        {
            CellArea ca = InnerList[k];
            if (ca.StartRow == firstRow && ca.EndRow == firstRow + totalRows - 1 && ca.StartColumn == firstColumn && ca.EndColumn == firstColumn + totalColumns - 1)
            {
                InnerList.RemoveAt(k);
                break;
            }
        }
    }

    /// <summary>
    /// When silent is set, every refusal becomes a plain return with nothing changed.
    /// </summary>
    public void AddAreaAndClear(Aspose.Cells.Cells cells, int firstRow, int firstColumn, int totalRows, int totalColumns, bool silent)
    {
        if (totalRows == 0 || totalColumns == 0)
        {
            if (silent)
            {
                return;
            }
            throw new CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301354938));
        }
        else
        {
            SheetHelpers.ValidateRange(firstRow, firstColumn, firstRow + totalRows - 1, firstColumn + totalColumns - 1);
            // A single cell is never stored as a block. It returns after validation and leaves the
            // collection unchanged.
            if (totalColumns == 1 && totalRows == 1)
            {
                return;
            }
            CellArea cellArea = CellArea.CreateCellArea(firstRow, firstColumn, firstRow + totalRows - 1, firstColumn + totalColumns - 1);
            // Existing blocks lying fully inside the new one are dropped and replaced by it.
            // Partial overlap is refused, because the blocks could no longer stay disjoint. Blocks
            // are removed only after every check has passed, so an early return keeps them.
            for (int index = 0; index < InnerList.Count; index++)
            {
                CellArea ca = InnerList[index];
                // GetIntersection returns null when the two blocks do not meet, and otherwise the
                // shared rectangle. If that rectangle equals the existing block, the block lies
                // wholly inside the new one.
                object intersection = CellAreaOps.GetIntersection(cellArea, ca);
                if (intersection != null)
                {
                    CellArea cellArea2 = (CellArea)intersection;
                    if (cellArea2.StartRow == ca.StartRow && cellArea2.StartColumn == ca.StartColumn && cellArea2.EndRow == ca.EndRow && cellArea2.EndColumn == ca.EndColumn)
                    {
                        // Contained blocks are removed after all checks below.
                        continue;
                    }
                    else
                    {
                        if (silent)
                        {
                            return;
                        }
                        // The message names the new range and the conflicting block through
                        // AppendRangeReference.
                        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(StringTable.xjd(-301284465));
                        CellAreaOps.AppendRangeReference(stringBuilder, cellArea.StartRow, cellArea.StartColumn, cellArea.EndRow, cellArea.EndColumn);
                        stringBuilder.Append(StringTable.xjd(-301284367));
                        CellAreaOps.AppendRangeReference(stringBuilder, ca.StartRow, ca.StartColumn, ca.EndRow, ca.EndColumn);
                        stringBuilder.Append(StringTable.xjd(-301284415));
                        throw new CellsException(Aspose.Cells.ExceptionType.Limitation, stringBuilder.ToString());
                    }
                }
            }
            // Only blocks wider than one column are checked against the area that cifk() returns
            // for each entry of cells.cbmq.ListObjects. Any intersection refuses the block, or
            // returns quietly when silent is set.
            if (totalColumns > 1)
            {
                for (int j = 0; j < cells.cbmq.ListObjects.Count; j++)
                {
                    CellArea ca = cells.cbmq.ListObjects[j].cifk();
                    if (CellAreaOps.GetIntersection(cellArea, ca) != null)
                    {
                        if (silent)
                        {
                            return;
                        }
                        System.Text.StringBuilder stringBuilder2 = new System.Text.StringBuilder(StringTable.xjd(-301284465));
                        CellAreaOps.AppendRangeReference(stringBuilder2, cellArea.StartRow, cellArea.StartColumn, cellArea.EndRow, cellArea.EndColumn);
                        stringBuilder2.Append(StringTable.xjd(-301284576));
                        throw new CellsException(Aspose.Cells.ExceptionType.Limitation, stringBuilder2.ToString());
                    }
                }
            }
            // This runs only when every overlap was full containment, so it drops exactly the
            // contained blocks. Iterating backward keeps indexes valid during removal.
            for (int index = InnerList.Count - 1; index >= 0; index--)
            {
                if (CellAreaOps.GetIntersection(cellArea, InnerList[index]) != null)
                {
                    InnerList.RemoveAt(index);
                }
            }
            // flag records that the first occupied cell has been handled. cell is the top-left
            // cell, fetched once before the scan.
            bool flag = false;
            Aspose.Cells.Cell cell = cells.cbmz(firstRow, firstColumn, false);
            // Scans the cells row by row, left to right. The first cell whose kind is not
            // ValueKind5.bdpb has its content copied into the top-left cell: kinds bcvh and bdpo
            // go through sne with the stored value, and bdpy goes through cbla, followed by cbjx
            // with its cbko() result. Every such cell except the top-left is then set to null.
            // Example: in a two-by-two block where only the top-right cell is occupied, its
            // content moves to the top-left and the top-right cell is cleared.
            for (int k = firstRow; k < firstRow + totalRows; k++)
            {
                // Rows for which chos returns null are skipped entirely.
                Row row = cells.Rows.chos(k, true, false, false);
                if (row != null)
                {
                    for (int l = firstColumn; l < firstColumn + totalColumns; l++)
                    {
                        Aspose.Cells.Cell cell2 = row.GetCellOrNull(l);
                        if (cell2 != null && cell2.cbju.bwad != ValueKind5.bdpb)
                        {
                            if (!flag)
                            {
                                // When the top-left cell is itself the first occupied cell,
                                // nothing is copied.
                                if (cell2 != cell)
                                {
                                    switch (cell2.cbju.bwad)
                                    {
                                        case ValueKind5.bcvh:
                                        case ValueKind5.bdpo:
                                            cell.sne(cell2.cbju.bwad, cell2.cbju.bwae, true);
                                            break;
                                        case ValueKind5.bdpy:
                                            cell.cbla(cell2, null);
                                            break;
                                    }
                                    cell.cbjx(cell2.cbko());
                                }
                                flag = true;
                            }
                            if (k != firstRow || l != firstColumn)
                            {
                                cell2.PutValue(null);
                            }
                        }
                    }
                }
            }
            // The block is appended after the cells are settled, so it becomes the last entry in
            // the list.
            InnerList.Add(cellArea);
        }
    }

    /// <summary>
    /// Unlike AddAreaAndClear, this has no silent mode and no single-cell shortcut, so a one-by-one
    /// block is stored. With checkOverlap false, no overlap checks or removals run and the block is
    /// appended as given.
    /// </summary>
    public void MergeAreaWith(Aspose.Cells.Cells cells, int firstRow, int firstColumn, int totalRows, int totalColumns, bool checkOverlap, bool mergeOverlapping)
    {
        if (totalRows == 0 || totalColumns == 0)
        {
            throw new CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301354938));
        }

        SheetHelpers.ValidateRange(firstRow, firstColumn, firstRow + totalRows - 1, firstColumn + totalColumns - 1);
        CellArea cellArea = new CellArea
        {
            StartRow = firstRow,
            StartColumn = firstColumn,
            EndRow = firstRow + totalRows - 1,
            EndColumn = firstColumn + totalColumns - 1
        };
        // Because cellArea can grow during this loop, the scan restarts after each growth so that
        // blocks checked earlier are checked again against the enlarged bounds.
        if (checkOverlap)
        {
            for (int j = 0; j < InnerList.Count; j++)
            {
                CellArea ca = InnerList[j];
                object intersection = CellAreaOps.GetIntersection(cellArea, ca);
                if (intersection != null)
                {
                    CellArea cellArea2 = (CellArea)intersection;
                    if (cellArea2.StartRow == ca.StartRow && cellArea2.StartColumn == ca.StartColumn && cellArea2.EndRow == ca.EndRow && cellArea2.EndColumn == ca.EndColumn)
                    {
                        // Contained blocks are removed after the scan, so a refused merge keeps them.
                        continue;
                    }
                    else
                    {
                        // Without mergeOverlapping, a partial overlap throws and the collection is
                        // left unchanged.
                        if (!mergeOverlapping)
                        {
                            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(StringTable.xjd(-301284465));
                            CellAreaOps.AppendRangeReference(stringBuilder, cellArea.StartRow, cellArea.StartColumn, cellArea.EndRow, cellArea.EndColumn);
                            stringBuilder.Append(StringTable.xjd(-301284367));
                            CellAreaOps.AppendRangeReference(stringBuilder, ca.StartRow, ca.StartColumn, ca.EndRow, ca.EndColumn);
                            stringBuilder.Append(StringTable.xjd(-301284415));
                            throw new CellsException(Aspose.Cells.ExceptionType.Limitation, stringBuilder.ToString());
                        }
                        // The block grows to the bounding rectangle of itself and the overlapping
                        // block, and that block is then removed. Example: rows 0-1, columns 0-1
                        // meeting rows 1-3, column 1 grows to rows 0-3, columns 0-1.
                        if (cellArea.StartRow > ca.StartRow)
                        {
                            cellArea.StartRow = ca.StartRow;
                        }
                        if (cellArea.StartColumn > ca.StartColumn)
                        {
                            cellArea.StartColumn = ca.StartColumn;
                        }
                        if (cellArea.EndColumn < ca.EndColumn)
                        {
                            cellArea.EndColumn = ca.EndColumn;
                        }
                        if (cellArea.EndRow < ca.EndRow)
                        {
                            cellArea.EndRow = ca.EndRow;
                        }
                        InnerList.RemoveAt(j);
                        j = -1;
                    }
                }
            }
            // After the scan, every remaining block that meets the possibly enlarged block lies
            // inside it and is removed, iterating backward to keep indexes valid.
            for (int j = InnerList.Count - 1; j >= 0; j--)
            {
                if (CellAreaOps.GetIntersection(cellArea, InnerList[j]) != null)
                {
                    InnerList.RemoveAt(j);
                }
            }
        }
        // The value scan covers only the requested rows and columns, not any bounds gained by
        // growth. The top-left cell is fetched only when the first occupied cell lies elsewhere,
        // and it then receives that cell's content as in AddAreaAndClear.
        bool flag = false;
        for (int k = firstRow; k < firstRow + totalRows; k++)
        {
            Row row = cells.Rows.chos(k, true, false, false);
            if (row != null)
            {
                for (int l = firstColumn; l < firstColumn + totalColumns; l++)
                {
                    Aspose.Cells.Cell cell = row.GetCellOrNull(l);
                    if (cell != null && cell.cbju.bwad != ValueKind5.bdpb)
                    {
                        if (!flag)
                        {
                            if (k != firstRow || l != firstColumn)
                            {
                                Aspose.Cells.Cell cell2 = cells.cbmz(firstRow, firstColumn, false);
                                switch (cell.cbju.bwad)
                                {
                                    case ValueKind5.bcvh:
                                    case ValueKind5.bdpo:
                                        cell2.sne(cell.cbju.bwad, cell.cbju.bwae, true);
                                        break;
                                    case ValueKind5.bdpy:
                                        cell2.cbla(cell, null);
                                        break;
                                }
                                cell2.cbjx(cell.cbko());
                            }
                            flag = true;
                        }
                        if (k != firstRow || l != firstColumn)
                        {
                            cell.PutValue(null);
                        }
                    }
                }
            }
        }
        // The possibly enlarged block is appended last.
        InnerList.Add(cellArea);
    }

    /// <summary>
    /// Returns a new ArrayList that holds the blocks in list order. Adding to it or removing from
    /// it does not change this collection.
    /// </summary>
    internal ArrayList ToArrayList()
    {
        ArrayList arrayList = new ArrayList();
        arrayList.AddRange(InnerList);
        return arrayList;
    }

    /// <summary>
    /// Fills the array from the last index down, so the result has the same order as the list.
    /// </summary>
    internal CellArea[] ToArray()
    {
        CellArea[] array = new CellArea[Count];
        for (int i = InnerList.Count - 1; i >= 0; i--)
        {
            array[i] = (CellArea)InnerList[i];
        }
        return array;
    }

    /// <summary>
    /// Removes blocks that start past row 65535 or column 255, and cuts the ends of the rest back
    /// to those limits. Example: rows 100-70000, columns 0-300 becomes rows 100-65535, columns
    /// 0-255. The row branch also clamps the column, so the last branch handles blocks that overrun
    /// only in columns.
    /// </summary>
    internal void ClampToSheetLimits()
    {
        for (int i = InnerList.Count - 1; i >= 0; i--)
        {
            CellArea CA = InnerList[i];
            if (CA.StartRow > 65535 || CA.StartColumn > 255)
            {
                InnerList.RemoveAt(i);
            }
            else if (CA.EndRow > 65535)
            {
                CA.EndRow = 65535;
                if (CA.EndColumn > 255)
                {
                    CA.EndColumn = 255;
                }
                InnerList[i] = CA;
            }
            else if (CA.EndColumn > 255)
            {
                CA.EndColumn = 255;
                InnerList[i] = CA;
            }
        }
    }

    /// <summary>
    /// Blocks that start right of area.EndColumn and whose rows lie within area's rows move left by
    /// count. Blocks wholly inside area are removed, and all other blocks stay put. Example: with
    /// area at columns 2-4, rows 0-9 and count 3, a block at columns 6-7, rows 1-2 moves to columns
    /// 3-4.
    /// </summary>
    internal void ShiftColumnsLeft(CellArea area, int count)
    {
        for (int i = 0; i < InnerList.Count; i++)
        {
            CellArea CA = InnerList[i];
            if (CA.StartColumn > area.EndColumn)
            {
                if (CA.StartRow >= area.StartRow && CA.EndRow <= area.EndRow)
                {
                    CA.StartColumn = CA.StartColumn - count;
                    CA.EndColumn = CA.EndColumn - count;
                    InnerList[i] = CA;
                }
            }
            else if (CA.StartRow >= area.StartRow && CA.EndRow <= area.EndRow && CA.StartColumn >= area.StartColumn && CA.EndColumn <= area.EndColumn)
            {
                InnerList.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Row counterpart of ShiftColumnsLeft: blocks below area.EndRow within area's columns move up
    /// by count, and blocks inside area are removed.
    /// </summary>
    internal void ShiftRowsUp(CellArea area, int count)
    {
        for (int i = 0; i < InnerList.Count; i++)
        {
            CellArea CA = InnerList[i];
            if (CA.StartRow > area.EndRow)
            {
                if (CA.StartColumn >= area.StartColumn && CA.EndColumn <= area.EndColumn)
                {
                    CA.StartRow = CA.StartRow - count;
                    CA.EndRow = CA.EndRow - count;
                    InnerList[i] = CA;
                }
            }
            else if (CA.StartRow >= area.StartRow && CA.EndRow <= area.EndRow && CA.StartColumn >= area.StartColumn && CA.EndColumn <= area.EndColumn)
            {
                InnerList.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Moves right by count every block that starts at or right of area.StartColumn and whose rows
    /// lie within area's rows. No block is removed, and area.EndColumn is never read. Example: with
    /// area starting at column 3 and count 2, columns 5-6 become 7-8.
    /// </summary>
    internal void ShiftColumnsRight(CellArea area, int count)
    {
        for (int i = 0; i < InnerList.Count; i++)
        {
            CellArea CA = InnerList[i];
            if (area.StartColumn <= CA.StartColumn && CA.StartRow >= area.StartRow && CA.EndRow <= area.EndRow)
            {
                CA.StartColumn += count;
                CA.EndColumn += count;
                InnerList[i] = CA;
            }
        }
    }

    /// <summary>
    /// Row counterpart of ShiftColumnsRight: qualifying blocks at or below area.StartRow, within
    /// area's columns, move down by count.
    /// </summary>
    internal void ShiftRowsDown(CellArea area, int count)
    {
        for (int i = 0; i < InnerList.Count; i++)
        {
            CellArea CA = InnerList[i];
            if (area.StartRow <= CA.StartRow && CA.StartColumn >= area.StartColumn && CA.EndColumn <= area.EndColumn)
            {
                CA.StartRow += count;
                CA.EndRow += count;
                InnerList[i] = CA;
            }
        }
    }

    /// <summary>
    /// Works on the collections reached through source.chaa.cbmu and target.chaa.cbmu, not on this
    /// instance's own list. Target blocks whose relation to the target range is bnsy or bnsv are
    /// removed, those with bnsx are ignored, and all others are kept in list as blocks that a copy
    /// must not hit.
    /// </summary>
    internal void CopyAreasBetween(Aspose.Cells.Range source, Aspose.Cells.Range target, bool transpose)
    {
        CellArea targetArea = target.cgzz;
        var sourceArea = source.cgzz;
        System.Collections.Generic.List<CellArea> list = new System.Collections.Generic.List<CellArea>();
        for (int i = 0; i < target.chaa.cbmu.Count; i++)
        {
            CellArea ca = target.chaa.cbmu[i];
            AreaRelation relation = targetArea.cblm(ca);
            if (relation == AreaRelation.bnsy || relation == AreaRelation.bnsv)
            {
                target.chaa.cbmu.RemoveAt(i);
                i--;
            }
            else if (relation != AreaRelation.bnsx)
            {
                list.Add(ca);
            }
        }
        // The count is read once, so blocks appended below are not scanned again when source and
        // target share one collection.
        int sourceCount = source.chaa.cbmu.Count;
        for (int i = 0; i < sourceCount; i++)
        {
            CellArea ca = source.chaa.cbmu[i];
            // Only blocks wholly inside the source range are copied, and each keeps its offset
            // from the range's top-left; transpose swaps the row and column offsets and sizes.
            // Example: with a source range from row 1, column 1, a block at rows 2-3, columns 1-2
            // has offsets 1 and 0 and size 2 by 2. With the target starting at row 10, column 5,
            // the copy covers rows 11-12, columns 5-6, or rows 10-11, columns 6-7 when transposed.
            if (ca.StartRow >= sourceArea.StartRow && ca.EndRow <= sourceArea.EndRow && ca.StartColumn >= sourceArea.StartColumn && ca.EndColumn <= sourceArea.EndColumn)
            {
                int num = ca.StartRow - sourceArea.StartRow;
                int num2 = ca.StartColumn - sourceArea.StartColumn;
                int num3 = ca.EndRow - ca.StartRow + 1;
                int num4 = ca.EndColumn - ca.StartColumn + 1;
                CellArea cellArea = default(CellArea);
                if (transpose)
                {
                    cellArea.StartRow = targetArea.StartRow + num2;
                    cellArea.EndRow = cellArea.StartRow + num4 - 1;
                    cellArea.StartColumn = targetArea.StartColumn + num;
                    cellArea.EndColumn = cellArea.StartColumn + num3 - 1;
                }
                else
                {
                    cellArea.StartRow = targetArea.StartRow + num;
                    cellArea.EndRow = cellArea.StartRow + num3 - 1;
                    cellArea.StartColumn = targetArea.StartColumn + num2;
                    cellArea.EndColumn = cellArea.StartColumn + num4 - 1;
                }
                // A copy is dropped when cblp returns true for it on any of the kept target
                // blocks.
                bool flag2 = true;
                foreach (CellArea current in list)
                {
                    if (current.cblp(cellArea))
                    {
                        flag2 = false;
                        break;
                    }
                }
                if (flag2)
                {
                    target.chaa.cbmu.AddArea(cellArea);
                }
            }
        }
    }

    /// <summary>
    /// Appends a copy of each source block that lies wholly within columns sourceColumn to
    /// sourceColumn + columnCount - 1. Each copy moves by destColumn - sourceColumn and keeps its
    /// rows; existing blocks are not checked. Example: sourceColumn 2, columnCount 3 and destColumn
    /// 10 turn columns 3-4 into 11-12.
    /// </summary>
    internal void AppendShiftedAreas(CellAreaCollection source, int sourceColumn, int destColumn, int columnCount)
    {
        for (int j = 0; j < source.Count; j++)
        {
            CellArea CA = source[j];
            if (CA.StartColumn >= sourceColumn && CA.EndColumn <= sourceColumn + columnCount - 1)
            {
                CellArea CA2 = new CellArea
                {
                    StartRow = CA.StartRow,
                    EndRow = CA.EndRow,
                    StartColumn = destColumn + CA.StartColumn - sourceColumn,
                    EndColumn = destColumn + CA.StartColumn - sourceColumn + (CA.EndColumn - CA.StartColumn)
                };
                InnerList.Add(CA2);
            }
        }
    }

    /// <summary>
    /// Appends the cblr result for each source block in order, with no overlap checks.
    /// </summary>
    internal void AppendCopiesOf(CellAreaCollection source)
    {
        for (int i = 0; i < source.Count; i++)
        {
            CellArea item = CellArea.cblr(source[i]);
            InnerList.Add(item);
        }
    }

    /// <summary>
    /// Removes blocks that lie wholly in rows destRow to destRow + rowCount - 1. Then it appends
    /// copies of source blocks that lie wholly in rows sourceRow to sourceRow + rowCount - 1, moved
    /// by destRow - sourceRow with columns unchanged. Example: sourceRow 5, destRow 20 and rowCount
    /// 4 turn rows 6-7 into 21-22.
    /// </summary>
    internal void ReplaceRowsFrom(CellAreaCollection source, int sourceRow, int destRow, int rowCount)
    {
        for (int j = Count - 1; j >= 0; j--)
        {
            CellArea val = this[j];
            if (val.StartRow >= destRow && val.EndRow < destRow + rowCount)
            {
                InnerList.Remove(val);
            }
        }
        // The count is read once, so when source is this collection the appended copies are not
        // copied again.
        int num = source.Count;
        CellArea val2;
        for (int k = 0; k < num; k++)
        {
            val2 = source[k];
            if (val2.StartRow >= sourceRow && val2.EndRow < sourceRow + rowCount)
            {
                CellArea item = default(CellArea);
                int num2 = val2.StartRow - sourceRow;
                int num3 = val2.EndRow - val2.StartRow;
                item.StartRow = destRow + num2;
                item.EndRow = item.StartRow + num3;
                item.StartColumn = val2.StartColumn;
                item.EndColumn = val2.EndColumn;
                InnerList.Add(item);
            }
        }
    }

    /// <summary>
    /// Blocks wholly inside source move by the offset from source's top-left to (destRow,
    /// destColumn). Otherwise, blocks wholly inside the totalRows by totalColumns destination are
    /// removed. The move test runs first, so a moved block is not removed in the same pass.
    /// Example: with source starting at row 2, column 2 and destination at row 10, column 4, rows
    /// 3-4, columns 2-3 move to rows 11-12, columns 4-5.
    /// </summary>
    internal void ShiftAreasInRegion(CellArea source, int totalRows, int totalColumns, int destRow, int destColumn)
    {
        for (int j = 0; j < Count; j++)
        {
            CellArea CA = this[j];
            if (source.StartRow <= CA.StartRow && source.EndRow >= CA.EndRow && source.StartColumn <= CA.StartColumn && source.EndColumn >= CA.EndColumn)
            {
                CA.StartRow += destRow - source.StartRow;
                CA.EndRow += destRow - source.StartRow;
                CA.StartColumn += destColumn - source.StartColumn;
                CA.EndColumn += destColumn - source.StartColumn;
                InnerList[j] = CA;
            }
            else if (destRow <= CA.StartRow && destRow + totalRows - 1 >= CA.EndRow && destColumn <= CA.StartColumn && destColumn + totalColumns - 1 >= CA.EndColumn)
            {
                // RemoveAt(j--) removes at j and steps back, so the block that moves into slot j
                // is checked next.
                InnerList.RemoveAt(j--);
            }
        }
    }

    /// <summary>
    /// Takes each block in turn and folds in later blocks that intersect it. When
    /// worksheets.cjet().cisy() is false and CellAreaOps.AreEqual is false, the block grows to the
    /// bounding area of the two and the inner scan restarts from the end, because the larger block
    /// may now meet blocks already passed. Otherwise the later block is simply removed. Example:
    /// rows 0-1, column 0 and rows 1-2, columns 0-1 become rows 0-2, columns 0-1.
    /// </summary>
    internal void MergeOverlappingAreas(WorksheetCollection worksheets)
    {
        if (Count > 1)
        {
            for (int i = 0; i < Count - 1; i++)
            {
                CellArea ca = this[i];
                for (int j = Count - 1; j > i; j--)
                {
                    CellArea ca2 = this[j];
                    if (CellAreaOps.GetIntersection(ca, ca2) != null)
                    {
                        if (!worksheets.cjet().cisy() && !CellAreaOps.AreEqual(ca, ca2))
                        {
                            ca = CellAreaOps.GetBoundingArea(ca, ca2);
                            RemoveAt(j);
                            j = Count;
                        }
                        else
                        {
                            RemoveAt(j);
                        }
                    }
                }
                // The grown block is written back at i only after its inner scan, so later outer
                // steps compare against it.
                ReplaceArea(i, ca);
            }
        }
    }

    /// <summary>
    /// For each block that meets CA, adds the shared rectangle when its top-left differs from the
    /// block's own top-left. Example: a block at rows 2-5, columns 2-5 and a CA at rows 4-8,
    /// columns 0-3 share rows 4-5, columns 2-3, which start on a different row, so that rectangle
    /// is added.
    /// </summary>
    internal CellAreaList GetDifferingAreas(CellArea CA)
    {
        CellAreaList list = new CellAreaList(Count);
        foreach (CellArea CA2 in this)
        {
            object intersection = CellAreaOps.GetIntersection(CA, CA2);
            if (intersection != null)
            {
                CellArea CA3 = (CellArea)intersection;
                if (CA3.StartRow != CA2.StartRow || CA3.StartColumn != CA2.StartColumn)
                {
                    list.bzlb(CA3);
                }
            }
        }
        return list;
    }
}
