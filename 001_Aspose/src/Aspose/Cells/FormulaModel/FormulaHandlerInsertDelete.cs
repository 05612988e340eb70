/*
 * Rewrites formula references through a shared FormulaTokenShiftReference when cells are inserted
 * or deleted. Start(Worksheet) can restrict processing to one sheet and moves the rel info and
 * shift handler to the current sheet. Start(FormulaOwnerType) sets up the rel info for the
 * formula's owner and decides whether the shift handler treats the base as shiftable. Process then
 * points the visitor at each formula and lets the shift handler visit it.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    internal class FormulaHandlerInsertDelete : AbstractFormulaHandler
    {
        private readonly FormulaTokenVisitor mVisitor;
        private readonly FormulaBaseRelInfo mRelInfo;
        /// <summary>
        /// Owned outside this class; this handler only moves it between sheets and owners and sets
        /// mBaseShiftable.
        /// </summary>
        private readonly FormulaTokenShiftReference mShiftTokenHandler;
        private readonly int mSheetIndex;

        internal FormulaHandlerInsertDelete(FormulaTokenVisitor visitor, FormulaBaseRelInfo relInfo, FormulaTokenShiftReference shiftTokenHandler, int sheetIndex)
        {
            mVisitor = visitor;
            mRelInfo = relInfo;
            mShiftTokenHandler = shiftTokenHandler;
            mSheetIndex = sheetIndex;
        }

        public override bool Start(Worksheet sheet)
        {
            // A negative mSheetIndex processes every sheet; otherwise any other sheet returns
            // false.
            if (mSheetIndex > -1 && sheet.Index != mSheetIndex)
            {
                return false;
            }
            mRelInfo.Sheet = sheet;
            mShiftTokenHandler.UpdateSheet(sheet);
            return true;
        }

        /// <summary>
        /// Cell, format condition, validation and list column formulas get a shiftable base. Name,
        /// chart, shape, pivot, sparkline and external connection owners do not. Any owner type not
        /// listed returns false.
        /// </summary>
        public override bool Start(FormulaOwnerType ot)
        {
            switch (ot)
            {
                case FormulaOwnerType.Cell:
                    mRelInfo.ResetForCell();
                    mShiftTokenHandler.mBaseShiftable = true;
                    break;
                case FormulaOwnerType.Name:
                    mRelInfo.ResetForName();
                    mShiftTokenHandler.mBaseShiftable = false;
                    break;
                case FormulaOwnerType.Chart:
                    mRelInfo.ResetForChart();
                    mShiftTokenHandler.mBaseShiftable = false;
                    break;
                case FormulaOwnerType.Shape:
                    mRelInfo.ResetForShape();
                    mShiftTokenHandler.mBaseShiftable = false;
                    break;
                case FormulaOwnerType.FormatCondition:
                    mRelInfo.ResetForFormatCondition();
                    mShiftTokenHandler.mBaseShiftable = true;
                    break;
                case FormulaOwnerType.Validation:
                    mRelInfo.ResetForValidation();
                    mShiftTokenHandler.mBaseShiftable = true;
                    break;
                case FormulaOwnerType.PivotCache:
                    mRelInfo.ResetForPivotCache();
                    mShiftTokenHandler.mBaseShiftable = false;
                    break;
                case FormulaOwnerType.PivotSource:
                    mRelInfo.ResetForPivotSource();
                    mShiftTokenHandler.mBaseShiftable = false;
                    break;
                case FormulaOwnerType.PivotItem:
                    mRelInfo.ResetForPivotItem();
                    mShiftTokenHandler.mBaseShiftable = false;
                    break;
                case FormulaOwnerType.ListColumn:
                    mRelInfo.ResetForListColumn();
                    mShiftTokenHandler.mBaseShiftable = true;
                    break;
                case FormulaOwnerType.Sparkline:
                    mRelInfo.ResetForSparkline();
                    mShiftTokenHandler.mBaseShiftable = false;
                    break;
                case FormulaOwnerType.SparklineGroup:
                    mRelInfo.ResetForSparklineGroup();
                    mShiftTokenHandler.mBaseShiftable = false;
                    break;
                case FormulaOwnerType.ExternalConnection:
                    mRelInfo.ResetForExternalConnection();
                    mShiftTokenHandler.mBaseShiftable = false;
                    break;
                default:
                    return false;
            }
            return true;
        }
        public override bool Process(byte[] data, int startPos, int endPos)
        {
            mVisitor.ResetFormula(data, startPos, endPos);
            // UpdateBase runs once per formula, after the visitor is reset and before the visit.
            mShiftTokenHandler.UpdateBase();
            mVisitor.Visit(mShiftTokenHandler);
            return false;
        }

        public override bool NeedBaseInfo { get { return true; } }

        public override FormulaBaseRelInfo ProcessRelInfo
        {
            get { return mRelInfo; }
        }
    }
}
