/*
 * Builds a CriteriaRangeCache for one criteria range by scanning its cells once and grouping each
 * cell position by its value. Build makes a fresh builder, and the builder's fields hold the
 * working state of the current block: sorted int, double and string tables with their first
 * positions, position lists for null, boolean and error constants, runs of cells equal to the
 * range default, and lists of positions that share one value. A position is the linear index
 * row*colCount+col, counted from the block's first row. Small ranges and single rows or columns
 * form one block; when rows times columns could overflow an int, the rows are split into blocks
 * that are combined at the end. When a block is closed, TryEmpty checks whether all of its
 * positions hold one value, and if so the block becomes an empty cache.
 */
using System;
using System.Collections;

namespace Aspose.Cells.FormulaModel{
	internal partial class CriteriaRangeCacheBuilder
	{
		#region " Fields "
		/// <summary>
		/// Number of distinct values currently held in iData, dData and sData; all three are reset
		/// to 0 when a new block starts.
		/// </summary>
		internal int iCount = 0;
		internal int dCount = 0;
		internal int sCount = 0;

		/// <summary>
		/// iData is kept sorted ascending for binary search. The parallel iIndices entry is the
		/// value's only position so far when non-negative, and -(k+1) once the value has repeated,
		/// where k is its entry in shareValueIndices.
		/// </summary>
		internal int[] iData;
		internal int[] iIndices;

		/// <summary>
		/// Same layout as iData/iIndices, for non-integer doubles; values within CalcMath.IsEqual
		/// of each other share one entry.
		/// </summary>
		internal double[] dData;
		internal int[] dIndices;

		/// <summary>
		/// Same layout as iData/iIndices, for strings, which are upper-cased first when matching is
		/// not case-sensitive.
		/// </summary>
		internal String[] sData;
		internal int[] sIndices;

		/// <summary>
		/// Slot numbers in constsIndices. Slots below INDEX_NULL are addressed by an error node's
		/// Sequence; the two DEFAULT slots hold the starts and ends of runs of default cells.
		/// </summary>
		internal const int INDEX_NULL = 0x0f;
		internal const int INDEX_TRUE = 0x10;
		internal const int INDEX_FALSE = 0x11;
		internal const int INDEX_DEFAULT_START = 0x12;
		internal const int INDEX_DEFAULT_END = 0x13;

		/// <summary>
		/// Each non-null slot is [count, pos1, pos2, ...]. For the default pair the count lives
		/// only in the END slot's element 0, and the START slot stores each run's start at the same
		/// index as its end.
		/// </summary>
		internal int[][] constsIndices = null;

		/// <summary>
		/// Positions of the current block that are not yet recorded; it caps how far the arrays
		/// grow, so capacity stays close to what can still arrive.
		/// </summary>
		internal int remainder;

		/// <summary>
		/// Default value after evaluation and normalization; null, boolean and error cells count as
		/// default only when they are this same instance.
		/// </summary>
		internal IFormulaCalcNode dvn = null;

		/// <summary>
		/// One entry per value seen at least twice: [count, firstPos, secondPos, ...].
		/// </summary>
		internal int[][] shareValueIndices = null;

		internal int shareValueCount;

		#endregion

		#region " Methods "
		/// <summary>
		/// Uses a new builder per call because InnerBuild keeps all of its working state in
		/// instance fields.
		/// </summary>
		internal static CriteriaRangeCache Build(IRangeDataWrapperFormulaNode wrapper, FormulaCalcRelInfo relInfo, int supbookIndex, int sheetIndex, CellArea rangeArea, bool strictType, bool caseSensitive)
		{
			CriteriaRangeCacheBuilder builder = new CriteriaRangeCacheBuilder();
			return builder.InnerBuild(wrapper, relInfo, supbookIndex, sheetIndex, rangeArea, strictType, caseSensitive);
		}
		
		/// <summary>
		/// Resolves the default value, picks the block layout, walks the wrapper's iterator while
		/// recording each non-default cell by value, and returns an empty, single or combined
		/// cache.
		/// </summary>
		private  CriteriaRangeCache InnerBuild(IRangeDataWrapperFormulaNode wrapper, FormulaCalcRelInfo relInfo, int supbookIndex, int sheetIndex, CellArea rangeArea, bool strictType, bool caseSensitive)
		{
			// defaultInt: default is an integer-valued number. recursiveDefault: evaluating the
			// default hit a circular reference, held in defaultCce.
			bool defaultInt = false;
			bool recursiveDefault = false;
			CalculationCircularException defaultCce = null;
			//Determine default value.
			dvn = wrapper.DefaultValue;
			if(!dvn.SimpleValue)
			{
				// A circular exception is not thrown here; it is rethrown later only when some
				// position actually needs the default.
				if(dvn.NeedRecursiveCalculation(relInfo, false))
				{
					try
					{
						dvn = relInfo.ProcessGetSingleValue(dvn);
					}
					catch(CalculationCircularException cce)
					{
						defaultCce = cce;
						recursiveDefault = true;
					}
				}
				else
				{
					dvn = dvn.GetSingleValue(relInfo);
				}
			}
			// defaultConverted: the default string parses as a number. defaultNotConverted: the
			// default is compared as a string. In strict mode both can be true, because the
			// default stays a string even when it parses.
			bool defaultConverted = false;
			bool defaultNotConverted = false;
			bool defaultNotInt = false;

			//Check hole dim.
			wrapper.ResetIterator();
			if(recursiveDefault)
			{
				// With no usable default, the first yielded cell must exist and lie in row 0,
				// otherwise the rows before it would need the default.
				if(!wrapper.MoveNext() || wrapper.RowIndex > 0)
				{
					throw defaultCce;
				}
			}
			else
			{
				if(dvn.IsStringNode)
				{
					String defaultStr = ((FormulaCalcNodeString)dvn).StringValue;
					if(strictType)
					{
						defaultNotConverted = true;
						if(FormulaNodeValueUtil.ParseDouble(defaultStr, relInfo) != null)
						{
							defaultConverted = true;
						}
						else if (!caseSensitive)
						{
							// Upper-casing the default here lets the Equals checks below match
							// cells that are upper-cased the same way.
							String dstUpperCase = defaultStr.ToUpper();
							if (dstUpperCase != defaultStr)
							{
								dvn = new FormulaCalcNodeString(dstUpperCase);
							}
						}
					}
					else
					{
						FormulaCalcNodeDouble d = FormulaNodeValueUtil.ParseDouble(defaultStr, relInfo);
						if(d == null)
						{
							defaultNotConverted = true;
							if (!caseSensitive)
							{
								String dstUpperCase = defaultStr.ToUpper();
								if (dstUpperCase != defaultStr)
								{
									dvn = new FormulaCalcNodeString(dstUpperCase);
								}
							}
						}
						else
						{
							defaultConverted = true;
							dvn = d;
						}
					}
				}

				// An in-range number counts as an integer when it is within CalcMath.IsEqual of
				// its truncation or of the truncation plus one. For example, a value just under 5
				// truncates to 4 and, failing that check, is then compared with 5.
				if(dvn.IsNumericNode)
				{
					double d = ((FormulaCalcNodeDouble)dvn).DoubleValue;
                    if (NumberHelper.InIntRange(d))
					{
						int data = (int)d;
						if (CalcMath.IsEqual(d, data))
						{
							dvn = new FormulaCalcNodeDouble(data);
							defaultInt = true;
						}
						else
						{
							data++;
							if (CalcMath.IsEqual(d, data))
							{
								dvn = new FormulaCalcNodeDouble(data);
								defaultInt = true;
							}
							else
							{
								defaultNotInt = true;
							}
						}
					}
					else
					{
						defaultNotInt = true;
					}
				}
				
				// The iterator yields nothing, so every position takes the default and one empty
				// cache covers all rows.
				if(!wrapper.MoveNext())
				{
					wrapper.IsIdle = true;
					return new CriteriaRangeCacheEmpty(
						dvn,
						wrapper.RowCount,
						supbookIndex, sheetIndex, rangeArea,
						GetApplicableFlagOfDefault(strictType, defaultConverted, caseSensitive));
				}
			}

			//Calc block threshold.
			int colCount = wrapper.ColumnCount;
			ArrayList blocks = null;
			int threshold;
			int totalCount;
			bool singleBlock;
			// A single row or column is always one block of DataCount positions.
			if (wrapper.SingleRow || wrapper.SingleColumn)
			{
				threshold = wrapper.RowCount;
				singleBlock = true;
				totalCount = wrapper.DataCount;
			}
			else
			{
				// Most rows a block can hold so that rows*colCount fits in an int. For example,
				// 16384 columns give 2147483647/16384 = 131071 rows, so a range of 1048576 rows is
				// split.
				threshold = int.MaxValue / colCount;
				if(threshold < wrapper.RowCount)
				{
					singleBlock = false;
					blocks = new ArrayList(3);
				}
				else
				{
					//Reverse threshold.
					singleBlock = true;
					threshold = wrapper.RowCount;
				}
				// Not reached in the single row or column case, where totalCount was already set
				// from DataCount.
				totalCount = threshold * colCount;
			}

			//Init fileds.
			remainder = totalCount;
			iCount = 0;
			dCount = 0;
			sCount = 0;
			constsIndices = new int[20][];
			// Element 0 holds the count. The capacity is 16 when more than 16 positions remain,
			// otherwise remainder+1 capped at 4; for example, remainder 2 gives 3.
			constsIndices[INDEX_DEFAULT_END] = new int[remainder > INDEX_TRUE ? INDEX_TRUE : System.Math.Min(remainder+1, 4)];
			constsIndices[INDEX_DEFAULT_START] = new int[constsIndices[INDEX_DEFAULT_END].Length];

			// In multi-block mode this stays true until the first cell that differs from the
			// default; cells before it are not recorded.
			bool firstRangeBlock = !singleBlock;
			int blockStartRow = 0;
			int blockEndRow = threshold;
			// Next position of the current block still to be recorded; any gap between it and a
			// cell's position is filled with default.
			int colIndex = 0;
			bool notConverted = false;


			//Check every cell
			
			AbstractInterruptMonitor im = relInfo.Cache.Workbook.InterruptMonitor;
			im.CheckInterrupt();
			while (true)
			{
				// The scan stops early when the interrupt monitor's periodic check returns true.
				if (im.CheckInterrupt(100)) break;
				bool intValue = false;
				int intData = 0;
				string strData = null;
				bool wasConverted = false;

				// The current cell is reduced to one value node before its type is examined.
				IFormulaCalcNode dataNode = relInfo.ProcessGetSingleValue(wrapper.Current);
				if(dataNode.IsStringNode){
					// In strict mode a string cell stays a string even when it looks numeric.
					if(strictType) {
						strData = ((FormulaCalcNodeString)dataNode).StringValue;
						if (!caseSensitive)
							strData = strData.ToUpper();
					}
					else
					{
						FormulaCalcNodeDouble d = FormulaNodeValueUtil.ParseDouble(((FormulaCalcNodeString)dataNode).StringValue, relInfo);
						if(d == null)
						{
							strData = ((FormulaCalcNodeString)dataNode).StringValue;
							if (!caseSensitive)
								strData = strData.ToUpper();
						}
						else
						{
							// Non-strict mode: a parseable string is treated as its number from
							// here on, and the integer check below mirrors the one used for the
							// default.
							wasConverted = true;
							dataNode = d;
							double data = d.DoubleValue;
                            if (NumberHelper.InIntRange(data))
							{
								intData = (int)data;
								if(CalcMath.IsEqual(data, intData))
								{
									intValue = true;
								}
								else
								{
									intData++;
									if (CalcMath.IsEqual(data, intData))
									{
										intValue = true;
									}
								}
							}
						}
					}
				}
				else if(dataNode.IsNumericNode)
				{
					double data = ((FormulaCalcNodeDouble)dataNode).DoubleValue;
                    if (NumberHelper.InIntRange(data))
					{
						intData = (int)data;
						if (CalcMath.IsEqual(data, intData))
						{
							intValue = true;
						}
						else
						{
							intData++;
							if (CalcMath.IsEqual(data, intData))
							{
								intValue = true;
							}
						}
					}
				}

				if(singleBlock)
				{//Single block.
					// DataIndex is the cell's linear index in the range. A jump past colIndex
					// means the cells in between were not yielded, so they are the default:
					// colIndex 3 and sp 7 add the default run 3..7 and take 4 from remainder.
					int sp = wrapper.DataIndex;
					if(sp > colIndex)
					{//Default
						if(recursiveDefault) throw defaultCce;
						AddDefault(colIndex, sp);
						remainder -= (sp - colIndex);
						colIndex = sp;
					}
				}
				else
				{
					// Multi-block mode compares each cell with the default before recording it;
					// matching cells are skipped and their positions are later filled as default
					// gaps.
					bool isDefault = false;
					switch(dataNode.NodeType)
					{
						case FormulaNodeType.Boolean:
						case FormulaNodeType.Error:
						case FormulaNodeType.Null:
							if(dvn == dataNode)
							{
								isDefault = true;
							}
							break;
						case FormulaNodeType.String:
							if(defaultNotConverted && ((FormulaCalcNodeString)dvn).StringValue.Equals(strData))
							{
								isDefault = true;
							}
							break;
						case FormulaNodeType.Double:
							if(defaultInt)
							{
								if(intValue && ((FormulaCalcNodeDouble)dvn).IntValue == intData)
								{
									isDefault = true;
								}
							}
							else if(defaultNotInt)
							{
								if (!intValue && CalcMath.IsEqual(((FormulaCalcNodeDouble)dvn).DoubleValue, ((FormulaCalcNodeDouble)dataNode).DoubleValue))
								{
									isDefault = true;
								}
							}
							break;
					}
					if(isDefault)
					{
						// A default cell needs nothing stored, so the scan moves on or ends when
						// the iterator is exhausted.
						if(wrapper.MoveNext()) continue;
						break;
					}
					else if (firstRangeBlock)
					{
						firstRangeBlock = false;
						remainder = wrapper.RowCount - wrapper.RowIndex;
						// If every row from here on fits in one block, the rows above become an
						// empty block and one stored block runs to the end. For example, with 1000
						// rows, threshold 300 and a first cell in row 800, 200 rows remain and 200
						// <= 300.
						if (remainder <= threshold)
						{
							if(recursiveDefault) throw defaultCce;
							blockStartRow = wrapper.RowIndex;
							blocks.Add(new CriteriaRangeCacheEmpty(
								dvn,
								blockStartRow,
								supbookIndex, sheetIndex, rangeArea,
								GetApplicableFlagOfDefault(strictType, defaultConverted, caseSensitive)));
							blockEndRow = wrapper.RowCount;
							remainder *= colCount;
							colIndex = wrapper.ColumnIndex;
						}
						else if (wrapper.RowIndex << 2 > threshold)
						{
							if(recursiveDefault) throw defaultCce;
							blockStartRow = wrapper.RowIndex;
							blocks.Add(new CriteriaRangeCacheEmpty(
								dvn,
								blockStartRow,
								supbookIndex, sheetIndex, rangeArea,
								GetApplicableFlagOfDefault(strictType, defaultConverted, caseSensitive)));
							blockEndRow = blockStartRow + threshold;
							remainder = totalCount;
							colIndex = wrapper.ColumnIndex;
						}
						else
						{
							// Otherwise the first block starts at row 0, and this cell's linear
							// index becomes the first unrecorded position.
							colIndex = wrapper.RowIndex * colCount + wrapper.ColumnIndex;
							remainder = totalCount;
						}
						//Default value;
						if(colIndex > 0)
						{
							if(recursiveDefault) throw defaultCce;
							AddDefault(0, colIndex);
							remainder -= colIndex;
						}
						// Going back to the loop top without MoveNext processes the same cell
						// again under the new block layout; its dr then equals colIndex, so no
						// second default run is added.
						continue;
					}
					else if(wrapper.RowIndex < blockEndRow)
					{
						// Position relative to the block's first row; any skipped default cells in
						// between become one default run.
						int dr = (wrapper.RowIndex - blockStartRow) * colCount + wrapper.ColumnIndex;
						if(dr > colIndex)
						{//Default value.
							if(recursiveDefault) throw defaultCce;
							AddDefault(colIndex, dr);
							remainder -= (dr - colIndex);
						}
						colIndex = dr;
					}
					else 
					{
						// The cell lies past the current block, so that block is closed and a new
						// one is opened before the cell is recorded.
						int r = wrapper.RowCount - wrapper.RowIndex;
						if (r <= threshold)
						{
							int rr = wrapper.RowCount - blockEndRow;
							// The rows left after this block do not fit in one block, but the rows
							// from the current cell do. The block is cut at its last used row, the
							// rows up to the current cell become an empty default block, and the
							// new block starts at the current cell's row.
							if (rr > threshold)
							{
								if(recursiveDefault) throw defaultCce;
								// Rounds colIndex up to a row boundary and fills the rest of that
								// row with default. For example, colCount 10 and colIndex 23 give
								// sc 30, the run 23..30 and a block of 3 rows.
								int sc = colIndex % colCount;
								if (sc > 0)
								{
									sc = colCount - sc + colIndex;
									AddDefault(colIndex, sc);
								}
								else
								{
									sc = colIndex;
								}
								IFormulaCalcNode dvn1 = TryEmpty(sc);
								sc = sc/colCount;
								if (dvn1 != null)
								{
									blocks.Add(new CriteriaRangeCacheEmpty(
										dvn1,
										sc,
										supbookIndex, sheetIndex, rangeArea,
										GetApplicableFlagOfDefault(strictType, notConverted, caseSensitive)));
								}
								else
								{
									blocks.Add(new CriteriaRangeCacheSingle(this,
										sc, colCount,
										supbookIndex, sheetIndex, rangeArea,
										GetApplicableFlagOfAll(strictType, notConverted, defaultConverted, caseSensitive)));
								}
								blocks.Add(new CriteriaRangeCacheEmpty(
									dvn,
									wrapper.RowIndex - blockStartRow - sc,
									supbookIndex, sheetIndex, rangeArea,
									GetApplicableFlagOfDefault(strictType, defaultConverted, caseSensitive)));
								blockStartRow = wrapper.RowIndex;
								colIndex = wrapper.ColumnIndex;
							}
							else
							{
								// The rest of this block fits, so the full block is padded with
								// default and closed, and the next block runs from its end to the
								// last row.
								if(remainder > 0)
								{
									if(recursiveDefault) throw defaultCce;
									AddDefault(colIndex, colIndex + remainder);
								}
								IFormulaCalcNode dvn1 = TryEmpty(totalCount);
								if (dvn1 != null)
								{
									blocks.Add(new CriteriaRangeCacheEmpty(
										dvn1,
										threshold,
										supbookIndex, sheetIndex, rangeArea,
										GetApplicableFlagOfDefault(strictType, notConverted, caseSensitive)));
								}
								else
								{
									blocks.Add(new CriteriaRangeCacheSingle(this,
										threshold, colCount,
										supbookIndex, sheetIndex, rangeArea,
										GetApplicableFlagOfAll(strictType, notConverted, defaultConverted, caseSensitive)));
								}
								blockStartRow = blockEndRow;
								colIndex = (wrapper.RowIndex - blockStartRow) * colCount + wrapper.ColumnIndex;
							}
							blockEndRow = wrapper.RowCount;
							remainder = (blockEndRow - blockStartRow) * colCount;
						}
						else
						{
							// More rows remain than one block can hold, so this block is padded
							// and closed, and the next block again spans threshold rows.
							if(remainder > 0)
							{
								if(recursiveDefault) throw defaultCce;
								AddDefault(colIndex, colIndex + remainder);
							}
							IFormulaCalcNode dvn1 = TryEmpty(totalCount);
							if (dvn1 != null)
							{
								blocks.Add(new CriteriaRangeCacheEmpty(
									dvn1,
									threshold,
									supbookIndex, sheetIndex, rangeArea,
									GetApplicableFlagOfDefault(strictType, notConverted, caseSensitive)));
							}
							else
							{
								blocks.Add(new CriteriaRangeCacheSingle(this,
									threshold, colCount,
									supbookIndex, sheetIndex, rangeArea,
									GetApplicableFlagOfAll(strictType, notConverted, defaultConverted, caseSensitive)));
							}
							blockStartRow = blockEndRow;
							blockEndRow += threshold;
							remainder = totalCount;
							colIndex = (wrapper.RowIndex - blockStartRow) * colCount + wrapper.ColumnIndex;
						}
						// The new block gets fresh default-run arrays sized for its remainder, and
						// the three value counts restart at 0.
						constsIndices[INDEX_DEFAULT_END] = new int[remainder > INDEX_TRUE ? INDEX_TRUE : System.Math.Min(remainder+1, 4)];
						constsIndices[INDEX_DEFAULT_START] = new int[constsIndices[INDEX_DEFAULT_END].Length];
						iCount = 0;
						dCount = 0;
						sCount = 0;
						// Positions of the new block before the current cell are default cells
						// that were skipped.
						if (colIndex > 0)
						{
							if(recursiveDefault) throw defaultCce;
							AddDefault(0, colIndex);
							remainder -= colIndex;
						}
						continue;
					}
				}
				
				// Any cell turned from a string into a number marks the range as converted; this
				// affects the applicable flags.
				if(wasConverted) notConverted = true;
				
				switch(dataNode.NodeType)
				{
					case FormulaNodeType.Null:
						if(dvn == dataNode)
						{
							AddDefault(colIndex, colIndex + 1);
						}
						else
						{
							// A null or boolean that is not the default instance is listed by
							// position under its constant slot.
							AddConst(colIndex, INDEX_NULL);
						}
						break;
					case FormulaNodeType.Boolean:
						if(dvn == dataNode)
						{
							AddDefault(colIndex, colIndex + 1);
						}
						else
						{
							AddConst(colIndex, ((FormulaNodeBoolean)dataNode).BooleanValue ? INDEX_TRUE : INDEX_FALSE);
						}
						break;
					case FormulaNodeType.Error:
						if(dvn == dataNode)
						{
							AddDefault(colIndex, colIndex + 1);
						}
						else
						{
							// The error's Sequence is used as the slot number in constsIndices.
							AddConst(colIndex, ((FormulaNodeError)dataNode).Sequence);
						}
						break;
					case FormulaNodeType.String:
						// A string equal to a string default is stored as part of a default run,
						// not as a value.
						if(defaultNotConverted && ((FormulaCalcNodeString)dvn).StringValue.Equals(strData))
						{
							//Default
							AddDefault(colIndex, colIndex + 1);
						}
						else if(sCount == 0)
						{
							// First string of the block: capacity is 16, or the remainder capped
							// at 4.
							sData = new String[remainder > INDEX_TRUE ? INDEX_TRUE : System.Math.Min(remainder, 4)];
							sIndices = new int[sData.Length];
							sData[0] = strData;
							sIndices[0] = colIndex;
							sCount = 1;
						}
						else
						{
							// Found strings move to share lists. For example, "A" first at
							// position 3 keeps index 3; at 7, AddShareValue(3,7) creates entry 0
							// and the index becomes -1; at 9, -(-1)-1 = 0 appends 9 to entry 0.
							int i = Array.BinarySearch(sData, 0, sCount, strData);
							if(i > -1)
							{
								if(sIndices[i] < 0)
								{
									AddShareIndex(-sIndices[i] - 1, colIndex);
								}
								else
								{
									AddShareValue(sIndices[i], colIndex);
									//Mark used.
									sIndices[i] = -shareValueCount;
								}
							}
							else
							{
								//New value.
								i = -i - 1;
								//Expand arrays.
								if (sCount == sData.Length)
								{
									// The table grows by at most its current size, and never by
									// more than the positions left, leaving index i empty for the
									// new value.
									string[] sData1 = new String[sCount + System.Math.Min(sCount, remainder)];
									int[] sIndices1 = new int[sData1.Length];
									if (i > 0)
									{//Before.
										Array.Copy(sData, 0, sData1, 0, i);
										Array.Copy(sIndices, 0, sIndices1, 0, i);
									}
									//After.
									if (i < sCount)
									{
										Array.Copy(sData, i, sData1, i + 1, sCount - i);
										Array.Copy(sIndices, i, sIndices1, i + 1, sCount - i);
									}
									sData = sData1;
									sIndices = sIndices1;
								}
								else
								{//Move after to make space for new value.
									if(i < sCount)
									{
										Array.Copy(sData, i, sData, i + 1, sCount - i);
										Array.Copy(sIndices, i, sIndices, i + 1, sCount - i);
									}
								}
								sData[i] = strData;
								sIndices[i] = colIndex;
								sCount++;
							}
						}
						break;
					case FormulaNodeType.Double:
						if(intValue)
						{
							if (defaultInt && ((FormulaCalcNodeDouble)dvn).IntValue == intData)
							{
								//Default
								AddDefault(colIndex, colIndex + 1);
							}
							else if(iCount == 0)
							{
								iData = new int[remainder > INDEX_TRUE ? INDEX_TRUE : System.Math.Min(remainder, 4)];
								iIndices = new int[iData.Length];
								iData[0] = intData;
								iIndices[0] = colIndex;
								iCount = 1;
							}
							else
							{
								// Integer values use the same sorted-table and share-list logic as
								// strings.
								int i = Array.BinarySearch(iData, 0, iCount, intData);
								if(i > -1)
								{
									if(iIndices[i] < 0)
									{
										AddShareIndex(-iIndices[i] - 1, colIndex);
									}
									else
									{
										AddShareValue(iIndices[i], colIndex);
										//Mark used.
										iIndices[i] = -shareValueCount;
									}
								}
								else
								{
									//New value.
									i = -i - 1;
									//Expand arrays.
									if (iCount == iData.Length)
									{
										int[] iData1 = new int[iCount + System.Math.Min(iCount, remainder)];
										int[] iIndices1 = new int[iData1.Length];
										if (i > 0)
										{//Before.
											Array.Copy(iData, 0, iData1, 0, i);
											Array.Copy(iIndices, 0, iIndices1, 0, i);
										}
										//After.
										if (i < iCount)
										{
											Array.Copy(iData, i, iData1, i + 1, iCount - i);
											Array.Copy(iIndices, i, iIndices1, i + 1, iCount - i);
										}
										iData = iData1;
										iIndices = iIndices1;
									}
									else
									{//Move after to make space for new value.
										if(i < iCount)
										{
											Array.Copy(iData, i, iData, i + 1, iCount - i);
											Array.Copy(iIndices, i, iIndices, i + 1, iCount - i);
										}
									}
									iData[i] = intData;
									iIndices[i] = colIndex;
									iCount++;
								}
							}
						}
						else
						{
							double doubleData = ((FormulaCalcNodeDouble)dataNode).DoubleValue;
							if (defaultNotInt && CalcMath.IsEqual(((FormulaCalcNodeDouble)dvn).DoubleValue, doubleData))
							{
								//Default
								AddDefault(colIndex, colIndex + 1);
							}
							else if(dCount == 0)
							{
								dData = new double[remainder > INDEX_TRUE ? INDEX_TRUE : System.Math.Min(remainder, 4)];
								dIndices = new int[dData.Length];
								dData[0] = doubleData;
								dIndices[0] = colIndex;
								dCount = 1;
							}
							else
							{
								// An exact miss still checks both neighbours of the insertion
								// point with CalcMath.IsEqual, so nearly equal doubles join an
								// existing entry and are not inserted twice.
								int i = Array.BinarySearch(dData, 0, dCount, doubleData);
								if (i < 0)
								{
									i = -i - 1;
									bool notFind = true;
									if (i < dCount && CalcMath.IsEqual(dData[i], doubleData))
									{
										notFind = false;
									}
									else if (i > 0 && CalcMath.IsEqual(dData[i - 1], doubleData))
									{
										i--;
										notFind = false;
									}
									if (notFind)
									{
										//New value.
										//Expand arrays.
										if (dCount == dData.Length)
										{
											double[] dData1 = new double[dCount + System.Math.Min(dCount, remainder)];
											int[] dIndices1 = new int[dData1.Length];
											if (i > 0)
											{//Before.
												Array.Copy(dData, 0, dData1, 0, i);
												Array.Copy(dIndices, 0, dIndices1, 0, i);
											}
											//After.
											if (i < dCount)
											{
												Array.Copy(dData, i, dData1, i + 1, dCount - i);
												Array.Copy(dIndices, i, dIndices1, i + 1, dCount - i);
											}
											dData = dData1;
											dIndices = dIndices1;
										}
										else
										{//Move after to make space for new value.
											if(i < dCount)
											{
												Array.Copy(dData, i, dData, i + 1, dCount - i);
												Array.Copy(dIndices, i, dIndices, i + 1, dCount - i);
											}
										}
										dData[i] = doubleData;
										dIndices[i] = colIndex;
										dCount++;
										// Leaves the switch so that a newly inserted value skips
										// the found-value code below.
										break;
									}
								}

								//Value is found.
								if(dIndices[i] < 0)
								{
									AddShareIndex(-dIndices[i] - 1, colIndex);
								}
								else
								{
									AddShareValue(dIndices[i], colIndex);
									//Mark used.
									dIndices[i] = -shareValueCount;
								}
							}
						}
						break;
				}
				
				// Each recorded cell takes exactly one position of the block.
				colIndex++;
				remainder--;
				
				if(!wrapper.MoveNext()) break;
			}

			if(singleBlock)
			{
				// Positions after the last yielded cell are default.
				if(remainder > 0)
				{
					if(recursiveDefault) throw defaultCce;
					AddDefault(colIndex, colIndex + remainder);
				}
				// If the whole block turns out to hold one value, an empty cache of that value is
				// returned instead of the full tables.
				IFormulaCalcNode dvn1 = TryEmpty(totalCount);
				if (dvn1 != null)
				{
					return new CriteriaRangeCacheEmpty(
						dvn1,
						wrapper.RowCount,
						supbookIndex, sheetIndex, rangeArea,
						GetApplicableFlagOfDefault(strictType, notConverted, caseSensitive));
				}
				return new CriteriaRangeCacheSingle(this, threshold, colCount,
					supbookIndex, sheetIndex, rangeArea,
					GetApplicableFlagOfAll(strictType, notConverted, defaultConverted, caseSensitive));
			}
			else if (firstRangeBlock)
			{
				// Multi-block mode with no cell differing from the default: the whole range is the
				// default.
				return new CriteriaRangeCacheEmpty(
					dvn,
					wrapper.RowCount,
					supbookIndex, sheetIndex, rangeArea,
					GetApplicableFlagOfDefault(strictType, notConverted, caseSensitive));
			}
			else
			{
				// The data ended before this full-size block did, so the block is cut at the last
				// used row and the remaining rows become an empty default block.
				if(blockEndRow < wrapper.RowCount)
				{
					if(recursiveDefault) throw defaultCce;
					int sc = colIndex % colCount;
					if (sc > 0)
					{
						sc = colCount - sc + colIndex;
						AddDefault(colIndex, sc);
					}
					else
					{
						sc = colIndex;
					}
					IFormulaCalcNode dvn1 = TryEmpty(sc);
					sc = sc / colCount;
					if (dvn1 != null)
					{
						blocks.Add(new CriteriaRangeCacheEmpty(
							dvn1,
							sc,
							supbookIndex, sheetIndex, rangeArea,
							GetApplicableFlagOfDefault(strictType, notConverted, caseSensitive)));
					}
					else
					{
						blocks.Add(new CriteriaRangeCacheSingle(this,
							sc, colCount,
							supbookIndex, sheetIndex, rangeArea,
							GetApplicableFlagOfAll(strictType, notConverted, defaultConverted, caseSensitive)));
					}
					blocks.Add(new CriteriaRangeCacheEmpty(
						dvn,
						wrapper.RowCount - blockStartRow - sc,
						supbookIndex, sheetIndex, rangeArea,
						GetApplicableFlagOfDefault(strictType, notConverted, caseSensitive)));
				}
				else
				{
					if(remainder > 0)
					{
						if(recursiveDefault) throw defaultCce;
						AddDefault(colIndex, colIndex + remainder);
						colIndex += remainder;
					}
					// colIndex now equals the block's total positions, which is what TryEmpty
					// compares the counts against.
					IFormulaCalcNode dvn1 = TryEmpty(colIndex);
					if (dvn1 != null)
					{
						blocks.Add(new CriteriaRangeCacheEmpty(
							dvn1,
							blockEndRow - blockStartRow,
							supbookIndex, sheetIndex, rangeArea,
							GetApplicableFlagOfDefault(strictType, notConverted, caseSensitive)));
					}
					else
					{
						blocks.Add(new CriteriaRangeCacheSingle(this,
							blockEndRow - blockStartRow, colCount,
							supbookIndex, sheetIndex, rangeArea,
							GetApplicableFlagOfAll(strictType, notConverted, defaultConverted, caseSensitive)));
					}
				}

				CriteriaRangeCache[] ranges = new CriteriaRangeCache[blocks.Count];
				const int FLAG_SAMEASOTHER = CriteriaRangeCache.APPLICABLEFLAG_CHECK_STRICTTYPE
					| CriteriaRangeCache.APPLICABLEFLAG_NEED_DEFAULT_FOR_STRCONV;
				// Stays at both strict-type and string-conversion bits only if every block's
				// PropsFlag has both. Any block missing one of them replaces the result with that
				// block's whole flag.
				int appFlag = FLAG_SAMEASOTHER;
				for (int i = 0; i < ranges.Length; i++)
				{
					ranges[i] = (CriteriaRangeCache)blocks[i];
					if ((ranges[i].PropsFlag & appFlag) != appFlag)
						appFlag = ranges[i].PropsFlag;
				}

				return new CriteriaRangeCacheCombined(ranges, wrapper.RowCount,
					supbookIndex, sheetIndex, rangeArea, appFlag);
			}
		}
		
		/// <summary>
		/// Returns the single value filling all totalCount positions of the block, or null when the
		/// block holds more than one value. Checks run in order: the default runs, then the
		/// constant slots, then the share lists.
		/// </summary>
		private IFormulaCalcNode TryEmpty(int totalCount)
		{
			int[] node = constsIndices[INDEX_DEFAULT_END];
			// The block is all default only when there is one run from 0 to totalCount; any other
			// default run means mixed content.
			if(node[0] == 1 && node[1] == totalCount && constsIndices[INDEX_DEFAULT_START][1] == 0) return dvn;
			if(node[0] > 0) return null;
			
			// Scans the constant slots from INDEX_FALSE down to 0, stopping at the first non-empty
			// slot.
			for(int i = constsIndices.Length - 3; i > -1; i--)
			{
				if(constsIndices[i] != null)
				{
					int iAmount = constsIndices[i][0];
					if(iAmount == totalCount)
					{
						if(i == INDEX_NULL)
						{
							return FormulaCalcNodeNull.Instance;
						}
						if(i == INDEX_TRUE)
						{
							return FormulaNodeBoolean.TrueInstance;
						}
						if(i == INDEX_FALSE)
						{
							return FormulaNodeBoolean.FalseInstance;
						}
						return FormulaNodeError.GetBySequence(i);
					}
					if(iAmount > 0) return null;
				}
			}
			// Otherwise the block must have exactly one share entry that covers every position.
			if(shareValueCount != 1 || shareValueIndices[0][0] != totalCount) return null;
			// Index -1 points to share entry 0, so the only stored value of that type is the one
			// filling the block.
			if(iCount == 1 && iIndices[0] == -1)
			{
				return FormulaNodeValueUtil.ToFormulaNode(iData[0]);
			}
			if (dCount == 1 && dIndices[0] == -1)
			{
				return FormulaNodeValueUtil.ToFormulaNode(dData[0]);
			}
			if (sCount == 1 && sIndices[0] == -1)
			{
				if (sData[0] == "") return FormulaCalcNodeString.VALUENODE_EMPTY;
				return new FormulaCalcNodeString(sData[0]);
			}
			return null;
		}
		
		#region " Add value or index "
		/// <summary>
		/// Called on a value's second occurrence; index1 is its first position and index2 the
		/// current one. The new entry's number, shareValueCount-1, is what the caller stores
		/// negated as -(k+1).
		/// </summary>
		private void AddShareValue(int index1, int index2)
		{
			if (shareValueCount == 0)
			{
				// The list of entries starts with room for remainder/4 entries, at least 2 and at
				// most 16.
				shareValueIndices = new int[System.Math.Min(INDEX_TRUE, System.Math.Max(2, remainder >> 2))][];
			}
			else if (shareValueCount == shareValueIndices.Length)
			{
				int[][] shareValueIndices1 = new int[shareValueCount+System.Math.Min(shareValueCount, System.Math.Max(2, remainder>>2))][];
				Array.Copy(shareValueIndices, 0, shareValueIndices1, 0, shareValueCount);
				shareValueIndices = shareValueIndices1;
			}

			// Room for the count and two positions, and one more when more positions remain.
			int[] shareData = new int[System.Math.Min(remainder+2, 4)];
			shareData[0] = 2;
			shareData[1] = index1;
			shareData[2] = index2;

			shareValueIndices[shareValueCount++] = shareData;
		}
		
		/// <summary>
		/// Appends a position to an existing share entry. For example, [2,3,7,0] becomes [3,3,7,9]
		/// when 9 is added.
		/// </summary>
		private void AddShareIndex(int sharePos, int index)
		{
			int[] cache = shareValueIndices[sharePos];
			int newCount;
			if(cache[0] + 1 < cache.Length)
			{
				cache[0]++;
				cache[cache[0]] = index;
			}
			else
			{
				// When full, the entry grows by at most its length; the new count is the old
				// length, because a full entry held Length-1 positions.
				newCount = cache.Length + System.Math.Min(remainder + 1, cache.Length);
				int[] cache1 = new int[newCount];
				Array.Copy(cache, 1, cache1, 1, cache.Length-1);
				cache1[0] = cache.Length;
				cache1[cache.Length] = index;
				shareValueIndices[sharePos] = cache1;
			}
		}

		/// <summary>
		/// Adds the case-sensitive check bit only when case matters and the block stored strings.
		/// </summary>
		private int GetCachePropsFlag(int applicableFlag, bool caseSensitive)
		{
			if (caseSensitive && sCount > 0)
			{
				return CriteriaRangeCache.PROPSFLAG_CHECK_CASE_SENSITIVE
					| applicableFlag;
			}
			return applicableFlag;
		}

		/// <summary>
		/// Flags for a block filled by the default. Without strings both case bits are set, and
		/// strict-type checking is added when strictType is on or the default did not come from a
		/// parsed string.
		/// </summary>
		private int GetApplicableFlagOfDefault(bool strictType, bool convertedDefault, bool caseSensitive)
		{
			if (sCount < 1)
			{//No String.
				return CriteriaRangeCache.PROPSFLAG_IGNORE_STRING_CASE
					| CriteriaRangeCache.PROPSFLAG_CHECK_CASE_SENSITIVE
					| CriteriaRangeCache.APPLICABLEFLAG_NEED_DEFAULT_FOR_STRCONV
					| (strictType || convertedDefault == false
					? CriteriaRangeCache.APPLICABLEFLAG_CHECK_STRICTTYPE
					: 0);
			}
			int flag = (caseSensitive 
				? CriteriaRangeCache.PROPSFLAG_CHECK_CASE_SENSITIVE
				: CriteriaRangeCache.PROPSFLAG_IGNORE_STRING_CASE);
			if (convertedDefault)
			{//Default is conveted String or Int
				//Conved String and Int.
				return flag
					| (strictType
					? CriteriaRangeCache.APPLICABLEFLAG_CHECK_STRICTTYPE
					: CriteriaRangeCache.APPLICABLEFLAG_NEED_DEFAULT_FOR_STRCONV);
			}
			// Other cell types.
			return flag
				| CriteriaRangeCache.APPLICABLEFLAG_NEED_DEFAULT_FOR_STRCONV
				| CriteriaRangeCache.APPLICABLEFLAG_CHECK_STRICTTYPE;
		}

		/// <summary>
		/// Flags for a stored block. Unlike the default-only version, conversion counts if any cell
		/// was converted, or if the default was converted and at least one default run was stored.
		/// </summary>
		private int GetApplicableFlagOfAll(bool strictType, bool converted, bool convertedDefault, bool caseSensitive)
		{
			if (sCount < 1)
			{//No String.
				return CriteriaRangeCache.PROPSFLAG_IGNORE_STRING_CASE
					| CriteriaRangeCache.PROPSFLAG_CHECK_CASE_SENSITIVE
					| CriteriaRangeCache.APPLICABLEFLAG_NEED_DEFAULT_FOR_STRCONV
					| (strictType || (convertedDefault || converted) == false
					? CriteriaRangeCache.APPLICABLEFLAG_CHECK_STRICTTYPE
					: 0);
			}
			int flag = (caseSensitive
				? CriteriaRangeCache.PROPSFLAG_CHECK_CASE_SENSITIVE
				: CriteriaRangeCache.PROPSFLAG_IGNORE_STRING_CASE);
			if (strictType)
			{//Check type
				return flag | CriteriaRangeCache.APPLICABLEFLAG_CHECK_STRICTTYPE;
			}
			else if (converted
				|| (convertedDefault && constsIndices[INDEX_DEFAULT_END][0] > 0))
			{//Conved String and Int.
				return flag | CriteriaRangeCache.APPLICABLEFLAG_NEED_DEFAULT_FOR_STRCONV;
			}
			// Other cell types.
			return flag
				| CriteriaRangeCache.APPLICABLEFLAG_NEED_DEFAULT_FOR_STRCONV
				| CriteriaRangeCache.APPLICABLEFLAG_CHECK_STRICTTYPE;
		}

		/// <summary>
		/// Records default positions startIndex up to endIndex (exclusive) as a run, merging it
		/// with the previous run when they touch. For example, run 0..3 followed by AddDefault(3,5)
		/// becomes 0..5.
		/// </summary>
		private void AddDefault(int startIndex, int endIndex)
		{
			int[] cache = constsIndices[INDEX_DEFAULT_END];
			int count = cache[0];
			if(count == 0)
			{
				cache[0] = 1;
				cache[1] = endIndex;
				constsIndices[INDEX_DEFAULT_START][1] = startIndex;
			}
			else if(cache[count] == startIndex)
			{
				cache[count] = endIndex;
			}
			else
			{
				count++;
				if(count >= cache.Length)
				{
					// Both run arrays grow together to the same length, so matching indices keep
					// pairing each start with its end.
					int newCount = cache.Length + System.Math.Min(remainder+1, cache.Length);

					int[] cache1 = new int[newCount];
					Array.Copy(cache, 1, cache1, 1, count-1);
					constsIndices[INDEX_DEFAULT_END] = cache1;
					cache1[0] = count;
					cache1[count] = endIndex;
					
					cache1 = new int[cache1.Length];
					Array.Copy(constsIndices[INDEX_DEFAULT_START], 1, cache1, 1, count-1);
					constsIndices[INDEX_DEFAULT_START] = cache1;
					cache1[count] = startIndex;
				}
				else
				{
					cache[0]++;
					cache[count] = endIndex;
					
					cache = constsIndices[INDEX_DEFAULT_START];
					cache[count] = startIndex;
				}
			}
		}
		
		/// <summary>
		/// Appends one position to the list of the constant slot constIndex, creating the list with
		/// capacity remainder+1 capped at 4.
		/// </summary>
		private void AddConst(int index, int constIndex)
		{
			int[] cache = constsIndices[constIndex];
			if(cache == null)
			{
				//1 init.
				cache = new int[System.Math.Min(remainder+1, 4)];
				constsIndices[constIndex] = cache;
				cache[0]= 1;
				cache[1] = index;
			}
			else
			{
				int count = cache[0] + 1;
				// The list is full; it grows by at most its length, capped by the positions still
				// to come.
				if(count == cache.Length)
				{
					int[] newAmounts = new int[cache.Length + System.Math.Min(remainder + 1, cache.Length)];
					Array.Copy(cache, 1, newAmounts, 1, count-1);
					cache = newAmounts;
					cache[0] = count;
					constsIndices[constIndex] = cache;
				}
				else
				{
					cache[0]++;
				}
				cache[count] = index;
			}
		}
		#endregion

		#region " Class CriteriaRangeCacheSingle "
		private partial class CriteriaRangeCacheSingle : CriteriaRangeCache
		{
			/// <summary>
			/// Read-only fields mirroring the builder's tables, count and dimensions.
			/// </summary>
			private readonly int mRowCount;
			private readonly int mColCount;
			private readonly IFormulaCalcNode mDefault;
			private readonly int mFlags;
			private readonly int[] mIntData;
			private readonly int[] mIntIndices;
			private readonly double[] mDoubleData;
			private readonly int[] mDoubleIndices;
			private readonly String[] mStringData;
			private readonly int[] mStringIndices;
			private readonly int[][] mConstsIndices;
			private readonly int[][] mShareValueIndices;
			/// <summary>
			/// Bits 0 to 14 (MASK_HASERROR), 15 (null), 16 (true), 17 (false) and 18 (default)
			/// match constsIndices slots 0 to 18. MASK_HASBOOL is the two boolean bits, and
			/// MASK_HASNUMERIC the int and double bits.
			/// </summary>
			private const int MASK_HASNULL	 = 0x00008000;
			private const int MASK_HASERROR = 0x00007FFF;
			private const int MASK_HASTRUE	 = 0x00010000;
			private const int MASK_HASFALSE	 = 0x00020000;
			private const int MASK_HASBOOL	= 0x00030000;
			private const int MASK_HASDEFAULT = 0x00040000;
			private const int MASK_HASINT	 = 0x00400000;
			private const int MASK_HASDOUBLE  = 0x00800000;
			private const int MASK_HASNUMERIC = 0x00c00000;
			private const int MASK_HASSTRING  = 0x01000000;
		}
		#endregion
		#endregion
	}//end class CriteriaRangeCacheBuilder.
}//end namespace Aspose.Cells.FormulaModel.
