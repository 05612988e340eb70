/*
 * Presents a list of per-sheet range wrappers as one tall range. Sheet i occupies rows
 * i*_heightPerSheet through (i+1)*_heightPerSheet-1, and all sheets share one column count. Reads
 * and single-row requests go to one sheet, found by dividing the row by the height; single-column
 * and cached requests build a new instance from per-sheet results. Iteration walks the sheets in
 * order, keeping the active child in _wrapper and its position in _sheetIndex. ResetIterator or
 * MoveTo must run before MoveNext, because a new instance starts with _sheetIndex already past the
 * last sheet.
 */
using System;
namespace Aspose.Cells.FormulaModel
{
	internal class RangeDataWrapperMultipleSheets : RangeDataWrapperAbstract
	{
		protected new const int MASK_LASTDEFINED2 = 64;
		/// <summary>
		/// Child per sheet, indexed by sheet position. A null entry marks a sheet with nothing to
		/// enumerate, whether it was passed in as null or dropped by the constructor. The
		/// constructor keeps the caller's array itself, so entries it nulls are nulled in that
		/// array too.
		/// </summary>
		private IRangeDataWrapperFormulaNode[] _wrapperSheets;
		private int _heightPerSheet;
		private int _columnCount;
		private int _minEnumerableRow;
		private int _maxEnumerableRow;
		private int _minEnumerableCol;
		private int _maxEnumerableCol;
		private int _sheetIndex;
		private IRangeDataWrapperFormulaNode _wrapper;
		/// <summary>
		/// Computes the combined enumerable bounds in one pass. Row bounds come from the first and
		/// last sheets that have data, offset by their sheet position: with height 10, an empty
		/// sheet 0, sheet 1 at rows 2..5 and sheet 2 at rows 0..3, the result is rows 12..23.
		/// Column bounds are the min and max across those sheets.
		/// </summary>
		public RangeDataWrapperMultipleSheets(RefMode refMode, FormulaNodeType baseType, IRangeDataWrapperFormulaNode[] wrappers, int heightPerSheet, int columnCount) : base(refMode, baseType)
		{
			_wrapperSheets = wrappers;
			_heightPerSheet = heightPerSheet;
			_columnCount = columnCount;
			int minEnumerableRow = -1;
			int maxEnumerableRow = -1;
			int minEnumerableCol = System.Int32.MaxValue;
			int maxEnumerableCol = -1;
			// Decremented so it holds the last column index. Once the max column reaches it, no
			// sheet can widen it further and the lookup stops, just as the min lookup stops at 0.
			columnCount--;
			int maxEnumerableRowOfSheet;
			for (int ind = 0; ind < wrappers.Length; ind++)
			{
				IRangeDataWrapperFormulaNode wrapper = wrappers[ind];
				if (wrapper == null)
				{
					continue;
				}
				maxEnumerableRowOfSheet = wrapper.MaxEnumerableRowIndex;
				if (maxEnumerableRowOfSheet > -1)
				{
					maxEnumerableRow = ind * heightPerSheet + maxEnumerableRowOfSheet;
					if (minEnumerableRow < 0)
					{
						minEnumerableRow = ind * heightPerSheet + wrapper.MinEnumerableRowIndex;
					}
					if (minEnumerableCol > 0)
					{
						minEnumerableCol = System.Math.Min(wrapper.MinEnumerableColumnIndex, minEnumerableCol);
					}
					if (maxEnumerableCol < columnCount)
					{
						maxEnumerableCol = System.Math.Max(wrapper.MaxEnumerableColumnIndex, maxEnumerableCol);
					}
				}
				else
				{
					// Sheets with nothing to enumerate are dropped here, so iteration and lookups
					// skip them later.
					wrappers[ind] = null;
				}
			}
			// With no data at all, every bound is -1, which ResetIterator reads as nothing to
			// walk.
			if (maxEnumerableRow < 0)
			{
				_maxEnumerableRow = -1;
				_minEnumerableRow = -1;
				_maxEnumerableCol = -1;
				_minEnumerableCol = -1;
			}
			else
			{
				_maxEnumerableRow = maxEnumerableRow;
				_minEnumerableRow = minEnumerableRow;
				_maxEnumerableCol = maxEnumerableCol;
				_minEnumerableCol = minEnumerableCol;
			}
			// Starts in the exhausted state, so MoveNext returns false until ResetIterator or
			// MoveTo positions it.
			_sheetIndex = wrappers.Length;
		}
		/// <summary>
		/// Copies each non-null child, passing relInfo when it is given. The bounds are carried
		/// over rather than recomputed, and the iterator starts exhausted.
		/// </summary>
		private RangeDataWrapperMultipleSheets(RangeDataWrapperMultipleSheets source, FormulaCalcRelInfo relInfo) : base(source._options)
		{
			_wrapperSheets = new IRangeDataWrapperFormulaNode[source._wrapperSheets.Length];
			if (relInfo == null)
			{
				for (int ind = 0; ind < _wrapperSheets.Length; ind++)
				{
					if (source._wrapperSheets[ind] != null)
					{
						_wrapperSheets[ind] = source._wrapperSheets[ind].GetCopy();
					}
				}
			}
			else
			{
				for (int ind = 0; ind < _wrapperSheets.Length; ind++)
				{
					if (source._wrapperSheets[ind] != null)
					{
						_wrapperSheets[ind] = source._wrapperSheets[ind].GetCopy(relInfo);
					}
				}
			}
			_heightPerSheet = source._heightPerSheet;
			_columnCount = source._columnCount;
			_minEnumerableRow = source._minEnumerableRow;
			_maxEnumerableRow = source._maxEnumerableRow;
			_minEnumerableCol = source._minEnumerableCol;
			_maxEnumerableCol = source._maxEnumerableCol;
			_sheetIndex = _wrapperSheets.Length;
		}
		public override IRangeDataWrapperFormulaNode GetCopy()
		{
			return new Aspose.Cells.FormulaModel.RangeDataWrapperMultipleSheets(this, null);
		}
		public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
		{
			return new Aspose.Cells.FormulaModel.RangeDataWrapperMultipleSheets(this, relInfo);
		}
		public override bool ContainsVariableItem
		{
			get
			{
				foreach (IRangeDataWrapperFormulaNode wrapper in _wrapperSheets)
				{
					if (wrapper != null && wrapper.ContainsVariableItem)
					{
						return true;
					}
				}
				return false;
			}
		}
		internal IRangeDataWrapperFormulaNode[] Wrappers
		{
			get
			{
				return _wrapperSheets;
			}
		}
		public override int RowCount
		{
			get
			{
				// Every sheet contributes a full block of rows, empty or not, so row positions
				// stay aligned with sheet indexes.
				return _heightPerSheet * _wrapperSheets.Length;
			}
		}
		public override int ColumnCount
		{
			get
			{
				return _columnCount;
			}
		}
		public override int DataCount
		{
			get
			{
				return RowCount * _columnCount;
			}
		}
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
				return _columnCount < 2;
			}
		}
		public override IFormulaCalcNode GetValue(int row, int column)
		{
			// Routes by sheet block: with height 10, row 23 reads row 3 of sheet 2. A dropped
			// sheet reads as null.
			IRangeDataWrapperFormulaNode wrapper = _wrapperSheets[row / _heightPerSheet];
			if (wrapper == null)
			{
				return null;
			}
			return wrapper.GetValue(row % _heightPerSheet, column);
		}
		public override void ResetIterator()
		{
			if (_maxEnumerableRow < 0)
			{
				return;
			}
			_sheetIndex = 0;
			// Starts at the first sheet. If that sheet was dropped, it scans forward to the first
			// non-null sheet and resets that one instead.
			_wrapper = _wrapperSheets[0];
			if (_wrapper != null)
			{
				_wrapper.ResetIterator();
			}
			else
			{
				while (true)
				{
					_sheetIndex++;
					if (_sheetIndex == _wrapperSheets.Length)
					{
						return;
					}
					_wrapper = _wrapperSheets[_sheetIndex];
					if (_wrapper != null)
					{
						_wrapper.ResetIterator();
						return;
					}
				}
			}
		}
		public override bool MoveTo(int row, int col)
		{
			// Chooses the sheet by row block. If that sheet was dropped or its MoveTo fails,
			// iteration continues from the start of the next non-null sheet that yields an item.
			_sheetIndex = row / _heightPerSheet;
			_wrapper = _wrapperSheets[_sheetIndex];
			if (_wrapper != null && _wrapper.MoveTo(row % _heightPerSheet, col))
			{
				return true;
			}
			return MoveToNextSheet();
		}
		public override bool MoveToSequence(int dataIndex)
		{
			// Row-major split: with 3 columns, index 7 is row 2, column 1.
			int col = dataIndex % _columnCount;
			int row = dataIndex / _columnCount;
			return MoveTo(row, col);
		}
		public override bool MoveNext()
		{
			// _sheetIndex equal to the sheet count marks exhaustion; the constructors set it
			// there, and so does running past the last sheet.
			if (_sheetIndex < _wrapperSheets.Length)
			{
				if (_wrapper.MoveNext())
				{
					return true;
				}
				return MoveToNextSheet();
			}
			return false;
		}
		private bool MoveToNextSheet()
		{
			// Resets and tries each following non-null sheet until one yields an item. Sheets that
			// reset but yield nothing are skipped.
			while (true)
			{
				_sheetIndex++;
				if (_sheetIndex == _wrapperSheets.Length)
				{
					return false;
				}
				_wrapper = _wrapperSheets[_sheetIndex];
				if (_wrapper != null)
				{
					_wrapper.ResetIterator();
					if (_wrapper.MoveNext())
					{
						return true;
					}
				}
			}
		}
		public override IFormulaCalcNode Current
		{
			get
			{
				return _wrapper.Current;
			}
		}
		public override int RowIndex
		{
			get
			{
				// Turns the child's local row back into a combined row: with height 10, sheet 2 at
				// local row 3 is row 23.
				return _heightPerSheet * _sheetIndex + _wrapper.RowIndex;
			}
		}
		public override int ColumnIndex
		{
			get
			{
				return _wrapper.ColumnIndex;
			}
		}
		public override int DataIndex
		{
			get
			{
				// Row-major index over the combined range, built from the combined row and the
				// shared column count.
				return (_heightPerSheet * _sheetIndex + _wrapper.RowIndex) * _columnCount + _wrapper.ColumnIndex;
			}
		}
		public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
		{
			IRangeDataWrapperFormulaNode wrapper = _wrapperSheets[row / _heightPerSheet];
			if (wrapper == null)
			{
				// A dropped sheet still answers with a one-row, full-width range of null values.
				return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, RefMode, BaseType, 1, _columnCount);
			}
			return wrapper.GetSingleRow(row % _heightPerSheet);
		}
		public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
		{
			IRangeDataWrapperFormulaNode wrapper = _wrapperSheets[row / _heightPerSheet];
			if (wrapper == null)
			{
				return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, refMode, baseType, 1, colCount);
			}
			return wrapper.GetSingleRow(row % _heightPerSheet, colOffset, colCount, refMode, baseType);
		}
		public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
		{
			// Builds a multi-sheet range of the same shape but one column wide. The constructor
			// runs again on the result, so it recomputes the bounds and drops children that have
			// nothing to enumerate.
			IRangeDataWrapperFormulaNode[] wrappers = new IRangeDataWrapperFormulaNode[_wrapperSheets.Length];
			for (int i = 0; i < wrappers.Length; i++)
			{
				if (_wrapperSheets[i] != null)
				{
					wrappers[i] = _wrapperSheets[i].GetSingleColumn(column);
				}
			}
			return new Aspose.Cells.FormulaModel.RangeDataWrapperMultipleSheets(this.RefMode, BaseType, wrappers, _heightPerSheet, 1);
		}
		public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
		{
			IRangeDataWrapperFormulaNode[] wrappers = new IRangeDataWrapperFormulaNode[_wrapperSheets.Length];
			for (int i = 0; i < wrappers.Length; i++)
			{
				if (_wrapperSheets[i] != null)
				{
					wrappers[i] = _wrapperSheets[i].GetSingleColumn(column, rowOffset, rowCount);
				}
			}
			return new Aspose.Cells.FormulaModel.RangeDataWrapperMultipleSheets(refMode, baseType, wrappers, _heightPerSheet, 1);
		}
		public override IRangeDataWrapperFormulaNode GetCachedWrapper(FormulaCalcRelInfo relInfo)
		{
			// Returns this unless some child's cached wrapper differs by reference. At the first
			// child that differs, the earlier entries are copied as they are, and each later
			// non-null child is asked for its cached wrapper before a new instance is built from
			// the result.
			IRangeDataWrapperFormulaNode[] newWrappers = null;
			for (int ind = 0; ind < _wrapperSheets.Length; ind++)
			{
				if (_wrapperSheets[ind] != null)
				{
					IRangeDataWrapperFormulaNode newWrapper = _wrapperSheets[ind].GetCachedWrapper(relInfo);
					if (newWrapper != _wrapperSheets[ind])
					{
						newWrappers = new IRangeDataWrapperFormulaNode[_wrapperSheets.Length];
						System.Array.Copy(_wrapperSheets, 0, newWrappers, 0, ind);
						newWrappers[ind] = newWrapper;
						ind++;
						for (; ind < _wrapperSheets.Length; ind++)
						{
							if (_wrapperSheets[ind] != null)
							{
								newWrappers[ind] = _wrapperSheets[ind].GetCachedWrapper(relInfo);
							}
						}
						return new Aspose.Cells.FormulaModel.RangeDataWrapperMultipleSheets(this.RefMode, BaseType, newWrappers, _heightPerSheet, _columnCount);
					}
				}
			}
			return this;
		}
		public override bool IsIdle
		{
			get
			{
				// Idle only when every non-null sheet is idle; the setter pushes the value to all
				// of them.
				for (int wrapperInc = 0; wrapperInc < _wrapperSheets.Length; wrapperInc++)
				{
					if (_wrapperSheets[wrapperInc] != null && !_wrapperSheets[wrapperInc].IsIdle)
					{
						return false;
					}
				}
				return true;
			}
			set
			{
				for (int wrapperInc = 0; wrapperInc < _wrapperSheets.Length; wrapperInc++)
				{
					if (_wrapperSheets[wrapperInc] != null)
					{
						_wrapperSheets[wrapperInc].IsIdle = value;
					}
				}
			}
		}
		public override bool ShiftableRowForRangeFormula
		{
			get
			{
				// A row shift is allowed only if every non-null sheet allows it; dropped sheets do
				// not block it.
				for (int wrapperInc = 0; wrapperInc < _wrapperSheets.Length; wrapperInc++)
				{
					if (_wrapperSheets[wrapperInc] != null && !_wrapperSheets[wrapperInc].ShiftableRowForRangeFormula)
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
				for (int wrapperInc = 0; wrapperInc < _wrapperSheets.Length; wrapperInc++)
				{
					if (_wrapperSheets[wrapperInc] != null && !_wrapperSheets[wrapperInc].ShiftableColumnForRangeFormula)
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
				// Both constructors set the bounds, so they are ready from the start.
				return true;
			}
		}
		public override int MinEnumerableRowIndex
		{
			get
			{
				return _minEnumerableRow;
			}
		}
		public override int MaxEnumerableRowIndex
		{
			get
			{
				return _maxEnumerableRow;
			}
		}
		public override int MinEnumerableColumnIndex
		{
			get
			{
				return _minEnumerableCol;
			}
		}
		public override int MaxEnumerableColumnIndex
		{
			get
			{
				return _maxEnumerableCol;
			}
		}
	}
}
