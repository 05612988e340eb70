/*
 * Maps rectangular cell areas through row and column shifts, and defines several small value and
 * record types used by the cell model. RangeShiftBase adds an offset to source rows or columns and
 * clips the shifted span against a bounds area. When a shifted coordinate passes MaxRow or
 * MaxColumn it subtracts that maximum and marks the piece with a flag bit. Each surviving piece
 * goes to the subclass through WriteRange, in source coordinates. The other types are a string
 * operand, a key blob read as a header followed by two byte arrays, plain field holders for format
 * state and layout, a file-backed stream opener, and a scenario record that serialises its fields
 * into a byte buffer.
 */
namespace Aspose.Cells
{
    /// <summary>
    /// Subclasses supply the base position, the two shift switches and the WriteRange sink. The
    /// Shift methods and the Wrap helpers only compute rectangles and never keep state between
    /// calls. One call can therefore emit zero, one, two or three WriteRange calls, depending on
    /// clipping and wrapping.
    /// </summary>
    internal abstract class RangeShiftBase
    {
        /// <summary>
        /// Serves both as the highest row allowed after shifting and as the amount subtracted when
        /// a shifted row passes it. For example, with MaxRow 100, a shifted row of 103 is compared
        /// against the bounds as row 3.
        /// </summary>
        protected readonly int MaxRow;

        protected readonly int MaxColumn;

        protected RangeShiftBase(int maxRow, int maxColumn)
        {
            MaxRow = maxRow;
            MaxColumn = maxColumn;
        }

        /// <summary>
        /// Every offset in this class is a reference row minus BaseRow(), so BaseRow() is the row
        /// that stays put.
        /// </summary>
        protected abstract int BaseRow();

        protected abstract int BaseColumn();

        protected abstract bool IsRowShift();

        protected abstract bool IsColumnShift();

        /// <summary>
        /// Receives one output rectangle in source coordinates. The flags are a bit set: 1 marks a
        /// piece whose rows wrapped past MaxRow, and 2 marks a piece whose columns wrapped past
        /// MaxColumn. 4 (rows) and 8 (columns) are added by the ForRange helpers for a piece whose
        /// shifted start lies within span cells before the boundary.
        /// </summary>
        protected abstract void WriteRange(int flags, int startRow, int startColumn, int endRow, int endColumn);

        /// <summary>
        /// Handles the column direction for range.wtc(). The column offset is range.wtc() minus
        /// BaseColumn(), and the source columns whose shifted positions fall inside bounds are
        /// kept. Row clipping is delegated to WrapRows, unless the row switches say rows need none.
        /// </summary>
        internal void ShiftHorizontal(CellRange range, Aspose.Cells.CellArea area, Aspose.Cells.CellArea bounds)
        {
            // When bounds span every column there is nothing to clip horizontally, so only the row
            // handling in WrapRows remains.
            if (bounds.StartColumn == 0 && bounds.EndColumn == MaxColumn)
            {
                WrapRows(range.wtb(), area.StartRow, area.EndRow, bounds.StartRow, area.StartColumn, area.EndColumn, 0);
                return;
            }

            // If no column offset applies, the whole column span is kept or dropped as a unit,
            // depending on whether bounds.cblo accepts range.wtc().
            if (IsColumnShift() || range.wtf())
            {
                if (!bounds.cblo(range.wtc()))
                {
                    return;
                }

                WrapRows(range.wtb(), area.StartRow, area.EndRow, bounds.StartRow, area.StartColumn, area.EndColumn, 0);
                return;
            }

            // Example: BaseColumn() 10 and range.wtc() 250 give offset 240. Source columns 5..20
            // then shift to 245..260.
            int offset = range.wtc() - BaseColumn();
            int endColumn = area.EndColumn + offset;
            // The shifted span lies entirely left of bounds, so no piece is written.
            if (endColumn < bounds.StartColumn)
            {
                return;
            }

            // No wrapping occurs here. The shifted span is clipped to bounds and converted back by
            // subtracting offset. With offset 3, area 2..8 and bounds 6..9, the shifted span 5..11
            // clips to 6..9, which is source 3..6.
            if (endColumn <= MaxColumn)
            {
                // When rows are not shifted, the clipped columns go straight to WriteRange with
                // every row of area.
                if (IsRowShift() || range.wte())
                {
                    WriteRange(0, area.StartRow, System.Math.Max(bounds.StartColumn, area.StartColumn + offset) - offset, area.EndRow, System.Math.Min(bounds.EndColumn, endColumn) - offset);
                    return;
                }

                WrapRows(range.wtb(), area.StartRow, area.EndRow, bounds.StartRow, System.Math.Max(bounds.StartColumn, area.StartColumn + offset) - offset, System.Math.Min(bounds.EndColumn, endColumn) - offset, 0);
                return;
            }

            // The end has passed MaxColumn. Whether the start has too decides between one wrapped
            // piece and a split into two.
            int startColumn = area.StartColumn + offset;
            // The whole span has wrapped, so both ends are tested after subtracting MaxColumn.
            if (startColumn > MaxColumn)
            {
                if (endColumn - MaxColumn < bounds.StartColumn)
                {
                    return;
                }

                // Clamps the wrapped start so that its position after subtracting MaxColumn is no
                // earlier than bounds.StartColumn.
                if (startColumn - MaxColumn < bounds.StartColumn)
                {
                    startColumn = bounds.StartColumn + MaxColumn;
                }

                // Flag 2 tells WriteRange that these columns are wrapped positions.
                WrapRows(range.wtb(), area.StartRow, area.EndRow, bounds.StartRow, startColumn - offset, endColumn - offset, 2);
                return;
            }

            // Split case. With offset 240, area 5..20, MaxColumn 255 and bounds starting at 3,
            // this first piece covers source columns 5..15, whose shifted positions 245..255 do
            // not wrap.
            WrapRows(range.wtb(), area.StartRow, area.EndRow, bounds.StartRow, System.Math.Max(bounds.StartColumn, startColumn) - offset, MaxColumn - offset, 0);
            if (endColumn - MaxColumn < bounds.StartColumn)
            {
                return;
            }

            // Second, wrapped piece. Continuing the example, 3 - 240 + 255 gives source column 18,
            // so columns 18..20 (shifted 258..260, wrapped 3..5) are written with flag 2.
            WrapRows(range.wtb(), area.StartRow, area.EndRow, bounds.StartRow, bounds.StartColumn - offset + MaxColumn, area.EndColumn, 2);
        }

        /// <summary>
        /// Row-direction mirror of ShiftHorizontal. It uses range.wtb(), BaseRow() and MaxRow,
        /// delegates column clipping to WrapColumns, and marks wrapped rows with flag 1.
        /// </summary>
        internal void ShiftVertical(CellRange range, Aspose.Cells.CellArea area, Aspose.Cells.CellArea bounds)
        {
            // When bounds cover every row there is nothing to clip vertically, so only WrapColumns
            // runs.
            if (bounds.StartRow == 0 && bounds.EndRow == MaxRow)
            {
                WrapColumns(range.wtc(), area.StartColumn, area.EndColumn, bounds.StartColumn, area.StartRow, area.EndRow, 0);
                return;
            }

            // With no row offset, bounds.cbll decides on range.wtb() whether the whole span is
            // kept. Either way the method returns here.
            if (IsRowShift() || range.wte())
            {
                if (bounds.cbll(range.wtb()))
                {
                    WrapColumns(range.wtc(), area.StartColumn, area.EndColumn, bounds.StartColumn, area.StartRow, area.EndRow, 0);
                }

                return;
            }

            // Example: BaseRow() 4 and range.wtb() 10 give offset 6. Source rows 1..3 map to 7..9.
            int offset = range.wtb() - BaseRow();
            int endRow = area.EndRow + offset;
            if (endRow < bounds.StartRow)
            {
                return;
            }

            if (endRow <= MaxRow)
            {
                // When columns are not shifted, the clipped rows are written directly with area's
                // full column span.
                if (IsColumnShift() || range.wtf())
                {
                    WriteRange(0, System.Math.Max(bounds.StartRow, area.StartRow + offset) - offset, area.StartColumn, System.Math.Min(bounds.EndRow, endRow) - offset, area.EndColumn);
                    return;
                }

                WrapColumns(range.wtc(), area.StartColumn, area.EndColumn, bounds.StartColumn, System.Math.Max(bounds.StartRow, area.StartRow + offset) - offset, System.Math.Min(bounds.EndRow, endRow) - offset, 0);
                return;
            }

            int startRow = area.StartRow + offset;
            if (startRow > MaxRow)
            {
                if (endRow - MaxRow < bounds.StartRow)
                {
                    return;
                }

                // Raises the wrapped start so that its position minus MaxRow is at least
                // bounds.StartRow.
                if (startRow - MaxRow < bounds.StartRow)
                {
                    startRow = bounds.StartRow + MaxRow;
                }

                WrapColumns(range.wtc(), area.StartColumn, area.EndColumn, bounds.StartColumn, startRow - offset, endRow - offset, 1);
                return;
            }

            // Non-wrapping part of a split: the source rows from the clipped start up to the row
            // that shifts onto MaxRow.
            WrapColumns(range.wtc(), area.StartColumn, area.EndColumn, bounds.StartColumn, System.Math.Max(bounds.StartRow, startRow) - offset, MaxRow - offset, 0);
            if (endRow - MaxRow < bounds.StartRow)
            {
                return;
            }

            // Wrapped remainder, from the source row landing on bounds.StartRow after subtracting
            // MaxRow down to area.EndRow, with flag 1.
            WrapColumns(range.wtc(), area.StartColumn, area.EndColumn, bounds.StartColumn, bounds.StartRow - offset + MaxRow, area.EndRow, 1);
        }

        /// <summary>
        /// Column handling for a range given by two column values, range.wtc() and range.wth(). If
        /// range.wtf() or range.wtk() is true, a single reference column yields an offset.
        /// Otherwise the offset comes from range.wtc() and the span wth()-wtc() widens the end. Row
        /// work goes to WrapRowsForRange only when rows are not switched off by IsRowShift() or
        /// range.wtl().
        /// </summary>
        internal void ShiftColumnRange(CellRange range, Aspose.Cells.CellArea area, Aspose.Cells.CellArea bounds)
        {
            // With full-width bounds, rows still need clipping only if bounds start below row 0
            // and rows take part.
            if (bounds.StartColumn == 0 && bounds.EndColumn == MaxColumn)
            {
                if (bounds.StartRow > 0 && !IsRowShift() && range.wtl())
                {
                    WrapRowsForRange(range, area, bounds.StartRow, area.StartColumn, area.EndColumn, 0);
                }

                return;
            }

            // With no column offset, the rows are handled only when the range's column span from
            // wtc() to wth() lies wholly inside bounds.
            if (IsColumnShift() || !range.wtm())
            {
                if (!IsRowShift() && range.wtl() && range.wtc() >= bounds.StartColumn && range.wth() <= bounds.EndColumn)
                {
                    WrapRowsForRange(range, area, bounds.StartRow, area.StartColumn, area.EndColumn, 0);
                }

                return;
            }

            // When rows are not processed, a range whose range.wtg() lies above bounds.StartRow is
            // dropped outright.
            if (IsRowShift() || !range.wtl())
            {
                if (range.wtg() < bounds.StartRow)
                {
                    return;
                }
            }

            int absoluteOffset, relativeOffset, relativeStart, absoluteEnd, span, absoluteStart;
            // Single reference branch. range.wtf() picks wtc() for the acceptance test and wth()
            // for the offset, and range.wtk() picks them the other way round.
            if (range.wtf() || range.wtk())
            {
                if (!bounds.cblo(range.wtf() ? range.wtc() : range.wth()))
                {
                    return;
                }

                absoluteOffset = (range.wtf() ? range.wth() : range.wtc()) - BaseColumn();
                absoluteEnd = area.EndColumn + absoluteOffset;
                if (absoluteEnd < bounds.StartColumn)
                {
                    return;
                }

                // No wrap: the clipped columns convert back by subtracting absoluteOffset. For
                // example, absoluteOffset 5, area 0..4 and bounds 3..7 give shifted 5..9, clipped
                // 5..7, source 0..2.
                if (absoluteEnd <= MaxColumn)
                {
                    if (IsRowShift() || !range.wtl())
                    {
                        WriteRange(0, area.StartRow, System.Math.Max(area.StartColumn + absoluteOffset, bounds.StartColumn) - absoluteOffset, area.EndRow, System.Math.Min(absoluteEnd, bounds.EndColumn) - absoluteOffset);
                        return;
                    }

                    WrapRowsForRange(range, area, bounds.StartRow, System.Math.Max(area.StartColumn + absoluteOffset, bounds.StartColumn) - absoluteOffset, System.Math.Min(absoluteEnd, bounds.EndColumn) - absoluteOffset, 0);
                    return;
                }

                // The end has wrapped. From here the start decides between a fully wrapped piece
                // and a split.
                absoluteStart = area.StartColumn + absoluteOffset;
                if (absoluteStart > MaxColumn)
                {
                    // Both wrapped ends must overlap bounds after subtracting MaxColumn, otherwise
                    // nothing is written.
                    if (absoluteEnd - MaxColumn < bounds.StartColumn || absoluteStart - MaxColumn > bounds.EndColumn)
                    {
                        return;
                    }

                    if (IsRowShift() || !range.wtl())
                    {
                        WriteRange(2, area.StartRow, System.Math.Max(absoluteStart, bounds.StartColumn + MaxColumn) - absoluteOffset, area.EndRow, System.Math.Min(absoluteEnd, bounds.EndColumn + MaxColumn) - absoluteOffset);
                        return;
                    }

                    WrapRowsForRange(range, area, bounds.StartRow, System.Math.Max(absoluteStart, bounds.StartColumn + MaxColumn) - absoluteOffset, System.Math.Min(absoluteEnd, bounds.EndColumn + MaxColumn) - absoluteOffset, 2);
                    return;
                }

                // Unwrapped part of the split, written only if its shifted start does not pass
                // bounds.EndColumn. The wrapped part below can still be written even when this one
                // is skipped.
                if (absoluteStart <= bounds.EndColumn)
                {
                    if (IsRowShift() || !range.wtl())
                    {
                        WriteRange(0, area.StartRow, System.Math.Max(absoluteStart, bounds.StartColumn) - absoluteOffset, area.EndRow, bounds.EndColumn - absoluteOffset);
                    }
                    else
                    {
                        WrapRowsForRange(range, area, bounds.StartRow, System.Math.Max(absoluteStart, bounds.StartColumn) - absoluteOffset, bounds.EndColumn - absoluteOffset, 0);
                    }
                }

                // Wrapped remainder. It starts where the shifted position minus MaxColumn reaches
                // bounds.StartColumn and carries flag 2.
                if (absoluteEnd - MaxColumn < bounds.StartColumn)
                {
                    return;
                }

                if (IsRowShift() || !range.wtl())
                {
                    WriteRange(2, area.StartRow, bounds.StartColumn + MaxColumn - absoluteOffset, area.EndRow, System.Math.Min(absoluteEnd, bounds.EndColumn + MaxColumn) - absoluteOffset);
                    return;
                }

                WrapRowsForRange(range, area, bounds.StartRow, bounds.StartColumn + MaxColumn - absoluteOffset, System.Math.Min(absoluteEnd, bounds.EndColumn + MaxColumn) - absoluteOffset, 2);
                return;
            }

            // Relative branch: the offset comes from range.wtc(), and the span wth()-wtc() is
            // added to the shifted end. A source column is thus kept as long as its span still
            // reaches into bounds.
            relativeOffset = range.wtc() - BaseColumn();
            relativeStart = area.StartColumn + relativeOffset;
            // Example: range.wtc() 2 and range.wth() 5 give span 3. A shifted start of 10 then
            // occupies shifted positions 10..13.
            span = range.wth() - range.wtc();
            int relativeEnd;
            if (relativeStart > MaxColumn)
            {
                // Fully wrapped start. It is dropped if even its wrapped start plus span ends past
                // bounds.EndColumn.
                if (relativeStart + span - MaxColumn > bounds.EndColumn)
                {
                    return;
                }

                int wrappedEnd = area.EndColumn + relativeOffset + span;
                if (wrappedEnd - MaxColumn < bounds.StartColumn)
                {
                    return;
                }

                if (IsRowShift() || !range.wtl())
                {
                    // The end column subtracts span as well as the offset, so the last kept source
                    // column is the one whose whole span ends at or before the clipped end.
                    WriteRange(2, area.StartRow, System.Math.Max(relativeStart, bounds.StartColumn + MaxColumn) - relativeOffset, area.EndRow, System.Math.Min(wrappedEnd, bounds.EndColumn + MaxColumn) - relativeOffset - span);
                    return;
                }

                WrapRowsForRange(range, area, bounds.StartRow, System.Math.Max(relativeStart, bounds.StartColumn + MaxColumn) - relativeOffset, System.Math.Min(wrappedEnd, bounds.EndColumn + MaxColumn) - relativeOffset - span, 2);
                return;
            }

            relativeEnd = area.EndColumn + relativeOffset + span;
            if (relativeEnd < bounds.StartColumn)
            {
                return;
            }

            // Unwrapped case. The start is clamped to bounds.StartColumn, and the piece is dropped
            // if the clamped start plus span already passes bounds.EndColumn.
            if (relativeEnd <= MaxColumn)
            {
                if (relativeStart < bounds.StartColumn)
                {
                    relativeStart = bounds.StartColumn;
                }

                if (relativeStart + span > bounds.EndColumn)
                {
                    return;
                }

                if (IsRowShift() || !range.wtl())
                {
                    // Example: relativeOffset 2, span 3, area 0..10, bounds 4..12. relativeEnd is
                    // 15 and relativeStart is clamped to 4, giving source columns 2..7.
                    WriteRange(0, area.StartRow, relativeStart - relativeOffset, area.EndRow, System.Math.Min(relativeEnd, bounds.EndColumn) - relativeOffset - span);
                    return;
                }

                WrapRowsForRange(range, area, bounds.StartRow, relativeStart - relativeOffset, System.Math.Min(relativeEnd, bounds.EndColumn) - relativeOffset - span, 0);
                return;
            }

            // Split across MaxColumn. The unwrapped part runs to bounds.EndColumn, and the wrapped
            // part follows below with flag 2 when its end minus MaxColumn reaches
            // bounds.StartColumn.
            if (relativeStart <= bounds.EndColumn)
            {
                if (IsRowShift() || !range.wtl())
                {
                    WriteRange(0, area.StartRow, System.Math.Max(relativeStart, bounds.StartColumn) - relativeOffset, area.EndRow, bounds.EndColumn - relativeOffset);
                }
                else
                {
                    WrapRowsForRange(range, area, bounds.StartRow, System.Math.Max(relativeStart, bounds.StartColumn) - relativeOffset, bounds.EndColumn - relativeOffset, 0);
                }
            }

            if (relativeEnd - MaxColumn < bounds.StartColumn)
            {
                return;
            }

            if (IsRowShift() || !range.wtl())
            {
                WriteRange(2, area.StartRow, bounds.StartColumn + MaxColumn - relativeOffset, area.EndRow, System.Math.Min(relativeEnd, bounds.EndColumn + MaxColumn) - relativeOffset - span);
                return;
            }

            WrapRowsForRange(range, area, bounds.StartRow, bounds.StartColumn + MaxColumn - relativeOffset, System.Math.Min(relativeEnd, bounds.EndColumn + MaxColumn) - relativeOffset - span, 2);
        }

        /// <summary>
        /// Row-direction mirror of ShiftColumnRange. It uses range.wtb() and range.wtg() as the two
        /// row values, range.wte() and range.wtj() for the single reference branch, and range.wtm()
        /// to decide whether columns go through WrapColumnsForRange. Wrapped rows get flag 1.
        /// </summary>
        internal void ShiftRowRange(CellRange range, Aspose.Cells.CellArea area, Aspose.Cells.CellArea bounds)
        {
            if (bounds.StartRow == 0 && bounds.EndRow == MaxRow)
            {
                if (bounds.StartColumn > 0 && !IsColumnShift() && range.wtm())
                {
                    WrapColumnsForRange(range, area, bounds.StartColumn, area.StartRow, area.EndRow, 0);
                }

                return;
            }

            // With no row offset, columns are handled only when the row span from wtb() to wtg()
            // sits inside bounds.
            if (IsRowShift() || !range.wtl())
            {
                if (!IsColumnShift() && range.wtm() && range.wtb() >= bounds.StartRow && range.wtg() <= bounds.EndRow)
                {
                    WrapColumnsForRange(range, area, bounds.StartColumn, area.StartRow, area.EndRow, 0);
                }

                return;
            }

            if (IsColumnShift() || !range.wtm())
            {
                if (range.wth() < bounds.StartColumn)
                {
                    return;
                }
            }

            int absoluteOffset, relativeOffset, relativeStart, absoluteEnd, span, absoluteStart;
            if (range.wte() || range.wtj())
            {
                if (!bounds.cbll(range.wte() ? range.wtb() : range.wtg()))
                {
                    return;
                }

                // range.wte() takes the offset from wtg() and range.wtj() from wtb(), the reverse
                // of the pair used in the bounds.cbll test above.
                absoluteOffset = (range.wte() ? range.wtg() : range.wtb()) - BaseRow();
                absoluteEnd = area.EndRow + absoluteOffset;
                if (absoluteEnd < bounds.StartRow)
                {
                    return;
                }

                if (absoluteEnd <= MaxRow)
                {
                    if (IsColumnShift() || !range.wtm())
                    {
                        WriteRange(0, System.Math.Max(area.StartRow + absoluteOffset, bounds.StartRow) - absoluteOffset, area.StartColumn, System.Math.Min(absoluteEnd, bounds.EndRow) - absoluteOffset, area.EndColumn);
                        return;
                    }

                    WrapColumnsForRange(range, area, bounds.StartColumn, System.Math.Max(area.StartRow + absoluteOffset, bounds.StartRow) - absoluteOffset, System.Math.Min(absoluteEnd, bounds.EndRow) - absoluteOffset, 0);
                    return;
                }

                absoluteStart = area.StartRow + absoluteOffset;
                if (absoluteStart > MaxRow)
                {
                    if (absoluteEnd - MaxRow < bounds.StartRow || absoluteStart - MaxRow > bounds.EndRow)
                    {
                        return;
                    }

                    if (IsColumnShift() || !range.wtm())
                    {
                        WriteRange(1, System.Math.Max(absoluteStart, bounds.StartRow + MaxRow) - absoluteOffset, area.StartColumn, System.Math.Min(absoluteEnd, bounds.EndRow + MaxRow) - absoluteOffset, area.EndColumn);
                        return;
                    }

                    WrapColumnsForRange(range, area, bounds.StartColumn, System.Math.Max(absoluteStart, bounds.StartRow + MaxRow) - absoluteOffset, System.Math.Min(absoluteEnd, bounds.EndRow + MaxRow) - absoluteOffset, 1);
                    return;
                }

                if (absoluteStart <= bounds.EndRow)
                {
                    if (IsColumnShift() || !range.wtm())
                    {
                        WriteRange(0, System.Math.Max(absoluteStart, bounds.StartRow) - absoluteOffset, area.StartColumn, bounds.EndRow - absoluteOffset, area.EndColumn);
                    }
                    else
                    {
                        WrapColumnsForRange(range, area, bounds.StartColumn, System.Math.Max(absoluteStart, bounds.StartRow) - absoluteOffset, bounds.EndRow - absoluteOffset, 0);
                    }
                }

                if (absoluteEnd - MaxRow < bounds.StartRow)
                {
                    return;
                }

                if (IsColumnShift() || !range.wtm())
                {
                    WriteRange(1, bounds.StartRow + MaxRow - absoluteOffset, area.StartColumn, System.Math.Min(absoluteEnd, bounds.EndRow + MaxRow) - absoluteOffset, area.EndColumn);
                    return;
                }

                WrapColumnsForRange(range, area, bounds.StartColumn, bounds.StartRow + MaxRow - absoluteOffset, System.Math.Min(absoluteEnd, bounds.EndRow + MaxRow) - absoluteOffset, 1);
                return;
            }

            // Relative branch. The row offset comes from range.wtb(), and span is wtg()-wtb(), so
            // a source row is kept while its span still reaches bounds.
            relativeOffset = range.wtb() - BaseRow();
            relativeStart = area.StartRow + relativeOffset;
            span = range.wtg() - range.wtb();
            int relativeEnd;
            if (relativeStart > MaxRow)
            {
                if (relativeStart + span - MaxRow > bounds.EndRow)
                {
                    return;
                }

                int wrappedEnd = area.EndRow + relativeOffset + span;
                if (wrappedEnd - MaxRow < bounds.StartRow)
                {
                    return;
                }

                if (IsColumnShift() || !range.wtm())
                {
                    WriteRange(1, System.Math.Max(relativeStart, bounds.StartRow + MaxRow) - relativeOffset, area.StartColumn, System.Math.Min(wrappedEnd, bounds.EndRow + MaxRow) - relativeOffset - span, area.EndColumn);
                    return;
                }

                WrapColumnsForRange(range, area, bounds.StartColumn, System.Math.Max(relativeStart, bounds.StartRow + MaxRow) - relativeOffset, System.Math.Min(wrappedEnd, bounds.EndRow + MaxRow) - relativeOffset - span, 1);
                return;
            }

            relativeEnd = area.EndRow + relativeOffset + span;
            if (relativeEnd < bounds.StartRow)
            {
                return;
            }

            if (relativeEnd <= MaxRow)
            {
                if (relativeStart < bounds.StartRow)
                {
                    relativeStart = bounds.StartRow;
                }

                // Once the start is clamped to bounds.StartRow, the whole span must still end by
                // bounds.EndRow. Otherwise nothing is written.
                if (relativeStart + span > bounds.EndRow)
                {
                    return;
                }

                if (IsColumnShift() || !range.wtm())
                {
                    WriteRange(0, relativeStart - relativeOffset, area.StartColumn, System.Math.Min(relativeEnd, bounds.EndRow) - relativeOffset - span, area.EndColumn);
                    return;
                }

                WrapColumnsForRange(range, area, bounds.StartColumn, relativeStart - relativeOffset, System.Math.Min(relativeEnd, bounds.EndRow) - relativeOffset - span, 0);
                return;
            }

            // Split across MaxRow. The unwrapped part ends at bounds.EndRow, and any wrapped part
            // is written afterwards with flag 1.
            if (relativeStart <= bounds.EndRow)
            {
                if (IsColumnShift() || !range.wtm())
                {
                    WriteRange(0, System.Math.Max(relativeStart, bounds.StartRow) - relativeOffset, area.StartColumn, bounds.EndRow - relativeOffset, area.EndColumn);
                }
                else
                {
                    WrapColumnsForRange(range, area, bounds.StartColumn, System.Math.Max(relativeStart, bounds.StartRow) - relativeOffset, bounds.EndRow - relativeOffset, 0);
                }
            }

            if (relativeEnd - MaxRow < bounds.StartRow)
            {
                return;
            }

            if (IsColumnShift() || !range.wtm())
            {
                WriteRange(1, bounds.StartRow + MaxRow - relativeOffset, area.StartColumn, System.Math.Min(relativeEnd, bounds.EndRow + MaxRow) - relativeOffset - span, area.EndColumn);
                return;
            }

            WrapColumnsForRange(range, area, bounds.StartColumn, bounds.StartRow + MaxRow - relativeOffset, System.Math.Min(relativeEnd, bounds.EndRow + MaxRow) - relativeOffset - span, 1);
        }

        /// <summary>
        /// Clips rows for a single reference row. The offset is reference minus BaseRow(), and
        /// boundary is the lowest shifted row kept. Boundary 0 means no clipping, and the rectangle
        /// passes through unchanged with the caller's flags.
        /// </summary>
        private void WrapRows(int reference, int startRow, int endRow, int boundary, int startColumn, int endColumn, int flags)
        {
            if (boundary == 0)
            {
                WriteRange(flags, startRow, startColumn, endRow, endColumn);
                return;
            }

            int offset = reference - BaseRow();
            int shiftedEnd = endRow + offset;
            // Every shifted row lies above boundary, so nothing is written.
            if (shiftedEnd < boundary)
            {
                return;
            }

            if (shiftedEnd <= MaxRow)
            {
                WriteRange(flags, System.Math.Max(boundary, startRow + offset) - offset, startColumn, MaxRow - offset, endColumn);
                return;
            }

            // The shifted end is past MaxRow. The start decides between one wrapped piece and two
            // pieces.
            int shiftedStart = startRow + offset;
            if (shiftedStart > MaxRow)
            {
                if (shiftedEnd - MaxRow < boundary)
                {
                    return;
                }

                if (shiftedStart - MaxRow < boundary)
                {
                    shiftedStart = boundary + MaxRow;
                }

                // The whole span wrapped, so flag bit 1 is added to whatever the caller passed.
                WriteRange(flags | 1, shiftedStart - offset, startColumn, shiftedEnd - offset, endColumn);
                return;
            }

            // Unwrapped part of a split. It starts at the later of boundary and the shifted start.
            WriteRange(flags, System.Math.Max(boundary, shiftedStart) - offset, startColumn, MaxRow - offset, endColumn);
            if (shiftedEnd - MaxRow < boundary)
            {
                return;
            }

            // Wrapped part, from the source row whose shifted position minus MaxRow equals
            // boundary, through endRow.
            WriteRange(flags | 1, boundary - offset + MaxRow, startColumn, endRow, endColumn);
        }

        /// <summary>
        /// This is the column counterpart of WrapRows. Pieces that wrap are written with flags | 2.
        /// </summary>
        private void WrapColumns(int reference, int startColumn, int endColumn, int boundary, int startRow, int endRow, int flags)
        {
            if (boundary == 0)
            {
                WriteRange(flags, startRow, startColumn, endRow, endColumn);
                return;
            }

            // Same offset rule as WrapRows, using BaseColumn() and the given reference column.
            int offset = reference - BaseColumn();
            int shiftedEnd = endColumn + offset;
            if (shiftedEnd < boundary)
            {
                return;
            }

            if (shiftedEnd <= MaxColumn)
            {
                WriteRange(flags, startRow, System.Math.Max(boundary, startColumn + offset) - offset, endRow, MaxColumn - offset);
                return;
            }

            int shiftedStart = startColumn + offset;
            if (shiftedStart > MaxColumn)
            {
                if (shiftedEnd - MaxColumn < boundary)
                {
                    return;
                }

                if (shiftedStart - MaxColumn < boundary)
                {
                    shiftedStart = boundary + MaxColumn;
                }

                WriteRange(flags | 2, startRow, shiftedStart - offset, endRow, shiftedEnd - offset);
                return;
            }

            WriteRange(flags, startRow, System.Math.Max(boundary, shiftedStart) - offset, endRow, MaxColumn - offset);
            if (shiftedEnd - MaxColumn < boundary)
            {
                return;
            }

            WriteRange(flags | 2, startRow, boundary - offset + MaxColumn, endRow, endColumn);
        }

        /// <summary>
        /// Row clipping for a two-valued row range. A source row is kept while its shifted row plus
        /// span reaches boundary. Rows whose shifted start is before boundary but whose span
        /// crosses it get flag 4. Single reference ranges (range.wte() or range.wtj()) go to
        /// WrapRows instead.
        /// </summary>
        private void WrapRowsForRange(CellRange range, Aspose.Cells.CellArea area, int boundary, int startColumn, int endColumn, int flags)
        {
            if (boundary == 0)
            {
                WriteRange(flags, area.StartRow, startColumn, area.EndRow, endColumn);
                return;
            }

            if (range.wte())
            {
                WrapRows(range.wtg(), area.StartRow, area.EndRow, boundary, startColumn, endColumn, flags);
                return;
            }

            if (range.wtj())
            {
                WrapRows(range.wtb(), area.StartRow, area.EndRow, boundary, startColumn, endColumn, flags);
                return;
            }

            // Example: range.wtb() 5, range.wtg() 7 and BaseRow() 0 give offset 5 and span 2.
            // Source rows 0..4 then cover shifted starts 5..9 and ends up to 11.
            int offset = range.wtb() - BaseRow();
            int span = range.wtg() - range.wtb();
            int shiftedEnd = area.EndRow + offset + span;
            if (shiftedEnd < boundary)
            {
                return;
            }

            int shiftedStart = area.StartRow + offset;
            // Either nothing wraps or everything wraps. In the wrapped case the numbers are first
            // reduced by MaxRow and flag 1 is set, so one code path serves both.
            if (shiftedEnd <= MaxRow || shiftedStart > MaxRow)
            {
                if (shiftedStart > MaxRow)
                {
                    shiftedStart -= MaxRow;
                    shiftedEnd -= MaxRow;
                    offset -= MaxRow;
                    flags |= 1;
                }

                // The span already starts at or after boundary, so the whole area is written
                // unmarked.
                if (shiftedStart >= boundary)
                {
                    WriteRange(flags, area.StartRow, startColumn, area.EndRow, endColumn);
                    return;
                }

                // Every kept row starts before boundary. The piece starts at boundary - span, the
                // earliest start whose span still reaches boundary, and carries flag 4.
                if (shiftedEnd <= boundary - 1 + span)
                {
                    WriteRange(flags | 4, System.Math.Max(shiftedStart, boundary - span) - offset, startColumn, area.EndRow, endColumn);
                    return;
                }

                // Mixed case, written in two calls. Rows starting before boundary get flag 4, then
                // rows from boundary onward are written with the plain flags. Continuing the
                // example with boundary 8, source rows 0..2 get flag 4 and rows 3..4 do not.
                WriteRange(flags | 4, System.Math.Max(shiftedStart, boundary - span) - offset, startColumn, boundary - 1 - offset, endColumn);
                WriteRange(flags, boundary - offset, startColumn, area.EndRow, endColumn);
                return;
            }

            // Split across MaxRow. The unwrapped part ends at the source row landing on MaxRow and
            // carries flag 4 if its start is before boundary.
            if (shiftedStart < boundary)
            {
                WriteRange(flags | 4, System.Math.Max(shiftedStart, boundary - span) - offset, startColumn, MaxRow - offset, endColumn);
            }
            else
            {
                WriteRange(flags, area.StartRow, startColumn, MaxRow - offset, endColumn);
            }

            // The remaining check uses the wrapped end, so it is reduced by MaxRow.
            shiftedEnd -= MaxRow;
            if (shiftedEnd < boundary)
            {
                return;
            }

            // Flag 5 is 4 | 1, marking rows that are both wrapped and starting before boundary.
            // Max(0, ...) keeps the wrapped start from going below row 0.
            if (shiftedEnd <= boundary - 1 + span)
            {
                WriteRange(flags | 5, System.Math.Max(0, boundary - span) - offset + MaxRow, startColumn, area.EndRow, endColumn);
                return;
            }

            // Wrapped rows before boundary get flag 5, and the wrapped rows from boundary onward
            // get flag 1.
            WriteRange(flags | 5, System.Math.Max(0, boundary - span) - offset + MaxRow, startColumn, boundary - 1 - offset + MaxRow, endColumn);
            WriteRange(flags | 1, boundary - offset + MaxRow, startColumn, area.EndRow, endColumn);
        }

        /// <summary>
        /// Column counterpart of WrapRowsForRange, using wtc(), wth(), BaseColumn() and MaxColumn.
        /// It uses flag 2 for wrapping, 8 for pieces starting before boundary, and 10 (8 | 2) for
        /// both.
        /// </summary>
        private void WrapColumnsForRange(CellRange range, Aspose.Cells.CellArea area, int boundary, int startRow, int endRow, int flags)
        {
            if (boundary == 0)
            {
                WriteRange(flags, startRow, area.StartColumn, endRow, area.EndColumn);
                return;
            }

            if (range.wtf())
            {
                WrapColumns(range.wth(), area.StartColumn, area.EndColumn, boundary, startRow, endRow, flags);
                return;
            }

            if (range.wtk())
            {
                WrapColumns(range.wtc(), area.StartColumn, area.EndColumn, boundary, startRow, endRow, flags);
                return;
            }

            int offset = range.wtc() - BaseColumn();
            int span = range.wth() - range.wtc();
            int shiftedEnd = area.EndColumn + offset + span;
            if (shiftedEnd < boundary)
            {
                return;
            }

            int shiftedStart = area.StartColumn + offset;
            if (shiftedEnd <= MaxColumn || shiftedStart > MaxColumn)
            {
                if (shiftedStart > MaxColumn)
                {
                    shiftedStart -= MaxColumn;
                    shiftedEnd -= MaxColumn;
                    offset -= MaxColumn;
                    flags |= 2;
                }

                if (shiftedStart >= boundary)
                {
                    WriteRange(flags, startRow, area.StartColumn, endRow, area.EndColumn);
                    return;
                }

                if (shiftedEnd <= boundary - 1 + span)
                {
                    WriteRange(flags | 8, startRow, System.Math.Max(shiftedStart, boundary - span) - offset, endRow, area.EndColumn);
                    return;
                }

                WriteRange(flags | 8, startRow, System.Math.Max(shiftedStart, boundary - span) - offset, endRow, boundary - 1 - offset);
                WriteRange(flags, startRow, boundary - offset, endRow, area.EndColumn);
                return;
            }

            if (shiftedStart < boundary)
            {
                WriteRange(flags | 8, startRow, System.Math.Max(shiftedStart, boundary - span) - offset, endRow, MaxColumn - offset);
            }
            else
            {
                WriteRange(flags, startRow, area.StartColumn, endRow, MaxColumn - offset);
            }

            shiftedEnd -= MaxColumn;
            if (shiftedEnd < boundary)
            {
                return;
            }

            if (shiftedEnd <= boundary - 1 + span)
            {
                WriteRange(flags | 10, startRow, System.Math.Max(0, boundary - span) - offset + MaxColumn, endRow, area.EndColumn);
                return;
            }

            WriteRange(flags | 10, startRow, System.Math.Max(0, boundary - span) - offset + MaxColumn, endRow, boundary - 1 - offset + MaxColumn);
            WriteRange(flags | 2, startRow, boundary - offset + MaxColumn, endRow, area.EndColumn);
        }
    }

    /// <summary>
    /// Formula operand that holds a string. Its value and string form are both the stored Text,
    /// whatever the calculate argument is.
    /// </summary>
    internal sealed class TextValue2 : Operand2
    {
        internal string Text;

        internal TextValue2(string text)
        {
            Text = text;
        }

        internal override object GetValue(bool calculate)
        {
            return Text;
        }

        internal override string GetStringValue()
        {
            return Text;
        }

        internal override ValueKind7 GetKind()
        {
            return ValueKind7.FormulaString;
        }

        /// <summary>
        /// other must be a TextValue2, since the cast throws InvalidCastException otherwise. The
        /// base state is copied before Text.
        /// </summary>
        internal override void CopyFrom(Operand2 other)
        {
            base.CopyFrom(other);
            Text = ((TextValue2)other).Text;
        }

        /// <summary>
        /// Two operands match only if the base comparison succeeds and the texts are equal under
        /// ordinal string equality.
        /// </summary>
        internal override bool IsSameAs(Operand2 other)
        {
            return base.IsSameAs(other) && Text == ((TextValue2)other).Text;
        }
    }

    /// <summary>
    /// Immutable holder of an AlgorithmId header and two byte arrays. Equality and hashing cover
    /// all three, and Payload() serialises them in the fixed order header, payload, data.
    /// </summary>
    internal sealed class KeyBlob3 : IPayloadHolder
    {
        private readonly AlgorithmId algorithm;

        private readonly byte[] payload;

        private readonly byte[] data;

        public KeyBlob3(AlgorithmId algorithm, byte[] payload, byte[] data)
        {
            this.algorithm = algorithm;
            this.payload = payload;
            this.data = data;
        }

        /// <summary>
        /// Reads in stream order: the header first, then header.aibx() bytes of payload, then
        /// header.aibz() * header.aibx() bytes of data. For example, aibx() 16 and aibz() 4 read 16
        /// and then 64 bytes.
        /// </summary>
        internal static KeyBlob3 ReadFrom(System.IO.BinaryReader reader)
        {
            AlgorithmId header = AlgorithmId.aibw(reader);
            byte[] payload = BinaryReaderExtensions.ReadExactBytes(reader, header.aibx());
            byte[] data = BinaryReaderExtensions.ReadExactBytes(reader, header.aibz() * header.aibx());
            return new KeyBlob3(header, payload, data);
        }

        /// <summary>
        /// These accessors hand out results of ArrayCopier.acrp. PayloadArray and DataArray below
        /// return the stored arrays themselves, so writes through those change this instance.
        /// </summary>
        public byte[] CopyPayload()
        {
            return ArrayCopier.acrp(payload);
        }

        public byte[] CopyData()
        {
            return ArrayCopier.acrp(data);
        }

        public AlgorithmId GetHeader()
        {
            return algorithm;
        }

        /// <summary>
        /// Reference equality short-circuits. A null argument or another type fails the as-cast and
        /// yields false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            KeyBlob3 other = obj as KeyBlob3;
            if (other == null)
            {
                return false;
            }

            return object.Equals(algorithm, other.algorithm) && ArrayCopier.acro(payload, other.payload) && ArrayCopier.acro(data, other.data);
        }

        /// <summary>
        /// Uses the usual multiply-by-31 combination: the header hash (zero through HashOrZero),
        /// then the payload hash, then the data hash.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = LazyHelpers.HashOrZero(algorithm);
            hash = 31 * hash + ArrayCopier.acro(payload);
            hash = 31 * hash + ArrayCopier.acro(data);
            return hash;
        }

        /// <summary>
        /// The chained calls add the header's aibw() output, then payload, then data, before aujm()
        /// produces the byte array. This order must match any reader of the result.
        /// </summary>
        public byte[] Payload()
        {
            return HashBuilder.aujl().aujl(algorithm.aibw()).aujl(payload).aujl(data).aujm();
        }

        public byte[] PayloadArray()
        {
            return payload;
        }

        public byte[] DataArray()
        {
            return data;
        }
    }

    /// <summary>
    /// Plain field bag. The constructor sets every field except Area to zero or null.
    /// </summary>
    internal sealed class CellFormatState4
    {
        internal long Version;

        internal int RowIndex;

        internal int ColumnIndex;

        internal long StartTicks;

        internal long EndTicks;

        internal Aspose.Cells.Style CellStyle;

        internal Aspose.Cells.Worksheet Sheet;

        internal Aspose.Cells.CellArea Area;

        internal int Priority;

        internal Aspose.Cells.FormatCondition Condition;

        internal CellFormatState4()
        {
            Version = 0L;
            RowIndex = 0;
            ColumnIndex = 0;
            StartTicks = 0L;
            EndTicks = 0L;
            CellStyle = null;
            Sheet = null;
            Condition = null;
            Priority = 0;
        }
    }

    /// <summary>
    /// Rectangle edges in float coordinates. The constructor sets only the four edges, so the flags
    /// start false and Points starts null.
    /// </summary>
    internal sealed class LayoutMetrics2
    {
        internal float Left;

        internal float Top;

        internal float Right;

        internal float Bottom;

        internal bool IsVisible;

        internal bool IsLocked;

        internal bool IsSelected;

        internal float[] Points;

        public LayoutMetrics2(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }

    /// <summary>
    /// Exposes a file as a readable stream source tagged with an ObjectIdentifier. Each Open call
    /// creates a new FileStream, and the caller must dispose it.
    /// </summary>
    internal sealed class FileStreamSource : ContainerStream, IStreamConsumer, IStreamOpener
    {
        private readonly ObjectIdentifier identifier;

        private readonly System.IO.FileInfo file;

        private readonly int bufferSize;

        /// <summary>
        /// Defaults to a 32768-byte buffer for both opening and copying.
        /// </summary>
        public FileStreamSource(System.IO.FileInfo file)
            : this(file, 32768)
        {
        }

        public FileStreamSource(System.IO.FileInfo file, int bufferSize)
            : this(Defaults.busj, file, bufferSize)
        {
        }

        public FileStreamSource(ObjectIdentifier identifier, System.IO.FileInfo file, int bufferSize)
        {
            // A null identifier throws ArgumentNullException. The file argument is stored without
            // a check.
            this.identifier = identifier ?? throw new System.ArgumentNullException(StringTable.xjd(-301765852));
            this.file = file;
            this.bufferSize = bufferSize;
        }

        public System.IO.Stream Open()
        {
            // Opens the existing file read-only and lets other readers share it. A missing file
            // makes FileStream throw.
            return new System.IO.FileStream(file.FullName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, bufferSize);
        }

        /// <summary>
        /// Opens the file, passes it with target and bufferSize to StreamUtil.axgf, and disposes
        /// the file stream even if that call throws.
        /// </summary>
        public void CopyFrom(System.IO.Stream target)
        {
            using (System.IO.FileStream input = file.OpenRead())
            {
                StreamUtil.axgf(input, target, bufferSize);
            }
        }

        public ObjectIdentifier Source2()
        {
            return identifier;
        }
    }

    /// <summary>
    /// Builds a record buffer for a scenario, with type 502 stored in syh and the bytes in syg. The
    /// buffer holds a fixed 10-byte header followed by three strings.
    /// </summary>
    internal sealed class ScenarioRecord5 : RecordBase
    {
        internal ScenarioRecord5(Aspose.Cells.Scenario scenario)
        {
            syh = 502;
            // The 10 fixed bytes are 2 for the input cell count, 4 for the locked slot and 4 for
            // the hidden slot. Each string adds 4 bytes plus 2 per char, so a 3-char Comment adds
            // 10.
            int size = 10;
            size += 4 + (scenario.chqr == null ? 0 : scenario.chqr.Length * 2);
            size += 4 + (scenario.Comment == null ? 0 : scenario.Comment.Length * 2);
            size += 4 + (scenario.User == null ? 0 : scenario.User.Length * 2);
            syg = new byte[size];
            int offset = 0;
            // Copies the first two bytes of the int from BitConverter, which are its low 16 bits
            // on little-endian machines.
            System.Array.Copy(System.BitConverter.GetBytes(scenario.InputCells.Count), 0, syg, offset, 2);
            offset += 2;
            // Only the first byte of each 4-byte slot is set, and the other three stay zero from
            // the new array.
            syg[offset] = (byte)(scenario.IsLocked ? 1 : 0);
            offset += 4;
            syg[offset] = (byte)(scenario.IsHidden ? 1 : 0);
            offset += 4;
            // Each call returns the offset after its string, and the order chqr, Comment, User
            // must match the size sum above.
            offset = BinaryRecordCodec.WriteEmptyableString(syg, offset, scenario.chqr);
            offset = BinaryRecordCodec.WriteEmptyableString(syg, offset, scenario.Comment);
            offset = BinaryRecordCodec.WriteEmptyableString(syg, offset, scenario.User);
        }
    }
}
