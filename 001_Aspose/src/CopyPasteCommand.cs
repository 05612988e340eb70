/*
 * Rewrites the cell references inside a copied formula by a column and row offset. Schedule builds
 * one visitor and has the reader walk the tokens. Each handler reads its reference at the reader's
 * current position, computes shifted bounds checked against zero and the reader's limits, steps
 * the position back and writes the result into the token buffer. In references and areas, absolute
 * parts stay put unless IgnoreManual is set. When options name a worksheet, a reference moves only
 * if the options have a source sheet and the worksheet's Filter contains it. rowTo and columnTo
 * are used only for 3D references.
 */
using Aspose.Cells;

/// <summary>
/// Shifts the references of a formula when it is copied.
/// </summary>
internal sealed class CopyPasteCommand : FormulaTokenVisitor
{
    private readonly int colOffset;
    private readonly int rowOffset;
    private readonly int rowTo;
    private readonly int columnTo;
    private readonly CopyOptions opts;

    /// <summary>
    /// True only when opts is non-null and its IgnoreManual is set. It moves every part of a
    /// reference, absolute or not, and bypasses the filter checks in OnRef and OnArea.
    /// </summary>
    private readonly bool ignoreManual;

    internal CopyPasteCommand(FormulaTokenReader reader, int colOffset, int rowOffset, int rowTo, int columnTo, CopyOptions opts)
        : base(reader)
    {
        this.colOffset = colOffset;
        this.rowOffset = rowOffset;
        this.rowTo = rowTo;
        this.columnTo = columnTo;
        this.opts = opts;

        this.ignoreManual = opts != null && opts.IgnoreManual;
    }

    internal static void Schedule(FormulaTokenReader reader, int colOffset, int rowOffset, int rowTo, int columnTo, CopyOptions opts)
    {
        reader.VisitTokens(new CopyPasteCommand(reader, colOffset, rowOffset, rowTo, columnTo, opts));
    }

    /// <summary>
    /// Shifts the position stored in this token by the offsets and clamps it to 0 and the maximum
    /// the reader reports; absolute flags are not consulted here. For example, column 2 with offset
    /// −5 gives −3, which is clamped to 0. An axis with a zero offset is stepped over in the buffer
    /// and stays −1 when passed to AdvanceBy.
    /// </summary>
    public override bool OnExp()
    {
        int column = -1;
        int row = -1;
        FormulaTokenReader reader = this.Reader;
        reader.AdvanceToken();

        //Change column
        if (this.colOffset != 0)
        {
            column = reader.ReadCount();

            column += this.colOffset;

            //Fix
            if (column < 0)
            {
                column = 0;
            }
            else if (column > reader.ReadInt16())
            {
                column = reader.ReadInt16();
            }
        }
        else
        {
            reader.AdvanceTokenBy(reader.ReadColumnIndex());
        }

        //Change row
        if (this.rowOffset != 0)
        {
            // As in the column branch, the row offset is added and the result is clamped to the
            // range 0 to the maximum row.
            row = reader.ReadFlags();

            row += this.rowOffset;

            //Fix
            if (row < 0)
            {
                row = 0;
            }
            else if (row > reader.ReadInt32())
            {
                row = reader.ReadInt32();
            }
        }
        else
        {
            reader.AdvanceTokenBy(2);
        }

        // Steps back over the token's data before the new values are handed to AdvanceBy.
        reader.AdvanceTokenBy(-reader.ReadRowCount());
        reader.AdvanceBy(column, row);

        return false;
    }

    public override bool OnRef()
    {
        CellRange range = this.Reader.ReadReference();

        // && binds tighter than ||, so the reference moves in four cases: IgnoreManual is set,
        // there are no options, there is no worksheet, or the options have a source sheet and the
        // Filter contains the reference's first cell.
        if (ignoreManual || opts == null || opts.Worksheet == null || opts.HasSourceSheet() && opts.Worksheet.Filter.ContainsCell(range.FirstColumn(), range.FirstRow()))
        {
            this.ShiftRef(range);
        }
        return false;
    }

    public override bool OnArea()
    {
        CellRange range = this.Reader.ReadArea3D();

        // Same rule as OnRef, except that the Filter checks the whole area.
        if (ignoreManual || opts == null || opts.Worksheet == null || opts.HasSourceSheet() && opts.Worksheet.Filter.ContainsArea(range.ToArea()))
        {
            ShiftArea(range);
        }
        return false;
    }

    public override bool On3dRef()
    {
        // Both 3D forms go through ShiftSheetRef, which checks the referenced sheet before any
        // shift.
        this.ShiftSheetRef(false);
        return false;
    }

    public override bool OnArea3d()
    {
        this.ShiftSheetRef(true);
        return false;
    }

    //Move reference to [column+offset, row+offset]
    private void ShiftRef(CellRange range)
    {
        // Works in deltas: each axis ends as the new position minus the old one, so an absolute or
        // unshifted axis contributes 0, and nothing is written when both deltas are 0. Example:
        // first column 10 with offset 5 and a column limit of 12 gives 15, clamped to 12, which is
        // a delta of 2.
        FormulaTokenReader reader = this.Reader;

        int column = 0;
        int row = 0;

        //Change column
        if (this.colOffset != 0)
        {
            if (ignoreManual || !range.IsFirstColumnAbsolute())
            {
                column = range.FirstColumn() + this.colOffset;

                //Fix
                if (column < 0)
                {
                    // A reference shifted below 0 is not clamped the way areas are. Instead, 6 is
                    // added to the byte at the token position minus ReadRowCount minus 1, and the
                    // method returns without rewriting the range, so the row is not processed
                    // either.
                    int pos = reader.GetTokenPos() - reader.ReadRowCount() - 1;
                    byte[] data = reader.GetBuffer();

                    data[pos] = (byte)(data[pos] + 6);

                    return;
                }
                else if (column > reader.ReadInt16())
                {
                    column = reader.ReadInt16();
                }

                column -= range.FirstColumn(); //compute offset
            }
        }

        //Change row
        if (this.rowOffset != 0)
        {
            if (ignoreManual || !range.IsFirstRowAbsolute())
            {
                row = range.FirstRow() + this.rowOffset;

                //Fix
                if (row < 0)
                {
                    // Same handling as the negative column case above.
                    int pos = reader.GetTokenPos() - reader.ReadRowCount() - 1;
                    byte[] data = reader.GetBuffer();

                    data[pos] = (byte)(data[pos] + 6);

                    return;
                }
                else if (row > reader.ReadInt32())
                {
                    row = reader.ReadInt32();
                }
                row -= range.FirstRow(); //compute offset
            }
        }

        if (column != 0 || row != 0)
        {
            //Set
            reader.AdvanceTokenBy(-reader.ReadRowCount());
            reader.WriteRange(range.Offset(column, row));
        }
    }

    //Move area to [column+offset, row+offset]
    private void ShiftArea(CellRange range)
    {
        // Each of the four edges moves only if it is relative or IgnoreManual is set, and each is
        // clamped to 0 and the reader's limit on its own, so an area pushed past 0 shrinks toward
        // it. Edges are not reordered, so a moved relative edge may pass an absolute one. changed
        // turns true once any edge qualifies, even if clamping leaves it in place, and the whole
        // range is then rewritten.
        FormulaTokenReader reader = this.Reader;

        int startColumn = range.FirstColumn();
        int startRow = range.FirstRow();
        int endColumn = range.LastColumn();
        int endRow = range.LastRow();

        bool changed = false;

        //Change column
        if (this.colOffset != 0)
        {
            if (ignoreManual || !range.IsFirstColumnAbsolute())
            {
                changed = true;
                startColumn += this.colOffset;

                if (startColumn < 0)
                {
                    startColumn = 0;
                }
                else if (startColumn > reader.ReadInt16())
                {
                    startColumn = reader.ReadInt16();
                }
            }
            if (ignoreManual || !range.IsLastColumnAbsolute())
            {
                changed = true;
                endColumn += this.colOffset;

                if (endColumn < 0)
                {
                    endColumn = 0;
                }
                else if (endColumn > reader.ReadInt16())
                {
                    endColumn = reader.ReadInt16();
                }
            }
        }

        //Change row
        if (this.rowOffset != 0)
        {
            if (ignoreManual || !range.IsFirstRowAbsolute())
            {
                changed = true;
                startRow += this.rowOffset;

                if (startRow < 0)
                {
                    startRow = 0;
                }
                else if (startRow > reader.ReadInt32())
                {
                    startRow = reader.ReadInt32();
                }
            }
            if (ignoreManual || !range.IsLastRowAbsolute())
            {
                changed = true;
                endRow += this.rowOffset;

                if (endRow < 0)
                {
                    endRow = 0;
                }
                else if (endRow > reader.ReadInt32())
                {
                    endRow = reader.ReadInt32();
                }
            }
        }

        if (changed)
        {
            reader.AdvanceTokenBy(-reader.ReadSheetIndex());
            reader.SetRangeValue(range.WithBounds(startColumn, startRow, endColumn, endRow));
        }
    }

    /// <summary>
    /// ignoreManual can only be true when opts is non-null, so the first branch runs exactly when
    /// options are given. There, the reference is shifted only if three things hold: the options
    /// have a source sheet, the token's sheet index resolves through the extern sheets to that
    /// sheet, and the worksheet (if any) has a Filter containing the reference. Otherwise the token
    /// is skipped unchanged. Without options the reference is always shifted. isArea selects area
    /// or single-cell reading and the matching skip length.
    /// </summary>
    private void ShiftSheetRef(bool isArea)
    {
        FormulaTokenReader reader = this.Reader;

        if (ignoreManual || opts != null)
        {
            if (!opts.HasSourceSheet())
            {
                // With no source sheet, the whole token is skipped: 3 plus the reference data
                // length the reader reports.
                reader.AdvanceTokenBy(3 + (isArea ? reader.ReadSheetIndex() : reader.ReadRowCount()));
                return;
            }

            reader.AdvanceTokenBy(1);
            int sheetIndex = reader.ReadUInt16();
            WorksheetCollection sheets = opts.SourceWorkbook.Worksheets;
            if (sheets.GetExternSheets().GetSheetIndex(sheets, sheetIndex) != opts.SourceSheetIndex)
            {
                reader.AdvanceTokenBy(isArea ? reader.ReadSheetIndex() : reader.ReadRowCount());
                return;
            }

            // Undoes the one-position advance that was made to read the sheet index, before the
            // range is read.
            reader.AdvanceTokenBy(-1);
            if (isArea)
            {
                CellRange area = reader.SetRange(rowTo, columnTo);
                // If the Filter rejects the area, nothing is shifted.
                if (opts.Worksheet == null || opts.Worksheet.Filter.ContainsArea(area.ToArea()))
                {
                    ShiftArea(area);
                    return;
                }
            }
            else
            {
                CellRange cell = reader.CreateRange(rowTo, columnTo);
                if (opts.Worksheet == null || opts.Worksheet.Filter.ContainsCell(cell.FirstColumn(), cell.FirstRow()))
                {
                    this.ShiftRef(cell);
                    return;
                }
            }
        }
        else
        {
            // Without options, the sheet index is stepped over and the reference is shifted with
            // no sheet or filter check.
            reader.AdvanceTokenBy(2);
            if (isArea)
            {
                CellRange area = reader.SetRange(rowTo, columnTo);
                ShiftArea(area);
                return;
            }
            CellRange cell = reader.CreateRange(rowTo, columnTo);
            this.ShiftRef(cell);
        }
    }
}
