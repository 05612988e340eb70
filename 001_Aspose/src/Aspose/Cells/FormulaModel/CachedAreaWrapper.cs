/*
 * Holds cached cell data for one rectangular area of a sheet, with the byte code in _dataType
 * telling how _data is laid out, and grows that area in place or into a copy. Expand(CellArea)
 * works out which edges of RangeArea the requested area adds and chains ExpandRow and ExpandColumn
 * calls. Each call returns this instance with a moved edge, a copy made with the copy constructor,
 * the result of a helper, or null when the layout or shape cannot grow. RefactorData swaps raw
 * formula-cell entries for their calculated values once those cells are calculated. ToString
 * prints the area, the type code and a short view of the data.
 */
using System;
using System.Text;
using Aspose.Cells.Collections;

namespace Aspose.Cells.FormulaModel
{
	internal partial class CachedAreaWrapper
	{
		/// <summary>
		/// These indexes are carried unchanged into every copy made from this wrapper; SheetIndex
		/// is also passed to NeedRawNode whenever a formula cell is appended.
		/// </summary>
		internal readonly int SupbookIndex;
		internal readonly int SheetIndex;

		/// <summary>
		/// Taken from the wrapper at construction; for type 6, which keeps no _data, ToString
		/// prints this value as the data.
		/// </summary>
		private readonly IFormulaCalcNode _defaultValue;

		//行列绝对偏移地址用于实际取数据
		//Actual row-coloum absolute Index offset
		private int _rowBase = 0;
		/// <summary>
		/// Stored as a short, so every width added to it is cast to short.
		/// </summary>
		private short _colBase = 0;
		/// <summary>
		/// A field mutated in place by the expand methods; Height and Width are read from it before
		/// EndRow or EndColumn moves whenever a base is advanced.
		/// </summary>
		internal CellArea RangeArea;

		/// <summary>
		/// Layout code for _data, as read by the casts in this class: 6 keeps no data; 1, 17, 33
		/// and 2, 18, 34 hold one IFormulaArray1DWrapper; 3, 19, 35 and 4, 20, 36 hold an object[]
		/// whose slot 0 is an IFormulaArray1DWrapper[], slot 1 an int[] or null and slot 3 a
		/// BoolArray. Codes 17–20 carry bit 16 and 33–36 carry bit 32, which HasFormula tests; 0
		/// and 5 cannot be expanded, and 7–16 make ExpandRow and ExpandColumn return null.
		/// </summary>
		private byte _dataType = (byte) 0;

		private const int DATACOUNT_LIMIT = 1048576;
		private object _data;

		/// <summary>
		/// Builds the cell wrapper for the area; an empty wrapper is recorded as type 6 with _data
		/// left null, and any other wrapper is stored in _data under the default type 0.
		/// </summary>
		private CachedAreaWrapper(CellArea rangeArea, int supbookIndex, int sheetIndex, FormulaCalcRelInfo relInfo)
		{
			RangeArea = rangeArea;
			SupbookIndex = supbookIndex;
			SheetIndex = sheetIndex;
			var wrapper = CreateCellsWrapper(relInfo, rangeArea);
			_defaultValue = wrapper.DefaultValue;
			//DataType 6:RangeDataWrapperEmpty
			if (wrapper is RangeDataWrapperEmpty)
			{
				_dataType = 6;
			}
			else
			{
				_data = wrapper;
			}
		}

		/// <summary>
		/// Wraps an already built wrapper as type 0 without reading any cells.
		/// </summary>
		private CachedAreaWrapper(CellArea rangeArea, int supbookIndex, int sheetIndex,
			IRangeDataWrapperFormulaNode wrapper)
		{
			RangeArea = rangeArea;
			SupbookIndex = supbookIndex;
			SheetIndex = sheetIndex;
			_data = wrapper;
			_defaultValue = wrapper.DefaultValue;
		}

		/// <summary>
		/// The only change from src is the area. _data is copied by reference, so arrays inside it,
		/// such as the flag slot that RefactorData rewrites, stay shared with src.
		/// </summary>
		private CachedAreaWrapper(CachedAreaWrapper src, CellArea ca)
		{
			RangeArea = ca;
			SupbookIndex = src.SupbookIndex;
			SheetIndex = src.SheetIndex;
		 	_dataType = src._dataType;
			_data = src._data;
			_defaultValue = src._defaultValue;
			_rowBase = src._rowBase;
			_colBase = src._colBase;
		}

		/// <summary>
		/// Writes the two corners of the area joined by ':', then the type code after '0x', then a
		/// data part chosen by type; types 7–16 get no data part.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			CellsHelper.CellIndexToName(sb, RangeArea.StartRow, RangeArea.StartColumn);
			sb.Append(':');
			CellsHelper.CellIndexToName(sb, RangeArea.EndRow, RangeArea.EndColumn);
			sb.Append(", Type: 0x");
			sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStrX2(_dataType & 0xff));
			switch (_dataType)
			{
				case 0:
				case 5:
					sb.Append(", Data: ");
					sb.Append(_data.GetType().Name);
					break;
				case 6:
					sb.Append(", Data: ");
					sb.Append(_defaultValue);
					break;
				default:
				{
					// The 1D layouts print both bases and a short view of their single array.
					if ((_dataType >= 1 && _dataType <= 2) || (_dataType >= 17 && _dataType <= 18) || (_dataType >= 33 && _dataType <= 34))
					{
						sb.Append(", RowBase: ");
						sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(_rowBase));
						sb.Append(", ColBase: ");
						sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(_colBase));
						sb.Append(", Data: ");
						ToAbbrevString((IFormulaArray1DWrapper) _data, sb);
					}
					else if ((_dataType >= 3 && _dataType <= 4) || (_dataType >= 19 && _dataType <= 20) || (_dataType >= 35 && _dataType <= 36))
					{
						sb.Append(", RowBase: ");
						sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(_rowBase));
						sb.Append(", ColBase: ");
						sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(_colBase));
						sb.Append(", Data: ");
						//|[] |[][] |null |FmlFlag:bool[]
						object[] objs = (object[]) _data;
						// Slot 0 holds one array per line of the block, and null entries print as
						// 'null'; for example, three lines with an empty middle print as
						// '3$[x,null,y]'. data[0] is read without a check, so at least one line is
						// assumed.
						var data = (IFormulaArray1DWrapper[]) objs[0];
						sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(data.Length));
						sb.Append("$[");
						if (data[0] == null)
						{
							sb.Append("null");
						}
						else
						{
							ToAbbrevString(data[0], sb);
						}

						for (int i = 1; i < data.Length; i++)
						{
							if (data[i] == null)
							{
								sb.Append(",null");
							}
							else
							{
								sb.Append(',');
								ToAbbrevString(data[i], sb);
							}
						}

						sb.Append("], SubBase: ");
						// When slot 1 is present it prints as a bracketed list of its ints, for
						// example '[0,2]'.
						if (objs[1] != null)
						{
							var subBase = (int[]) objs[1];
							sb.Append('[');
							sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(subBase[0]));
							for (int i = 1; i < subBase.Length; i++)
							{
								sb.Append(',');
								sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(subBase[i]));
							}

							sb.Append(']');
						}
						else
						{
							sb.Append("null");
						}

						// Slot 3 is printed through its own ToString, and only when it is not
						// null.
						if (objs[3] != null)
						{
							sb.Append(", FmlFlag: ");
							sb.Append(objs[3]);
						}
					}

					break;
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// Appends an array in short form. One element prints as '[v]', two to four print in full
		/// as 'n$[a,b,c]', and five or more print only the first and last, so seven elements print
		/// as '7$[a,...,g]'.
		/// </summary>
		private void ToAbbrevString(IFormulaArray1DWrapper arr, StringBuilder sb)
		{
			if (arr.Length == 1)
			{
				sb.Append('[');
				sb.Append(arr.ToCalcNode(0));
				sb.Append(']');
			}
			else
			{
				sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(arr.Length));
				sb.Append("$[");
				if (arr.Length < 5)
				{
					sb.Append(arr.ToCalcNode(0));
					for (int i = 1; i < arr.Length; i++)
					{
						sb.Append(',');
						sb.Append(arr.ToCalcNode(i));
					}
				}
				else
				{
					sb.Append(arr.ToCalcNode(0));
					sb.Append(",...,");
					sb.Append(arr.ToCalcNode(arr.Length - 1));
				}

				sb.Append(']');
			}
		}

		/// <summary>
		/// '+' binds tighter than '&amp;', so the mask is 48: true for types 17–20 and 33–36, false
		/// for 1–6.
		/// </summary>
		private bool HasFormula => (_dataType & 16 + 32) != 0;

		/// <summary>
		/// For 33 and 34 the single array is rebuilt and the type drops to 17 or 18. For 35 and 36
		/// only the lines flagged in slot 3 are rebuilt. Returns true if anything changed; returns
		/// false for every other type and when no flagged cell could be resolved.
		/// </summary>
		private bool RefactorData(FormulaCalcRelInfo relInfo)
		{
			switch (_dataType)
			{
				case 33:
				{
					var arr = RefactorArray(((FormulaArray1DCalcNode) _data).InnerArray);
					if (arr != null)
					{
						_dataType = 17;
						_data = arr;
						return true;
					}
					return false;
				}
				case 34:
				{
					var arr = RefactorArray(((FormulaArray1DCalcNode) _data).InnerArray);
					if (arr != null)
					{
						_dataType = 18;
						_data = arr;
						return true;
					}
					return false;
				}
				case 35:
				{
					object[] arr = (object[]) _data;
					var o0 = (IFormulaArray1DWrapper[]) arr[0];
					var o1 = (BoolArray) arr[3];
					var result = RefactorArray(o0, o1);
					// A result of 2 means no flagged line stayed raw, so the layout moves to 19
					// with a fresh flag array. A result of 1 keeps type 35 even though some lines
					// changed, because at least one flagged line is still raw.
					if (result == 2)
					{
						BoolArray newArr = BoolArray.CreateBoolArray(o0.Length);
						((BoolArray) arr[3]).CopyTo(o0.Length, newArr, 0, o0.Length);
						arr[3] = newArr;
						_dataType = 19;
						return true;
					}
					else if (result == 0) return false;
					else return true;
				}
				case 36:
				{
					object[] arr = (object[]) _data;
					var o0 = (IFormulaArray1DWrapper[]) arr[0];
					var o1 = (BoolArray) arr[3];
					var result = RefactorArray(o0, o1);
					{
						if (result == 2)
						{
							BoolArray newArr = BoolArray.CreateBoolArray(o0.Length);
							((BoolArray) arr[3]).CopyTo(o0.Length, newArr, 0, o0.Length);
							arr[3] = newArr;
							_dataType = 20;
							return true;
						}
						else if (result == 0) return false;
						else return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Resolves a line of nodes in place. Each Cell node is swapped for its formula's
		/// calculated value, and the method returns null at the first cell whose CalculationFlag is
		/// not 2; entries swapped before that point stay swapped in arr. When all nodes are Double,
		/// or all are Boolean, a typed array is built, with isInt kept true only if each double is
		/// an integer. Otherwise arr itself is wrapped in a FormulaArray1DCalcNode. An empty arr
		/// builds an array of type Null.
		/// </summary>
		private static IFormulaArray1DWrapper RefactorArray(IFormulaCalcNode[] arr)
		{
			bool same = true;
			bool begin = true;
			bool isInt = false;
			FormulaNodeType type = FormulaNodeType.Null;
			for (int i = 0; i < arr.Length; i++)
			{
				var n = arr[i];
				if (n.NodeType == FormulaNodeType.Cell)
				{
					var c = (FormulaCalcNodeFormulaCalcCell) n;
					if (c.FormulaCell.CalculationFlag == 2)
					{
						if (same)
						{
							// While the line is still uniform, n must hold the value so that the
							// type checks below see it; once uniformity is lost, only the stored
							// entry needs replacing.
							n = arr[i] = c.FormulaCell.FormulaCalcNodeValue;
						}
						else
						{
							arr[i] = c.FormulaCell.FormulaCalcNodeValue;
						}
					}
					else return null;
				}

				// The first node fixes the candidate type, and any type other than Double or
				// Boolean ends the uniform case at once.
				if (begin)
				{
					begin = false;
					type = n.NodeType;
					switch (type)
					{
						case FormulaNodeType.Double:
							isInt = ((FormulaCalcNodeDouble) n).IsInt;
							break;
						case FormulaNodeType.Boolean:
							break;
						default:
							same = false;
							break;
					}
				}
				else if (same)
				{
					// A different node type ends uniformity, while a non-integer Double only
					// clears isInt.
					if (n.NodeType != type)
					{
						same = false;
					}
					else if (isInt && !((FormulaCalcNodeDouble) n).IsInt)
					{
						isInt = false;
					}
				}
			}

			if (same)
			{
				return FormulaNodeValueUtil.BuildArray(arr, 0, arr.Length, null, type, isInt);
			}

			return new FormulaArray1DCalcNode(arr);
		}

		/// <summary>
		/// Resolves each line whose flag in raws is set, replacing the line and clearing its flag
		/// on success. Returns 2 when no flagged line failed, which includes the case where none
		/// was flagged. Returns 1 when some flagged lines succeeded and some failed, and 0 when
		/// none succeeded. For example, flags [true,false,true] where the first line resolves and
		/// the third does not give 1.
		/// </summary>
		private static byte RefactorArray(IFormulaArray1DWrapper[] arr, BoolArray raws)
		{
			bool all = true;
			bool partial = false;
			for (int i = 0; i < arr.Length; i++)
			{
				if (raws[i])
				{
					var e = (FormulaArray1DCalcNode) arr[i];
					var nv = RefactorArray(e.InnerArray);
					if (nv != null)
					{
						arr[i] = nv;
						raws[i] = false;
						partial = true;
					}
					else
					{
						all = false;
					}
				}
			}

			if (all) return 2;
			else if (partial) return 1;
			return 0;
		}

		/// <summary>
		/// A positive rowCount adds rows below EndRow and a negative one adds rows above StartRow.
		/// Returns the wrapper that covers the grown area, or null. Types 1, 17, 33 go to
		/// AppendParallelTo1D; 3, 19, 35 go to AppendParallelTo2D; 4, 20, 36 go to Extend2D.
		/// </summary>
		private CachedAreaWrapper ExpandRow(int rowCount, FormulaCalcRelInfo relInfo, bool checkDirection)
		{
			switch (_dataType)
			{
				case 0:
				case 5:
					return null; //无法扩展
				// Empty type 6 loads only the added rows, through a wrapper built for the appended
				// area.
				case 6:
				{
					var more = CreateCellsWrapper(relInfo, GetAppendArea(rowCount, true));
					// A negative MinEnumerableRowIndex means nothing is read from the added rows,
					// so only the area moves and type 6 is kept.
					if (more.MinEnumerableRowIndex < 0)
					{
						if (rowCount > 0)
						{
							RangeArea.EndRow += rowCount;
						}
						else
						{
							RangeArea.StartRow += rowCount;
						}

						return this;
					}

					more.ResetIterator();
					// Data for the added rows is loaded by InitDataV2D, and the branches below act
					// on the _dataType it leaves.
					InitDataV2D(more, more is RangeDataWrapperCells, true);
					more.IsIdle = true;
					// If loading left type 5, the area is not grown: the empty state is restored
					// and null is returned.
					if (_dataType == 5)
					{
						_dataType = 6;
						return null;
					}

					// With variable cells in the cache and formulas in the loaded data, the data
					// moves to a copy covering the extended area, and this instance goes back to
					// type 6 with no data.
					if (relInfo.Cache.HasVariableCells && HasFormula)
					{
						var iwf = new CachedAreaWrapper(this, GetExtendedArea(rowCount, true));
						if (rowCount > 0) iwf._rowBase += RangeArea.Height;
						_dataType = 6;
						_data = null;
						return iwf;
					}

					if (rowCount > 0)
					{
						// The base advances by the height before growth, which is read here before
						// EndRow moves; for example, a 10-row area grown by 3 adds 10 to _rowBase.
						if (_dataType != 6)
						{
							_rowBase += RangeArea.Height;
						}

						RangeArea.EndRow += rowCount;
					}
					else
					{
						RangeArea.StartRow += rowCount;
					}

					return this;
				}
				case (byte) 1:
				case (byte) 17:
				case (byte) 33:
					return AppendParallelTo1D(relInfo, rowCount, checkDirection);
				case (byte) 2:
				case (byte) 18:
				case (byte) 34:
				{
					// Types 2, 18 and 34 keep one array along the rows. Only steps of exactly one
					// row are handled here; other counts go to ConcatCross1D2D.
					var fd = (IFormulaArray1DWrapper) _data;
					switch (rowCount)
					{
						case 1: //尾部
						{
							// An area wider than one column cannot take one more row into a single
							// array, so ConcatCross1D1D builds the result.
							if (!RangeArea.IsSingleColumn)
							{
								return ConcatCross1D1D(relInfo, true);
							}

							IFormulaCalcNode node = GetCellValue(relInfo, RangeArea.EndRow + 1, RangeArea.StartColumn);
							// An empty cell below needs no stored value, so only EndRow moves.
							if (node.IsNullNode)
							{
								RangeArea.EndRow += 1;
								return this;
							}

							// A non-formula value is appended as it is, and the type does not
							// change.
							if (node.NodeType != FormulaNodeType.Cell)
							{
								_data = AppendToTail(fd, _rowBase, node, RangeArea.Height);
								RangeArea.EndRow += 1;
								return this;
							}
							else
							{
								FormulaCell c = ((FormulaCalcNodeFormulaCalcCell) node).FormulaCell;
								// With variable cells, the grown data goes to a copy, so this
								// instance keeps its area and type. The copy becomes 34 if the
								// cell must stay raw. Otherwise it becomes 18, unless this
								// instance is already 34, because a raw layout is not downgraded
								// here by one resolved value.
								if (relInfo.Cache.HasVariableCells)
								{
									var newCachedArea = new CachedAreaWrapper(this,
										CellArea.CreateCellArea(RangeArea.StartRow, RangeArea.StartColumn,
											RangeArea.EndRow + 1, RangeArea.EndColumn));
									if (c.NeedRawNode(relInfo, SheetIndex))
									{
										newCachedArea._dataType = 34;
									}
									else
									{
										node = c.FormulaCalcNodeValue;
										if (_dataType != 34)
										{
											newCachedArea._dataType = 18;
										}
									}

									newCachedArea._data = AppendToTail(fd, _rowBase, node, RangeArea.Height);
									return newCachedArea;
								}

								{
									if (c.NeedRawNode(relInfo, SheetIndex))
									{
										_dataType = 34;
									}
									else
									{
										node = c.FormulaCalcNodeValue;
										if (_dataType != 34)
										{
											_dataType = 18;
										}
									}

									_data = AppendToTail(fd, _rowBase, node, RangeArea.Height);
									RangeArea.EndRow += 1;
									return this;
								}
							}
						}
						case -1:
						{
							//首部
							if (!RangeArea.IsSingleColumn)
							{
								var newArea = ConcatCross1D1D(relInfo, false);
								// This instance's base is reset after ConcatCross1D1D has built
								// the result.
								_rowBase = 0; //变化了
								return newArea;
							}

							IFormulaCalcNode node = GetCellValue(relInfo, RangeArea.StartRow - 1, RangeArea.StartColumn);
							// An empty cell above moves the area up one row and raises _rowBase by
							// one, so a base of 0 becomes 1.
							if (node.IsNullNode)
							{
								RangeArea.StartRow--;
								_rowBase++;
								return this;
							}

							if (node.NodeType != FormulaNodeType.Cell)
							{
								// The base is reset to 0 after each head append in this method.
								_data = AppendToHead(fd, _rowBase, node);
								RangeArea.StartRow -= 1;
								_rowBase = 0; //变化了.
								return this;
							}

							var c = ((FormulaCalcNodeFormulaCalcCell) node).FormulaCell;
							if (relInfo.Cache.HasVariableCells)
							{
								var newCachedArea = new CachedAreaWrapper(this,
									CellArea.CreateCellArea(RangeArea.StartRow - 1, RangeArea.StartColumn,
										RangeArea.EndRow,
										RangeArea.EndColumn));
								if (c.NeedRawNode(relInfo, SheetIndex))
								{
									newCachedArea._dataType = 34;
								}
								else
								{
									node = c.FormulaCalcNodeValue;
									if (_dataType != 34)
									{
										newCachedArea._dataType = 18;
									}
								}

								newCachedArea._data = AppendToHead(fd, _rowBase, node);
								newCachedArea._rowBase = 0;
								return newCachedArea;
							}

							if (c.NeedRawNode(relInfo, SheetIndex))
							{
								_dataType = 34;
							}
							else
							{
								node = c.FormulaCalcNodeValue;
								if (_dataType != 34)
								{
									_dataType = 18;
								}
							}

							_data = AppendToHead(fd, _rowBase, node);
							RangeArea.StartRow -= 1;
							_rowBase = 0;
							return this;
						}
					}

					//条件不足以处理
					return ConcatCross1D2D(relInfo, rowCount);
				}
				// Row growth uses AppendParallelTo2D for types 3, 19, 35 and Extend2D for 4, 20,
				// 36; ExpandColumn uses the opposite pairing.
				case (byte) 3:
				case (byte) 19:
				case (byte) 35:
					return AppendParallelTo2D(relInfo, rowCount,
						checkDirection);
				case (byte) 4:
				case (byte) 20:
				case (byte) 36:
					return Extend2D(relInfo, rowCount);
				// Types 7 to 16 fall through to the final null.
				case (byte) 7:
					break;
				case (byte) 8:
					break;
				case (byte) 9:
					break;
				case (byte) 10:
					break;
				case (byte) 11:
					break;
				case (byte) 12:
					break;
				case (byte) 13:
					break;
				case (byte) 14:
					break;
				case (byte) 15:
					break;
				case (byte) 16:
					break;
			}

			return null;
		}

		/// <summary>
		/// A positive colCount adds columns after EndColumn and a negative one adds columns before
		/// StartColumn. Here types 2, 18, 34 go to AppendParallelTo1D, and types 1, 17, 33 grow one
		/// column at a time, with 33 and 17 taking the roles that 34 and 18 take for rows.
		/// </summary>
		private CachedAreaWrapper ExpandColumn(int colCount, FormulaCalcRelInfo relInfo, bool checkDirection)
		{
			switch (_dataType)
			{
				case 0:
				case 5:
					return null; //无法扩展
				case 6:
				{
					var more = CreateCellsWrapper(relInfo, GetAppendArea(colCount, false));
					if (more.MinEnumerableRowIndex < 0)
					{
						if (colCount > 0)
						{
							RangeArea.EndColumn += colCount;
						}
						else
						{
							RangeArea.StartColumn += colCount;
						}

						return this;
					}

					more.ResetIterator();
					InitDataH2D(more, more is RangeDataWrapperCells);
					more.IsIdle = true;
					if (_dataType == 5)
					{
						_dataType = 6;
						return null;
					}

					if (relInfo.Cache.HasVariableCells && HasFormula)
					{
						var iwf = new CachedAreaWrapper(this, GetExtendedArea(colCount, false));
						// The copy's column base advances by the width before growth only when
						// columns are added after the area.
						if (colCount > 0) iwf._colBase += (short) RangeArea.Width;
						_dataType = 6;
						_data = null;
						return iwf;
					}

					if (colCount > 0)
					{
						if (_dataType != 6)
						{
							// Width is read before EndColumn moves, and it is cast because
							// _colBase is a short.
							_colBase += (short) RangeArea.Width;
						}

						RangeArea.EndColumn += colCount;
					}
					else
					{
						RangeArea.StartColumn += colCount;
					}

					return this;
				}
				case (byte) 2:
					return AppendParallelTo1D(relInfo, colCount, checkDirection);
				case (byte) 18:
					return AppendParallelTo1D(relInfo, colCount, checkDirection);
				case (byte) 34:
					return AppendParallelTo1D(relInfo, colCount, checkDirection);
				case (byte) 1:
				case (byte) 17:
				case (byte) 33:
				{
					var fd = (IFormulaArray1DWrapper) _data;
					switch (colCount)
					{
						case 1: //尾部
						{
							if (!RangeArea.IsSingleRow)
							{
								return ConcatCross1D1D(relInfo, true);
							}

							IFormulaCalcNode node = GetCellValue(relInfo, RangeArea.StartRow, RangeArea.EndColumn + 1);
							if (node.IsNullNode)
							{
								RangeArea.EndColumn += 1;
								return this;
							}

							if (node.NodeType != FormulaNodeType.Cell)
							{
								// This is the same tail append as for rows, sized by the area
								// width.
								_data = AppendToTail(fd, _colBase, node, RangeArea.Width);
								RangeArea.EndColumn += 1;
								return this;
							}
							else
							{
								FormulaCell c = ((FormulaCalcNodeFormulaCalcCell) node).FormulaCell;
								if (relInfo.Cache.HasVariableCells)
								{
									var newCachedArea = new CachedAreaWrapper(this,
										CellArea.CreateCellArea(RangeArea.StartRow, RangeArea.StartColumn,
											RangeArea.EndRow, RangeArea.EndColumn + 1));
									if (c.NeedRawNode(relInfo, SheetIndex))
									{
										newCachedArea._dataType = 33;
									}
									else
									{
										node = c.FormulaCalcNodeValue;
										if (_dataType != 33)
										{
											newCachedArea._dataType = 17;
										}
									}

									newCachedArea._data = AppendToTail(fd, _colBase, node, RangeArea.Width);
									return newCachedArea;
								}

								{
									if (c.NeedRawNode(relInfo, SheetIndex))
									{
										_dataType = 33;
									}
									else
									{
										node = c.FormulaCalcNodeValue;
										if (_dataType != 33)
										{
											_dataType = 17;
										}
									}

									_data = AppendToTail(fd, _colBase, node, RangeArea.Width);
									RangeArea.EndColumn += 1;
									return this;
								}
							}
						}
						case -1:
						{
							//首部
							if (!RangeArea.IsSingleRow)
							{
								var newArea = ConcatCross1D1D(relInfo, false);
								// _colBase resets to 0 after the concatenation, as _rowBase does
								// for rows.
								_colBase = 0;
								return newArea;
							}

							IFormulaCalcNode node = GetCellValue(relInfo, RangeArea.StartRow, RangeArea.StartColumn - 1);
							if (node.IsNullNode)
							{
								RangeArea.StartColumn--;
								// An empty column before the area moves the start left and raises
								// the column base by one.
								_colBase++;
								return this;
							}

							if (node.NodeType != FormulaNodeType.Cell)
							{
								_data = AppendToHead(fd, _colBase, node);
								RangeArea.StartColumn -= 1;
								_colBase = 0;
								return this;
							}

							var c = ((FormulaCalcNodeFormulaCalcCell) node).FormulaCell;
							if (relInfo.Cache.HasVariableCells)
							{
								var newCachedArea = new CachedAreaWrapper(this,
									CellArea.CreateCellArea(RangeArea.StartRow, RangeArea.StartColumn - 1,
										RangeArea.EndRow,
										RangeArea.EndColumn));
								if (c.NeedRawNode(relInfo, SheetIndex))
								{
									newCachedArea._dataType = 33;
								}
								else
								{
									node = c.FormulaCalcNodeValue;
									if (_dataType != 33)
									{
										newCachedArea._dataType = 17;
									}
								}

								newCachedArea._data = AppendToHead(fd, _colBase, node);
								newCachedArea._colBase = 0;
								return newCachedArea;
							}

							if (c.NeedRawNode(relInfo, SheetIndex))
							{
								_dataType = 33;
							}
							else
							{
								node = c.FormulaCalcNodeValue;
								if (_dataType != 33)
								{
									_dataType = 17;
								}
							}

							_data = AppendToHead(fd, _colBase, node);
							RangeArea.StartColumn -= 1;
							_colBase = 0;
							return this;
						}
					}

					//条件不足以处理
					return ConcatCross1D2D(relInfo, colCount);
				}
				case (byte) 3:
				case (byte) 19:
				case (byte) 35:
					return Extend2D(relInfo, colCount);
				case (byte) 4:
				case (byte) 20:
				case (byte) 36:
					return AppendParallelTo2D(relInfo, colCount,
						checkDirection);
				case (byte) 7:
					break;
				case (byte) 8:
					break;
				case (byte) 9:
					break;
				case (byte) 10:
					break;
				case (byte) 11:
					break;
				case (byte) 12:
					break;
				case (byte) 13:
					break;
				case (byte) 14:
					break;
				case (byte) 15:
					break;
				case (byte) 16:
					break;
			}

			return null;
		}

		/// <summary>
		/// Grows both dimensions by chaining ExpandRow and ExpandColumn with checkDirection false.
		/// The second call is made on whatever wrapper the first returns, and null from either step
		/// ends with null.
		/// </summary>
		private CachedAreaWrapper Expand(int rowCount, int colCount, FormulaCalcRelInfo relInfo)
		{
			switch (_dataType)
			{
				case 0:
				case 5:
					return null; //无法扩展
				case 6:
				{
					// For type 6 the order depends on shape: rows go first when the grown height
					// is more than four times the grown width. A 100×2 area grown by 10 rows and 1
					// column gives 110 > 12, so rows go first. A 5×5 area grown by one of each
					// gives 6 < 24, so columns go first.
					if (RangeArea.Height + Math.Abs(rowCount) > (RangeArea.Width + Math.Abs(colCount)) * 4)
					{
						var region = ExpandRow(rowCount, relInfo, false);
						if (region != null)
						{
							return region.ExpandColumn(colCount, relInfo, false);
						}
					}
					else
					{
						var region = ExpandColumn(colCount, relInfo, false);
						if (region != null)
						{
							return region.ExpandRow(rowCount, relInfo, false);
						}
					}

					return null;
				}
				// Types 1, 3, 17, 19, 33 and 35 grow columns first; the remaining types reach the
				// row-first block below.
				case 1:
				case 3:
				case 17:
				case 19:
				case 33:
				case 35:
				{
					var region = ExpandColumn(colCount, relInfo, false);
					if (region == null) return null;
					return region.ExpandRow(rowCount, relInfo, false);
				}
			}

			{
				var region = ExpandRow(rowCount, relInfo, false);
				if (region == null) return null;
				return region.ExpandColumn(colCount, relInfo, false);
			}
		}

		/// <summary>
		/// Grows this wrapper to cover ca, returning null for any shape the steps below do not
		/// reach, including one that would leave a gap. Each step's count is the difference on one
		/// edge; for example, ca on rows 2–20 over an area on rows 5–20 gives ExpandRow(-3). Counts
		/// for later steps are read from this.RangeArea, not from the wrapper a previous step
		/// returned. The direct branches of ExpandRow and ExpandColumn move only the edge their
		/// count refers to.
		/// </summary>
		private CachedAreaWrapper Expand(CellArea ca, FormulaCalcRelInfo relInfo)
		{
			// This branch handles a ca that reaches above the area.
			if (ca.StartRow < RangeArea.StartRow)
			{
				if (ca.EndRow > RangeArea.EndRow)
				{
					if (ca.StartColumn == RangeArea.StartColumn)
					{
						if (ca.EndColumn == RangeArea.EndColumn)
						{
							// With the same columns and growth at both ends, the area grows upward
							// and then downward, with direction checks on.
							var se = ExpandRow(ca.StartRow - RangeArea.StartRow, relInfo, true);
							if (se == null)
							{
								return null;
							}

							return se.ExpandRow(ca.EndRow - RangeArea.EndRow, relInfo, true);
						}

						if (ca.EndColumn > RangeArea.EndColumn)
						{
							// When ca also extends to the right, the step order follows the same
							// type split as Expand(rowCount, colCount).
							switch (_dataType)
							{
								case 1:
								case 3:
								case 17:
								case 19:
								case 33:
								case 35:
								{
									var iterator = ExpandColumn(ca.EndColumn - RangeArea.EndColumn, relInfo, false);
									if (iterator == null)
									{
										return null;
									}

									iterator = iterator.ExpandRow(ca.StartRow - RangeArea.StartRow, relInfo, false);
									if (iterator == null)
									{
										return null;
									}

									return iterator.ExpandRow(ca.EndRow - RangeArea.EndRow, relInfo, false);
								}
								default:
								{
									var iterator = ExpandRow(ca.StartRow - RangeArea.StartRow, relInfo, false);
									if (iterator == null)
									{
										return null;
									}

									iterator = iterator.ExpandRow(ca.EndRow - RangeArea.EndRow, relInfo, false);
									if (iterator == null)
									{
										return null;
									}

									return iterator.ExpandColumn(ca.EndColumn - RangeArea.EndColumn, relInfo, false);
								}
							}
						}
					}
					else
					{
						if (ca.StartColumn < RangeArea.StartColumn)
						{
							if (ca.EndColumn == RangeArea.EndColumn)
							{
								switch (_dataType)
								{
									case 1:
									case 3:
									case 17:
									case 19:
									case 33:
									case 35:
									{
										var iterator = ExpandColumn(ca.StartColumn - RangeArea.StartColumn, relInfo, false);
										if (iterator == null)
										{
											return null;
										}

										iterator = iterator.ExpandRow(ca.StartRow - RangeArea.StartRow, relInfo, false);
										if (iterator == null)
										{
											return null;
										}

										return iterator.ExpandRow(ca.EndRow - RangeArea.EndRow, relInfo, false);
									}
									default:
									{
										var iterator = ExpandRow(ca.StartRow - RangeArea.StartRow, relInfo, false);
										if (iterator == null)
										{
											return null;
										}

										iterator = iterator.ExpandRow(ca.EndRow - RangeArea.EndRow, relInfo, false);
										if (iterator == null)
										{
											return null;
										}

										return iterator.ExpandColumn(ca.StartColumn - RangeArea.StartColumn, relInfo, false);
									}
								}
							}

							if (ca.EndColumn > RangeArea.EndColumn)
							{
								switch (_dataType)
								{
									case 1:
									case 3:
									case 17:
									case 19:
									case 33:
									case 35:
									{
										var iterator = ExpandColumn(ca.StartColumn - RangeArea.StartColumn, relInfo, false);
										if (iterator == null)
										{
											return null;
										}

										iterator = iterator.ExpandColumn(ca.EndColumn - RangeArea.EndColumn, relInfo, false);
										if (iterator == null)
										{
											return null;
										}

										iterator = iterator.ExpandRow(ca.StartRow - RangeArea.StartRow, relInfo, false);
										if (iterator == null)
										{
											return null;
										}

										return iterator.ExpandRow(ca.EndRow - RangeArea.EndRow, relInfo, false);
									}
									default:
									{
										var iterator = ExpandRow(ca.StartRow - RangeArea.StartRow, relInfo, false);
										if (iterator == null)
										{
											return null;
										}

										iterator = iterator.ExpandRow(ca.EndRow - RangeArea.EndRow, relInfo, false);
										if (iterator == null)
										{
											return null;
										}

										iterator = iterator.ExpandColumn(ca.StartColumn - RangeArea.StartColumn, relInfo, false);
										if (iterator == null)
										{
											return null;
										}

										return iterator.ExpandColumn(ca.EndColumn - RangeArea.EndColumn, relInfo, false);
									}
								}
							}
						}
					}

					//导致不连续
					return null;
				}

				// Here ca grows only upward. Growth to the left or right is passed to
				// Expand(rowCount, colCount) or chained by type, and a smaller EndRow falls
				// through to null.
				if (ca.EndRow == RangeArea.EndRow)
				{
					if (ca.StartColumn == RangeArea.StartColumn)
					{
						if (ca.EndColumn == RangeArea.EndColumn)
						{
							return ExpandRow(ca.StartRow - RangeArea.StartRow, relInfo, true);
						}

						if (ca.EndColumn > RangeArea.EndColumn)
						{
							return Expand(ca.StartRow - RangeArea.StartRow,
								ca.EndColumn - RangeArea.EndColumn,
								relInfo);
						}
					}
					else
					{
						if (ca.StartColumn < RangeArea.StartColumn)
						{
							if (ca.EndColumn == RangeArea.EndColumn)
							{
								return Expand(ca.StartRow - RangeArea.StartRow,
									ca.StartColumn - RangeArea.StartColumn,
									relInfo);
							}

							if (ca.EndColumn > RangeArea.EndColumn)
							{
								switch (_dataType)
								{
									case 1:
									case 3:
									case 17:
									case 19:
									case 33:
									case 35:
									{
										var iterator = ExpandColumn(ca.StartColumn - RangeArea.StartColumn, relInfo, false);
										if (iterator == null)
										{
											return null;
										}

										iterator = iterator.ExpandColumn(ca.EndColumn - RangeArea.EndColumn, relInfo, false);
										if (iterator == null)
										{
											return null;
										}

										return iterator.ExpandRow(ca.StartRow - RangeArea.StartRow,
											relInfo, false);
									}
									default:
									{
										var iterator = ExpandRow(ca.StartRow - RangeArea.StartRow, relInfo, false);
										if (iterator == null)
										{
											return null;
										}

										iterator = iterator.ExpandColumn(ca.StartColumn - RangeArea.StartColumn, relInfo, false);
										if (iterator == null)
										{
											return null;
										}

										return iterator.ExpandColumn(ca.EndColumn - RangeArea.EndColumn,
											relInfo, false);
									}
								}
							}
						}
					}
				}

				return null;
			}

			//ca.StartRow >= this.StartRow
			if (ca.StartRow > RangeArea.StartRow)
			{
				// From here on ca starts on the same row as the area; a later start row would drop
				// rows and is refused.
				return null;
			}

			//ca.StartRow == this.StartRow
			if (ca.EndRow == RangeArea.EndRow)
			{
				if (ca.StartColumn == RangeArea.StartColumn)
				{
					if (ca.EndColumn > RangeArea.EndColumn)
					{
						return ExpandColumn(ca.EndColumn - RangeArea.EndColumn,
							relInfo, true);
					}

					// This null is also reached when ca equals RangeArea.
					return null;
				}
				else if (ca.StartColumn > RangeArea.StartColumn)
				{
					//导致不连续
					return null;
				}
				else if (ca.EndColumn == RangeArea.EndColumn)
				{
					return ExpandColumn(ca.StartColumn - RangeArea.StartColumn,
						relInfo, true);
				}
				else
				{
					// A ca that is wider on the left but shorter on the right is refused;
					// otherwise the area grows left and then right.
					if (ca.EndColumn < RangeArea.EndColumn) return null;
					var itor = ExpandColumn(ca.StartColumn - RangeArea.StartColumn, relInfo, true);
					if (itor == null) return null;
					return itor.ExpandColumn(ca.EndColumn - RangeArea.EndColumn, relInfo, true);
				}
			}
			else if (ca.EndRow < RangeArea.EndRow)
			{
				//导致不连续
				return null;
			}
			else if (ca.StartColumn == RangeArea.StartColumn)
			{
				if (ca.EndColumn == RangeArea.EndColumn)
				{
					// With the same columns, the area grows only downward.
					return ExpandRow(ca.EndRow - RangeArea.EndRow, relInfo, true);
				}

				if (ca.EndColumn < RangeArea.EndColumn)
				{
					//导致不连续
					return null;
				}

				// The area grows down and to the right together.
				return Expand(ca.EndRow - RangeArea.EndRow, ca.EndColumn - RangeArea.EndColumn,
					relInfo);
			}
			else if (ca.StartColumn > RangeArea.StartColumn
			         || ca.EndColumn < RangeArea.EndColumn)
			{
				//导致不连续
				return null;
			}
			else
			{
				// With the same start row, more rows below and extra columns on the left, a wider
				// right side as well chains three steps by type; otherwise Expand handles the
				// down-and-left growth.
				if (ca.EndColumn > RangeArea.EndColumn)
				{
					switch (_dataType)
					{
						case 1:
						case 3:
						case 17:
						case 19:
						case 33:
						case 35:
						{
							var iterator = ExpandColumn(ca.StartColumn - RangeArea.StartColumn, relInfo, false);
							if (iterator == null)
							{
								return null;
							}

							iterator = iterator.ExpandColumn(ca.EndColumn - RangeArea.EndColumn, relInfo, false);
							if (iterator == null)
							{
								return null;
							}

							return iterator.ExpandRow(ca.EndRow - RangeArea.EndRow, relInfo, false);
						}
						default:
						{
							var iterator = ExpandRow(ca.EndRow - RangeArea.EndRow, relInfo, false);
							if (iterator == null)
							{
								return null;
							}

							iterator = iterator.ExpandColumn(ca.StartColumn - RangeArea.StartColumn, relInfo, false);
							if (iterator == null)
							{
								return null;
							}

							return iterator.ExpandColumn(ca.EndColumn - RangeArea.EndColumn, relInfo, false);
						}
					}
				}
				else
				{
					return Expand(ca.EndRow - RangeArea.EndRow, ca.StartColumn - RangeArea.StartColumn,
						relInfo);
				}
			}
		}
	}
}
