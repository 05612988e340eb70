/*
 * Presents the cells of one row between a start and an end column as a formula range operand, read
 * horizontally or, with the vertical option, as a single column, and optionally in reversed order.
 * The constructor scans the row storage once to find the first and last non-empty cells in the
 * span and keeps their columns as the enumerable bounds, so lookups outside those bounds answer
 * empty without touching storage. Random access (GetCellData, GetValueBySequence) maps a data
 * index to a sheet column and searches by position, reusing _rawPos as a search hint. Enumeration
 * (ResetIterator, MoveNext, MoveToSequence) walks a position enumerator and loads each non-empty
 * cell into _data. Sub-range, transpose, reverse and cached-array operations build new wrappers
 * over the same row data.
 */
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Calculation;
using Aspose.Cells.Internal.Porting;
using System;
using System.Runtime.CompilerServices;

namespace Aspose.Cells.FormulaModel
{
	internal class RangeDataWrapperCellsSingleRow : RangeDataWrapperCells
	{
		/// <summary>
		/// Bits of _options for idle, vertical (the span read as one column) and reversed order;
		/// the methods below test the literal values 0x100, 0x200 and 0x400 rather than these
		/// names.
		/// </summary>
		protected const int MASK_IDLE = 0x100;

		protected const int MASK_VERTICAL = 0x200;

		protected const int MASK_REVERSED = 0x400;

		/// <summary>
		/// Has the same value as MASK_REVERSED.
		/// </summary>
		protected const int MASK_LASTDEFINED3 = 0x400;

		private readonly int _startColumn;

		private readonly int _endColumn;

		/// <summary>
		/// Column of the first non-empty cell in the span, or -1 when the span has none;
		/// _maxEnumerableCol is the last such column. Equal values mean exactly one cell, which the
		/// main constructor leaves in _data.
		/// </summary>
		private readonly int _minEnumerableCol;

		private readonly int _maxEnumerableCol;

		private readonly AbstractRow _rowData;

		/// <summary>
		/// Enumerator over storage positions from _minEnumerableCol to _maxEnumerableCol; the main
		/// constructor leaves it null when fewer than two non-empty cells exist, and the methods
		/// reach it only after checking that min is below max.
		/// </summary>
		private readonly IPositionEnumerator _enumCell;

		/// <summary>
		/// Passed to every ToCellData call in this class instead of allocating a new CellData per
		/// cell.
		/// </summary>
		private readonly CellData _dataBuffer = new CellData();

		/// <summary>
		/// Storage position cursor: a search hint for GetPosition, and for a single cell a flag
		/// where -1 means MoveNext has not yet produced it.
		/// </summary>
		private int _rawPos = -1;

		public RangeDataWrapperCellsSingleRow(FormulaCalcRelInfo relInfo, Worksheet sheet, AbstractRow rowData, int startColumn, int endColumn)
			: this(relInfo, sheet, rowData, startColumn, endColumn, false, false)
		{
		}

		public RangeDataWrapperCellsSingleRow(FormulaCalcRelInfo relInfo, Worksheet sheet, AbstractRow rowData, int startColumn, int endColumn, bool vertical, bool reversed)
			: base(relInfo, sheet)
		{
			_rowData = rowData;
			_startColumn = startColumn;
			_endColumn = endColumn;
			if (vertical)
			{
				_options |= 512;
			}
			if (reversed)
			{
				_options |= 1024;
			}
			// num and num2 become the first and last non-empty columns; both stay -1 if the span
			// holds no non-empty cell.
			int num = -1;
			int num2 = -1;
			IPositionEnumerator positionEnumerator = null;
			int[] pos = new int[2]
			{
				-1,
				-1
			};
			// RangeIdToPos fills pos with the first and last stored positions inside the column
			// span and returns false when nothing is stored there, leaving the wrapper empty.
			if (rowData.RangeIdToPos(_startColumn, _endColumn, pos))
			{
				_rawPos = pos[0];
				// A stored entry of type 0 counts as empty here and in every later scan, so the
				// first real cell may lie further right.
				if (rowData.GetTypeByPosition(_rawPos) != 0)
				{
					_data = rowData.ToCellData(_rawPos, _dataBuffer, 7);
					num = _data.Column;
				}
				else
				{
					IPositionEnumerator positionEnumeratorBetween = rowData.GetPositionEnumeratorBetween(_startColumn, _rawPos, _endColumn, pos[1]);
					// The first result is discarded, as the start position _rawPos was already
					// tested above.
					positionEnumeratorBetween.MoveNext();
					while (true)
					{
						_rawPos = positionEnumeratorBetween.MoveNext();
						if (_rawPos < 0)
						{
							break;
						}
						if (rowData.GetTypeByPosition(_rawPos) != 0)
						{
							_data = rowData.ToCellData(_rawPos, _dataBuffer, 7);
							num = _data.Column;
							pos[0] = _rawPos;
							break;
						}
					}
				}
				if (num > -1)
				{
					// More stored positions follow the first cell, so the last non-empty one must
					// be found; otherwise the first cell is also the last.
					if (pos[1] > _rawPos)
					{
						if (rowData.GetTypeByPosition(pos[1]) != 0)
						{
							num2 = rowData.GetIdByPosition(pos[1]);
						}
						else
						{
							// Scans forward from the first cell, keeping the id of each non-empty
							// position seen, so num2 ends as the last one; _rawPos is then
							// restored to the first cell's position.
							IPositionEnumerator positionEnumeratorBetween2 = rowData.GetPositionEnumeratorBetween(num, _rawPos, _endColumn, pos[1], alwaysJumpEmpty: true);
							positionEnumeratorBetween2.MoveNext();
							num2 = num;
							while (true)
							{
								_rawPos = positionEnumeratorBetween2.MoveNext();
								if (_rawPos < 0)
								{
									break;
								}
								if (rowData.GetTypeByPosition(_rawPos) != 0)
								{
									num2 = rowData.GetIdByPosition(_rawPos);
									pos[1] = _rawPos;
								}
							}
							_rawPos = pos[0];
						}
						// An enumerator is built only for two or more cells; when the scan finds
						// only the first, num2 equals num and the single-cell path applies.
						if (num < num2)
						{
							positionEnumerator = rowData.GetPositionEnumeratorBetween(num, pos[0], num2, pos[1], reversed);
						}
					}
					else
					{
						num2 = num;
						positionEnumerator = null;
					}
				}
			}
			_enumCell = positionEnumerator;
			_minEnumerableCol = num;
			_maxEnumerableCol = num2;
		}

		/// <summary>
		/// Copies the bounds but rebuilds the enumerator by column id, so its direction follows the
		/// new options; unlike the main constructor it creates one even for a single cell, and the
		/// copy's _rawPos starts at -1.
		/// </summary>
		private RangeDataWrapperCellsSingleRow(RangeDataWrapperCellsSingleRow source, int options)
			: base(source, options)
		{
			_rowData = source._rowData;
			_startColumn = source._startColumn;
			_endColumn = source._endColumn;
			_minEnumerableCol = source._minEnumerableCol;
			_maxEnumerableCol = source._maxEnumerableCol;
			if (_maxEnumerableCol > -1)
			{
				_enumCell = _rowData.GetPositionEnumeratorBetweenId(_minEnumerableCol, _maxEnumerableCol, (_options & 0x400) != 0);
			}
			else
			{
				_enumCell = null;
			}
		}

		public override IRangeDataWrapperFormulaNode GetCopy()
		{
			return new RangeDataWrapperCellsSingleRow(this, _options);
		}

		public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
		{
			return new RangeDataWrapperCellsSingleRow(this, _options);
		}

		/// <summary>
		/// Toggles only the vertical bit; data order and bounds are unchanged.
		/// </summary>
		public override IRangeDataWrapperFormulaNode Transpose()
		{
			return new RangeDataWrapperCellsSingleRow(this, _options ^ 0x200);
		}

		public override IRangeDataWrapperFormulaNode Reverse()
		{
			return new RangeDataWrapperCellsSingleRow(this, _options ^ 0x400);
		}

		public override bool IsIdle
		{
			get
			{
				return (_options & 0x100) != 0;
			}
			set
			{
				SetFlag(256, value);
			}
		}

		/// <summary>
		/// The span length goes to rows when vertical and to columns otherwise; DataCount is that
		/// length either way.
		/// </summary>
		public override int RowCount
		{
			get
			{
				if ((_options & 0x200) != 0)
				{
					return _endColumn - _startColumn + 1;
				}
				return 1;
			}
		}

		public override int ColumnCount
		{
			get
			{
				if ((_options & 0x200) != 0)
				{
					return 1;
				}
				return _endColumn - _startColumn + 1;
			}
		}

		public override int DataCount => _endColumn - _startColumn + 1;

		public override bool Single => false;

		public override bool SingleRow => (_options & 0x200) == 0;

		public override bool SingleColumn => (_options & 0x200) != 0;

		public override CellData GetCellData(int row, int column)
		{
			// Vertical views index by row, horizontal ones by column; reversed counts back from
			// _endColumn. With columns 3..7, index 1 gives column 4 forward and column 6 reversed.
			int num = (((_options & 0x200) != 0) ? row : column);
			if ((_options & 0x400) != 0)
			{
				num = _endColumn - num;
			}
			else
			{
				num += _startColumn;
			}
			// Columns outside the non-empty bounds are known to be empty, so no storage search is
			// needed.
			if (num < _minEnumerableCol || num > _maxEnumerableCol)
			{
				return null;
			}
			if (_minEnumerableCol == _maxEnumerableCol)
			{
				return _data;
			}
			// The previous position is passed as a hint; a negative result means no cell at that
			// column and is turned back into a position with -r-1 so the hint stays usable.
			_rawPos = _rowData.GetPosition(num, _rawPos);
			if (_rawPos < 0)
			{
				_rawPos = -_rawPos - 1;
				return null;
			}
			return _rowData.ToCellData(_rawPos, _dataBuffer, _dataFields);
		}

		public override IFormulaCalcNode GetValue(int row, int column)
		{
			// Only column is passed on, as a data index, whatever the orientation.
			return GetValueBySequence(column);
		}

		public override IFormulaCalcNode GetValueBySequence(int dataIndex)
		{
			if ((_options & 0x400) != 0)
			{
				dataIndex = _endColumn - dataIndex;
			}
			else
			{
				dataIndex += _startColumn;
			}
			if (dataIndex < _minEnumerableCol || dataIndex > _maxEnumerableCol)
			{
				return FormulaCalcNodeNull.Instance;
			}
			// The lone cell's value is built once and cached in _value; other cells are built anew
			// on every call.
			if (_minEnumerableCol == _maxEnumerableCol)
			{
				if (_value != null)
				{
					return _value;
				}
				return _value = BuildValue();
			}
			_rawPos = _rowData.GetPosition(dataIndex, _rawPos);
			if (_rawPos < 0)
			{
				_rawPos = -_rawPos - 1;
				return FormulaCalcNodeNull.Instance;
			}
			return BuildValue(_rowData.ToCellData(_rawPos, _dataBuffer, 4));
		}

		public override void ResetIterator()
		{
			// Multi-cell spans rewind the enumerator; a single cell clears _rawPos so the next
			// MoveNext yields it once. The constructor leaves _rawPos at the cell's position, so
			// ResetIterator must run before the first MoveNext in that case.
			if (_maxEnumerableCol > _minEnumerableCol)
			{
				_enumCell.Reset();
			}
			else if (_minEnumerableCol > -1)
			{
				_rawPos = -1;
			}
		}

		public override bool MoveTo(int row, int col)
		{
			return MoveToSequence(col);
		}

		public override bool MoveToSequence(int dataIndex)
		{
			if (_minEnumerableCol < 0)
			{
				return false;
			}
			if ((_options & 0x400) != 0)
			{
				dataIndex = _endColumn - dataIndex;
			}
			else
			{
				dataIndex += _startColumn;
			}
			// Any index at or before the first cell lands on the first cell and returns true; past
			// the last cell returns false.
			if (dataIndex <= _minEnumerableCol)
			{
				if (_minEnumerableCol < _maxEnumerableCol)
				{
					_enumCell.Reset();
					_data = _rowData.ToCellData(_enumCell.MoveNext(), _dataBuffer, _dataFields);
					_value = null;
				}
				return true;
			}
			if (dataIndex > _maxEnumerableCol)
			{
				return false;
			}
			// Positions the enumerator at the target column, then MoveNext loads the next
			// non-empty cell from there.
			_enumCell.MoveToId(dataIndex);
			return MoveNext();
		}

		public override bool MoveNext()
		{
			if (_minEnumerableCol < 0)
			{
				return false;
			}
			// Single cell: _rawPos switches from -1 to 0 to mark it as produced; _data already
			// holds it.
			if (_minEnumerableCol == _maxEnumerableCol)
			{
				if (_rawPos > -1)
				{
					return false;
				}
				_rawPos = 0;
				return true;
			}
			int num = _enumCell.MoveNext();
			if (num < 0)
			{
				return false;
			}
			// Positions of type 0 are skipped; each loaded cell clears the _value built from the
			// previous one.
			if (_rowData.GetTypeByPosition(num) != 0)
			{
				_data = _rowData.ToCellData(num, _dataBuffer, _dataFields);
				_value = null;
				return true;
			}
			do
			{
				num = _enumCell.MoveNext();
				if (num < 0)
				{
					return false;
				}
			}
			while (_rowData.GetTypeByPosition(num) == 0);
			_data = _rowData.ToCellData(num, _dataBuffer, _dataFields);
			_value = null;
			return true;
		}

		public override int RowIndex
		{
			get
			{
				// Derived from _data.Column; with columns 3..7 and the current cell at column 4, a
				// vertical forward view gives 1 and a reversed one gives 3.
				if ((_options & 0x200) == 0)
				{
					return 0;
				}
				if ((_options & 0x400) != 0)
				{
					return _endColumn - _data.Column;
				}
				return _data.Column - _startColumn;
			}
		}

		public override int ColumnIndex
		{
			get
			{
				if ((_options & 0x200) == 0)
				{
					if ((_options & 0x400) != 0)
					{
						return _endColumn - _data.Column;
					}
					return _data.Column - _startColumn;
				}
				return 0;
			}
		}

		public override int DataIndex
		{
			get
			{
				if ((_options & 0x400) != 0)
				{
					return _endColumn - _data.Column;
				}
				return _data.Column - _startColumn;
			}
		}

		public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
		{
			// With no cells, a vertical view returns one null cell for the chosen row and a
			// horizontal one an empty 1 by N range; a horizontal view has only one row, so it
			// returns itself.
			if (_maxEnumerableCol < 0)
			{
				if ((_options & 0x200) != 0)
				{
					return new RangeDataWrapperSingle(FormulaCalcNodeNull.Instance, base.RefMode, BaseType);
				}
				return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, base.RefMode, BaseType, 1, _endColumn - _startColumn + 1);
			}
			if ((_options & 0x200) != 0)
			{
				return BuildSingleWrapper(GetCellData(row, 0), base.RefMode, BaseType);
			}
			return this;
		}

		public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
		{
			if (_maxEnumerableCol < 0)
			{
				if ((_options & 0x200) != 0)
				{
					return new RangeDataWrapperSingle(FormulaCalcNodeNull.Instance, refMode, baseType);
				}
				return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, refMode, baseType, 1, colCount);
			}
			if ((_options & 0x200) != 0)
			{
				return BuildSingleWrapper(GetCellData(row, 0), refMode, baseType);
			}
			if (colOffset == 0 && colCount == _endColumn - _startColumn + 1)
			{
				return this;
			}
			// Reversed: colOffset becomes the sheet column of the sub-range's first element, and
			// the new wrapper covers the colCount columns ending there. With columns 3..7, offset
			// 1 and count 2 it covers columns 5..6 read from 6 down; a sub-range wholly outside
			// the non-empty bounds returns an empty range.
			if ((_options & 0x400) != 0)
			{
				colOffset = _endColumn - colOffset;
				if (colOffset < _minEnumerableCol || colOffset - colCount >= _maxEnumerableCol)
				{
					return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, refMode, baseType, 1, colCount);
				}
				RangeDataWrapperCellsSingleRow rangeDataWrapperCellsSingleRow = new RangeDataWrapperCellsSingleRow(_relInfo, _sheet, _rowData, colOffset - colCount + 1, colOffset, vertical: false, reversed: true);
				rangeDataWrapperCellsSingleRow.Update(refMode, baseType);
				return rangeDataWrapperCellsSingleRow;
			}
			// Forward: the sub-range is columns colOffset+_startColumn through that plus
			// colCount-1.
			colOffset += _startColumn;
			if (colOffset > _maxEnumerableCol || colOffset + colCount <= _minEnumerableCol)
			{
				return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, refMode, baseType, 1, colCount);
			}
			RangeDataWrapperCellsSingleRow rangeDataWrapperCellsSingleRow2 = new RangeDataWrapperCellsSingleRow(_relInfo, _sheet, _rowData, colOffset, colOffset + colCount - 1, vertical: false, reversed: false);
			rangeDataWrapperCellsSingleRow2.Update(refMode, baseType);
			return rangeDataWrapperCellsSingleRow2;
		}

		public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
		{
			// Mirror of GetSingleRow: a vertical view is itself the single column, and a
			// horizontal one yields one cell.
			if (_maxEnumerableCol < 0)
			{
				if ((_options & 0x200) != 0)
				{
					return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, base.RefMode, BaseType, _endColumn - _startColumn + 1, 1);
				}
				return new RangeDataWrapperSingle(FormulaCalcNodeNull.Instance, base.RefMode, BaseType);
			}
			if ((_options & 0x200) != 0)
			{
				return this;
			}
			return BuildSingleWrapper(GetCellData(0, column), base.RefMode, BaseType);
		}

		public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
		{
			if (_maxEnumerableCol < 0)
			{
				if ((_options & 0x200) != 0)
				{
					return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, refMode, baseType, rowCount, 1);
				}
				return new RangeDataWrapperSingle(FormulaCalcNodeNull.Instance, refMode, baseType);
			}
			if ((_options & 0x200) != 0)
			{
				// The full span is reused as is when ref mode and base type already match;
				// otherwise a copy is retyped with Update.
				if (rowOffset == 0 && rowCount == _endColumn - _startColumn + 1)
				{
					if (base.IsOf(refMode, baseType))
					{
						return this;
					}
					RangeDataWrapperCellsSingleRow rangeDataWrapperCellsSingleRow = new RangeDataWrapperCellsSingleRow(this, _options);
					rangeDataWrapperCellsSingleRow.Update(refMode, baseType);
					return rangeDataWrapperCellsSingleRow;
				}
				// Same offset mapping as the horizontal sub-range in GetSingleRow, with rows in
				// place of columns.
				if ((_options & 0x400) != 0)
				{
					rowOffset = _endColumn - rowOffset;
					if (rowOffset < _minEnumerableCol || rowOffset - rowCount >= _maxEnumerableCol)
					{
						return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, refMode, baseType, rowCount, 1);
					}
					RangeDataWrapperCellsSingleRow rangeDataWrapperCellsSingleRow2 = new RangeDataWrapperCellsSingleRow(_relInfo, _sheet, _rowData, rowOffset - rowCount + 1, rowOffset, vertical: true, reversed: true);
					rangeDataWrapperCellsSingleRow2.Update(refMode, baseType);
					return rangeDataWrapperCellsSingleRow2;
				}
				rowOffset += _startColumn;
				if (rowOffset > _maxEnumerableCol || rowOffset + rowCount <= _minEnumerableCol)
				{
					return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, refMode, baseType, rowCount, 1);
				}
				RangeDataWrapperCellsSingleRow rangeDataWrapperCellsSingleRow3 = new RangeDataWrapperCellsSingleRow(_relInfo, _sheet, _rowData, rowOffset, rowOffset + rowCount - 1, vertical: true, reversed: false);
				rangeDataWrapperCellsSingleRow3.Update(refMode, baseType);
				return rangeDataWrapperCellsSingleRow3;
			}
			return BuildSingleWrapper(GetCellData(0, column), refMode, baseType);
		}

		public override IRangeDataWrapperFormulaNode GetCachedWrapper(FormulaCalcRelInfo relInfo)
		{
			// Materializes the values between the first and last non-empty columns into an array,
			// filling empty slots with the null node; when reversed, slots are counted from the
			// far bound.
			if (_maxEnumerableCol < 0)
			{
				return new RangeDataWrapperEmpty(FormulaCalcNodeNull.Instance, base.RefMode, BaseType, 1, ColumnCount);
			}
			IFormulaCalcNode[] array;
			bool flag = false;
			if (_maxEnumerableCol == _minEnumerableCol)
			{
				if (_value == null)
				{
					_value = BuildValue();
				}
				array = new IFormulaCalcNode[1]
				{
					_value
				};
			}
			else
			{
				array = new IFormulaCalcNode[_maxEnumerableCol - _minEnumerableCol + 1];
				object[] array2 = array;
				PalArrayUtil.Fill(array2, 0, array.Length, FormulaCalcNodeNull.Instance);
				_enumCell.Reset();
				int num;
				while (true)
				{
					num = _enumCell.MoveNext();
					if (num < 0)
					{
						break;
					}
					if (_rowData.GetTypeByPosition(num) != 0)
					{
						CellData cellData = _rowData.ToCellData(num, _dataBuffer, 5);
						// Records whether any cell holds a formula, passed on as containsFormula.
						if (!flag && cellData.RawType == RawCellValueType.Formula)
						{
							flag = true;
						}
						array[(_options & 0x400) != 0 ? (_maxEnumerableCol - cellData.Column) : (cellData.Column - _minEnumerableCol)] = BuildValue(cellData);
					}
				}
				// The scan moved the shared enumerator, so it is put back just past the current
				// cell (one column lower when reversed) to let an enumeration in progress
				// continue.
				if (_data != null)
				{
					_enumCell.MoveToId(((_options & 0x400) != 0) ? (_data.Column - 1) : (_data.Column + 1));
				}
			}
			// The offset argument is the start column minus the first non-empty column, or the
			// reversed equivalent, so it is zero or negative. With columns 3..7 and cells at 4..6
			// it is -1, and data index 1 maps to array slot 0 in both directions.
			return new RangeDataWrapperArray1D(base.RefMode, BaseType, FormulaNodeValueUtil.BuildArray(array, 0, array.Length, FormulaCalcNodeNull.Instance), (_options & 0x200) != 0, ((_options & 0x400) != 0) ? (_maxEnumerableCol - _endColumn) : (_startColumn - _minEnumerableCol), ColumnCount, FormulaCalcNodeNull.Instance, -1, cached: false, containsFormula: flag);
		}

		public override bool EnumerableEdgeInited => true;

		public override int MinEnumerableRowIndex
		{
			get
			{
				// Enumerable bounds expressed as view indices; reversal swaps which stored bound
				// gives the minimum. With columns 3..7, cells at 4..6 and reversed order, data
				// indices run from 1 to 3.
				if (_maxEnumerableCol < 0)
				{
					return -1;
				}
				if ((_options & 0x200) != 0)
				{
					if ((_options & 0x400) != 0)
					{
						return _endColumn - _maxEnumerableCol;
					}
					return _minEnumerableCol - _startColumn;
				}
				return 0;
			}
		}

		public override int MaxEnumerableRowIndex
		{
			get
			{
				if (_maxEnumerableCol < 0)
				{
					return -1;
				}
				if ((_options & 0x200) != 0)
				{
					if ((_options & 0x400) != 0)
					{
						return _endColumn - _minEnumerableCol;
					}
					return _maxEnumerableCol - _startColumn;
				}
				return 0;
			}
		}

		public override int MinEnumerableColumnIndex
		{
			get
			{
				if (_maxEnumerableCol < 0)
				{
					return -1;
				}
				if ((_options & 0x200) != 0)
				{
					return 0;
				}
				if ((_options & 0x400) != 0)
				{
					return _endColumn - _maxEnumerableCol;
				}
				return _minEnumerableCol - _startColumn;
			}
		}

		public override int MaxEnumerableColumnIndex
		{
			get
			{
				if (_maxEnumerableCol < 0)
				{
					return -1;
				}
				if ((_options & 0x200) != 0)
				{
					return 0;
				}
				if ((_options & 0x400) != 0)
				{
					return _endColumn - _minEnumerableCol;
				}
				return _maxEnumerableCol - _startColumn;
			}
		}

		public override int MinEnumerableDataIndex
		{
			get
			{
				if (_maxEnumerableCol < 0)
				{
					return -1;
				}
				if ((_options & 0x400) != 0)
				{
					return _endColumn - _maxEnumerableCol;
				}
				return _minEnumerableCol - _startColumn;
			}
		}

		public override int MaxEnumerableDataIndex
		{
			get
			{
				if (_maxEnumerableCol < 0)
				{
					return -1;
				}
				if ((_options & 0x400) != 0)
				{
					return _endColumn - _minEnumerableCol;
				}
				return _maxEnumerableCol - _startColumn;
			}
		}
	}
}
