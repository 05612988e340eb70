/*
 * Narrows or moves the cell range of a CachedAreaWrapper while keeping its cached values lined up
 * with the new range. Crop and Shift work out how many rows and columns leave or join each edge.
 * They chain the four Remove* methods, plus ExpandRow and ExpandColumn, each call starting from
 * the wrapper the previous one returned. Each Remove* method builds a new wrapper over the reduced
 * area and then acts by _dataType: it moves _rowBase or _colBase, slices a single stored 1D array,
 * or calls the Parallel/Cross head and tail helpers, which rebuild an object[4] holding lines,
 * per-line offsets, the longest line length and a BoolArray. BuildFmlTypeSub slices that BoolArray
 * and lowers _dataType when no true entry remains. Remove* return null for _dataType 0, 5 and 7
 * through 16, and when no cached value survives the new wrapper gets null _data and _dataType 6.
 */
using System;
using System.Collections.Generic;
using Aspose.Cells.Collections;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
	internal partial class CachedAreaWrapper
	{
		/// <summary>
		/// Trims this wrapper to the part inside ca and returns null as soon as a removal step
		/// returns null. Each amount is measured against this wrapper's own RangeArea, which works
		/// because every Remove* call moves only one edge. For example, rows 0..9 cropped to 2..5
		/// gives RemoveTopRow(2), leaving 2..9, then RemoveBottomRow(4), leaving 2..5. Edges
		/// already inside ca are not moved.
		/// </summary>
		private CachedAreaWrapper Crop(CellArea ca)
		{
			// For these _dataType values rows are trimmed before columns; every other value trims
			// columns first.
			switch (_dataType)
			{
			case 1:
			case 3:
			case 17:
			case 19:
			case 33:
			case 35:
				{
					CachedAreaWrapper cachedAreaWrapper2 = this;
					if (RangeArea.StartRow < ca.StartRow)
					{
						cachedAreaWrapper2 = cachedAreaWrapper2.RemoveTopRow(ca.StartRow - RangeArea.StartRow);
						if (cachedAreaWrapper2 == null)
						{
							return null;
						}
					}
					if (RangeArea.EndRow > ca.EndRow)
					{
						cachedAreaWrapper2 = cachedAreaWrapper2.RemoveBottomRow(RangeArea.EndRow - ca.EndRow);
						if (cachedAreaWrapper2 == null)
						{
							return null;
						}
					}
					if (RangeArea.StartColumn < ca.StartColumn)
					{
						cachedAreaWrapper2 = cachedAreaWrapper2.RemoveLeftColumn(ca.StartColumn - RangeArea.StartColumn);
						if (cachedAreaWrapper2 == null)
						{
							return null;
						}
					}
					if (RangeArea.EndColumn > ca.EndColumn)
					{
						// The last step's result is returned as it is, so a null here also becomes
						// the method's result.
						cachedAreaWrapper2 = cachedAreaWrapper2.RemoveRightColumn(RangeArea.EndColumn - ca.EndColumn);
					}
					return cachedAreaWrapper2;
				}
			}
			CachedAreaWrapper cachedAreaWrapper3 = this;
			if (RangeArea.StartColumn < ca.StartColumn)
			{
				cachedAreaWrapper3 = cachedAreaWrapper3.RemoveLeftColumn(ca.StartColumn - RangeArea.StartColumn);
				if (cachedAreaWrapper3 == null)
				{
					return null;
				}
			}
			if (RangeArea.EndColumn > ca.EndColumn)
			{
				cachedAreaWrapper3 = cachedAreaWrapper3.RemoveRightColumn(RangeArea.EndColumn - ca.EndColumn);
				if (cachedAreaWrapper3 == null)
				{
					return null;
				}
			}
			if (RangeArea.StartRow < ca.StartRow)
			{
				cachedAreaWrapper3 = cachedAreaWrapper3.RemoveTopRow(ca.StartRow - RangeArea.StartRow);
				if (cachedAreaWrapper3 == null)
				{
					return null;
				}
			}
			if (RangeArea.EndRow > ca.EndRow)
			{
				cachedAreaWrapper3 = cachedAreaWrapper3.RemoveBottomRow(RangeArea.EndRow - ca.EndRow);
			}
			return cachedAreaWrapper3;
		}

		/// <summary>
		/// Moves and resizes the wrapper so its range matches destArea, rows first and then
		/// columns. Edges moving inward are trimmed with the Remove* methods. Edges moving outward
		/// go to ExpandRow or ExpandColumn as a signed difference, which is negative when growing
		/// up or left. Every difference is taken against this wrapper's RangeArea, not the
		/// intermediate one's. flag records whether any Expand call returned a different wrapper;
		/// removals alone never set it.
		/// </summary>
		private CachedAreaWrapper Shift(CellArea destArea, FormulaCalcRelInfo relInfo)
		{
			bool flag = false;
			CachedAreaWrapper cachedAreaWrapper;
			// Destination starts higher. For example, range rows 5..9 with destArea rows 3..7
			// first drops 2 bottom rows, then calls ExpandRow(-2).
			if (destArea.StartRow < RangeArea.StartRow)
			{
				if (destArea.EndRow < RangeArea.EndRow)
				{
					cachedAreaWrapper = RemoveBottomRow(RangeArea.EndRow - destArea.EndRow);
					if (cachedAreaWrapper == null)
					{
						return null;
					}
					// If this expansion returns null, the bottom-trimmed wrapper is returned at
					// once, with no column adjustment.
					CachedAreaWrapper cachedAreaWrapper2 = cachedAreaWrapper.ExpandRow(destArea.StartRow - RangeArea.StartRow, relInfo, outTable: false);
					if (cachedAreaWrapper2 == null)
					{
						return cachedAreaWrapper;
					}
					if (cachedAreaWrapper2 != cachedAreaWrapper)
					{
						cachedAreaWrapper = cachedAreaWrapper2;
						flag = true;
					}
				}
				else
				{
					// Destination ends at or below the range's end. The top edge grows by the
					// negative start difference, then the bottom edge grows by the positive end
					// difference if there is one.
					cachedAreaWrapper = ExpandRow(destArea.StartRow - RangeArea.StartRow, relInfo, outTable: false);
					if (cachedAreaWrapper == null)
					{
						return null;
					}
					if (cachedAreaWrapper != this)
					{
						flag = true;
					}
					if (destArea.EndRow > RangeArea.EndRow)
					{
						CachedAreaWrapper cachedAreaWrapper3 = cachedAreaWrapper.ExpandRow(destArea.EndRow - RangeArea.EndRow, relInfo, outTable: false);
						if (cachedAreaWrapper3 == null)
						{
							return null;
						}
						if (cachedAreaWrapper3 != cachedAreaWrapper)
						{
							cachedAreaWrapper = cachedAreaWrapper3;
							flag = true;
						}
					}
				}
			}
			else if (destArea.StartRow > RangeArea.StartRow)
			{
				// Destination starts lower. Surplus top rows are dropped, then the signed end
				// difference goes to ExpandRow; it is negative when destArea also ends above the
				// range.
				cachedAreaWrapper = RemoveTopRow(destArea.StartRow - RangeArea.StartRow);
				if (cachedAreaWrapper == null)
				{
					return null;
				}
				if (destArea.EndRow != RangeArea.EndRow)
				{
					CachedAreaWrapper cachedAreaWrapper4 = cachedAreaWrapper.ExpandRow(destArea.EndRow - RangeArea.EndRow, relInfo, outTable: false);
					if (cachedAreaWrapper4 == null)
					{
						return null;
					}
					if (cachedAreaWrapper4 != cachedAreaWrapper)
					{
						cachedAreaWrapper = cachedAreaWrapper4;
						flag = true;
					}
				}
			}
			else if (destArea.EndRow > RangeArea.EndRow)
			{
				// Same start row but a later end row, so only the bottom edge grows.
				cachedAreaWrapper = ExpandRow(destArea.EndRow - RangeArea.EndRow, relInfo, outTable: false);
				if (cachedAreaWrapper == null)
				{
					return cachedAreaWrapper;
				}
				if (cachedAreaWrapper != this)
				{
					flag = true;
				}
			}
			else
			{
				// Row span is unchanged, so column handling starts from this wrapper.
				cachedAreaWrapper = this;
			}
			// Destination starts further left. The right edge is settled first, by trimming or
			// expanding, then the left edge grows by the negative start difference.
			if (destArea.StartColumn < RangeArea.StartColumn)
			{
				if (destArea.EndColumn < RangeArea.EndColumn)
				{
					cachedAreaWrapper = cachedAreaWrapper.RemoveRightColumn(RangeArea.EndColumn - destArea.EndColumn);
					if (cachedAreaWrapper == null)
					{
						return null;
					}
				}
				else if (destArea.EndColumn > RangeArea.EndColumn)
				{
					CachedAreaWrapper cachedAreaWrapper5 = cachedAreaWrapper.ExpandColumn(destArea.EndColumn - RangeArea.EndColumn, relInfo, outTable: false);
					if (cachedAreaWrapper5 == null)
					{
						return null;
					}
					if (cachedAreaWrapper5 != cachedAreaWrapper)
					{
						cachedAreaWrapper = cachedAreaWrapper5;
						flag = true;
					}
				}
				CachedAreaWrapper cachedAreaWrapper6 = cachedAreaWrapper.ExpandColumn(destArea.StartColumn - RangeArea.StartColumn, relInfo, outTable: false);
				if (cachedAreaWrapper6 == null)
				{
					return null;
				}
				if (cachedAreaWrapper != cachedAreaWrapper6)
				{
					cachedAreaWrapper = cachedAreaWrapper6;
					flag = true;
				}
			}
			else
			{
				// Destination starts at or right of the range. Surplus left columns are dropped,
				// then the right edge grows if destArea ends further right.
				if (destArea.StartColumn > RangeArea.StartColumn)
				{
					cachedAreaWrapper = cachedAreaWrapper.RemoveLeftColumn(destArea.StartColumn - RangeArea.StartColumn);
					if (cachedAreaWrapper == null)
					{
						return null;
					}
				}
				if (destArea.EndColumn > RangeArea.EndColumn)
				{
					CachedAreaWrapper cachedAreaWrapper7 = cachedAreaWrapper.ExpandColumn(destArea.EndColumn - RangeArea.EndColumn, relInfo, outTable: false);
					if (cachedAreaWrapper7 == null)
					{
						return null;
					}
					if (cachedAreaWrapper != cachedAreaWrapper7)
					{
						cachedAreaWrapper = cachedAreaWrapper7;
						flag = true;
					}
				}
			}
			// The OR adds the 128 bit and leaves the other bits of _dataType as they were.
			if (flag)
			{
				cachedAreaWrapper._dataType |= 128;
			}
			return cachedAreaWrapper;
		}

		/// <summary>
		/// Returns a new wrapper whose area starts count rows lower, with cached data cut to match;
		/// only the new wrapper's fields are assigned. Callers pass a positive count.
		/// </summary>
		private CachedAreaWrapper RemoveTopRow(int count)
		{
			switch (_dataType)
			{
			case 0:
			case 5:
				return null;
			// Type 6 carries no data, so only the area changes.
			case 6:
				return new CachedAreaWrapper(this, CellArea.CreateCellArea(RangeArea.StartRow + count, RangeArea.StartColumn, RangeArea.EndRow, RangeArea.EndColumn));
			case 1:
			case 17:
			case 33:
			{
				CachedAreaWrapper cachedAreaWrapper2 = new CachedAreaWrapper(this, CellArea.CreateCellArea(RangeArea.StartRow + count, RangeArea.StartColumn, RangeArea.EndRow, RangeArea.EndColumn));
				// For 1, 17 and 33 the cached values sit in one row, _rowBase rows below the area
				// top. With _rowBase 2, a count of 3 cuts that row off and leaves type 6, while a
				// count of 2 leaves _rowBase at 0.
				if (_rowBase < count)
				{
					cachedAreaWrapper2._data = null;
					cachedAreaWrapper2._dataType = 6;
				}
				else
				{
					cachedAreaWrapper2._rowBase -= count;
				}
				return cachedAreaWrapper2;
			}
			case 2:
			case 18:
			case 34:
			{
				CachedAreaWrapper cachedAreaWrapper = new CachedAreaWrapper(this, CellArea.CreateCellArea(RangeArea.StartRow + count, RangeArea.StartColumn, RangeArea.EndRow, RangeArea.EndColumn));
				// For 2, 18 and 34 the 1D array runs down the rows from _rowBase. If the cut
				// passes _rowBase, the covered head of the array is sliced off. For example,
				// _rowBase 1, Length 5 and count 3 keeps Sub(2, 3) at _rowBase 0; a Length of 2 or
				// less would keep nothing.
				if (_rowBase < count)
				{
					IFormulaArray1DWrapper formulaArray1DWrapper = (IFormulaArray1DWrapper)_data;
					count -= _rowBase;
					if (formulaArray1DWrapper.Length <= count)
					{
						cachedAreaWrapper._data = null;
						cachedAreaWrapper._dataType = 6;
						return cachedAreaWrapper;
					}
					cachedAreaWrapper._rowBase = 0;
					formulaArray1DWrapper = formulaArray1DWrapper.Sub(count, formulaArray1DWrapper.Length - count);
					cachedAreaWrapper._data = formulaArray1DWrapper;
					// A 34 whose remaining slice is no longer of CalcNode data type becomes 18.
					if (_dataType == 34 && formulaArray1DWrapper.DataType != FormulaArrayDataType.CalcNode)
					{
						cachedAreaWrapper._dataType = 18;
					}
				}
				else
				{
					cachedAreaWrapper._rowBase -= count;
				}
				return cachedAreaWrapper;
			}
			case 3:
			case 19:
			case 35:
			{
				CachedAreaWrapper cachedAreaWrapper4 = new CachedAreaWrapper(this, CellArea.CreateCellArea(RangeArea.StartRow + count, RangeArea.StartColumn, RangeArea.EndRow, RangeArea.EndColumn));
				// For 3, 19 and 35 the stored lines are rows, so removing top rows removes whole
				// leading lines.
				cachedAreaWrapper4.RemoveParallelHead(count, vertical: false);
				return cachedAreaWrapper4;
			}
			case 4:
			case 20:
			case 36:
			{
				CachedAreaWrapper cachedAreaWrapper3 = new CachedAreaWrapper(this, CellArea.CreateCellArea(RangeArea.StartRow + count, RangeArea.StartColumn, RangeArea.EndRow, RangeArea.EndColumn));
				// For 4, 20 and 36 the stored lines are columns, so removing top rows shortens
				// every line from its start.
				cachedAreaWrapper3.RemoveCrossHead(count, vertical: true);
				return cachedAreaWrapper3;
			}
			case 7:
				break;
			case 8:
				break;
			case 9:
				break;
			case 10:
				break;
			case 11:
				break;
			case 12:
				break;
			case 13:
				break;
			case 14:
				break;
			case 15:
				break;
			case 16:
				break;
			}
			return null;
		}

		/// <summary>
		/// Column counterpart of RemoveTopRow: the new area starts count columns further right.
		/// Here 1, 17 and 33 slice their array, which runs across the columns, while 2, 18 and 34
		/// only lose their single column or move _colBase. The object[4] types swap helpers:
		/// 3/19/35 shorten each row and 4/20/36 drop leading columns.
		/// </summary>
		private CachedAreaWrapper RemoveLeftColumn(int count)
		{
			switch (_dataType)
			{
			case 0:
			case 5:
				return null;
			case 6:
				return new CachedAreaWrapper(this, CellArea.CreateCellArea(RangeArea.StartRow, RangeArea.StartColumn + count, RangeArea.EndRow, RangeArea.EndColumn));
			case 1:
			case 17:
			case 33:
			{
				CachedAreaWrapper cachedAreaWrapper3 = new CachedAreaWrapper(this, CellArea.CreateCellArea(RangeArea.StartRow, RangeArea.StartColumn + count, RangeArea.EndRow, RangeArea.EndColumn));
				// For example, _colBase 1, Length 4 and count 2 gives count 1, which keeps Sub(1,
				// 3) at _colBase 0.
				if (_colBase < count)
				{
					IFormulaArray1DWrapper formulaArray1DWrapper = (IFormulaArray1DWrapper)_data;
					count -= _colBase;
					if (formulaArray1DWrapper.Length <= count)
					{
						cachedAreaWrapper3._data = null;
						cachedAreaWrapper3._dataType = 6;
						return cachedAreaWrapper3;
					}
					cachedAreaWrapper3._colBase = 0;
					formulaArray1DWrapper = formulaArray1DWrapper.Sub(count, formulaArray1DWrapper.Length - count);
					cachedAreaWrapper3._data = formulaArray1DWrapper;
					if (_dataType == 33 && formulaArray1DWrapper.DataType != FormulaArrayDataType.CalcNode)
					{
						cachedAreaWrapper3._dataType = 17;
					}
				}
				else
				{
					// _colBase is a short, so the count is narrowed before subtracting.
					cachedAreaWrapper3._colBase -= (short)count;
				}
				return cachedAreaWrapper3;
			}
			case 2:
			case 18:
			case 34:
			{
				CachedAreaWrapper cachedAreaWrapper = new CachedAreaWrapper(this, CellArea.CreateCellArea(RangeArea.StartRow, RangeArea.StartColumn + count, RangeArea.EndRow, RangeArea.EndColumn));
				// The single column at _colBase is inside the cut, so no data remains.
				if (_colBase < count)
				{
					cachedAreaWrapper._data = null;
					cachedAreaWrapper._dataType = 6;
				}
				else
				{
					cachedAreaWrapper._colBase -= (short)count;
				}
				return cachedAreaWrapper;
			}
			case 3:
			case 19:
			case 35:
			{
				CachedAreaWrapper cachedAreaWrapper4 = new CachedAreaWrapper(this, CellArea.CreateCellArea(RangeArea.StartRow, RangeArea.StartColumn + count, RangeArea.EndRow, RangeArea.EndColumn));
				cachedAreaWrapper4.RemoveCrossHead(count, vertical: false);
				return cachedAreaWrapper4;
			}
			case 4:
			case 20:
			case 36:
			{
				CachedAreaWrapper cachedAreaWrapper2 = new CachedAreaWrapper(this, CellArea.CreateCellArea(RangeArea.StartRow, RangeArea.StartColumn + count, RangeArea.EndRow, RangeArea.EndColumn));
				cachedAreaWrapper2.RemoveParallelHead(count, vertical: true);
				return cachedAreaWrapper2;
			}
			case 7:
				break;
			case 8:
				break;
			case 9:
				break;
			case 10:
				break;
			case 11:
				break;
			case 12:
				break;
			case 13:
				break;
			case 14:
				break;
			case 15:
				break;
			case 16:
				break;
			}
			return null;
		}

		/// <summary>
		/// Returns a new wrapper whose area ends count rows higher. The data start is unchanged, so
		/// what matters is how much of the data still fits: Height - _rowBase rows of the old area
		/// lie at or below the data start.
		/// </summary>
		private CachedAreaWrapper RemoveBottomRow(int count)
		{
			switch (_dataType)
			{
			case 0:
			case 5:
				return null;
			case 6:
				return new CachedAreaWrapper(this, CellArea.CreateCellArea(RangeArea.StartRow, RangeArea.StartColumn, RangeArea.EndRow - count, RangeArea.EndColumn));
			case 1:
			case 17:
			case 33:
			{
				CachedAreaWrapper cachedAreaWrapper3 = new CachedAreaWrapper(this, CellArea.CreateCellArea(RangeArea.StartRow, RangeArea.StartColumn, RangeArea.EndRow - count, RangeArea.EndColumn));
				// For example, Height 10, _rowBase 7 and count 3 gives 3 <= 3, so the data row at
				// offset 7 falls in the removed rows.
				if (RangeArea.Height - _rowBase <= count)
				{
					cachedAreaWrapper3._data = null;
					cachedAreaWrapper3._dataType = 6;
				}
				return cachedAreaWrapper3;
			}
			case 2:
			case 18:
			case 34:
			{
				CachedAreaWrapper cachedAreaWrapper = new CachedAreaWrapper(this, CellArea.CreateCellArea(RangeArea.StartRow, RangeArea.StartColumn, RangeArea.EndRow - count, RangeArea.EndColumn));
				// count becomes the number of rows left for the data. Height 10, _rowBase 2 and
				// count 3 gives 5, so an array of Length 8 is cut to Sub(0, 5) and one of Length 5
				// or less is kept whole.
				count = RangeArea.Height - _rowBase - count;
				if (count < 1)
				{
					cachedAreaWrapper._data = null;
					cachedAreaWrapper._dataType = 6;
					return cachedAreaWrapper;
				}
				IFormulaArray1DWrapper formulaArray1DWrapper = (IFormulaArray1DWrapper)_data;
				if (formulaArray1DWrapper.Length > count)
				{
					formulaArray1DWrapper = formulaArray1DWrapper.Sub(0, count);
					cachedAreaWrapper._data = formulaArray1DWrapper;
					if (_dataType == 34 && formulaArray1DWrapper.DataType != FormulaArrayDataType.CalcNode)
					{
						cachedAreaWrapper._dataType = 18;
					}
				}
				else
				{
					cachedAreaWrapper._data = formulaArray1DWrapper;
				}
				return cachedAreaWrapper;
			}
			case 3:
			case 19:
			case 35:
			{
				CachedAreaWrapper cachedAreaWrapper4 = new CachedAreaWrapper(this, CellArea.CreateCellArea(RangeArea.StartRow, RangeArea.StartColumn, RangeArea.EndRow - count, RangeArea.EndColumn));
				// The helper runs on the new wrapper and reads its already reduced RangeArea.
				cachedAreaWrapper4.RemoveParallelTail(vertical: false);
				return cachedAreaWrapper4;
			}
			case 4:
			case 20:
			case 36:
			{
				CachedAreaWrapper cachedAreaWrapper2 = new CachedAreaWrapper(this, CellArea.CreateCellArea(RangeArea.StartRow, RangeArea.StartColumn, RangeArea.EndRow - count, RangeArea.EndColumn));
				cachedAreaWrapper2.RemoveCrossTail(vertical: true);
				return cachedAreaWrapper2;
			}
			case 7:
				break;
			case 8:
				break;
			case 9:
				break;
			case 10:
				break;
			case 11:
				break;
			case 12:
				break;
			case 13:
				break;
			case 14:
				break;
			case 15:
				break;
			case 16:
				break;
			}
			return null;
		}

		/// <summary>
		/// Column counterpart of RemoveBottomRow. Here 1/17/33 slice their array, which runs across
		/// the columns, and 2/18/34 only check whether their single column survives.
		/// </summary>
		private CachedAreaWrapper RemoveRightColumn(int count)
		{
			switch (_dataType)
			{
			case 0:
			case 5:
				return null;
			case 6:
				return new CachedAreaWrapper(this, CellArea.CreateCellArea(RangeArea.StartRow, RangeArea.StartColumn, RangeArea.EndRow, RangeArea.EndColumn - count));
			case 1:
			case 17:
			case 33:
			{
				CachedAreaWrapper cachedAreaWrapper2 = new CachedAreaWrapper(this, CellArea.CreateCellArea(RangeArea.StartRow, RangeArea.StartColumn, RangeArea.EndRow, RangeArea.EndColumn - count));
				// For example, Width 6, _colBase 1 and count 2 leaves 3 columns for data, so a
				// 4-long array becomes Sub(0, 3).
				count = RangeArea.Width - _colBase - count;
				if (count < 1)
				{
					cachedAreaWrapper2._data = null;
					cachedAreaWrapper2._dataType = 6;
					return cachedAreaWrapper2;
				}
				IFormulaArray1DWrapper formulaArray1DWrapper = (IFormulaArray1DWrapper)_data;
				if (formulaArray1DWrapper.Length > count)
				{
					formulaArray1DWrapper = formulaArray1DWrapper.Sub(0, count);
					cachedAreaWrapper2._data = formulaArray1DWrapper;
					if (_dataType == 33 && formulaArray1DWrapper.DataType != FormulaArrayDataType.CalcNode)
					{
						cachedAreaWrapper2._dataType = 17;
					}
				}
				else
				{
					cachedAreaWrapper2._data = formulaArray1DWrapper;
				}
				return cachedAreaWrapper2;
			}
			case 2:
			case 18:
			case 34:
			{
				CachedAreaWrapper cachedAreaWrapper = new CachedAreaWrapper(this, CellArea.CreateCellArea(RangeArea.StartRow, RangeArea.StartColumn, RangeArea.EndRow, RangeArea.EndColumn - count));
				// The single data column at _colBase lies in the removed right part.
				if (RangeArea.Width - _colBase <= count)
				{
					cachedAreaWrapper._data = null;
					cachedAreaWrapper._dataType = 6;
				}
				return cachedAreaWrapper;
			}
			case 3:
			case 19:
			case 35:
			{
				CachedAreaWrapper cachedAreaWrapper4 = new CachedAreaWrapper(this, CellArea.CreateCellArea(RangeArea.StartRow, RangeArea.StartColumn, RangeArea.EndRow, RangeArea.EndColumn - count));
				cachedAreaWrapper4.RemoveCrossTail(vertical: false);
				return cachedAreaWrapper4;
			}
			case 4:
			case 20:
			case 36:
			{
				CachedAreaWrapper cachedAreaWrapper2 = new CachedAreaWrapper(this, CellArea.CreateCellArea(RangeArea.StartRow, RangeArea.StartColumn, RangeArea.EndRow, RangeArea.EndColumn - count));
				cachedAreaWrapper2.RemoveParallelTail(vertical: true);
				return cachedAreaWrapper2;
			}
			case 7:
				break;
			case 8:
				break;
			case 9:
				break;
			case 10:
				break;
			case 11:
				break;
			case 12:
				break;
			case 13:
				break;
			case 14:
				break;
			case 15:
				break;
			case 16:
				break;
			}
			return null;
		}

		/// <summary>
		/// Drops the first count line positions along the stacking direction from the object[4]
		/// data: columns when vertical, rows otherwise. The empty gap before the data, held in the
		/// base, absorbs the cut first. Only the rest removes whole lines from the front of slot 0,
		/// carrying slot 1's offsets and slot 3's BoolArray along, and slot 2 is recomputed as the
		/// longest remaining line.
		/// </summary>
		private void RemoveParallelHead(int count, bool vertical)
		{
			// num is the stacking-direction base: _colBase when vertical, _rowBase otherwise.
			int num = (vertical ? ((int)_colBase) : _rowBase);
			if (num >= count)
			{
				if (vertical)
				{
					_colBase -= (short)count;
				}
				else
				{
					_rowBase -= count;
				}
				return;
			}
			object[] obj = (object[])_data;
			IFormulaArray1DWrapper[] array = (IFormulaArray1DWrapper[])obj[0];
			// For example, with base 1 and 3 lines, a count of 4 or more removes every line and
			// leaves type 6.
			if (num + array.Length <= count)
			{
				_data = null;
				_dataType = 6;
				return;
			}
			// count now indexes the first surviving line; base 1 and count 3 give index 2.
			count -= num;
			// A null first line is skipped as well, so the new array starts at the next non-null
			// line, or is empty if none remains.
			if (array[count] == null)
			{
				count++;
				while (true)
				{
					if (count >= array.Length)
					{
						break;
					}
					if (array[count] != null)
					{
						break;
					}
					count++;
				}
			}
			IFormulaArray1DWrapper[] array2 = new IFormulaArray1DWrapper[array.Length - count];
			Array.Copy(array, count, array2, 0, array2.Length);
			int[] array3 = ((obj[1] != null) ? ((int[])obj[1]) : null);
			if (vertical)
			{
				_colBase = 0;
			}
			else
			{
				_rowBase = 0;
			}
			// num2 becomes slot 2: the length of the longest non-null remaining line, or 0 if
			// there is none.
			int num2 = 0;
			IFormulaArray1DWrapper[] array4 = array2;
			for (int i = 0; i < array4.Length; i++)
			{
				IFormulaArray1DWrapper formulaArray1DWrapper = array4[i];
				if (formulaArray1DWrapper != null && formulaArray1DWrapper.Length > num2)
				{
					num2 = formulaArray1DWrapper.Length;
				}
			}
			if (array3 != null)
			{
				int[] array5 = new int[array2.Length];
				Array.Copy(array3, count, array5, 0, array2.Length);
				array3 = array5;
			}
			BoolArray boolArray = (BoolArray)obj[3];
			if (boolArray != null)
			{
				// The BoolArray is sliced over the same lines; BuildFmlTypeSub may also lower
				// _dataType.
				boolArray = BuildFmlTypeSub(count, array.Length - count, boolArray, vertical);
			}
			_data = new object[4] { array2, array3, num2, boolArray };
		}

		/// <summary>
		/// Cuts count cells from the start of every stored line: rows when vertical is true (the
		/// lines are columns), columns otherwise. The cross base absorbs the cut first; past it,
		/// each line loses what remains, adjusted by its own offset from slot 1. Lines ending
		/// inside the cut vanish. Then the outer empty lines are dropped, the first kept index is
		/// added to the stacking base, and slot 2 shrinks by the cut.
		/// </summary>
		private void RemoveCrossHead(int count, bool vertical)
		{
			int num;
			if (vertical)
			{
				if (_rowBase >= count)
				{
					_rowBase -= count;
					return;
				}
				num = _rowBase;
			}
			else
			{
				if (_colBase >= count)
				{
					_colBase -= (short)count;
					return;
				}
				num = _colBase;
			}
			object[] array = (object[])_data;
			// Slot 2 is the longest line length; when it is not above count, all data is treated
			// as gone.
			if ((int)array[2] <= count)
			{
				_data = null;
				_dataType = 6;
				return;
			}
			IFormulaArray1DWrapper[] array2 = (IFormulaArray1DWrapper[])array[0];
			// count is now measured from the data start, which becomes the new cross base of 0.
			count -= num;
			if (vertical)
			{
				_rowBase = 0;
			}
			else
			{
				_colBase = 0;
			}
			// array3 keeps the original slot positions, so each index still matches its BoolArray
			// entries until the final trim.
			IFormulaArray1DWrapper[] array3 = new IFormulaArray1DWrapper[array2.Length];
			int[] array4 = (int[])array[1];
			BoolArray boolArray = (BoolArray)array[3];
			bool flag;
			// The BoolArray is copied before entries are cleared, so the source wrapper's array is
			// not written.
			if (boolArray != null)
			{
				BoolArray boolArray2 = BoolArray.CreateBoolArray(boolArray.Length);
				boolArray.CopyTo(0, boolArray2, 0, boolArray.Length);
				boolArray = boolArray2;
				// flag is true when the BoolArray has two halves, the second at index i +
				// array2.Length, as for 35 and 36.
				flag = boolArray.Length > array2.Length;
			}
			else
			{
				flag = false;
			}
			int[] array5 = null;
			int num2 = -1;
			int num3 = -1;
			if (array4 != null)
			{
				bool flag2 = false;
				for (int i = 0; i < array2.Length; i++)
				{
					if (array2[i] == null)
					{
						continue;
					}
					// num5 is how far the cut reaches into line i, which starts array4[i] cells
					// after the data start. Count 3 with offset 1 cuts 2 cells; offset 5 gives -2,
					// which keeps the line whole but 2 cells after the new start.
					int num5 = count - array4[i];
					// The line lies wholly inside the cut, so it stays null and its flags are
					// cleared.
					if (num5 >= array2[i].Length)
					{
						if (boolArray != null)
						{
							boolArray[i] = false;
							if (flag)
							{
								boolArray[i + array2.Length] = false;
							}
						}
						continue;
					}
					if (num5 > 0)
					{
						array3[i] = array2[i].Sub(num5, array2[i].Length - num5);
						// When a flagged line's slice is no longer of CalcNode type, both halves
						// of its flag are cleared.
						if (flag && boolArray[i] && array3[i].DataType != FormulaArrayDataType.CalcNode)
						{
							boolArray[i] = false;
							boolArray[i + array2.Length] = false;
						}
					}
					else
					{
						if (num5 < 0)
						{
							// array5 is allocated only once some line needs a nonzero offset;
							// otherwise the new slot 1 is null.
							if (!flag2)
							{
								flag2 = true;
								array5 = new int[array2.Length];
							}
							array5[i] = -num5;
						}
						array3[i] = array2[i];
					}
					// The first kept line sets num2 and moves the stacking base by its index,
					// because leading lines are dropped later. num3 ends as the last kept index.
					if (num2 < 0)
					{
						num2 = i;
						if (vertical)
						{
							_colBase += (short)i;
						}
						else
						{
							_rowBase += i;
						}
					}
					num3 = i;
				}
			}
			else
			{
				// Without offsets every line starts at the data start and loses exactly count
				// cells. For example, count 2 with lengths 1, 4 and 3 drops the first line, keeps
				// Sub(2, 2) and Sub(2, 1), and adds 1 to the stacking base.
				for (int j = 0; j < array2.Length; j++)
				{
					if (array2[j] == null || count >= array2[j].Length)
					{
						if (boolArray != null)
						{
							boolArray[j] = false;
							if (flag)
							{
								boolArray[j + array2.Length] = false;
							}
						}
						continue;
					}
					array3[j] = array2[j].Sub(count, array2[j].Length - count);
					if (flag && boolArray[j] && array3[j].DataType != FormulaArrayDataType.CalcNode)
					{
						boolArray[j] = false;
						boolArray[j + array2.Length] = false;
					}
					if (num2 < 0)
					{
						num2 = j;
						if (j > 0)
						{
							if (vertical)
							{
								_colBase += (short)j;
							}
							else
							{
								_rowBase += j;
							}
						}
					}
					num3 = j;
				}
			}
			// num3 becomes an exclusive end, so [num2, num3) spans the kept lines.
			num3++;
			if (boolArray != null)
			{
				boolArray = BuildFmlTypeSub(num2, num3 - num2, boolArray, vertical);
			}
			// Copying happens only when outer lines were dropped; the offsets are cut to the same
			// span.
			if (num2 > 0 || num3 < array3.Length)
			{
				array2 = new IFormulaArray1DWrapper[num3 - num2];
				Array.Copy(array3, num2, array2, 0, array2.Length);
				array3 = array2;
				if (array5 != null)
				{
					array4 = new int[array3.Length];
					Array.Copy(array5, num2, array4, 0, array3.Length);
					array5 = array4;
				}
			}
			// Slot 2 becomes the old longest length minus the cut.
			_data = new object[4]
			{
				array3,
				array5,
				(int)array[2] - count,
				boolArray
			};
		}

		/// <summary>
		/// Runs on the new wrapper after its area lost positions at the far end of the stacking
		/// direction, and keeps only the lines that still fit. num is the reduced extent minus the
		/// base, i.e. how many line slots remain after the data start.
		/// </summary>
		private void RemoveParallelTail(bool vertical)
		{
			object[] obj = (object[])_data;
			int num = (vertical ? (RangeArea.Width - _colBase) : (RangeArea.Height - _rowBase));
			if (num < 1)
			{
				_data = null;
				_dataType = 6;
				return;
			}
			IFormulaArray1DWrapper[] array = (IFormulaArray1DWrapper[])obj[0];
			// Every stored line still fits, so the data stays as it is.
			if (num >= array.Length)
			{
				return;
			}
			// Trailing null lines are not kept. For example, lines [A, null, null, B] with num 3
			// walk back and keep only [A].
			if (array[num - 1] == null)
			{
				num -= 2;
				while (num > -1 && array[num] == null)
				{
					num--;
				}
				num++;
			}
			int[] array2 = (int[])obj[1];
			BoolArray boolArray = (BoolArray)obj[3];
			IFormulaArray1DWrapper[] array3 = new IFormulaArray1DWrapper[num];
			Array.Copy(array, 0, array3, 0, array3.Length);
			int num2 = 0;
			IFormulaArray1DWrapper[] array4 = array3;
			for (int i = 0; i < array4.Length; i++)
			{
				IFormulaArray1DWrapper formulaArray1DWrapper = array4[i];
				if (formulaArray1DWrapper != null && formulaArray1DWrapper.Length > num2)
				{
					num2 = formulaArray1DWrapper.Length;
				}
			}
			// Offsets and the BoolArray are cut to the same first num entries, and slot 2 becomes
			// the longest kept line.
			if (array2 != null)
			{
				int[] array5 = new int[array3.Length];
				Array.Copy(array2, 0, array5, 0, array3.Length);
				array2 = array5;
			}
			if (boolArray != null)
			{
				boolArray = BuildFmlTypeSub(0, num, boolArray, vertical);
			}
			_data = new object[4] { array3, array2, num2, boolArray };
		}

		/// <summary>
		/// Runs on the new wrapper after its area lost cells at the far end of every line: rows
		/// when vertical, columns otherwise. If the reduced extent still exceeds slot 2's longest
		/// length, nothing changes. Otherwise each line is cut to fit within extent minus base
		/// cells, lines falling outside vanish, outer empty lines are dropped, offsets are
		/// renormalised and slot 2 becomes the reduced extent.
		/// </summary>
		private void RemoveCrossTail(bool vertical)
		{
			object[] obj = (object[])_data;
			int num;
			if (vertical)
			{
				if (RangeArea.Height > (int)obj[2])
				{
					return;
				}
				// num is how many cells after the data start still lie inside the area.
				num = RangeArea.Height - _rowBase;
			}
			else
			{
				if (RangeArea.Width > (int)obj[2])
				{
					return;
				}
				num = RangeArea.Width - _colBase;
			}
			if (num < 1)
			{
				_data = null;
				_dataType = 6;
				return;
			}
			IFormulaArray1DWrapper[] array = (IFormulaArray1DWrapper[])obj[0];
			IFormulaArray1DWrapper[] array2 = new IFormulaArray1DWrapper[array.Length];
			int[] array3 = (int[])obj[1];
			BoolArray boolArray = (BoolArray)obj[3];
			bool flag;
			if (boolArray != null)
			{
				BoolArray boolArray2 = BoolArray.CreateBoolArray(boolArray.Length);
				boolArray.CopyTo(0, boolArray2, 0, boolArray.Length);
				boolArray = boolArray2;
				flag = boolArray.Length > array.Length;
			}
			else
			{
				flag = false;
			}
			int[] array4 = null;
			int num2 = -1;
			int num3 = -1;
			// With offsets, a line starting at or beyond num is dropped, and num4 tracks the
			// smallest offset among kept lines.
			if (array3 != null)
			{
				bool flag2 = false;
				int num4 = -1;
				for (int i = 0; i < array.Length; i++)
				{
					int num5 = array3[i];
					if (array[i] == null || num <= num5)
					{
						if (boolArray != null)
						{
							boolArray[i] = false;
							if (flag)
							{
								boolArray[i + array.Length] = false;
							}
						}
						continue;
					}
					if (flag2)
					{
						array4[i] = num5;
						if (num5 < num4)
						{
							num4 = num5;
						}
					}
					else if (num4 < 0)
					{
						num4 = num5;
					}
					else if (num4 != num5)
					{
						// Kept lines differ in offset, so array4 is created and the earlier
						// entries are filled with the common offset seen so far.
						flag2 = true;
						array4 = new int[array.Length];
						PalArrayUtil.Fill(array4, 0, i, num4);
						array4[i] = num5;
						if (num5 < num4)
						{
							num4 = num5;
						}
					}
					// A line starting num5 cells in may keep num - num5 cells; num 5, offset 2 and
					// Length 4 gives Sub(0, 3).
					if (array[i].Length > num - num5)
					{
						array2[i] = array[i].Sub(0, num - num5);
						if (flag && boolArray[i] && array2[i].DataType != FormulaArrayDataType.CalcNode)
						{
							boolArray[i] = false;
							boolArray[i + array.Length] = false;
						}
					}
					else
					{
						array2[i] = array[i];
					}
					if (num2 < 0)
					{
						num2 = i;
						if (vertical)
						{
							_colBase += (short)i;
						}
						else
						{
							_rowBase += i;
						}
					}
					num3 = i;
				}
				// The smallest offset moves into the cross base, so some kept line starts at
				// offset 0. Offsets 2 and 3 become 0 and 1 with the base raised by 2; when all
				// share offset 2, slot 1 stays null and only the base rises.
				if (num4 > 0)
				{
					if (flag2)
					{
						for (int j = 0; j < array4.Length; j++)
						{
							array4[j] -= num4;
						}
					}
					if (vertical)
					{
						_rowBase += num4;
					}
					else
					{
						_colBase += (short)num4;
					}
				}
			}
			else
			{
				// Without offsets, each line is cut to num cells.
				for (int k = 0; k < array.Length; k++)
				{
					if (array[k] == null)
					{
						continue;
					}
					if (array[k].Length > num)
					{
						array2[k] = array[k].Sub(0, num);
						if (flag && boolArray[k] && array2[k].DataType != FormulaArrayDataType.CalcNode)
						{
							boolArray[k] = false;
							boolArray[k + array.Length] = false;
						}
					}
					else
					{
						array2[k] = array[k];
					}
					if (num2 < 0)
					{
						num2 = k;
						if (vertical)
						{
							_colBase += (short)k;
						}
						else
						{
							_rowBase += k;
						}
					}
					num3 = k;
				}
			}
			num3++;
			// The BoolArray is sliced to the kept lines [num2, num3), which may lower _dataType.
			boolArray = BuildFmlTypeSub(num2, num3 - num2, boolArray, vertical);
			if (num2 > 0 || num3 < array2.Length)
			{
				array = new IFormulaArray1DWrapper[num3 - num2];
				Array.Copy(array2, num2, array, 0, array.Length);
				array2 = array;
				if (array4 != null)
				{
					array3 = new int[array.Length];
					Array.Copy(array4, num2, array3, 0, array.Length);
					array4 = array3;
				}
			}
			// Slot 2 is set to the reduced extent rather than recomputed from the lines.
			int num6 = (vertical ? RangeArea.Height : RangeArea.Width);
			_data = new object[4] { array2, array4, num6, boolArray };
		}

		/// <summary>
		/// Returns the part of fmlArrRows for lines offset through offset + count - 1, and lowers
		/// _dataType when that part has no true entry. For 35 and 36 the array has two equal
		/// halves, and for 19 and 20 a single one. Any other type gets null with _dataType
		/// unchanged.
		/// </summary>
		private BoolArray BuildFmlTypeSub(int offset, int count, BoolArray fmlArrRows, bool vertical)
		{
			if (_dataType == 35 || _dataType == 36)
			{
				int num = fmlArrRows.Length >> 1;
				// A true in the first half keeps the two-half form. For example, length 6, offset
				// 1 and count 2 copies entries 1–2 and 4–5 into a new 4-long array.
				if (fmlArrRows.ContainsTrue(offset, count))
				{
					// When the whole range is kept, the same instance is returned.
					if (offset == 0 && count == num)
					{
						return fmlArrRows;
					}
					BoolArray boolArray = BoolArray.CreateBoolArray(count << 1);
					fmlArrRows.CopyTo(offset, boolArray, 0, count);
					fmlArrRows.CopyTo(offset + num, boolArray, count, count);
					return boolArray;
				}
				// Only the second half has a true entry, so the type drops to 20 when vertical,
				// otherwise 19, and only that half's slice is kept.
				if (fmlArrRows.ContainsTrue(offset + num, count))
				{
					if (vertical)
					{
						_dataType = 20;
					}
					else
					{
						_dataType = 19;
					}
					BoolArray boolArray2 = BoolArray.CreateBoolArray(count);
					fmlArrRows.CopyTo(offset + num, boolArray2, 0, count);
					return boolArray2;
				}
				// Neither half has a true entry, so the type drops to 4 or 3 and null is returned.
				if (vertical)
				{
					_dataType = 4;
				}
				else
				{
					_dataType = 3;
				}
			}
			else if (_dataType == 19 || _dataType == 20)
			{
				// For 19 and 20, any true entry keeps the slice; otherwise the type drops to 4 or
				// 3.
				if (fmlArrRows.ContainsTrue(offset, count))
				{
					if (offset == 0 && count == fmlArrRows.Length)
					{
						return fmlArrRows;
					}
					BoolArray boolArray3 = BoolArray.CreateBoolArray(count);
					fmlArrRows.CopyTo(offset, boolArray3, 0, count);
					return boolArray3;
				}
				if (vertical)
				{
					_dataType = 4;
				}
				else
				{
					_dataType = 3;
				}
			}
			return null;
		}
	}
}
