/*
 * Enumerates the cells of an external sheet's rows that lie inside a row and column rectangle, one
 * row at a time, handing each row to an ExternalCellEnumeratorExternalRow limited to the column
 * range. mOffset holds the state: -2 means finished or empty, -1 not yet started, and any other
 * value is the index in mDataSet.Rows of the row being read. Scanning stops at the first row whose
 * Index exceeds mEndRow, so rows are expected in ascending Index order.
 */
namespace Aspose.Cells
{
	internal class CellDataEnumeratorDataSet : CellDataEnumerator
	{
		private readonly ExternalSheetDataSet mDataSet;

		private readonly int mStartRow;

		private readonly int mEndRow;

		private readonly int mStartColumn;

		private readonly int mEndColumn;

		private readonly bool mShareBuffer;

		private ExternalCellEnumeratorExternalRow mRowEnum;

		private int mOffset;

		private global::Aspose.Cells.CellsSs.CellData mCurrentData;

		/// <summary>
		/// Defaults to the full grid: rows 0 to 1048575 and columns 0 to 16383.
		/// </summary>
		public CellDataEnumeratorDataSet(ExternalSheetDataSet dataset, bool shareBuffer)
			: this(dataset, 0, 0, 1048575, 16383, shareBuffer)
		{
		}

		public CellDataEnumeratorDataSet(ExternalSheetDataSet dataset, int startRow, int startCol, int endRow, int endCol, bool shareBuffer)
		{
			mDataSet = dataset;
			if (mDataSet.Rows.Count < 1)
			{
				// With no rows, -2 makes the first MoveNext return false.
				mOffset = -2;
			}
			else
			{
				mOffset = -1;
			}
			mStartRow = startRow;
			mStartColumn = startCol;
			mEndRow = endRow;
			mEndColumn = endCol;
			mShareBuffer = shareBuffer;
		}

		public override void Reset()
		{
			// Only a started enumerator rewinds; at -2 it stays finished.
			if (mOffset > -1)
			{
				base.Reset();
				mOffset = -1;
			}
		}

		public override object Current => CurrentCellData;

		public override int CurrentRowIndex => mRowEnum.CurrentRowIndex;

		public override int CurrentCellPosition => mRowEnum.CurrentCellPosition;

		public override global::Aspose.Cells.CellsSs.CellData CurrentCellData
		{
			get
			{
				// Shared mode hands out the row enumerator's own buffer, which the next MoveNext
				// overwrites; otherwise one copy is made per position, and MoveNext clears it.
				if (mShareBuffer)
				{
					return mRowEnum.CurrentCellData;
				}
				if (mCurrentData == null)
				{
					mCurrentData = new global::Aspose.Cells.CellsSs.CellData(mRowEnum.CurrentCellData);
				}
				return mCurrentData;
			}
		}

		public override bool MoveNext()
		{
			mCurrentData = null;
			if (mOffset < -1)
			{
				return false;
			}
			if (mOffset < 0)
			{
				ExternalRow externalRow = (ExternalRow)mDataSet.Rows[0];
				if (externalRow.Index > mEndRow)
				{
					mOffset = -2;
					return false;
				}
				if (externalRow.Index >= mStartRow && externalRow.HasData)
				{
					mRowEnum = new ExternalCellEnumeratorExternalRow(externalRow, mStartColumn, mEndColumn);
					if (mRowEnum.MoveNext())
					{
						mOffset = 0;
						return true;
					}
				}
				// Row 0 was out of range or had no cell in the column range, so the scan resumes
				// from index 1.
				mOffset = 1;
				if (ToNextRow())
				{
					return true;
				}
				mOffset = -2;
				return false;
			}
			if (mRowEnum.MoveNext())
			{
				return true;
			}
			// The current row is exhausted; ToNextRow scans from the next index and leaves mOffset
			// on the row it opens.
			mOffset++;
			if (ToNextRow())
			{
				return true;
			}
			mOffset = -2;
			return false;
		}

		private bool ToNextRow()
		{
			while (mOffset < mDataSet.Rows.Count)
			{
				ExternalRow externalRow = (ExternalRow)mDataSet.Rows[mOffset];
				if (externalRow.Index > mEndRow)
				{
					return false;
				}
				if (externalRow.Index >= mStartRow && externalRow.HasData)
				{
					mRowEnum = new ExternalCellEnumeratorExternalRow(externalRow, mStartColumn, mEndColumn);
					if (mRowEnum.MoveNext())
					{
						return true;
					}
				}
				mOffset++;
			}
			mRowEnum = null;
			return false;
		}
	}
}
