/*
 * Presents several range wrappers stacked top to bottom as one range. The constructor stores each
 * wrapper's cumulative end row in _rowEnds, and every row-based lookup binary-searches that array
 * to pick the wrapper and turn the global row into a local one. Enumeration keeps a cursor made of
 * a segment index plus a local row and column. For each segment it either steps only through the
 * inner wrapper's own items, when that wrapper's default equals this wrapper's default, or walks
 * every cell and fills the gaps with the inner default. Flag bits in _options record that mode,
 * whether the inner iterator has run out, and whether the bounding box of enumerable cells has
 * been computed.
 */
using System;
using Aspose.Cells.FormulaCalculation;
using Aspose.Cells.Utility;
using Aspose.Cells.Calcml.Data;
namespace Aspose.Cells.FormulaModel
{
    internal class RangeDataWrapperConcatV : RangeDataWrapperAbstract
	{
		/// <summary>
		/// Set once InitEdge has filled the _minEnum and _maxEnum fields; the single-column copy
		/// constructor clears it so the box is recomputed.
		/// </summary>
		protected const int MASK_EDGEINITED = 128;
		/// <summary>
		/// Set when the current segment's default equals this wrapper's default, so MoveNext visits
		/// only the inner wrapper's own items instead of every cell.
		/// </summary>
		protected const int MASK_SKIPDEFAULT = 256;
		/// <summary>
		/// In a dense segment, this is set once the inner iterator has no more items, so Current
		/// returns the inner default for every remaining cell.
		/// </summary>
		protected const int MASK_WRAPPEREND = 512; //使用默认值标记末尾
		/// <summary>
		/// Same bit as MASK_WRAPPEREND, the highest flag bit this class uses.
		/// </summary>
		protected const int MASK_LASTDEFINED2 = 512;

		private readonly IRangeDataWrapperFormulaNode[] _wrappers;
		private readonly IFormulaCalcNode _defaultValue;

		private readonly int _columnCount;
		/// <summary>
		/// _rowEnds[i] is the total row count of wrappers 0 to i, so wrapper i covers global rows
		/// _rowEnds[i-1] (or 0) up to _rowEnds[i]-1, and the last entry is the total row count.
		/// </summary>
		private readonly int[] _rowEnds;

		/// <summary>
		/// Cursor: _wrapperIndex is the current segment (-1 before the start or after the end), and
		/// the other two fields give the position inside it; a negative _segColIndex tells MoveNext
		/// to restart from segment 0.
		/// </summary>
		private int _wrapperIndex = -1;
		private int _segRowIndex = -1;
		private int _segColIndex = -1;

		/// <summary>
		/// Bounding box of enumerable cells in global coordinates, filled lazily by InitEdge; -1
		/// when nothing is enumerable.
		/// </summary>
		private int _minEnumRow = -1;
		private int _maxEnumRow = -1;
		private int _minEnumCol = -1;
		private int _maxEnumCol = -1;

		internal RangeDataWrapperConcatV(RefMode refMode, FormulaNodeType baseType, IRangeDataWrapperFormulaNode[] wrappers, IFormulaCalcNode defaultValue) : base(refMode, baseType)
		{
			this._wrappers = wrappers;
			this._defaultValue = defaultValue;
			// The column count is taken from the first wrapper alone.
			this._columnCount = wrappers[0].ColumnCount;
			this._rowEnds = new int[wrappers.Length];
			// Example: row counts 3, 2 and 4 give _rowEnds = [3, 5, 9].
			int num = 0;
			for (int i = 0; i < wrappers.Length; i++)
			{
				int rowCount = wrappers[i].RowCount;
				num += rowCount;
				this._rowEnds[i] = num;
			}
		}

		/// <summary>
		/// Builds a sibling that shares _rowEnds and the default. With copiedWrapper true it also
		/// copies the cursor and the edge box; with false it reads the column count from the new
		/// wrappers and resets the mode flags.
		/// </summary>
		private RangeDataWrapperConcatV(RangeDataWrapperConcatV source, IRangeDataWrapperFormulaNode[] wrappers, bool copiedWrapper) : base(source._options)
		{
			this._wrappers = wrappers;
			this._defaultValue = source._defaultValue;
			this._rowEnds = source._rowEnds;
			if (copiedWrapper)
			{
				this._columnCount = source.ColumnCount;
				this._wrapperIndex = source._wrapperIndex;
				this._segRowIndex = source._segRowIndex;
				this._segColIndex = source._segColIndex;
				this._minEnumRow = source._minEnumRow;
				this._maxEnumRow = source._maxEnumRow;
				this._minEnumCol = source._minEnumCol;
				this._maxEnumCol = source._maxEnumCol;
			}
			else
			{
				this._columnCount = wrappers[0].ColumnCount;
				// -897 is ~896, which clears bits 128, 256 and 512.
				this._options &= -897;
			}
		}

		/// <summary>
		/// Each inner wrapper is copied, and the cursor state is carried over by the private
		/// constructor.
		/// </summary>
		public override IRangeDataWrapperFormulaNode GetCopy()
		{
			IRangeDataWrapperFormulaNode[] array = new IRangeDataWrapperFormulaNode[this._wrappers.Length];
			for (int i = array.Length - 1; i > -1; i--)
			{
				array[i] = this._wrappers[i].GetCopy();
			}
			return new RangeDataWrapperConcatV(this, array, true);
		}

		public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
		{
			IRangeDataWrapperFormulaNode[] array = new IRangeDataWrapperFormulaNode[this._wrappers.Length];
			for (int i = array.Length - 1; i > -1; i--)
			{
				array[i] = this._wrappers[i].GetCopy(relInfo);
			}
			return new RangeDataWrapperConcatV(this, array, true);
		}

		/// <summary>
		/// Reverses both the segment order and each segment's contents. The public constructor
		/// rebuilds _rowEnds because the row counts now come in the opposite order, and the result
		/// starts with a fresh cursor.
		/// </summary>
		public override IRangeDataWrapperFormulaNode Reverse()
		{
			IRangeDataWrapperFormulaNode[] array = new IRangeDataWrapperFormulaNode[this._wrappers.Length];
			for (int i = array.Length - 1; i > -1; i--)
			{
				array[i] = this._wrappers[array.Length - i - 1].Reverse();
			}
			RangeDataWrapperConcatV reversed = new RangeDataWrapperConcatV(this.RefMode, this.BaseType, array, this._defaultValue);
			reversed.ResetIterator();
			return reversed;
		}

		/// <summary>
		/// Transposing each segment turns the vertical stack into a horizontal one, so the result
		/// is a RangeDataWrapperConcatH.
		/// </summary>
		public override IRangeDataWrapperFormulaNode Transpose()
		{
			IRangeDataWrapperFormulaNode[] array = new IRangeDataWrapperFormulaNode[this._wrappers.Length];
			for (int i = array.Length - 1; i > -1; i--)
			{
				array[i] = this._wrappers[i].Transpose();
			}
			return new RangeDataWrapperConcatH(this.RefMode, this.BaseType, array, this._defaultValue);
		}

		public override bool ContainsVariableItem
		{
			get
			{
				IRangeDataWrapperFormulaNode[] wrappers = this._wrappers;
				for (int i = 0; i < wrappers.Length; i++)
				{
					IRangeDataWrapperFormulaNode wrapper = wrappers[i];
					if (wrapper.ContainsVariableItem)
					{
						return true;
					}
				}
				return false;
			}
		}

		public override int RowCount
		{
			get
			{
				return this._rowEnds[this._rowEnds.Length - 1];
			}
		}

		public override int ColumnCount
		{
			get
			{
				return this._columnCount;
			}
		}

		public override int DataCount
		{
			get
			{
				return this._rowEnds[this._rowEnds.Length - 1] * this._columnCount;
			}
		}

		/// <summary>
		/// Single and SingleRow are both fixed to false, whatever the actual shape.
		/// </summary>
		public override bool Single
		{
			get
			{
				return false;
			}
		}

		public override bool SingleRow
		{
			get
			{
				return false;
			}
		}

		public override bool SingleColumn
		{
			get
			{
				return this._columnCount < 2;
			}
		}

		public override int RowIndex
		{
			get
			{
				// Converts the local row to a global one: in segment 2 with _rowEnds [3, 5, 9],
				// local row 1 is global row 6.
				return (this._wrapperIndex == 0) ? this._segRowIndex : (this._rowEnds[this._wrapperIndex - 1] + this._segRowIndex);
			}
		}

		public override int ColumnIndex
		{
			get
			{
				return this._segColIndex;
			}
		}

		public override IFormulaCalcNode GetValue(int row, int col)
		{
			// Rows in the first segment need no offset. For other rows, a miss in
			// Array.BinarySearch returns the complement of the first end greater than row, so
			// -num-1 is the segment and _rowEnds[-num-2] is its start. An exact hit means row is
			// the first row of the next segment. With [3, 5, 9], row 4 gives -2, so segment 1,
			// local row 1; row 5 is found at index 1, so segment 2, local row 0.
			if (row < this._rowEnds[0])
			{
				return this._wrappers[0].GetValue(row, col);
			}
			int num = Array.BinarySearch<int>(this._rowEnds, row);
			if (num < 0)
			{
				return this._wrappers[-num - 1].GetValue(row - this._rowEnds[-num - 2], col);
			}
			return this._wrappers[num + 1].GetValue(0, col);
		}

		public override void ResetIterator()
		{
			// Only the column is marked; the next MoveNext sees it is negative and restarts from
			// segment 0.
			this._segColIndex = -1;
		}

		public override bool MoveNext()
		{
			// First call after a reset: start before segment 0 and advance to the first segment
			// that has anything to visit.
			if (this._segColIndex < 0)
			{
				this._wrapperIndex = -1;
				return this.MoveToNextSeg();
			}
			if (this._wrapperIndex < 0)
			{
				return false;
			}
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = this._wrappers[this._wrapperIndex];
			// Sparse mode: the cursor follows the inner wrapper to its next item, and when the
			// inner wrapper runs out, enumeration continues with the next segment.
			if ((this._options & 256) != 0)
			{
				if (rangeDataWrapperFormulaNode.MoveNext())
				{
					this._segRowIndex = rangeDataWrapperFormulaNode.RowIndex;
					this._segColIndex = rangeDataWrapperFormulaNode.ColumnIndex;
					return true;
				}
				return this.MoveToNextSeg();
			}
			else
			{
				// Dense mode: if the inner iterator stands on the cell just visited, advance it;
				// if it has no further item, set the end flag so the remaining cells read as
				// default.
				if ((this._options & 512) == 0 && this._segColIndex == rangeDataWrapperFormulaNode.ColumnIndex && this._segRowIndex == rangeDataWrapperFormulaNode.RowIndex && !rangeDataWrapperFormulaNode.MoveNext())
				{
					this._options |= 512;
				}
				// Step one cell right, wrap to the next row, and leave the segment after its last
				// row.
				this._segColIndex++;
				if (this._segColIndex >= this._columnCount)
				{
					this._segRowIndex++;
					if (this._segRowIndex >= rangeDataWrapperFormulaNode.RowCount)
					{
						return this.MoveToNextSeg();
					}
					this._segColIndex = 0;
				}
				return true;
			}
		}

		public override IFormulaCalcNode Current
		{
			get
			{
				IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = this._wrappers[this._wrapperIndex];
				// The inner item is returned only when the inner iterator stands on exactly the
				// cursor's cell; any other cell in a dense segment is a gap and takes the inner
				// wrapper's default.
				if ((this._options & 512) == 0 && this._segColIndex == rangeDataWrapperFormulaNode.ColumnIndex && this._segRowIndex == rangeDataWrapperFormulaNode.RowIndex)
				{
					return rangeDataWrapperFormulaNode.Current;
				}
				return rangeDataWrapperFormulaNode.DefaultValue;
			}
		}

		public override bool MoveToSequence(int dataIndex)
		{
			// Row-major sequence: with 4 columns, index 9 is row 2, column 1.
			return this.MoveTo(dataIndex / this._columnCount, dataIndex % this._columnCount);
		}

		public override bool MoveTo(int row, int col)
		{
			// Fast paths on the current global row: the same cell needs no work, and the next
			// column is a single MoveNext step.
			if (this._wrapperIndex > -1 && row == this.RowIndex)
			{
				if (col == this._segColIndex)
				{
					return true;
				}
				if (col == this._segColIndex + 1)
				{
					return this.MoveNext();
				}
			}

			// Same segment lookup as GetValue: a miss gives the insertion point, and a hit on an
			// end row selects the following segment.
			int num = Array.BinarySearch<int>(this._rowEnds, row);
			if (num < 0)
			{
				num = -num - 1;
			}
			else
			{
				num++;
			}

			this._wrapperIndex = num;
			if (num > 0)
			{
				row -= this._rowEnds[num - 1];
			}
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = this._wrappers[num];
			// Dense segment: the cursor is set to exactly (row, col). The inner MoveTo result then
			// decides whether inner items remain (both flags cleared) or the end flag is set so
			// the cells read as default.
			if (!rangeDataWrapperFormulaNode.DefaultValue.EqualsValue(this._defaultValue))
			{
				this._segRowIndex = row;
				this._segColIndex = col;
				if (rangeDataWrapperFormulaNode.MoveTo(row, col))
				{
					// -769 clears bits 256 and 512; the -257 below clears only 256.
					this._options &= -769;
				}
				else
				{
					this._options &= -257;
					this._options |= 512;
				}
				return true;
			}
			// Sparse segment: the cursor moves to wherever the inner wrapper landed, which may lie
			// after the requested cell; if nothing is found there, the search carries on in later
			// segments.
			if (rangeDataWrapperFormulaNode.MoveTo(row, col))
			{
				this._options |= 256;
				this._options &= -513;
				this._segRowIndex = rangeDataWrapperFormulaNode.RowIndex;
				this._segColIndex = rangeDataWrapperFormulaNode.ColumnIndex;
				return true;
			}
			return this.MoveToNextSeg();
		}

		private bool MoveToNextSeg()
		{
			// Advances to the next segment that InitSeg accepts; once past the last segment,
			// _wrapperIndex is set back to -1 and false is returned.
			this._wrapperIndex++;
			if (this._wrapperIndex >= this._wrappers.Length)
			{
				this._wrapperIndex = -1;
				return false;
			}
			if (this.InitSeg())
			{
				return true;
			}
			this._wrapperIndex++;
			if (this._wrapperIndex == this._wrappers.Length)
			{
				this._wrapperIndex = -1;
				return false;
			}
			while (!this.InitSeg())
			{
				this._wrapperIndex++;
				if (this._wrapperIndex == this._wrappers.Length)
				{
					this._wrapperIndex = -1;
					return false;
				}
			}
			return true;
		}

		private bool InitSeg()
		{
			// Resets the segment's iterator and chooses its mode. A segment whose default differs
			// from this wrapper's default is always accepted, because each of its cells must be
			// visited even if it holds no items. Otherwise the segment is accepted only if its
			// inner wrapper yields an item.
			IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = this._wrappers[this._wrapperIndex];
			rangeDataWrapperFormulaNode.ResetIterator();
			if (!rangeDataWrapperFormulaNode.DefaultValue.EqualsValue(this._defaultValue))
			{
				this._segRowIndex = 0;
				this._segColIndex = 0;
				if (rangeDataWrapperFormulaNode.MoveNext())
				{
					this._options &= -769;
				}
				else
				{
					this._options &= -257;
					this._options |= 512;
				}
				return true;
			}
			if (rangeDataWrapperFormulaNode.MoveNext())
			{
				this._options |= 256;
				this._options &= -513;
				this._segRowIndex = rangeDataWrapperFormulaNode.RowIndex;
				this._segColIndex = rangeDataWrapperFormulaNode.ColumnIndex;
				return true;
			}
			this._options |= 512;
			return false;
		}

		public override IFormulaCalcNode DefaultValue
		{
			get
			{
				return this._defaultValue;
			}
		}

		public override IFormulaCalcNode DefaultValueWithoutRecursion
		{
			get
			{
				return this._defaultValue;
			}
		}

		public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
		{
			// Delegates to the segment that holds row, using the same lookup as GetValue.
			if (row < this._rowEnds[0])
			{
				return this._wrappers[0].GetSingleRow(row);
			}
			int num = Array.BinarySearch<int>(this._rowEnds, row);
			if (num < 0)
			{
				return this._wrappers[-num - 1].GetSingleRow(row - this._rowEnds[-num - 2]);
			}
			return this._wrappers[num + 1].GetSingleRow(0);
		}

		public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
		{
			if (row < this._rowEnds[0])
			{
				return this._wrappers[0].GetSingleRow(row, colOffset, colCount, refMode, baseType);
			}
			int num = Array.BinarySearch<int>(this._rowEnds, row);
			if (num < 0)
			{
				return this._wrappers[-num - 1].GetSingleRow(row - this._rowEnds[-num - 2], colOffset, colCount, refMode, baseType);
			}
			return this._wrappers[num + 1].GetSingleRow(0, colOffset, colCount, refMode, baseType);
		}

		public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
		{
			// With one column this wrapper is already the column. Otherwise each segment is cut to
			// that column; the cut keeps every segment's row count, so _rowEnds can be shared.
			if (this._columnCount == 1)
			{
				return this;
			}
			IRangeDataWrapperFormulaNode[] array = new IRangeDataWrapperFormulaNode[this._wrappers.Length];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = this._wrappers[i].GetSingleColumn(column);
			}
			RangeDataWrapperConcatV result = new RangeDataWrapperConcatV(this, array, false);
			result.ResetIterator();
			return result;
		}

		public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
		{
			if (this._columnCount == 1)
			{
				if (this.IsOf(refMode, baseType))
				{
					return this;
				}
				// The copy is retagged with the requested mode and type, and this instance is left
				// unchanged.
				RangeDataWrapperConcatV copy = (RangeDataWrapperConcatV)this.GetCopy();
				copy.Update(refMode, baseType);
				return copy;
			}
			else
			{
				int num;
				// Find the segment that holds rowOffset and make rowOffset local to it.
				if (rowOffset < this._rowEnds[0])
				{
					num = 0;
				}
				else
				{
					num = Array.BinarySearch<int>(this._rowEnds, rowOffset);
					if (num < 0)
					{
						num = -num - 1;
						rowOffset -= this._rowEnds[num - 1];
					}
					else
					{
						num++;
						rowOffset = 0;
					}
				}
				// A slice that fits inside one segment is delegated to that segment as a whole.
				if (rowOffset + rowCount <= this._wrappers[num].RowCount)
				{
					return this._wrappers[num].GetSingleColumn(column, rowOffset, rowCount, refMode, baseType);
				}
				// Otherwise find the segment holding the exclusive global end row, searching only
				// later entries. Example: with _rowEnds [3, 5, 9], rowOffset 1 and rowCount 6, the
				// start segment is 0 and end row 7 falls before 9, so num2 is 2. The slice then
				// takes rows 1 and 2 of segment 0, both rows of segment 1 and 2 rows of segment 2.
				int num2 = Array.BinarySearch<int>(this._rowEnds, num + 1, this._rowEnds.Length - num - 1, ((num == 0) ? rowOffset : (rowOffset + this._rowEnds[num - 1])) + rowCount);
				if (num2 < 0)
				{
					num2 = -num2 - 1;
				}
				IRangeDataWrapperFormulaNode[] array = new IRangeDataWrapperFormulaNode[num2 - num + 1];
				// The first piece runs to the end of the start segment, the last piece runs from
				// row 0 up to the end row, and any segments in between are taken whole.
				array[0] = this._wrappers[num].GetSingleColumn(column, rowOffset, this._wrappers[num].RowCount - rowOffset, refMode, baseType);
				array[array.Length - 1] = this._wrappers[num2].GetSingleColumn(column, 0, ((num == 0) ? rowOffset : (rowOffset + this._rowEnds[num - 1])) + rowCount - this._rowEnds[num2 - 1], refMode, baseType);
				if (num + 1 < num2)
				{
					for (int i = num + 1; i < num2; i++)
					{
						array[i - num] = this._wrappers[i].GetSingleColumn(column, 0, this._wrappers[i].RowCount, refMode, baseType);
					}
				}
				return new RangeDataWrapperConcatV(refMode, baseType, array, this._defaultValue);
			}
		}

		public override IRangeDataWrapperFormulaNode GetCachedWrapper(FormulaCalcRelInfo relInfo)
		{
			// The new array is allocated only when some segment returns a different cached
			// wrapper, and the earlier unchanged segments are copied in at that moment; if none
			// changed, this instance is returned.
			IRangeDataWrapperFormulaNode[] array = null;
			for (int i = 0; i < this._wrappers.Length; i++)
			{
				IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = this._wrappers[i];
				if (rangeDataWrapperFormulaNode != null)
				{
					IRangeDataWrapperFormulaNode cachedWrapper = rangeDataWrapperFormulaNode.GetCachedWrapper(relInfo);
					if (cachedWrapper != rangeDataWrapperFormulaNode)
					{
						if (array == null)
						{
							array = new IRangeDataWrapperFormulaNode[this._wrappers.Length];
							if (i > 0)
							{
								Array.Copy(this._wrappers, 0, array, 0, i);
							}
						}
						array[i] = cachedWrapper;
					}
					else if (array != null)
					{
						array[i] = cachedWrapper;
					}
				}
			}
			if (array == null)
			{
				return this;
			}
			return new RangeDataWrapperConcatV(this, array, true);
		}

		/// <summary>
		/// Idle only when every non-null segment is idle; the setter pushes the value down to each
		/// non-null segment.
		/// </summary>
		public override bool IsIdle
		{
			get
			{
                for (int i = 0; i < this._wrappers.Length; i++)
				{
                    IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = this._wrappers[i];
					if (rangeDataWrapperFormulaNode != null && !rangeDataWrapperFormulaNode.IsIdle)
					{
						return false;
					}
				}
				return true;
			}
			set
			{
                for (int i = 0; i < this._wrappers.Length; i++)
				{
                    IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = this._wrappers[i];
					if (rangeDataWrapperFormulaNode != null)
					{
						rangeDataWrapperFormulaNode.IsIdle = value;
					}
				}
			}
		}

		/// <summary>
		/// Shiftable only if every non-null segment is shiftable in the same direction.
		/// </summary>
		public override bool ShiftableRowForRangeFormula
		{
			get
			{
                for (int i = 0; i < this._wrappers.Length; i++)
				{
                    IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = this._wrappers[i];
					if (rangeDataWrapperFormulaNode != null && !rangeDataWrapperFormulaNode.ShiftableRowForRangeFormula)
					{
						return false;
					}
				}
				return true;
			}
		}

		public override bool ShiftableColumnForRangeFormula
		{
			get
			{
                for (int i = 0; i < this._wrappers.Length; i++)
				{
                    IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = this._wrappers[i];
					if (rangeDataWrapperFormulaNode != null && !rangeDataWrapperFormulaNode.ShiftableColumnForRangeFormula)
					{
						return false;
					}
				}
				return true;
			}
		}

		public override bool EnumerableEdgeInited
		{
			get
			{
				return (this._options & 128) != 0;
			}
		}

		public override int MinEnumerableRowIndex
		{
			get
			{
				if ((this._options & 128) == 0)
				{
					this.InitEdge();
				}
				return this._minEnumRow;
			}
		}

		public override int MaxEnumerableRowIndex
		{
			get
			{
				if ((this._options & 128) == 0)
				{
					this.InitEdge();
				}
				return this._maxEnumRow;
			}
		}

		public override int MinEnumerableColumnIndex
		{
			get
			{
				if ((this._options & 128) == 0)
				{
					this.InitEdge();
				}
				return this._minEnumCol;
			}
		}

		public override int MaxEnumerableColumnIndex
		{
			get
			{
				if ((this._options & 128) == 0)
				{
					this.InitEdge();
				}
				return this._maxEnumCol;
			}
		}

		public override int MinEnumerableDataIndex
		{
			get
			{
				if ((this._options & 128) == 0)
				{
					this.InitEdge();
				}
				// Combines the box's top row and left column: with 4 columns, minRow 2 and minCol
				// 1 give 9, and that cell need not hold an item itself.
				return (this._maxEnumRow < 0) ? -1 : (this._minEnumRow * this._columnCount + this._minEnumCol);
			}
		}

		public override int MaxEnumerableDataIndex
		{
			get
			{
				if ((this._options & 128) == 0)
				{
					this.InitEdge();
				}
				return (this._maxEnumRow < 0) ? -1 : (this._maxEnumRow * this._columnCount + this._maxEnumCol);
			}
		}

		/// <summary>
		/// Builds the bounding box over all segments. A segment with no enumerable items still
		/// counts in full, across all its rows and columns, when its default differs from this
		/// wrapper's default. A segment with items adds its own box, shifted down by its start row.
		/// The minimum row comes from the first contributing segment and the maximum row from the
		/// last.
		/// </summary>
		private void InitEdge()
		{
			this._options |= 128;
			// _columnCount marks that no column has been found yet; it is turned into -1 at the
			// end.
			this._minEnumCol = this._columnCount;
			for (int i = 0; i < this._wrappers.Length; i++)
			{
				IRangeDataWrapperFormulaNode rangeDataWrapperFormulaNode = this._wrappers[i];
				int num = rangeDataWrapperFormulaNode.MaxEnumerableRowIndex;
				if (num < 0)
				{
					if (!rangeDataWrapperFormulaNode.DefaultValue.EqualsValue(this._defaultValue))
					{
						this._minEnumCol = 0;
						this._maxEnumCol = this._columnCount - 1;
						if (this._minEnumRow < 0)
						{
							this._minEnumRow = ((i > 0) ? this._rowEnds[i - 1] : 0);
						}
						this._maxEnumRow = this._rowEnds[i] - 1;
					}
				}
				else
				{
					if (this._minEnumRow < 0)
					{
						this._minEnumRow = rangeDataWrapperFormulaNode.MinEnumerableRowIndex + ((i > 0) ? this._rowEnds[i - 1] : 0);
					}
					this._maxEnumRow = num + ((i > 0) ? this._rowEnds[i - 1] : 0);
					this._minEnumCol = Math.Min(this._minEnumCol, rangeDataWrapperFormulaNode.MinEnumerableColumnIndex);
					this._maxEnumCol = Math.Max(this._maxEnumCol, rangeDataWrapperFormulaNode.MaxEnumerableColumnIndex);
				}
			}
			if (this._minEnumCol == this._columnCount)
			{
				this._minEnumCol = -1;
			}
		}
	}
}
