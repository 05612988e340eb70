/*
 * Presents a window of a one-dimensional formula array as a range that is a single row or a single
 * column. Positions outside the array, or equal to the default value, read as that default.
 * `_offsetInArr` maps data index 0 to an array index, and `InitForOffset` clips the window to the
 * array. `InitEdge` later trims that span to its first and last non-default entries, so lookups,
 * iteration and double conversion can skip default runs. Slices, transposes and reversals become
 * new wrappers over the same array, and `Shift` moves the window when the formula's base cell
 * moves.
 */
using Aspose.Cells.Common.Utilities;
using Aspose.Cells.Common.Utilities.Extensions;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Metafile;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Utilities;
using System;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Aspose.Cells.FormulaModel;

internal class RangeDataWrapperArray1D : RangeDataWrapperAbstract
{
	/// <summary>
	/// Bits kept in `_options`. The methods below test them by literal values (0x80 idle, 0x100
	/// variable item, 0x200 edge trimmed, 0x400 vertical, 0x800 shiftable, 0x1000 empty), not by
	/// these names.
	/// </summary>
	protected const int MASK_IDLE = 128;

	protected const int MASK_HASVAR = 256;

	protected const int MASK_EDGEINITED = 512;

	protected const int MASK_VERTICAL = 1024;

	protected const int MASK_SHIFT = 2048;

	protected const int MASK_EMPTY = 4096;

	protected const int MASK_LASTDEFINED2 = 4096;

	/// <summary>
	/// Shared by reference with every copy, slice or transpose made from this wrapper, so values
	/// are never duplicated.
	/// </summary>
	private readonly IFormulaArray1DWrapper _arr;

	private readonly IFormulaCalcNode _defaultValue;

	/// <summary>
	/// Number of cells in the window, which may run past either end of the array. Below 2, the
	/// wrapper behaves as one value held in `_value`.
	/// </summary>
	private readonly int _totalCount;

	/// <summary>
	/// Row (vertical) or column (horizontal) of the formula cell that the current offset belongs
	/// to. `Shift` moves the offset by the change in this index.
	/// </summary>
	private int _baseCellIndex;

	/// <summary>
	/// Array index of data index 0. It may be negative or past the array end, and cells mapped
	/// there read as the default.
	/// </summary>
	private int _offsetInArr;

	/// <summary>
	/// Inclusive array indices bounding the entries that may be non-default. They hold the clipped
	/// window before `InitEdge` and the trimmed span after it, and both are -1 when the window is
	/// empty.
	/// </summary>
	private int _minEnumerableIndex;

	private int _maxEnumerableIndex;

	/// <summary>
	/// Array index, not data index, of the iteration position. `DataIndex` subtracts `_offsetInArr`
	/// to convert it.
	/// </summary>
	private int _cursor;

	/// <summary>
	/// Current element while iterating, or the whole content of a window with fewer than 2 cells.
	/// </summary>
	private IFormulaCalcNode _value;

	/// <summary>
	/// Flags are set first and all fields assigned before `InitForOffset`, because it reads every
	/// one of them to clip the window.
	/// </summary>
	public RangeDataWrapperArray1D(RefMode refMode, FormulaNodeType baseType, IFormulaArray1DWrapper arr, bool vertical, int offsetArr, int totalCount, IFormulaCalcNode defaultValue, int baseCellIndex, bool shiftable, bool hasVar)
		: base(refMode, baseType)
	{
		if (vertical)
		{
			_options |= 1024;
		}
		if (shiftable)
		{
			_options |= 2048;
		}
		if (hasVar)
		{
			_options |= 256;
		}
		_arr = arr;
		_defaultValue = defaultValue;
		_totalCount = totalCount;
		_offsetInArr = offsetArr;
		_baseCellIndex = baseCellIndex;
		InitForOffset();
	}

	/// <summary>
	/// Copies cached edges, cursor and value so no re-scan is needed. Edges are array indices, so
	/// they stay valid when only the orientation bit in `options` changes.
	/// </summary>
	private RangeDataWrapperArray1D(RangeDataWrapperArray1D source, int options)
		: base(options)
	{
		_arr = source._arr;
		_offsetInArr = source._offsetInArr;
		_totalCount = source._totalCount;
		_defaultValue = source._defaultValue;
		_baseCellIndex = source._baseCellIndex;
		_minEnumerableIndex = source._minEnumerableIndex;
		_maxEnumerableIndex = source._maxEnumerableIndex;
		_cursor = source._cursor;
		_value = source._value;
	}

	/// <summary>
	/// Builds a wrapper over a new window of `arr`, so `InitForOffset` recomputes the edges and,
	/// except for an empty window, the cursor as well.
	/// </summary>
	private RangeDataWrapperArray1D(RangeDataWrapperArray1D source, int options, IFormulaArray1DWrapper arr, int offsetArr, int totalCount)
		: base(options)
	{
		_arr = arr;
		_offsetInArr = offsetArr;
		_totalCount = totalCount;
		_defaultValue = source._defaultValue;
		_baseCellIndex = source._baseCellIndex;
		_cursor = source._cursor;
		_value = source._value;
		InitForOffset();
	}

	public override IRangeDataWrapperFormulaNode GetCopy()
	{
		return new RangeDataWrapperArray1D(this, _options);
	}

	/// <summary>
	/// `relInfo` is not used; this gives the same result as the parameterless copy.
	/// </summary>
	public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
	{
		return new RangeDataWrapperArray1D(this, _options);
	}

	public override IRangeDataWrapperFormulaNode Transpose()
	{
		// Toggling 0x400 swaps `RowCount` and `ColumnCount` while the data and cached edges stay
		// the same.
		return new RangeDataWrapperArray1D(this, _options ^ 0x400);
	}

	public override IRangeDataWrapperFormulaNode Reverse()
	{
		// Mirrors the window for the reversed array. With length 10, offset 2 and count 3 (indices
		// 2..4), the new window starts at 10-2-3 = 5.
		return new RangeDataWrapperArray1D(this, _options, new FormulaArray1DReversed(_arr), _arr.Length - _offsetInArr - _totalCount, _totalCount);
	}

	public override bool IsIdle
	{
		get
		{
			return (_options & 0x80) != 0;
		}
		set
		{
			SetFlag(128, value);
		}
	}

	public override bool ContainsVariableItem => (_options & 0x100) != 0;

	public override int RowCount => ((_options & 0x400) != 0) ? _totalCount : 1;

	public override int ColumnCount => ((_options & 0x400) != 0) ? 1 : _totalCount;

	public override int DataCount => _totalCount;

	public override bool Single => _totalCount < 2;

	public override bool SingleRow => _totalCount < 2 || (_options & 0x400) == 0;

	public override bool SingleColumn => _totalCount < 2 || (_options & 0x400) != 0;

	/// <summary>
	/// For a window of two or more cells, the coordinate along the orientation is shifted into
	/// array space. Only indices inside [`_minEnumerableIndex`, `_maxEnumerableIndex`] hit the
	/// array, and anything else, including out-of-window positions, yields `_defaultValue`.
	/// </summary>
	public override IFormulaCalcNode GetValue(int row, int column)
	{
		if (_totalCount < 2)
		{
			return _value;
		}
		if ((_options & 0x1000) != 0)
		{
			return _defaultValue;
		}
		if ((_options & 0x400) != 0)
		{
			row += _offsetInArr;
			if (row >= _minEnumerableIndex && row <= _maxEnumerableIndex)
			{
				return _arr.ToCalcNode(row);
			}
		}
		else
		{
			column += _offsetInArr;
			if (column >= _minEnumerableIndex && column <= _maxEnumerableIndex)
			{
				return _arr.ToCalcNode(column);
			}
		}
		return _defaultValue;
	}

	/// <summary>
	/// Same lookup as `GetValue` but by position along the window, ignoring orientation.
	/// </summary>
	public override IFormulaCalcNode GetValueBySequence(int dataIndex)
	{
		if (_totalCount < 2)
		{
			return _value;
		}
		if ((_options & 0x1000) != 0)
		{
			return _defaultValue;
		}
		dataIndex += _offsetInArr;
		if (dataIndex >= _minEnumerableIndex && dataIndex <= _maxEnumerableIndex)
		{
			return _arr.ToCalcNode(dataIndex);
		}
		return _defaultValue;
	}

	/// <summary>
	/// Places the cursor one before the first candidate, so the next `MoveNext` examines
	/// `_minEnumerableIndex` first.
	/// </summary>
	public override void ResetIterator()
	{
		if (_totalCount < 2 || (_options & 0x1000) != 0)
		{
			return;
		}
		_cursor = _minEnumerableIndex - 1;
	}

	/// <summary>
	/// Only the coordinate along the orientation matters; the other one is ignored.
	/// </summary>
	public override bool MoveTo(int row, int col)
	{
		return MoveToSequence(((_options & 0x400) != 0) ? row : col);
	}

	/// <summary>
	/// Moves to the first non-default entry at or after `dataIndex` and returns whether one exists,
	/// leaving it in `Current`.
	/// </summary>
	public override bool MoveToSequence(int dataIndex)
	{
		if (_totalCount < 2 || (_options & 0x1000) != 0)
		{
			return false;
		}
		dataIndex += _offsetInArr;
		if (dataIndex <= _minEnumerableIndex)
		{
			// Once edges are trimmed, `_minEnumerableIndex` is known to be non-default, so it can
			// be taken without scanning.
			if ((_options & 0x200) != 0)
			{
				_cursor = _minEnumerableIndex;
				_value = _arr.ToCalcNode(_cursor);
				return true;
			}
			if (_cursor == _minEnumerableIndex)
			{
				return true;
			}
			_cursor = _minEnumerableIndex - 1;
		}
		else
		{
			// Already positioned here by an earlier move; the result is true unless the cursor has
			// run past the end.
			if (dataIndex == _cursor)
			{
				return _cursor <= _maxEnumerableIndex;
			}
			if (dataIndex > _maxEnumerableIndex)
			{
				_cursor = _maxEnumerableIndex + 1;
				return false;
			}
			// Backing up one lets `MoveNext` land on the first non-default entry at or after
			// `dataIndex`. For example, with offset 3 and `dataIndex` 2, the cursor becomes 4 and
			// scanning starts at array index 5.
			_cursor = dataIndex - 1;
		}
		return MoveNext();
	}

	/// <summary>
	/// Advances past every entry for which `EqualsValue` matches the default, so iteration visits
	/// only non-default cells. On false, the cursor is left beyond `_maxEnumerableIndex`.
	/// </summary>
	public override bool MoveNext()
	{
		if (_totalCount < 2 || (_options & 0x1000) != 0)
		{
			return false;
		}
		_cursor++;
		if (_cursor > _maxEnumerableIndex)
		{
			return false;
		}
		if (!_arr.EqualsValue(_cursor, _defaultValue))
		{
			_value = _arr.ToCalcNode(_cursor);
			return true;
		}
		while (true)
		{
			_cursor++;
			if (_cursor > _maxEnumerableIndex)
			{
				break;
			}
			if (!_arr.EqualsValue(_cursor, _defaultValue))
			{
				_value = _arr.ToCalcNode(_cursor);
				return true;
			}
		}
		return false;
	}

	public override IFormulaCalcNode Current => _value;

	public override int RowIndex => ((_options & 0x400) != 0) ? (_cursor - _offsetInArr) : 0;

	public override int ColumnIndex => ((_options & 0x400) != 0) ? 0 : (_cursor - _offsetInArr);

	public override int DataIndex => _cursor - _offsetInArr;

	/// <summary>
	/// A vertical window yields the one cell at `row`, while a horizontal window is already a
	/// single row and is returned as is.
	/// </summary>
	public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
	{
		if ((_options & 0x400) != 0)
		{
			row += _offsetInArr;
			IFormulaCalcNode single;
			if (row < _minEnumerableIndex || row > _maxEnumerableIndex)
			{
				single = _defaultValue;
			}
			else
			{
				single = _arr.ToCalcNode(row);
			}
			return new RangeDataWrapperSingle(single, RefMode, BaseType, ContainsVariableItem);
		}
		return this;
	}

	public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
	{
		if ((_options & 0x400) != 0)
		{
			row += _offsetInArr;
			IFormulaCalcNode single;
			if (row < _minEnumerableIndex || row > _maxEnumerableIndex)
			{
				single = _defaultValue;
			}
			else
			{
				single = _arr.ToCalcNode(row);
			}
			return new RangeDataWrapperSingle(single, refMode, baseType, ContainsVariableItem);
		}
		// Requesting the whole width keeps this wrapper, or a copy with only `refMode`/`baseType`
		// updated.
		if (colOffset == 0 && colCount == _totalCount)
		{
			if (IsOf(refMode, baseType))
			{
				return this;
			}
			return new RangeDataWrapperArray1D(this, RangeDataWrapperAbstract.Update(_options, refMode, baseType));
		}
		colOffset += _offsetInArr;
		// No overlap with the array means every cell is default. For example, with offset -5 and
		// count 3 the window spans -5..-3, 3-5 < 1 holds, and the result is an empty wrapper.
		if (colOffset >= _arr.Length || colOffset + colCount < 1)
		{
			return new RangeDataWrapperEmpty(_defaultValue, refMode, baseType, 1, colCount);
		}
		return new RangeDataWrapperArray1D(this, RangeDataWrapperAbstract.Update(_options, refMode, baseType), _arr, colOffset, colCount);
	}

	/// <summary>
	/// A vertical window is already a single column; a horizontal one yields the cell at `column`.
	/// </summary>
	public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
	{
		if ((_options & 0x400) != 0)
		{
			return this;
		}
		column += _offsetInArr;
		IFormulaCalcNode single;
		if (column < _minEnumerableIndex || column > _maxEnumerableIndex)
		{
			single = _defaultValue;
		}
		else
		{
			single = _arr.ToCalcNode(column);
		}
		return new RangeDataWrapperSingle(single, RefMode, BaseType, ContainsVariableItem);
	}

	public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
	{
		// Vertical case mirrors the horizontal slicing in `GetSingleRow`, using rows and a
		// `rowCount` x 1 empty shape.
		if ((_options & 0x400) != 0)
		{
			if (rowOffset == 0 && rowCount == _totalCount)
			{
				if (IsOf(refMode, baseType))
				{
					return this;
				}
				return new RangeDataWrapperArray1D(this, RangeDataWrapperAbstract.Update(_options, refMode, baseType));
			}
			rowOffset += _offsetInArr;
			if (rowOffset >= _arr.Length || rowOffset + rowCount < 1)
			{
				return new RangeDataWrapperEmpty(_defaultValue, refMode, baseType, rowCount, 1);
			}
			return new RangeDataWrapperArray1D(this, RangeDataWrapperAbstract.Update(_options, refMode, baseType), _arr, rowOffset, rowCount);
		}
		column += _offsetInArr;
		IFormulaCalcNode single;
		if (column < _minEnumerableIndex || column > _maxEnumerableIndex)
		{
			single = _defaultValue;
		}
		else
		{
			single = _arr.ToCalcNode(column);
		}
		return new RangeDataWrapperSingle(single, refMode, baseType, ContainsVariableItem);
	}

	public override IRangeDataWrapperFormulaNode To1D(int dataOffset, int dataCount, bool vertical, RefMode refMode, FormulaNodeType baseType)
	{
		// The shortcut applies only when offset, count and orientation all match this window.
		if (dataOffset == 0 && dataCount == _totalCount && vertical == ((_options & 0x400) != 0))
		{
			if (IsOf(refMode, baseType))
			{
				return this;
			}
			return new RangeDataWrapperArray1D(this, RangeDataWrapperAbstract.Update(_options, refMode, baseType));
		}
		dataOffset += _offsetInArr;
		if (dataOffset + dataCount < 1 || dataOffset >= _arr.Length)
		{
			if (vertical)
			{
				return new RangeDataWrapperEmpty(_defaultValue, refMode, baseType, dataCount, 1);
			}
			return new RangeDataWrapperEmpty(_defaultValue, refMode, baseType, 1, dataCount);
		}
		// When the requested orientation differs from this window's, the vertical bit is toggled
		// on the slice.
		return new RangeDataWrapperArray1D(this, (vertical == ((_options & 0x400) != 0)) ? RangeDataWrapperAbstract.Update(_options, refMode, baseType) : (RangeDataWrapperAbstract.Update(_options, refMode, baseType) ^ 0x400), _arr, dataOffset, dataCount);
	}

	public override bool IsDefault(IFormulaCalcNode value)
	{
		// A window with fewer than 2 cells compares against its one value instead of the default.
		return RangeDataWrapperAbstract.IsDefault(value, (_totalCount < 2) ? _value : _defaultValue);
	}

	public override IFormulaCalcNode DefaultValue => (_totalCount >= 2) ? _defaultValue : _value;

	public override IFormulaCalcNode DefaultValueWithoutRecursion => (_totalCount >= 2) ? _defaultValue : _value;

	/// <summary>
	/// 0xC00 covers the vertical and shiftable bits. Both set means the window moves along rows,
	/// and shiftable alone means it moves along columns.
	/// </summary>
	public override bool ShiftableRowForRangeFormula => (_options & 0xC00) == 3072;

	public override bool ShiftableColumnForRangeFormula => (_options & 0xC00) == 2048;

	/// <summary>
	/// For example, with base 5 and a new base row 7, the offset grows by 2. The edges are then
	/// rebuilt because the window covers different array entries.
	/// </summary>
	public override void Shift(FormulaCalcRelInfo relInfo)
	{
		if ((_options & 0x800) == 0)
		{
			return;
		}
		if ((_options & 0x400) != 0)
		{
			if (relInfo.BaseRow != _baseCellIndex)
			{
				_offsetInArr += relInfo.BaseRow - _baseCellIndex;
				_baseCellIndex = relInfo.BaseRow;
				InitForOffset();
			}
		}
		else if (relInfo.BaseColumn != _baseCellIndex)
		{
			_offsetInArr += relInfo.BaseColumn - _baseCellIndex;
			_baseCellIndex = relInfo.BaseColumn;
			InitForOffset();
		}
	}

	public override bool EnumerableEdgeInited => (_options & 0x200) != 0;

	public override int MinEnumerableRowIndex
	{
		get
		{
			// Edges are trimmed lazily on first request. Empty windows report -1, and the axis
			// across the orientation always reports 0.
			if ((_options & 0x200) == 0)
			{
				InitEdge();
			}
			return ((_options & 0x1000) != 0) ? (-1) : (((_options & 0x400) != 0) ? (_minEnumerableIndex - _offsetInArr) : 0);
		}
	}

	public override int MaxEnumerableRowIndex
	{
		get
		{
			if ((_options & 0x200) == 0)
			{
				InitEdge();
			}
			return ((_options & 0x1000) != 0) ? (-1) : (((_options & 0x400) != 0) ? (_maxEnumerableIndex - _offsetInArr) : 0);
		}
	}

	public override int MinEnumerableColumnIndex
	{
		get
		{
			if ((_options & 0x200) == 0)
			{
				InitEdge();
			}
			return ((_options & 0x1000) != 0) ? (-1) : (((_options & 0x400) != 0) ? 0 : (_minEnumerableIndex - _offsetInArr));
		}
	}

	public override int MaxEnumerableColumnIndex
	{
		get
		{
			if ((_options & 0x200) == 0)
			{
				InitEdge();
			}
			return ((_options & 0x1000) != 0) ? (-1) : (((_options & 0x400) != 0) ? 0 : (_maxEnumerableIndex - _offsetInArr));
		}
	}

	public override int MinEnumerableDataIndex
	{
		get
		{
			if ((_options & 0x200) == 0)
			{
				InitEdge();
			}
			return ((_options & 0x1000) != 0) ? (-1) : (_minEnumerableIndex - _offsetInArr);
		}
	}

	public override int MaxEnumerableDataIndex
	{
		get
		{
			if ((_options & 0x200) == 0)
			{
				InitEdge();
			}
			return ((_options & 0x1000) != 0) ? (-1) : (_maxEnumerableIndex - _offsetInArr);
		}
	}

	/// <summary>
	/// Expands the 1D bounds into [startRow, startColumn, endRow, endColumn], with 0 on the axis
	/// that has one cell, so `edge` needs at least four slots.
	/// </summary>
	public override bool GetEnumerableEdge2DForRangeFormula(FormulaCalcRelInfo relInfo, int[] edge)
	{
		if (GetEnumerableEdge1DForRangeFormula(relInfo, edge))
		{
			if ((_options & 0x400) != 0)
			{
				edge[2] = edge[1];
				edge[1] = 0;
				edge[3] = 0;
			}
			else
			{
				edge[3] = edge[1];
				edge[1] = edge[0];
				edge[0] = 0;
				edge[2] = 0;
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Without shifting, this returns the cached trimmed bounds relative to the window. With
	/// shifting, it scans the span covered by every position of the range formula instead.
	/// </summary>
	public override bool GetEnumerableEdge1DForRangeFormula(FormulaCalcRelInfo relInfo, int[] edge)
	{
		if ((_options & 0x800) == 0)
		{
			if ((_options & 0x200) == 0)
			{
				InitEdge();
			}
			if ((_options & 0x1000) != 0)
			{
				return false;
			}
			edge[0] = _minEnumerableIndex - _offsetInArr;
			edge[1] = _maxEnumerableIndex - _offsetInArr;
			return true;
		}
		// Exclusive array end: the window as placed for the area's last row or column. For
		// example, with offset 0, count 3, base 2 and end row 5, it is min(length, 6).
		int num = Math.Min(_arr.Length, _offsetInArr + _totalCount + (((_options & 0x400) != 0) ? relInfo.RangeFormulaArea.EndRow : relInfo.RangeFormulaArea.EndColumn) - _baseCellIndex);
		// Array index of data index 0 when the window is placed for the area's first row or
		// column. Edges are reported relative to it.
		int num2 = _offsetInArr + (((_options & 0x400) != 0) ? relInfo.RangeFormulaArea.StartRow : relInfo.RangeFormulaArea.StartColumn) - _baseCellIndex;
		for (int i = Math.Max(0, num2); i < num; i++)
		{
			if (_arr.EqualsValue(i, _defaultValue))
			{
				continue;
			}
			// First non-default found; the search then steps backward from the end, down to just
			// above it, for the last non-default. If none is found, both edges coincide.
			edge[0] = i - num2;
			num--;
			if (i < num)
			{
				while (true)
				{
					if (!_arr.EqualsValue(num, _defaultValue))
					{
						edge[1] = num - num2;
						return true;
					}
					num--;
					if (num == i)
					{
						break;
					}
				}
				edge[1] = i - num2;
				return true;
			}
			edge[1] = i - num2;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Writes the window's values as doubles into `arrValue` and returns a node whose value is the
	/// count written, or an error node. Single and empty windows are handled by
	/// `SingleToDoubleArray` or just a count when defaults are not processed.
	/// </summary>
	public override IFormulaCalcNode ToDoubleArray(double[] arrValue, FormulaCalcRelInfo relInfo, FormulaValueOptions opts)
	{
		if (_totalCount < 2 || (_options & 0x1000) != 0)
		{
			if (!opts.ProcessDefault)
			{
				return (_totalCount < 2) ? FormulaCalcNodeDouble.VALUENODE_ONE : new FormulaCalcNodeDouble(_totalCount);
			}
			return SingleToDoubleArray(arrValue, _defaultValue, relInfo, opts, _totalCount);
		}
		FormulaCalcNodeDouble formulaCalcNodeDouble = null;
		// Number of leading default cells before the first enumerable entry.
		int num = _minEnumerableIndex - _offsetInArr;
		// The default value only needs converting when leading or trailing default runs exist and
		// they are either filled or shrunk away.
		if ((opts.ShrinkArray || opts.ProcessDefault) && (num > 0 || _maxEnumerableIndex - _offsetInArr < _totalCount - 1))
		{
			IFormulaCalcNode singleValue = _defaultValue.GetSingleValue(relInfo);
			if (singleValue.IsErrorNode)
			{
				if (opts.FailOnError)
				{
					FormulaNodeError errorOnError = opts.ErrorOnError;
					return (errorOnError != null) ? errorOnError : singleValue;
				}
				// With `ShrinkArray`, an unusable default drops the leading run, so array values
				// are packed from slot 0.
				if (opts.ShrinkArray)
				{
					num = 0;
				}
			}
			else
			{
				formulaCalcNodeDouble = singleValue.ToDoubleValue(relInfo, opts.AcceptedType);
				if (formulaCalcNodeDouble != null)
				{
					if (num > 0 && opts.ProcessDefault)
					{
						PalArrayUtil.Fill(arrValue, 0, num, formulaCalcNodeDouble.DoubleValue);
					}
				}
				else
				{
					if (opts.ErrorOnReject != null)
					{
						return opts.ErrorOnReject;
					}
					if (opts.ShrinkArray)
					{
						num = 0;
					}
				}
			}
		}
		// Writes the enumerable span after the leading run, capped to the space left in
		// `arrValue`.
		IFormulaCalcNode arrayResult = _arr.ToDoubleArray(_minEnumerableIndex, arrValue, num, Math.Min(_maxEnumerableIndex - _minEnumerableIndex + 1, arrValue.Length - num), relInfo, opts);
		if (arrayResult.IsErrorNode)
		{
			return arrayResult;
		}
		// Trailing defaults are appended after what the array call wrote. For example, with total
		// 5, min 1, max 2 and offset 0, the leading fill is 1, the array writes 2 if it reports 2,
		// and 2 more are filled, so the result is 5.
		if (formulaCalcNodeDouble != null && _maxEnumerableIndex - _offsetInArr < _totalCount - 1)
		{
			num += ((FormulaCalcNodeDouble)arrayResult).IntValue;
			int num2 = _totalCount - 1 - _maxEnumerableIndex + _offsetInArr;
			if (opts.ProcessDefault)
			{
				PalArrayUtil.Fill(arrValue, num, num + num2, formulaCalcNodeDouble.DoubleValue);
			}
			return new FormulaCalcNodeDouble(num + num2);
		}
		if (num > 0)
		{
			return new FormulaCalcNodeDouble(num + ((FormulaCalcNodeDouble)arrayResult).IntValue);
		}
		return arrayResult;
	}

	public override FormulaNodeError ToDoubleArray(double[][] arrValue, FormulaCalcRelInfo relInfo, FormulaValueOptions opts)
	{
		// A vertical window needs a temporary row that is later spread down column 0; a horizontal
		// one writes straight into the first row.
		double[] array = (((_options & 0x400) != 0) ? new double[Math.Min(arrValue.Length, _totalCount)] : arrValue[0]);
		IFormulaCalcNode formulaCalcNode;
		if (opts.ShrinkArray)
		{
			// Shrinking is switched off so each cell keeps its grid position, then switched back
			// on for the caller.
			opts.ShrinkArray = false;
			formulaCalcNode = ToDoubleArray(array, relInfo, opts);
			opts.ShrinkArray = true;
		}
		else
		{
			formulaCalcNode = ToDoubleArray(array, relInfo, opts);
		}
		if (formulaCalcNode.IsErrorNode)
		{
			return (FormulaNodeError)formulaCalcNode;
		}
		if ((_options & 0x400) != 0)
		{
			for (int i = 0; i < array.Length; i++)
			{
				arrValue[i][0] = array[i];
			}
		}
		// Null signals success; failures return the error node.
		return null;
	}

	/// <summary>
	/// Returns the data index of the first cell whose single value is an error, or -1. Default runs
	/// are checked through `_defaultValue`.
	/// </summary>
	public override int ToFirstError(FormulaCalcRelInfo relInfo, bool resetIterator)
	{
		if (_totalCount < 2)
		{
			return _value.GetSingleValue(relInfo).IsErrorNode ? 0 : (-1);
		}
		if ((_options & 0x1000) != 0)
		{
			return _defaultValue.GetSingleValue(relInfo).IsErrorNode ? 0 : (-1);
		}
		bool flag = true;
		// Leading default cells exist, so an error default makes index 0 the answer. Otherwise the
		// default is known not to be an error, and the trailing check can be skipped.
		if (_minEnumerableIndex > _offsetInArr)
		{
			if (_defaultValue.GetSingleValue(relInfo).IsErrorNode)
			{
				return 0;
			}
			flag = false;
		}
		if (_arr.DataType == FormulaArrayDataType.CalcNode)
		{
			for (int i = _minEnumerableIndex; i <= _maxEnumerableIndex; i++)
			{
				if (_arr.ToCalcNode(i).GetSingleValue(relInfo).IsErrorNode)
				{
					return i - _offsetInArr;
				}
			}
		}
		else if (_arr.DataType == FormulaArrayDataType.Unique && _arr.ToCalcNode(0).GetSingleValue(relInfo).IsErrorNode)
		{
			// For Unique data only element 0 is examined, and an error there is reported at the
			// first enumerable index.
			return _minEnumerableIndex - _offsetInArr;
		}
		// First trailing default cell, reported only if the default has not already been checked
		// and found non-error.
		if (flag && _maxEnumerableIndex - _offsetInArr + 1 < _totalCount && _defaultValue.GetSingleValue(relInfo).IsErrorNode)
		{
			return _maxEnumerableIndex - _offsetInArr + 1;
		}
		return -1;
	}

	/// <summary>
	/// Marks edges trimmed, then moves `_minEnumerableIndex` up and `_maxEnumerableIndex` down past
	/// default entries. If they cross, the window becomes empty, and when they meet, that one entry
	/// is stored in `_value`.
	/// </summary>
	private void InitEdge()
	{
		_options |= 512;
		while (_arr.EqualsValue(_minEnumerableIndex, _defaultValue))
		{
			_minEnumerableIndex++;
			if (_minEnumerableIndex > _maxEnumerableIndex)
			{
				InitEmptyEdge();
				return;
			}
		}
		if (_minEnumerableIndex < _maxEnumerableIndex)
		{
			while (_arr.EqualsValue(_maxEnumerableIndex, _defaultValue))
			{
				_maxEnumerableIndex--;
				if (_minEnumerableIndex == _maxEnumerableIndex)
				{
					_value = _arr.ToCalcNode(_minEnumerableIndex);
					break;
				}
			}
		}
		else
		{
			_value = _arr.ToCalcNode(_minEnumerableIndex);
		}
	}

	private void InitEmptyEdge()
	{
		// 4608 sets both the empty bit (0x1000) and the edge-trimmed bit (0x200).
		_options |= 4608;
		_minEnumerableIndex = -1;
		_maxEnumerableIndex = -1;
	}

	private void InitForOffset()
	{
		// No overlap with the array. For example, with length 10, offset 10 or offset -4 with
		// count 4 leaves nothing to read.
		if (_offsetInArr >= _arr.Length || _offsetInArr <= -_totalCount)
		{
			_value = _defaultValue;
			InitEmptyEdge();
			return;
		}
		// The cursor lands on the only overlapping entry when at most one can exist. That happens
		// for a single cell, for a window starting at the last element (offset length-1), or for
		// one ending at element 0 (offset+count == 1). Otherwise it sits one before the window.
		_cursor = ((_totalCount < 2 || _offsetInArr == _arr.Length - 1) ? _offsetInArr : ((_offsetInArr + _totalCount != 1) ? (_offsetInArr - 1) : 0));
		if (_cursor >= _offsetInArr)
		{
			if (_arr.EqualsValue(_cursor, _defaultValue))
			{
				_value = _defaultValue;
				InitEmptyEdge();
				return;
			}
			// -4097 clears the empty bit. The one entry is non-default, so the edges are final.
			_options &= -4097;
			_options |= 512;
			_value = _arr.ToCalcNode(_cursor);
			_minEnumerableIndex = _cursor;
			_maxEnumerableIndex = _cursor;
		}
		else
		{
			// -4609 clears the empty and edge-trimmed bits, leaving the clipped window for
			// `InitEdge`. For example, with length 10, offset -2 and count 4, this gives min 0 and
			// max 1.
			_options &= -4609;
			_minEnumerableIndex = Math.Max(0, _offsetInArr);
			_maxEnumerableIndex = Math.Min(_arr.Length, _offsetInArr + _totalCount) - 1;
		}
	}
}
