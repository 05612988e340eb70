/*
 * Adjusts formula references when a cell area is deleted and the cells beyond it move up or left.
 * Addresses, and ranges lying wholly inside the deleted area, make the Inner handlers return true
 * instead of being shifted. Ranges that only partly overlap have the overlapping edge moved just
 * outside the deleted area and written back into the formula bytes. They are then passed to the
 * base shift. Each change is reported once through OnFormulaChanged, after which the monitor flags
 * are cleared.
 */
namespace Aspose.Cells.FormulaModel
{
    internal class FormulaTokenShiftDelete : FormulaTokenShiftReference
    {
        private readonly CellArea mDeleteArea;

        /// <summary>
        /// Offsets follow from the two areas: starting on the same row means a left shift by the
        /// deleted width, otherwise an up shift by its height; a 3-row, 2-column deletion on the
        /// shift area's row gives (0, -2).
        /// </summary>
        internal FormulaTokenShiftDelete(FormulaTokenVisitor visitor, FormulaBaseRelInfo relInfo, CellArea deleteArea,
            CellArea shiftArea, int shiftRefId, AbstractFormulaChangeMonitor monitor) : base(visitor, relInfo, shiftArea,
                deleteArea.StartRow == shiftArea.StartRow ? 0 : -deleteArea.Height, deleteArea.StartRow == shiftArea.StartRow ? -deleteArea.Width : 0, shiftRefId, monitor)
        {
            mDeleteArea = deleteArea;
        }

        /// <summary>
        /// Shifting up uses the rows below the deleted area, in its columns, down to the last row
        /// (65535 for XLS, else 1048575); shifting left uses the columns to its right through 255
        /// or 16383. Deleting rows 5 to 7 upward gives a shift area from row 8 and offset -3.
        /// </summary>
        internal FormulaTokenShiftDelete(FormulaTokenVisitor visitor, FormulaBaseRelInfo relInfo, CellArea deleteArea,
            bool shiftUp, int shiftRefId, AbstractFormulaChangeMonitor monitor)
            : base(visitor, relInfo, shiftUp ?
                    CellArea.CreateCellArea(deleteArea.EndRow + 1, deleteArea.StartColumn, relInfo.IsXlsFormat ? 65535 : 1048575, deleteArea.EndColumn) :
                    CellArea.CreateCellArea(deleteArea.StartRow, deleteArea.EndColumn + 1, deleteArea.EndRow, relInfo.IsXlsFormat ? 255 : 16383), shiftUp ? -deleteArea.Height : 0, shiftUp ? 0 : -deleteArea.Width, shiftRefId, monitor)
        {
            mDeleteArea = deleteArea;
        }

        protected override bool InnerProcessAddressA(int row, int col)
        {
            // A negative row or column means it has not been read yet; the column is read only
            // once the row falls in the deleted rows.
            if (row < 0)
            {
                row = mVisitor.ReadRow();
            }
            if (mDeleteArea.ContainsRow(row))
            {
                if (col < 0)
                {
                    col = mVisitor.ReadColumn();
                }
                if (mDeleteArea.ContainsColumn(col))
                {
                    return true;
                }
            }
            return base.InnerProcessAddressA(row, col);
        }

        protected override bool InnerProcessAddressB(RangeReference rr)
        {
            if (mDeleteArea.ContainsRow(rr.StartRow) && mDeleteArea.ContainsColumn(rr.StartColumn))
            {
                return true;
            }
            return base.InnerProcessAddressB(rr);
        }

        protected override bool InnerProcessAreaA(RangeReference rr)
        {
            if ((rr = ProcessDelete(rr, true)) == null)
            {
                return true;
            }
            return base.InnerProcessAreaA(rr);
        }

        protected override bool InnerProcessAreaB(RangeReference rr)
        {
            if ((rr = ProcessDelete(rr, false)) == null)
            {
                return true;
            }
            return base.InnerProcessAreaB(rr);
        }

        private RangeReference ProcessDelete(RangeReference rr, bool rangeA)
        {
            // A range wholly inside the deleted area returns null; four partial-overlap cases trim
            // one bound, and any other range is returned unchanged for the base shift.
            if (mDeleteArea.ContainsRow(rr.StartRow))
            {
                if (mDeleteArea.ContainsRow(rr.EndRow))
                {
                    if (mDeleteArea.ContainsColumn(rr.StartColumn))
                    {
                        if (mDeleteArea.ContainsColumn(rr.EndColumn))
                        {
                            return null;
                        }
                        else
                        {
                            if (rr.StartColumn == 0 && rr.EndColumn == mMaxColIndex)
                            {
                                return rr;
                            }
                            // Steps back over the range data already read so the new bound
                            // overwrites it in place.
                            mVisitor.Jump(-mVisitor.RangeDataSize);
                            // Deleting columns 2 to 4 from a range over columns 3 to 8 gives
                            // newCol 5; for a reversed range, with its end before its start, the
                            // bound moves just before the deleted columns.
                            int newCol = rr.EndColumn < rr.StartColumn ? mDeleteArea.StartColumn - 1 : mDeleteArea.EndColumn + 1;
                            // Range A data or an absolute start column takes the new value
                            // directly, with -1 leaving other fields untouched; a relative start
                            // column is shifted by the difference.
                            if (rangeA || rr.AbsoluteStartColumn)
                            {
                                mVisitor.UpdateRangeA(-1, newCol, -1, -1);
                                if (mMonitorExpressionChange || mMonitorBinaryChange)
                                {
                                    // Reports the change once, then clears the monitor flags so
                                    // later edits to this formula are not reported again.
                                    OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                    mMonitorExpressionChange = mMonitorBinaryChange = false;
                                }
                            }
                            else
                            {
                                mVisitor.ShiftRangeB(0, rr.StartColumn - newCol, 0, 0);
                                if (mMonitorExpressionChange || mMonitorBinaryChange)
                                {
                                    OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                    mMonitorExpressionChange = mMonitorBinaryChange = false;
                                }
                            }
                            return rr.DeriveInstance(rr.StartRow, newCol, rr.EndRow, rr.EndColumn);
                        }
                    }
                    else
                    {
                        if (mDeleteArea.ContainsColumn(rr.EndColumn))
                        {
                            if (rr.StartColumn == 0 && rr.EndColumn == mMaxColIndex)
                            {
                                return rr;
                            }
                            mVisitor.Jump(-mVisitor.RangeDataSize);
                            // Start column is outside and end column inside, so the end column is
                            // pulled just before the deleted columns, or just after them for a
                            // reversed range.
                            int newCol = rr.EndColumn < rr.StartColumn ? mDeleteArea.EndColumn + 1 : mDeleteArea.StartColumn - 1;
                            if (rangeA || rr.AbsoluteEndColumn)
                            {
                                mVisitor.UpdateRangeA(-1, -1, -1, newCol);
                            }
                            else
                            {
                                mVisitor.ShiftRangeB(0, 0, 0, rr.EndColumn - newCol);
                            }
                            if (mMonitorExpressionChange || mMonitorBinaryChange)
                            {
                                OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                mMonitorExpressionChange = mMonitorBinaryChange = false;
                            }
                            return rr.DeriveInstance(rr.StartRow, rr.StartColumn, rr.EndRow, newCol);
                        }
                    }
                }
                else
                {
                    // Start row is inside and end row outside with both columns inside; the start
                    // row moves past the deleted rows unless the range spans every row.
                    if (mDeleteArea.ContainsColumn(rr.StartColumn) && mDeleteArea.ContainsColumn(rr.EndColumn))
                    {
                        if (rr.StartRow == 0 && rr.EndRow == mMaxRowIndex)
                        {
                            return rr;
                        }
                        mVisitor.Jump(-mVisitor.RangeDataSize);
                        int newRow = rr.EndRow < rr.StartRow ? mDeleteArea.StartRow - 1 : mDeleteArea.EndRow + 1;
                        if (rangeA || rr.AbsoluteStartRow)
                        {
                            mVisitor.UpdateRangeA(newRow, -1, -1, -1);
                        }
                        else
                        {
                            mVisitor.ShiftRangeB(rr.StartRow - newRow, 0, 0, 0);
                        }
                        if (mMonitorExpressionChange || mMonitorBinaryChange)
                        {
                            OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                            mMonitorExpressionChange = mMonitorBinaryChange = false;
                        }
                        return rr.DeriveInstance(newRow, rr.StartColumn, rr.EndRow, rr.EndColumn);
                    }
                }
            }
            else
            {
                // Starts outside the deleted rows but ends inside them, with both columns inside
                // and not spanning all rows; the end row is pulled just before the deleted rows.
                if ((rr.StartRow != 0 || rr.EndRow != mMaxRowIndex) && mDeleteArea.ContainsRow(rr.EndRow) && mDeleteArea.ContainsColumn(rr.StartColumn) && mDeleteArea.ContainsColumn(rr.EndColumn))
                {
                    mVisitor.Jump(-mVisitor.RangeDataSize);
                    int newRow = rr.EndRow < rr.StartRow ? mDeleteArea.EndRow + 1 : mDeleteArea.StartRow - 1;
                    if (rangeA || rr.AbsoluteEndRow)
                    {
                        mVisitor.UpdateRangeA(-1, -1, newRow, -1);
                    }
                    else
                    {
                        mVisitor.ShiftRangeB(0, 0, rr.EndRow - newRow, 0);
                    }
                    if (mMonitorExpressionChange || mMonitorBinaryChange)
                    {
                        OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                        mMonitorExpressionChange = mMonitorBinaryChange = false;
                    }
                    return rr.DeriveInstance(rr.StartRow, rr.StartColumn, newRow, rr.EndColumn);
                }
            }
            return rr;
        }
    }
}
