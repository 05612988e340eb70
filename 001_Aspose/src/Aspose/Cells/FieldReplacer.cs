/*
 * Searches the cells of every worksheet in a WorksheetCollection, replaces matched values and
 * returns how many cells matched. Overloads match by boolean, integer or exact placeholder string,
 * and they write one value, spread an array down a column or across a row, or insert a DataTable
 * whose top-left cell is the match. The string-to-string overload follows ReplaceOptions and also
 * rewrites formula text. The string-to-number overloads edit raw cell data through a shared-buffer
 * enumerator, releasing the old pooled string and notifying the formula leaf pool when the
 * calculation chain is on.
 */
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Porting;
using System;
using System.Text.RegularExpressions;

namespace Aspose.Cells
{
	internal class FieldReplacer
	{
		/// <summary>
		/// Worksheets searched by every overload.
		/// </summary>
		[CXXRawPointerMember]
		private WorksheetCollection excelSheets;

		private ReplaceOptions m_ReplaceOption;

		/// <summary>
		/// Without explicit options, matching is case-sensitive.
		/// </summary>
		internal FieldReplacer(WorksheetCollection sheets)
		{
			excelSheets = sheets;
			m_ReplaceOption = new ReplaceOptions();
			m_ReplaceOption.CaseSensitive = true;
		}

		internal FieldReplacer(WorksheetCollection sheets, ReplaceOptions replaceOption)
		{
			excelSheets = sheets;
			m_ReplaceOption = replaceOption;
		}

		/// <summary>
		/// Only cells whose raw type is Bool and whose value equals boolValue are replaced; rows
		/// and cells are walked by position.
		/// </summary>
		internal int Replace(bool boolValue, object newValue)
		{
			int count = 0;
			for (int i = 0; i < excelSheets.Count; i++)
			{
				RowCollection rows = excelSheets[i].Cells.Rows;
				for (int j = 0; j < rows.Count; j++)
				{
					Row rowByIndex = rows.GetRowByIndex(j);
					for (int k = 0; k < rowByIndex.CellCount; k++)
					{
						Cell cellByIndex = rowByIndex.GetCellByIndex(k);
						if (cellByIndex.CellData.RawType == RawCellValueType.Bool && cellByIndex.BoolValue == boolValue)
						{
							cellByIndex.PutValue(newValue);
							count++;
						}
					}
				}
			}
			return count;
		}

		internal int Replace(int intValue, object newValue)
		{
			int count = 0;
			for (int i = 0; i < excelSheets.Count; i++)
			{
				RowCollection rows = excelSheets[i].Cells.Rows;
				for (int j = 0; j < rows.Count; j++)
				{
					Row rowByIndex = rows.GetRowByIndex(j);
					for (int k = 0; k < rowByIndex.CellCount; k++)
					{
						Cell cellByIndex = rowByIndex.GetCellByIndex(k);
						// Any numeric cell counts when its IntValue equals intValue, so the test
						// uses IntValue rather than the stored number itself.
						if (cellByIndex.CellData.IsNumericValue() && cellByIndex.IntValue == intValue)
						{
							count++;
							cellByIndex.PutValue(newValue);
						}
					}
				}
			}
			return count;
		}

		internal int Replace(string placeHolder, string newValue)
		{
			int count = 0;
			Regex regex = null;
			// The pattern is compiled once for all sheets, and IgnoreCase is added when matching
			// is not case-sensitive.
			if (m_ReplaceOption.RegexKey)
			{
				RegexOptions regexOptions = RegexOptions.None;
				if (!m_ReplaceOption.CaseSensitive)
				{
					regexOptions |= RegexOptions.IgnoreCase;
				}
				regex = new Regex(placeHolder, regexOptions);
			}
			else if (!m_ReplaceOption.CaseSensitive)
			{
				// Plain case-insensitive matching upper-cases the placeholder once and compares it
				// against upper-cased cell text below.
				placeHolder = placeHolder.ToUpper();
			}
			for (int i = 0; i < excelSheets.Count; i++)
			{
				Cells cells = excelSheets[i].Cells;
				foreach (Cell item in cells)
				{
					bool numericValue = false;
					string cellText = null;
					if (item.IsFormula)
					{
						// Formulas in shared or array groups are left alone.
						if (item.InternalCheckIsInShared || item.InternalCheckIsInArray)
						{
							continue;
						}
						cellText = item.Formula;
					}
					else
					{
						if (m_ReplaceOption.FontSettings != null && m_ReplaceOption.FontSettings.Length != 0)
						{
							// With font settings, Cell.Replace handles the cell itself, and the
							// cell is not added to the count.
							item.Replace(placeHolder, newValue, m_ReplaceOption);
							continue;
						}
						// Only string, numeric and date-time values are searched, each through its
						// StringValue; numericValue is passed on to PutValue for cells that held a
						// number or date.
						switch (item.Type)
						{
						case CellValueType.IsString:
							cellText = item.StringValue;
							break;
						case CellValueType.IsNumeric:
						case CellValueType.IsDateTime:
							cellText = item.StringValue;
							numericValue = true;
							break;
						}
					}
					if (cellText != null)
					{
						string replaced = null;
						if (m_ReplaceOption.RegexKey)
						{
							replaced = regex.Replace(cellText, newValue);
							// An unchanged result means there was no match, so null marks the cell
							// as untouched.
							if (replaced == cellText)
							{
								replaced = null;
							}
						}
						else if (m_ReplaceOption.MatchEntireCellContents)
						{
							// Whole-content mode replaces the entire text only when it equals the
							// placeholder, ignoring case unless CaseSensitive is set.
							if (PalString.Equals(cellText, placeHolder, !m_ReplaceOption.CaseSensitive))
							{
								replaced = newValue;
							}
						}
						else if (m_ReplaceOption.CaseSensitive)
						{
							replaced = cellText.Replace(placeHolder, newValue);
							if (replaced == cellText)
							{
								replaced = null;
							}
						}
						else
						{
							// Matches are found in an upper-cased copy while text is copied from
							// the original, so unmatched parts keep their case. For source "Name
							// NAME", placeholder "NAME" and new value "x": index 0 appends "x" and
							// start becomes 4; the next match at 5 appends " " and "x"; start 9
							// reaches the end, giving "x x".
							string source = cellText;
							string upperSource = source.ToUpper();
							int index = upperSource.IndexOf(placeHolder);
							if (index > -1)
							{
								// Initial capacity: with a source length of 10, a new value of
								// length 3 gives 3, and one of length 12 gives 10 + 8 = 18.
								System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(source.Length + ((newValue.Length <= source.Length) ? (newValue.Length - source.Length) : ((newValue.Length - source.Length) << 2)));
								int start = 0;
								while (true)
								{
									if (index > start)
									{
										stringBuilder.Append(source, start, index - start);
									}
									stringBuilder.Append(newValue);
									start = index + placeHolder.Length;
									// A match that ends at the last character leaves nothing to
									// copy.
									if (start >= source.Length)
									{
										break;
									}
									index = upperSource.IndexOf(placeHolder, start);
									if (index < 0)
									{
										stringBuilder.Append(source, start, source.Length - start);
										break;
									}
								}
								replaced = stringBuilder.ToString();
							}
						}
						// A cell counts once however many occurrences it held, and formula cells
						// receive the new formula text.
						if (replaced != null)
						{
							count++;
							if (item.IsFormula)
							{
								item.Formula = replaced;
							}
							else
							{
								item.PutValue(replaced, numericValue);
							}
						}
					}
				}
			}
			return count;
		}

		/// <summary>
		/// Matches raw string cells whose text equals placeholder exactly, ignoring ReplaceOptions,
		/// and turns them into numbers in place.
		/// </summary>
		internal int Replace(string placeHolder, int newValue)
		{
			IStringPool stringTable = excelSheets.StringTable;
			bool innerEnableCalculationChain = excelSheets.Workbook.Settings.FormulaSettings.InnerEnableCalculationChain;
			int count = 0;
			for (int i = 0; i < excelSheets.Count; i++)
			{
				Cells cells = excelSheets[i].Cells;
				FormulaLeafPool formulaLeafPool = null;
				CellEnumeratorCells cellEnumeratorCells;
				// With the calculation chain on, the sheet's formula leaf pool is kept so that
				// each changed cell can be reported to it.
				if (innerEnableCalculationChain)
				{
					formulaLeafPool = cells.FormulaPool.LeafPool;
					cellEnumeratorCells = new CellEnumeratorCells(cells, shareBuffer: true, 5);
				}
				else
				{
					cellEnumeratorCells = new CellEnumeratorCells(cells, shareBuffer: true, 4);
				}
				while (cellEnumeratorCells.MoveNext())
				{
					CellData currentCellData = cellEnumeratorCells.CurrentCellData;
					if (currentCellData.RawType == RawCellValueType.String)
					{
						RefString refString = (RefString)currentCellData.Value;
						if (refString.Value == placeHolder)
						{
							count++;
							// The steps run in this order: the pooled string is released, the
							// shared buffer is rewritten with the number, the row stores it at the
							// current position, the leaf pool is told of the change, and Sync is
							// called on the enumerator before it moves on.
							stringTable.RemoveString(refString);
							RKHelper.ToCellData((long)newValue, currentCellData);
							cellEnumeratorCells.CurrentRowData.UpdateValueByPosition(cellEnumeratorCells.CurrentCellPosition, currentCellData);
							if (innerEnableCalculationChain)
							{
								formulaLeafPool.OnCellChange(cellEnumeratorCells.CurrentRowIndex, currentCellData.Column, null);
							}
							cellEnumeratorCells.Sync();
						}
					}
				}
			}
			return count;
		}

		/// <summary>
		/// Same steps as the int overload, writing a double.
		/// </summary>
		internal int Replace(string placeHolder, double newValue)
		{
			IStringPool stringTable = excelSheets.StringTable;
			bool innerEnableCalculationChain = excelSheets.Workbook.Settings.FormulaSettings.InnerEnableCalculationChain;
			int count = 0;
			for (int i = 0; i < excelSheets.Count; i++)
			{
				Cells cells = excelSheets[i].Cells;
				FormulaLeafPool formulaLeafPool = null;
				CellEnumeratorCells cellEnumeratorCells;
				if (innerEnableCalculationChain)
				{
					formulaLeafPool = cells.FormulaPool.LeafPool;
					cellEnumeratorCells = new CellEnumeratorCells(cells, shareBuffer: true, 5);
				}
				else
				{
					cellEnumeratorCells = new CellEnumeratorCells(cells, shareBuffer: true, 4);
				}
				while (cellEnumeratorCells.MoveNext())
				{
					CellData currentCellData = cellEnumeratorCells.CurrentCellData;
					if (currentCellData.RawType == RawCellValueType.String)
					{
						RefString refString = (RefString)currentCellData.Value;
						if (refString.Value == placeHolder)
						{
							count++;
							stringTable.RemoveString(refString);
							RKHelper.ToCellData(newValue, currentCellData);
							cellEnumeratorCells.CurrentRowData.UpdateValueByPosition(cellEnumeratorCells.CurrentCellPosition, currentCellData);
							if (innerEnableCalculationChain)
							{
								formulaLeafPool.OnCellChange(cellEnumeratorCells.CurrentRowIndex, currentCellData.Column, null);
							}
							cellEnumeratorCells.Sync();
						}
					}
				}
			}
			return count;
		}

		/// <summary>
		/// Each matching string cell receives newValues[0]; the remaining values go into the cells
		/// below it when isVertical is true, and otherwise into the cells to its right. Target
		/// cells whose XFIndexRead is -1 take the matched cell's XFIndexRead. For a match at row 5
		/// with three values, rows 5, 6 and 7 are written.
		/// </summary>
		public int Replace(string placeHolder, double[] newValues, bool isVertical)
		{
			int count = 0;
			for (int i = 0; i < excelSheets.Count; i++)
			{
				RowCollection rows = excelSheets[i].Cells.Rows;
				Cells cells = excelSheets[i].Cells;
				for (int j = 0; j < rows.Count; j++)
				{
					Row rowByIndex = rows.GetRowByIndex(j);
					int k = 0;
					while (k < rowByIndex.CellCount)
					{
						Cell cellByIndex = rowByIndex.GetCellByIndex(k);
						if (cellByIndex.CellData.RawType == RawCellValueType.String && ((RefString)cellByIndex.CellData.Value).Value == placeHolder)
						{
							count++;
							cellByIndex.PutValue(newValues[0]);
							int xFIndexRead = cellByIndex.XFIndexRead;
							if (isVertical)
							{
								int startRow = cellByIndex.Row + 1;
								int column = cellByIndex.Column;
								for (int l = startRow; l < startRow + newValues.Length - 1; l++)
								{
									// Vertical filling stops once the row index passes 16384.
									if (l > 16384)
									{
										break;
									}
									cellByIndex = cells.GetCell(l, column, isCalculate: false);
									cellByIndex.PutValue(newValues[l - startRow + 1]);
									if (cellByIndex.XFIndexRead == -1)
									{
										cellByIndex.XFIndexRead = xFIndexRead;
									}
								}
							}
							else if (cellByIndex.Column < 255)
							{
								// Horizontal filling runs only from columns below 255 and stops
								// after column 255: a match at column 253 with five values writes
								// columns 253, 254 and 255.
								int row = cellByIndex.Row;
								int startColumn = cellByIndex.Column + 1;
								for (int m = startColumn; m < startColumn + newValues.Length - 1; m++)
								{
									if (m > 255)
									{
										break;
									}
									cellByIndex = cells.GetCell(row, m, isCalculate: false);
									cellByIndex.PutValue(newValues[m - startColumn + 1]);
									if (cellByIndex.XFIndexRead == -1)
									{
										cellByIndex.XFIndexRead = xFIndexRead;
									}
								}
							}
						}
						k++;
					}
				}
			}
			return count;
		}

		/// <summary>
		/// Integer counterpart of the double array overload, with the same limits and style
		/// copying.
		/// </summary>
		public int Replace(string placeHolder, int[] newValues, bool isVertical)
		{
			int count = 0;
			for (int i = 0; i < excelSheets.Count; i++)
			{
				RowCollection rows = excelSheets[i].Cells.Rows;
				Cells cells = excelSheets[i].Cells;
				for (int j = 0; j < rows.Count; j++)
				{
					Row rowByIndex = rows.GetRowByIndex(j);
					int k = 0;
					while (k < rowByIndex.CellCount)
					{
						Cell cellByIndex = rowByIndex.GetCellByIndex(k);
						if (cellByIndex.CellData.RawType == RawCellValueType.String && ((RefString)cellByIndex.CellData.Value).Value == placeHolder)
						{
							count++;
							cellByIndex.PutValue(newValues[0]);
							int xFIndexRead = cellByIndex.XFIndexRead;
							if (isVertical)
							{
								int startRow = cellByIndex.Row + 1;
								int column = cellByIndex.Column;
								for (int l = startRow; l < startRow + newValues.Length - 1; l++)
								{
									if (l > 16384)
									{
										break;
									}
									cellByIndex = cells.GetCell(l, column, isCalculate: false);
									cellByIndex.PutValue(newValues[l - startRow + 1]);
									if (cellByIndex.XFIndexRead == -1)
									{
										cellByIndex.XFIndexRead = xFIndexRead;
									}
								}
							}
							else if (cellByIndex.Column < 255)
							{
								int row = cellByIndex.Row;
								int startColumn = cellByIndex.Column + 1;
								for (int m = startColumn; m < startColumn + newValues.Length - 1; m++)
								{
									if (m > 255)
									{
										break;
									}
									cellByIndex = cells.GetCell(row, m, isCalculate: false);
									cellByIndex.PutValue(newValues[m - startColumn + 1]);
									if (cellByIndex.XFIndexRead == -1)
									{
										cellByIndex.XFIndexRead = xFIndexRead;
									}
								}
							}
						}
						k++;
					}
				}
			}
			return count;
		}

		/// <summary>
		/// String counterpart of the array overloads. A null element ends the whole call with a
		/// result of 0, and values already written stay in the sheet.
		/// </summary>
		internal int Replace(string placeHolder, string[] newValues, bool isVertical)
		{
			int count = 0;
			for (int i = 0; i < excelSheets.Count; i++)
			{
				RowCollection rows = excelSheets[i].Cells.Rows;
				Cells cells = excelSheets[i].Cells;
				for (int j = 0; j < rows.Count; j++)
				{
					Row rowByIndex = rows.GetRowByIndex(j);
					int k = 0;
					while (k < rowByIndex.CellCount)
					{
						Cell cellByIndex = rowByIndex.GetCellByIndex(k);
						if (cellByIndex.CellData.RawType == RawCellValueType.String && ((RefString)cellByIndex.CellData.Value).Value == placeHolder)
						{
							count++;
							if (newValues[0] == null)
							{
								return 0;
							}
							cellByIndex.PutValue(newValues[0]);
							int xFIndexRead = cellByIndex.XFIndexRead;
							if (isVertical)
							{
								int startRow = cellByIndex.Row + 1;
								int column = cellByIndex.Column;
								for (int l = startRow; l < startRow + newValues.Length - 1; l++)
								{
									if (l > 16384)
									{
										break;
									}
									cellByIndex = cells.GetCell(l, column, isCalculate: false);
									if (newValues[l - startRow + 1] == null)
									{
										return 0;
									}
									cellByIndex.PutValue(newValues[l - startRow + 1]);
									if (cellByIndex.XFIndexRead == -1)
									{
										cellByIndex.XFIndexRead = xFIndexRead;
									}
								}
							}
							else if (cellByIndex.Column < 255)
							{
								int row = cellByIndex.Row;
								int startColumn = cellByIndex.Column + 1;
								for (int m = startColumn; m < startColumn + newValues.Length - 1; m++)
								{
									if (m > 255)
									{
										break;
									}
									cellByIndex = cells.GetCell(row, m, isCalculate: false);
									if (newValues[m - startColumn + 1] == null)
									{
										return 0;
									}
									cellByIndex.PutValue(newValues[m - startColumn + 1]);
									if (cellByIndex.XFIndexRead == -1)
									{
										cellByIndex.XFIndexRead = xFIndexRead;
									}
								}
							}
						}
						k++;
					}
				}
			}
			return count;
		}

		/// <summary>
		/// Every cell holding exactly placeholder becomes the top-left corner of a copy of
		/// insertTable.
		/// </summary>
		internal int Replace(string placeHolder, System.Data.DataTable insertTable)
		{
			int count = 0;
			for (int i = 0; i < excelSheets.Count; i++)
			{
				RowCollection rows = excelSheets[i].Cells.Rows;
				for (int j = 0; j < rows.Count; j++)
				{
					Row rowByIndex = rows.GetRowByIndex(j);
					for (int k = 0; k < rowByIndex.CellCount; k++)
					{
						Cell cellByIndex = rowByIndex.GetCellByIndex(k);
						if (cellByIndex.CellData.RawType == RawCellValueType.String && ((RefString)cellByIndex.CellData.Value).Value == placeHolder)
						{
							InsertDataTable(cellByIndex, insertTable);
							count++;
						}
					}
				}
			}
			return count;
		}

		private void InsertDataTable(Cell cell, System.Data.DataTable insertTable)
		{
			int startRow = cell.Row;
			int startColumn = cell.Column;
			// Rows are capped at 65535 and columns at 255 once the table would pass those indices.
			// For example, startRow 10 with 65600 rows gives rowCount 65525.
			int rowCount = ((insertTable.Rows.Count + startRow <= 65535) ? insertTable.Rows.Count : (65535 - startRow));
			int columnCount = ((insertTable.Columns.Count + startColumn <= 255) ? insertTable.Columns.Count : (255 - startColumn));
			for (int i = 0; i < rowCount; i++)
			{
				System.Data.DataRow dataRow = insertTable.Rows[i];
				for (int j = 0; j < columnCount; j++)
				{
					System.Data.DataColumn column = insertTable.Columns[j];
					// A null table value leaves the target cell as it is.
					if (dataRow.IsNull(column))
					{
						continue;
					}
					Cell target = cell.InCells.GetCell(startRow + i, startColumn + j, isCalculate: false);
					object result = dataRow[column];
					System.Type type = result.GetType();
					switch (System.Type.GetTypeCode(type))
					{
					case TypeCode.Boolean:
						target.PutValue((bool)result);
						break;
					case TypeCode.SByte:
						target.PutValue((int)(sbyte)result);
						break;
					case TypeCode.Byte:
						target.PutValue((int)(byte)result);
						break;
					case TypeCode.Int16:
						target.PutValue((int)(short)result);
						break;
					case TypeCode.UInt16:
						target.PutValue((int)(ushort)result);
						break;
					case TypeCode.Int32:
						target.PutValue((int)result);
						break;
					case TypeCode.UInt32:
						// Integers above 536870911 are stored as doubles and smaller ones as ints;
						// for example, 600000000 becomes a double while 5 stays an int.
						if ((uint)result > 536870911)
						{
							target.PutValue((double)(uint)result);
						}
						else
						{
							target.PutValue((int)(uint)result);
						}
						break;
					case TypeCode.Int64:
						// Int64 values also go to double when they are below int.MinValue.
						if ((long)result > 536870911 || (long)result < int.MinValue)
						{
							target.PutValue((double)(long)result);
						}
						else
						{
							target.PutValue((int)(long)result);
						}
						break;
					case TypeCode.UInt64:
						if ((ulong)result > 536870911uL)
						{
							target.PutValue((double)(ulong)result);
						}
						else
						{
							target.PutValue((int)(ulong)result);
						}
						break;
					case TypeCode.Char:
						// A char is stored as its numeric code.
						target.PutValue((int)(char)result);
						break;
					case TypeCode.Decimal:
						target.PutValue((double)(decimal)result);
						break;
					case TypeCode.Double:
						target.PutValue((double)result);
						break;
					case TypeCode.Single:
						target.PutValue((double)(float)result);
						break;
					case TypeCode.String:
						target.PutValue((string)result);
						break;
					case TypeCode.Empty:
					case TypeCode.DBNull:
						break;
					case TypeCode.DateTime:
					{
						target.PutValue((System.DateTime)result);
						Style originalStyle = target.GetOriginalStyle();
						// Both branches set number format 14, so every inserted DateTime gets it
						// regardless of the existing style.
						if (originalStyle.Number == 0 && (originalStyle.InnerCustom == null || !(originalStyle.InnerCustom != "")))
						{
							originalStyle.Number = 14;
						}
						else
						{
							originalStyle.Number = 14;
						}
						target.SetReadStyle(originalStyle);
						break;
					}
					default:
						// Other types, such as Guid or TimeSpan, are written as their ToString
						// text.
						target.PutValue(result.ToString());
						break;
					}
				}
			}
		}
	}
}
