/*
 * Rewrites the reference tokens of formulas when a cell area on a source worksheet is moved by a
 * row and column offset. The move can stay within that sheet or go to a destination sheet, which
 * may belong to another workbook. SetWorksheet and ApplyRecord must run before EnableTracking,
 * because they set isSourceSheet and isAreaBased, which EnableTracking combines into isInsideArea
 * for the formula being parsed. Each formula starts in a scanning pass in which the On* handlers
 * patch row, column and sheet fields directly in the reader's buffer. When a token has to become a
 * sheet-qualified reference, BeginRewrite ends the scan, and from that token on the handlers push
 * tokens through PushRange and PushWrapped.
 */
using System.Collections;

using Aspose.Cells;

internal sealed class CellNavigationHandler : StackFormulaParser {
    /// <summary>
    /// isCrossSheet is fixed here. When source and dest are the same sheet, moved references are
    /// patched in place. Otherwise references that cross the edge of movedArea are replaced by
    /// references naming a sheet.
    /// </summary>
    internal CellNavigationHandler(FormulaTokenReader reader, FormulaParser3 parser, Worksheet source, Worksheet dest, CellArea area, int rowOffset, int columnOffset) : base(reader, parser) {
        sourceSheet = source;
        destSheet = dest;
        isCrossSheet = source != dest;
        movedArea = area;
        this.rowOffset = rowOffset;
        this.columnOffset = columnOffset;
    }

    internal override string DescribeParser {
        get {
            return StringTable.GetString(-301440120);
        }
    }

    /// <summary>
    /// Must be called for each sheet before EnableTracking, since isSourceSheet gates OnExp, OnTbl,
    /// OnRef, OnArea, OnRefN and OnAreaN. On any other sheet, only On3dRef and OnArea3d do their
    /// own rewriting.
    /// </summary>
    public override bool SetWorksheet(Worksheet c) {
        isSourceSheet = sourceSheet == c;
        return base.SetWorksheet(c);
    }

    /// <summary>
    /// Selects the context kind for the record about to be parsed and notes whether that kind
    /// belongs to a cell area. Only CellArea, FormatCondition and Validation count as area-based,
    /// and EnableTracking needs that before it can treat a formula as moving with the area. Any
    /// other kind returns false and leaves isAreaBased as it was.
    /// </summary>
    public override bool ApplyRecord(ActionKind c) {
        switch (c) {
            case ActionKind.CellArea:
                Context.SetCellArea();
                isAreaBased = true;
                break;
            case ActionKind.DefinedName:
                Context.SetDefinedName();
                isAreaBased = false;
                break;
            case ActionKind.Chart:
                Context.SetChart();
                isAreaBased = false;
                break;
            case ActionKind.Shape:
                Context.SetShape();
                isAreaBased = false;
                break;
            case ActionKind.FormatCondition:
                Context.SetFormatCondition();
                isAreaBased = true;
                break;
            case ActionKind.Validation:
                Context.SetValidation();
                isAreaBased = true;
                break;
            case ActionKind.PivotCache:
                Context.SetPivotCache();
                isAreaBased = false;
                break;
            case ActionKind.PivotTable:
                Context.SetPivotTable();
                isAreaBased = false;
                break;
            case ActionKind.TableField:
                Context.SetTableField();
                isAreaBased = false;
                break;
            case ActionKind.ListColumn:
                Context.SetListColumn();
                isAreaBased = false;
                break;
            case ActionKind.Sparkline:
                Context.SetSparkline();
                isAreaBased = false;
                break;
            case ActionKind.SparklineGroup:
                Context.SetSparklineGroup();
                isAreaBased = false;
                break;
            case ActionKind.ConnectionParameter:
                Context.SetConnectionParameter();
                isAreaBased = false;
                break;
            default:
                return false;
        }
        return true;
    }

    /// <summary>
    /// isInsideArea is true only when the move crosses sheets, the current sheet is the source, the
    /// record is area-based and the formula's own cell lies in movedArea, so that the formula
    /// itself travels. Example: movedArea rows 0-9, columns 0-2 and a context cell at row 4, column
    /// 1 give true in a cross-sheet move, and false within one sheet.
    /// </summary>
    protected override bool EnableTracking(int c, int e) {
        isInsideArea = isCrossSheet && isSourceSheet && isAreaBased && movedArea.Contains(Context.Row, (int)Context.Column);
        isScanning = true;
        IsTracking = false;
        rewriteStart = -1;
        return true;
    }

    /// <summary>
    /// Ends the scanning pass at the first token whose replacement must go through PushWrapped. In
    /// the later non-scanning pass, each handler sends tokens positioned before rewriteStart to the
    /// base handler, and only tokens from rewriteStart on are pushed by this class. RestoreRange is
    /// called as the switch is made.
    /// </summary>
    private void BeginRewrite(int c) {
        isScanning = false;
        IsTracking = true;
        rewriteStart = c;
        RestoreRange();
    }

    /// <summary>
    /// On the source sheet the cell position carried by this token is moved by ShiftSharedReference
    /// and the token is not passed to the base handler.
    /// </summary>
    public override bool OnExp() {
        if (isSourceSheet) {
            ShiftSharedReference();
            return true;
        }
        return base.OnExp();
    }

    public override bool OnTbl() {
        if (isSourceSheet) {
            ShiftSharedReference();
            return true;
        }
        return base.OnTbl();
    }

    /// <summary>
    /// Handles a reference read straight from the buffer. There are three outcomes. A cell in
    /// movedArea, seen from a formula that stays, is either requalified to the destination sheet
    /// (cross-sheet) or shifted in place. A cell outside movedArea, seen from a formula that moves,
    /// is requalified to the source sheet. Anything else is left as read.
    /// </summary>
    public override bool OnRef() {
        // Off the source sheet, and for tokens before rewriteStart in the rewriting pass, the base
        // handler processes the token unchanged.
        if (!isSourceSheet || (!isScanning && Reader.GetTokenPos() < rewriteStart)) {
            return base.OnRef();
        }
        int num = Reader.GetTokenPos();
        CellRange range = Reader.ReadReference();
        // Only the first cell is tested, so the reference moves whenever that cell lies in
        // movedArea.
        if (movedArea.Contains(range.GetFirstRow(), range.GetFirstColumn())) {
            if (!isInsideArea) {
                if (isCrossSheet) {
                    // Requalifying changes the token through PushWrapped, which only the rewriting
                    // pass does. The first such token seen while scanning therefore calls
                    // BeginRewrite with its position, and the rewriting pass handles it from
                    // there.
                    if (isScanning) {
                        BeginRewrite(num);
                        return false;
                    }
                    if (destSheetRef < 0) {
                        ResolveDestSheetRef();
                    }
                    // The pushed token takes the original first byte plus 22 and a reference
                    // relocated to destSheetRef with both offsets added. For example, row 3,
                    // column 1 with offsets 10 and 0 becomes row 13, column 1.
                    PushWrapped((byte)(Reader.GetBuffer()[num] + 22), CellRefFactory.CreateFromReference(range.Relocate(destSheetRef, range.GetFirstRow() + rowOffset, range.GetFirstColumn() + columnOffset)));
                    return false;
                }
                // Same-sheet move. If a shifted edge would leave the sheet, the token's first byte
                // is raised by 6 instead of shifting it. Otherwise row and column are overwritten
                // in place, with -1 telling AdvanceBy to keep a coordinate whose offset is zero.
                if (IsOutOfBounds(range)) {
                    Reader.GetBuffer()[num] = (byte)(Reader.GetBuffer()[num] + 6);
                } else {
                    Reader.SetTokenPos(num + 1);
                    Reader.AdvanceBy((rowOffset != 0) ? (range.GetFirstRow() + rowOffset) : -1, (columnOffset != 0) ? (range.GetFirstColumn() + columnOffset) : -1);
                }
            }
        } else if (isInsideArea) {
            // The formula moves to the destination sheet but this cell stays behind. The token is
            // therefore requalified with the source sheet's index while keeping its coordinates.
            if (isScanning) {
                BeginRewrite(num);
                return false;
            }
            if (sourceSheetRef < 0) {
                ResolveSourceSheetRef();
            }
            PushWrapped((byte)(Reader.GetBuffer()[num] + 22), CellRefFactory.CreateFromReference(range.WithSheet(sourceSheetRef)));
            return false;
        }
        // The scanning pass only edits the buffer; tokens are pushed only in the rewriting pass.
        if (!isScanning) {
            PushRange(num);
        }
        return false;
    }

    /// <summary>
    /// Area form of OnRef. An area moves only when all four of its edges lie inside movedArea. An
    /// area that only partly overlaps movedArea is trimmed instead.
    /// </summary>
    public override bool OnArea() {
        if (!isSourceSheet || (!isScanning && Reader.GetTokenPos() < rewriteStart)) {
            return base.OnArea();
        }
        int num = Reader.GetTokenPos();
        CellRange value = Reader.ReadArea3D();
        if (movedArea.ContainsRow(value.GetFirstRow()) && movedArea.ContainsRow(value.GetLastRow()) && movedArea.ContainsColumn(value.GetFirstColumn()) && movedArea.ContainsColumn(value.GetLastColumn())) {
            if (!isInsideArea) {
                if (isCrossSheet) {
                    if (isScanning) {
                        BeginRewrite(num);
                        return false;
                    }
                    if (destSheetRef < 0) {
                        ResolveDestSheetRef();
                    }
                    PushWrapped((byte)(Reader.GetBuffer()[num] + 22), CellRefFactory.CreateFromReference(value.Relocate(destSheetRef, value.GetFirstRow() + rowOffset, value.GetFirstColumn() + columnOffset, value.GetLastRow() + rowOffset, value.GetLastColumn() + columnOffset)));
                    return false;
                }
                if (IsOutOfBounds(value)) {
                    Reader.GetBuffer()[num] = (byte)(Reader.GetBuffer()[num] + 6);
                } else {
                    Reader.SetTokenPos(num + 1);
                    Reader.WriteArea((rowOffset != 0) ? (value.GetFirstRow() + rowOffset) : -1, (columnOffset != 0) ? (value.GetFirstColumn() + columnOffset) : -1, (rowOffset != 0) ? (value.GetLastRow() + rowOffset) : -1, (columnOffset != 0) ? (value.GetLastColumn() + columnOffset) : -1);
                }
            }
        } else {
            // Partial overlap. A formula that moves keeps only the part of the area that overlaps
            // movedArea, written with unshifted coordinates. A formula that stays gets its area
            // rewritten only when SubtractArea returns exactly one rectangle. Example: column 0,
            // rows 0-9 against movedArea rows 5-9, columns 0-2 overlaps in rows 5-9 of column 0.
            CellArea range = value.ToCellArea();
            CellArea range2 = movedArea.Intersect(range);
            if (!range2.IsEmpty()) {
                if (isInsideArea) {
                    Reader.SetTokenPos(num + 1);
                    Reader.WriteArea(range2.StartRow, range2.StartColumn, range2.EndRow, range2.EndColumn);
                    if (!isScanning) {
                        PushRange(num);
                    }
                    return false;
                }
                ArrayList array = CellAreaOps.SubtractArea(range, range2);
                if (array.Count == 1) {
                    CellArea range3 = (CellArea)array[0];
                    Reader.SetTokenPos(num + 1);
                    Reader.WriteArea(range3.StartRow, range3.StartColumn, range3.EndRow, range3.EndColumn);
                    if (!isScanning) {
                        PushRange(num);
                    }
                    return false;
                }
            }
            // A moving formula reaches this point only when its area does not overlap movedArea at
            // all. It then requalifies the whole area to the source sheet.
            if (isInsideArea) {
                if (isScanning) {
                    BeginRewrite(num);
                    return false;
                }
                if (sourceSheetRef < 0) {
                    ResolveSourceSheetRef();
                }
                PushWrapped((byte)(Reader.GetBuffer()[num] + 22), CellRefFactory.CreateFromReference(value.WithSheet(sourceSheetRef)));
                return false;
            }
        }
        if (!isScanning) {
            PushRange(num);
        }
        return false;
    }

    /// <summary>
    /// Same decisions as OnRef, for a reference resolved against the current cell (Context.Row,
    /// Context.Column). The wrapped form uses the first byte plus 14, and the out-of-bounds marker
    /// lowers the byte by 2. In-place shifts go through ShiftRelativeRef, so relative and absolute
    /// parts are treated separately.
    /// </summary>
    public override bool OnRefN() {
        if (!isSourceSheet || (!isScanning && Reader.GetTokenPos() < rewriteStart)) {
            return base.OnRefN();
        }
        int num = Reader.GetTokenPos();
        CellRange range = Reader.CreateRange(Context.Row, (int)Context.Column);
        if (movedArea.Contains(range.GetFirstRow(), range.GetFirstColumn())) {
            if (!isInsideArea) {
                if (isCrossSheet) {
                    if (isScanning) {
                        BeginRewrite(num);
                        return false;
                    }
                    if (destSheetRef < 0) {
                        ResolveDestSheetRef();
                    }
                    PushWrapped((byte)(Reader.GetBuffer()[num] + 14), CellRefFactory.CreateFromReference(range.Relocate(destSheetRef, range.GetFirstRow() + rowOffset, range.GetFirstColumn() + columnOffset)));
                    return false;
                }
                if (IsOutOfBounds(range)) {
                    Reader.GetBuffer()[num] = (byte)(Reader.GetBuffer()[num] - 2);
                } else {
                    Reader.SetTokenPos(num + 1);
                    ShiftRelativeRef(num + 1, range);
                }
            }
        } else if (isInsideArea) {
            if (isScanning) {
                BeginRewrite(num);
                return false;
            }
            if (sourceSheetRef < 0) {
                ResolveSourceSheetRef();
            }
            // Unlike in OnRef, the source-sheet reference here is built with both offsets added to
            // the resolved coordinates.
            PushWrapped((byte)(Reader.GetBuffer()[num] + 14), CellRefFactory.CreateFromReference(range.Relocate(sourceSheetRef, range.GetFirstRow() + rowOffset, range.GetFirstColumn() + columnOffset)));
            return false;
        }
        if (!isScanning) {
            PushRange(num);
        }
        return false;
    }

    /// <summary>
    /// Area form of OnRefN. Partial overlaps are never trimmed here. A moving formula whose area
    /// overlaps movedArea keeps the token unchanged. A moving formula whose area has no overlap
    /// requalifies it to the source sheet with the offsets added.
    /// </summary>
    public override bool OnAreaN() {
        if (!isSourceSheet || (!isScanning && Reader.GetTokenPos() < rewriteStart)) {
            return base.OnAreaN();
        }
        int num = Reader.GetTokenPos();
        CellRange range = Reader.SetRange(Context.Row, (int)Context.Column);
        if (movedArea.ContainsRow(range.GetFirstRow()) && movedArea.ContainsRow(range.GetLastRow()) && movedArea.ContainsColumn(range.GetFirstColumn()) && movedArea.ContainsColumn(range.GetLastColumn())) {
            if (!isInsideArea) {
                if (isCrossSheet) {
                    if (isScanning) {
                        BeginRewrite(num);
                        return false;
                    }
                    if (destSheetRef < 0) {
                        ResolveDestSheetRef();
                    }
                    PushWrapped((byte)(Reader.GetBuffer()[num] + 14), CellRefFactory.CreateFromReference(range.Relocate(destSheetRef, range.GetFirstRow() + rowOffset, range.GetFirstColumn() + columnOffset, range.GetLastRow() + rowOffset, range.GetLastColumn() + columnOffset)));
                    return false;
                }
                if (IsOutOfBounds(range)) {
                    Reader.GetBuffer()[num] = (byte)(Reader.GetBuffer()[num] - 2);
                } else {
                    // ShiftRelativeArea sets the position itself, starting at the fields after the
                    // token byte.
                    ShiftRelativeArea(num + 1, range);
                }
            }
        } else {
            CellArea area = CellArea.CreateCellArea(range.GetFirstRow(), range.GetFirstColumn(), range.GetLastRow(), range.GetLastColumn());
            CellArea overlap = movedArea.Intersect(area);
            if (isInsideArea && !overlap.IsEmpty()) {
                if (!isScanning) {
                    PushRange(num);
                }
                return false;
            }
            if (isInsideArea) {
                if (isScanning) {
                    BeginRewrite(num);
                    return false;
                }
                if (sourceSheetRef < 0) {
                    ResolveSourceSheetRef();
                }
                PushWrapped((byte)(Reader.GetBuffer()[num] + 14), CellRefFactory.CreateFromReference(range.Relocate(sourceSheetRef, range.GetFirstRow() + rowOffset, range.GetFirstColumn() + columnOffset, range.GetLastRow() + rowOffset, range.GetLastColumn() + columnOffset)));
                return false;
            }
        }
        if (!isScanning) {
            PushRange(num);
        }
        return false;
    }

    /// <summary>
    /// Runs on every sheet, not only the source. A reference whose sheet index equals
    /// sourceSheetRef, or whose sheet resolves to the source sheet, is moved if its first cell lies
    /// in movedArea. It gets destSheetRef written as a 16-bit value right after the token byte, and
    /// then its coordinates, three bytes after the token, are shifted.
    /// </summary>
    public override bool On3dRef() {
        if (!isScanning && Reader.GetTokenPos() < rewriteStart) {
            return base.On3dRef();
        }
        // ResolveDestSheetRef also fills sourceSheetRef, so the sheet comparison below never sees
        // an unresolved -1.
        if (destSheetRef < 0) {
            ResolveDestSheetRef();
        }
        int num = Reader.GetTokenPos();
        CellRange range = Reader.CreateRangeFrom((EvalContext2)Context);
        if (range.GetSheetIndex() == sourceSheetRef || range.ResolveSheet((EvalContext2)Context).Matches(sourceSheet)) {
            if (movedArea.Contains(range.GetFirstRow(), range.GetFirstColumn())) {
                if (destSheetRef < 0) {
                    ResolveDestSheetRef();
                }
                ValueConverter.WriteInt16(Reader.GetBuffer(), num + 1, (short)destSheetRef);
                // Context.IsRelative selects the relative encoding, whose parts ShiftRelativeRef
                // shifts one by one.
                if (Context.IsRelative) {
                    ShiftRelativeRef(num + 3, range);
                } else {
                    Reader.SetTokenPos(num + 3);
                    Reader.AdvanceBy((rowOffset != 0) ? (range.GetFirstRow() + rowOffset) : -1, (columnOffset != 0) ? (range.GetFirstColumn() + columnOffset) : -1);
                }
            }
        }
        if (!isScanning) {
            PushRange(num);
        }
        return false;
    }

    /// <summary>
    /// Area form of On3dRef. If the formula itself moves into another workbook, the area is left
    /// unchanged. A partly overlapping area keeps its sheet and is trimmed to the one rectangle
    /// left by SubtractArea, when there is exactly one.
    /// </summary>
    public override bool OnArea3d() {
        if (!isScanning && Reader.GetTokenPos() < rewriteStart) {
            return base.OnArea3d();
        }
        if (destSheetRef < 0) {
            ResolveDestSheetRef();
        }
        int num = Reader.GetTokenPos();
        CellRange range = Reader.SetRangeFrom((EvalContext2)Context);
        if (range.GetSheetIndex() == sourceSheetRef || range.ResolveSheet((EvalContext2)Context).Matches(sourceSheet)) {
            if (movedArea.ContainsRow(range.GetFirstRow()) && movedArea.ContainsRow(range.GetLastRow()) && movedArea.ContainsColumn(range.GetFirstColumn()) && movedArea.ContainsColumn(range.GetLastColumn())) {
                if (isInsideArea && sourceSheet.Workbook != destSheet.Workbook) {
                    if (!isScanning) {
                        PushRange(num);
                    }
                    return false;
                }
                ValueConverter.WriteInt16(Reader.GetBuffer(), num + 1, (short)destSheetRef);
                if (Context.IsRelative) {
                    ShiftRelativeArea(num + 3, range);
                } else {
                    Reader.SetTokenPos(num + 3);
                    Reader.WriteArea((rowOffset != 0) ? (range.GetFirstRow() + rowOffset) : -1, (columnOffset != 0) ? (range.GetFirstColumn() + columnOffset) : -1, (rowOffset != 0) ? (range.GetLastRow() + rowOffset) : -1, (columnOffset != 0) ? (range.GetLastColumn() + columnOffset) : -1);
                }
            } else {
                CellArea area = CellArea.CreateCellArea(range.GetFirstRow(), range.GetFirstColumn(), range.GetLastRow(), range.GetLastColumn());
                CellArea overlap = movedArea.Intersect(area);
                if (!overlap.IsEmpty()) {
                    ArrayList array = CellAreaOps.SubtractArea(area, overlap);
                    if (array.Count == 1) {
                        CellArea rest = (CellArea)array[0];
                        Reader.SetTokenPos(num + 3);
                        Reader.WriteArea(rest.StartRow, rest.StartColumn, rest.EndRow, rest.EndColumn);
                    }
                }
            }
        }
        if (!isScanning) {
            PushRange(num);
        }
        return false;
    }

    /// <summary>
    /// Reads the two values stored after the token byte through ReadCount and ReadFlags and uses
    /// them as row and column. If that cell lies in movedArea and the formula is not itself moving,
    /// the shifted values are written back. The token is pushed in the rewriting pass in every
    /// case.
    /// </summary>
    private void ShiftSharedReference() {
        int position = Reader.GetTokenPos();
        Reader.AdvanceTokenBy(1);
        int row = Reader.ReadCount();
        int column = Reader.ReadFlags();
        if (movedArea.Contains(row, column) && !isInsideArea) {
            Reader.SetTokenPos(position + 1);
            Reader.AdvanceBy((rowOffset != 0) ? (row + rowOffset) : -1, (columnOffset != 0) ? (column + columnOffset) : -1);
        }
        if (!isScanning) {
            PushRange(position);
        }
    }

    /// <summary>
    /// Checks one direction per axis, chosen by the sign of the offset. A positive offset compares
    /// the shifted last row or column with the value returned by Reader.ReadInt16 or
    /// Reader.ReadInt32 as an upper limit. A zero or negative offset checks the shifted first row
    /// or column against 0. Example: rowOffset -3 and first row 1 give -2, so this returns true.
    /// </summary>
    private bool IsOutOfBounds(CellRange range) {
        if (rowOffset > 0) {
            if (range.GetLastRow() + rowOffset > Reader.ReadInt16()) {
                return true;
            }
        } else if (range.GetFirstRow() + rowOffset < 0) {
            return true;
        }
        if (columnOffset > 0) {
            return range.GetLastColumn() + columnOffset > Reader.ReadInt32();
        }
        return range.GetFirstColumn() + columnOffset < 0;
    }

    /// <summary>
    /// Caches the index that AddSheetReference returns for the source sheet within its own
    /// workbook. A value of -1 in sourceSheetRef means this has not run yet.
    /// </summary>
    private void ResolveSourceSheetRef() {
        sourceSheetRef = sourceSheet.Sheets.GetExternalSheets().AddSheetReference(sourceSheet.Sheets.GetOwnBookIndex(), sourceSheet.Index, sourceSheet.Index, true);
    }

    /// <summary>
    /// Always ensures sourceSheetRef is set too. If the destination is in another workbook, the
    /// index comes from a CopyOptions built for a sheet copy between destSheet and sourceSheet.
    /// Within one workbook it is a reference to the destination sheet added to that workbook's
    /// external-sheet list.
    /// </summary>
    private void ResolveDestSheetRef() {
        if (sourceSheet.Workbook != destSheet.Workbook) {
            if (sourceSheetRef < 0) {
                ResolveSourceSheetRef();
            }
            CopyOptions copyOptions = new CopyOptions(CopyMode.Sheet, destSheet, sourceSheet, (Range)null);
            destSheetRef = copyOptions.GetSourceSheetIndex();
            return;
        }
        if (sourceSheetRef < 0) {
            ResolveSourceSheetRef();
        }
        destSheetRef = destSheet.Sheets.GetExternalSheets().AddSheetReference(destSheet.Sheets.GetOwnBookIndex(), destSheet.Index, destSheet.Index, true);
    }

    /// <summary>
    /// Shifts a single-cell reference whose coordinate fields start at position c. An absolute row
    /// or column is overwritten with its shifted value through AdvanceBy, with -1 for the part left
    /// alone. A relative part is changed through AddOffset with the negated offset. Example:
    /// offsets 2 and 3, absolute row 5 and a relative column write row 7, then apply AddOffset(0,
    /// -3). An axis whose offset is zero is not touched.
    /// </summary>
    private void ShiftRelativeRef(int c, CellRange e) {
        if (rowOffset != 0) {
            Reader.SetTokenPos(c);
            if (e.IsFirstRowAbsolute()) {
                Reader.AdvanceBy(e.GetFirstRow() + rowOffset, (columnOffset != 0 && e.IsFirstColumnAbsolute()) ? (e.GetFirstColumn() + columnOffset) : -1);
                if (columnOffset != 0 && !e.IsFirstColumnAbsolute()) {
                    // Reset to c so AddOffset starts at the same fields that AdvanceBy has just
                    // written.
                    Reader.SetTokenPos(c);
                    Reader.AddOffset(0, -columnOffset);
                }
                return;
            }
            if (columnOffset != 0) {
                if (e.IsFirstColumnAbsolute()) {
                    Reader.AddOffset(-rowOffset, 0);
                    Reader.SetTokenPos(c);
                    Reader.AdvanceBy(-1, e.GetFirstColumn() + columnOffset);
                    return;
                }
                Reader.AddOffset(-rowOffset, -columnOffset);
                return;
            }
            Reader.AddOffset(-rowOffset, 0);
            return;
        }
        else if (columnOffset != 0) {
            Reader.SetTokenPos(c);
            if (e.IsFirstColumnAbsolute()) {
                Reader.AdvanceBy(-1, e.GetFirstColumn() + columnOffset);
                return;
            }
            Reader.AddOffset(0, -columnOffset);
        }
    }

    /// <summary>
    /// Area version of ShiftRelativeRef, branching on the absolute flags of the first row, last
    /// row, first column and last column. Absolute parts get their shifted values in one WriteArea
    /// call, with -1 in the slots it must leave. After resetting to c, relative parts are changed
    /// by SetArea, which takes the negated offset in their slot and 0 elsewhere, in the order first
    /// row, first column, last row, last column.
    /// </summary>
    private void ShiftRelativeArea(int c, CellRange e) {
        if (rowOffset != 0) {
            Reader.SetTokenPos(c);
            if (e.IsFirstRowAbsolute()) {
                if (e.IsLastRowAbsolute()) {
                    if (columnOffset == 0) {
                        Reader.WriteArea(e.GetFirstRow() + rowOffset, -1, e.GetLastRow() + rowOffset, -1);
                        return;
                    }
                    if (e.IsFirstColumnAbsolute()) {
                        if (e.IsLastColumnAbsolute()) {
                            Reader.WriteArea(e.GetFirstRow() + rowOffset, e.GetFirstColumn() + columnOffset, e.GetLastRow() + rowOffset, e.GetLastColumn() + columnOffset);
                            return;
                        }
                        Reader.WriteArea(e.GetFirstRow() + rowOffset, e.GetFirstColumn() + columnOffset, e.GetLastRow() + rowOffset, -1);
                        Reader.SetTokenPos(c);
                        Reader.SetArea(0, 0, 0, -columnOffset);
                        return;
                    } else {
                        if (e.IsLastColumnAbsolute()) {
                            Reader.WriteArea(e.GetFirstRow() + rowOffset, -1, e.GetLastRow() + rowOffset, e.GetLastColumn() + columnOffset);
                            Reader.SetTokenPos(c);
                            Reader.SetArea(0, -columnOffset, 0, 0);
                            return;
                        }
                        Reader.WriteArea(e.GetFirstRow() + rowOffset, -1, e.GetLastRow() + rowOffset, -1);
                        Reader.SetTokenPos(c);
                        Reader.SubtractOffset(0, -columnOffset);
                        return;
                    }
                } else if (columnOffset == 0) {
                    // Example: rowOffset 2, columnOffset 0, an absolute first row 4 and a relative
                    // last row give WriteArea(6, -1, -1, -1) and then SetArea(0, 0, -2, 0).
                    Reader.WriteArea(e.GetFirstRow() + rowOffset, -1, -1, -1);
                    Reader.SetTokenPos(c);
                    Reader.SetArea(0, 0, -rowOffset, 0);
                    return;
                } else if (e.IsFirstColumnAbsolute()) {
                    if (e.IsLastColumnAbsolute()) {
                        Reader.WriteArea(e.GetFirstRow() + rowOffset, e.GetFirstColumn() + columnOffset, -1, e.GetLastColumn() + columnOffset);
                        Reader.SetTokenPos(c);
                        Reader.SetArea(0, 0, -rowOffset, 0);
                        return;
                    }
                    Reader.WriteArea(e.GetFirstRow() + rowOffset, e.GetFirstColumn() + columnOffset, -1, -1);
                    Reader.SetTokenPos(c);
                    Reader.SetArea(0, 0, -rowOffset, -columnOffset);
                    return;
                } else {
                    if (e.IsLastColumnAbsolute()) {
                        Reader.WriteArea(e.GetFirstRow() + rowOffset, -1, -1, e.GetLastColumn() + columnOffset);
                        Reader.SetTokenPos(c);
                        Reader.SetArea(0, -columnOffset, -rowOffset, 0);
                        return;
                    }
                    Reader.WriteArea(e.GetFirstRow() + rowOffset, -1, -1, -1);
                    Reader.SetTokenPos(c);
                    Reader.SetArea(0, -columnOffset, -rowOffset, -columnOffset);
                    return;
                }
            } else if (e.IsLastRowAbsolute()) {
                if (columnOffset == 0) {
                    Reader.WriteArea(-1, -1, e.GetLastRow() + rowOffset, -1);
                    Reader.SetTokenPos(c);
                    Reader.SetArea(-rowOffset, 0, 0, 0);
                    return;
                }
                if (e.IsFirstColumnAbsolute()) {
                    if (e.IsLastColumnAbsolute()) {
                        Reader.WriteArea(-1, e.GetFirstColumn() + columnOffset, e.GetLastRow() + rowOffset, e.GetLastColumn() + columnOffset);
                        Reader.SetTokenPos(c);
                        Reader.SetArea(-rowOffset, 0, 0, 0);
                        return;
                    }
                    Reader.WriteArea(-1, e.GetFirstColumn() + columnOffset, e.GetLastRow() + rowOffset, -1);
                    Reader.SetTokenPos(c);
                    Reader.SetArea(-rowOffset, 0, 0, -columnOffset);
                    return;
                } else {
                    if (e.IsLastColumnAbsolute()) {
                        Reader.WriteArea(-1, -1, e.GetLastRow() + rowOffset, e.GetLastColumn() + columnOffset);
                        Reader.SetTokenPos(c);
                        Reader.SetArea(-rowOffset, -columnOffset, 0, 0);
                        return;
                    }
                    Reader.WriteArea(-1, -1, e.GetLastRow() + rowOffset, -1);
                    Reader.SetTokenPos(c);
                    Reader.SetArea(-rowOffset, -columnOffset, 0, -columnOffset);
                    return;
                }
            } else if (columnOffset == 0) {
                // Both rows are relative and there is no column offset, so no WriteArea is needed.
                // SubtractOffset applies one row change and one column change to both ends of the
                // area, starting from the position already set to c.
                Reader.SubtractOffset(-rowOffset, 0);
                return;
            } else if (e.IsFirstColumnAbsolute()) {
                if (e.IsLastColumnAbsolute()) {
                    Reader.WriteArea(-1, e.GetFirstColumn() + columnOffset, -1, e.GetLastColumn() + columnOffset);
                    Reader.SetTokenPos(c);
                    Reader.SubtractOffset(-rowOffset, 0);
                    return;
                }
                Reader.WriteArea(-1, e.GetFirstColumn() + columnOffset, -1, -1);
                Reader.SetTokenPos(c);
                Reader.SetArea(-rowOffset, 0, -rowOffset, -columnOffset);
                return;
            } else {
                if (e.IsLastColumnAbsolute()) {
                    Reader.WriteArea(-1, -1, -1, e.GetLastColumn() + columnOffset);
                    Reader.SetTokenPos(c);
                    Reader.SetArea(-rowOffset, -columnOffset, -rowOffset, 0);
                    return;
                }
                Reader.SubtractOffset(-rowOffset, -columnOffset);
                return;
            }
        } else {
            // With neither offset set, the token is left exactly as read.
            if (columnOffset == 0) {
                return;
            }
            Reader.SetTokenPos(c);
            if (e.IsFirstColumnAbsolute()) {
                if (e.IsLastColumnAbsolute()) {
                    Reader.WriteArea(-1, e.GetFirstColumn() + columnOffset, -1, e.GetLastColumn() + columnOffset);
                    return;
                }
                Reader.WriteArea(-1, e.GetFirstColumn() + columnOffset, -1, -1);
                Reader.SetTokenPos(c);
                Reader.SetArea(0, 0, 0, -columnOffset);
                return;
            } else {
                if (e.IsLastColumnAbsolute()) {
                    Reader.WriteArea(-1, -1, -1, e.GetLastColumn() + columnOffset);
                    Reader.SetTokenPos(c);
                    Reader.SetArea(0, -columnOffset, 0, 0);
                    return;
                }
                Reader.SubtractOffset(0, -columnOffset);
                return;
            }
        }
    }

    [FieldFlag]
    private readonly Worksheet sourceSheet;

    [FieldFlag]
    private readonly Worksheet destSheet;

    /// <summary>
    /// The area being moved, in source-sheet coordinates. Every containment and overlap test in the
    /// handlers uses it.
    /// </summary>
    [FieldFlag]
    private readonly CellArea movedArea;

    private readonly bool isCrossSheet;

    /// <summary>
    /// Added to row numbers. Zero makes every in-place write pass -1 for rows, leaving them as
    /// stored.
    /// </summary>
    private readonly int rowOffset;

    /// <summary>
    /// Added to column numbers. Zero keeps columns as stored, in the same way.
    /// </summary>
    private readonly int columnOffset;

    private bool isSourceSheet;

    /// <summary>
    /// True while the formula being parsed moves with the area. EnableTracking sets it again for
    /// each formula.
    /// </summary>
    private bool isInsideArea;

    private bool isAreaBased;

    /// <summary>
    /// True in the first pass, in which the buffer is edited but nothing is pushed. BeginRewrite
    /// sets it to false.
    /// </summary>
    private bool isScanning;

    /// <summary>
    /// Position of the first token that needs PushWrapped. It is -1 while scanning.
    /// </summary>
    private int rewriteStart;

    /// <summary>
    /// Indexes into the external-sheet lists, each -1 until resolved. Once resolved they stay
    /// cached for the rest of the handler's life.
    /// </summary>
    private int sourceSheetRef = -1;

    private int destSheetRef = -1;
}
