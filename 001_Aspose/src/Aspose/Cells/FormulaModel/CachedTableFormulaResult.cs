/*
 * Holds the shared state for a cached table-formula result and leaves the per-cell calculation to
 * subclasses through Calculate and OnCircular. The constructor works out which inputs are active
 * (row, column or both), pins the base row and/or column of the shared relInfo to the head cell,
 * and stores each active input cell as a sheet/row/column key. An inactive input gets the key -1.
 * The virtual hooks default to doing nothing or answering false, so a subclass overrides only the
 * ones it uses.
 */
using Aspose.Cells.CellsSs;
    
namespace Aspose.Cells.FormulaModel
{
	internal abstract class CachedTableFormulaResult : CachedAreaFormulaResult
	{
		internal CachedTableFormulaResult(FormulaCellTable headFormulaCell, FormulaCalcRelInfo relInfo) : base(headFormulaCell.FormulaRange)
		{
            mRelInfo = relInfo;
			// The head cell sits one row above and one column left of the range start. For
			// example, a range starting at row 5, column 3 gives a head at row 4, column 2.
			mHeadRowIndex = headFormulaCell.FormulaRange.StartRow - 1;
			mHeadColIndex = headFormulaCell.FormulaRange.StartColumn - 1;
			bool rowInput = false;
			bool colInput = false;
			// With two inputs, both the base row and the base column are pinned to the head cell.
			// Each input stays active unless its cell was flagged as deleted.
			if (headFormulaCell.TwoInput)
			{
				mTwoInput = true;
				relInfo.BaseRow = mHeadRowIndex;
				relInfo.BaseColumn = (short)mHeadColIndex;
				if (!headFormulaCell.IsInput1Deleted)
				{
					rowInput = true;
				}
				if (!headFormulaCell.IsInput2Deleted)
				{
					colInput = true;
				}
			}
			else
			{
				mTwoInput = false;
				// With one input, a row input pins only the base column, and a column input pins
				// only the base row. The other axis is left free to follow each calculated cell.
				if (headFormulaCell.IsRowInputed)
				{
					relInfo.BaseColumn = (short)mHeadColIndex;
					rowInput = true;
				}
				else
				{
					relInfo.BaseRow = mHeadRowIndex;
					colInput = true;
				}
			}
			mRowInput = rowInput;
			mColInput = colInput;
			if (rowInput)
			{
				// The key packs the sheet index with the input cell's row and column. An input
				// that is not active keeps -1, which ToKey is not called for.
				mInputKeyRow = Cell.ToKey(relInfo.SheetIndex, headFormulaCell.RowOfRow, headFormulaCell.ColumnOfRow);
			}
			else
			{
				mInputKeyRow = -1L;
			}
			if (colInput)
			{
				mInputKeyCol = Cell.ToKey(relInfo.SheetIndex, headFormulaCell.RowOfColumn, headFormulaCell.ColumnOfColumn);
			}
			else
			{
				mInputKeyCol = -1L;
			}
		}
		internal readonly bool mRowInput;

		internal readonly bool mColInput;

		internal readonly bool mTwoInput;

		internal readonly long mInputKeyRow;

		internal readonly long mInputKeyCol;

		internal readonly int mHeadRowIndex;

		internal readonly int mHeadColIndex;

		[Aspose.Cells.Internal.Porting.CXXRawPointerMember()]
		internal FormulaCalcRelInfo mRelInfo;

		internal bool mStaticValue = false;

		internal int mIgnoreRow = -1;

		internal int mIgnoreCol = -1;

		internal bool mInUsing = false;

		internal bool mVisitable = true;

		internal abstract void Calculate(FormulaCell fc);

		internal abstract void OnCircular(int circularStart);

		internal virtual bool NeedBackup => false;

		internal virtual void BackupFormulaCell(int sheetIndex, int fcIndex, byte calcFlag, Aspose.Cells.CellsSs.RawCellValueType type, object value)
		{
		}

		internal virtual bool NeedCheckCalcForVariable => false;

		internal virtual bool NeedCalculateForVariable(int sheetIndex, FormulaCell fc, bool updateSN)
		{
			return false;
		}

		internal virtual bool NeedVarDependent => false;

		internal virtual void OnVariableDependent(long inputKey)
		{
		}

		internal virtual void PopStack()
		{
		}
	}
}
