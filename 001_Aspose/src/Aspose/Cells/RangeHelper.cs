/*
 * Computes rectangular CellArea values for a worksheet: it grows an area from neighbouring cell
 * contents, finds which borders of an area hold data, writes areas as A1-style names, merges,
 * intersects and splits areas, and recalculates areas when rows or columns are inserted, removed
 * or shifted. Every method is static and keeps no state between calls; only
 * GetEmtpyDiagonallyCells and IsEmptySurrounded read a Cells collection. CellArea is built with
 * default(CellArea) and then filled field by field, so it is a value type: changes to a parameter
 * stay local, and results come back as return values, as boxed objects where null means no area,
 * or as entries added to lists the caller supplies. The list-taking shift methods run the
 * single-area versions on each area, ShiftUp and ShiftLeft hand the piece under shiftArea to
 * DeleteRows or DeleteColumns, and MergeAreas repeats MergeAreaStep, which calls MergeArea and
 * Contains.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal;

namespace Aspose.Cells
{
    /// <summary>
    /// Indexes are zero-based and all four bounds of a CellArea are inclusive in every test below.
    /// Rows are held to the bound 1048575 and columns to 16383 in most checks; the methods taking
    /// is2007 use 65535 for rows and 255 for columns when is2007 is false.
    /// </summary>
    internal class RangeHelper
    {
        /// <summary>
        /// Grows ca down and then right from its bottom-right corner. The first loop adds one row
        /// at a time while the cell at EndColumn in the new row is non-blank; the row holding the
        /// first null or blank cell is already in EndRow when it stops. The second loop walks right
        /// along row EndRow - 1 the same way. Example: ca rows 0..2, cols 0..1 with (3,1) filled
        /// and (4,1) blank gives EndRow 4, and the column walk then reads row 3 from column 2 on.
        /// </summary>
        internal static CellArea GetEmtpyDiagonallyCells(CellArea ca, Cells cells)
        {
            var cellArea = CellArea.CreateCellArea(ca);
            // Each pass tests the next row below the current end; the loop has no other exit than
            // the three breaks, so it ends at the first empty cell or at the row bound.
            while (true)
            {
                int num = cellArea.EndRow + 1;
                int endColumn = cellArea.EndColumn;
                // Past the row bound: stop with EndRow left at its last value.
                bool flag = num > 1048575;
                if (flag)
                {
                    break;
                }
                cellArea.EndRow = num;
                // On reaching exactly 1048575 the row is taken in without reading its cell, so
                // growth ends at the bound whatever that row holds.
                bool flag2 = num == 1048575;
                if (flag2)
                {
                    break;
                }
                var cell = cells.GetCell(num, endColumn, true);
                // A missing or blank cell ends the walk; EndRow already points at this row, so the
                // returned area reaches one row past the last filled cell found in column
                // EndColumn.
                bool flag3 = cell == null || cell.IsBlank;
                if (flag3)
                {
                    break;
                }
            }
            while (true)
            {
                // Reads the row just above the final EndRow, which is the last filled row checked
                // by the first loop when that loop ended on a blank cell.
                int num2 = cellArea.EndRow - 1;
                int num3 = cellArea.EndColumn + 1;
                // The column bound 16383 works like the row bound above: going past it stops
                // without change, reaching it exactly is accepted without a cell lookup.
                bool flag4 = num3 > 16383;
                if (flag4)
                {
                    break;
                }
                cellArea.EndColumn = num3;
                bool flag5 = num3 == 16383;
                if (flag5)
                {
                    break;
                }
                var cell2 = cells.GetCell(num2, num3, true);
                // As with rows, the first empty column is already in EndColumn when the loop ends.
                bool flag6 = cell2 == null || cell2.IsBlank;
                if (flag6)
                {
                    break;
                }
            }
            return cellArea;
        }

        /// <summary>
        /// Widens ca by one row or column on each side whose flag is false, in the order
        /// IsEmptySurrounded uses: [0] top, [1] left, [2] bottom, [3] right. Fed with that method's
        /// result, the area grows only across edges that hold data and keeps edges that are already
        /// empty. flags needs at least four entries. Example: ca rows 3..5, cols 2..4 with flags
        /// {true, false, true, false} gives rows 3..5, cols 1..5.
        /// </summary>
        internal static CellArea GetSurroundedArea(CellArea ca, bool[] flags)
        {
            var cellArea = CellArea.CreateCellArea(ca);
            bool flag = !flags[0];
            if (flag)
            {
                // Only a start that is already negative is kept as it is; any other start, 0
                // included, moves up by one.
                cellArea.StartRow = ((ca.StartRow < 0) ? ca.StartRow : (ca.StartRow - 1));
            }
            bool flag2 = !flags[1];
            if (flag2)
            {
                cellArea.StartColumn = ((ca.StartColumn < 0) ? ca.StartColumn : (ca.StartColumn - 1));
            }
            bool flag3 = !flags[2];
            if (flag3)
            {
                // An end above 1048575 (16383 for columns below) is kept; any other end, the bound
                // itself included, grows by one.
                cellArea.EndRow = ((ca.EndRow > 1048575) ? ca.EndRow : (ca.EndRow + 1));
            }
            bool flag4 = !flags[3];
            if (flag4)
            {
                cellArea.EndColumn = ((ca.EndColumn > 16383) ? ca.EndColumn : (ca.EndColumn + 1));
            }
            return cellArea;
        }

        /// <summary>
        /// Reports for each edge of ca whether it holds no counted cell: [0] the first row, [1] the
        /// first column, [2] the last row, [3] the last column. All four start true and are cleared
        /// when a cell whose type is not 0 lies on that edge. Rows StartRow..EndRow are scanned
        /// after clamping to 0..1048575, and within a row only stored cells are visited. A corner
        /// cell clears two flags, e.g. a filled (StartRow, StartColumn) clears [0] and [1].
        /// </summary>
        internal static bool[] IsEmptySurrounded(Cells cells, CellArea ca)
        {
            bool[] array = new bool[]
            {
                true,
                true,
                true,
                true
            };
            Aspose.Cells.CellsSs.IPositionEnumerator positionEnumerator = null;
            // Clamping keeps the id range passed to RowsData inside 0..1048575 even when ca
            // reaches outside it.
            int num = (ca.StartRow < 0) ? 0 : ca.StartRow;
            int num2 = (ca.EndRow > 1048575) ? 1048575 : ca.EndRow;
            // The enumerator walks only rows stored in RowsData between the two ids, so rows with
            // no data are skipped and leave every flag untouched.
            positionEnumerator = cells.RowsData.GetPositionEnumeratorBetweenId(num, num2,false);
            bool flag = positionEnumerator == null;
            bool[] result;
            // No stored rows in range means there is no data at all, so all four edges count as
            // empty.
            if (flag)
            {
                result = array;
            }
            else
            {
                while (true)
                {
                    // MoveNext hands back the next position, or a negative value once the rows are
                    // used up.
                    int num3 = positionEnumerator.MoveNext();
                    bool flag2 = num3 < 0;
                    if (flag2)
                    {
                        break;
                    }
                    // The position from the enumerator is turned into a row object here; row.Index
                    // is its real row number, used for the edge tests below.
                    var row = cells.Rows.GetRowByPosition(num3,false);
                    bool flag3 = false;
                    // Marks the first and last rows of the area: on these every column of the area
                    // must be checked, not just the first and last.
                    bool flag4 = row.Index == ca.StartRow || row.Index == ca.EndRow;
                    if (flag4)
                    {
                        flag3 = true;
                    }
                    var rowData = row.RowData;
                    // A row with no stored cells cannot clear any flag, so its cells are not
                    // enumerated.
                    bool flag5 = rowData.Count > 0;
                    if (flag5)
                    {
                        var positionEnumerator2 = rowData.GetPositionEnumerator();
                        while (true)
                        {
                            // num3 is reused for the cell position; the outer walk continues from
                            // positionEnumerator itself, so overwriting num3 does not change which
                            // row comes next.
                            num3 = positionEnumerator2.MoveNext();
                            bool flag6 = num3 < 0;
                            if (flag6)
                            {
                                break;
                            }
                            int idByPosition = rowData.GetIdByPosition(num3);
                            // Columns left of the area are ignored. The first and last columns
                            // always fall through to the type check; columns strictly between them
                            // are checked only on an edge row, and the continue skips them on
                            // other rows.
                            bool flag7 = idByPosition < ca.StartColumn;
                            if (!flag7)
                            {
                                bool flag8 = idByPosition == ca.StartColumn;
                                if (!flag8)
                                {
                                    bool flag9 = idByPosition < ca.EndColumn;
                                    if (flag9)
                                    {
                                        bool flag10 = flag3;
                                        if (!flag10)
                                        {
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        // Reached only when the column is at or past EndColumn; a
                                        // column beyond it ends the scan of this row, so later
                                        // cells of the row are not read, while EndColumn itself
                                        // falls through to the check.
                                        bool flag11 = idByPosition != ca.EndColumn && idByPosition > ca.EndColumn;
                                        if (flag11)
                                        {
                                            break;
                                        }
                                    }
                                }
                                // Only entries whose type is not 0 count as content; every edge of
                                // the area that the cell sits on then has its flag cleared.
                                bool flag12 = rowData.GetTypeByPosition(num3) == 0;
                                if (!flag12)
                                {
                                    bool flag13 = row.Index == ca.StartRow;
                                    if (flag13)
                                    {
                                        array[0] = false;
                                    }
                                    bool flag14 = idByPosition == ca.StartColumn;
                                    if (flag14)
                                    {
                                        array[1] = false;
                                    }
                                    bool flag15 = row.Index == ca.EndRow;
                                    if (flag15)
                                    {
                                        array[2] = false;
                                    }
                                    bool flag16 = idByPosition == ca.EndColumn;
                                    if (flag16)
                                    {
                                        array[3] = false;
                                    }
                                }
                            }
                        }
                    }
                }
                result = array;
            }
            return result;
        }

        /// <summary>
        /// Appends a reference to sb: the column name produced by CellsHelper.ColumnIndexToName
        /// followed by the one-based row number, and for a multi-cell area a colon and the same for
        /// the end corner. Rows are stored zero-based, so startRow 4 is written as 5. A single
        /// cell, where both corners match, gets no colon part.
        /// </summary>
        internal static void RangeToName(StringBuilder sb, int startRow, int startColumn, int endRow, int endColumn)
        {
            CellsHelper.ColumnIndexToName(sb, startColumn);
            sb.Append(PalFormatter.IntToStr(startRow + 1));
            if (startRow != endRow || startColumn != endColumn)
            {
                sb.Append(":");
                CellsHelper.ColumnIndexToName(sb, endColumn);
                sb.Append(PalFormatter.IntToStr(endRow + 1));
            }
        }

        /// <summary>
        /// Gives the same text as the StringBuilder overload above, built in a new builder and
        /// returned as a string.
        /// </summary>
        internal static string RangeToName(int startRow, int startColumn, int endRow, int endColumn)
        {
            var stringBuilder = new StringBuilder();
            CellsHelper.ColumnIndexToName(stringBuilder, startColumn);
            stringBuilder.Append(PalFormatter.IntToStr(startRow + 1));
            bool flag = startRow != endRow || startColumn != endColumn;
            if (flag)
            {
                stringBuilder.Append(":");
                CellsHelper.ColumnIndexToName(stringBuilder, endColumn);
                stringBuilder.Append(PalFormatter.IntToStr(endRow + 1));
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns the text of the overload below, which shortens areas spanning every row or every
        /// column using maxRow and maxColumn.
        /// </summary>
        internal static string RangeToName(int startRow, int startColumn, int endRow, int endColumn, int maxRow, int maxColumn)
        {
            var stringBuilder = new StringBuilder();
            RangeHelper.RangeToName(stringBuilder, startRow, startColumn, endRow, endColumn, maxRow, maxColumn);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Chooses one of three forms. If the rows run from 0 to maxRow the area is written as two
        /// column names only; otherwise, if the columns run from 0 to maxColumn, as two one-based
        /// row numbers; otherwise in the plain corner form. The row test comes first, so an area
        /// covering every row and every column takes the column-only form.
        /// </summary>
        internal static void RangeToName(StringBuilder sb, int startRow, int startColumn, int endRow, int endColumn, int maxRow, int maxColumn)
        {
            bool flag = startRow == 0 && endRow == maxRow;
            if (flag)
            {
                CellsHelper.ColumnIndexToName(sb, startColumn);
                sb.Append(":");
                CellsHelper.ColumnIndexToName(sb, endColumn);
            }
            else
            {
                // The shortened forms always write both ends, so rows 4..4 over columns
                // 0..maxColumn give 5:5 rather than a single number.
                bool flag2 = startColumn == 0 && endColumn == maxColumn;
                if (flag2)
                {
                    sb.Append(PalFormatter.IntToStr(startRow + 1));
                    sb.Append(":");
                    sb.Append(PalFormatter.IntToStr(endRow + 1));
                }
                else
                {
                    CellsHelper.ColumnIndexToName(sb, startColumn);
                    sb.Append(PalFormatter.IntToStr(startRow + 1));
                    // Same single-cell test as the plain overloads: the end corner is written only
                    // when it differs from the start.
                    bool flag3 = startRow != endRow || startColumn != endColumn;
                    if (flag3)
                    {
                        sb.Append(":");
                        CellsHelper.ColumnIndexToName(sb, endColumn);
                        sb.Append(PalFormatter.IntToStr(endRow + 1));
                    }
                }
            }
        }

        /// <summary>
        /// True when b lies inside a on all four sides; bounds are inclusive, so equal areas
        /// contain each other and Contains(a, a) is true.
        /// </summary>
        internal static bool Contains(CellArea a, CellArea b)
        {
            return a.StartRow <= b.StartRow && a.StartColumn <= b.StartColumn && a.EndRow >= b.EndRow && a.EndColumn >= b.EndColumn;
        }

        /// <summary>
        /// Repeats MergeAreaStep over the list in place until a pass removes nothing. A pass can
        /// only shrink the list, so the loop ends after at most Count passes. A null list or one
        /// with fewer than two areas is left alone.
        /// </summary>
        internal static void MergeAreas(List<CellArea> areas)
        {
            bool flag = areas == null || areas.Count < 2;
            if (!flag)
            {
                while (true)
                {
                    // More passes are needed because a merge can grow an area until it touches one
                    // already passed over. Example with equal columns: rows 0..1, 4..5, 2..3; the
                    // first pass joins 0..1 with 2..3 into 0..3 after 4..5 was already skipped,
                    // and the second pass joins 0..3 with 4..5 into 0..5.
                    int count = areas.Count;
                    RangeHelper.MergeAreaStep(areas);
                    int count2 = areas.Count;
                    bool flag2 = count == count2;
                    if (flag2)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// One pass over the list: each areas[i] tries to absorb every later area through
        /// MergeArea. After a merge the grown area is written back at i, the absorbed entry is
        /// removed, and j and count both drop by one so the item that slid into slot j is tested
        /// next and the loop bounds stay within the list.
        /// </summary>
        internal static void MergeAreaStep(List<CellArea> areas)
        {
            int count = areas.Count;
            int i = 0;
            while (i < count)
            {
                CellArea cellArea = areas[i];
                for (int j = i + 1; j < count; j++)
                {
                    var cellArea2 = areas[j];
                    bool flag;
                    // cellArea keeps growing across j, so later candidates are tested against the
                    // merged result. When no merge happens MergeArea returns sArea with its values
                    // unchanged, so the reassignment keeps cellArea as it was.
                    cellArea = RangeHelper.MergeArea(cellArea, cellArea2, out flag);
                    bool flag2 = flag;
                    if (flag2)
                    {
                        // CellArea is a value type, so the list entry changes only through this
                        // write-back.
                        areas[i] = cellArea;
                        areas.RemoveAt(j);
                        j--;
                        count--;
                    }
                }
                i++;
            }
        }

        /// <summary>
        /// Returns the union of sArea and sourceArea when that union is itself a rectangle of a
        /// form the code recognises, and sets merged. Recognised forms: one area contains the
        /// other; both share the same column span and their rows overlap or touch; or both share
        /// the same row span and their columns overlap or touch. In every other case merged stays
        /// false and sArea comes back as passed.
        /// </summary>
        internal static CellArea MergeArea(CellArea sArea, CellArea sourceArea, out bool merged)
        {
            merged = false;
            // Containment is tested both ways first, so an area inside the other is absorbed
            // whatever its spans, and identical areas end here.
            bool flag = RangeHelper.Contains(sArea, sourceArea);
            CellArea result;
            if (flag)
            {
                merged = true;
                result = sArea;
            }
            else
            {
                bool flag2 = RangeHelper.Contains(sourceArea, sArea);
                if (flag2)
                {
                    merged = true;
                    result = sourceArea;
                }
                else
                {
                    // Column spans are compared first; the row-span case further down is tried
                    // only when the column spans differ.
                    bool flag3 = sArea.StartColumn == sourceArea.StartColumn && sArea.EndColumn == sourceArea.EndColumn;
                    if (flag3)
                    {
                        // Same columns, sourceArea starting at or above sArea: it joins when its
                        // end reaches sArea's start or the row just above it, and the union then
                        // keeps the later end. Example: sArea rows 5..8 with sourceArea rows 2..4
                        // gives 2..8 because 4 >= 5 - 1; sourceArea rows 2..3 leaves row 4 between
                        // them and does not merge.
                        bool flag4 = sourceArea.StartRow <= sArea.StartRow;
                        if (flag4)
                        {
                            bool flag5 = sourceArea.EndRow >= sArea.StartRow - 1;
                            if (flag5)
                            {
                                sArea.StartRow = sourceArea.StartRow;
                                merged = true;
                            }
                            bool flag6 = sourceArea.EndRow > sArea.EndRow;
                            if (flag6)
                            {
                                sArea.EndRow = sourceArea.EndRow;
                                merged = true;
                            }
                        }
                        else
                        {
                            // sourceArea starts below sArea's start, so it joins when it starts no
                            // later than one row after sArea ends; the end becomes the larger of
                            // the two ends. Example: sArea rows 2..5 with sourceArea rows 6..9
                            // gives 2..9.
                            bool flag7 = sourceArea.StartRow <= sArea.EndRow + 1;
                            if (flag7)
                            {
                                sArea.EndRow = ((sourceArea.EndRow > sArea.EndRow) ? sourceArea.EndRow : sArea.EndRow);
                                merged = true;
                            }
                        }
                    }
                    else
                    {
                        // Row-span case: the same overlap-or-touch rule applied to columns when
                        // both areas cover exactly the same rows.
                        bool flag8 = sArea.StartRow == sourceArea.StartRow && sArea.EndRow == sourceArea.EndRow;
                        if (flag8)
                        {
                            bool flag9 = sourceArea.StartColumn <= sArea.StartColumn;
                            if (flag9)
                            {
                                // sourceArea starts at or left of sArea: it joins when it ends at
                                // or after the column just before sArea starts, and the union
                                // keeps the later end.
                                bool flag10 = sourceArea.EndColumn >= sArea.StartColumn - 1;
                                if (flag10)
                                {
                                    sArea.StartColumn = sourceArea.StartColumn;
                                    merged = true;
                                }
                                bool flag11 = sourceArea.EndColumn > sArea.EndColumn;
                                if (flag11)
                                {
                                    sArea.EndColumn = sourceArea.EndColumn;
                                    merged = true;
                                }
                            }
                            else
                            {
                                // Mirror of the row case for sourceArea starting right of sArea.
                                // The second test always holds here: with equal rows, a sourceArea
                                // ending before sArea's end would lie inside sArea and have been
                                // returned by the Contains check.
                                bool flag12 = sourceArea.StartColumn <= sArea.EndColumn + 1 && sourceArea.EndColumn >= sArea.EndColumn;
                                if (flag12)
                                {
                                    sArea.EndColumn = sourceArea.EndColumn;
                                    merged = true;
                                }
                            }
                        }
                    }
                    result = sArea;
                }
            }
            return result;
        }

        /// <summary>
        /// Tries to fold ca into the first list entry it overlaps or borders, and appends ca when
        /// none qualifies. Returns true when an existing entry took ca in and false when ca was
        /// appended. The loop stops at the first match, so at most one entry changes. Example:
        /// entry rows 0..3, cols 0..1 and ca rows 0..3, cols 2..4 do not overlap, share their rows,
        /// and ca starts at column 1 + 1, so the entry becomes cols 0..4.
        /// </summary>
        internal static bool MergeAreas(System.Collections.ArrayList areas, CellArea ca)
        {
            bool flag = false;
            for (int i = 0; i < areas.Count; i++)
            {
                var cellArea = (CellArea)areas[i];
                // Overlap is tested first: if ca lies inside the entry nothing changes, if the
                // entry lies inside ca the entry is replaced by ca, and any other overlap leaves
                // the entry as it is; in all three cases ca counts as handled and is not appended.
                object obj = RangeHelper.Intersect(cellArea, ca);
                bool flag2 = obj != null;
                if (flag2)
                {
                    var cellArea2 = (CellArea)obj;
                    bool flag3 = RangeHelper.IsSame(cellArea2, ca);
                    if (flag3)
                    {
                        areas[i] = cellArea;
                    }
                    else
                    {
                        bool flag4 = RangeHelper.IsSame(cellArea2, cellArea);
                        if (flag4)
                        {
                            areas[i] = ca;
                        }
                    }
                    flag = true;
                    break;
                }
                // Side-by-side join: with identical row spans ca must start on the column right
                // after the entry ends or end on the column right before it starts. The vertical
                // test below is reached only when the row spans differ.
                bool flag5 = cellArea.StartRow == ca.StartRow && cellArea.EndRow == ca.EndRow;
                if (flag5)
                {
                    bool flag6 = ca.StartColumn == cellArea.EndColumn + 1;
                    if (flag6)
                    {
                        cellArea.EndColumn = ca.EndColumn;
                        areas[i] = cellArea;
                        flag = true;
                        break;
                    }
                    bool flag7 = ca.EndColumn == cellArea.StartColumn - 1;
                    if (flag7)
                    {
                        cellArea.StartColumn = ca.StartColumn;
                        areas[i] = cellArea;
                        flag = true;
                        break;
                    }
                }
                else
                {
                    bool flag8 = cellArea.StartColumn == ca.StartColumn && cellArea.EndColumn == ca.EndColumn;
                    if (flag8)
                    {
                        // Same rule vertically for identical column spans: ca must begin on the
                        // row after the entry ends or end on the row before it starts.
                        bool flag9 = ca.StartRow == cellArea.EndRow + 1;
                        if (flag9)
                        {
                            cellArea.EndRow = ca.EndRow;
                            areas[i] = cellArea;
                            flag = true;
                            break;
                        }
                        bool flag10 = ca.EndRow == cellArea.StartRow - 1;
                        if (flag10)
                        {
                            cellArea.StartRow = ca.StartRow;
                            areas[i] = cellArea;
                            flag = true;
                            break;
                        }
                    }
                }
            }
            // Appending happens only when no entry overlapped or bordered ca, so the list gains at
            // most one item per call.
            bool flag11 = !flag;
            if (flag11)
            {
                areas.Add(ca);
            }
            return flag;
        }

        /// <summary>
        /// Maps the part of sourceCa inside the row band sourceRow..sourceRow + number - 1 onto the
        /// same columns at destRow, keeping its offset from sourceRow. Returns null when sourceCa
        /// misses the band, otherwise a boxed CellArea. Example: sourceCa rows 6..10, sourceRow 5,
        /// number 3, destRow 20: the clipped part is rows 6..7, one row into the band, so the
        /// result is rows 21..22.
        /// </summary>
        internal static object CopyInRows(CellArea sourceCa, int sourceRow, int number, int destRow)
        {
            // Clipping first keeps rows of sourceCa outside the copied band from being mapped to
            // the destination.
            var cellArea = RangeHelper.IntersectInRow(sourceCa, sourceRow, number);
            bool flag = cellArea == null;
            object result;
            if (flag)
            {
                result = null;
            }
            else
            {
                sourceCa = (CellArea)cellArea;
                var cellArea2 = default(CellArea);
                // StartRow keeps the offset within the band and EndRow keeps the clipped height:
                // with rows 6..7 and sourceRow 5, 20 + 6 - 5 = 21 and 7 - 6 + 21 = 22.
                cellArea2.StartRow = destRow + sourceCa.StartRow - sourceRow;
                cellArea2.StartColumn = sourceCa.StartColumn;
                cellArea2.EndRow = sourceCa.EndRow - sourceCa.StartRow + cellArea2.StartRow;
                cellArea2.EndColumn = sourceCa.EndColumn;
                result = cellArea2;
            }
            return result;
        }

        /// <summary>
        /// Adjusts ca for rowNumber rows inserted at rowIndex when positive, or removed from
        /// rowIndex when negative, returning the new area and setting b to true when the area no
        /// longer exists. A rowNumber of 0 returns ca and leaves b as the caller set it. For
        /// removal the removed rows are rowIndex..rowIndex - rowNumber - 1, e.g. rowIndex 5 and
        /// rowNumber -3 remove rows 5..7. Example of an insertion: rows 4..6 with 2 rows inserted
        /// at 5 become 4..8.
        /// </summary>
        internal static CellArea InsertRows(CellArea ca, int rowIndex, int rowNumber, ref bool b)
        {
            bool flag = rowNumber == 0;
            CellArea result;
            if (flag)
            {
                result = ca;
            }
            else
            {
                bool flag2 = rowNumber < 0;
                if (flag2)
                {
                    // The area lies wholly inside the removed rows, so it disappears; ca is
                    // returned unchanged with b set.
                    bool flag3 = ca.StartRow >= rowIndex && (rowIndex - rowNumber - 1) >= ca.EndRow;
                    if (flag3)
                    {
                        b = true;
                        return ca;
                    }
                }
                // Only areas starting at or below rowIndex move their start. After a removal, a
                // start that landed inside the removed band is pulled back to rowIndex. Example:
                // rows 6..10 with rows 5..7 removed: the start 6 - 3 = 3 becomes 5 and the end 10
                // - 3 = 7, giving 5..7.
                bool flag4 = ca.StartRow >= rowIndex;
                if (flag4)
                {
                    ca.StartRow += rowNumber;
                    bool flag5 = ca.StartRow < rowIndex;
                    if (flag5)
                    {
                        ca.StartRow = rowIndex;
                    }
                    // An insertion that pushes the start past 1048575 removes the area; b is set
                    // and the partly adjusted value is returned.
                    bool flag6 = ca.StartRow > 1048575;
                    if (flag6)
                    {
                        b = true;
                        return ca;
                    }
                }
                // The end moves when it is at or after rowIndex. After an insertion it is capped
                // at 1048575; after a removal an end that fell before rowIndex means the end of
                // the area was removed, so it becomes rowIndex - 1. Example: rows 3..6 with rows
                // 5..7 removed: 6 - 3 = 3 is below 5, so the end is 4 and the result is 3..4.
                bool flag7 = ca.EndRow >= rowIndex;
                if (flag7)
                {
                    ca.EndRow += rowNumber;
                    bool flag8 = ca.EndRow > 1048575;
                    if (flag8)
                    {
                        ca.EndRow = 1048575;
                    }
                    else
                    {
                        bool flag9 = ca.EndRow < rowIndex;
                        if (flag9)
                        {
                            ca.EndRow = rowIndex - 1;
                        }
                    }
                }
                // b is cleared here, so every path that reaches this point reports that the area
                // still exists.
                b = false;
                result = ca;
            }
            return result;
        }

        /// <summary>
        /// Column counterpart of InsertRows with the bound 16383: a positive count inserts at
        /// columnIndex, a negative one removes columnIndex..columnIndex - columns - 1, b is set
        /// when the area vanishes or is pushed past the bound, and a zero count returns ca without
        /// touching b.
        /// </summary>
        internal static CellArea InsertColumns(CellArea ca, int columnIndex, int columns, ref bool b)
        {
            bool flag = columns == 0;
            CellArea result;
            if (flag)
            {
                result = ca;
            }
            else
            {
                bool flag2 = columns < 0;
                if (flag2)
                {
                    // The area lies wholly inside the removed columns, so it is reported gone with
                    // its values unchanged.
                    bool flag3 = ca.StartColumn >= columnIndex && (columnIndex - columns - 1) >= ca.EndColumn;
                    if (flag3)
                    {
                        b = true;
                        return ca;
                    }
                }
                bool flag4 = ca.StartColumn >= columnIndex;
                if (flag4)
                {
                    // A start inside the removed band is pulled back to columnIndex; one pushed
                    // past 16383 by an insertion removes the area.
                    ca.StartColumn += columns;
                    bool flag5 = ca.StartColumn < columnIndex;
                    if (flag5)
                    {
                        ca.StartColumn = columnIndex;
                    }
                    bool flag6 = ca.StartColumn > 16383;
                    if (flag6)
                    {
                        b = true;
                        return ca;
                    }
                }
                // EndColumn > columnIndex - 1 is the same test as EndRow >= rowIndex in
                // InsertRows. Example: cols 2..9 with 3 columns inserted at 4 keep their start at
                // 2 and end at 12; with columns 4..6 removed they end at 6.
                bool flag7 = ca.EndColumn > columnIndex - 1;
                if (flag7)
                {
                    ca.EndColumn += columns;
                    bool flag8 = ca.EndColumn > 16383;
                    if (flag8)
                    {
                        ca.EndColumn = 16383;
                    }
                    else
                    {
                        bool flag9 = ca.EndColumn < columnIndex;
                        if (flag9)
                        {
                            ca.EndColumn = columnIndex - 1;
                        }
                    }
                }
                b = false;
                result = ca;
            }
            return result;
        }

        /// <summary>
        /// Field-by-field equality of the four bounds.
        /// </summary>
        internal static bool IsSame(CellArea ca1, CellArea ca2)
        {
            return ca1.StartRow == ca2.StartRow && ca1.StartColumn == ca2.StartColumn && ca1.EndRow == ca2.EndRow && ca1.EndColumn == ca2.EndColumn;
        }

        /// <summary>
        /// Returns true when the two areas do not overlap at all or when deletedRange covers ca2
        /// completely, and false when they overlap only in part. Example: deletedRange rows 0..5
        /// with ca2 rows 3..8 in the same columns overlap partly and give false.
        /// </summary>
        internal static bool IsDeletedActive(CellArea deletedRange, CellArea ca2)
        {
            object obj = RangeHelper.Intersect(deletedRange, ca2);
            bool flag = obj != null;
            bool result;
            if (flag)
            {
                result = (deletedRange.StartRow <= ca2.StartRow && deletedRange.EndRow >= ca2.EndRow && deletedRange.StartColumn <= ca2.StartColumn && deletedRange.EndColumn >= ca2.EndColumn);
            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Smallest area covering both inputs: the smaller starts and the larger ends. The result
        /// can include cells in neither area, e.g. rows and columns 0..1 with rows and columns 5..6
        /// give rows and columns 0..6.
        /// </summary>
        internal static CellArea UnionBound(CellArea ca1, CellArea ca2)
        {
            int num = (ca1.StartRow < ca2.StartRow) ? ca1.StartRow : ca2.StartRow;
            int num2 = (ca1.StartColumn < ca2.StartColumn) ? ca1.StartColumn : ca2.StartColumn;
            int num3 = (ca1.EndRow > ca2.EndRow) ? ca1.EndRow : ca2.EndRow;
            int num4 = (ca1.EndColumn > ca2.EndColumn) ? ca1.EndColumn : ca2.EndColumn;
            return new CellArea
            {
                StartRow = num,
                StartColumn = num2,
                EndRow = num3,
                EndColumn = num4
            };
        }

        /// <summary>
        /// Splits ca minus intersect into up to four non-overlapping rectangles, given that
        /// intersect lies inside ca, as a result of Intersect does. Strips above and below take
        /// ca's full width; strips left and right are limited to intersect's rows so the corners
        /// are not counted twice. Example: ca rows 0..9, cols 0..9 and intersect rows 3..5, cols
        /// 2..4 give rows 0..2 cols 0..9, rows 6..9 cols 0..9, rows 3..5 cols 0..1 and rows 3..5
        /// cols 5..9.
        /// </summary>
        internal static System.Collections.ArrayList GetUnIntersectParts(CellArea ca, CellArea intersect)
        {
            var arrayList = new System.Collections.ArrayList();
            // Each strip is added only when intersect stops short of that side of ca, so an
            // intersect equal to ca gives an empty list.
            bool flag = intersect.StartRow > ca.StartRow;
            if (flag)
            {
                var cellArea = default(CellArea);
                cellArea.StartRow = ca.StartRow;
                cellArea.EndRow = intersect.StartRow - 1;
                cellArea.StartColumn = ca.StartColumn;
                cellArea.EndColumn = ca.EndColumn;
                arrayList.Add(cellArea);
            }
            bool flag2 = intersect.EndRow < ca.EndRow;
            if (flag2)
            {
                var cellArea2 = default(CellArea);
                cellArea2.StartRow = intersect.EndRow + 1;
                cellArea2.EndRow = ca.EndRow;
                cellArea2.StartColumn = ca.StartColumn;
                cellArea2.EndColumn = ca.EndColumn;
                arrayList.Add(cellArea2);
            }
            // The side strips use intersect's rows, not ca's, because the rows above and below
            // were already taken by the first two strips.
            bool flag3 = intersect.StartColumn > ca.StartColumn;
            if (flag3)
            {
                var cellArea3 = default(CellArea);
                cellArea3.StartRow = intersect.StartRow;
                cellArea3.EndRow = intersect.EndRow;
                cellArea3.StartColumn = ca.StartColumn;
                cellArea3.EndColumn = intersect.StartColumn - 1;
                arrayList.Add(cellArea3);
            }
            bool flag4 = intersect.EndColumn < ca.EndColumn;
            if (flag4)
            {
                var cellArea4 = default(CellArea);
                cellArea4.StartRow = intersect.StartRow;
                cellArea4.EndRow = intersect.EndRow;
                cellArea4.StartColumn = intersect.EndColumn + 1;
                cellArea4.EndColumn = ca.EndColumn;
                arrayList.Add(cellArea4);
            }
            return arrayList;
        }

        /// <summary>
        /// Overlap of two areas, taking the later starts and the earlier ends. Returns null when
        /// the rows or the columns do not overlap, otherwise a boxed CellArea that callers cast
        /// back. Example: rows 2..8 with rows 5..12 give rows 5..8; rows 2..4 with rows 5..12 give
        /// null.
        /// </summary>
        internal static object Intersect(CellArea ca1, CellArea ca2)
        {
            int num = (ca1.StartRow < ca2.StartRow) ? ca2.StartRow : ca1.StartRow;
            int num2 = (ca1.EndRow > ca2.EndRow) ? ca2.EndRow : ca1.EndRow;
            bool flag = num > num2;
            object result;
            if (flag)
            {
                result = null;
            }
            else
            {
                // Columns are worked out only after the rows are known to overlap.
                int num3 = (ca1.StartColumn < ca2.StartColumn) ? ca2.StartColumn : ca1.StartColumn;
                int num4 = (ca1.EndColumn > ca2.EndColumn) ? ca2.EndColumn : ca1.EndColumn;
                bool flag2 = num3 > num4;
                if (flag2)
                {
                    result = null;
                }
                else
                {
                    result = new CellArea
                    {
                        StartRow = num,
                        EndRow = num2,
                        StartColumn = num3,
                        EndColumn = num4
                    };
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the bounding box of every area in the list and asks CellArea.IsIntersect whether
        /// that box meets source; the areas are not tested one by one. The list must hold at least
        /// one CellArea, since areas[0] is read before the loop and an empty ArrayList makes that
        /// indexer throw.
        /// </summary>
        internal static bool IsIntersect(System.Collections.ArrayList areas, CellArea source)
        {
            var cellArea = (CellArea)areas[0];
            int num = cellArea.StartRow;
            int num2 = cellArea.StartColumn;
            int num3 = cellArea.EndRow;
            int num4 = cellArea.EndColumn;
            // Each later area can only widen the box: smaller starts and larger ends replace the
            // running values.
            for (int i = 1; i < areas.Count; i++)
            {
                cellArea = (CellArea)areas[i];
                bool flag = cellArea.StartRow < num;
                if (flag)
                {
                    num = cellArea.StartRow;
                }
                bool flag2 = cellArea.StartColumn < num2;
                if (flag2)
                {
                    num2 = cellArea.StartColumn;
                }
                bool flag3 = cellArea.EndRow > num3;
                if (flag3)
                {
                    num3 = cellArea.EndRow;
                }
                bool flag4 = cellArea.EndColumn > num4;
                if (flag4)
                {
                    num4 = cellArea.EndColumn;
                }
            }
            return CellArea.CreateCellArea(num, num2, num3, num4).IsIntersect(source);
        }

        /// <summary>
        /// Returns the parts of ca1 outside the row band row..row + rowNumber - 1, each with ca1's
        /// full column span: none, one or two areas. Example: ca1 rows 2..10, row 4, rowNumber 3
        /// give the band 4..6 and the parts rows 2..3 and rows 7..10. A band covering all of ca1
        /// gives an empty list.
        /// </summary>
        internal static System.Collections.ArrayList NotIntersectInRow(CellArea ca1, int row, int rowNumber)
        {
            var arrayList = new System.Collections.ArrayList();
            // num is the last row of the band, inclusive.
            int num = row + rowNumber - 1;
            var cellArea = default(CellArea);
            cellArea.StartColumn = ca1.StartColumn;
            cellArea.EndColumn = ca1.EndColumn;
            // Band starts above ca1: if it also ends above, all of ca1 is outside; if it ends
            // inside, only the rows after it remain; if it reaches ca1's end, nothing remains.
            bool flag = row < ca1.StartRow;
            if (flag)
            {
                bool flag2 = num < ca1.StartRow;
                if (flag2)
                {
                    arrayList.Add(ca1);
                }
                else
                {
                    bool flag3 = num < ca1.EndRow;
                    if (flag3)
                    {
                        cellArea.StartRow = num + 1;
                        cellArea.EndRow = ca1.EndRow;
                        arrayList.Add(cellArea);
                    }
                }
            }
            else
            {
                // Band starts at or after ca1's start: starting past ca1's end it leaves ca1
                // whole. Otherwise the rows before the band and the rows after it are returned
                // separately; the part after the band is built by changing ca1's own StartRow,
                // which as a value parameter stays local.
                bool flag4 = row >= ca1.StartRow;
                if (flag4)
                {
                    bool flag5 = row > ca1.EndRow;
                    if (flag5)
                    {
                        arrayList.Add(ca1);
                    }
                    else
                    {
                        bool flag6 = row != ca1.StartRow;
                        if (flag6)
                        {
                            cellArea.StartRow = ca1.StartRow;
                            cellArea.EndRow = row - 1;
                            arrayList.Add(cellArea);
                        }
                        bool flag7 = num < ca1.EndRow;
                        if (flag7)
                        {
                            ca1.StartRow = num + 1;
                            arrayList.Add(ca1);
                        }
                    }
                }
            }
            return arrayList;
        }

        /// <summary>
        /// Counterpart of NotIntersectInRow: the part of ca1 inside the row band row..row +
        /// rowNumber - 1, with ca1's columns, boxed, or null when the band misses ca1. Example: ca1
        /// rows 2..10, row 8, rowNumber 5 give the band 8..12 and the result rows 8..10.
        /// </summary>
        internal static object IntersectInRow(CellArea ca1, int row, int rowNumber)
        {
            int num = row + rowNumber - 1;
            var cellArea = default(CellArea);
            cellArea.StartColumn = ca1.StartColumn;
            cellArea.EndColumn = ca1.EndColumn;
            bool flag = row < ca1.StartRow;
            object result;
            if (flag)
            {
                // Band starts above ca1: the overlap begins at ca1's start and ends at the band's
                // end or ca1's end, whichever comes first; a band ending before ca1 starts gives
                // null.
                bool flag2 = num < ca1.StartRow;
                if (flag2)
                {
                    result = null;
                    return result;
                }
                bool flag3 = num <= ca1.EndRow;
                if (flag3)
                {
                    cellArea.StartRow = ca1.StartRow;
                    cellArea.EndRow = num;
                }
                else
                {
                    cellArea.StartRow = ca1.StartRow;
                    cellArea.EndRow = ca1.EndRow;
                }
            }
            else
            {
                bool flag4 = row >= ca1.StartRow;
                if (flag4)
                {
                    // Band starts inside ca1: the overlap begins at row; a band starting past
                    // ca1's end misses it and gives null.
                    bool flag5 = row > ca1.EndRow;
                    if (flag5)
                    {
                        result = null;
                        return result;
                    }
                    bool flag6 = num <= ca1.EndRow;
                    if (flag6)
                    {
                        cellArea.StartRow = row;
                        cellArea.EndRow = num;
                    }
                    else
                    {
                        cellArea.StartRow = row;
                        cellArea.EndRow = ca1.EndRow;
                    }
                }
            }
            result = cellArea;
            return result;
        }

        /// <summary>
        /// Same as IntersectInRow with rows and columns swapped: the part of ca1 inside
        /// column..column + columnNumber - 1, keeping ca1's rows, or null when they do not meet.
        /// Example: ca1 cols 3..6, column 0, columnNumber 5 give the band 0..4 and the result cols
        /// 3..4.
        /// </summary>
        internal static object IntersectInColumn(CellArea ca1, int column, int columnNumber)
        {
            int num = column + columnNumber - 1;
            var cellArea = default(CellArea);
            cellArea.StartRow = ca1.StartRow;
            cellArea.EndRow = ca1.EndRow;
            bool flag = column < ca1.StartColumn;
            object result;
            if (flag)
            {
                bool flag2 = num < ca1.StartColumn;
                if (flag2)
                {
                    result = null;
                    return result;
                }
                bool flag3 = num <= ca1.EndColumn;
                if (flag3)
                {
                    cellArea.StartColumn = ca1.StartColumn;
                    cellArea.EndColumn = num;
                }
                else
                {
                    cellArea.StartColumn = ca1.StartColumn;
                    cellArea.EndColumn = ca1.EndColumn;
                }
            }
            else
            {
                bool flag4 = column >= ca1.StartColumn;
                if (flag4)
                {
                    bool flag5 = column > ca1.EndColumn;
                    if (flag5)
                    {
                        result = null;
                        return result;
                    }
                    bool flag6 = num <= ca1.EndColumn;
                    if (flag6)
                    {
                        cellArea.StartColumn = column;
                        cellArea.EndColumn = num;
                    }
                    else
                    {
                        cellArea.StartColumn = column;
                        cellArea.EndColumn = ca1.EndColumn;
                    }
                }
            }
            result = cellArea;
            return result;
        }

        /// <summary>
        /// Splits ca as if the cells from shiftArea.StartRow downward in shiftArea's columns moved
        /// down by shiftNumber. Columns of ca outside shiftArea's column span and rows above
        /// shiftArea.StartRow stay where they are; rows from shiftArea.StartRow on, in the shared
        /// columns, come back moved, leaving a gap of shiftNumber rows. shiftArea.EndRow plays no
        /// part. flag tells whether ca is affected; when it is false the list is empty and the
        /// caller keeps ca as it was.
        /// </summary>
        internal static System.Collections.ArrayList ShiftDown(CellArea shiftArea, int shiftNumber, CellArea ca, out bool flag)
        {
            System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
            // Unaffected when the column spans are apart or ca ends above the first shifted row.
            bool flag2 = shiftArea.StartColumn > ca.EndColumn || shiftArea.EndColumn < ca.StartColumn || shiftArea.StartRow > ca.EndRow;
            System.Collections.ArrayList result;
            if (flag2)
            {
                flag = false;
                result = arrayList;
            }
            else
            {
                bool flag3 = shiftArea.StartColumn <= ca.StartColumn;
                if (flag3)
                {
                    bool flag4 = shiftArea.EndColumn >= ca.EndColumn;
                    if (flag4)
                    {
                        // shiftArea spans all of ca's columns. If it starts at or above ca the
                        // whole area moves; otherwise ca splits into the part above the shift,
                        // left in place, and the rest moved. Example: ca rows 2..6 with shiftArea
                        // from row 4 and shiftNumber 3 gives rows 2..3 and rows 7..9.
                        bool flag5 = shiftArea.StartRow <= ca.StartRow;
                        if (flag5)
                        {
                            ca.StartRow += shiftNumber;
                            ca.EndRow += shiftNumber;
                            arrayList.Add(ca);
                            flag = true;
                            result = arrayList;
                            return result;
                        }
                        var cellArea = default(CellArea);
                        cellArea.StartColumn = ca.StartColumn;
                        cellArea.EndColumn = ca.EndColumn;
                        cellArea.StartRow = ca.StartRow;
                        cellArea.EndRow = shiftArea.StartRow - 1;
                        arrayList.Add(cellArea);
                        var cellArea2 = default(CellArea);
                        cellArea2.StartColumn = ca.StartColumn;
                        cellArea2.EndColumn = ca.EndColumn;
                        cellArea2.StartRow = shiftArea.StartRow + shiftNumber;
                        cellArea2.EndRow = ca.EndRow + shiftNumber;
                        arrayList.Add(cellArea2);
                        flag = true;
                        result = arrayList;
                    }
                    else
                    {
                        // shiftArea covers ca's left edge but ends before its right edge: the
                        // columns up to shiftArea.EndColumn are moved or split as above, and the
                        // columns after it are added unchanged with ca's full rows.
                        bool flag6 = shiftArea.StartRow <= ca.StartRow;
                        if (flag6)
                        {
                            var cellArea3 = default(CellArea);
                            cellArea3.StartColumn = ca.StartColumn;
                            cellArea3.EndColumn = shiftArea.EndColumn;
                            cellArea3.StartRow = ca.StartRow + shiftNumber;
                            cellArea3.EndRow = ca.EndRow + shiftNumber;
                            arrayList.Add(cellArea3);
                        }
                        else
                        {
                            var cellArea4 = default(CellArea);
                            cellArea4.StartRow = ca.StartRow;
                            cellArea4.EndRow = shiftArea.StartRow - 1;
                            cellArea4.StartColumn = ca.StartColumn;
                            cellArea4.EndColumn = shiftArea.EndColumn;
                            arrayList.Add(cellArea4);
                            var cellArea5 = default(CellArea);
                            cellArea5.StartColumn = ca.StartColumn;
                            cellArea5.EndColumn = shiftArea.EndColumn;
                            cellArea5.StartRow = shiftArea.StartRow + shiftNumber;
                            cellArea5.EndRow = ca.EndRow + shiftNumber;
                            arrayList.Add(cellArea5);
                        }
                        var cellArea6 = default(CellArea);
                        cellArea6.StartRow = ca.StartRow;
                        cellArea6.EndRow = ca.EndRow;
                        cellArea6.StartColumn = shiftArea.EndColumn + 1;
                        cellArea6.EndColumn = ca.EndColumn;
                        arrayList.Add(cellArea6);
                        flag = true;
                        result = arrayList;
                    }
                }
                else
                {
                    // shiftArea starts right of ca's left edge: ca's columns before it stay as
                    // they are, the remaining columns are handled as in the branches above, and a
                    // right-hand unchanged strip is added when shiftArea also ends inside ca.
                    var cellArea7 = default(CellArea);
                    cellArea7.StartRow = ca.StartRow;
                    cellArea7.EndRow = ca.EndRow;
                    cellArea7.StartColumn = ca.StartColumn;
                    cellArea7.EndColumn = shiftArea.StartColumn - 1;
                    arrayList.Add(cellArea7);
                    bool flag7 = shiftArea.EndColumn >= ca.EndColumn;
                    if (flag7)
                    {
                        bool flag8 = shiftArea.StartRow <= ca.StartRow;
                        if (flag8)
                        {
                            var cellArea8 = default(CellArea);
                            cellArea8.StartColumn = shiftArea.StartColumn;
                            cellArea8.EndColumn = ca.EndColumn;
                            cellArea8.StartRow = ca.StartRow + shiftNumber;
                            cellArea8.EndRow = ca.EndRow + shiftNumber;
                            arrayList.Add(cellArea8);
                        }
                        else
                        {
                            var cellArea9 = default(CellArea);
                            cellArea9.StartColumn = shiftArea.StartColumn;
                            cellArea9.EndColumn = ca.EndColumn;
                            cellArea9.StartRow = ca.StartRow;
                            cellArea9.EndRow = shiftArea.StartRow - 1;
                            arrayList.Add(cellArea9);
                            var cellArea10 = default(CellArea);
                            cellArea10.StartColumn = shiftArea.StartColumn;
                            cellArea10.EndColumn = ca.EndColumn;
                            cellArea10.StartRow = shiftArea.StartRow + shiftNumber;
                            cellArea10.EndRow = ca.EndRow + shiftNumber;
                            arrayList.Add(cellArea10);
                        }
                        flag = true;
                        result = arrayList;
                    }
                    else
                    {
                        // Here shiftArea lies strictly inside ca's columns, so ca yields up to
                        // four pieces: the left strip, the right strip, and the middle columns
                        // either moved whole or split at shiftArea.StartRow.
                        var cellArea11 = default(CellArea);
                        cellArea11.StartRow = ca.StartRow;
                        cellArea11.EndRow = ca.EndRow;
                        cellArea11.StartColumn = shiftArea.EndColumn + 1;
                        cellArea11.EndColumn = ca.EndColumn;
                        arrayList.Add(cellArea11);
                        bool flag9 = shiftArea.StartRow <= ca.StartRow;
                        if (flag9)
                        {
                            var cellArea12 = default(CellArea);
                            cellArea12.StartColumn = shiftArea.StartColumn;
                            cellArea12.EndColumn = shiftArea.EndColumn;
                            cellArea12.StartRow = ca.StartRow + shiftNumber;
                            cellArea12.EndRow = ca.EndRow + shiftNumber;
                            arrayList.Add(cellArea12);
                        }
                        else
                        {
                            var cellArea13 = default(CellArea);
                            cellArea13.StartColumn = shiftArea.StartColumn;
                            cellArea13.EndColumn = shiftArea.EndColumn;
                            cellArea13.StartRow = ca.StartRow;
                            cellArea13.EndRow = shiftArea.StartRow - 1;
                            arrayList.Add(cellArea13);
                            var cellArea14 = default(CellArea);
                            cellArea14.StartColumn = shiftArea.StartColumn;
                            cellArea14.EndColumn = shiftArea.EndColumn;
                            cellArea14.StartRow = shiftArea.StartRow + shiftNumber;
                            cellArea14.EndRow = ca.EndRow + shiftNumber;
                            arrayList.Add(cellArea14);
                        }
                        flag = true;
                        result = arrayList;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Variant of ShiftDown in which an area the shift starts inside is stretched by
        /// shiftNumber rows instead of being split, so its cells stay in one area. An area starting
        /// at row 0 and reaching the row bound (65535 when is2007 is false, 1048575 otherwise) is
        /// reported as unaffected, as are areas the shift does not reach; flag is then false and
        /// the list empty. Example: ca rows 2..6, cols 0..3 with shiftArea from row 4 over cols
        /// 0..5 and shiftNumber 3 gives the single area rows 2..9.
        /// </summary>
        internal static System.Collections.ArrayList ShiftDownAsMS(bool is2007, CellArea shiftArea, int shiftNumber, CellArea ca, out bool flag)
        {
            System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
            bool flag2 = shiftArea.StartColumn > ca.EndColumn || shiftArea.EndColumn < ca.StartColumn || shiftArea.StartRow > ca.EndRow;
            System.Collections.ArrayList result;
            if (flag2)
            {
                flag = false;
                result = arrayList;
            }
            else
            {
                bool flag3 = !is2007;
                if (flag3)
                {
                    // Whole-height areas cannot be pushed further down, so they are left to the
                    // caller unchanged.
                    bool flag4 = ca.StartRow == 0 && ca.EndRow >= 65535;
                    if (flag4)
                    {
                        flag = false;
                        return arrayList;
                    }
                }
                else
                {
                    bool flag5 = ca.StartRow == 0 && ca.EndRow >= 1048575;
                    if (flag5)
                    {
                        flag = false;
                        return arrayList;
                    }
                }
                bool flag6 = shiftArea.StartColumn <= ca.StartColumn;
                if (flag6)
                {
                    bool flag7 = shiftArea.EndColumn >= ca.EndColumn;
                    if (flag7)
                    {
                        bool flag8 = shiftArea.StartRow <= ca.StartRow;
                        if (flag8)
                        {
                            // The whole area moves; its end is capped at the row bound matching
                            // is2007, so an area pushed toward the bottom is cut short there.
                            ca.StartRow += shiftNumber;
                            ca.EndRow += shiftNumber;
                            bool flag9 = !is2007;
                            if (flag9)
                            {
                                bool flag10 = ca.EndRow > 65535;
                                if (flag10)
                                {
                                    ca.EndRow = 65535;
                                }
                            }
                            else
                            {
                                bool flag11 = ca.EndRow > 1048575;
                                if (flag11)
                                {
                                    ca.EndRow = 1048575;
                                }
                            }
                            arrayList.Add(ca);
                            flag = true;
                            result = arrayList;
                        }
                        else
                        {
                            // The shift starts inside ca: the area keeps its start and grows by
                            // shiftNumber rows.
                            ca.EndRow += shiftNumber;
                            arrayList.Add(ca);
                            flag = true;
                            result = arrayList;
                        }
                    }
                    else
                    {
                        // Only ca's columns up to shiftArea.EndColumn move or stretch; the columns
                        // to their right keep ca's original rows.
                        bool flag12 = shiftArea.StartRow <= ca.StartRow;
                        if (flag12)
                        {
                            var cellArea = default(CellArea);
                            cellArea.StartColumn = ca.StartColumn;
                            cellArea.EndColumn = shiftArea.EndColumn;
                            cellArea.StartRow = ca.StartRow + shiftNumber;
                            cellArea.EndRow = ca.EndRow + shiftNumber;
                            arrayList.Add(cellArea);
                        }
                        else
                        {
                            var cellArea2 = default(CellArea);
                            cellArea2.StartColumn = ca.StartColumn;
                            cellArea2.EndColumn = shiftArea.EndColumn;
                            cellArea2.StartRow = ca.StartRow;
                            cellArea2.EndRow = ca.EndRow + shiftNumber;
                            arrayList.Add(cellArea2);
                        }
                        var cellArea3 = default(CellArea);
                        cellArea3.StartRow = ca.StartRow;
                        cellArea3.EndRow = ca.EndRow;
                        cellArea3.StartColumn = shiftArea.EndColumn + 1;
                        cellArea3.EndColumn = ca.EndColumn;
                        arrayList.Add(cellArea3);
                        flag = true;
                        result = arrayList;
                    }
                }
                else
                {
                    // Columns before shiftArea.StartColumn are never shifted; the columns from
                    // there on follow the same move-or-stretch rule.
                    var cellArea4 = default(CellArea);
                    cellArea4.StartRow = ca.StartRow;
                    cellArea4.EndRow = ca.EndRow;
                    cellArea4.StartColumn = ca.StartColumn;
                    cellArea4.EndColumn = shiftArea.StartColumn - 1;
                    arrayList.Add(cellArea4);
                    bool flag13 = shiftArea.EndColumn >= ca.EndColumn;
                    if (flag13)
                    {
                        bool flag14 = shiftArea.StartRow <= ca.StartRow;
                        if (flag14)
                        {
                            var cellArea5 = default(CellArea);
                            cellArea5.StartColumn = shiftArea.StartColumn;
                            cellArea5.EndColumn = ca.EndColumn;
                            cellArea5.StartRow = ca.StartRow + shiftNumber;
                            cellArea5.EndRow = ca.EndRow + shiftNumber;
                            arrayList.Add(cellArea5);
                        }
                        else
                        {
                            var cellArea6 = default(CellArea);
                            cellArea6.StartColumn = shiftArea.StartColumn;
                            cellArea6.EndColumn = ca.EndColumn;
                            cellArea6.StartRow = ca.StartRow;
                            cellArea6.EndRow = ca.EndRow + shiftNumber;
                            arrayList.Add(cellArea6);
                        }
                        flag = true;
                        result = arrayList;
                    }
                    else
                    {
                        bool flag15 = shiftArea.StartRow <= ca.StartRow;
                        if (flag15)
                        {
                            var cellArea7 = default(CellArea);
                            cellArea7.StartColumn = shiftArea.StartColumn;
                            cellArea7.EndColumn = shiftArea.EndColumn;
                            cellArea7.StartRow = ca.StartRow + shiftNumber;
                            cellArea7.EndRow = ca.EndRow + shiftNumber;
                            // When is2007 is false this moved piece is capped at 65535.
                            bool flag16 = !is2007 && cellArea7.EndRow > 65535;
                            if (flag16)
                            {
                                cellArea7.EndRow = 65535;
                            }
                            arrayList.Add(cellArea7);
                        }
                        else
                        {
                            var cellArea8 = default(CellArea);
                            cellArea8.StartColumn = shiftArea.StartColumn;
                            cellArea8.EndColumn = shiftArea.EndColumn;
                            cellArea8.StartRow = ca.StartRow;
                            cellArea8.EndRow = ca.EndRow + shiftNumber;
                            arrayList.Add(cellArea8);
                        }
                        var cellArea9 = default(CellArea);
                        cellArea9.StartRow = ca.StartRow;
                        cellArea9.EndRow = ca.EndRow;
                        cellArea9.StartColumn = shiftArea.EndColumn + 1;
                        cellArea9.EndColumn = ca.EndColumn;
                        arrayList.Add(cellArea9);
                        flag = true;
                        result = arrayList;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Runs the list-filling ShiftDownAsMS on every area in turn; pieces from all areas collect
        /// in the same two output lists, which the caller supplies and which are not cleared here.
        /// </summary>
        internal static void ShiftDownAsMS(System.Collections.ArrayList areas, bool is2007, CellArea shiftArea, int shiftNumber, System.Collections.ArrayList notMovedAreas, System.Collections.ArrayList movedAreas)
        {
            for (int i = 0; i < areas.Count; i++)
            {
                RangeHelper.ShiftDownAsMS(is2007, shiftArea, shiftNumber, (CellArea)areas[i], notMovedAreas, movedAreas);
            }
        }

        /// <summary>
        /// Same loop for ShiftUp, feeding every area's pieces into the shared notMovedAreas and
        /// movedAreas.
        /// </summary>
        internal static void ShiftUp(System.Collections.ArrayList areas, bool is2007, CellArea shiftArea, int shiftNumber, System.Collections.ArrayList notMovedAreas, System.Collections.ArrayList movedAreas)
        {
            for (int i = 0; i < areas.Count; i++)
            {
                RangeHelper.ShiftUp(is2007, shiftArea, shiftNumber, (CellArea)areas[i], notMovedAreas, movedAreas);
            }
        }

        /// <summary>
        /// Same case analysis as the flag-returning ShiftDownAsMS, but each piece goes into a list:
        /// pieces whose start row moves down go to movedAreas, while unreachable and whole-height
        /// areas, stretched pieces and side strips go to notMovedAreas. Example: ca rows 2..6, cols
        /// 0..3 with shiftArea from row 4 over cols 2..5 and shiftNumber 3 puts rows 2..6 cols 0..1
        /// and rows 2..9 cols 2..3 into notMovedAreas.
        /// </summary>
        internal static void ShiftDownAsMS(bool is2007, CellArea shiftArea, int shiftNumber, CellArea ca, System.Collections.ArrayList notMovedAreas, System.Collections.ArrayList movedAreas)
        {
            bool flag = shiftArea.StartColumn > ca.EndColumn || shiftArea.EndColumn < ca.StartColumn || shiftArea.StartRow > ca.EndRow;
            if (flag)
            {
                notMovedAreas.Add(ca);
            }
            else
            {
                // Whole-height test by is2007: rows 0 to at least 65535 when it is false, 0 to at
                // least 1048575 when it is true.
                bool flag2 = !is2007;
                if (flag2)
                {
                    bool flag3 = ca.StartRow == 0 && ca.EndRow >= 65535;
                    if (flag3)
                    {
                        notMovedAreas.Add(ca);
                        return;
                    }
                }
                else
                {
                    bool flag4 = ca.StartRow == 0 && ca.EndRow >= 1048575;
                    if (flag4)
                    {
                        notMovedAreas.Add(ca);
                        return;
                    }
                }
                bool flag5 = shiftArea.StartColumn <= ca.StartColumn;
                if (flag5)
                {
                    bool flag6 = shiftArea.EndColumn >= ca.EndColumn;
                    if (flag6)
                    {
                        // Moved as a whole only when the shift starts at or above ca; a shift
                        // starting inside stretches ca, and the stretched area counts as not
                        // moved.
                        bool flag7 = shiftArea.StartRow <= ca.StartRow;
                        if (flag7)
                        {
                            ca.StartRow += shiftNumber;
                            ca.EndRow += shiftNumber;
                            movedAreas.Add(ca);
                        }
                        else
                        {
                            ca.EndRow += shiftNumber;
                            notMovedAreas.Add(ca);
                        }
                    }
                    else
                    {
                        bool flag8 = shiftArea.StartRow <= ca.StartRow;
                        if (flag8)
                        {
                            var cellArea = default(CellArea);
                            cellArea.StartColumn = ca.StartColumn;
                            cellArea.EndColumn = shiftArea.EndColumn;
                            cellArea.StartRow = ca.StartRow + shiftNumber;
                            cellArea.EndRow = ca.EndRow + shiftNumber;
                            movedAreas.Add(cellArea);
                        }
                        else
                        {
                            var cellArea2 = default(CellArea);
                            cellArea2.StartColumn = ca.StartColumn;
                            cellArea2.EndColumn = shiftArea.EndColumn;
                            cellArea2.StartRow = ca.StartRow;
                            cellArea2.EndRow = ca.EndRow + shiftNumber;
                            notMovedAreas.Add(cellArea2);
                        }
                        // Columns right of shiftArea keep ca's original rows and are listed as not
                        // moved.
                        var cellArea3 = default(CellArea);
                        cellArea3.StartRow = ca.StartRow;
                        cellArea3.EndRow = ca.EndRow;
                        cellArea3.StartColumn = shiftArea.EndColumn + 1;
                        cellArea3.EndColumn = ca.EndColumn;
                        notMovedAreas.Add(cellArea3);
                    }
                }
                else
                {
                    // Columns left of shiftArea are never shifted and go to notMovedAreas first.
                    var cellArea4 = default(CellArea);
                    cellArea4.StartRow = ca.StartRow;
                    cellArea4.EndRow = ca.EndRow;
                    cellArea4.StartColumn = ca.StartColumn;
                    cellArea4.EndColumn = shiftArea.StartColumn - 1;
                    notMovedAreas.Add(cellArea4);
                    bool flag9 = shiftArea.EndColumn >= ca.EndColumn;
                    if (flag9)
                    {
                        bool flag10 = shiftArea.StartRow <= ca.StartRow;
                        if (flag10)
                        {
                            var cellArea5 = default(CellArea);
                            cellArea5.StartColumn = shiftArea.StartColumn;
                            cellArea5.EndColumn = ca.EndColumn;
                            cellArea5.StartRow = ca.StartRow + shiftNumber;
                            cellArea5.EndRow = ca.EndRow + shiftNumber;
                            movedAreas.Add(cellArea5);
                        }
                        else
                        {
                            var cellArea6 = default(CellArea);
                            cellArea6.StartColumn = shiftArea.StartColumn;
                            cellArea6.EndColumn = ca.EndColumn;
                            cellArea6.StartRow = ca.StartRow;
                            cellArea6.EndRow = ca.EndRow + shiftNumber;
                            notMovedAreas.Add(cellArea6);
                        }
                    }
                    else
                    {
                        bool flag11 = shiftArea.StartRow <= ca.StartRow;
                        if (flag11)
                        {
                            var cellArea7 = default(CellArea);
                            cellArea7.StartColumn = shiftArea.StartColumn;
                            cellArea7.EndColumn = shiftArea.EndColumn;
                            cellArea7.StartRow = ca.StartRow + shiftNumber;
                            cellArea7.EndRow = ca.EndRow + shiftNumber;
                            movedAreas.Add(cellArea7);
                        }
                        else
                        {
                            var cellArea8 = default(CellArea);
                            cellArea8.StartColumn = shiftArea.StartColumn;
                            cellArea8.EndColumn = shiftArea.EndColumn;
                            cellArea8.StartRow = ca.StartRow;
                            cellArea8.EndRow = ca.EndRow + shiftNumber;
                            notMovedAreas.Add(cellArea8);
                        }
                        var cellArea9 = default(CellArea);
                        cellArea9.StartRow = ca.StartRow;
                        cellArea9.EndRow = ca.EndRow;
                        cellArea9.StartColumn = shiftArea.EndColumn + 1;
                        cellArea9.EndColumn = ca.EndColumn;
                        notMovedAreas.Add(cellArea9);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the removal of rows shiftArea.StartRow..shiftArea.EndRow to ca, moving later
        /// rows up by shiftNumber; ShiftUp has already cut ca to lie within shiftArea's columns and
        /// calls this only when shiftArea.StartRow &lt;= ca.EndRow. Whatever survives is added to
        /// movedAreas; a ca lying wholly inside the removed rows adds nothing.
        /// </summary>
        internal static void DeleteRows(bool is2007, CellArea shiftArea, int shiftNumber, CellArea ca, System.Collections.ArrayList notMovedAreas, System.Collections.ArrayList movedAreas)
        {
            bool flag = shiftArea.StartRow <= ca.StartRow;
            if (flag)
            {
                // Removed rows all above ca: the area moves up by shiftNumber. Example: ca rows
                // 10..20 with rows 3..5 removed and shiftNumber 3 becomes 7..17.
                bool flag2 = shiftArea.EndRow < ca.StartRow;
                if (flag2)
                {
                    ca.StartRow -= shiftNumber;
                    ca.EndRow -= shiftNumber;
                    movedAreas.Add(ca);
                }
                else
                {
                    // Removal covers ca's top: the rows after the removed block remain and move
                    // up. Example: ca rows 10..20, removed rows 8..12, shiftNumber 5: rows 13..20
                    // become 8..15. A removal reaching ca's end adds nothing.
                    bool flag3 = shiftArea.EndRow < ca.EndRow;
                    if (flag3)
                    {
                        var cellArea = CellArea.CreateCellArea(shiftArea.EndRow + 1, ca.StartColumn, ca.EndRow, ca.EndColumn);
                        cellArea.StartRow -= shiftNumber;
                        cellArea.EndRow -= shiftNumber;
                        movedAreas.Add(cellArea);
                    }
                }
            }
            else
            {
                // Removal starts inside ca: ending before ca's end it shortens the area by
                // shiftNumber (rows 10..20 minus rows 12..14 with shiftNumber 3 gives 10..17);
                // otherwise ca is cut just before the removed block (minus rows 15..25 gives
                // 10..14).
                bool flag4 = shiftArea.EndRow < ca.EndRow;
                if (flag4)
                {
                    ca.EndRow -= shiftNumber;
                    movedAreas.Add(ca);
                }
                else
                {
                    ca.EndRow = shiftArea.StartRow - 1;
                    movedAreas.Add(ca);
                }
            }
        }

        /// <summary>
        /// Single-result form of the same removal: returns the adjusted ca boxed, or null when the
        /// removed rows cover it from its start to its end. A removal starting after ca's end
        /// returns ca unchanged, a case the list form leaves to its caller to exclude.
        /// </summary>
        internal static object DeleteRows(CellArea shiftArea, int shiftNumber, CellArea ca)
        {
            bool flag = shiftArea.StartRow <= ca.StartRow;
            object result;
            if (flag)
            {
                bool flag2 = shiftArea.EndRow < ca.StartRow;
                if (flag2)
                {
                    ca.StartRow -= shiftNumber;
                    ca.EndRow -= shiftNumber;
                }
                else
                {
                    bool flag3 = shiftArea.EndRow < ca.EndRow;
                    if (!flag3)
                    {
                        result = null;
                        return result;
                    }
                    var cellArea = CellArea.CreateCellArea(shiftArea.EndRow + 1, ca.StartColumn, ca.EndRow, ca.EndColumn);
                    cellArea.StartRow -= shiftNumber;
                    cellArea.EndRow -= shiftNumber;
                    result = cellArea;
                    return result;
                }
            }
            else
            {
                // Only a removal that starts at or before ca's last row changes the end; the
                // arithmetic then matches the list form above.
                bool flag4 = shiftArea.StartRow <= ca.EndRow;
                if (flag4)
                {
                    bool flag5 = shiftArea.EndRow < ca.EndRow;
                    if (flag5)
                    {
                        ca.EndRow -= shiftNumber;
                    }
                    else
                    {
                        ca.EndRow = shiftArea.StartRow - 1;
                    }
                }
            }
            result = ca;
            return result;
        }

        /// <summary>
        /// Splits ca by shiftArea's columns as if the cells of shiftArea were removed and the cells
        /// below moved up. Areas the shift cannot reach (apart in columns, or ending above
        /// shiftArea.StartRow) and whole-height areas go to notMovedAreas unchanged, as do ca's
        /// columns outside shiftArea with ca's full rows; the columns inside go to DeleteRows.
        /// Example: ca rows 10..20, cols 0..9 with shiftArea rows 3..5, cols 2..4 and shiftNumber 3
        /// gives cols 0..1 and cols 5..9 unchanged, and cols 2..4 as rows 7..17 in movedAreas.
        /// </summary>
        internal static void ShiftUp(bool is2007, CellArea shiftArea, int shiftNumber, CellArea ca, System.Collections.ArrayList notMovedAreas, System.Collections.ArrayList movedAreas)
        {
            bool flag = shiftArea.StartColumn > ca.EndColumn || shiftArea.EndColumn < ca.StartColumn || shiftArea.StartRow > ca.EndRow;
            if (flag)
            {
                notMovedAreas.Add(ca);
            }
            else
            {
                bool flag2 = !is2007;
                if (flag2)
                {
                    bool flag3 = ca.StartRow == 0 && ca.EndRow >= 65535;
                    if (flag3)
                    {
                        notMovedAreas.Add(ca);
                        return;
                    }
                }
                else
                {
                    bool flag4 = ca.StartRow == 0 && ca.EndRow >= 1048575;
                    if (flag4)
                    {
                        notMovedAreas.Add(ca);
                        return;
                    }
                }
                // Each branch hands DeleteRows an area trimmed to shiftArea's columns, which is
                // the precondition that method works under.
                bool flag5 = shiftArea.StartColumn <= ca.StartColumn;
                if (flag5)
                {
                    bool flag6 = shiftArea.EndColumn >= ca.EndColumn;
                    if (flag6)
                    {
                        RangeHelper.DeleteRows(is2007, shiftArea, shiftNumber, ca, notMovedAreas, movedAreas);
                    }
                    else
                    {
                        var cellArea = CellArea.CreateCellArea(ca.StartRow, ca.StartColumn, ca.EndRow, shiftArea.EndColumn);
                        RangeHelper.DeleteRows(is2007, shiftArea, shiftNumber, cellArea, notMovedAreas, movedAreas);
                        var cellArea2 = CellArea.CreateCellArea(ca.StartRow, shiftArea.EndColumn + 1, ca.EndRow, ca.EndColumn);
                        notMovedAreas.Add(cellArea2);
                    }
                }
                else
                {
                    var cellArea3 = CellArea.CreateCellArea(ca.StartRow, ca.StartColumn, ca.EndRow, shiftArea.StartColumn - 1);
                    notMovedAreas.Add(cellArea3);
                    // cellArea4 first spans from shiftArea.StartColumn to ca's end; when shiftArea
                    // ends inside ca it is reused as the right-hand unchanged strip by moving its
                    // start past shiftArea.EndColumn.
                    var cellArea4 = CellArea.CreateCellArea(ca.StartRow, shiftArea.StartColumn, ca.EndRow, ca.EndColumn);
                    bool flag7 = shiftArea.EndColumn >= ca.EndColumn;
                    if (flag7)
                    {
                        RangeHelper.DeleteRows(is2007, shiftArea, shiftNumber, cellArea4, notMovedAreas, movedAreas);
                    }
                    else
                    {
                        var cellArea5 = CellArea.CreateCellArea(ca.StartRow, shiftArea.StartColumn, ca.EndRow, shiftArea.EndColumn);
                        RangeHelper.DeleteRows(is2007, shiftArea, shiftNumber, cellArea5, notMovedAreas, movedAreas);
                        cellArea4.StartColumn = shiftArea.EndColumn + 1;
                        notMovedAreas.Add(cellArea4);
                    }
                }
            }
        }

        /// <summary>
        /// Cuts ca horizontally at shiftArea's top and bottom rows so each piece lies entirely
        /// inside or entirely outside shiftArea's row span; columns are kept. flag is false with an
        /// empty list when nothing needs cutting: the areas are apart in rows, shiftArea starts
        /// right of ca, or shiftArea's rows cover all of ca. Example: ca rows 0..9 and shiftArea
        /// rows 3..5 give rows 0..2, 3..5 and 6..9.
        /// </summary>
        internal static System.Collections.ArrayList SplitShiftRightArea(CellArea shiftArea, CellArea ca, out bool flag)
        {
            System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
            bool flag2 = shiftArea.StartRow > ca.EndRow || shiftArea.EndRow < ca.StartRow || shiftArea.StartColumn > ca.EndColumn;
            System.Collections.ArrayList result;
            if (flag2)
            {
                flag = false;
                result = arrayList;
            }
            else
            {
                // shiftArea starts at or above ca: only a cut after shiftArea.EndRow can be
                // needed, giving the covered top rows and the rest.
                bool flag3 = shiftArea.StartRow <= ca.StartRow;
                if (flag3)
                {
                    bool flag4 = shiftArea.EndRow >= ca.EndRow;
                    if (flag4)
                    {
                        flag = false;
                        result = arrayList;
                    }
                    else
                    {
                        var cellArea = default(CellArea);
                        cellArea.StartRow = ca.StartRow;
                        cellArea.EndRow = shiftArea.EndRow;
                        cellArea.StartColumn = ca.StartColumn;
                        cellArea.EndColumn = ca.EndColumn;
                        arrayList.Add(cellArea);
                        var cellArea2 = default(CellArea);
                        cellArea2.StartRow = shiftArea.EndRow + 1;
                        cellArea2.EndRow = ca.EndRow;
                        cellArea2.StartColumn = ca.StartColumn;
                        cellArea2.EndColumn = ca.EndColumn;
                        arrayList.Add(cellArea2);
                        flag = true;
                        result = arrayList;
                    }
                }
                else
                {
                    // shiftArea starts inside ca: the rows above it form the first piece, then the
                    // covered rows, then any rows below shiftArea.
                    var cellArea3 = default(CellArea);
                    cellArea3.StartColumn = ca.StartColumn;
                    cellArea3.EndColumn = ca.EndColumn;
                    cellArea3.StartRow = ca.StartRow;
                    cellArea3.EndRow = shiftArea.StartRow - 1;
                    arrayList.Add(cellArea3);
                    bool flag5 = shiftArea.EndRow >= ca.EndRow;
                    if (flag5)
                    {
                        var cellArea4 = default(CellArea);
                        cellArea4.StartRow = shiftArea.StartRow;
                        cellArea4.EndRow = ca.EndRow;
                        cellArea4.StartColumn = ca.StartColumn;
                        cellArea4.EndColumn = ca.EndColumn;
                        arrayList.Add(cellArea4);
                        flag = true;
                        result = arrayList;
                    }
                    else
                    {
                        var cellArea5 = default(CellArea);
                        cellArea5.StartRow = shiftArea.StartRow;
                        cellArea5.EndRow = shiftArea.EndRow;
                        cellArea5.StartColumn = ca.StartColumn;
                        cellArea5.EndColumn = ca.EndColumn;
                        arrayList.Add(cellArea5);
                        var cellArea6 = default(CellArea);
                        cellArea6.StartColumn = ca.StartColumn;
                        cellArea6.EndColumn = ca.EndColumn;
                        cellArea6.StartRow = shiftArea.EndRow + 1;
                        cellArea6.EndRow = ca.EndRow;
                        arrayList.Add(cellArea6);
                        flag = true;
                        result = arrayList;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Column counterpart of SplitShiftRightArea: cuts ca at shiftArea's first and last
        /// columns, keeping ca's rows, so each piece lies wholly inside or outside shiftArea's
        /// column span. When shiftArea's columns cover all of ca, flag is true with an empty list,
        /// while an area the shift cannot reach gives false with an empty list. Example: ca cols
        /// 0..9 and shiftArea cols 3..5 give cols 0..2, 3..5 and 6..9.
        /// </summary>
        internal static System.Collections.ArrayList SplitShiftDownArea(CellArea shiftArea, CellArea ca, out bool flag)
        {
            System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
            // Reachability uses shiftArea's columns and start row only, as in ShiftDown;
            // shiftArea.EndRow is not compared.
            bool flag2 = shiftArea.StartColumn > ca.EndColumn || shiftArea.EndColumn < ca.StartColumn || shiftArea.StartRow > ca.EndRow;
            System.Collections.ArrayList result;
            if (flag2)
            {
                flag = false;
                result = arrayList;
            }
            else
            {
                bool flag3 = shiftArea.StartColumn <= ca.StartColumn;
                if (flag3)
                {
                    bool flag4 = shiftArea.EndColumn >= ca.EndColumn;
                    if (flag4)
                    {
                        flag = true;
                        result = arrayList;
                    }
                    else
                    {
                        var cellArea = default(CellArea);
                        cellArea.StartColumn = ca.StartColumn;
                        cellArea.EndColumn = shiftArea.EndColumn;
                        cellArea.StartRow = ca.StartRow;
                        cellArea.EndRow = ca.EndRow;
                        arrayList.Add(cellArea);
                        var cellArea2 = default(CellArea);
                        cellArea2.StartRow = ca.StartRow;
                        cellArea2.EndRow = ca.EndRow;
                        cellArea2.StartColumn = shiftArea.EndColumn + 1;
                        cellArea2.EndColumn = ca.EndColumn;
                        arrayList.Add(cellArea2);
                        flag = true;
                        result = arrayList;
                    }
                }
                else
                {
                    var cellArea3 = default(CellArea);
                    cellArea3.StartRow = ca.StartRow;
                    cellArea3.EndRow = ca.EndRow;
                    cellArea3.StartColumn = ca.StartColumn;
                    cellArea3.EndColumn = shiftArea.StartColumn - 1;
                    arrayList.Add(cellArea3);
                    bool flag5 = shiftArea.EndColumn >= ca.EndColumn;
                    if (flag5)
                    {
                        var cellArea4 = default(CellArea);
                        cellArea4.StartColumn = shiftArea.StartColumn;
                        cellArea4.EndColumn = ca.EndColumn;
                        cellArea4.StartRow = ca.StartRow;
                        cellArea4.EndRow = ca.EndRow;
                        arrayList.Add(cellArea4);
                        flag = true;
                        result = arrayList;
                    }
                    else
                    {
                        var cellArea5 = default(CellArea);
                        cellArea5.StartColumn = shiftArea.StartColumn;
                        cellArea5.EndColumn = shiftArea.EndColumn;
                        cellArea5.StartRow = ca.StartRow;
                        cellArea5.EndRow = ca.EndRow;
                        arrayList.Add(cellArea5);
                        var cellArea6 = default(CellArea);
                        cellArea6.StartRow = ca.StartRow;
                        cellArea6.EndRow = ca.EndRow;
                        cellArea6.StartColumn = shiftArea.EndColumn + 1;
                        cellArea6.EndColumn = ca.EndColumn;
                        arrayList.Add(cellArea6);
                        flag = true;
                        result = arrayList;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Column-direction ShiftDown: the cells from shiftArea.StartColumn rightward, in
        /// shiftArea's rows, move right by shiftNumber. ca is cut by shiftArea's rows; rows outside
        /// stay, and within them the columns before shiftArea.StartColumn stay while the rest move.
        /// An unaffected ca is returned inside the list with flag false, whereas ShiftDown returns
        /// an empty list in that case.
        /// </summary>
        internal static System.Collections.ArrayList ShiftRight(CellArea shiftArea, int shiftNumber, CellArea ca, out bool flag)
        {
            System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
            bool flag2 = shiftArea.StartRow > ca.EndRow || shiftArea.EndRow < ca.StartRow || shiftArea.StartColumn > ca.EndColumn;
            System.Collections.ArrayList result;
            if (flag2)
            {
                arrayList.Add(ca);
                flag = false;
                result = arrayList;
            }
            else
            {
                bool flag3 = shiftArea.StartRow <= ca.StartRow;
                if (flag3)
                {
                    bool flag4 = shiftArea.EndRow >= ca.EndRow;
                    if (flag4)
                    {
                        // shiftArea spans all of ca's rows: the whole area moves, or it splits at
                        // shiftArea.StartColumn into a fixed left part and a moved right part.
                        bool flag5 = shiftArea.StartColumn <= ca.StartColumn;
                        if (flag5)
                        {
                            ca.StartColumn += shiftNumber;
                            ca.EndColumn += shiftNumber;
                            arrayList.Add(ca);
                            flag = true;
                            result = arrayList;
                        }
                        else
                        {
                            var cellArea = default(CellArea);
                            cellArea.StartRow = ca.StartRow;
                            cellArea.EndRow = ca.EndRow;
                            cellArea.StartColumn = ca.StartColumn;
                            cellArea.EndColumn = shiftArea.StartColumn - 1;
                            arrayList.Add(cellArea);
                            var cellArea2 = default(CellArea);
                            cellArea2.StartRow = ca.StartRow;
                            cellArea2.EndRow = ca.EndRow;
                            cellArea2.StartColumn = shiftArea.StartColumn + shiftNumber;
                            cellArea2.EndColumn = ca.EndColumn + shiftNumber;
                            arrayList.Add(cellArea2);
                            flag = true;
                            result = arrayList;
                        }
                    }
                    else
                    {
                        // shiftArea covers ca's top rows only: the covered rows are moved or split
                        // at shiftArea.StartColumn, and the rows below shiftArea are added
                        // unchanged.
                        bool flag6 = shiftArea.StartColumn <= ca.StartColumn;
                        if (flag6)
                        {
                            var cellArea3 = default(CellArea);
                            cellArea3.StartRow = ca.StartRow;
                            cellArea3.EndRow = shiftArea.EndRow;
                            cellArea3.StartColumn = ca.StartColumn + shiftNumber;
                            cellArea3.EndColumn = ca.EndColumn + shiftNumber;
                            arrayList.Add(cellArea3);
                            var cellArea4 = default(CellArea);
                            cellArea4.StartRow = shiftArea.EndRow + 1;
                            cellArea4.EndRow = ca.EndRow;
                            cellArea4.StartColumn = ca.StartColumn;
                            cellArea4.EndColumn = ca.EndColumn;
                            arrayList.Add(cellArea4);
                            flag = true;
                            result = arrayList;
                        }
                        else
                        {
                            var cellArea5 = default(CellArea);
                            cellArea5.StartRow = ca.StartRow;
                            cellArea5.EndRow = shiftArea.EndRow;
                            cellArea5.StartColumn = ca.StartColumn;
                            cellArea5.EndColumn = shiftArea.StartColumn - 1;
                            arrayList.Add(cellArea5);
                            var cellArea6 = default(CellArea);
                            cellArea6.StartRow = ca.StartRow;
                            cellArea6.EndRow = shiftArea.EndRow;
                            cellArea6.StartColumn = shiftArea.StartColumn + shiftNumber;
                            cellArea6.EndColumn = ca.EndColumn + shiftNumber;
                            arrayList.Add(cellArea6);
                            var cellArea7 = default(CellArea);
                            cellArea7.StartRow = shiftArea.EndRow + 1;
                            cellArea7.EndRow = ca.EndRow;
                            cellArea7.StartColumn = ca.StartColumn;
                            cellArea7.EndColumn = ca.EndColumn;
                            arrayList.Add(cellArea7);
                            flag = true;
                            result = arrayList;
                        }
                    }
                }
                else
                {
                    // shiftArea starts below ca's top, whose rows stay. Example: ca rows 0..9,
                    // cols 2..6 with shiftArea rows 3..5 starting at column 4 and shiftNumber 2
                    // gives rows 0..2 and rows 6..9 unchanged, rows 3..5 cols 2..3 unchanged, and
                    // rows 3..5 cols 6..8.
                    var cellArea8 = default(CellArea);
                    cellArea8.StartColumn = ca.StartColumn;
                    cellArea8.EndColumn = ca.EndColumn;
                    cellArea8.StartRow = ca.StartRow;
                    cellArea8.EndRow = shiftArea.StartRow - 1;
                    arrayList.Add(cellArea8);
                    bool flag7 = shiftArea.EndRow >= ca.EndRow;
                    if (flag7)
                    {
                        bool flag8 = shiftArea.StartColumn <= ca.StartColumn;
                        if (flag8)
                        {
                            var cellArea9 = default(CellArea);
                            cellArea9.StartRow = shiftArea.StartRow;
                            cellArea9.EndRow = ca.EndRow;
                            cellArea9.StartColumn = ca.StartColumn + shiftNumber;
                            cellArea9.EndColumn = ca.EndColumn + shiftNumber;
                            arrayList.Add(cellArea9);
                            flag = true;
                            result = arrayList;
                        }
                        else
                        {
                            var cellArea10 = default(CellArea);
                            cellArea10.StartRow = shiftArea.StartRow;
                            cellArea10.EndRow = ca.EndRow;
                            cellArea10.StartColumn = ca.StartColumn;
                            cellArea10.EndColumn = shiftArea.StartColumn - 1;
                            arrayList.Add(cellArea10);
                            var cellArea11 = default(CellArea);
                            cellArea11.StartRow = shiftArea.StartRow;
                            cellArea11.EndRow = ca.EndRow;
                            cellArea11.StartColumn = shiftArea.StartColumn + shiftNumber;
                            cellArea11.EndColumn = ca.EndColumn + shiftNumber;
                            arrayList.Add(cellArea11);
                            flag = true;
                            result = arrayList;
                        }
                    }
                    else
                    {
                        var cellArea12 = default(CellArea);
                        cellArea12.StartColumn = ca.StartColumn;
                        cellArea12.EndColumn = ca.EndColumn;
                        cellArea12.StartRow = shiftArea.EndRow + 1;
                        cellArea12.EndRow = ca.EndRow;
                        arrayList.Add(cellArea12);
                        bool flag9 = shiftArea.StartColumn <= ca.StartColumn;
                        if (flag9)
                        {
                            var cellArea13 = default(CellArea);
                            cellArea13.StartRow = shiftArea.StartRow;
                            cellArea13.EndRow = shiftArea.EndRow;
                            cellArea13.StartColumn = ca.StartColumn + shiftNumber;
                            cellArea13.EndColumn = ca.EndColumn + shiftNumber;
                            arrayList.Add(cellArea13);
                        }
                        else
                        {
                            var cellArea14 = default(CellArea);
                            cellArea14.StartRow = shiftArea.StartRow;
                            cellArea14.EndRow = shiftArea.EndRow;
                            cellArea14.StartColumn = ca.StartColumn;
                            cellArea14.EndColumn = shiftArea.StartColumn - 1;
                            arrayList.Add(cellArea14);
                            var cellArea15 = default(CellArea);
                            cellArea15.StartRow = shiftArea.StartRow;
                            cellArea15.EndRow = shiftArea.EndRow;
                            cellArea15.StartColumn = shiftArea.StartColumn + shiftNumber;
                            cellArea15.EndColumn = ca.EndColumn + shiftNumber;
                            arrayList.Add(cellArea15);
                        }
                        flag = true;
                        result = arrayList;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Runs the single-area ShiftLeft on every area, collecting the pieces of all areas in the
        /// two shared lists.
        /// </summary>
        internal static void ShiftLeft(System.Collections.ArrayList areas, bool is2007, CellArea shiftArea, int shiftNumber, System.Collections.ArrayList notMovedAreas, System.Collections.ArrayList movedAreas)
        {
            for (int i = 0; i < areas.Count; i++)
            {
                RangeHelper.ShiftLeft(is2007, shiftArea, shiftNumber, (CellArea)areas[i], notMovedAreas, movedAreas);
            }
        }

        /// <summary>
        /// Runs the single-area ShiftRightAsMS on every area, collecting the pieces of all areas in
        /// the two shared lists.
        /// </summary>
        internal static void ShiftRightAsMS(System.Collections.ArrayList areas, bool is2007, CellArea shiftArea, int shiftNumber, System.Collections.ArrayList notMovedAreas, System.Collections.ArrayList movedAreas)
        {
            for (int i = 0; i < areas.Count; i++)
            {
                RangeHelper.ShiftRightAsMS(is2007, shiftArea, shiftNumber, (CellArea)areas[i], notMovedAreas, movedAreas);
            }
        }

        /// <summary>
        /// Column-direction counterpart of the list-filling ShiftDownAsMS: pieces whose start
        /// column moves right go to movedAreas, while pieces the shift starts inside are stretched
        /// by shiftNumber columns and go to notMovedAreas with the untouched rows. Whole-width
        /// areas, columns 0 to 16383 when is2007 is true or 0 to 255 otherwise, stay unchanged;
        /// this test needs an exact end match. Example: ca rows 0..9, cols 2..6 with shiftArea rows
        /// 0..20 starting at column 4 and shiftNumber 2 becomes cols 2..8 in notMovedAreas.
        /// </summary>
        internal static void ShiftRightAsMS(bool is2007, CellArea shiftArea, int shiftNumber, CellArea ca, System.Collections.ArrayList notMovedAreas, System.Collections.ArrayList movedAreas)
        {
            bool flag = shiftArea.StartRow > ca.EndRow || shiftArea.EndRow < ca.StartRow || shiftArea.StartColumn > ca.EndColumn;
            if (flag)
            {
                notMovedAreas.Add(ca);
            }
            else
            {
                bool flag2 = is2007;
                if (flag2)
                {
                    bool flag3 = ca.StartColumn == 0 && ca.EndColumn == 16383;
                    if (flag3)
                    {
                        notMovedAreas.Add(ca);
                        return;
                    }
                }
                else
                {
                    bool flag4 = ca.StartColumn == 0 && ca.EndColumn == 255;
                    if (flag4)
                    {
                        notMovedAreas.Add(ca);
                        return;
                    }
                }
                bool flag5 = shiftArea.StartRow <= ca.StartRow;
                if (flag5)
                {
                    bool flag6 = shiftArea.EndRow >= ca.EndRow;
                    if (flag6)
                    {
                        bool flag7 = shiftArea.StartColumn <= ca.StartColumn;
                        if (flag7)
                        {
                            // A moved area whose new start passes 16383 is added to neither list
                            // and so drops out; otherwise its end is capped at 16383.
                            ca.StartColumn += shiftNumber;
                            bool flag8 = ca.StartColumn > 16383;
                            if (flag8)
                            {
                                return;
                            }
                            ca.EndColumn += shiftNumber;
                            bool flag9 = ca.EndColumn > 16383;
                            if (flag9)
                            {
                                ca.EndColumn = 16383;
                            }
                            movedAreas.Add(ca);
                        }
                        else
                        {
                            // The shift starts inside ca: the area keeps its start and grows by
                            // shiftNumber columns, capped at 16383.
                            ca.EndColumn += shiftNumber;
                            bool flag10 = ca.EndColumn > 16383;
                            if (flag10)
                            {
                                ca.EndColumn = 16383;
                            }
                            notMovedAreas.Add(ca);
                        }
                    }
                    else
                    {
                        // shiftArea covers only ca's top rows: those rows move or stretch, and the
                        // rows below shiftArea stay unchanged in notMovedAreas.
                        bool flag11 = shiftArea.StartColumn <= ca.StartColumn;
                        if (flag11)
                        {
                            var cellArea = default(CellArea);
                            cellArea.StartRow = ca.StartRow;
                            cellArea.EndRow = shiftArea.EndRow;
                            cellArea.StartColumn = ca.StartColumn + shiftNumber;
                            cellArea.EndColumn = ca.EndColumn + shiftNumber;
                            movedAreas.Add(cellArea);
                            var cellArea2 = default(CellArea);
                            cellArea2.StartRow = shiftArea.EndRow + 1;
                            cellArea2.EndRow = ca.EndRow;
                            cellArea2.StartColumn = ca.StartColumn;
                            cellArea2.EndColumn = ca.EndColumn;
                            notMovedAreas.Add(cellArea2);
                        }
                        else
                        {
                            var cellArea3 = default(CellArea);
                            cellArea3.StartRow = ca.StartRow;
                            cellArea3.EndRow = shiftArea.EndRow;
                            cellArea3.StartColumn = ca.StartColumn;
                            cellArea3.EndColumn = ca.EndColumn + shiftNumber;
                            notMovedAreas.Add(cellArea3);
                            var cellArea4 = default(CellArea);
                            cellArea4.StartRow = shiftArea.EndRow + 1;
                            cellArea4.EndRow = ca.EndRow;
                            cellArea4.StartColumn = ca.StartColumn;
                            cellArea4.EndColumn = ca.EndColumn;
                            notMovedAreas.Add(cellArea4);
                        }
                    }
                }
                else
                {
                    // Rows above shiftArea are never shifted and are listed first; the rest follow
                    // the same move-or-stretch rule, with the rows below shiftArea kept as a
                    // separate unchanged piece.
                    var cellArea5 = default(CellArea);
                    cellArea5.StartColumn = ca.StartColumn;
                    cellArea5.EndColumn = ca.EndColumn;
                    cellArea5.StartRow = ca.StartRow;
                    cellArea5.EndRow = shiftArea.StartRow - 1;
                    notMovedAreas.Add(cellArea5);
                    bool flag12 = shiftArea.EndRow >= ca.EndRow;
                    if (flag12)
                    {
                        bool flag13 = shiftArea.StartColumn <= ca.StartColumn;
                        if (flag13)
                        {
                            var cellArea6 = default(CellArea);
                            cellArea6.StartRow = shiftArea.StartRow;
                            cellArea6.EndRow = ca.EndRow;
                            cellArea6.StartColumn = ca.StartColumn + shiftNumber;
                            cellArea6.EndColumn = ca.EndColumn + shiftNumber;
                            movedAreas.Add(cellArea6);
                        }
                        else
                        {
                            var cellArea7 = default(CellArea);
                            cellArea7.StartRow = shiftArea.StartRow;
                            cellArea7.EndRow = ca.EndRow;
                            cellArea7.StartColumn = ca.StartColumn;
                            cellArea7.EndColumn = ca.EndColumn + shiftNumber;
                            notMovedAreas.Add(cellArea7);
                        }
                    }
                    else
                    {
                        bool flag14 = shiftArea.StartColumn <= ca.StartColumn;
                        if (flag14)
                        {
                            var cellArea8 = default(CellArea);
                            cellArea8.StartRow = shiftArea.StartRow;
                            cellArea8.EndRow = shiftArea.EndRow;
                            cellArea8.StartColumn = ca.StartColumn + shiftNumber;
                            cellArea8.EndColumn = ca.EndColumn + shiftNumber;
                            movedAreas.Add(cellArea8);
                        }
                        else
                        {
                            var cellArea9 = default(CellArea);
                            cellArea9.StartRow = shiftArea.StartRow;
                            cellArea9.EndRow = shiftArea.EndRow;
                            cellArea9.StartColumn = ca.StartColumn;
                            cellArea9.EndColumn = ca.EndColumn + shiftNumber;
                            notMovedAreas.Add(cellArea9);
                        }
                        var cellArea10 = default(CellArea);
                        cellArea10.StartColumn = ca.StartColumn;
                        cellArea10.EndColumn = ca.EndColumn;
                        cellArea10.StartRow = shiftArea.EndRow + 1;
                        cellArea10.EndRow = ca.EndRow;
                        notMovedAreas.Add(cellArea10);
                    }
                }
            }
        }

        /// <summary>
        /// Column counterpart of DeleteRows: removes columns
        /// shiftArea.StartColumn..shiftArea.EndColumn from ca, whose rows ShiftLeft has cut to lie
        /// within shiftArea's rows, moves later columns left by shiftNumber, and adds any surviving
        /// area to movedAreas. Example: ca cols 10..20 minus cols 12..14 with shiftNumber 3 gives
        /// cols 10..17; minus cols 8..12 with shiftNumber 5 gives cols 8..15; minus cols 5..25 adds
        /// nothing.
        /// </summary>
        internal static void DeleteColumns(bool is2007, CellArea shiftArea, int shiftNumber, CellArea ca, System.Collections.ArrayList notMovedAreas, System.Collections.ArrayList movedAreas)
        {
            bool flag = shiftArea.StartColumn <= ca.StartColumn;
            if (flag)
            {
                bool flag2 = shiftArea.EndColumn < ca.StartColumn;
                if (flag2)
                {
                    ca.StartColumn -= shiftNumber;
                    ca.EndColumn -= shiftNumber;
                    movedAreas.Add(ca);
                }
                else
                {
                    bool flag3 = shiftArea.EndColumn < ca.EndColumn;
                    if (flag3)
                    {
                        var cellArea = CellArea.CreateCellArea(ca.StartRow, shiftArea.EndColumn + 1, ca.EndRow, ca.EndColumn);
                        cellArea.StartColumn -= shiftNumber;
                        cellArea.EndColumn -= shiftNumber;
                        movedAreas.Add(cellArea);
                    }
                }
            }
            else
            {
                bool flag4 = shiftArea.EndColumn < ca.EndColumn;
                if (flag4)
                {
                    ca.EndColumn -= shiftNumber;
                    movedAreas.Add(ca);
                }
                else
                {
                    ca.EndColumn = shiftArea.StartColumn - 1;
                    movedAreas.Add(ca);
                }
            }
        }

        /// <summary>
        /// Single-result form of the column removal: the adjusted ca boxed, or null when the
        /// removed columns cover it entirely; a removal starting after ca's last column returns ca
        /// unchanged.
        /// </summary>
        internal static object DeleteColumns(CellArea shiftArea, int shiftNumber, CellArea ca)
        {
            bool flag = shiftArea.StartColumn <= ca.StartColumn;
            object result;
            if (flag)
            {
                bool flag2 = shiftArea.EndColumn < ca.StartColumn;
                if (flag2)
                {
                    ca.StartColumn -= shiftNumber;
                    ca.EndColumn -= shiftNumber;
                }
                else
                {
                    bool flag3 = shiftArea.EndColumn < ca.EndColumn;
                    if (!flag3)
                    {
                        result = null;
                        return result;
                    }
                    var cellArea = CellArea.CreateCellArea(ca.StartRow, shiftArea.EndColumn + 1, ca.EndRow, ca.EndColumn);
                    cellArea.StartColumn -= shiftNumber;
                    cellArea.EndColumn -= shiftNumber;
                    result = cellArea;
                    return result;
                }
            }
            else
            {
                bool flag4 = shiftArea.StartColumn <= ca.EndColumn;
                if (flag4)
                {
                    bool flag5 = shiftArea.EndColumn < ca.EndColumn;
                    if (flag5)
                    {
                        ca.EndColumn -= shiftNumber;
                    }
                    else
                    {
                        ca.EndColumn = shiftArea.StartColumn - 1;
                    }
                }
            }
            result = ca;
            return result;
        }

        /// <summary>
        /// Column counterpart of ShiftUp: ca is cut by shiftArea's rows, the rows outside go to
        /// notMovedAreas unchanged, and the rows inside go through DeleteColumns. Areas the shift
        /// cannot reach (apart in rows, or ending left of shiftArea.StartColumn) and whole-width
        /// areas, matched exactly as in ShiftRightAsMS, go to notMovedAreas unchanged. Example: ca
        /// rows 0..9, cols 10..20 with shiftArea rows 3..5, cols 2..4 and shiftNumber 3 gives rows
        /// 0..2 and rows 6..9 unchanged, and rows 3..5 as cols 7..17 in movedAreas.
        /// </summary>
        internal static void ShiftLeft(bool is2007, CellArea shiftArea, int shiftNumber, CellArea ca, System.Collections.ArrayList notMovedAreas, System.Collections.ArrayList movedAreas)
        {
            bool flag = shiftArea.StartRow > ca.EndRow || shiftArea.EndRow < ca.StartRow || shiftArea.StartColumn > ca.EndColumn;
            if (flag)
            {
                notMovedAreas.Add(ca);
            }
            else
            {
                bool flag2 = is2007;
                if (flag2)
                {
                    bool flag3 = ca.StartColumn == 0 && ca.EndColumn == 16383;
                    if (flag3)
                    {
                        notMovedAreas.Add(ca);
                        return;
                    }
                }
                else
                {
                    bool flag4 = ca.StartColumn == 0 && ca.EndColumn == 255;
                    if (flag4)
                    {
                        notMovedAreas.Add(ca);
                        return;
                    }
                }
                // Each branch hands DeleteColumns an area trimmed to shiftArea's rows, which is
                // the precondition that method works under.
                bool flag5 = shiftArea.StartRow <= ca.StartRow;
                if (flag5)
                {
                    bool flag6 = shiftArea.EndRow >= ca.EndRow;
                    if (flag6)
                    {
                        RangeHelper.DeleteColumns(is2007, shiftArea, shiftNumber, ca, notMovedAreas, movedAreas);
                    }
                    else
                    {
                        var cellArea = CellArea.CreateCellArea(ca.StartRow, ca.StartColumn, shiftArea.EndRow, ca.EndColumn);
                        RangeHelper.DeleteColumns(is2007, shiftArea, shiftNumber, cellArea, notMovedAreas, movedAreas);
                        var cellArea2 = CellArea.CreateCellArea(shiftArea.EndRow + 1, ca.StartColumn, ca.EndRow, ca.EndColumn);
                        notMovedAreas.Add(cellArea2);
                    }
                }
                else
                {
                    var cellArea3 = CellArea.CreateCellArea(ca.StartRow, ca.StartColumn, shiftArea.StartRow - 1, ca.EndColumn);
                    notMovedAreas.Add(cellArea3);
                    // cellArea4 starts as the rows from shiftArea.StartRow to ca's end; when
                    // shiftArea ends inside ca it becomes the lower unchanged strip once its start
                    // moves past shiftArea.EndRow.
                    var cellArea4 = CellArea.CreateCellArea(shiftArea.StartRow, ca.StartColumn, ca.EndRow, ca.EndColumn);
                    bool flag7 = shiftArea.EndRow >= ca.EndRow;
                    if (flag7)
                    {
                        RangeHelper.DeleteColumns(is2007, shiftArea, shiftNumber, cellArea4, notMovedAreas, movedAreas);
                    }
                    else
                    {
                        var cellArea5 = CellArea.CreateCellArea(shiftArea.StartRow, ca.StartColumn, shiftArea.EndRow, ca.EndColumn);
                        RangeHelper.DeleteColumns(is2007, shiftArea, shiftNumber, cellArea5, notMovedAreas, movedAreas);
                        cellArea4.StartRow = shiftArea.EndRow + 1;
                        notMovedAreas.Add(cellArea4);
                    }
                }
            }
        }
    }
}
