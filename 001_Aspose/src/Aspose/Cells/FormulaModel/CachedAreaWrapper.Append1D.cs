/*
 * Grows a cached area by rows or columns read through a range wrapper, which comes from
 * CreateCellsWrapper over GetAppendArea, and merges the new cells into the one-dimensional line
 * held in _data. The shared state is _dataType, _data, _rowBase and _colBase. In _dataType, the
 * low four bits select the layout, bit 16 flags values and bit 32 flags formulas. Each path first
 * snapshots these four fields, then builds the merged data in place. If it then calls ExtendArea,
 * it returns this. Otherwise, when the cache has variable cells and formulas were seen, it
 * constructs a child CachedAreaWrapper while the merged state is still set, restores the snapshot
 * and returns the child. A merged two-dimensional result is an object[] holding a slot array of
 * lines, per-slot base offsets (possibly null), an end index and a BoolArray of per-slot flags.
 */
using System;
using System.Collections.Generic;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Collections;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
	internal partial class CachedAreaWrapper
	{
		/// <summary>
		/// Adds count lines parallel to the current line: the old line goes after the new block
		/// when count is negative, before it otherwise. Returns this, a child wrapper, or null when
		/// the initialized block reports code 5.
		/// </summary>
		private CachedAreaWrapper AppendParallelTo1D(FormulaCalcRelInfo relInfo, int count, bool checkDirection)
		{
			// Set when the low nibble is 2. GetAppendArea, ExtendArea and ExtendAreaWithEmpty all
			// receive its negation, and it picks InitDataV2D rather than InitDataH2D for reading
			// the new block.
			bool isH = (_dataType & 15) == 2;

			IRangeDataWrapperFormulaNode wrapper = CreateCellsWrapper(relInfo, GetAppendArea(count, !isH));
			// A negative minimum row means the append area has nothing to enumerate, so the area
			// is just widened with empty cells and the cached data is left as it is.
			if (wrapper.MinEnumerableRowIndex < 0)
			{
				wrapper.IsIdle = true;
				ExtendAreaWithEmpty(count, !isH);
				return this;
			}
			// Captured before the init calls below overwrite _data, _dataType and both bases.
			// Every branch either restores these values or merges them with the new block.
			IFormulaArray1DWrapper oldData = (IFormulaArray1DWrapper)_data;
			wrapper.ResetIterator();

			byte oldDataType = _dataType;
			int oldRowBase = _rowBase;
			short oldColBase = _colBase;

			if (isH)
			{
				InitDataV2D(wrapper, wrapper is RangeDataWrapperCells, true);
			}
			else
			{
				InitDataH2D(wrapper, wrapper is RangeDataWrapperCells);
			}
			wrapper.IsIdle = true;
			// After initialization, the low nibble describes the new block: 5 and 6 are the
			// failure and empty outcomes, 1 and 2 a single line, and 3 and 4 an already
			// two-dimensional slot set.
			switch (_dataType & 15)
			{
				case 5:
					_dataType = oldDataType;
					_data = oldData;
					_rowBase = oldRowBase;
					_colBase = oldColBase;
					return null;
				// The bases are restored before ExtendAreaWithEmpty so that it works from the old
				// position; the type and data are put back after it.
				case 6:
					_rowBase = oldRowBase;
					_colBase = oldColBase;
					ExtendAreaWithEmpty(count, !isH);
					_dataType = oldDataType;
					_data = oldData;
					return this;
				case 1:
				case 2:
				{
					// HasFormula is evaluated after initialization replaced _dataType, so it
					// reflects the newly read block, not the old line.
					bool createChildSheet = relInfo.Cache.HasVariableCells && HasFormula;

					IFormulaArray1DWrapper[] v2d;
					int[] bases = null;
					int newRowOrColumn;
					if (count < 0)
					{
						if (isH)
						{
							// The slot count spans from the new line to the old one. For example,
							// count -3, oldColBase 5 and _colBase 3 give 3 - 3 + 5 + 1 = 6 slots,
							// with the new line in slot 0, the old one in slot 5 and null slots
							// between.
							v2d = new IFormulaArray1DWrapper[-count - _colBase + oldColBase + 1];
							// The end index is the larger of base plus length for the old line and
							// for the new line.
							newRowOrColumn = Math.Max(oldRowBase + oldData.Length, _rowBase + ((IFormulaArray1DWrapper)_data).Length);
							// Both lines share one base. If the new line starts later, its head
							// slot records the difference and the shared base drops to the old
							// value. For example, old 2 and new 5 give bases[0] = 3 and _rowBase
							// 2. If it starts earlier, the old line's tail slot records the
							// difference. Equal bases leave the bases array null.
							if (_rowBase > oldRowBase)
							{
								bases = new int[v2d.Length];
								bases[0] = _rowBase - oldRowBase;
								_rowBase = oldRowBase;
							}
							else if (_rowBase < oldRowBase)
							{
								bases = new int[v2d.Length];
								bases[bases.Length - 1] = oldRowBase - _rowBase;
							}
						}
						else
						{
							v2d = new IFormulaArray1DWrapper[-count - _rowBase + oldRowBase + 1];
							newRowOrColumn = Math.Max(oldColBase + oldData.Length, _colBase + ((IFormulaArray1DWrapper)_data).Length);
							if (_colBase > oldColBase)
							{
								bases = new int[v2d.Length];
								bases[0] = _colBase - oldColBase;
								_colBase = oldColBase;
							}
							else if (_colBase < oldColBase)
							{
								bases = new int[v2d.Length];
								bases[bases.Length - 1] = oldColBase - _colBase;
							}
						}
						// With a negative count, the new line occupies the head slot and the old
						// line the tail.
						v2d[0] = (IFormulaArray1DWrapper)_data;
						v2d[v2d.Length - 1] = oldData;
						// The third and fourth arguments of BuildFmlType1D1D are the slot indices
						// of the old and the new line respectively.
						_data = new object[]
						{
							v2d, bases, newRowOrColumn, BuildFmlType1D1D(oldDataType, v2d.Length, v2d.Length - 1, 0)
						};
					}
					else
					{
						if (isH)
						{
							// With a positive count, the old line is slot 0. For example, Width 4,
							// oldColBase 0 and _colBase 1 give 4 + 1 - 0 + 1 = 6 slots, with the
							// new line in slot 5.
							v2d = new IFormulaArray1DWrapper[RangeArea.Width + _colBase - oldColBase + 1];
							newRowOrColumn = Math.Max(oldRowBase + oldData.Length, _rowBase + ((IFormulaArray1DWrapper)_data).Length);
							if (_rowBase > oldRowBase)
							{
								bases = new int[v2d.Length];
								bases[0] = _rowBase - oldRowBase;
								_rowBase = oldRowBase;
							}
							else if (_rowBase < oldRowBase)
							{
								bases = new int[v2d.Length];
								bases[bases.Length - 1] = oldRowBase - _rowBase;
							}
							// Slot indices now count from the old line, so the slot-axis base
							// returns to oldColBase. In the negative branch it stays at the new
							// line's base, because that line is slot 0 there.
							_colBase = oldColBase;
						}
						else
						{
							v2d = new IFormulaArray1DWrapper[RangeArea.Height + _rowBase - oldRowBase + 1];
							newRowOrColumn = Math.Max(oldColBase + oldData.Length, _colBase + ((IFormulaArray1DWrapper)_data).Length);
							if (_colBase > oldColBase)
							{
								bases = new int[v2d.Length];
								bases[0] = _colBase - oldColBase;
								_colBase = oldColBase;
							}
							else if (_colBase < oldColBase)
							{
								bases = new int[v2d.Length];
								bases[bases.Length - 1] = oldColBase - _colBase;
							}
							_rowBase = oldRowBase;
						}

						v2d[0] = oldData;
						v2d[v2d.Length - 1] = (IFormulaArray1DWrapper)_data;
						_data = new object[]
						{
							v2d, bases, newRowOrColumn, BuildFmlType1D1D(oldDataType, v2d.Length, 0, v2d.Length - 1)
						};
					}

					// Only when the cache has variable cells and the new block has formulas does
					// this wrapper stay unchanged and hand the merged view to a child.
					if (createChildSheet)
					{
						CachedAreaWrapper child = new CachedAreaWrapper(this, GetExtendedArea(count, !isH));
						_dataType = oldDataType;
						_rowBase = oldRowBase;
						_colBase = oldColBase;
						_data = oldData;
						return child;
					}
					else
					{
						ExtendArea(count, !isH);
						return this;
					}
				}

				// The new block already has several slots. Its array, bases, end index and flags
				// are unpacked and extended by one slot for the old line.
				case 3:
				case 4:
				{
					bool createChildSheet = relInfo.Cache.HasVariableCells && HasFormula;

					object[] v2d = (object[])_data;
					IFormulaArray1DWrapper[] oldValue = (IFormulaArray1DWrapper[])v2d[0];
					int[] bases = (int[])v2d[1];
					int newRowOrColumn = (int)v2d[2];
					BoolArray newType = (BoolArray)v2d[3];

					if (count < 0)
					{
						IFormulaArray1DWrapper[] arr = null;
						int[] bases2D = null;
						if (isH)
						{
							arr = new IFormulaArray1DWrapper[-count - _colBase + oldColBase + 1];
							// The end index only grows, so that it also covers the old line.
							newRowOrColumn = Math.Max(oldRowBase + oldData.Length, newRowOrColumn);
							// If the new block starts later, its existing bases are shifted in
							// place by the difference and copied. Without bases, that difference
							// is filled across the first oldValue.Length entries. The old line's
							// last slot keeps 0 once the shared base becomes oldRowBase.
							if (_rowBase > oldRowBase)
							{
								bases2D = new int[arr.Length];
								if (bases != null)
								{
									int dy = _rowBase - oldRowBase;
									for (int i = 0; i < bases.Length; i++)
									{
										bases[i] += dy;
									}
									Array.Copy(bases, 0, bases2D, 0, bases.Length);
								}
								else
								{
									PalArrayUtil.Fill(bases2D, 0, oldValue.Length, _rowBase - oldRowBase);
								}
								_rowBase = oldRowBase;
							}
							else if (_rowBase < oldRowBase)
							{
								bases2D = new int[arr.Length];
								if (bases != null)
								{
									Array.Copy(bases, 0, bases2D, 0, bases.Length);
								}
								bases2D[bases2D.Length - 1] = oldRowBase - _rowBase;
							}
							else if (bases != null)
							{
								bases2D = new int[arr.Length];
								Array.Copy(bases, 0, bases2D, 0, bases.Length);
							}
						}
						else
						{
							arr = new IFormulaArray1DWrapper[-count - _rowBase + oldRowBase + 1];
							newRowOrColumn = Math.Max(oldColBase + oldData.Length, newRowOrColumn);
							if (_colBase > oldColBase)
							{
								bases2D = new int[arr.Length];
								if (bases != null)
								{
									int dx = _colBase - oldColBase;
									for (int i = 0; i < bases.Length; i++)
									{
										bases[i] += dx;
									}
									Array.Copy(bases, 0, bases2D, 0, bases.Length);
								}
								else
								{
									PalArrayUtil.Fill(bases2D, 0, oldValue.Length, _colBase - oldColBase);
								}
								_colBase = oldColBase;
							}
							else if (_colBase < oldColBase)
							{
								bases2D = new int[arr.Length];
								if (bases != null)
								{
									Array.Copy(bases, 0, bases2D, 0, bases.Length);
								}
								bases2D[bases2D.Length - 1] = oldColBase - _colBase;
							}
							else if (bases != null)
							{
								bases2D = new int[arr.Length];
								Array.Copy(bases, 0, bases2D, 0, bases.Length);
							}
						}
						// The new slots keep their order at the front, and the old line is
						// appended as the final slot.
						Array.Copy(oldValue, 0, arr, 0, oldValue.Length);
						arr[arr.Length - 1] = oldData;
						_data = new object[]
						{
							arr, bases2D, newRowOrColumn, BuildFmlType1D2D(oldDataType, arr.Length, arr.Length - 1, 0, isH)
						};
					}
					else
					{
						IFormulaArray1DWrapper[] arr;
						int[] bases2D = null;
						if (isH)
						{
							// The old line is slot 0, followed by a gap and then the new slots at
							// the end. For example, Width 4, oldColBase 0, _colBase 0 and 3 new
							// slots give 7 entries: the old line at 0, nulls at 1 to 3 and new
							// slots at 4 to 6.
							arr = new IFormulaArray1DWrapper[RangeArea.Width - oldColBase + _colBase + oldValue.Length];
							newRowOrColumn = Math.Max(oldRowBase + oldData.Length, newRowOrColumn);
							if (_rowBase > oldRowBase)
							{
								bases2D = new int[arr.Length];
								if (bases != null)
								{
									int dx = _rowBase - oldRowBase;
									for (int i = 0; i < bases.Length; i++)
									{
										bases[i] += dx;
									}
									// The bases are copied at the offset where the new slots land,
									// so each offset stays aligned with its line.
									Array.Copy(bases, 0, bases2D, bases2D.Length - oldValue.Length, bases.Length);
								}
								else
								{
									PalArrayUtil.Fill(bases2D, bases2D.Length - oldValue.Length, bases2D.Length, _rowBase - oldRowBase);
								}
								_rowBase = oldRowBase;
							}
							else if (_rowBase < oldRowBase)
							{
								bases2D = new int[arr.Length];
								if (bases != null)
								{
									Array.Copy(bases, 0, bases2D, bases2D.Length - oldValue.Length, bases.Length);
								}
								// Here the old line is the one starting later, so its offset goes
								// into slot 0.
								bases2D[0] = oldRowBase - _rowBase;
							}
							else if (bases != null)
							{
								bases2D = new int[arr.Length];
								Array.Copy(bases, 0, bases2D, bases2D.Length - oldValue.Length, bases.Length);
							}
							// Slot positions now count from the old line, so the slot-axis base is
							// restored.
							_colBase = oldColBase;
						}
						else
						{
							arr = new IFormulaArray1DWrapper[RangeArea.Height - oldRowBase + _rowBase + oldValue.Length];
							newRowOrColumn = Math.Max(oldColBase + oldData.Length, newRowOrColumn);
							if (_colBase > oldColBase)
							{
								bases2D = new int[arr.Length];
								if (bases != null)
								{
									int dy = _colBase - oldColBase;
									for (int i = 0; i < bases.Length; i++)
									{
										bases[i] += dy;
									}
									Array.Copy(bases, 0, bases2D, bases2D.Length - oldValue.Length, bases.Length);
								}
								else
								{
									PalArrayUtil.Fill(bases2D, bases2D.Length - oldValue.Length, bases2D.Length, _colBase - oldColBase);
								}
								_colBase = oldColBase;
							}
							else if (_colBase < oldColBase)
							{
								bases2D = new int[arr.Length];
								if (bases != null)
								{
									Array.Copy(bases, 0, bases2D, bases2D.Length - oldValue.Length, bases.Length);
								}
								bases2D[0] = oldColBase - _colBase;
							}
							else if (bases != null)
							{
								bases2D = new int[arr.Length];
								Array.Copy(bases, 0, bases2D, bases2D.Length - oldValue.Length, bases.Length);
							}
							_rowBase = oldRowBase;
						}
						// The old line fills slot 0, and the new slots are copied to the tail of
						// the array.
						arr[0] = oldData;
						Array.Copy(oldValue, 0, arr, arr.Length - oldValue.Length, oldValue.Length);
						_data = new object[]
						{
							arr, bases2D, newRowOrColumn, BuildFmlType1D2D(oldDataType, arr.Length, 0, arr.Length - oldValue.Length, isH)
						};
					}

					// Same child-or-extend decision as for a single new line.
					if (createChildSheet)
					{
						CachedAreaWrapper child = new CachedAreaWrapper(this, GetExtendedArea(count, !isH));
						_dataType = oldDataType;
						_rowBase = oldRowBase;
						_colBase = oldColBase;
						_data = oldData;
						return child;
					}
					else
					{
						ExtendArea(count, !isH);
						return this;
					}
				}
			}
			// Any other low-nibble value after initialization ends with null.
			return null;
		}

		/// <summary>
		/// Appends one line across the current line, at the tail or the head. A cell on the line's
		/// own column or row is spliced onto the line. Any other cell becomes its own slot in a new
		/// two-dimensional slot set, positioned by its distance from the line.
		/// </summary>
		private CachedAreaWrapper ConcatCross1D1D(FormulaCalcRelInfo relInfo, bool appendToTail)
		{
			bool hasValue, hasFormula, isV;
			// Only these six codes are decoded. Any other code is treated as having neither values
			// nor formulas and as horizontal.
			switch (_dataType)
			{
				case 33:
					hasValue = true;
					hasFormula = true;
					isV = false;
					break;
				case 34:
					hasValue = true;
					hasFormula = true;
					isV = true;
					break;
				case 17:
					hasValue = true;
					hasFormula = false;
					isV = false;
					break;
				case 18:
					hasValue = true;
					hasFormula = false;
					isV = true;
					break;
				case 1:
					hasValue = false;
					hasFormula = false;
					isV = false;
					break;
				case 2:
					hasValue = false;
					hasFormula = false;
					isV = true;
					break;
				default:
					hasValue = false;
					hasFormula = false;
					isV = false;
					break;
			}

			IRangeDataWrapperFormulaNode wrapper = CreateCellsWrapper(relInfo, GetAppendArea(appendToTail ? 1 : -1, isV));
			wrapper.ResetIterator();
			IFormulaArray1DWrapper oldData = (IFormulaArray1DWrapper)_data;

			IFormulaArray1DWrapper[] newArrs = null;
			BoolArray type = null;

			// With no variable cells this starts true, and the final test then always extends this
			// wrapper. With variable cells it turns true only on meeting a cell node or a raw
			// formula.
			bool createChildSheet = !relInfo.Cache.HasVariableCells;

			RangeDataWrapperCells cellWrapper;
			bool isCellWrapper;
			if (wrapper is RangeDataWrapperCells)
			{
				cellWrapper = (RangeDataWrapperCells)wrapper;
				isCellWrapper = true;

				// Raw value mode is switched on so that CurrentData.RawType can be checked for
				// formulas while iterating.
				cellWrapper.RawValueMode = true;
				cellWrapper.CellDataFields = 5;
			}
			else
			{
				cellWrapper = null;
				isCellWrapper = false;
			}

			byte oldDataType = _dataType;
			int oldRowBase = _rowBase;
			short oldColBase = _colBase;
			// A negative newCol means no cell off the line has been seen yet. indexBase is the
			// slot index of the old line, which stays 0 unless a cell appears before it.
			int newCol = -1;
			int indexBase = 0;
			while (wrapper.MoveNext())
			{
				// && binds tighter than ||, so this reads as (vertical and same column) or
				// (horizontal and same row).
				if (isV && wrapper.ColumnIndex == _colBase || !isV && wrapper.RowIndex == _rowBase)
				{
					// Scanning stops once both flags are set. A cell node implies both a value and
					// a formula, and a raw formula type implies a value only.
					if (isCellWrapper && (!hasFormula || !createChildSheet))
					{
						if (wrapper.Current.NodeType == FormulaNodeType.Cell)
						{
							hasFormula = true;
							hasValue = true;
							createChildSheet = true;
						}
						else if (!hasValue || !createChildSheet)
						{
							if (cellWrapper.CurrentData.RawType == RawCellValueType.Formula)
							{
								hasValue = true;
								createChildSheet = true;
							}
						}
					}

					if (appendToTail)
					{
						if (isV)
						{
							_data = AppendToTail(oldData, _rowBase, wrapper.Current, RangeArea.Height);
						}
						else
						{
							_data = AppendToTail(oldData, _colBase, wrapper.Current, RangeArea.Width);
						}
					}
					else
					{
						_data = AppendToHead(oldData, isV ? _rowBase : _colBase, wrapper.Current);
					}
				}
				else
				{
					int newPos = (isV ? wrapper.ColumnIndex - _colBase : wrapper.RowIndex - _rowBase);
					// The cell lies before the line, so the shared base moves back to it and the
					// old line shifts right. For example, _colBase 3 and a cell at column 1 give
					// newPos -2, _colBase 1 and the old line in slot 2.
					if (newPos < 0)
					{
						if (isV)
						{
							_colBase += (short)newPos;
							newArrs = new IFormulaArray1DWrapper[RangeArea.Width - _colBase];
						}
						else
						{
							_rowBase += newPos;
							newArrs = new IFormulaArray1DWrapper[RangeArea.Height - _rowBase];
						}

						// The flag array has two halves of the slot count: entry i marks formulas
						// in slot i, and entry i + length marks values.
						type = BoolArray.CreateBoolArray(newArrs.Length << 1);
						indexBase = -newPos;// 需要计算到一维数组下标的偏移值
						newArrs[indexBase] = oldData;
						// newCol tracks the last slot written so far; it later gives the slot
						// count.
						newCol = indexBase;

						if (hasValue)
						{
							type[indexBase + newArrs.Length] = true;
							if (hasFormula)
							{
								type[indexBase] = true;
							}
						}

						newArrs[0] = FormulaNodeValueUtil.BuildArray1D(wrapper.Current);
						if (isCellWrapper)
						{
							if (wrapper.Current.NodeType == FormulaNodeType.Cell)
							{
								hasFormula = true;
								hasValue = true;
								type[0] = true;
								type[newArrs.Length] = true;
								createChildSheet = true;
							}
							else if (cellWrapper.CurrentData.RawType == RawCellValueType.Formula)
							{
								hasValue = true;
								type[newArrs.Length] = true;
								createChildSheet = true;
							}
						}
					}
					else
					{
						// This is the first cell off the line and it lies after it, so the old
						// line takes slot 0 and the cell takes slot newPos.
						if (newCol < 0)
						{
							if (isV)
							{
								newArrs = new IFormulaArray1DWrapper[RangeArea.Width - _colBase];
							}
							else
							{
								newArrs = new IFormulaArray1DWrapper[RangeArea.Height - _rowBase];
							}
							type = BoolArray.CreateBoolArray(newArrs.Length << 1);
							newArrs[0] = oldData;

							if (hasValue)
							{
								type[newArrs.Length] = true;
								if (hasFormula)
								{
									type[0] = true;
								}
							}

							newArrs[newPos] = FormulaNodeValueUtil.BuildArray1D(wrapper.Current);
						}
						else if (newPos == indexBase)
						{
							if (appendToTail)
							{
								if (isV)
								{
									newArrs[newPos] = AppendToTail(oldData, _rowBase, wrapper.Current, RangeArea.Height - 1);
								}
								else
								{
									newArrs[newPos] = AppendToTail(oldData, _colBase, wrapper.Current, RangeArea.Width - 1);
								}
							}
							else
							{
								newArrs[newPos] = AppendToHead(oldData, isV ? _rowBase : _colBase, wrapper.Current);
							}
						}
						else
						{
							newArrs[newPos] = FormulaNodeValueUtil.BuildArray1D(wrapper.Current);
						}
						newCol = newPos;
						if (isCellWrapper)
						{
							if (wrapper.Current.NodeType == FormulaNodeType.Cell)
							{
								hasFormula = true;
								hasValue = true;
								type[newPos] = true;
								type[newPos + newArrs.Length] = true;
								createChildSheet = true;
							}
							else if (cellWrapper.CurrentData.RawType == RawCellValueType.Formula)
							{
								hasValue = true;
								type[newPos + newArrs.Length] = true;
								createChildSheet = true;
							}
						}
					}
				}
			}
			wrapper.IsIdle = true;
			// Every cell fell on the line itself, so the data stays one-dimensional and only its
			// type is raised to match the flags found.
			if (newCol < 0)
			{
				// 只有一行或一列
				if (hasFormula)
				{
					if (isV)
					{
						_dataType = 34;
					}
					else
					{
						_dataType = 33;
					}

				}
				else if (hasValue)
				{
					if (isV)
					{
						_dataType = 18;
					}
					else
					{
						_dataType = 17;
					}
				}

				// A child is made only when variable cells exist and a formula or cell node was
				// met.
				if (!createChildSheet || !relInfo.Cache.HasVariableCells)
				{
					ExtendArea(appendToTail ? 1 : -1, isV);
					return this;
				}
				else
				{
					CachedAreaWrapper child = new CachedAreaWrapper(this, GetExtendedArea(appendToTail ? 1 : -1, isV));
					_dataType = oldDataType;
					_rowBase = oldRowBase;
					_colBase = oldColBase;
					_data = oldData;
					return child;
				}
			}
			else
			{
				// 新增了一一行/列
				if (newCol < indexBase)
				{
					newCol = indexBase + 1;
				}
				else
				{
					newCol++;
				}
				int[] bases;
				int newRowOrColumn;
				// Tail cells lie past the area, so every new slot gets the area length minus the
				// shared base as its offset, and the end index becomes absolute. For example,
				// Height 10 and _rowBase 2 give offsets of 8 and an end of 10.
				if (appendToTail)
				{
					bases = new int[newCol];
					newRowOrColumn = isV ? RangeArea.Height - _rowBase : RangeArea.Width - _colBase;
					for (int i = 0; i < bases.Length; i++)
					{
						if (i != indexBase && newArrs[i] != null)
						{
							bases[i] = newRowOrColumn;
						}
					}
					newRowOrColumn += (isV ? _rowBase : _colBase);
				}
				else
				{
					// Head cells sit at offset 0. The old line keeps its former base as its own
					// offset, or no bases array is made when that base is 0, and the shared base
					// resets to 0.
					if (isV)
					{
						newRowOrColumn = _rowBase + newArrs[indexBase].Length;
						if (_rowBase > 0)
						{
							bases = new int[newCol];
							bases[indexBase] = _rowBase;
						}
						else
						{
							bases = null;
						}
						_rowBase = 0;
					}
					else
					{
						newRowOrColumn = _colBase + newArrs[indexBase].Length;
						if (_colBase > 0)
						{
							bases = new int[newCol];
							bases[indexBase] = _colBase;
						}
						else
						{
							bases = null;
						}
						_colBase = 0;
					}
				}

				// Unused trailing slots are trimmed and the flag halves repacked. A formula layout
				// keeps both halves, a value-only layout keeps only the value half, and a plain
				// layout drops the flags.
				if (newCol < newArrs.Length)
				{
					IFormulaArray1DWrapper[] tmp = new IFormulaArray1DWrapper[newCol];
					Array.Copy(newArrs, 0, tmp, 0, tmp.Length);

					if (hasFormula)
					{
						// Adding 2 to the low nibble turns the one-line code into its slot-set
						// counterpart (1 becomes 3, 2 becomes 4), and the formula or value bit is
						// set in front.
						_dataType = (byte)(32 | ((_dataType & 15) + 2));
						BoolArray tmpType = BoolArray.CreateBoolArray(tmp.Length << 1);
						type.CopyTo(0, tmpType, 0, tmp.Length);
						type.CopyTo(newArrs.Length, tmpType, tmp.Length, tmp.Length);
						type = tmpType;
					}
					else if (hasValue)
					{
						_dataType = (byte)(16 | ((_dataType & 15) + 2));
						BoolArray tmpType = BoolArray.CreateBoolArray(tmp.Length);
						type.CopyTo(newArrs.Length, tmpType, 0, tmp.Length);
						type = tmpType;
					}
					else
					{
						_dataType = (byte)(_dataType + 2);
						type = null;
					}
					newArrs = tmp;
				}
				else
				{
					// When there is no trimming, a formula layout can keep the full two-half flag
					// array as built.
					if (hasFormula)
					{
						_dataType = (byte)(32 | ((_dataType & 15) + 2));
					}
					else if (hasValue)
					{
						_dataType = (byte)(16 | ((_dataType & 15) + 2));
						BoolArray tmpType = BoolArray.CreateBoolArray(newArrs.Length);
						type.CopyTo(newArrs.Length, tmpType, 0, newArrs.Length);
						type = tmpType;
					}
					else
					{
						_dataType = (byte)(_dataType + 2);
						type = null;
					}
				}
				_data = new object[] { newArrs, bases, newRowOrColumn, type };


				if (!createChildSheet || !relInfo.Cache.HasVariableCells)
				{
					ExtendArea(appendToTail ? 1 : -1, isV);
					return this;
				}
				else
				{
					CachedAreaWrapper child = new CachedAreaWrapper(this, GetExtendedArea(appendToTail ? 1 : -1, isV));
					_dataType = oldDataType;
					_rowBase = oldRowBase;
					_colBase = oldColBase;
					_data = oldData;
					return child;
				}
			}
		}

		/// <summary>
		/// Appends count lines across the current line. One new column or row on the line itself is
		/// spliced directly. One elsewhere is merged through ConcatDiffPos1D. Several become a slot
		/// set merged with the old line.
		/// </summary>
		private CachedAreaWrapper ConcatCross1D2D(FormulaCalcRelInfo relInfo, int count)
		{
			IRangeDataWrapperFormulaNode wrapper;
			bool isV;
			int colOrRowIndex;
			if ((_dataType & 15) == 2)
			{
				isV = true;
				wrapper = CreateCellsWrapper(relInfo, GetAppendArea(count, true));
				// A negative minimum index means nothing to enumerate, so the area is widened with
				// empty cells.
				colOrRowIndex = wrapper.MinEnumerableColumnIndex;
			}
			else
			{
				isV = false;
				wrapper = CreateCellsWrapper(relInfo, GetAppendArea(count, false));
				colOrRowIndex = wrapper.MinEnumerableRowIndex;
			}
			if (colOrRowIndex < 0)
			{
				wrapper.IsIdle = true;
				ExtendAreaWithEmpty(count, isV);
				return this;
			}

			RangeDataWrapperCells cellWrapper;
			bool isCellWrapper;
			if (wrapper is RangeDataWrapperCells)
			{
				cellWrapper = (RangeDataWrapperCells)wrapper;
				isCellWrapper = true;

				cellWrapper.RawValueMode = true;
				cellWrapper.CellDataFields = 5;
			}
			else
			{
				cellWrapper = null;
				isCellWrapper = false;
			}

			wrapper.ResetIterator();
			IFormulaArray1DWrapper oldData = (IFormulaArray1DWrapper)_data;
			byte oldDataType = _dataType;
			int oldRowBase = _rowBase;
			short oldColBase = _colBase;

			if (colOrRowIndex == (isV ? wrapper.MaxEnumerableColumnIndex : wrapper.MaxEnumerableRowIndex))
			{
				// The only new column or row is the line's own, so its cells extend the line
				// directly.
				if (colOrRowIndex == (isV ? _colBase : _rowBase))
				{
					bool hasValue, hasFormula;
					// Bits 32 and 16 carry the existing formula and value flags into the scan.
					if ((_dataType & 48) == 32)
					{
						hasValue = true;
						hasFormula = true;
					}
					else if ((_dataType & 48) == 16)
					{
						hasValue = true;
						hasFormula = false;
					}
					else
					{
						hasFormula = false;
						hasValue = false;
					}

					bool createChildSheet = !relInfo.Cache.HasVariableCells;

					IFormulaCalcNode[] arr;
					if (count > 0)
					{
						if (isV)
						{
							// arr is indexed from this origin. For example, Height 10, oldRowBase
							// 2, length 5 and a maximum row of 1 give an origin of -3 and 5
							// entries. The first three keep _defaultValue as padding before the
							// new rows.
							colOrRowIndex = oldRowBase + oldData.Length - RangeArea.Height;
							arr = new IFormulaCalcNode[wrapper.MaxEnumerableRowIndex + 1 - colOrRowIndex];
						}
						else
						{
							colOrRowIndex = oldColBase + oldData.Length - RangeArea.Width;
							arr = new IFormulaCalcNode[wrapper.MaxEnumerableColumnIndex + 1 - colOrRowIndex];
						}
					}
					else
					{
						if (isV)
						{
							// When prepending, the shared base moves to the first new row. For
							// example, _rowBase 2, count -4 and a minimum of 1 give 5 entries and
							// _rowBase 1.
							colOrRowIndex = wrapper.MinEnumerableRowIndex;
							arr = new IFormulaCalcNode[_rowBase - count - colOrRowIndex];
							_rowBase = colOrRowIndex;
						}
						else
						{
							colOrRowIndex = wrapper.MinEnumerableColumnIndex;
							arr = new IFormulaCalcNode[_colBase - count - colOrRowIndex];
							_colBase = (short)colOrRowIndex;
						}
					}

					// Prefilling with the default means rows or columns the wrapper skips still
					// hold a value.
					PalArrayUtil.Fill(arr, 0, arr.Length, _defaultValue);
					while (wrapper.MoveNext())
					{
						if (isV)
						{
							arr[wrapper.RowIndex - colOrRowIndex] = wrapper.Current;
						}
						else
						{
							arr[wrapper.ColumnIndex - colOrRowIndex] = wrapper.Current;
						}

						if (isCellWrapper && (!hasFormula || !createChildSheet))
						{
							if (wrapper.Current.NodeType == FormulaNodeType.Cell)
							{
								hasValue = true;
								hasFormula = true;
								createChildSheet = true;
							}
							else if (!hasValue || !createChildSheet)
							{
								if (cellWrapper.CurrentData.RawType == RawCellValueType.Formula)
								{
									hasValue = true;
									createChildSheet = true;
								}
							}
						}
					}
					wrapper.IsIdle = true;

					// The splice flag is count > 0 here, where the receiver is the old line. The
					// later splices, whose receiver is the new data, pass count < 0.
					_data = oldData.Splice(0, oldData.Length, arr, 0, arr.Length, count > 0);

					if (hasFormula)
					{
						if (isV)
						{
							_dataType = 34;
						}
						else
						{
							_dataType = 33;
						}

					}
					else if (hasValue)
					{
						if (isV)
						{
							_dataType = 18;
						}
						else
						{
							_dataType = 17;
						}
					}

					if (createChildSheet && relInfo.Cache.HasVariableCells)
					{
						CachedAreaWrapper child = new CachedAreaWrapper(this, GetExtendedArea(count, isV));
						_dataType = oldDataType;
						_data = oldData;
						_rowBase = oldRowBase;
						_colBase = oldColBase;
						return child;
					}
					else
					{
						ExtendArea(count, isV);
						return this;
					}
				}
				else
				{
					// The single new line is elsewhere, so it is read on its own and merged by
					// position.
					InitData1D(wrapper, isCellWrapper, isV);
					wrapper.IsIdle = true;

					// Code 5 restores the old state and returns null. Code 6 widens the area with
					// empty cells and keeps the old state.
					if (_dataType == 5)
					{
						_dataType = oldDataType;
						_data = oldData;
						return null;
					}
					else if (_dataType == 6)
					{
						ExtendAreaWithEmpty(count, isV);
						_dataType = oldDataType;
						_data = oldData;
						return this;
					}
					bool createChildSheet = relInfo.Cache.HasVariableCells && HasFormula;
					if (isV)
					{
						// The new line's cross base is set to the column found before
						// ConcatDiffPos1D merges it with the old line.
						_colBase = (short)colOrRowIndex;
						ConcatDiffPos1D(oldData, oldDataType, oldRowBase, oldColBase, -count, true);
					}
					else
					{
						_rowBase = colOrRowIndex;
						ConcatDiffPos1D(oldData, oldDataType, oldRowBase, oldColBase, -count, false);
					}

					if (createChildSheet)
					{
						CachedAreaWrapper child = new CachedAreaWrapper(this, GetExtendedArea(count, isV));
						_dataType = oldDataType;
						_data = oldData;
						_rowBase = oldRowBase;
						_colBase = oldColBase;
						return child;
					}
					else
					{
						ExtendArea(count, isV);
						return this;
					}
				}
			}
			else
			{
				// Several columns or rows arrived, so they are read as a slot set, or reduced to
				// one line if the init routine finds only one.
				if (isV)
				{
					InitDataV2D(wrapper, isCellWrapper, false);
				}
				else
				{
					InitDataH2D(wrapper, isCellWrapper);
				}
				wrapper.IsIdle = true;

				switch (_dataType & 15)
				{
					case 5:
						_dataType = oldDataType;
						_data = oldData;
						_rowBase = oldRowBase;
						_colBase = oldColBase;
						return null;
					case 6:
						_rowBase = oldRowBase;
						_colBase = oldColBase;
						ExtendAreaWithEmpty(count, isV);
						_dataType = oldDataType;
						_data = oldData;
						return this;
					case 1:
					case 2:
					{
						bool createChildSheet = relInfo.Cache.HasVariableCells && HasFormula;

						// The new block reduced to a single line on the old line's column or row,
						// so the two are joined with default padding between them.
						if (isV && _colBase == oldColBase || !isV && _rowBase == oldRowBase)
						{
							IFormulaArray1DWrapper tmp = (IFormulaArray1DWrapper)_data;
							int emptyCount;
							if (count > 0)
							{
								if (isV)
								{
									// For example, _rowBase 0, Height 10, oldRowBase 2 and old
									// length 5 give 3 padding entries.
									emptyCount = _rowBase + RangeArea.Height - oldRowBase - oldData.Length;
									_rowBase = oldRowBase;
								}
								else
								{
									emptyCount = _colBase + RangeArea.Width - oldColBase - oldData.Length;
									_colBase = oldColBase;
								}
							}
							else
							{
								if (isV)
								{
									emptyCount = oldRowBase - count - _rowBase - tmp.Length;
								}
								else
								{
									emptyCount = oldColBase - count - _colBase - tmp.Length;
								}
							}

							if (emptyCount > 0)
							{
								tmp = tmp.Splice(0, tmp.Length, _defaultValue, emptyCount, count < 0);
							}
							_data = tmp.Splice(0, tmp.Length, oldData, 0, oldData.Length, count < 0);
							// The numerically larger of the old and new type codes is kept, so
							// flags from either side are not lost.
							if (oldDataType > _dataType)
							{
								_dataType = oldDataType;
							}
						}
						else
						{
							ConcatDiffPos1D(oldData, oldDataType, oldRowBase, oldColBase, -count, isV);
						}

						if (createChildSheet)
						{
							CachedAreaWrapper child = new CachedAreaWrapper(this, GetExtendedArea(count, isV));
							_dataType = oldDataType;
							_data = oldData;
							_rowBase = oldRowBase;
							_colBase = oldColBase;
							return child;
						}
						else
						{
							ExtendArea(count, isV);
							return this;
						}
					}
					case 3:
					case 4:
					{
						bool createChildSheet = relInfo.Cache.HasVariableCells && HasFormula;

						object[] v2d = (object[])_data;
						IFormulaArray1DWrapper[] oldValue = (IFormulaArray1DWrapper[])v2d[0];
						int[] bases = (int[])v2d[1];
						int newRowOrColumn = (int)v2d[2];

						int pos;
						if (isV)
						{
							// pos is the old line's slot index within the new slot set.
							pos = oldColBase - _colBase;
						}
						else
						{
							pos = oldRowBase - _rowBase;
						}
						// The old line falls on an existing slot, so it is joined into that slot
						// and the slot count stays the same.
						if (pos >= 0 && pos < oldValue.Length)
						{
							if (count > 0)
							{
								int dy;
								if (isV)
								{
									// dy moves the new rows after the old area's end. For example,
									// new _rowBase 0, Height 10 and oldRowBase 2 give dy 8, and
									// the shared base becomes 2.
									dy = _rowBase + RangeArea.Height - oldRowBase;
									_rowBase = oldRowBase;
								}
								else
								{
									dy = _colBase + RangeArea.Width - oldColBase;
									_colBase = oldColBase;
								}

								// The old data is spliced into the slot after padding. If the slot
								// is null or empty, the old data takes it.
								IFormulaArray1DWrapper tmp = oldValue[pos];
								if (tmp != null && tmp.Length > 0)
								{
									int emptyCount = dy - oldData.Length;
									if (emptyCount > 0)
									{
										tmp = tmp.Splice(0, tmp.Length, _defaultValue, emptyCount, false);
									}
									oldValue[pos] = tmp.Splice(0, tmp.Length, oldData, 0, oldData.Length, false);
								}
								else
								{
									oldValue[pos] = oldData;
								}

								// 已有“变基”值
								if (bases != null)
								{
									for (int i = 0; i < bases.Length; i++)
									{
										bases[i] += dy;
									}
								}
								else
								{
									bases = new int[oldValue.Length];
									PalArrayUtil.Fill(bases, 0, bases.Length, dy);
								}
								// The old line's slot is positioned by the restored shared base,
								// so its own offset is 0.
								bases[pos] = 0;

								// The end index grows by the old area's length.
								newRowOrColumn += (isV ? RangeArea.Height : RangeArea.Width);
							}
							else
							{
								IFormulaArray1DWrapper tmp = oldValue[pos];
								if (tmp != null && tmp.Length > 0)
								{
									// 有值 prepend
									int emptyCount;
									if (isV)
									{
										// For example, oldRowBase 2 and count -4 put the old
										// line's start at 6. The padding is 6 minus _rowBase minus
										// the slot's current length, and adding the old length
										// gives the end index.
										newRowOrColumn = oldRowBase - count;
										emptyCount = newRowOrColumn - _rowBase - tmp.Length;
									}
									else
									{
										newRowOrColumn = oldColBase - count;
										emptyCount = newRowOrColumn - _colBase - tmp.Length;
									}

									newRowOrColumn += oldData.Length;

									if (emptyCount > 0)
									{
										tmp = tmp.Splice(0, tmp.Length, _defaultValue, emptyCount, true);
									}
									oldValue[pos] = tmp.Splice(0, tmp.Length, oldData, 0, oldData.Length, true);
								}
								else
								{
									oldValue[pos] = oldData;
									// 没值，是空节点
									if (bases == null)
									{
										bases = new int[oldValue.Length];
										if (isV)
										{
											newRowOrColumn = oldRowBase - count;
											bases[pos] = newRowOrColumn - _rowBase;
										}
										else
										{
											newRowOrColumn = oldColBase - count;
											bases[pos] = newRowOrColumn - _colBase;
										}
										newRowOrColumn += oldData.Length;
									}
									else
									{
										newRowOrColumn = (isV ? oldRowBase : oldColBase) - count + oldData.Length;
									}
								}
							}

							// The flags are reconciled. If the new block carries formulas, the old
							// line's slot is marked from the old type. If only the old line had
							// formulas, a two-half array is built, the new value flags are moved
							// into its second half, and the old slot is marked. The value-only
							// cases work the same way with one half.
							BoolArray type = (BoolArray)v2d[3];
							if ((_dataType & 48) == 32)
							{
								if ((oldDataType & 48) == 32)
								{
									type[pos] = true;
									type[pos + oldValue.Length] = true;
								}
								else if ((oldDataType & 48) == 16)
								{
									type[pos + oldValue.Length] = true;
								}

								if (isV)
								{
									_dataType = 36;
								}
								else
								{
									_dataType = 35;
								}
							}
							else if ((oldDataType & 48) == 32)
							{
								if ((_dataType & 48) == 16)
								{
									BoolArray tmpType = BoolArray.CreateBoolArray(oldValue.Length << 1);
									type.CopyTo(0, tmpType, oldValue.Length, oldValue.Length);
									type = tmpType;
								}
								else
								{
									type = BoolArray.CreateBoolArray(oldValue.Length << 1);
								}
								type[pos] = true;
								type[pos + oldValue.Length] = true;

								if (isV)
								{
									_dataType = 36;
								}
								else
								{
									_dataType = 35;
								}
							}
							else if ((_dataType & 48) == 16)
							{
								if ((oldDataType & 48) == 16)
								{
									type[pos] = true;
								}

								if (isV)
								{
									_dataType = 20;
								}
								else
								{
									_dataType = 19;
								}
							}
							else if ((oldDataType & 48) == 16)
							{
								type = BoolArray.CreateBoolArray(oldValue.Length);
								type[pos] = true;

								if (isV)
								{
									_dataType = 20;
								}
								else
								{
									_dataType = 19;
								}
							}
							else
							{
								if (isV)
								{
									_dataType = 4;
								}
								else
								{
									_dataType = 3;
								}
							}

							_data = new object[] { oldValue, bases, newRowOrColumn, type };
						}
						else
						{
							// The old line lies outside the slot range. A negative pos puts it
							// first and shifts the new slots right. For example, pos -2 with 3
							// slots gives 5 slots, with the old line at 0 and the new ones at 2 to
							// 4. Otherwise it goes at index pos after null gap slots.
							IFormulaArray1DWrapper[] newValue;
							int index;
							if (pos < 0)
							{
								index = 0;
								pos = -pos;
								newValue = new IFormulaArray1DWrapper[pos + oldValue.Length];
							}
							else
							{
								index = pos;
								pos = 0;
								newValue = new IFormulaArray1DWrapper[index + 1];
							}

							Array.Copy(oldValue, 0, newValue, pos, oldValue.Length);
							newValue[index] = oldData;

							int[] newBases = new int[newValue.Length];
							// With a positive count, the new slots' offsets are shifted by dy past
							// the old area. With a negative count, they keep their offsets and the
							// old line gets its own.
							if (count > 0)
							{
								int dy;
								if (isV)
								{
									newRowOrColumn += RangeArea.Height;
									dy = RangeArea.Height + _rowBase - oldRowBase;
									_rowBase = oldRowBase;
								}
								else
								{
									newRowOrColumn += RangeArea.Width;
									dy = RangeArea.Width + _colBase - oldColBase;
									_colBase = oldColBase;
								}

								if (bases != null)
								{
									for (int i = 0; i < bases.Length; i++)
									{
										bases[i] += dy;
									}
									Array.Copy(bases, 0, newBases, pos, bases.Length);
								}
								else
								{
									PalArrayUtil.Fill(newBases, pos, pos + oldValue.Length, dy);
								}
							}
							else
							{
								if (bases != null)
								{
									Array.Copy(bases, 0, newBases, pos, bases.Length);
								}

								if (isV)
								{
									newRowOrColumn = oldRowBase - count;
									newBases[index] = newRowOrColumn - _rowBase;
								}
								else
								{
									newRowOrColumn = oldColBase - count;
									newBases[index] = newRowOrColumn - _colBase;
								}
								newRowOrColumn += oldData.Length;
							}
							oldValue = newValue;
							bases = newBases;

							// When the old line is slot 0, the slot-axis base returns to the old
							// line's value.
							if (isV && index == 0)
							{
								_colBase = oldColBase;
							}
							else if (!isV && index == 0)
							{
								_rowBase = oldRowBase;
							}

							// The arguments give the old line's slot and where the copied new
							// slots start.
							_data = new object[] { oldValue, bases, newRowOrColumn, BuildFmlType1D2D(oldDataType, newValue.Length, index, pos, isV) };
						}
						if (createChildSheet)
						{
							CachedAreaWrapper child = new CachedAreaWrapper(this, GetExtendedArea(count, isV));
							_dataType = oldDataType;
							_data = oldData;
							_rowBase = oldRowBase;
							_colBase = oldColBase;
							return child;
						}
						else
						{
							ExtendArea(count, isV);
							return this;
						}
					}
				}
				// Any other low-nibble value after initialization ends with null.
				return null;
			}
		}
	}
}
