/*
 * Rewrites the binary formula tokens of a workbook after a block of cells is moved by a row and
 * column offset, possibly onto another sheet or workbook. A visit sets the current sheet and owner
 * kind through the two Start overloads. PreProcess then decides for each formula whether the
 * formula itself lies inside the moved block, and the Process methods inspect each reference
 * token. References inside the block are shifted in place, or replaced with sheet-qualified
 * references when the move crosses sheets; other tokens are pushed unchanged onto the shared node
 * stack. FinishProcess returns rebuilt bytes only when some token was replaced rather than patched
 * in place.
 */
using Aspose.Cells.Internal.Common;
using Aspose.Cells.Internal.Porting;
using System;


namespace Aspose.Cells.FormulaModel
{
    ///<summary>解析并处理Cut或Copy行为时单元格关联的公式影响。</summary>
    internal class FormulaDataCutHandler : FormulaDataRebuildBase
    {
        /// <summary>
        /// Last zero-based row index of the target format's grid, set in the constructor;
        /// ShiftToInvalid compares shifted rows against it.
        /// </summary>
        private readonly int mMaxRowIndex;

        /// <summary>
        /// Last zero-based column index of the target format's grid, used the same way for columns.
        /// </summary>
        private readonly int mMaxColIndex;

        [CXXRawPointerMember]
        private readonly Worksheet mCutSheet;

        [CXXRawPointerMember]
        private readonly Worksheet mPasteSheet;

        [CXXRawPointerMember]
        private readonly CellArea mCutArea;

        /// <summary>
        /// True when cut and paste sheets are different objects; only then are sheet-qualified
        /// replacement tokens built for 2D references.
        /// </summary>
        private readonly bool mDiffSheet;

        /// <summary>
        /// Row distance from the cut position to the paste position; zero means rows are not
        /// rewritten and the visitor calls receive -1 for that axis.
        /// </summary>
        private readonly int mRowOffset;

        private readonly int mColOffset;

        /// <summary>
        /// Whether the sheet being visited is the cut sheet; set by Start(Worksheet) and gates
        /// every 2D reference rewrite and the header handling.
        /// </summary>
        private bool mIsCutSheet;

        /// <summary>
        /// Whether the current formula's own base cell moves to another sheet with the cut;
        /// recomputed in PreProcess for each formula.
        /// </summary>
        private bool mIsCutFormula;

        /// <summary>
        /// Set when any token was replaced by a new reference node, so FinishProcess must re-encode
        /// the formula.
        /// </summary>
        private bool mRebuildBin;

        /// <summary>
        /// Whether the current owner kind is anchored to a cell that can move with the cut; only
        /// cell, conditional format and validation owners set it.
        /// </summary>
        private bool mCheckCutFormula;

        /// <summary>
        /// Extern sheet index of the cut sheet, -1 until InitCutRefIndex fills it on first use.
        /// </summary>
        private int mCutRefIndex = -1;

        /// <summary>
        /// Extern sheet index used for the paste sheet, -1 until InitPasteRefIndex fills it on
        /// first use.
        /// </summary>
        private int mPasteRefIndex = -1;

        /// <summary>
        /// The offsets are paste position minus cut position, since they are added to cut
        /// coordinates: cutting rows 3 to 5 and pasting at row 10 gives a row offset of 7.
        /// </summary>
        internal FormulaDataCutHandler(FormulaTokenVisitor visitor, FormulaParseRelInfo relInfo, Worksheet cutSheet, Worksheet pasteSheet, CellArea cutArea, int rowOffset, int colOffset)
          : base(visitor, relInfo)
        {
            this.mCutSheet = cutSheet;
            this.mPasteSheet = pasteSheet;
            mDiffSheet = !ReferenceEquals(cutSheet, pasteSheet);
            mCutArea = cutArea;
            this.mRowOffset = rowOffset;
            this.mColOffset = colOffset;
            // Limits follow the format's grid: 65536 rows by 256 columns for XLS, 1048576 by 16384
            // otherwise, stored as last zero-based indices.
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

        /// <summary>处理类型描述文字。</summary>
        internal override string HandlerTitle => "FormulaCut";

        /// <summary>设置单元格起始点。</summary>
        public override bool Start(Worksheet sheet)
        {
            // Compared by reference, and must run before the sheet's formulas are visited because
            // PreProcess and every reference handler read this flag.
            mIsCutSheet = ReferenceEquals(mCutSheet, sheet);
            return base.Start(sheet);
        }

        /// <summary>设置初始单元格起普通所有者类型。</summary>
        public override bool Start(FormulaOwnerType ot)
        {
            // Each owner kind resets the shared parse info for its own reference rules, and only
            // the cell-anchored kinds enable the cut-formula check.
            switch (ot)
            {
                case FormulaOwnerType.Cell:
                    mRelInfo.ResetForCell();
                    mCheckCutFormula = true;
                    break;
                case FormulaOwnerType.Name:
                    mRelInfo.ResetForName();
                    mCheckCutFormula = false;
                    break;
                case FormulaOwnerType.Chart:
                    mRelInfo.ResetForChart();
                    mCheckCutFormula = false;
                    break;
                case FormulaOwnerType.Shape:
                    mRelInfo.ResetForShape();
                    mCheckCutFormula = false;
                    break;
                case FormulaOwnerType.FormatCondition:
                    mRelInfo.ResetForFormatCondition();
                    mCheckCutFormula = true;
                    break;
                case FormulaOwnerType.Validation:
                    mRelInfo.ResetForValidation();
                    mCheckCutFormula = true;
                    break;
                case FormulaOwnerType.PivotCache:
                    mRelInfo.ResetForPivotCache();
                    mCheckCutFormula = false;
                    break;
                case FormulaOwnerType.PivotSource:
                    mRelInfo.ResetForPivotSource();
                    mCheckCutFormula = false;
                    break;
                case FormulaOwnerType.PivotItem:
                    mRelInfo.ResetForPivotItem();
                    mCheckCutFormula = false;
                    break;
                case FormulaOwnerType.ListColumn:
                    mRelInfo.ResetForListColumn();
                    mCheckCutFormula = false;
                    break;
                case FormulaOwnerType.Sparkline:
                    mRelInfo.ResetForSparkline();
                    mCheckCutFormula = false;
                    break;
                case FormulaOwnerType.SparklineGroup:
                    mRelInfo.ResetForSparklineGroup();
                    mCheckCutFormula = false;
                    break;
                case FormulaOwnerType.ExternalConnection:
                    mRelInfo.ResetForExternalConnection();
                    mCheckCutFormula = false;
                    break;
                // Unknown owner kinds return false and leave the parse info and flag from the
                // previous owner untouched.
                default:
                    return false;
            }
            return true;
        }

        /// <summary>执行公式改写处理前的操作</summary>
        protected override void PreProcess()
        {
            base.PreProcess();
            // Cleared per formula so a rebuild requested by one formula does not carry over into
            // the next.
            mRebuildBin = false;
            // The formula moves with the cut only in a cross-sheet move, on the cut sheet, for a
            // cell-anchored owner whose base cell lies inside the cut area; cutting A1:B2 to
            // another sheet marks a formula at B1 of the cut sheet but not one at C1.
            mIsCutFormula = mDiffSheet && mIsCutSheet && mCheckCutFormula && mCutArea.Contains(mRelInfo.BaseRow, (int)mRelInfo.BaseColumn);
        }

        /// <summary>执行公式改写处理后的操作</summary>
        protected override byte[] FinishProcess(bool onlyBody)
        {
            // In-place patches are already in the visitor's buffer, so null is returned unless a
            // token was replaced by a new node.
            return mRebuildBin ? RebuildBinary(onlyBody) : null;
        }

        /// <summary>
        /// Handles the anchor record shared by ProcessHeaderExp and ProcessHeaderTbl: the bytes
        /// after the leading one hold the anchor cell's row and column, which are rewritten with
        /// the offsets when that cell is inside the cut area.
        /// </summary>
        private void ProcessHeader()
        {
            int tokenPosition = mVisitor.TokenPosition;
            // Skips the leading byte so the reads start at the anchor address.
            mVisitor.Jump(1);
            int num1 = mVisitor.ReadRow();
            int num2 = mVisitor.ReadColumn();
            if (mCutArea.Contains(num1, num2))
            {
                // Rewinds to the address start because the reads advanced past it, so the update
                // overwrites the same bytes.
                mVisitor.TokenPosition = tokenPosition + 1;
                mVisitor.UpdateAddressA(mRowOffset != 0 ? num1 + mRowOffset : -1, mColOffset != 0 ? num2 + mColOffset : -1);
            }
            // The node spans from the header start to the current position, so the header is
            // emitted with any patched anchor.
            mStack.Push(FormulaTreeNodeBinary.CreateInstance(mVisitor.FormulaData, tokenPosition, mVisitor.TokenPosition - tokenPosition));
        }

        /// <summary>共享公式引用。</summary>
        public override bool ProcessHeaderExp()
        {
            // Formulas on other sheets cannot be anchored in the cut area, so they take the base
            // behaviour.
            if (!mIsCutSheet)
                return base.ProcessHeaderExp();
            ProcessHeader();
            return true;
        }

        ///<summary>数据表。</summary>
        public override bool ProcessHeaderTbl()
        {
            // Same anchor handling as ProcessHeaderExp.
            if (!mIsCutSheet)
                return base.ProcessHeaderTbl();
            ProcessHeader();
            return true;
        }

        /// <summary>
        /// Reports whether shifting would leave the grid, testing only the edge that moves toward a
        /// limit. With a row offset of 10 in XLSX, an end row of 1048570 becomes 1048580, past
        /// 1048575, so the result is true. A zero offset falls to the lower-bound test, which fails
        /// only for a negative start.
        /// </summary>
        private bool ShiftToInvalid(RangeReference rr)
        {
            if (mRowOffset > 0)
            {
                if (rr.EndRow + mRowOffset > mMaxRowIndex)
                    return true;
            }
            else if (rr.StartRow + mRowOffset < 0)
                return true;
            return mColOffset > 0 ? rr.EndColumn + mColOffset > mMaxColIndex : rr.StartColumn + mColOffset < 0;
        }

        private void InitCutRefIndex()
        {
            // Looks up the cut sheet's entry in its own workbook's extern sheet table for the
            // internal supbook, covering just that one sheet index.
            mCutRefIndex = mCutSheet.Sheets.ExternSheets.FindIndex(mCutSheet.Sheets.InternalSupbook, mCutSheet.Index, mCutSheet.Index, true);
        }

        private void InitPasteRefIndex()
        {
            // When the paste sheet is in another workbook, the cut sheet's extern index is
            // translated through a worksheet copy's reference map rather than looked up directly;
            // the cut index is prepared first because the map is queried with it.
            if (!ReferenceEquals(mCutSheet.Workbook, mPasteSheet.Workbook))
            {
                if (mCutRefIndex < 0)
                    InitCutRefIndex();
                // The copy options object is built here only to obtain its extern sheet reference
                // map between the two workbooks.
                CopyOptions copyOptions = new CopyOptions(CopyType.Worksheet, mCutSheet, mPasteSheet, (Range)null);
                copyOptions.InitRefMap(0);
                mPasteRefIndex = copyOptions.GetExtSheetIndex0(mCutRefIndex);
            }
            else
                mPasteRefIndex = mPasteSheet.Sheets.ExternSheets.FindIndex(mPasteSheet.Sheets.InternalSupbook, mPasteSheet.Index, mPasteSheet.Index, true);
        }

        /// <summary>单个引用。</summary>
        public override bool ProcessRef()
        {
            // On the cut sheet a plain cell reference has three outcomes. Inside the cut area it
            // is patched in place when the move stays on one sheet or the formula moves along with
            // it; it is rebuilt as a paste-sheet reference when the formula stays behind. Outside
            // the area it is rebuilt to point back at the cut sheet when the formula itself
            // leaves. Anything else is copied unchanged.
            int tokenPosition = mVisitor.TokenPosition;
            RangeReference rangeReference = mVisitor.ReadAddressA();
            if (mIsCutSheet)
            {
                if (mCutArea.Contains(rangeReference.StartRow, rangeReference.StartColumn))
                    if (mIsCutFormula || !mDiffSheet)
                    {
                        // A reference that would leave the grid is not moved; instead its leading
                        // byte is raised by 6 in place and the coordinates are left as read.
                        if (ShiftToInvalid(rangeReference))
                            mVisitor.FormulaData[tokenPosition] += 6;
                        else
                        {
                            // Rewinds past the leading byte because ReadAddressA advanced the
                            // position; an axis with zero offset gets -1 so it is not rewritten.
                            mVisitor.TokenPosition = tokenPosition + 1;
                            mVisitor.UpdateAddressA(mRowOffset != 0 ? rangeReference.StartRow + mRowOffset : -1, mColOffset != 0 ? rangeReference.StartColumn + mColOffset : -1);
                        }
                    }
                    else
                    {
                        // The formula stays on the cut sheet while its target cells move
                        // elsewhere, so the token is replaced by a sheet-qualified reference at
                        // the shifted position, with the old leading byte plus 22. B2 with a row
                        // offset of 3 and a column offset of 1 becomes a paste-sheet reference to
                        // C5.
                        mRebuildBin = true;
                        if (mPasteRefIndex < 0)
                            InitPasteRefIndex();
                        PushWrappedWithSpaces((byte)(mVisitor.FormulaData[tokenPosition] + 22), ReferenceParser.CreateInstance(rangeReference.DeriveInstance(mPasteRefIndex, rangeReference.StartRow + mRowOffset, rangeReference.StartColumn + mColOffset)));
                        return false;
                    }
                else if (mIsCutFormula)
                {
                    // The formula moves to the paste sheet but this reference lies outside the cut
                    // area, so it is rebuilt with the cut sheet's extern index and its original
                    // coordinates to keep pointing at the cells left behind.
                    mRebuildBin = true;
                    if (mCutRefIndex < 0)
                        InitCutRefIndex();
                    PushWrappedWithSpaces((byte)(mVisitor.FormulaData[tokenPosition] + 22), ReferenceParser.CreateInstance(rangeReference.DeriveInstance(mCutRefIndex)));
                    return false;
                }
            }
            // Unaffected tokens are pushed as their original bytes, including any in-place patch
            // made above.
            PushBinaryWithSpaces(tokenPosition);
            return false;
        }

        /// <summary>2D引用。</summary>
        public override bool ProcessArea()
        {
            // Same decisions as ProcessRef, but a range counts as moved only when both its rows
            // and both its columns lie inside the cut area; a range straddling the area's edge is
            // treated as outside it.
            int tokenPosition = mVisitor.TokenPosition;
            RangeReference rangeReference = mVisitor.ReadRangeA();
            if (mIsCutSheet)
            {
                if (mCutArea.ContainsRow(rangeReference.StartRow) && mCutArea.ContainsRow(rangeReference.EndRow) && mCutArea.ContainsColumn(rangeReference.StartColumn) && mCutArea.ContainsColumn(rangeReference.EndColumn))
                    if (mIsCutFormula || !mDiffSheet)
                    {
                        // Same off-grid handling as ProcessRef, adjusting the leading byte instead
                        // of the bounds.
                        if (ShiftToInvalid(rangeReference))
                            mVisitor.FormulaData[tokenPosition] += 6;
                        else
                        {
                            mVisitor.TokenPosition = tokenPosition + 1;
                            // Each of the four bounds receives its shifted value, or -1 when its
                            // axis does not move.
                            mVisitor.UpdateRangeA(mRowOffset != 0 ? rangeReference.StartRow + mRowOffset : -1, mColOffset != 0 ? rangeReference.StartColumn + mColOffset : -1, mRowOffset != 0 ? rangeReference.EndRow + mRowOffset : -1, mColOffset != 0 ? rangeReference.EndColumn + mColOffset : -1);
                        }
                    }
                    else
                    {
                        // Paste-sheet replacement with all four bounds shifted, using the same
                        // leading-byte change as ProcessRef.
                        mRebuildBin = true;
                        if (mPasteRefIndex < 0)
                            InitPasteRefIndex();
                        PushWrappedWithSpaces((byte)(mVisitor.FormulaData[tokenPosition] + 22), ReferenceParser.CreateInstance(rangeReference.DeriveInstance(mPasteRefIndex, rangeReference.StartRow + mRowOffset, rangeReference.StartColumn + mColOffset, rangeReference.EndRow + mRowOffset, rangeReference.EndColumn + mColOffset)));
                        return false;
                    }
                else if (mIsCutFormula)
                {
                    // The back-reference to the cut sheet keeps the range's original coordinates.
                    mRebuildBin = true;
                    if (mCutRefIndex < 0)
                        InitCutRefIndex();
                    PushWrappedWithSpaces((byte)(mVisitor.FormulaData[tokenPosition] + 22), ReferenceParser.CreateInstance(rangeReference.DeriveInstance(mCutRefIndex)));
                    return false;
                }
            }
            PushBinaryWithSpaces(tokenPosition);
            return false;
        }

        /// <summary>
        /// Writes the moved position into a relative-form address at dataPos. Components marked
        /// absolute are written as new coordinates through UpdateAddressA, while relative
        /// components are shifted by the negated offset through ShiftAddressB; an axis with zero
        /// offset is not touched.
        /// </summary>
        private void ProcessAddressB(int dataPos, RangeReference rr)
        {
            if (mRowOffset != 0)
            {
                mVisitor.TokenPosition = dataPos;
                if (rr.AbsoluteStartRow)
                {
                    // Absolute row: the row is written outright, and the column in the same call
                    // only when it is also absolute and moves.
                    mVisitor.UpdateAddressA(rr.StartRow + mRowOffset, mColOffset != 0 && rr.AbsoluteStartColumn ? rr.StartColumn + mColOffset : -1);
                    if (mColOffset != 0 && !rr.AbsoluteStartColumn)
                    {
                        // Rewound again because the preceding write moved the position, so the
                        // shift hits the same address bytes.
                        mVisitor.TokenPosition = dataPos;
                        mVisitor.ShiftAddressB(0, -mColOffset);
                    }
                }
                else if (mColOffset != 0)
                {
                    if (rr.AbsoluteStartColumn)
                    {
                        // Relative row with absolute column: the row is shifted first, then the
                        // column is written after rewinding.
                        mVisitor.ShiftAddressB(-mRowOffset, 0);
                        mVisitor.TokenPosition = dataPos;
                        mVisitor.UpdateAddressA(-1, rr.StartColumn + mColOffset);
                    }
                    else
                        mVisitor.ShiftAddressB(-mRowOffset, -mColOffset);
                }
                else
                    mVisitor.ShiftAddressB(-mRowOffset, 0);
            }
            else if (mColOffset != 0)
            {
                // Only columns move, so an absolute column is written and a relative one shifted.
                mVisitor.TokenPosition = dataPos;
                if (rr.AbsoluteStartColumn)
                    mVisitor.UpdateAddressA(-1, rr.StartColumn + mColOffset);
                else
                    mVisitor.ShiftAddressB(0, -mColOffset);
            }
        }

        /// <summary>
        /// Range counterpart of ProcessAddressB, with each of the four bounds handled by its own
        /// absolute flag: absolute bounds are written with UpdateRangeA, passing -1 for bounds not
        /// written there, and relative bounds are then shifted by the negated offset with
        /// ShiftRangeB, whose four arguments follow the same start row, start column, end row, end
        /// column order.
        /// </summary>
        private void ProcessRangeB(int dataPos, RangeReference rr)
        {
            if (mRowOffset != 0)
            {
                mVisitor.TokenPosition = dataPos;
                // Absolute start row: it is written in the same UpdateRangeA call as every other
                // absolute bound that moves.
                if (rr.AbsoluteStartRow)
                {
                    if (rr.AbsoluteEndRow)
                    {
                        if (mColOffset == 0)
                            mVisitor.UpdateRangeA(rr.StartRow + mRowOffset, -1, rr.EndRow + mRowOffset, -1);
                        else if (rr.AbsoluteStartColumn)
                        {
                            if (rr.AbsoluteEndColumn)
                                mVisitor.UpdateRangeA(rr.StartRow + mRowOffset, rr.StartColumn + mColOffset, rr.EndRow + mRowOffset, rr.EndColumn + mColOffset);
                            else
                            {
                                mVisitor.UpdateRangeA(rr.StartRow + mRowOffset, rr.StartColumn + mColOffset, rr.EndRow + mRowOffset, -1);
                                mVisitor.TokenPosition = dataPos;
                                mVisitor.ShiftRangeB(0, 0, 0, -mColOffset);
                            }
                        }
                        else if (rr.AbsoluteEndColumn)
                        {
                            mVisitor.UpdateRangeA(rr.StartRow + mRowOffset, -1, rr.EndRow + mRowOffset, rr.EndColumn + mColOffset);
                            mVisitor.TokenPosition = dataPos;
                            mVisitor.ShiftRangeB(0, -mColOffset, 0, 0);
                        }
                        else
                        {
                            mVisitor.UpdateRangeA(rr.StartRow + mRowOffset, -1, rr.EndRow + mRowOffset, -1);
                            mVisitor.TokenPosition = dataPos;
                            mVisitor.ShiftRangeB(0, -mColOffset);
                        }
                    }
                    else if (mColOffset == 0)
                    {
                        // Absolute start row with a relative end row and no column move: the start
                        // is written and only the end row is shifted.
                        mVisitor.UpdateRangeA(rr.StartRow + mRowOffset, -1, -1, -1);
                        mVisitor.TokenPosition = dataPos;
                        mVisitor.ShiftRangeB(0, 0, -mRowOffset, 0);
                    }
                    else if (rr.AbsoluteStartColumn)
                    {
                        if (rr.AbsoluteEndColumn)
                        {
                            mVisitor.UpdateRangeA(rr.StartRow + mRowOffset, rr.StartColumn + mColOffset, -1, rr.EndColumn + mColOffset);
                            mVisitor.TokenPosition = dataPos;
                            mVisitor.ShiftRangeB(0, 0, -mRowOffset, 0);
                        }
                        else
                        {
                            mVisitor.UpdateRangeA(rr.StartRow + mRowOffset, rr.StartColumn + mColOffset, -1, -1);
                            mVisitor.TokenPosition = dataPos;
                            mVisitor.ShiftRangeB(0, 0, -mRowOffset, -mColOffset);
                        }
                    }
                    else if (rr.AbsoluteEndColumn)
                    {
                        mVisitor.UpdateRangeA(rr.StartRow + mRowOffset, -1, -1, rr.EndColumn + mColOffset);
                        mVisitor.TokenPosition = dataPos;
                        mVisitor.ShiftRangeB(0, -mColOffset, -mRowOffset, 0);
                    }
                    else
                    {
                        mVisitor.UpdateRangeA(rr.StartRow + mRowOffset, -1, -1, -1);
                        mVisitor.TokenPosition = dataPos;
                        mVisitor.ShiftRangeB(0, -mColOffset, -mRowOffset, -mColOffset);
                    }
                }
                else if (rr.AbsoluteEndRow)
                {
                    // Relative start row with absolute end row mirrors the branch above with the
                    // roles of the two rows swapped.
                    if (mColOffset == 0)
                    {
                        mVisitor.UpdateRangeA(-1, -1, rr.EndRow + mRowOffset, -1);
                        mVisitor.TokenPosition = dataPos;
                        mVisitor.ShiftRangeB(-mRowOffset, 0, 0, 0);
                    }
                    else if (rr.AbsoluteStartColumn)
                    {
                        if (rr.AbsoluteEndColumn)
                        {
                            mVisitor.UpdateRangeA(-1, rr.StartColumn + mColOffset, rr.EndRow + mRowOffset, rr.EndColumn + mColOffset);
                            mVisitor.TokenPosition = dataPos;
                            mVisitor.ShiftRangeB(-mRowOffset, 0, 0, 0);
                        }
                        else
                        {
                            mVisitor.UpdateRangeA(-1, rr.StartColumn + mColOffset, rr.EndRow + mRowOffset, -1);
                            mVisitor.TokenPosition = dataPos;
                            mVisitor.ShiftRangeB(-mRowOffset, 0, 0, -mColOffset);
                        }
                    }
                    else if (rr.AbsoluteEndColumn)
                    {
                        mVisitor.UpdateRangeA(-1, -1, rr.EndRow + mRowOffset, rr.EndColumn + mColOffset);
                        mVisitor.TokenPosition = dataPos;
                        mVisitor.ShiftRangeB(-mRowOffset, -mColOffset, 0, 0);
                    }
                    else
                    {
                        mVisitor.UpdateRangeA(-1, -1, rr.EndRow + mRowOffset, -1);
                        mVisitor.TokenPosition = dataPos;
                        mVisitor.ShiftRangeB(-mRowOffset, -mColOffset, 0, -mColOffset);
                    }
                }
                else if (mColOffset == 0)
                    mVisitor.ShiftRangeB(-mRowOffset, 0);
                else if (rr.AbsoluteStartColumn)
                {
                    if (rr.AbsoluteEndColumn)
                    {
                        // Both columns absolute with relative rows: the columns are written, then
                        // the rows shifted after rewinding.
                        mVisitor.UpdateRangeA(-1, rr.StartColumn + mColOffset, -1, rr.EndColumn + mColOffset);
                        mVisitor.TokenPosition = dataPos;
                        mVisitor.ShiftRangeB(-mRowOffset, 0);
                    }
                    else
                    {
                        mVisitor.UpdateRangeA(-1, rr.StartColumn + mColOffset, -1, -1);
                        mVisitor.TokenPosition = dataPos;
                        mVisitor.ShiftRangeB(-mRowOffset, 0, -mRowOffset, -mColOffset);
                    }
                }
                else if (rr.AbsoluteEndColumn)
                {
                    mVisitor.UpdateRangeA(-1, -1, -1, rr.EndColumn + mColOffset);
                    mVisitor.TokenPosition = dataPos;
                    mVisitor.ShiftRangeB(-mRowOffset, -mColOffset, -mRowOffset, 0);
                }
                else
                    mVisitor.ShiftRangeB(-mRowOffset, -mColOffset);
            }
            else
            {
                // No offset on either axis leaves the range bytes as they are.
                if (mColOffset == 0)
                    return;
                // Only columns move, so only the column bounds are written or shifted.
                mVisitor.TokenPosition = dataPos;
                if (rr.AbsoluteStartColumn)
                {
                    if (rr.AbsoluteEndColumn)
                        mVisitor.UpdateRangeA(-1, rr.StartColumn + mColOffset, -1, rr.EndColumn + mColOffset);
                    else
                    {
                        mVisitor.UpdateRangeA(-1, rr.StartColumn + mColOffset, -1, -1);
                        mVisitor.TokenPosition = dataPos;
                        mVisitor.ShiftRangeB(0, 0, 0, -mColOffset);
                    }
                }
                else if (rr.AbsoluteEndColumn)
                {
                    mVisitor.UpdateRangeA(-1, -1, -1, rr.EndColumn + mColOffset);
                    mVisitor.TokenPosition = dataPos;
                    mVisitor.ShiftRangeB(0, -mColOffset, 0, 0);
                }
                else
                    mVisitor.ShiftRangeB(0, -mColOffset);
            }
        }

        ///<summary>RefN单元格引用。</summary>
        public override bool ProcessRefN()
        {
            // Relative-form references are resolved against the formula's base cell before being
            // compared with the cut area; otherwise the decisions match ProcessRef.
            int tokenPosition = mVisitor.TokenPosition;
            RangeReference rangeReference = mVisitor.ReadAddressB(mRelInfo.BaseRow, mRelInfo.BaseColumn);
            if (mIsCutSheet)
            {
                if (mCutArea.Contains(rangeReference.StartRow, rangeReference.StartColumn))
                    if (mIsCutFormula || !mDiffSheet)
                    {
                        // Off-grid results lower the leading byte by 2 in place instead of being
                        // shifted.
                        if (ShiftToInvalid(rangeReference))
                            mVisitor.FormulaData[tokenPosition] -= 2;
                        else
                        {
                            mVisitor.TokenPosition = tokenPosition + 1;
                            // Patches the relative-form address bytes that follow the leading
                            // byte.
                            ProcessAddressB(tokenPosition + 1, rangeReference);
                        }
                    }
                    else
                    {
                        // Paste-sheet replacement uses the leading byte plus 14 and the shifted
                        // position, as in ProcessRef.
                        mRebuildBin = true;
                        if (mPasteRefIndex < 0)
                            InitPasteRefIndex();
                        PushWrappedWithSpaces((byte)(mVisitor.FormulaData[tokenPosition] + 14), ReferenceParser.CreateInstance(rangeReference.DeriveInstance(mPasteRefIndex, rangeReference.StartRow + mRowOffset, rangeReference.StartColumn + mColOffset)));
                        return false;
                    }
                else if (mIsCutFormula)
                {
                    // Here the back-reference to the cut sheet is built from the resolved position
                    // plus the offsets.
                    mRebuildBin = true;
                    if (mCutRefIndex < 0)
                        InitCutRefIndex();
                    PushWrappedWithSpaces((byte)(mVisitor.FormulaData[tokenPosition] + 14), ReferenceParser.CreateInstance(rangeReference.DeriveInstance(mCutRefIndex, rangeReference.StartRow + mRowOffset, rangeReference.StartColumn + mColOffset)));
                    return false;
                }
            }
            PushBinaryWithSpaces(tokenPosition);
            return false;
        }

        ///<summary>AreaN范围引用。</summary>
        public override bool ProcessAreaN()
        {
            int tokenPosition = mVisitor.TokenPosition;
            // Same rules as ProcessArea for a relative-form range resolved against the base cell.
            RangeReference rangeReference = mVisitor.ReadRangeB(mRelInfo.BaseRow, mRelInfo.BaseColumn);
            if (mIsCutSheet)
            {
                if (mCutArea.ContainsRow(rangeReference.StartRow) && mCutArea.ContainsRow(rangeReference.EndRow) && mCutArea.ContainsColumn(rangeReference.StartColumn) && mCutArea.ContainsColumn(rangeReference.EndColumn))
                {
                    if (mIsCutFormula || !mDiffSheet)
                    {
                        if (ShiftToInvalid(rangeReference))
                            mVisitor.FormulaData[tokenPosition] -= 2;
                        else
                            ProcessRangeB(tokenPosition + 1, rangeReference);
                    }
                    else
                    {
                        // Paste-sheet replacement with all four bounds shifted and the leading
                        // byte plus 14.
                        mRebuildBin = true;
                        if (mPasteRefIndex < 0)
                            InitPasteRefIndex();
                        PushWrappedWithSpaces((byte)(mVisitor.FormulaData[tokenPosition] + 14), ReferenceParser.CreateInstance(rangeReference.DeriveInstance(mPasteRefIndex, rangeReference.StartRow + mRowOffset, rangeReference.StartColumn + mColOffset, rangeReference.EndRow + mRowOffset, rangeReference.EndColumn + mColOffset)));
                        return false;
                    }
                }
                else if (mIsCutFormula)
                {
                    // The back-reference to the cut sheet is built from the resolved bounds plus
                    // the offsets, as in ProcessRefN.
                    mRebuildBin = true;
                    if (mCutRefIndex < 0)
                        InitCutRefIndex();
                    PushWrappedWithSpaces((byte)(mVisitor.FormulaData[tokenPosition] + 14), ReferenceParser.CreateInstance(rangeReference.DeriveInstance(mCutRefIndex, rangeReference.StartRow + mRowOffset, rangeReference.StartColumn + mColOffset, rangeReference.EndRow + mRowOffset, rangeReference.EndColumn + mColOffset)));
                    return false;
                }
            }
            PushBinaryWithSpaces(tokenPosition);
            return false;
        }

        ///<summary>Ref3D单个引用。</summary>
        public override bool ProcessRef3D()
        {
            int tokenPosition = mVisitor.TokenPosition;
            // Sheet-qualified references are matched to the cut sheet by the cached extern index
            // or by resolving their extern sheet; unlike the 2D handlers, this runs for formulas
            // on any sheet.
            RangeReference rangeReference = mVisitor.ReadAddressWithRef(mRelInfo);
            if ((rangeReference.ExternSheetIndex == mCutRefIndex || rangeReference.GetExternalSheet(mRelInfo).IsSheetRef(mCutSheet)) && mCutArea.Contains(rangeReference.StartRow, rangeReference.StartColumn))
            {
                if (mPasteRefIndex < 0)
                    InitPasteRefIndex();
                // Overwrites the two-byte extern sheet index after the leading byte with the paste
                // sheet's index so the reference follows the moved cells; the address starts three
                // bytes into the token.
                PalConvertUtil.ToBytes(mVisitor.FormulaData, tokenPosition + 1, (short)mPasteRefIndex);
                // The parse info decides whether the address is stored in relative or absolute
                // form, which selects the matching writer.
                if (mRelInfo.RelativeValueForReference)
                    ProcessAddressB(tokenPosition + 3, rangeReference);
                else
                {
                    mVisitor.TokenPosition = tokenPosition + 3;
                    mVisitor.UpdateAddressA(mRowOffset != 0 ? rangeReference.StartRow + mRowOffset : -1, mColOffset != 0 ? rangeReference.StartColumn + mColOffset : -1);
                }
            }
            PushBinaryWithSpaces(tokenPosition);
            return false;
        }

        /// <summary>
        /// Range counterpart of ProcessRef3D: a sheet-qualified range is retargeted to the paste
        /// sheet only when all four bounds lie inside the cut area.
        /// </summary>
        public override bool ProcessArea3D()
        {
            int tokenPosition = mVisitor.TokenPosition;
            RangeReference rangeReference = mVisitor.ReadRangeWithRef(mRelInfo);
            if ((rangeReference.ExternSheetIndex == mCutRefIndex || rangeReference.GetExternalSheet(mRelInfo).IsSheetRef(mCutSheet)) && mCutArea.ContainsRow(rangeReference.StartRow) && mCutArea.ContainsRow(rangeReference.EndRow) && mCutArea.ContainsColumn(rangeReference.StartColumn) && mCutArea.ContainsColumn(rangeReference.EndColumn))
            {
                if (mPasteRefIndex < 0)
                    InitPasteRefIndex();
                // Extern index and range bytes are patched in place, so no rebuild is requested.
                PalConvertUtil.ToBytes(mVisitor.FormulaData, tokenPosition + 1, (short)mPasteRefIndex);
                if (mRelInfo.RelativeValueForReference)
                    ProcessRangeB(tokenPosition + 3, rangeReference);
                else
                {
                    mVisitor.TokenPosition = tokenPosition + 3;
                    // Absolute form: bounds on a moving axis get their shifted values, and the
                    // others get -1.
                    mVisitor.UpdateRangeA(mRowOffset != 0 ? rangeReference.StartRow + mRowOffset : -1, mColOffset != 0 ? rangeReference.StartColumn + mColOffset : -1, mRowOffset != 0 ? rangeReference.EndRow + mRowOffset : -1, mColOffset != 0 ? rangeReference.EndColumn + mColOffset : -1);
                }
            }
            PushBinaryWithSpaces(tokenPosition);
            return false;
        }
    }
}
