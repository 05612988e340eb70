using System;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
    internal abstract class SplitterByReferenceInFormula
    {
        /// <summary>
        /// These flag bits are OR'd into Split's partId. SHIFT_RBIT and SHIFT_CBIT mark parts whose
        /// referenced rows or columns passed the maximum and were measured after subtracting it.
        /// SPLIT_AFTER (rows) and SPLIT_BEHIND (columns) mark area parts whose referenced spans
        /// start before shiftFrom but reach it.
        /// </summary>
        private const int SHIFT_RBIT = 1;
        private const int SHIFT_CBIT = 2;
        private const int SPLIT_AFTER = 4;
        private const int SPLIT_BEHIND = 8;
        /// <summary>
        /// LEFT_UPSHIFT and TOP_UPSHIFT equal SHIFT_RBIT and SHIFT_CBIT. The area entry points pass
        /// them as the starting flag for parts whose referenced rows (horizontal shift) or columns
        /// (vertical shift) passed the maximum, so the helpers see the same bit they set
        /// themselves.
        /// </summary>
        private const int LEFT_UPSHIFT = 1;
        private const int TOP_UPSHIFT = 2;

        protected readonly int mMaxRow;
        protected readonly int mMaxColumn;
        /// <summary>
        /// RowBase and ColumnBase are the cell that rr's relative row and column are measured from.
        /// rr.StartRow - RowBase is the offset, held in base2 below, that is added to each formula
        /// row.
        /// </summary>
        protected abstract int RowBase
        {
            get;
        }
        protected abstract int ColumnBase
        {
            get;
        }
        /// <summary>
        /// When AppliedSignleRow or AppliedSignleColumn is true, the code treats rr's row or column
        /// as the same for every formula cell, exactly as it treats an absolute part.
        /// </summary>
        protected abstract bool AppliedSignleRow
        {
            get;
        }
        protected abstract bool AppliedSignleColumn
        {
            get;
        }
        /// <summary>
        /// sr..er and sc..ec are rows and columns of formulaRange, not of the referenced cells.
        /// partId is 0 or a combination of the flag bits above.
        /// </summary>
        protected abstract void Split(int partId, int sr, int sc, int er, int ec);
        protected SplitterByReferenceInFormula(int maxRow, int maxCol)
        {
            this.mMaxRow = maxRow;
            this.mMaxColumn = maxCol;
        }

        /// <summary>
        /// For a single-cell reference, finds the formula columns whose referenced column lies
        /// inside shiftRange's columns. SplitRowsForAddress then narrows the rows against
        /// shiftRange.StartRow.
        /// </summary>
        internal void OnAddressVerticalShift(RangeReference rr, CellArea formulaRange, CellArea shiftRange)
        {
            // A shift spanning every column affects every formula column, so only the rows need
            // narrowing.
            if (shiftRange.StartColumn == 0 && shiftRange.EndColumn == mMaxColumn)// vertical shift all
            {
                SplitRowsForAddress(rr.StartRow, formulaRange.StartRow, formulaRange.EndRow, shiftRange.StartRow,
                    formulaRange.StartColumn, formulaRange.EndColumn, 0);
                return;
            }
            // A fixed column resolves the same way for all formula cells, so either every formula
            // column is affected or none is.
            if (AppliedSignleColumn || rr.AbsoluteStartColumn)
            {
                if (!shiftRange.ContainsColumn(rr.StartColumn))
                    return;
                SplitRowsForAddress(rr.StartRow, formulaRange.StartRow, formulaRange.EndRow, shiftRange.StartRow,
                    formulaRange.StartColumn, formulaRange.EndColumn, 0);
                return;
            }
            // For a relative column, formula column c refers to c + base2, and barrow is the
            // column referenced by the last formula column. Example: ColumnBase 0, rr.StartColumn
            // 5 and formula columns 0..20 give base2 5 and barrow 25; with shift columns 10..15
            // the affected formula columns are max(10, 5)-5 = 5 to min(15, 25)-5 = 10.
            int base2 =  rr.StartColumn - ColumnBase;
            int barrow = formulaRange.EndColumn + base2;
            if (barrow < shiftRange.StartColumn)  // total above shift range
                return;// just return

            if (barrow <= mMaxColumn)
            {
                // With a fixed row, every formula row points at the same row, so the column slice
                // goes to Split whole with no row narrowing.
                if (AppliedSignleRow || rr.AbsoluteStartRow)
                {
                    Split(0, formulaRange.StartRow, Math.Max(shiftRange.StartColumn, formulaRange.StartColumn + base2) - base2, formulaRange.EndRow, Math.Min(shiftRange.EndColumn, barrow) - base2);
                    return;
                }
                SplitRowsForAddress(rr.StartRow, formulaRange.StartRow, formulaRange.EndRow, shiftRange.StartRow,
                    Math.Max(shiftRange.StartColumn, formulaRange.StartColumn + base2) - base2, Math.Min(shiftRange.EndColumn, barrow) - base2,0);
                return;
            }
            // From here on, barrow is past mMaxColumn. rs is the column referenced by the first
            // formula column, and columns past the maximum are compared after subtracting
            // mMaxColumn.
            int rs = formulaRange.StartColumn + base2;
            // Every referenced column is past the maximum. rs is raised to the first position
            // whose reduced value reaches the shift start, and the part carries SHIFT_CBIT.
            if (rs > mMaxColumn)// inside overflow
            {
                if (barrow - mMaxColumn < shiftRange.StartColumn)
                    return;// totalally above shift range
            
                if (rs - mMaxColumn < shiftRange.StartColumn)
                    rs = shiftRange.StartColumn + mMaxColumn;// partly above shift range: begin from shift fromsheetData to max column


                SplitRowsForAddress(rr.StartRow, formulaRange.StartRow, formulaRange.EndRow, shiftRange.StartRow,
                    rs - base2, barrow - base2, SHIFT_CBIT);
                return;
            }
            // The referenced columns cross the maximum, giving up to two slices. Example:
            // mMaxColumn 100, base2 5, formula columns 90..99, shift start 2 give rs 95 and barrow
            // 104; the first slice is 90..95, and since 104-100 = 4 ≥ 2 the second is 2-5+100 = 97
            // to 99 with SHIFT_CBIT, while column 96 reduces to 1 and is left out.
            SplitRowsForAddress(rr.StartRow, formulaRange.StartRow, formulaRange.EndRow, shiftRange.StartRow,
                Math.Max(shiftRange.StartColumn, rs) - base2, mMaxColumn - base2, 0);

            if (barrow - mMaxColumn < shiftRange.StartColumn)
                return;// totally above shift range

            SplitRowsForAddress(rr.StartRow, formulaRange.StartRow, formulaRange.EndRow, shiftRange.StartRow,
                shiftRange.StartColumn - base2 + mMaxColumn, formulaRange.EndColumn, SHIFT_CBIT);

        }

        /// <summary>
        /// This is OnAddressVerticalShift with rows and columns swapped. It finds the formula rows
        /// whose referenced row lies inside shiftRange's rows, and SplitColumnsForAddress then
        /// narrows the columns; parts whose rows passed the maximum carry SHIFT_RBIT.
        /// </summary>
        internal void OnAddressHorizontalShift(RangeReference rr, CellArea formulaRange, CellArea shiftRange)
        {
            if (shiftRange.StartRow == 0 && shiftRange.EndRow == mMaxRow)// horizontal shift all
            {
                SplitColumnsForAddress(rr.StartColumn, formulaRange.StartColumn, formulaRange.EndColumn, shiftRange.StartColumn,
                    formulaRange.StartRow, formulaRange.EndRow, 0);
                return;
            }
            // For a fixed row, whether every formula row is affected depends only on whether that
            // one row lies inside the shift rows.
            if (AppliedSignleRow || rr.AbsoluteStartRow)
            {
                if (!shiftRange.ContainsRow(rr.StartRow))
                    return;

                SplitColumnsForAddress(rr.StartColumn, formulaRange.StartColumn, formulaRange.EndColumn, shiftRange.StartColumn,
                    formulaRange.StartRow, formulaRange.EndRow, 0);
                return;
            }

            // base2 is the row offset, and barrow is the row referenced by the last formula row.
            int base2 = rr.StartRow - RowBase;
            int barrow = formulaRange.EndRow + base2;
            if (barrow < shiftRange.StartRow)  // total above shift range
                return;// just return

            if (barrow <= mMaxRow)
            {
                if (AppliedSignleColumn || rr.AbsoluteStartColumn)
                {
                    Split(0, Math.Max(shiftRange.StartRow, formulaRange.StartRow + base2) - base2, formulaRange.StartColumn, Math.Min(shiftRange.EndRow, barrow) - base2, formulaRange.EndColumn);

                    return;
                }

                SplitColumnsForAddress(rr.StartColumn, formulaRange.StartColumn, formulaRange.EndColumn,
                    shiftRange.StartColumn, Math.Max(shiftRange.StartRow,  formulaRange.StartRow + base2) - base2, Math.Min(shiftRange.EndRow, barrow) - base2, 0);

                return;
            }
            // barrow is past mMaxRow, and rs is the row referenced by the first formula row.
            int rs = formulaRange.StartRow + base2;
            if (rs > mMaxRow)// inside overflow
            {
                if (barrow - mMaxRow < shiftRange.StartRow)
                    return;// totalally above shift range

                if (rs - mMaxRow < shiftRange.StartRow)
                    rs = shiftRange.StartRow + mMaxRow;// partly above shift range: begin from shift fromSheetData to max row

                SplitColumnsForAddress(rr.StartColumn, formulaRange.StartColumn, formulaRange.EndColumn,
                    shiftRange.StartColumn, rs - base2, barrow - base2, SHIFT_RBIT);

                return;
            }
            // The unwrapped rows come first. If barrow - mMaxRow still reaches the shift start,
            // the rows from shiftRange.StartRow - base2 + mMaxRow to the end follow, flagged
            // SHIFT_RBIT.
            SplitColumnsForAddress(rr.StartColumn, formulaRange.StartColumn, formulaRange.EndColumn, shiftRange.StartColumn,
                Math.Max(shiftRange.StartRow, rs) - base2, mMaxRow - base2, 0);

            if (barrow - mMaxRow < shiftRange.StartRow)
                return;// totally above shift range

            SplitColumnsForAddress(rr.StartColumn, formulaRange.StartColumn, formulaRange.EndColumn, shiftRange.StartColumn,
                shiftRange.StartRow - base2 + mMaxRow, formulaRange.EndRow, SHIFT_RBIT);
        }

        /// <summary>
        /// For an area reference under a vertical shift, settles the column axis from which of rr's
        /// column ends are relative or absolute. SplitRowsForArea then narrows the rows when rr has
        /// a relative row; when the rows are fixed, Split is called directly.
        /// </summary>
        internal void OnAreaVerticalShift(RangeReference rr, CellArea formulaRange, CellArea shiftRange)
        {
            // For a shift across every column, a part is emitted only for a relative row with the
            // shift starting past row 0; a fixed row, AppliedSignleRow, or a shift from row 0
            // emits nothing.
            if (shiftRange.StartColumn == 0 && shiftRange.EndColumn == mMaxColumn)
            {
                if (shiftRange.StartRow > 0 && !AppliedSignleRow)
                {
                    if (rr.HasRelativeRow)
                    {
                        SplitRowsForArea(rr, formulaRange, shiftRange.StartRow, formulaRange.StartColumn, formulaRange.EndColumn, 0);
                    }
                }
                return;
            }
            // With fixed columns, the area is split only when its whole column span lies inside
            // the shift columns and its row is relative; otherwise nothing is emitted.
            if (AppliedSignleColumn || !rr.HasRelativeColumn)
            {
                if (!AppliedSignleRow && rr.HasRelativeRow)
                {
                    if (rr.StartColumn >= shiftRange.StartColumn && rr.EndColumn <= shiftRange.EndColumn)
                    {
                        SplitRowsForArea(rr, formulaRange, shiftRange.StartRow, formulaRange.StartColumn, formulaRange.EndColumn, 0);
                    }
                }
                return;
            }

            // With fixed rows, an area that ends above the shift start row is never touched by the
            // shift.
            if (AppliedSignleRow || !rr.HasRelativeRow)
            {
                if (rr.EndRow < shiftRange.StartRow)
                    return;
            }

            // When exactly one column end is absolute, that end must lie in the shift columns, and
            // base2 comes from the other, relative end, so the mapping follows the single-cell
            // case.
            if (rr.AbsoluteStartColumn || rr.AbsoluteEndColumn)
            {
                if (!shiftRange.ContainsColumn(rr.AbsoluteStartColumn ? rr.StartColumn : rr.EndColumn))
                    return;

                int base2 = (rr.AbsoluteStartColumn ? rr.EndColumn : rr.StartColumn) - ColumnBase;
                int barrow = formulaRange.EndColumn + base2;
                if (barrow < shiftRange.StartColumn)// totally above shift range
                    return;

                if (barrow <= mMaxColumn)
                {
                    if (AppliedSignleRow || !rr.HasRelativeRow)
                    {
                        Split(0, formulaRange.StartRow, Math.Max(formulaRange.StartColumn + base2, shiftRange.StartColumn) - base2, formulaRange.EndRow, Math.Min(barrow, shiftRange.EndColumn) - base2);
                    }
                    else
                    {
                        SplitRowsForArea(rr, formulaRange, shiftRange.StartRow, Math.Max(formulaRange.StartColumn + base2, shiftRange.StartColumn) - base2, Math.Min(barrow, shiftRange.EndColumn) - base2, 0);
                    }
                    return;
                }
                // These cases match OnAddressVerticalShift, but both the shift start and the shift
                // end are checked against reduced positions (shift bounds plus mMaxColumn), and
                // the part past the maximum carries TOP_UPSHIFT.
                int rs = formulaRange.StartColumn + base2;
                if (rs > mMaxColumn)// inside overflow
                {
                    if (barrow - mMaxColumn < shiftRange.StartColumn || rs - mMaxColumn > shiftRange.EndColumn)
                        return;// totalally above shift range

                    if (AppliedSignleRow || !rr.HasRelativeRow)
                    {
                        Split(TOP_UPSHIFT, formulaRange.StartRow, Math.Max(rs, shiftRange.StartColumn + mMaxColumn) - base2, formulaRange.EndRow, Math.Min(barrow, shiftRange.EndColumn + mMaxColumn) - base2);
                    }
                    else
                    {
                        SplitRowsForArea(rr, formulaRange, shiftRange.StartRow, Math.Max(rs, shiftRange.StartColumn + mMaxColumn) - base2, Math.Min(barrow, shiftRange.EndColumn + mMaxColumn) - base2, TOP_UPSHIFT);
                    }
                    return;
                }

                // When the columns cross the maximum, the unwrapped slice is emitted only if rs is
                // not past the shift end; it ends at the formula column mapping to
                // shiftRange.EndColumn.
                if (rs <= shiftRange.EndColumn)
                {
                    if (AppliedSignleRow || !rr.HasRelativeRow)
                    {
                        Split(0, formulaRange.StartRow, Math.Max(rs, shiftRange.StartColumn) - base2, formulaRange.EndRow, shiftRange.EndColumn - base2);
                    }
                    else
                    {
                        SplitRowsForArea(rr, formulaRange, shiftRange.StartRow, Math.Max(rs, shiftRange.StartColumn) - base2, shiftRange.EndColumn - base2, 0);
                    }
                }
                if (barrow - mMaxColumn < shiftRange.StartColumn)
                    return;// totally above shift range

                if (AppliedSignleRow || !rr.HasRelativeRow)
                {
                    Split(TOP_UPSHIFT, formulaRange.StartRow, shiftRange.StartColumn + mMaxColumn - base2, formulaRange.EndRow, Math.Min(barrow, shiftRange.EndColumn + mMaxColumn) - base2);
                }
                else
                {
                    SplitRowsForArea(rr, formulaRange, shiftRange.StartRow, shiftRange.StartColumn + mMaxColumn - base2, Math.Min(barrow, shiftRange.EndColumn + mMaxColumn) - base2, TOP_UPSHIFT);
                }
                return;
            }
            // With both column ends relative, formula column c refers to columns c + base2 through
            // c + base2 + cw. barrow is the last column of the span for the last formula column,
            // and a formula column is kept only when its whole span fits inside the shift columns.
            if (true)
            {
                int base2 = rr.StartColumn - ColumnBase;
                int rs = formulaRange.StartColumn + base2;
                int cw = (rr.EndColumn - rr.StartColumn);
                int barrow;
                // When even the first span starts past the maximum, the method returns if that
                // span, reduced, ends after the shift end. The end bound subtracts cw so that the
                // last kept span still ends by shiftRange.EndColumn + mMaxColumn.
                if (rs > mMaxColumn)//inside overflow
                {
                    if (rs + cw - mMaxColumn > shiftRange.EndColumn)
                        return;
                    barrow = formulaRange.EndColumn + base2 + cw;
                    if (barrow - mMaxColumn < shiftRange.StartColumn)
                        return;// totally above shift range

                    if (AppliedSignleRow || !rr.HasRelativeRow)
                    {
                        Split(TOP_UPSHIFT, formulaRange.StartRow, Math.Max(rs, shiftRange.StartColumn + mMaxColumn) - base2, formulaRange.EndRow, Math.Min(barrow, shiftRange.EndColumn + mMaxColumn) - base2 - cw);
                    }
                    else
                    {
                        SplitRowsForArea(rr, formulaRange, shiftRange.StartRow, Math.Max(rs, shiftRange.StartColumn + mMaxColumn) - base2, Math.Min(barrow, shiftRange.EndColumn + mMaxColumn) - base2 - cw, TOP_UPSHIFT);
                    }
                    return;
                }
                else
                {
                    barrow = formulaRange.EndColumn + base2 + cw;
                    if (barrow < shiftRange.StartColumn)
                        return;// totally above shift range

                    // Example: base2 2, cw 3, formula columns 0..10 and shift columns 4..12. rs 2
                    // is raised to 4; 4+3 ≤ 12; barrow is 15. Formula columns 4-2 = 2 to min(15,
                    // 12)-2-3 = 7 are kept, where column 2 refers to 4..7 and column 7 refers to
                    // 9..12.
                    if (barrow <= mMaxColumn)
                    {
                        if (rs < shiftRange.StartColumn)
                        {
                            rs = shiftRange.StartColumn;
                        }
                        // If the first span starting inside the shift columns already runs past
                        // their end, no formula column fits and nothing is emitted.
                        if (rs + cw > shiftRange.EndColumn)
                        {
                            return;
                        }
                        if (AppliedSignleRow || !rr.HasRelativeRow)
                        {
                            Split(0, formulaRange.StartRow, rs - base2, formulaRange.EndRow,Math.Min(barrow, shiftRange.EndColumn) - base2 - cw);
                        }
                        else
                        {
                            SplitRowsForArea(rr, formulaRange, shiftRange.StartRow, rs - base2, Math.Min(barrow, shiftRange.EndColumn) - base2 - cw, 0);
                        }
                        return;
                    }
                }

                // This point is reached only when barrow is past mMaxColumn and rs is not. The
                // unwrapped slice comes first, then the slice past the maximum flagged
                // TOP_UPSHIFT, whose end again subtracts cw.
                if (rs <= shiftRange.EndColumn)
                {
                    if (AppliedSignleRow || !rr.HasRelativeRow)
                    {
                        Split(0, formulaRange.StartRow, Math.Max(rs, shiftRange.StartColumn) - base2, formulaRange.EndRow, shiftRange.EndColumn - base2);
                    }
                    else
                    {
                        SplitRowsForArea(rr, formulaRange, shiftRange.StartRow, Math.Max(rs, shiftRange.StartColumn) - base2, shiftRange.EndColumn - base2, 0);
                    }
                }

                if (barrow - mMaxColumn < shiftRange.StartColumn)
                    return;// totally above shift range
                if (AppliedSignleRow || !rr.HasRelativeRow)
                {
                    Split(TOP_UPSHIFT, formulaRange.StartRow, shiftRange.StartColumn + mMaxColumn - base2, formulaRange.EndRow, Math.Min(barrow, shiftRange.EndColumn + mMaxColumn) - base2 - cw);
                }
                else
                {
                    SplitRowsForArea(rr, formulaRange, shiftRange.StartRow, shiftRange.StartColumn + mMaxColumn - base2, Math.Min(barrow, shiftRange.EndColumn + mMaxColumn) - base2 - cw, TOP_UPSHIFT);
                }
            }
        }

        /// <summary>
        /// This is OnAreaVerticalShift with rows and columns swapped. The row axis is settled here,
        /// SplitColumnsForArea narrows the columns, and parts whose referenced rows passed mMaxRow
        /// start with LEFT_UPSHIFT.
        /// </summary>
        internal void OnAreaHorizontalShift(RangeReference rr, CellArea formulaRange, CellArea shiftRange)
        {
            if (shiftRange.StartRow == 0 && shiftRange.EndRow == mMaxRow)
            {
                if (shiftRange.StartColumn > 0 && !AppliedSignleColumn)
                {
                    if (rr.HasRelativeColumn)
                    {
                        SplitColumnsForArea(rr, formulaRange, shiftRange.StartColumn, formulaRange.StartRow, formulaRange.EndRow, 0);
                    }
                }
                return;
            }
            // With fixed rows, the area is split by columns only when its whole row span lies
            // inside the shift rows and its column is relative.
            if (AppliedSignleRow || !rr.HasRelativeRow)
            {
                if (!AppliedSignleColumn && rr.HasRelativeColumn)
                {
                    if (rr.StartRow >= shiftRange.StartRow && rr.EndRow <= shiftRange.EndRow)
                    {
                        SplitColumnsForArea(rr, formulaRange, shiftRange.StartColumn, formulaRange.StartRow, formulaRange.EndRow, 0);
                    }
                }
                return;
            }

            if (AppliedSignleColumn || !rr.HasRelativeColumn)
            {
                if (rr.EndColumn < shiftRange.StartColumn)
                    return;
            }

            // When exactly one row end is absolute, that end must lie in the shift rows, and the
            // offset comes from the relative end.
            if (rr.AbsoluteStartRow || rr.AbsoluteEndRow)
            {
                if (!shiftRange.ContainsRow(rr.AbsoluteStartRow ? rr.StartRow : rr.EndRow))
                    return;

                int base2 = (rr.AbsoluteStartRow ? rr.EndRow : rr.StartRow) - RowBase;
                int barrow = formulaRange.EndRow + base2;
                if (barrow < shiftRange.StartRow)// totally above shift range
                    return;

                if (barrow <= mMaxRow)
                {
                    if (AppliedSignleColumn || !rr.HasRelativeColumn)
                    {
                        Split(0, Math.Max(formulaRange.StartRow + base2, shiftRange.StartRow) - base2, formulaRange.StartColumn, Math.Min(barrow, shiftRange.EndRow) - base2, formulaRange.EndColumn);
                    }
                    else
                    {
                        SplitColumnsForArea(rr, formulaRange, shiftRange.StartColumn, Math.Max(formulaRange.StartRow + base2, shiftRange.StartRow) - base2, Math.Min(barrow, shiftRange.EndRow) - base2, 0);
                    }
                    return;
                }
                // rs is the row referenced by the first formula row. The branches below cover the
                // case where every row is past the maximum and the case where the rows cross it,
                // as in the vertical method.
                int rs = formulaRange.StartRow + base2;
                if (rs > mMaxRow)// inside overflow
                {
                    if (barrow - mMaxRow < shiftRange.StartRow || rs - mMaxRow > shiftRange.EndRow)
                        return;// totalally above shift range

                    if (AppliedSignleColumn || !rr.HasRelativeColumn)
                    {
                        Split(LEFT_UPSHIFT, Math.Max(rs, shiftRange.StartRow + mMaxRow) - base2, formulaRange.StartColumn, Math.Min(barrow, shiftRange.EndRow + mMaxRow) - base2, formulaRange.EndColumn);
                    }
                    else
                    {
                        SplitColumnsForArea(rr, formulaRange, shiftRange.StartColumn, Math.Max(rs, shiftRange.StartRow + mMaxRow) - base2, Math.Min(barrow, shiftRange.EndRow + mMaxRow) - base2, LEFT_UPSHIFT);
                    }
                    return;
                }

                if (rs <= shiftRange.EndRow)
                {

                    if (AppliedSignleColumn || !rr.HasRelativeColumn)
                    {
                        Split(0, Math.Max(rs, shiftRange.StartRow) - base2, formulaRange.StartColumn, shiftRange.EndRow - base2, formulaRange.EndColumn);
                    }
                    else
                    {
                        SplitColumnsForArea(rr, formulaRange, shiftRange.StartColumn, Math.Max(rs, shiftRange.StartRow) - base2, shiftRange.EndRow - base2, 0);
                    }
                }
                if (barrow - mMaxRow < shiftRange.StartRow)
                    return;// totally above shift range

                if (AppliedSignleColumn || !rr.HasRelativeColumn)
                {
                    Split(LEFT_UPSHIFT, shiftRange.StartRow + mMaxRow - base2, formulaRange.StartColumn, Math.Min(barrow, shiftRange.EndRow + mMaxRow) - base2, formulaRange.EndColumn);
                }
                else
                {
                    SplitColumnsForArea(rr, formulaRange, shiftRange.StartColumn, shiftRange.StartRow + mMaxRow - base2, Math.Min(barrow, shiftRange.EndRow + mMaxRow) - base2, LEFT_UPSHIFT);
                }
                return;
            }

            // With both row ends relative, each formula row refers to a span of cw + 1 rows, and
            // only formula rows whose span lies wholly inside the shift rows are kept.
            if (true)
            {
                int base2 = rr.StartRow - RowBase;
                int rs = formulaRange.StartRow + base2;
                int cw = (rr.EndRow - rr.StartRow);
                int barrow;
                // The first span already starts past mMaxRow, so both bounds are compared with the
                // shift rows plus mMaxRow, and the part carries LEFT_UPSHIFT.
                if (rs > mMaxRow)//inside overflow
                {
                    if (rs + cw - mMaxRow > shiftRange.EndRow)
                        return;
                    barrow = formulaRange.EndRow + base2 + cw;
                    if (barrow - mMaxRow < shiftRange.StartRow)
                        return;// totally above shift range
                    if (AppliedSignleColumn || !rr.HasRelativeColumn)
                    {
                        Split(LEFT_UPSHIFT, Math.Max(rs, shiftRange.StartRow + mMaxRow) - base2, formulaRange.StartColumn, Math.Min(barrow, shiftRange.EndRow + mMaxRow) - base2 - cw, formulaRange.EndColumn);
                    }
                    else
                    {
                        SplitColumnsForArea(rr, formulaRange, shiftRange.StartColumn, Math.Max(rs, shiftRange.StartRow + mMaxRow) - base2, Math.Min(barrow, shiftRange.EndRow + mMaxRow) - base2 - cw, LEFT_UPSHIFT);
                    }
                    return;
                }
                else
                {
                    barrow = formulaRange.EndRow + base2 + cw;
                    if (barrow < shiftRange.StartRow)
                        return;// totally above shift range

                    // With no wrap, rs is raised to the shift start, and the end subtracts cw so
                    // the kept span ends by shiftRange.EndRow.
                    if (barrow <= mMaxRow)
                    {

                        if (rs < shiftRange.StartRow)
                        {
                            rs = shiftRange.StartRow;
                        }
                        if (rs + cw > shiftRange.EndRow)
                        {
                            return;
                        }
                        if (AppliedSignleColumn || !rr.HasRelativeColumn)
                        {
                            Split(0, rs - base2, formulaRange.StartColumn, Math.Min(barrow, shiftRange.EndRow) - base2 - cw, formulaRange.EndColumn);
                        }
                        else
                        {
                            SplitColumnsForArea(rr, formulaRange, shiftRange.StartColumn, rs - base2, Math.Min(barrow, shiftRange.EndRow) - base2 - cw, 0);
                        }
                        return;
                    }
                }

                // barrow is past mMaxRow while rs is not, so the unwrapped slice comes first, then
                // the slice past the maximum flagged LEFT_UPSHIFT.
                if (rs <= shiftRange.EndRow)
                {

                    if (AppliedSignleColumn || !rr.HasRelativeColumn)
                    {
                        Split(0, Math.Max(rs, shiftRange.StartRow) - base2, formulaRange.StartColumn, shiftRange.EndRow - base2, formulaRange.EndColumn);
                    }
                    else
                    {
                        SplitColumnsForArea(rr, formulaRange, shiftRange.StartColumn, Math.Max(rs, shiftRange.StartRow) - base2, shiftRange.EndRow - base2, 0);
                    }
                }
                if (barrow - mMaxRow < shiftRange.StartRow)
                    return;// totally above shift range
                if (AppliedSignleColumn || !rr.HasRelativeColumn)
                {
                    Split(LEFT_UPSHIFT, shiftRange.StartRow + mMaxRow - base2, formulaRange.StartColumn, Math.Min(barrow, shiftRange.EndRow + mMaxRow) - base2 - cw, formulaRange.EndColumn);
                }
                else
                {
                    SplitColumnsForArea(rr, formulaRange, shiftRange.StartColumn, shiftRange.StartRow + mMaxRow - base2, Math.Min(barrow, shiftRange.EndRow + mMaxRow) - base2 - cw, LEFT_UPSHIFT);
                }
            }
        }

        /// <summary>
        /// For a single-cell reference whose row is addressRow, keeps the formula rows whose
        /// referenced row is at or after shiftFrom. splitStartCol..splitEndCol and colSplitFlag
        /// come from the caller's column narrowing and are passed on unchanged.
        /// </summary>
        private void SplitRowsForAddress(int addressRow, int frStartRow, int frEndRow, int shiftFrom, int splitStartCol, int splitEndCol, int colSplitFlag)
        {
            // A shift from row 0 moves every row, so the whole row range forms one part.
            if (shiftFrom == 0)
            {
                Split(colSplitFlag, frStartRow, splitStartCol, frEndRow, splitEndCol);
                return;
            }
            int base2 = addressRow - RowBase;
            int barrow = frEndRow + base2;
            if (barrow < shiftFrom)  // total above shift range
                return;// just return

            // With no wrap, the part starts at the first formula row whose referenced row reaches
            // shiftFrom, and its end is passed as mMaxRow - base2.
            if (barrow <= mMaxRow)
            {
                Split(colSplitFlag, Math.Max(shiftFrom,frStartRow + base2) - base2, splitStartCol, mMaxRow - base2, splitEndCol);
                return;
            }
            int rs = frStartRow + base2;
            // Every referenced row is past the maximum. Reduced values are compared with
            // shiftFrom, and SHIFT_RBIT is added.
            if (rs > mMaxRow)// inside overflow
            {
                if (barrow - mMaxRow < shiftFrom)
                    return;// totalally above shift range
            
                if (rs - mMaxRow < shiftFrom)
                    rs = shiftFrom + mMaxRow;// partly above shift range: begin from shift fromSheetData to max row

                Split(colSplitFlag | SHIFT_RBIT, rs - base2, splitStartCol, barrow - base2, splitEndCol);
                return;
            }
            // The referenced rows cross the maximum: rows up to mMaxRow form one part, then the
            // reduced ones from the formula row that maps to shiftFrom. Example: mMaxRow 100,
            // base2 5, rows 90..99, shiftFrom 3 give a first part 90..95, then 3-5+100 = 98 to 99
            // with SHIFT_RBIT.
            Split(colSplitFlag, Math.Max(shiftFrom, rs) - base2, splitStartCol, mMaxRow - base2, splitEndCol);

            if (barrow - mMaxRow < shiftFrom)
                return;// totally above shift range

            Split(colSplitFlag | SHIFT_RBIT, shiftFrom - base2 + mMaxRow, splitStartCol, frEndRow, splitEndCol);
        }

        /// <summary>
        /// This is the column version of SplitRowsForAddress. It passes the caller's row slice and
        /// rowSplitFlag through unchanged and adds SHIFT_CBIT for columns past mMaxColumn.
        /// </summary>
        private void SplitColumnsForAddress(int addressColumn, int frStartColumn, int frEndColumn, int shiftFrom, int splitStartRow, int splitEndRow, int rowSplitFlag)
        {
            if (shiftFrom == 0)
            {
                Split(rowSplitFlag, splitStartRow, frStartColumn, splitEndRow, frEndColumn);
                return;
            }
            int base2 = addressColumn - ColumnBase;
            int barrow = frEndColumn + base2;
            if (barrow < shiftFrom)  // total above shift range
                return;// just return

            if (barrow <= mMaxColumn)
            {
                Split(rowSplitFlag, splitStartRow, Math.Max(shiftFrom,frStartColumn + base2) - base2, splitEndRow, mMaxColumn - base2);
                return;
            }
            int rs = frStartColumn + base2;
            if (rs > mMaxColumn)// inside overflow
            {
                if (barrow - mMaxColumn < shiftFrom)
                    return;// totalally above shift range
            
                if (rs - mMaxColumn < shiftFrom)
                    rs = shiftFrom + mMaxColumn;// partly above shift range: begin from shift fromSheetData to max column

                Split(rowSplitFlag | SHIFT_CBIT, splitStartRow, rs - base2, splitEndRow, barrow - base2);
                return;
            }
            Split(rowSplitFlag, splitStartRow, Math.Max(shiftFrom, rs) - base2, splitEndRow, mMaxColumn - base2);

            if (barrow - mMaxColumn < shiftFrom)
                return;// totally above shift range

            Split(rowSplitFlag | SHIFT_CBIT, splitStartRow, shiftFrom - base2 + mMaxColumn, splitEndRow, frEndColumn);
        }

        /// <summary>
        /// Narrows the formula rows for an area reference under a vertical shift from shiftFrom. If
        /// one row end is absolute, it reduces to the single-cell case on the relative end. With
        /// both ends relative, each formula row refers to a span of cw + 1 rows, and rows are
        /// grouped by where that span sits against shiftFrom.
        /// </summary>
        private void SplitRowsForArea(RangeReference rr, CellArea formulaRange, int shiftFrom, int splitStartCol, int splitEndCol, int colSplitFlag)
        {
            if (shiftFrom == 0)
            {
                Split(colSplitFlag, formulaRange.StartRow, splitStartCol, formulaRange.EndRow, splitEndCol);
                return;
            }
            // With an absolute start row, only rr.EndRow varies with the formula row, so that row
            // is measured.
            if(rr.AbsoluteStartRow)
            {
                SplitRowsForAddress(rr.EndRow, formulaRange.StartRow, formulaRange.EndRow, shiftFrom, splitStartCol, splitEndCol, colSplitFlag);
                return;
            }
            if (rr.AbsoluteEndRow)
            {
                SplitRowsForAddress(rr.StartRow, formulaRange.StartRow, formulaRange.EndRow, shiftFrom, splitStartCol, splitEndCol, colSplitFlag);
                return;
            }
            int base2 = rr.StartRow - RowBase;
            int cw = (rr.EndRow - rr.StartRow);
            // barrow is the last row of the span for the last formula row. If even that ends
            // before shiftFrom, no span reaches the shift.
            int barrow = formulaRange.EndRow + base2 + cw;
            if (barrow < shiftFrom)
                //above shift range
                return;
            int rs = formulaRange.StartRow + base2;
            // Either no span crosses mMaxRow, or the first span already starts past it. In the
            // second case rs, barrow and base2 are reduced by mMaxRow so the same comparisons
            // apply, and SHIFT_RBIT is set.
            if (barrow <= mMaxRow || rs > mMaxRow)// no need split or totally overflow
            {
                if (rs > mMaxRow)
                {
                    rs -= mMaxRow;
                    barrow -= mMaxRow;
                    base2 -= mMaxRow;
                    colSplitFlag |= SHIFT_RBIT;
                }
                // Every referenced span starts at or after shiftFrom, so the whole range forms one
                // part.
                if (rs >= shiftFrom)
                {
                    Split(colSplitFlag, formulaRange.StartRow, splitStartCol, formulaRange.EndRow, splitEndCol);
                    return;
                }
                // brow>shift-1+cw && rs<shift: total overflow
                if (barrow <= shiftFrom - 1 + cw)
                {
                    // Even the last span starts before shiftFrom, so every formula row from the
                    // first span starting at shiftFrom - cw or later reaches across shiftFrom, and
                    // these rows form one SPLIT_AFTER part.
                    Split(colSplitFlag | SPLIT_AFTER, Math.Max(rs, shiftFrom - cw) - base2, splitStartCol, formulaRange.EndRow, splitEndCol);

                    return;
                }
                // Otherwise the rows whose span crosses shiftFrom end at the span starting at
                // shiftFrom - 1, and the rows after them form a plain part. Example: base2 0, cw
                // 2, rows 0..10, shiftFrom 5 give barrow 12 > 6, so rows 3..4 are SPLIT_AFTER and
                // 5..10 are plain; row 2, spanning 2..4, is left out.
                Split(colSplitFlag | SPLIT_AFTER, Math.Max(rs, shiftFrom - cw) - base2, splitStartCol, shiftFrom - 1 - base2, splitEndCol);

                Split(colSplitFlag, shiftFrom - base2, splitStartCol, formulaRange.EndRow, splitEndCol);
                return;
            }
            // The spans cross mMaxRow. The unwrapped slice runs to the formula row whose span
            // starts at mMaxRow, and it is flagged SPLIT_AFTER when spans there start before
            // shiftFrom.
            if (rs < shiftFrom)
            {
                //first part from normal
                Split(colSplitFlag | SPLIT_AFTER, Math.Max(rs, shiftFrom - cw) - base2, splitStartCol, mMaxRow - base2, splitEndCol);
            }
            else
            {
                Split(colSplitFlag, formulaRange.StartRow, splitStartCol, mMaxRow - base2, splitEndCol);
            }

            barrow -= mMaxRow;// the second endrow
            if (barrow < shiftFrom)
                return;// totally above shift range
            // Reduced spans repeat the same grouping with SHIFT_RBIT added. They are measured from
            // max(0, shiftFrom - cw), and adding mMaxRow back maps them to formula rows.
            if (barrow <= shiftFrom - 1 + cw)
            {
                Split(colSplitFlag | SPLIT_AFTER | SHIFT_RBIT, Math.Max(0, shiftFrom - cw) - base2 + mMaxRow, splitStartCol, formulaRange.EndRow, splitEndCol);
                return;
            }
            Split(colSplitFlag | SPLIT_AFTER | SHIFT_RBIT, Math.Max(0, shiftFrom - cw) - base2 + mMaxRow, splitStartCol, shiftFrom - 1 - base2 + mMaxRow, splitEndCol);

            Split(colSplitFlag | SHIFT_RBIT, shiftFrom - base2 + mMaxRow, splitStartCol, formulaRange.EndRow, splitEndCol);
        }

        /// <summary>
        /// This is the column version of SplitRowsForArea for horizontal shifts. It uses
        /// SPLIT_BEHIND for spans that start before shiftFrom but reach it, and SHIFT_CBIT for
        /// spans past mMaxColumn.
        /// </summary>
        private void SplitColumnsForArea(RangeReference rr, CellArea formulaRange, int shiftFrom, int splitStartRow, int splitEndRow, int rowSplitFlag)
        {
            if (shiftFrom == 0)
            {
                Split(rowSplitFlag, splitStartRow, formulaRange.StartColumn, splitEndRow, formulaRange.EndColumn);
                return;
            }
            if (rr.AbsoluteStartColumn)
            {
                SplitColumnsForAddress(rr.EndColumn, formulaRange.StartColumn, formulaRange.EndColumn, shiftFrom, splitStartRow, splitEndRow, rowSplitFlag);
                return;
            }
            if (rr.AbsoluteEndColumn)
            {
                SplitColumnsForAddress(rr.StartColumn, formulaRange.StartColumn, formulaRange.EndColumn, shiftFrom, splitStartRow, splitEndRow, rowSplitFlag);
                return;
            }
            int base2 = rr.StartColumn - ColumnBase;
            int cw = (rr.EndColumn - rr.StartColumn);
            int barrow = formulaRange.EndColumn + base2 + cw;
            if (barrow < shiftFrom)
                //above shift range
                return;
            int rs = formulaRange.StartColumn + base2;
            // The grouping matches the row version: when the first span already starts past
            // mMaxColumn, the values are reduced and SHIFT_CBIT is set before the comparisons.
            if (barrow <= mMaxColumn || rs > mMaxColumn)// no need split or totally overflow
            {
                if (rs > mMaxColumn)
                {
                    rs -= mMaxColumn;
                    barrow -= mMaxColumn;
                    base2 -= mMaxColumn;
                    rowSplitFlag |= SHIFT_CBIT;
                }
                if (rs >= shiftFrom)
                {
                    Split(rowSplitFlag, splitStartRow, formulaRange.StartColumn, splitEndRow, formulaRange.EndColumn);
                    return;
                }
                // brow>shift-1+cw && rs<shift: total overflow
                if (barrow <= shiftFrom - 1 + cw)
                {
                    Split(rowSplitFlag | SPLIT_BEHIND, splitStartRow, Math.Max(rs, shiftFrom - cw) - base2, splitEndRow, formulaRange.EndColumn);
                    return;
                }
                // Columns whose span crosses shiftFrom, up to shiftFrom - 1 - base2, get
                // SPLIT_BEHIND, and the columns after them form a plain part.
                Split(rowSplitFlag | SPLIT_BEHIND, splitStartRow, Math.Max(rs, shiftFrom - cw) - base2, splitEndRow, shiftFrom - 1 - base2);

                Split(rowSplitFlag, splitStartRow, shiftFrom - base2, splitEndRow, formulaRange.EndColumn);

                return;
            }
            if (rs < shiftFrom)
            {
                //first part from normal
                Split(rowSplitFlag | SPLIT_BEHIND, splitStartRow, Math.Max(rs, shiftFrom - cw) - base2, splitEndRow, mMaxColumn - base2);

            }
            else
            {
                Split(rowSplitFlag, splitStartRow, formulaRange.StartColumn, splitEndRow, mMaxColumn - base2);

            }

            barrow -= mMaxColumn;// the second endrow
            if (barrow < shiftFrom)
                return;// totally above shift range
            // For reduced spans, a SPLIT_BEHIND | SHIFT_CBIT part holds the crossing columns. If
            // spans reach past them, a SHIFT_CBIT part covers the rest, up to the last formula
            // column.
            if (barrow <= shiftFrom - 1 + cw)
            {
                Split(rowSplitFlag | SPLIT_BEHIND | SHIFT_CBIT, splitStartRow, Math.Max(0, shiftFrom - cw) - base2 + mMaxColumn, splitEndRow, formulaRange.EndColumn);
                return;
            }
            Split(rowSplitFlag | SPLIT_BEHIND | SHIFT_CBIT, splitStartRow, Math.Max(0, shiftFrom - cw) - base2 + mMaxColumn, splitEndRow, shiftFrom - 1 - base2 + mMaxColumn);

            Split(rowSplitFlag | SHIFT_CBIT, splitStartRow, shiftFrom - base2 + mMaxColumn, splitEndRow, formulaRange.EndColumn);
        }
    }
}
