/*
 * Rewrites the cell references inside a formula's binary token stream while the block mShiftArea
 * on one sheet moves by mRowOffset rows and mColOffset columns. A visitor walks the tokens and
 * calls the Process* overrides. Each one checks whether the token points at the shifted sheet,
 * reads its address or range, and passes it to an Inner* helper. The helper rewrites it in place,
 * returns true when the moved reference leaves the grid (the caller then alters the token's
 * leading byte), or leaves it alone. A-form helpers work on stored coordinates; B-form helpers
 * work on addresses resolved against the formula's base cell and must also allow for that base
 * cell moving. UpdateSheet followed by UpdateBase sets mSameSheet, mShiftBase and the one-shot
 * monitor flags that every other method reads.
 */
using System;
using Aspose.Cells.Tables;

namespace Aspose.Cells.FormulaModel;

/// <summary>
/// Every Process* override here returns false. The Inner* helpers return true only when a shifted
/// reference would fall wholly outside 0..max on some axis, and return false otherwise, whether or
/// not they wrote anything.
/// </summary>
internal class FormulaTokenShiftReference : AbstractSkipTokenHandler
{
    /// <summary>
    /// Formula context: current sheet, base cell, owner, owner type and format flags. UpdateSheet
    /// replaces its Sheet before the base-dependent state is recomputed.
    /// </summary>
    protected readonly FormulaBaseRelInfo mRelInfo;
    /// <summary>
    /// Index into the workbook's extern-sheet list for the sheet whose cells move. 3D and table
    /// tokens are matched against it by value, and UpdateSheet compares that entry's first sheet
    /// with the current sheet.
    /// </summary>
    protected readonly int mShiftRefId;
    /// <summary>
    /// Last valid zero-based row index, set once by the constructor from the file format. Shifted
    /// rows beyond it or below 0 are either clamped or make a helper return true.
    /// </summary>
    protected readonly int mMaxRowIndex;
    /// <summary>
    /// Last valid zero-based column index, chosen together with mMaxRowIndex and used the same way
    /// for columns.
    /// </summary>
    protected readonly int mMaxColIndex;
    /// <summary>
    /// Optional change listener; it may be null. UpdateBase then clears both monitor flags, and
    /// every call to OnFormulaChanged is guarded by one of those flags, so the null monitor is
    /// never dereferenced.
    /// </summary>
    protected readonly AbstractFormulaChangeMonitor mMonitor;
    /// <summary>
    /// Block of cells being moved. Its ContainsRow and ContainsColumn tests decide which reference
    /// edges have targets that follow the move.
    /// </summary>
    private readonly CellArea mShiftArea;
    /// <summary>
    /// True when the formula being processed lives on the shifted sheet. Only then are the
    /// sheet-local Ref, Area, RefN, AreaN and header tokens rewritten; 3D tokens ignore it and
    /// compare mShiftRefId instead.
    /// </summary>
    protected bool mSameSheet;
    /// <summary>
    /// Signed row distance of the move; zero leaves the row axis alone in every helper.
    /// </summary>
    protected readonly int mRowOffset;
    /// <summary>
    /// Signed column distance of the move; zero leaves the column axis alone in every helper.
    /// </summary>
    protected readonly int mColOffset;
    /// <summary>
    /// True when the formula's base cell is itself inside mShiftArea on the shifted sheet. In that
    /// case the B-form helpers treat the origin of relative offsets as moving. UpdateSheet clears
    /// it and UpdateBase recomputes it.
    /// </summary>
    protected bool mShiftBase;
    /// <summary>
    /// One-shot flag. It is armed in UpdateBase when the monitor watches Expression changes and
    /// cleared after the first such report, so one formula reports this kind at most once until
    /// UpdateBase runs again.
    /// </summary>
    protected bool mMonitorExpressionChange;
    /// <summary>
    /// One-shot flag for Binary changes, armed and cleared the same way as
    /// mMonitorExpressionChange. Binary-only reports clear just this flag and leave the Expression
    /// flag armed.
    /// </summary>
    protected bool mMonitorBinaryChange;
    /// <summary>
    /// When false, the B-form helpers skip every adjustment made for the base cell's own movement,
    /// and some overflow checks that depend on it. It starts true and nothing in this class changes
    /// it.
    /// </summary>
    internal bool mBaseShiftable = true;

    /// <summary>
    /// Stores the arguments and picks the grid limits from the format. mSameSheet, mShiftBase and
    /// both monitor flags stay false until UpdateSheet and UpdateBase are called.
    /// </summary>
    internal FormulaTokenShiftReference(FormulaTokenVisitor visitor, FormulaBaseRelInfo relInfo, CellArea shiftArea, int rowOffset, int colOffset, int shiftRefId, AbstractFormulaChangeMonitor monitor)
        : base(visitor)
    {
        mRelInfo = relInfo;
        mShiftArea = shiftArea;
        mRowOffset = rowOffset;
        mColOffset = colOffset;
        mShiftRefId = shiftRefId;
        mMonitor = monitor;
        // The legacy binary format has a 65536-row by 256-column grid. All other formats use
        // 1048576 rows by 16384 columns, so the stored values are the last zero-based indexes.
        if (relInfo.IsXlsFormat)
        {
            mMaxRowIndex = 65535;
            mMaxColIndex = 255;
        }
        else
        {
            mMaxRowIndex = 1048575;
            mMaxColIndex = 16383;
        }
    }

    /// <summary>
    /// Points the formula context at sheet and decides whether it is the shifted one, by comparing
    /// its index with the first sheet of extern entry mShiftRefId. mShiftBase is reset because the
    /// base cell now belongs to another sheet. Calling UpdateBase afterwards is what sets it again,
    /// so reversing the two calls would leave it false.
    /// </summary>
    internal void UpdateSheet(Worksheet sheet)
    {
        mRelInfo.Sheet = sheet;
        mSameSheet = sheet.Sheets.ExternSheets[mShiftRefId].FirstSheet == sheet.Index;
        mShiftBase = false;
    }

    /// <summary>
    /// Recomputes per-formula state from the current base cell and re-arms the one-shot monitor
    /// flags. Call it after UpdateSheet and after the base row and column change, before the
    /// visitor walks the formula's tokens.
    /// </summary>
    internal void UpdateBase()
    {
        // On another sheet mShiftBase keeps the false value UpdateSheet gave it.
        if (mSameSheet)
        {
            // Example: with a block covering rows 5 to 1048575 and all columns, a formula based at
            // row 8 gets mShiftBase true, and the B-form helpers then treat its relative offsets
            // as measured from a moving cell.
            mShiftBase = mShiftArea.Contains(mRelInfo.BaseRow, (int)mRelInfo.BaseColumn);
        }

        // The flags mirror the bits of MonitoredChangeType, so a monitor that watches only Binary
        // never receives Expression-only reports.
        if (mMonitor != null)
        {
            mMonitorExpressionChange = (mMonitor.MonitoredChangeType & FormulaChangeType.Expression) != 0;
            mMonitorBinaryChange = (mMonitor.MonitoredChangeType & FormulaChangeType.Binary) != 0;
        }
        else
        {
            mMonitorExpressionChange = false;
            mMonitorBinaryChange = false;
        }
    }

    /// <summary>
    /// Handles a token whose next byte selects its kind; only kind 25 is processed as a table
    /// reference here. Every path advances the visitor past the token before any later check can
    /// return, so the visitor stays aligned with the next token even when nothing is rewritten.
    /// </summary>
    public override bool ProcessElf()
    {
        if (mVisitor.FormulaData[mVisitor.TokenPosition + 1] != 25)
        {
            mVisitor.SkipElfCommon();
            return false;
        }

        // A shift with a positive row offset and no column offset returns after skipping, without
        // examining the table reference at all.
        if (mRowOffset > 0 && mColOffset == 0)
        {
            mVisitor.SkipElfList();
            return false;
        }

        // The table node is built from the token's own start and additional-data positions, which
        // is why it is created before SkipElfList moves the visitor on.
        FormulaCalcNodeTable func = new FormulaCalcNodeTable(mVisitor.FormulaData, mVisitor.TokenPosition, mVisitor.AdditionalDataPosition);
        mVisitor.SkipElfList();
        // Only table references whose sheet index equals the shifted sheet's extern entry are
        // considered.
        if (func.TableSheetRefIndex != mShiftRefId)
        {
            return false;
        }

        // The table reference is evaluated in the formula context. When it does not resolve to a
        // cell range there is no area to compare, and nothing changes.
        IFormulaCalcNode node = func.CalculateTable(mRelInfo);
        if (!node.IsReferenceNode)
        {
            return false;
        }

        // crossArea is the concrete cell range the table reference covers; its columns are
        // compared with the block and the table below.
        CellArea crossArea = ((FormulaCalcNodeReference)node).RangeReference.ToCellArea();
        // A block that starts right of the referenced columns cannot move any part of this
        // reference.
        if (mShiftArea.StartColumn > crossArea.EndColumn)
        {
            return false;
        }

        // The table is looked up by id on the first sheet of extern entry mShiftRefId. A block
        // ending above the table's first row or left of its first column leaves the reference
        // alone.
        ListObject table = mRelInfo.GetWorksheets()[mRelInfo.GetWorksheets().ExternSheets[mShiftRefId].FirstSheet].m_ListObjects.GetById(func.TableId);
        if (mShiftArea.EndRow < table.StartRow || mShiftArea.EndColumn < table.StartColumn)
        {
            return false;
        }

        // Turns the reference into an error in two cases. The first is a negative row shift that
        // carries a block starting below the table's first row up to or past it, with the block
        // spanning all table columns. The second is a negative column shift that carries a block
        // starting right of the referenced first column to or past it, with the block spanning all
        // table rows. Example: table from row 10, block from row 12, mRowOffset -3: 12 - 3 = 9 <=
        // 10, so the reference becomes an error.
        if ((mRowOffset < 0 && mShiftArea.StartRow > table.StartRow && mShiftArea.StartRow + mRowOffset <= table.StartRow && mShiftArea.StartColumn <= table.StartColumn && mShiftArea.EndColumn >= table.EndColumn) || (mColOffset < 0 && mShiftArea.StartColumn > crossArea.StartColumn && mShiftArea.StartColumn + mColOffset <= crossArea.StartColumn && mShiftArea.StartRow <= table.StartRow && mShiftArea.EndRow >= table.EndRow))
        {
            func.UpdateToRefErr();
            return false;
        }

        // Column adjustment needs a non-zero column shift and a block that starts right of the
        // table's first column and spans every table row. It also needs a reference that does not
        // cover exactly the table's full column span; any other combination returns unchanged.
        if (mColOffset == 0 || !(mShiftArea.StartColumn > table.StartColumn) || !(mShiftArea.StartRow <= table.StartRow) || !(mShiftArea.EndRow >= table.EndRow) || (crossArea.StartColumn == table.StartColumn && crossArea.EndColumn == table.EndColumn))
        {
            return false;
        }

        // UpdateRelativeCols takes column indexes relative to the table's first column. When the
        // block starts inside the referenced columns, only the end moves. Example: table at column
        // 2, reference columns 5..7, block from column 6, mColOffset 2 gives 5 - 2 = 3 and 7 + 2 -
        // 2 = 7.
        if (mShiftArea.StartColumn > crossArea.StartColumn)
        {
            func.UpdateRelativeCols(crossArea.StartColumn - table.StartColumn, crossArea.EndColumn + mColOffset - table.StartColumn);
        }
        else
        {
            // The block starts at or left of the reference's first column, so both edges move by
            // mColOffset.
            func.UpdateRelativeCols(crossArea.StartColumn + mColOffset - table.StartColumn, crossArea.EndColumn + mColOffset - table.StartColumn);
        }

        return false;
    }

    /// <summary>
    /// On the shifted sheet, steps over the token byte and lets InnerProcessAddressA read and shift
    /// the row and column that follow. Elsewhere the visitor's default handling consumes the token.
    /// A true result is not acted on here, so an address pushed off the grid keeps its bytes as
    /// read.
    /// </summary>
    public override bool ProcessHeaderExp()
    {
        if (mSameSheet)
        {
            mVisitor.Jump(1);
            InnerProcessAddressA(-1, -1);
        }
        else
        {
            mVisitor.ProcessHeaderExp();
        }

        return false;
    }

    /// <summary>
    /// Handled exactly like ProcessHeaderExp, only for this header token kind.
    /// </summary>
    public override bool ProcessHeaderTbl()
    {
        if (mSameSheet)
        {
            mVisitor.Jump(1);
            InnerProcessAddressA(-1, -1);
        }
        else
        {
            mVisitor.ProcessHeaderTbl();
        }

        return false;
    }

    /// <summary>
    /// Sheet-local absolute address. When InnerProcessAddressA reports that the moved cell would
    /// leave the grid, the address bytes stay as read, the token's leading byte is raised by 6 to
    /// change its kind, and the change is reported once.
    /// </summary>
    public override bool ProcessRef()
    {
        if (mSameSheet)
        {
            mVisitor.Jump(1);
            if (InnerProcessAddressA(-1, -1))
            {
                // The visitor now sits after the address, so backing up by the address size plus
                // the single token byte reaches the token's leading byte.
                int position = mVisitor.TokenPosition - mVisitor.AddressDataSize - 1;
                mVisitor.FormulaData[position] += 6;
                // Reports a combined Expression and Binary change and clears both flags. Later
                // tokens of the same formula then add no further reports until UpdateBase re-arms
                // them.
                if (mMonitorExpressionChange || mMonitorBinaryChange)
                {
                    OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                    mMonitorExpressionChange = false;
                    mMonitorBinaryChange = false;
                }
            }
        }
        else
        {
            mVisitor.ProcessRef();
        }

        return false;
    }

    /// <summary>
    /// Absolute range counterpart of ProcessRef. ReadRangeA consumes the range, InnerProcessAreaA
    /// rewrites it in place or returns true when a moved axis leaves the grid entirely, and the
    /// leading byte, one byte before the range data, receives the same +6 change.
    /// </summary>
    public override bool ProcessArea()
    {
        if (mSameSheet)
        {
            if (InnerProcessAreaA(mVisitor.ReadRangeA()))
            {
                int position = mVisitor.TokenPosition - mVisitor.RangeDataSize - 1;
                mVisitor.FormulaData[position] += 6;
                if (mMonitorExpressionChange || mMonitorBinaryChange)
                {
                    OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                    mMonitorExpressionChange = false;
                    mMonitorBinaryChange = false;
                }
            }
        }
        else
        {
            mVisitor.ProcessArea();
        }

        return false;
    }

    /// <summary>
    /// Address stored relative to the formula's base cell. ReadAddressB resolves it against BaseRow
    /// and BaseColumn, InnerProcessAddressB adjusts it, and an off-grid result lowers the leading
    /// byte by 2 instead of raising it.
    /// </summary>
    public override bool ProcessRefN()
    {
        if (mSameSheet)
        {
            if (InnerProcessAddressB(mVisitor.ReadAddressB(mRelInfo.BaseRow, mRelInfo.BaseColumn)))
            {
                int position = mVisitor.TokenPosition - mVisitor.AddressDataSize - 1;
                mVisitor.FormulaData[position] -= 2;
                if (mMonitorExpressionChange || mMonitorBinaryChange)
                {
                    OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                    mMonitorExpressionChange = false;
                    mMonitorBinaryChange = false;
                }
            }
        }
        else
        {
            mVisitor.ProcessRefN();
        }

        return false;
    }

    /// <summary>
    /// Relative range counterpart of ProcessRefN. It uses ReadRangeB and InnerProcessAreaB, with
    /// the same -2 change to the leading byte on an off-grid result.
    /// </summary>
    public override bool ProcessAreaN()
    {
        if (mSameSheet)
        {
            if (InnerProcessAreaB(mVisitor.ReadRangeB(mRelInfo.BaseRow, mRelInfo.BaseColumn)))
            {
                int position = mVisitor.TokenPosition - mVisitor.RangeDataSize - 1;
                mVisitor.FormulaData[position] -= 2;
                if (mMonitorExpressionChange || mMonitorBinaryChange)
                {
                    OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                    mMonitorExpressionChange = false;
                    mMonitorBinaryChange = false;
                }
            }
        }
        else
        {
            mVisitor.ProcessAreaN();
        }

        return false;
    }

    /// <summary>
    /// A 3D address carries a 16-bit extern-sheet index right after the token byte. Only that index
    /// decides whether it points at the shifted sheet, so mSameSheet is not consulted.
    /// RelativeValueForReference selects base-relative (B) handling over stored-coordinate (A)
    /// handling.
    /// </summary>
    public override bool ProcessRef3D()
    {
        if (mRelInfo.RelativeValueForReference)
        {
            // BitConverter reads the two bytes after the token byte as an unsigned index in the
            // machine's byte order, and it is compared with mShiftRefId.
            if (BitConverter.ToUInt16(mVisitor.FormulaData, mVisitor.TokenPosition + 1) == mShiftRefId)
            {
                mVisitor.Jump(2);
                if (InnerProcessAddressB(mVisitor.ReadAddressB(mRelInfo.BaseRow, mRelInfo.BaseColumn)))
                {
                    // The leading byte lies three bytes before the address: the token byte plus
                    // the two-byte sheet index.
                    int position = mVisitor.TokenPosition - mVisitor.AddressDataSize - 3;
                    mVisitor.FormulaData[position] += 2;
                    if (mMonitorExpressionChange || mMonitorBinaryChange)
                    {
                        OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                        mMonitorExpressionChange = false;
                        mMonitorBinaryChange = false;
                    }
                }
            }
            else if (mBaseShiftable && mShiftBase)
            {
                // Steps over the token byte and the two-byte sheet index so the address data and
                // its relative flag can be read.
                mVisitor.Jump(3);
                byte relativeFlag = mVisitor.AddressRelativeFlag;
                if (mRowOffset != 0 && (relativeFlag & 0x80) != 0)
                {
                    mVisitor.ShiftAddressB(mRowOffset, (mColOffset != 0 && (relativeFlag & 0x40) != 0) ? mColOffset : 0);
                    // Only a Binary change is reported for this write, and only the binary flag is
                    // cleared, so an Expression report can still follow for the same formula.
                    if (mMonitorBinaryChange)
                    {
                        OnFormulaChanged(FormulaChangeType.Binary);
                        mMonitorBinaryChange = false;
                    }
                }
                else if (mColOffset != 0 && (relativeFlag & 0x40) != 0)
                {
                    mVisitor.ShiftAddressB(0, mColOffset);
                    if (mMonitorBinaryChange)
                    {
                        OnFormulaChanged(FormulaChangeType.Binary);
                        mMonitorBinaryChange = false;
                    }
                }
                else
                {
                    // Nothing to rewrite, but the address bytes must still be consumed, or the
                    // next token would be read from inside this one.
                    mVisitor.Jump(mVisitor.AddressDataSize);
                }
            }
            else
            {
                mVisitor.ProcessRef3D();
            }
        }
        else if (BitConverter.ToUInt16(mVisitor.FormulaData, mVisitor.TokenPosition + 1) == mShiftRefId)
        {
            mVisitor.Jump(3);
            if (InnerProcessAddressA(-1, -1))
            {
                int position = mVisitor.TokenPosition - mVisitor.AddressDataSize - 3;
                mVisitor.FormulaData[position] += 2;
                if (mMonitorExpressionChange || mMonitorBinaryChange)
                {
                    OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                    mMonitorExpressionChange = false;
                    mMonitorBinaryChange = false;
                }
            }
        }
        else
        {
            mVisitor.ProcessRef3D();
        }

        return false;
    }

    /// <summary>
    /// 3D range counterpart of ProcessRef3D. When the range lies on another sheet but the base cell
    /// moves, its relative edges are compensated for that movement. Any axis that spans the whole
    /// grid (rows 0..mMaxRowIndex or columns 0..mMaxColIndex) is left alone, as the A- and B-form
    /// helpers also do.
    /// </summary>
    public override bool ProcessArea3D()
    {
        if (mRelInfo.RelativeValueForReference)
        {
            if (BitConverter.ToUInt16(mVisitor.FormulaData, mVisitor.TokenPosition + 1) == mShiftRefId)
            {
                mVisitor.Jump(2);
                if (InnerProcessAreaB(mVisitor.ReadRangeB(mRelInfo.BaseRow, mRelInfo.BaseColumn)))
                {
                    int position = mVisitor.TokenPosition - mVisitor.RangeDataSize - 3;
                    mVisitor.FormulaData[position] += 2;
                    if (mMonitorExpressionChange || mMonitorBinaryChange)
                    {
                        OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                        mMonitorExpressionChange = false;
                        mMonitorBinaryChange = false;
                    }
                }
            }
            else
            {
                // With the base fixed there is nothing to compensate, so the default handling
                // consumes the token.
                if (!mBaseShiftable || !mShiftBase)
                {
                    mVisitor.ProcessArea3D();
                    return false;
                }

                mVisitor.Jump(2);
                // ReadRangeB leaves the position after the range, so if neither axis needs a
                // change the token is already consumed. Each rewrite below first backs up by
                // RangeDataSize.
                RangeReference rr = mVisitor.ReadRangeB(mRelInfo.BaseRow, mRelInfo.BaseColumn);
                // An absolute start row keeps its place and only the end row is passed mRowOffset;
                // an absolute end row gets 0. Relative columns, when also needed, are handled in
                // the same call by the same rule. Example: relative rows 3..9, mRowOffset 2, no
                // column shift: ShiftRangeB(2, 0, 2, 0).
                if (mRowOffset != 0 && rr.HasRelativeRow && (rr.StartRow != 0 || rr.EndRow != mMaxRowIndex))
                {
                    mVisitor.Jump(-mVisitor.RangeDataSize);
                    if (rr.AbsoluteStartRow)
                    {
                        if (mColOffset != 0 && rr.HasRelativeColumn && (rr.StartColumn != 0 || rr.EndColumn != mMaxColIndex))
                        {
                            mVisitor.ShiftRangeB(0, rr.AbsoluteStartColumn ? 0 : mColOffset, mRowOffset, rr.AbsoluteEndColumn ? 0 : mColOffset);
                        }
                        else
                        {
                            mVisitor.ShiftRangeB(0, 0, mRowOffset, 0);
                        }
                    }
                    else if (mColOffset != 0 && rr.HasRelativeColumn && (rr.StartColumn != 0 || rr.EndColumn != mMaxColIndex))
                    {
                        mVisitor.ShiftRangeB(mRowOffset, rr.AbsoluteStartColumn ? 0 : mColOffset, rr.AbsoluteEndRow ? 0 : mRowOffset, rr.AbsoluteEndColumn ? 0 : mColOffset);
                    }
                    else
                    {
                        mVisitor.ShiftRangeB(mRowOffset, 0, rr.AbsoluteEndRow ? 0 : mRowOffset, 0);
                    }

                    if (mMonitorBinaryChange)
                    {
                        OnFormulaChanged(FormulaChangeType.Binary);
                        mMonitorBinaryChange = false;
                    }
                }
                else if (mColOffset != 0 && rr.HasRelativeColumn && (rr.StartColumn != 0 || rr.EndColumn != mMaxColIndex))
                {
                    mVisitor.Jump(-mVisitor.RangeDataSize);
                    if (rr.AbsoluteStartColumn)
                    {
                        mVisitor.ShiftRangeB(0, 0, 0, mColOffset);
                    }
                    else
                    {
                        mVisitor.ShiftRangeB(0, mColOffset, 0, rr.AbsoluteEndColumn ? 0 : mColOffset);
                    }

                    if (mMonitorBinaryChange)
                    {
                        OnFormulaChanged(FormulaChangeType.Binary);
                        mMonitorBinaryChange = false;
                    }
                }
            }
        }
        else if (BitConverter.ToUInt16(mVisitor.FormulaData, mVisitor.TokenPosition + 1) == mShiftRefId)
        {
            mVisitor.Jump(2);
            if (InnerProcessAreaA(mVisitor.ReadRangeA()))
            {
                // Three bytes back from the range data reach the leading byte, as in ProcessRef3D.
                int position = mVisitor.TokenPosition - mVisitor.RangeDataSize - 3;
                mVisitor.FormulaData[position] += 2;
                if (mMonitorExpressionChange || mMonitorBinaryChange)
                {
                    OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                    mMonitorExpressionChange = false;
                    mMonitorBinaryChange = false;
                }
            }
        }
        else
        {
            mVisitor.ProcessArea3D();
        }

        return false;
    }

    /// <summary>
    /// Forwards a change to the monitor according to the formula's owner. A cell owner is
    /// identified by sheet index and base row and column, and a format condition by the owner
    /// object itself; other owner types produce no report. The change type argument is not passed
    /// on to the monitor.
    /// </summary>
    protected void OnFormulaChanged(FormulaChangeType changeType)
    {
        if (mRelInfo.OwnerType == FormulaOwnerType.Cell)
        {
            mMonitor.OnCellFormulaChanged(mRelInfo.Sheet.Index, mRelInfo.BaseRow, mRelInfo.BaseColumn);
        }
        else if (mRelInfo.OwnerType == FormulaOwnerType.FormatCondition)
        {
            mMonitor.OnFormatConditionFormulaChanged((FormatCondition)mRelInfo.Owner);
        }
    }

    /// <summary>
    /// Shifts one absolute address in place when its cell lies in mShiftArea. row and col are taken
    /// as given unless negative, in which case they are read from the formula data; every call in
    /// this class passes -1 for both. Returns true without writing when the moved cell would leave
    /// 0..max, and false otherwise.
    /// </summary>
    protected virtual bool InnerProcessAddressA(int row, int col)
    {
        if (row < 0)
        {
            row = mVisitor.ReadRow();
        }

        // Row outside the block: the unread column is skipped (2 bytes) only when it would
        // otherwise have been read, so the position always ends after the whole address.
        if (!mShiftArea.ContainsRow(row))
        {
            if (col < 0)
            {
                mVisitor.Jump(2);
            }

            return false;
        }

        if (col < 0)
        {
            col = mVisitor.ReadColumn();
        }

        if (!mShiftArea.ContainsColumn(col))
        {
            return false;
        }

        // Only axes with a non-zero offset are changed; the other component is set to -1, which
        // the write uses for a component it leaves as is. Example: mRowOffset 3, mColOffset 0,
        // cell at row 7 gives UpdateAddressA(10, -1). Row 1048574 in the larger grid gives 1048577
        // > 1048575, so the method returns true.
        if (mRowOffset != 0)
        {
            row += mRowOffset;
            if (row < 0 || row > mMaxRowIndex)
            {
                return true;
            }

            if (mColOffset != 0)
            {
                col += mColOffset;
                if (col < 0 || col > mMaxColIndex)
                {
                    return true;
                }
            }
            else
            {
                col = -1;
            }
        }
        else
        {
            col += mColOffset;
            if (col < 0 || col > mMaxColIndex)
            {
                return true;
            }

            row = -1;
        }

        // Row and column have both been consumed, so rewinding by AddressDataSize puts the
        // position at the start of the address for the in-place write.
        mVisitor.Jump(-mVisitor.AddressDataSize);
        mVisitor.UpdateAddressA(row, col);
        if (mMonitorExpressionChange || mMonitorBinaryChange)
        {
            OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
            mMonitorExpressionChange = false;
            mMonitorBinaryChange = false;
        }

        return false;
    }

    /// <summary>
    /// Shifts an absolute range edge by edge, according to which edges mShiftArea contains. A range
    /// wholly inside moves along each axis with a non-zero offset unless it spans that axis
    /// entirely. A partly overlapping range has only its contained edge moved, clamped to the grid.
    /// Returns true only when both edges of a moved axis leave the grid on the same side.
    /// </summary>
    protected virtual bool InnerProcessAreaA(RangeReference rr)
    {
        if (mShiftArea.ContainsRow(rr.StartRow))
        {
            if (mShiftArea.ContainsRow(rr.EndRow))
            {
                if (mShiftArea.ContainsColumn(rr.StartColumn))
                {
                    if (mShiftArea.ContainsColumn(rr.EndColumn))
                    {
                        // Whole range inside the block: both row edges shift, and when both leave
                        // the grid on one side the range is lost. When just one edge crosses, it
                        // is clamped. Example: rows 10..20, mRowOffset -15 gives -5..5, clamped to
                        // 0..5; with -25 both are negative and the method returns true.
                        if (mRowOffset != 0 && (rr.StartRow != 0 || rr.EndRow != mMaxRowIndex))
                        {
                            int newStart = rr.StartRow + mRowOffset;
                            int newEnd = rr.EndRow + mRowOffset;
                            if (newStart < 0)
                            {
                                if (newEnd < 0)
                                {
                                    return true;
                                }

                                newStart = 0;
                            }
                            else if (newEnd < 0)
                            {
                                newEnd = 0;
                            }
                            else if (newStart > mMaxRowIndex)
                            {
                                if (newEnd > mMaxRowIndex)
                                {
                                    return true;
                                }

                                newStart = mMaxRowIndex;
                            }
                            else if (newEnd > mMaxRowIndex)
                            {
                                newEnd = mMaxRowIndex;
                            }

                            // Columns of the same range follow the same rules. A single
                            // UpdateRangeA call then writes rows and columns together, passing -1
                            // for every edge whose value did not change.
                            if (mColOffset != 0 && (rr.StartColumn != 0 || rr.EndColumn != mMaxColIndex))
                            {
                                int newFirst = rr.StartColumn + mColOffset;
                                int newLast = rr.EndColumn + mColOffset;
                                if (newFirst < 0)
                                {
                                    if (newLast < 0)
                                    {
                                        return true;
                                    }

                                    newFirst = 0;
                                }
                                else if (newLast < 0)
                                {
                                    newLast = 0;
                                }
                                else if (newFirst > mMaxColIndex)
                                {
                                    if (newLast > mMaxColIndex)
                                    {
                                        return true;
                                    }

                                    newFirst = mMaxColIndex;
                                }
                                else if (newLast > mMaxColIndex)
                                {
                                    newLast = mMaxColIndex;
                                }

                                mVisitor.Jump(-mVisitor.RangeDataSize);
                                mVisitor.UpdateRangeA((newStart == rr.StartRow) ? (-1) : newStart, (newFirst == rr.StartColumn) ? (-1) : newFirst, (newEnd == rr.EndRow) ? (-1) : newEnd, (newLast == rr.EndColumn) ? (-1) : newLast);
                            }
                            else
                            {
                                // No column move applies, so only the changed row edges are
                                // written.
                                mVisitor.Jump(-mVisitor.RangeDataSize);
                                mVisitor.UpdateRangeA((newStart == rr.StartRow) ? (-1) : newStart, -1, (newEnd == rr.EndRow) ? (-1) : newEnd, -1);
                            }

                            if (mMonitorExpressionChange || mMonitorBinaryChange)
                            {
                                OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                mMonitorExpressionChange = false;
                                mMonitorBinaryChange = false;
                            }
                        }
                        else if (mColOffset != 0 && (rr.StartColumn != 0 || rr.EndColumn != mMaxColIndex))
                        {
                            int newFirst2 = rr.StartColumn + mColOffset;
                            int newLast2 = rr.EndColumn + mColOffset;
                            if (newFirst2 < 0)
                            {
                                if (newLast2 < 0)
                                {
                                    return true;
                                }

                                newFirst2 = 0;
                            }
                            else if (newLast2 < 0)
                            {
                                newLast2 = 0;
                            }
                            else if (newFirst2 > mMaxColIndex)
                            {
                                if (newLast2 > mMaxColIndex)
                                {
                                    return true;
                                }

                                newFirst2 = mMaxColIndex;
                            }
                            else if (newLast2 > mMaxColIndex)
                            {
                                newLast2 = mMaxColIndex;
                            }

                            mVisitor.Jump(-mVisitor.RangeDataSize);
                            mVisitor.UpdateRangeA(-1, (newFirst2 == rr.StartColumn) ? (-1) : newFirst2, -1, (newLast2 == rr.EndColumn) ? (-1) : newLast2);
                            if (mMonitorExpressionChange || mMonitorBinaryChange)
                            {
                                OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                mMonitorExpressionChange = false;
                                mMonitorBinaryChange = false;
                            }
                        }
                    }
                    else if (mColOffset != 0 && (rr.StartColumn != 0 || rr.EndColumn != mMaxColIndex))
                    {
                        int newEnd2 = rr.StartColumn + mColOffset;
                        if (newEnd2 < 0)
                        {
                            newEnd2 = 0;
                        }
                        else if (newEnd2 > mMaxColIndex)
                        {
                            newEnd2 = mMaxColIndex;
                        }

                        if (newEnd2 != rr.StartColumn)
                        {
                            mVisitor.Jump(-mVisitor.RangeDataSize);
                            mVisitor.UpdateRangeA(-1, newEnd2, -1, -1);
                            if (mMonitorExpressionChange || mMonitorBinaryChange)
                            {
                                OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                mMonitorExpressionChange = false;
                                mMonitorBinaryChange = false;
                            }
                        }
                    }
                }
                else if (mColOffset != 0 && (rr.StartColumn != 0 || rr.EndColumn != mMaxColIndex) && mShiftArea.ContainsColumn(rr.EndColumn))
                {
                    int first = rr.EndColumn + mColOffset;
                    if (first < 0)
                    {
                        first = 0;
                    }
                    else if (first > mMaxColIndex)
                    {
                        first = mMaxColIndex;
                    }

                    if (first != rr.EndColumn)
                    {
                        mVisitor.Jump(-mVisitor.RangeDataSize);
                        mVisitor.UpdateRangeA(-1, -1, -1, first);
                        if (mMonitorExpressionChange || mMonitorBinaryChange)
                        {
                            OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                            mMonitorExpressionChange = false;
                            mMonitorBinaryChange = false;
                        }
                    }
                }
            }
            else if (mRowOffset != 0 && (rr.StartRow != 0 || rr.EndRow != mMaxRowIndex) && mShiftArea.ContainsColumn(rr.StartColumn) && mShiftArea.ContainsColumn(rr.EndColumn))
            {
                int first2 = rr.StartRow + mRowOffset;
                if (first2 < 0)
                {
                    first2 = 0;
                }
                else if (first2 > mMaxRowIndex)
                {
                    first2 = mMaxRowIndex;
                }

                if (first2 != rr.StartRow)
                {
                    mVisitor.Jump(-mVisitor.RangeDataSize);
                    mVisitor.UpdateRangeA(first2, -1, -1, -1);
                    if (mMonitorExpressionChange || mMonitorBinaryChange)
                    {
                        OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                        mMonitorExpressionChange = false;
                        mMonitorBinaryChange = false;
                    }
                }
            }
        }
        else if (mRowOffset != 0 && (rr.StartRow != 0 || rr.EndRow != mMaxRowIndex) && mShiftArea.ContainsRow(rr.EndRow) && mShiftArea.ContainsColumn(rr.StartColumn) && mShiftArea.ContainsColumn(rr.EndColumn))
        {
            int first3 = rr.EndRow + mRowOffset;
            if (first3 < 0)
            {
                first3 = 0;
            }
            else if (first3 > mMaxRowIndex)
            {
                first3 = mMaxRowIndex;
            }

            if (first3 != rr.EndRow)
            {
                mVisitor.Jump(-mVisitor.RangeDataSize);
                mVisitor.UpdateRangeA(-1, -1, first3, -1);
                if (mMonitorExpressionChange || mMonitorBinaryChange)
                {
                    OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                    mMonitorExpressionChange = false;
                    mMonitorBinaryChange = false;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Adjusts a base-relative address. rr holds the target already resolved against the base cell.
    /// Absolute axes get new coordinates through UpdateAddressA, and relative axes get their stored
    /// offsets changed through ShiftAddressB. For a relative axis, the write depends on whether the
    /// target moves (inside mShiftArea) and whether the base moves (mShiftBase); when both move, or
    /// neither does, nothing is written. Returns true only when an absolute axis would leave the
    /// grid.
    /// </summary>
    protected virtual bool InnerProcessAddressB(RangeReference rr)
    {
        // Target outside the block, so it stays where it is. If the base moves, each relative axis
        // with a non-zero offset is passed that offset, row and column together in one call, and
        // absolute axes are untouched.
        if (!mShiftArea.ContainsRow(rr.StartRow) || !mShiftArea.ContainsColumn(rr.StartColumn))
        {
            if (!mBaseShiftable || !mShiftBase)
            {
                return false;
            }

            if (mRowOffset != 0 && !rr.AbsoluteStartRow)
            {
                mVisitor.Jump(-mVisitor.AddressDataSize);
                mVisitor.ShiftAddressB(mRowOffset, (mColOffset != 0 && !rr.AbsoluteStartColumn) ? mColOffset : 0);
                if (mMonitorBinaryChange)
                {
                    OnFormulaChanged(FormulaChangeType.Binary);
                    mMonitorBinaryChange = false;
                }
            }
            else if (mColOffset != 0 && !rr.AbsoluteStartColumn)
            {
                mVisitor.Jump(-mVisitor.AddressDataSize);
                mVisitor.ShiftAddressB(0, mColOffset);
                if (mMonitorBinaryChange)
                {
                    OnFormulaChanged(FormulaChangeType.Binary);
                    mMonitorBinaryChange = false;
                }
            }

            return false;
        }

        // Pure column move with the target inside the block.
        if (mRowOffset == 0)
        {
            // Absolute column: write the new coordinate, or return true when it would leave
            // 0..mMaxColIndex.
            if (rr.AbsoluteStartColumn)
            {
                int newColumn = rr.StartColumn + mColOffset;
                if (newColumn < 0 || newColumn > mMaxColIndex)
                {
                    return true;
                }

                mVisitor.Jump(-mVisitor.AddressDataSize);
                mVisitor.UpdateAddressA(-1, newColumn);
                if (mMonitorExpressionChange || mMonitorBinaryChange)
                {
                    OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                    mMonitorExpressionChange = false;
                    mMonitorBinaryChange = false;
                }
            }
            else
            {
                // Relative column: with the base moving as well, no bytes change and only an
                // Expression change is reported. With the base fixed, the column offset is passed
                // -mColOffset.
                if (!mBaseShiftable)
                {
                    return false;
                }

                if (mShiftBase)
                {
                    if (mMonitorExpressionChange)
                    {
                        OnFormulaChanged(FormulaChangeType.Expression);
                        mMonitorExpressionChange = false;
                    }
                }
                else
                {
                    mVisitor.Jump(-mVisitor.AddressDataSize);
                    mVisitor.ShiftAddressB(0, -mColOffset);
                    if (mMonitorExpressionChange || mMonitorBinaryChange)
                    {
                        OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                        mMonitorExpressionChange = false;
                        mMonitorBinaryChange = false;
                    }
                }
            }

            return false;
        }

        // Row move with an absolute row: the new row is range-checked first. An absolute column is
        // moved and range-checked too, while a relative column is passed -mColOffset only when the
        // base stays put.
        if (rr.AbsoluteStartRow)
        {
            int newRow = rr.StartRow + mRowOffset;
            if (newRow < 0 || newRow > mMaxRowIndex)
            {
                return true;
            }

            if (mColOffset == 0)
            {
                mVisitor.Jump(-mVisitor.AddressDataSize);
                mVisitor.UpdateAddressA(newRow, -1);
                if (mMonitorExpressionChange || mMonitorBinaryChange)
                {
                    OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                    mMonitorExpressionChange = false;
                    mMonitorBinaryChange = false;
                }
            }
            else if (rr.AbsoluteStartColumn)
            {
                int newColumn2 = rr.StartColumn + mColOffset;
                if (newColumn2 < 0 || newColumn2 > mMaxColIndex)
                {
                    return true;
                }

                mVisitor.Jump(-mVisitor.AddressDataSize);
                mVisitor.UpdateAddressA(newRow, newColumn2);
                if (mMonitorExpressionChange || mMonitorBinaryChange)
                {
                    OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                    mMonitorExpressionChange = false;
                    mMonitorBinaryChange = false;
                }
            }
            else
            {
                // Two writes on one address: UpdateAddressA leaves the position after the address,
                // so a second rewind is needed before ShiftAddressB touches the relative column.
                mVisitor.Jump(-mVisitor.AddressDataSize);
                mVisitor.UpdateAddressA(newRow, -1);
                if (mBaseShiftable && !mShiftBase)
                {
                    mVisitor.Jump(-mVisitor.AddressDataSize);
                    mVisitor.ShiftAddressB(0, -mColOffset);
                }

                if (mMonitorExpressionChange || mMonitorBinaryChange)
                {
                    OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                    mMonitorExpressionChange = false;
                    mMonitorBinaryChange = false;
                }
            }

            return false;
        }

        // Relative row with the base moving: the row needs no bytes changed. A non-zero column
        // shift on an absolute column is still written as a coordinate and range-checked.
        if (mShiftBase)
        {
            if (mColOffset == 0 || !rr.AbsoluteStartColumn)
            {
                if (mMonitorExpressionChange)
                {
                    OnFormulaChanged(FormulaChangeType.Expression);
                    mMonitorExpressionChange = false;
                }
            }
            else
            {
                int newColumn3 = rr.StartColumn + mColOffset;
                if (newColumn3 < 0 || newColumn3 > mMaxColIndex)
                {
                    return true;
                }

                mVisitor.Jump(-mVisitor.AddressDataSize);
                mVisitor.UpdateAddressA(-1, newColumn3);
                if (mMonitorExpressionChange || mMonitorBinaryChange)
                {
                    OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                    mMonitorExpressionChange = false;
                    mMonitorBinaryChange = false;
                }
            }

            return false;
        }

        // Relative row with the base fixed: the row is passed -mRowOffset, combined with whatever
        // the column kind requires. Example: mRowOffset 2 with mColOffset 0 calls
        // ShiftAddressB(-2, 0).
        if (!mBaseShiftable)
        {
            return false;
        }

        if (mColOffset == 0)
        {
            mVisitor.Jump(-mVisitor.AddressDataSize);
            mVisitor.ShiftAddressB(-mRowOffset, 0);
        }
        else if (rr.AbsoluteStartColumn)
        {
            int newColumn4 = rr.StartColumn + mColOffset;
            if (newColumn4 < 0 || newColumn4 > mMaxColIndex)
            {
                return true;
            }

            // Each write leaves the position after the address, so rewinding again is needed
            // before UpdateAddressA writes the absolute column.
            mVisitor.Jump(-mVisitor.AddressDataSize);
            mVisitor.ShiftAddressB(-mRowOffset, 0);
            mVisitor.Jump(-mVisitor.AddressDataSize);
            mVisitor.UpdateAddressA(-1, newColumn4);
        }
        else
        {
            mVisitor.Jump(-mVisitor.AddressDataSize);
            mVisitor.ShiftAddressB(-mRowOffset, -mColOffset);
        }

        if (mMonitorExpressionChange || mMonitorBinaryChange)
        {
            OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
            mMonitorExpressionChange = false;
            mMonitorBinaryChange = false;
        }

        return false;
    }

    /// <summary>
    /// Base-relative range version of InnerProcessAreaA. Absolute edges whose targets move get new
    /// coordinates, clamped or returning true when the whole axis leaves the grid. Relative edges
    /// get ShiftRangeB arguments chosen by whether their target moves and whether the base moves.
    /// Branches follow which edges mShiftArea contains, and an axis spanning the whole grid is
    /// never shifted.
    /// </summary>
    protected virtual bool InnerProcessAreaB(RangeReference rr)
    {
        if (mShiftArea.ContainsRow(rr.StartRow))
        {
            if (mShiftArea.ContainsRow(rr.EndRow))
            {
                if (mShiftArea.ContainsColumn(rr.StartColumn))
                {
                    if (mShiftArea.ContainsColumn(rr.EndColumn))
                    {
                        // Whole range inside the block: rows first, then columns. Both parts can
                        // rewrite the same range, and each part rewinds before its write.
                        if (mRowOffset != 0 && (rr.StartRow != 0 || rr.EndRow != mMaxRowIndex))
                        {
                            int newStart = rr.StartRow + mRowOffset;
                            if (rr.AbsoluteStartRow)
                            {
                                // Both row edges absolute: same shifting and clamping as the
                                // A-form. Example: rows 10..20 with mRowOffset -25 give -15..-5,
                                // so the method returns true.
                                if (rr.AbsoluteEndRow)
                                {
                                    int newEnd = rr.EndRow + mRowOffset;
                                    if (newStart < 0)
                                    {
                                        if (newEnd < 0)
                                        {
                                            return true;
                                        }

                                        newStart = 0;
                                    }
                                    else if (newEnd < 0)
                                    {
                                        newEnd = 0;
                                    }
                                    else if (newStart > mMaxRowIndex)
                                    {
                                        if (newEnd > mMaxRowIndex)
                                        {
                                            return true;
                                        }

                                        newStart = mMaxRowIndex;
                                    }
                                    else if (newEnd > mMaxRowIndex)
                                    {
                                        newEnd = mMaxRowIndex;
                                    }

                                    mVisitor.Jump(-mVisitor.RangeDataSize);
                                    mVisitor.UpdateRangeA((newStart == rr.StartRow) ? (-1) : newStart, -1, (newEnd == rr.EndRow) ? (-1) : newEnd, -1);
                                    if (mMonitorExpressionChange || mMonitorBinaryChange)
                                    {
                                        OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                        mMonitorExpressionChange = false;
                                        mMonitorBinaryChange = false;
                                    }
                                }
                                else
                                {
                                    // Absolute start, relative end: the start is clamped rather
                                    // than failing, unless the base can move and the end would
                                    // pass the last row as well, in which case the method returns
                                    // true.
                                    if (newStart < 0)
                                    {
                                        newStart = 0;
                                    }
                                    else if (newStart > mMaxRowIndex)
                                    {
                                        if (mBaseShiftable && rr.EndRow + mRowOffset > mMaxRowIndex)
                                        {
                                            return true;
                                        }

                                        newStart = mMaxRowIndex;
                                    }

                                    if (newStart != rr.StartRow)
                                    {
                                        mVisitor.Jump(-mVisitor.RangeDataSize);
                                        mVisitor.UpdateRangeA(newStart, -1, -1, -1);
                                        if (mMonitorExpressionChange || mMonitorBinaryChange)
                                        {
                                            OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                            mMonitorExpressionChange = false;
                                            mMonitorBinaryChange = false;
                                        }
                                    }

                                    // The relative end's target moves with the block. With the
                                    // base fixed, the end is passed -mRowOffset, or rr.EndRow -
                                    // mMaxRowIndex when it would run past the last row. Example:
                                    // end row 1048570, offset 10 in the larger grid gives 1048580
                                    // > 1048575, so the argument is 1048570 - 1048575 = -5.
                                    if (mBaseShiftable)
                                    {
                                        int newEnd2 = rr.EndRow + mRowOffset;
                                        if (!mShiftBase)
                                        {
                                            mVisitor.Jump(-mVisitor.RangeDataSize);
                                            mVisitor.ShiftRangeB(0, 0, (newEnd2 > mMaxRowIndex) ? (rr.EndRow - mMaxRowIndex) : (-mRowOffset), 0);
                                            if (mMonitorExpressionChange || mMonitorBinaryChange)
                                            {
                                                OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                                mMonitorExpressionChange = false;
                                                mMonitorBinaryChange = false;
                                            }
                                        }
                                        else if (newEnd2 > mMaxRowIndex)
                                        {
                                            mVisitor.Jump(-mVisitor.RangeDataSize);
                                            mVisitor.ShiftRangeB(0, 0, newEnd2 - mMaxRowIndex, 0);
                                            if (mMonitorExpressionChange || mMonitorBinaryChange)
                                            {
                                                OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                                mMonitorExpressionChange = false;
                                                mMonitorBinaryChange = false;
                                            }
                                        }
                                        else if (mMonitorExpressionChange)
                                        {
                                            OnFormulaChanged(FormulaChangeType.Expression);
                                            mMonitorExpressionChange = false;
                                        }
                                    }
                                }
                            }
                            else if (rr.AbsoluteEndRow)
                            {
                                // Relative start, absolute end: mirror of the previous case. The
                                // absolute end is clamped, or the method returns true when the
                                // start would pass the last row too. The relative start is passed
                                // -mRowOffset when the base is fixed.
                                int newEnd3 = rr.EndRow + mRowOffset;
                                if (newEnd3 < 0)
                                {
                                    newEnd3 = 0;
                                }
                                else if (newEnd3 > mMaxRowIndex)
                                {
                                    if (mBaseShiftable && newStart > mMaxRowIndex)
                                    {
                                        return true;
                                    }

                                    newEnd3 = mMaxRowIndex;
                                }

                                if (newEnd3 != rr.EndRow)
                                {
                                    mVisitor.Jump(-mVisitor.RangeDataSize);
                                    mVisitor.UpdateRangeA(-1, -1, newEnd3, -1);
                                    if (mMonitorExpressionChange || mMonitorBinaryChange)
                                    {
                                        OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                        mMonitorExpressionChange = false;
                                        mMonitorBinaryChange = false;
                                    }
                                }

                                if (mBaseShiftable)
                                {
                                    if (!mShiftBase)
                                    {
                                        mVisitor.Jump(-mVisitor.RangeDataSize);
                                        mVisitor.ShiftRangeB(-mRowOffset, 0, 0, 0);
                                        if (mMonitorExpressionChange || mMonitorBinaryChange)
                                        {
                                            OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                            mMonitorExpressionChange = false;
                                            mMonitorBinaryChange = false;
                                        }
                                    }
                                    else if (mMonitorExpressionChange)
                                    {
                                        OnFormulaChanged(FormulaChangeType.Expression);
                                        mMonitorExpressionChange = false;
                                    }
                                }
                            }
                            else if (mBaseShiftable)
                            {
                                // Both row edges relative: a start pushed past the last row makes
                                // the method return true. The end is treated as in the mixed case,
                                // and with the base fixed the start is passed -mRowOffset in the
                                // same call.
                                if (newStart > mMaxRowIndex)
                                {
                                    return true;
                                }

                                int newEnd4 = rr.EndRow + mRowOffset;
                                if (!mShiftBase)
                                {
                                    mVisitor.Jump(-mVisitor.RangeDataSize);
                                    mVisitor.ShiftRangeB(-mRowOffset, 0, (newEnd4 > mMaxRowIndex) ? (rr.EndRow - mMaxRowIndex) : (-mRowOffset), 0);
                                    if (mMonitorExpressionChange || mMonitorBinaryChange)
                                    {
                                        OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                        mMonitorExpressionChange = false;
                                        mMonitorBinaryChange = false;
                                    }
                                }
                                else if (newEnd4 > mMaxRowIndex)
                                {
                                    mVisitor.Jump(-mVisitor.RangeDataSize);
                                    mVisitor.ShiftRangeB(0, 0, newEnd4 - mMaxRowIndex, 0);
                                    if (mMonitorExpressionChange || mMonitorBinaryChange)
                                    {
                                        OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                        mMonitorExpressionChange = false;
                                        mMonitorBinaryChange = false;
                                    }
                                }
                                else if (mMonitorExpressionChange)
                                {
                                    OnFormulaChanged(FormulaChangeType.Expression);
                                    mMonitorExpressionChange = false;
                                }
                            }
                        }

                        // Columns of the fully contained range use the same four-way split on
                        // absolute and relative edges as the rows above, with mColOffset and
                        // mMaxColIndex. Example: both edges relative, base fixed, mColOffset 3
                        // gives ShiftRangeB(0, -3, 0, -3).
                        if (mColOffset != 0 && (rr.StartColumn != 0 || rr.EndColumn != mMaxColIndex))
                        {
                            if (rr.AbsoluteStartColumn)
                            {
                                int newFirst = rr.StartColumn + mColOffset;
                                if (rr.AbsoluteEndColumn)
                                {
                                    int newLast = rr.EndColumn + mColOffset;
                                    if (newFirst < 0)
                                    {
                                        if (newLast < 0)
                                        {
                                            return true;
                                        }

                                        newFirst = 0;
                                    }
                                    else if (newLast < 0)
                                    {
                                        newLast = 0;
                                    }
                                    else if (newFirst > mMaxColIndex)
                                    {
                                        if (newLast > mMaxColIndex)
                                        {
                                            return true;
                                        }

                                        newFirst = mMaxColIndex;
                                    }
                                    else if (newLast > mMaxColIndex)
                                    {
                                        newLast = mMaxColIndex;
                                    }

                                    mVisitor.Jump(-mVisitor.RangeDataSize);
                                    mVisitor.UpdateRangeA(-1, (newFirst == rr.StartColumn) ? (-1) : newFirst, -1, (newLast == rr.EndColumn) ? (-1) : newLast);
                                    if (mMonitorExpressionChange || mMonitorBinaryChange)
                                    {
                                        OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                        mMonitorExpressionChange = false;
                                        mMonitorBinaryChange = false;
                                    }
                                }
                                else
                                {
                                    if (newFirst < 0)
                                    {
                                        newFirst = 0;
                                    }
                                    else if (newFirst > mMaxColIndex)
                                    {
                                        if (mBaseShiftable && rr.EndColumn + mColOffset > mMaxColIndex)
                                        {
                                            return true;
                                        }

                                        newFirst = mMaxColIndex;
                                    }

                                    if (newFirst != rr.StartColumn)
                                    {
                                        mVisitor.Jump(-mVisitor.RangeDataSize);
                                        mVisitor.UpdateRangeA(-1, newFirst, -1, -1);
                                        if (mMonitorExpressionChange || mMonitorBinaryChange)
                                        {
                                            OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                            mMonitorExpressionChange = false;
                                            mMonitorBinaryChange = false;
                                        }
                                    }

                                    if (mBaseShiftable)
                                    {
                                        int newLast2 = rr.EndColumn + mColOffset;
                                        if (!mShiftBase)
                                        {
                                            mVisitor.Jump(-mVisitor.RangeDataSize);
                                            mVisitor.ShiftRangeB(0, 0, 0, (newLast2 > mMaxColIndex) ? (rr.EndColumn - mMaxColIndex) : (-mColOffset));
                                            if (mMonitorExpressionChange || mMonitorBinaryChange)
                                            {
                                                OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                                mMonitorExpressionChange = false;
                                                mMonitorBinaryChange = false;
                                            }
                                        }
                                        else if (newLast2 > mMaxColIndex)
                                        {
                                            mVisitor.Jump(-mVisitor.RangeDataSize);
                                            mVisitor.ShiftRangeB(0, 0, 0, newLast2 - mMaxColIndex);
                                            if (mMonitorExpressionChange || mMonitorBinaryChange)
                                            {
                                                OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                                mMonitorExpressionChange = false;
                                                mMonitorBinaryChange = false;
                                            }
                                        }
                                        else if (mMonitorExpressionChange)
                                        {
                                            OnFormulaChanged(FormulaChangeType.Expression);
                                            mMonitorExpressionChange = false;
                                        }
                                    }
                                }
                            }
                            else if (rr.AbsoluteEndColumn)
                            {
                                int newLast3 = rr.EndColumn + mColOffset;
                                if (newLast3 < 0)
                                {
                                    newLast3 = 0;
                                }
                                else if (newLast3 > mMaxColIndex)
                                {
                                    if (mBaseShiftable && rr.StartColumn + mColOffset > mMaxColIndex)
                                    {
                                        return true;
                                    }

                                    newLast3 = mMaxColIndex;
                                }

                                if (newLast3 != rr.EndColumn)
                                {
                                    mVisitor.Jump(-mVisitor.RangeDataSize);
                                    mVisitor.UpdateRangeA(-1, -1, -1, newLast3);
                                    if (mMonitorExpressionChange || mMonitorBinaryChange)
                                    {
                                        OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                        mMonitorExpressionChange = false;
                                        mMonitorBinaryChange = false;
                                    }
                                }

                                if (mBaseShiftable)
                                {
                                    if (!mShiftBase)
                                    {
                                        mVisitor.Jump(-mVisitor.RangeDataSize);
                                        mVisitor.ShiftRangeB(0, -mColOffset, 0, 0);
                                        if (mMonitorExpressionChange || mMonitorBinaryChange)
                                        {
                                            OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                            mMonitorExpressionChange = false;
                                            mMonitorBinaryChange = false;
                                        }
                                    }
                                    else if (mMonitorExpressionChange)
                                    {
                                        OnFormulaChanged(FormulaChangeType.Expression);
                                        mMonitorExpressionChange = false;
                                    }
                                }
                            }
                            else if (mBaseShiftable)
                            {
                                if (rr.StartColumn + mColOffset > mMaxColIndex)
                                {
                                    return true;
                                }

                                int newLast4 = rr.EndColumn + mColOffset;
                                if (!mShiftBase)
                                {
                                    mVisitor.Jump(-mVisitor.RangeDataSize);
                                    mVisitor.ShiftRangeB(0, -mColOffset, 0, (newLast4 > mMaxColIndex) ? (rr.EndColumn - mMaxColIndex) : (-mColOffset));
                                    if (mMonitorExpressionChange || mMonitorBinaryChange)
                                    {
                                        OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                        mMonitorExpressionChange = false;
                                        mMonitorBinaryChange = false;
                                    }
                                }
                                else if (newLast4 > mMaxColIndex)
                                {
                                    mVisitor.Jump(-mVisitor.RangeDataSize);
                                    mVisitor.ShiftRangeB(0, 0, 0, newLast4 - mMaxColIndex);
                                    if (mMonitorExpressionChange || mMonitorBinaryChange)
                                    {
                                        OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                        mMonitorExpressionChange = false;
                                        mMonitorBinaryChange = false;
                                    }
                                }
                                else if (mMonitorExpressionChange)
                                {
                                    OnFormulaChanged(FormulaChangeType.Expression);
                                    mMonitorExpressionChange = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Rows inside, start column inside, end column outside the block: only the
                        // start column's target moves. An absolute start is clamped and rewritten;
                        // a relative one is passed -mColOffset or its overflow, according to
                        // whether the base moves.
                        if (mColOffset != 0 && (rr.StartColumn != 0 || rr.EndColumn != mMaxColIndex))
                        {
                            if (rr.AbsoluteStartColumn)
                            {
                                int newFirst2 = rr.StartColumn + mColOffset;
                                if (newFirst2 < 0)
                                {
                                    newFirst2 = 0;
                                }
                                else if (newFirst2 > mMaxColIndex)
                                {
                                    newFirst2 = mMaxColIndex;
                                }

                                if (newFirst2 != rr.StartColumn)
                                {
                                    mVisitor.Jump(-mVisitor.RangeDataSize);
                                    mVisitor.UpdateRangeA(-1, newFirst2, -1, -1);
                                    if (mMonitorExpressionChange || mMonitorBinaryChange)
                                    {
                                        OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                        mMonitorExpressionChange = false;
                                        mMonitorBinaryChange = false;
                                    }
                                }
                            }
                            else if (mBaseShiftable)
                            {
                                int newFirst3 = rr.StartColumn + mColOffset;
                                if (!mShiftBase)
                                {
                                    mVisitor.Jump(-mVisitor.RangeDataSize);
                                    mVisitor.ShiftRangeB(0, (newFirst3 > mMaxColIndex) ? (rr.StartColumn - mMaxColIndex) : (-mColOffset), 0, 0);
                                    if (mMonitorExpressionChange || mMonitorBinaryChange)
                                    {
                                        OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                        mMonitorExpressionChange = false;
                                        mMonitorBinaryChange = false;
                                    }
                                }
                                else if (newFirst3 > mMaxColIndex)
                                {
                                    mVisitor.Jump(-mVisitor.RangeDataSize);
                                    mVisitor.ShiftRangeB(0, newFirst3 - mMaxColIndex, 0, 0);
                                    if (mMonitorExpressionChange || mMonitorBinaryChange)
                                    {
                                        OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                        mMonitorExpressionChange = false;
                                        mMonitorBinaryChange = false;
                                    }
                                }
                                else if (mMonitorExpressionChange)
                                {
                                    OnFormulaChanged(FormulaChangeType.Expression);
                                    mMonitorExpressionChange = false;
                                }
                            }
                        }

                        // The end column's target does not move here, so when the base moves, a
                        // relative end column is passed +mColOffset.
                        if (mBaseShiftable && mShiftBase && !rr.AbsoluteEndColumn && mColOffset != 0 && (rr.StartColumn != 0 || rr.EndColumn != mMaxColIndex))
                        {
                            mVisitor.Jump(-mVisitor.RangeDataSize);
                            mVisitor.ShiftRangeB(0, 0, 0, mColOffset);
                            if (mMonitorBinaryChange)
                            {
                                OnFormulaChanged(FormulaChangeType.Binary);
                                mMonitorBinaryChange = false;
                            }
                        }

                        // The range is not wholly inside the shifted columns, so its rows are not
                        // moved. A moving base therefore passes mRowOffset to each relative row
                        // edge, while absolute row edges stay.
                        if (!mBaseShiftable)
                        {
                            return false;
                        }

                        if (!mShiftBase || mRowOffset == 0 || (rr.StartRow == 0 && rr.EndRow == mMaxRowIndex))
                        {
                            return false;
                        }

                        if (rr.AbsoluteStartRow)
                        {
                            if (rr.AbsoluteEndRow)
                            {
                                return false;
                            }

                            mVisitor.Jump(-mVisitor.RangeDataSize);
                            mVisitor.ShiftRangeB(0, 0, mRowOffset, 0);
                            if (mMonitorBinaryChange)
                            {
                                OnFormulaChanged(FormulaChangeType.Binary);
                                mMonitorBinaryChange = false;
                            }

                            return false;
                        }

                        if (rr.AbsoluteEndRow)
                        {
                            mVisitor.Jump(-mVisitor.RangeDataSize);
                            mVisitor.ShiftRangeB(mRowOffset, 0, 0, 0);
                            if (mMonitorBinaryChange)
                            {
                                OnFormulaChanged(FormulaChangeType.Binary);
                                mMonitorBinaryChange = false;
                            }

                            return false;
                        }

                        mVisitor.Jump(-mVisitor.RangeDataSize);
                        mVisitor.ShiftRangeB(mRowOffset, 0, mRowOffset, 0);
                        if (mMonitorBinaryChange)
                        {
                            OnFormulaChanged(FormulaChangeType.Binary);
                            mMonitorBinaryChange = false;
                        }
                    }

                    return false;
                }

                // Rows inside but start column outside the block. When the end column lies in the
                // block it moves alone: an absolute end is clamped and rewritten, and a relative
                // end is handled as in the fully contained case. Otherwise a moving base passes
                // +mColOffset to a relative end column.
                if (mColOffset != 0 && (rr.StartColumn != 0 || rr.EndColumn != mMaxColIndex) && mShiftArea.ContainsColumn(rr.EndColumn))
                {
                    if (rr.AbsoluteEndColumn)
                    {
                        int newLast5 = rr.EndColumn + mColOffset;
                        if (newLast5 < 0)
                        {
                            newLast5 = 0;
                        }
                        else if (newLast5 > mMaxColIndex)
                        {
                            newLast5 = mMaxColIndex;
                        }

                        if (newLast5 != rr.EndColumn)
                        {
                            mVisitor.Jump(-mVisitor.RangeDataSize);
                            mVisitor.UpdateRangeA(-1, -1, -1, newLast5);
                            if (mMonitorExpressionChange || mMonitorBinaryChange)
                            {
                                OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                mMonitorExpressionChange = false;
                                mMonitorBinaryChange = false;
                            }
                        }
                    }
                    else if (mBaseShiftable)
                    {
                        int newLast6 = rr.EndColumn + mColOffset;
                        if (!mShiftBase)
                        {
                            mVisitor.Jump(-mVisitor.RangeDataSize);
                            mVisitor.ShiftRangeB(0, 0, 0, (newLast6 > mMaxColIndex) ? (rr.EndColumn - mMaxColIndex) : (-mColOffset));
                            if (mMonitorExpressionChange || mMonitorBinaryChange)
                            {
                                OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                mMonitorExpressionChange = false;
                                mMonitorBinaryChange = false;
                            }
                        }
                        else if (newLast6 > mMaxColIndex)
                        {
                            mVisitor.Jump(-mVisitor.RangeDataSize);
                            mVisitor.ShiftRangeB(0, 0, 0, newLast6 - mMaxColIndex);
                            if (mMonitorExpressionChange || mMonitorBinaryChange)
                            {
                                OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                mMonitorExpressionChange = false;
                                mMonitorBinaryChange = false;
                            }
                        }
                        else if (mMonitorExpressionChange)
                        {
                            OnFormulaChanged(FormulaChangeType.Expression);
                            mMonitorExpressionChange = false;
                        }
                    }
                }
                else if (mBaseShiftable && mShiftBase && !rr.AbsoluteEndColumn && mColOffset != 0 && (rr.StartColumn != 0 || rr.EndColumn != mMaxColIndex))
                {
                    mVisitor.Jump(-mVisitor.RangeDataSize);
                    mVisitor.ShiftRangeB(0, 0, 0, mColOffset);
                    if (mMonitorBinaryChange)
                    {
                        OnFormulaChanged(FormulaChangeType.Binary);
                        mMonitorBinaryChange = false;
                    }
                }

                // The start column's target stays in every case of this branch, so a moving base
                // passes +mColOffset to it when it is relative.
                if (mBaseShiftable && mShiftBase && !rr.AbsoluteStartColumn && mColOffset != 0 && (rr.StartColumn != 0 || rr.EndColumn != mMaxColIndex))
                {
                    mVisitor.Jump(-mVisitor.RangeDataSize);
                    mVisitor.ShiftRangeB(0, mColOffset, 0, 0);
                    if (mMonitorBinaryChange)
                    {
                        OnFormulaChanged(FormulaChangeType.Binary);
                        mMonitorBinaryChange = false;
                    }
                }

                // The rows are not moved because the columns are not wholly inside the block. With
                // the base fixed, no bytes change and only an Expression change is reported; with
                // it moving, each relative row edge is passed +mRowOffset.
                if (mBaseShiftable && mRowOffset != 0 && (rr.StartRow != 0 || rr.EndRow != mMaxRowIndex))
                {
                    if (!mShiftBase)
                    {
                        if (mMonitorExpressionChange)
                        {
                            OnFormulaChanged(FormulaChangeType.Expression);
                            mMonitorExpressionChange = false;
                        }

                        return false;
                    }

                    if (rr.AbsoluteStartRow)
                    {
                        if (rr.AbsoluteEndRow)
                        {
                            return false;
                        }

                        mVisitor.Jump(-mVisitor.RangeDataSize);
                        mVisitor.ShiftRangeB(0, 0, mRowOffset, 0);
                        if (mMonitorBinaryChange)
                        {
                            OnFormulaChanged(FormulaChangeType.Binary);
                            mMonitorBinaryChange = false;
                        }

                        return false;
                    }

                    if (rr.AbsoluteEndRow)
                    {
                        mVisitor.Jump(-mVisitor.RangeDataSize);
                        mVisitor.ShiftRangeB(mRowOffset, 0, 0, 0);
                        if (mMonitorBinaryChange)
                        {
                            OnFormulaChanged(FormulaChangeType.Binary);
                            mMonitorBinaryChange = false;
                        }

                        return false;
                    }

                    mVisitor.Jump(-mVisitor.RangeDataSize);
                    mVisitor.ShiftRangeB(mRowOffset, 0, mRowOffset, 0);
                    if (mMonitorBinaryChange)
                    {
                        OnFormulaChanged(FormulaChangeType.Binary);
                        mMonitorBinaryChange = false;
                    }

                    return false;
                }
            }
            else
            {
                // Start row inside, end row outside the block: only the start row's target moves,
                // and only when the block covers both column edges.
                if (mRowOffset != 0 && (rr.StartRow != 0 || rr.EndRow != mMaxRowIndex))
                {
                    if (mShiftArea.StartColumn <= rr.StartColumn && mShiftArea.EndColumn >= rr.EndColumn)
                    {
                        // Absolute start row: clamped and rewritten, never returning true.
                        if (rr.AbsoluteStartRow)
                        {
                            int newStart5 = rr.StartRow + mRowOffset;
                            if (newStart5 < 0)
                            {
                                newStart5 = 0;
                            }
                            else if (newStart5 > mMaxRowIndex)
                            {
                                newStart5 = mMaxRowIndex;
                            }

                            if (newStart5 != rr.StartRow)
                            {
                                mVisitor.Jump(-mVisitor.RangeDataSize);
                                mVisitor.UpdateRangeA(newStart5, -1, -1, -1);
                                if (mMonitorExpressionChange || mMonitorBinaryChange)
                                {
                                    OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                    mMonitorExpressionChange = false;
                                    mMonitorBinaryChange = false;
                                }
                            }
                        }
                        else if (mBaseShiftable)
                        {
                            // Relative start row: with the base fixed, it is passed -mRowOffset,
                            // or rr.StartRow - mMaxRowIndex when it would pass the last row. With
                            // the base moving, only the overflow newStart6 - mMaxRowIndex is
                            // written.
                            int newStart6 = rr.StartRow + mRowOffset;
                            if (!mShiftBase)
                            {
                                mVisitor.Jump(-mVisitor.RangeDataSize);
                                mVisitor.ShiftRangeB((newStart6 > mMaxRowIndex) ? (rr.StartRow - mMaxRowIndex) : (-mRowOffset), 0, 0, 0);
                                if (mMonitorExpressionChange || mMonitorBinaryChange)
                                {
                                    OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                    mMonitorExpressionChange = false;
                                    mMonitorBinaryChange = false;
                                }
                            }
                            else if (newStart6 > mMaxRowIndex)
                            {
                                mVisitor.Jump(-mVisitor.RangeDataSize);
                                mVisitor.ShiftRangeB(newStart6 - mMaxRowIndex, 0, 0, 0);
                                if (mMonitorExpressionChange || mMonitorBinaryChange)
                                {
                                    OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                                    mMonitorExpressionChange = false;
                                    mMonitorBinaryChange = false;
                                }
                            }
                            else if (mMonitorExpressionChange)
                            {
                                OnFormulaChanged(FormulaChangeType.Expression);
                                mMonitorExpressionChange = false;
                            }
                        }
                    }
                    else if (mBaseShiftable && mShiftBase && !rr.AbsoluteStartRow)
                    {
                        // Columns not covered, so the start row's target stays, and a moving base
                        // passes mRowOffset to a relative start row.
                        mVisitor.Jump(-mVisitor.RangeDataSize);
                        mVisitor.ShiftRangeB(mRowOffset, 0, 0, 0);
                        if (mMonitorBinaryChange)
                        {
                            OnFormulaChanged(FormulaChangeType.Binary);
                            mMonitorBinaryChange = false;
                        }
                    }

                    // The end row is outside the block and is never moved here, so a moving base
                    // passes mRowOffset to it when it is relative.
                    if (mBaseShiftable && mShiftBase && !rr.AbsoluteEndRow)
                    {
                        mVisitor.Jump(-mVisitor.RangeDataSize);
                        mVisitor.ShiftRangeB(0, 0, mRowOffset, 0);
                        if (mMonitorBinaryChange)
                        {
                            OnFormulaChanged(FormulaChangeType.Binary);
                            mMonitorBinaryChange = false;
                        }
                    }
                }

                // No column edge moves for this range, so only relative column edges are
                // compensated for a moving base, each by +mColOffset.
                if (!mBaseShiftable || !mShiftBase || mColOffset == 0 || (rr.StartColumn == 0 && rr.EndColumn == mMaxColIndex))
                {
                    return false;
                }

                if (rr.AbsoluteStartColumn)
                {
                    if (rr.AbsoluteEndColumn)
                    {
                        return false;
                    }

                    mVisitor.Jump(-mVisitor.RangeDataSize);
                    mVisitor.ShiftRangeB(0, 0, 0, mColOffset);
                    if (mMonitorBinaryChange)
                    {
                        OnFormulaChanged(FormulaChangeType.Binary);
                        mMonitorBinaryChange = false;
                    }

                    return false;
                }

                if (rr.AbsoluteEndColumn)
                {
                    mVisitor.Jump(-mVisitor.RangeDataSize);
                    mVisitor.ShiftRangeB(0, mColOffset, 0, 0);
                    if (mMonitorBinaryChange)
                    {
                        OnFormulaChanged(FormulaChangeType.Binary);
                        mMonitorBinaryChange = false;
                    }

                    return false;
                }

                mVisitor.Jump(-mVisitor.RangeDataSize);
                mVisitor.ShiftRangeB(0, mColOffset, 0, mColOffset);
                if (mMonitorBinaryChange)
                {
                    OnFormulaChanged(FormulaChangeType.Binary);
                    mMonitorBinaryChange = false;
                }
            }
            return false;
        }

        // Start row outside the block. When the end row is inside and the block covers both column
        // edges, the end row's target moves: an absolute end is clamped and rewritten, and a
        // relative end is handled as in the other branches. Otherwise a moving base passes
        // +mRowOffset to a relative end row.
        if (mRowOffset != 0 && (rr.StartRow != 0 || rr.EndRow != mMaxRowIndex))
        {
            if (mShiftArea.ContainsRow(rr.EndRow) && mShiftArea.StartColumn <= rr.StartColumn && mShiftArea.EndColumn >= rr.EndColumn)
            {
                if (rr.AbsoluteEndRow)
                {
                    int newLast9 = rr.EndRow + mRowOffset;
                    if (newLast9 < 0)
                    {
                        newLast9 = 0;
                    }
                    else if (newLast9 > mMaxRowIndex)
                    {
                        newLast9 = mMaxRowIndex;
                    }

                    if (newLast9 != rr.EndRow)
                    {
                        mVisitor.Jump(-mVisitor.RangeDataSize);
                        mVisitor.UpdateRangeA(-1, -1, newLast9, -1);
                        if (mMonitorExpressionChange || mMonitorBinaryChange)
                        {
                            OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                            mMonitorExpressionChange = false;
                            mMonitorBinaryChange = false;
                        }
                    }
                }
                else if (mBaseShiftable)
                {
                    int newLast10 = rr.EndRow + mRowOffset;
                    if (!mShiftBase)
                    {
                        mVisitor.Jump(-mVisitor.RangeDataSize);
                        mVisitor.ShiftRangeB(0, 0, (newLast10 > mMaxRowIndex) ? (rr.EndRow - mMaxRowIndex) : (-mRowOffset), 0);
                        if (mMonitorExpressionChange || mMonitorBinaryChange)
                        {
                            OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                            mMonitorExpressionChange = false;
                            mMonitorBinaryChange = false;
                        }
                    }
                    else if (newLast10 > mMaxRowIndex)
                    {
                        mVisitor.Jump(-mVisitor.RangeDataSize);
                        mVisitor.ShiftRangeB(0, 0, newLast10 - mMaxRowIndex, 0);
                        if (mMonitorExpressionChange || mMonitorBinaryChange)
                        {
                            OnFormulaChanged(FormulaChangeType.Expression | FormulaChangeType.Binary);
                            mMonitorExpressionChange = false;
                            mMonitorBinaryChange = false;
                        }
                    }
                    else if (mMonitorExpressionChange)
                    {
                        OnFormulaChanged(FormulaChangeType.Expression);
                        mMonitorExpressionChange = false;
                    }
                }
            }
            else if (mBaseShiftable && mShiftBase && !rr.AbsoluteEndRow)
            {
                mVisitor.Jump(-mVisitor.RangeDataSize);
                mVisitor.ShiftRangeB(0, 0, mRowOffset, 0);
                if (mMonitorBinaryChange)
                {
                    OnFormulaChanged(FormulaChangeType.Binary);
                    mMonitorBinaryChange = false;
                }
            }

            // The start row's target never moves in this branch, so a moving base passes
            // mRowOffset to it when it is relative.
            if (mBaseShiftable && mShiftBase && !rr.AbsoluteStartRow)
            {
                mVisitor.Jump(-mVisitor.RangeDataSize);
                mVisitor.ShiftRangeB(mRowOffset, 0, 0, 0);
                if (mMonitorBinaryChange)
                {
                    OnFormulaChanged(FormulaChangeType.Binary);
                    mMonitorBinaryChange = false;
                }
            }
        }

        // With the start row outside the block no column edge moves. A moving base passes
        // +mColOffset to each relative column edge, in one call when both edges are relative.
        if (mBaseShiftable && mShiftBase && mColOffset != 0 && (rr.StartColumn != 0 || rr.EndColumn != mMaxColIndex))
        {
            if (rr.AbsoluteStartColumn)
            {
                if (rr.AbsoluteEndColumn)
                {
                    return false;
                }

                mVisitor.Jump(-mVisitor.RangeDataSize);
                mVisitor.ShiftRangeB(0, 0, 0, mColOffset);
                if (mMonitorBinaryChange)
                {
                    OnFormulaChanged(FormulaChangeType.Binary);
                    mMonitorBinaryChange = false;
                }

                return false;
            }

            if (rr.AbsoluteEndColumn)
            {
                mVisitor.Jump(-mVisitor.RangeDataSize);
                mVisitor.ShiftRangeB(0, mColOffset, 0, 0);
                if (mMonitorBinaryChange)
                {
                    OnFormulaChanged(FormulaChangeType.Binary);
                    mMonitorBinaryChange = false;
                }

                return false;
            }

            mVisitor.Jump(-mVisitor.RangeDataSize);
            mVisitor.ShiftRangeB(0, mColOffset, 0, mColOffset);
            if (mMonitorBinaryChange)
            {
                OnFormulaChanged(FormulaChangeType.Binary);
                mMonitorBinaryChange = false;
            }
        }
        return false;
    }
}
