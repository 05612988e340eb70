/*
 * Inserts subtotal rows into a cell area: rows are split into blocks by the value in one column,
 * and each change of value gets a labelled row of SUBTOTAL formulas over the chosen columns.
 * Subtotal must be called first. It records the area, function and columns in fields, turns the
 * relative column offsets into absolute ones, and in replace mode strips earlier subtotal rows and
 * outline levels. It then hands off to SubtotalBelowData, which scans top-down, or
 * SubtotalOverData, which scans bottom-up. Both scans move the shared row cursor as they insert
 * rows, group each block with GroupRows and add horizontal page breaks.
 */
using System;
using System.Text;

namespace Aspose.Cells
{
	internal class SubtotalHelper2007 
	{
		internal const long l4 = 0xe200e53dL;

		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		CellArea ca;

		ConsolidationFunction function;
		int [] totalList;
		bool replace;

		bool pageBreaks;

		bool summaryBelowData;

		/// <summary>
		/// No shown code sets this to anything but true, so both scans group the detail rows of
		/// each block.
		/// </summary>
		bool group = true;

		int row;
		int groupBy;
		string totalName = "Total";
		string grandTotalName = "Grand Total";

		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		Cells cells;
		[Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		RowCollection rows;
		int headerColumn;
		/// <summary>
		/// Column letters of the total columns, parallel to totalList, used to build A1 ranges such
		/// as C2:C4 in the formulas.
		/// </summary>
		string [] totalColumns;

		internal SubtotalHelper2007(Cells cells)
		{
			this.cells = cells;
			rows = cells.Rows;
			group = true;
		}

		/// <summary>
		/// totalList holds offsets relative to ca.StartColumn and is rewritten in place to absolute
		/// indexes, so the caller's array changes. When replace is false, the summaryBelowData
		/// argument is overridden from whether the area's first row already holds a SUBTOTAL
		/// formula.
		/// </summary>
		internal void Subtotal(CellArea ca, int groupBy, ConsolidationFunction function, int [] totalList, bool replace, bool pageBreaks, bool summaryBelowData)
		{
			this.ca = ca;
			this.groupBy = groupBy;
			this.function = function;

			this.totalList = totalList;
			this.replace = replace;
			this.pageBreaks = pageBreaks;

			this.summaryBelowData = summaryBelowData;

			GlobalizationSettings gs = cells.Sheets.Workbook.Settings.GlobalizationSettings;

			totalName = gs.GetTotalName(function);
			grandTotalName = gs.GetGrandTotalName(function);

			// The label goes in the group-by column unless that column is itself one of the total
			// columns; then the nearest free column to its left is used.
			headerColumn = ca.StartColumn + groupBy;
			bool hit = false;
			for(int i=totalList.Length - 1; i>=0; i--)
			{
				if(totalList[i] == groupBy)
				{
					hit = true;
				}
			}
			if(hit)
			{
				hit = false;
				// Walks left from groupBy-1. For groupBy 2 with totals {1,2}, offset 0 is the
				// first one not in the list, so the labels land there.
				for(int i = groupBy - 1; i >= 0; i--)
				{
					hit = true;
					for(int j = totalList.Length-1; j >= 0; j--)
					{
						if(totalList[j] == i)
						{
							hit = false;
							break;
						}
					}
					if(hit)
					{
						headerColumn = ca.StartColumn + i;
						break;
					}
				}
				// No free column was found, which is always the case when groupBy is 0, so a new
				// column is inserted at the area's start for the labels and the area shifts one
				// column right.
				if(!hit)
				{
					headerColumn = ca.StartColumn;
					cells.InsertColumn(ca.StartColumn);
					ca.StartColumn++;
					ca.EndColumn++;
				}
			}

			totalColumns = new string[totalList.Length];
			for(int i=0; i<totalList.Length; i++)
			{
				totalColumns[i] = CellsHelper.ColumnIndexToName(totalList[i] + ca.StartColumn);
				// Rewritten only after the letter is taken, so both the letters and the indexes
				// use the possibly shifted start column.
				totalList[i] += ca.StartColumn;
			}

			row = ca.StartRow;

			row = ca.StartRow;
			// Clears any horizontal page break below each row of the area; the scans add their own
			// breaks afterwards.
			while(row <= ca.EndRow)
			{
				int index = cells.HPageBreaks.IsBreaked(row + 1);
				if(index != -1)
				{
					cells.HPageBreaks.RemoveAt(index);
				}
				row++;
			}

			// From here on groupBy is an absolute column index, and both scans read it in that
			// form.
			this.groupBy = ca.StartColumn + groupBy;

			// Replace mode first flattens outline levels in the area and deletes every row whose
			// total columns hold a SUBTOTAL formula.
			if(replace)
			{
				bool gb = false;
				row = ca.StartRow;
				while(row <= ca.EndRow)
				{
					Row ri = rows.GetRow(row, true, false, false);
					if(ri == null)
					{
						row++;
						continue;
					}
					//Check group symbol;
					if(ri.OutlineLevel != 0)
					{
						ri.OutlineLevel = 0;
						gb = true;
					}
					//Check total value then delete;
					for(int i=0; i<totalList.Length; i++)
					{
						Cell cell = ri.GetCellOrNull(totalList[i]);
						if(cell == null)
						{
							continue;
						}
						if(cell.InternalCheckIsFormula == true && cell.Formula.StartsWith("=SUBTOTAL("))
						{
							// Deleting moves the next row up into this index. The post-decrement,
							// together with the row++ below, makes the loop examine that row, and
							// EndRow shrinks to match.
							cells.DeleteRow(row--);
							ca.EndRow -- ;
							break;
						}
					}
					row++;
				}
				// After flattening, the sheet's maximum row outline level is recomputed from the
				// rows outside the area only.
				if(gb)
				{
					int maxGroupCount = 0;
					for(int i=0; i<rows.Count; i++)
					{
						Row ri = rows.GetRowByIndex(i);
						// Rows inside the area were just reset, so only rows outside it keep a level.
						if(ri.Index >= ca.StartRow && ri.Index <= ca.EndRow)
						{
							continue;
						}
						int gc = ri.OutlineLevel;
						if(gc > maxGroupCount)
						{
							maxGroupCount = gc;
						}
					}
					cells.MaxGroupRowsLevel = (byte)maxGroupCount;
				}
			}
			else
			{
				// Keeps the layout of an existing run: if the first row is a subtotal row, the new
				// totals go above their data.
				summaryBelowData = !IsSubtotalRow(ca.StartRow);
			}

			if(summaryBelowData)
			{
				SubtotalBelowData();
			}
			else
			{
				SubtotalOverData();
			}
		}

		/// <summary>
		/// Returns the first non-blank, non-formula column of the row, but only when a SUBTOTAL
		/// formula follows it within the area; otherwise it returns -1. For a row with a label in B
		/// and =SUBTOTAL( in D, it returns the index of B.
		/// </summary>
		private int FirstSubtotalColumn(Row rowInfo)
		{
			int start = -1;
			for(int i=ca.StartColumn; i<=ca.EndColumn; i++)
			{
				Cell cell = rowInfo.GetCellOrNull(i);
				if(cell == null || cell.IsBlank == true)
				{
					continue;
				}
				if(cell.InternalCheckIsFormula == false)
				{
					if(start == -1)
					{
						start = i;
					}
				}
				if(cell.InternalCheckIsFormula == true && cell.Formula.StartsWith("=SUBTOTAL("))
				{
					return start;
				}
			}
			return -1;
		}

		/// <summary>
		/// Same scan as FirstSubtotalColumn, but returns the last non-formula column before the
		/// first SUBTOTAL formula, or -1.
		/// </summary>
		private int EndSubtotalColumn(Row rowInfo)
		{
			int end = -1;
			for(int i=ca.StartColumn; i<=ca.EndColumn; i++)
			{
				Cell cell = rowInfo.GetCellOrNull(i);
				if(cell == null || cell.IsBlank == true)
				{
					continue;
				}
				if(cell.InternalCheckIsFormula == false)
				{
					end = i;
				}
				if(cell.InternalCheckIsFormula == true && cell.Formula.StartsWith("=SUBTOTAL("))
				{
					return end;
				}
			}
			return -1;
		}
		/// <summary>
		/// Looks the row up by index and reports whether any cell in the area's columns holds a
		/// formula starting with =SUBTOTAL(. A missing row counts as not a subtotal row.
		/// </summary>
		bool IsSubtotalRow(int rowIndex)
		{
			Row rowInfo = cells.Rows.GetRow(rowIndex, true, false, false);
			if(rowInfo == null)
			{
				return false;
			}
			for(int i=ca.StartColumn; i<=ca.EndColumn; i++)
			{
				Cell cell = rowInfo.GetCellOrNull(i);
				if(cell == null)
				{
					continue;
				}
				if(cell.InternalCheckIsFormula == true && cell.Formula.StartsWith("=SUBTOTAL("))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Same test on a row already in hand. It reads ca, so it only gives a meaningful result
		/// after Subtotal has set the area.
		/// </summary>
		internal bool IsSubtotalRow(Row rowInfo)
		{
			for(int i=ca.StartColumn; i<=ca.EndColumn; i++)
			{
				Cell cell = rowInfo.GetCellOrNull(i);
				if(cell == null)
				{
					continue;
				}
				if(cell.InternalCheckIsFormula == true && cell.Formula.StartsWith("=SUBTOTAL("))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Scans top-down: summaryedStart marks the first row of the current block, oldValue holds
		/// its group value, and jumpRow holds the first earlier subtotal row met inside the block
		/// when not replacing. On each change of value, a summary row is inserted at the current
		/// row, which pushes the new block down by one, and the cursor moves past it.
		/// </summary>
		private void SubtotalBelowData()
		{
			bool last = false;
			int summaryedStart = -1;

			String value;

			string oldValue = "";
			int start = -1;
			// The formula prefix is built once, for example =SUBTOTAL(n, for function id n; each
			// total column then appends its own range.
			int functionId = EnumUtil.GetSutotalFunctionId(function);
			string subtotalFormula = "=SUBTOTAL(" + Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(functionId) + ",";
			Cell nameCell = null;

			Aspose.Cells.Style style = new Style(cells.Sheets);
			style.Font.IsBold = true;
			style.IsTextWrapped = true;
			// Every label cell written by this method gets this one bold, wrapped style index.
			int styleIndex = cells.Sheets.FindXFIndex(style);

			int jumpRow= -1;

			row = ca.StartRow;
			while(row <= ca.EndRow)
			{
				bool alsoContinu = false;
				Row rowInfo = rows.GetRow(row, true, false, false);
				if(rowInfo == null)
				{
					row ++;
					continue;
				}
				Cell c = rowInfo.GetCellOrNull(groupBy);
				// An empty group cell marks the end of the scan when it is on the last row. On
				// other rows it is skipped, unless replace is off and the row is an earlier
				// subtotal row with a label; then alsoContinu forces a summary here.
				if(c == null || c.Type == CellValueType.IsNull)
				{
					if(replace == false)
					{
						if(ca.EndRow == row)
							last = true;
						else
						{
							start = FirstSubtotalColumn(rowInfo);
							if(start != -1)
							{
								jumpRow = row;
								alsoContinu = true;
							}
							if(alsoContinu == false)
								goto cont;
						}
					}
					else
					{
						goto cont;
					}
				}
				value = c == null ? "" : c.InnerGetStringValue;
				if(alsoContinu == false)
				{
					if(summaryedStart == -1)
					{
						oldValue = value;
						// row never drops below ca.StartRow, so the first block always starts at
						// ca.StartRow.
						summaryedStart = row > ca.StartRow ? ca.StartRow : row;
						goto cont;
					}
					// Values are compared case-insensitively; the second test also skips a row
					// that is the block's own first row.
					if(String.Compare(value, oldValue, true) == 0 || summaryedStart + 1 > row)
					{
						oldValue = value;
						goto cont;
					}
					// When not replacing, an earlier subtotal row with a different label does not
					// end the block. It is remembered in jumpRow so that grouping stops above it.
					if (replace == false)
					{
						if (IsSubtotalRow(row))
						{
							if (jumpRow == -1)
							{
								jumpRow = row;
							}
							if (row == ca.EndRow)
							{
								last = true;
							}
							else
							{
								goto cont;
							}
						}
					}
				}
				//Insert summary for oldValue subtotal row;
				cells.InsertRow(row);
				// The range is 1-based in A1 form: summaryedStart 1 and row 4 give C2:C4, which
				// covers the old block's rows 1 to 3 above the inserted row.
				ca.EndRow++;
				for(int i=0; i<totalList.Length; i++)
				{
					StringBuilder sf = new StringBuilder(subtotalFormula);
					sf.Append(totalColumns[i]);
					sf.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(summaryedStart + 1));
					sf.Append(':');
					sf.Append(totalColumns[i]);
					sf.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(row));
					sf.Append(')');
					cells.GetCell(row, totalList[i], false).Formula = sf.ToString();
				}
				//Compunt Heading;
				nameCell = cells.GetCell(row, headerColumn, false);
				nameCell.PutValue(oldValue + " " + totalName);
				nameCell.XFIndexRead = styleIndex;
				if(group == true)
				{
					if(jumpRow != -1)
					{
						cells.GroupRows(summaryedStart, jumpRow - 1, false);
					}
					else
					{
						cells.GroupRows(summaryedStart, row - 1, false);
					}
				}

				if(pageBreaks == true && last == false)
				{
					cells.HPageBreaks.Add(row + 1, 0);
				}

				oldValue = value;

				//Find next subtotaled and record the start position, if end conitue;
				
				if(jumpRow != -1)
				{
					row ++;
					summaryedStart = row + 1;
					row++;
					while(row < ca.EndRow)
					{
						rowInfo = cells.Rows.GetRow(row, true, false, false);
						if(rowInfo != null && IsSubtotalRow(rowInfo))
						{
							row++;
							continue;
						}
						summaryedStart = row;
						break;
					}
					if(row == ca.EndRow)
					{
						last = true;
					}
					else
					{
						row -- ;
					}
				}
				else
				{
					// The row that triggered the change now sits just below the summary and
					// becomes the first row of the new block.
					row++;
					summaryedStart = row;
				}
				jumpRow = -1;
				if(last == true)
				{
					break;
				}
				cont: row ++;
			}
			// After the scan, row is past the area. The last block gets its summary here, and in
			// replace mode a grand total row goes below it over the whole area. SUBTOTAL skips
			// other SUBTOTAL results in its range, so the block totals are not counted twice.
			if(last == false && summaryedStart != -1)
			{
				cells.InsertRows(row, 1);
				nameCell = cells.GetCell(row, headerColumn, false);
				nameCell.PutValue(oldValue + " " + this.totalName);
				nameCell.XFIndexRead = styleIndex;
				if(group == true)
				{
					cells.GroupRows(summaryedStart, row - 1, false);
				}
				for(int i=0; i<totalList.Length; i++)
				{
					StringBuilder sf = new StringBuilder(subtotalFormula);
					sf.Append(totalColumns[i]);
					sf.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(summaryedStart + 1));
					sf.Append(':');
					sf.Append(totalColumns[i]);
					sf.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(row));
					sf.Append(')');
					cells.GetCell(row, totalList[i], false).Formula = sf.ToString();
				}
				row++;
				if(replace == true)
				{
					cells.InsertRows(row, 1);
					nameCell = cells.GetCell(row, headerColumn, false);
					nameCell.PutValue(this.grandTotalName);
					nameCell.XFIndexRead = styleIndex;
					for(int i=0; i<totalList.Length; i++)
					{
						StringBuilder sf = new StringBuilder(subtotalFormula);
						sf.Append(totalColumns[i]);
						sf.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(ca.StartRow + 1));
						sf.Append(':');
						sf.Append(totalColumns[i]);
						sf.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(ca.EndRow + 1));
						sf.Append(')');
						cells.GetCell(row, totalList[i], false).Formula = sf.ToString();
					}
				}
			}
			// The whole area, including its summary rows, becomes one outer group.
			if(group == true && last == false)
				cells.GroupRows(ca.StartRow, row - 1, false);
			cells.HPageBreaks.Add(row + 1, 0);
		}

		/// <summary>
		/// Mirror of SubtotalBelowData for summaries placed above their data. It scans bottom-up:
		/// end marks the last row of the block below the cursor, and cute holds the first earlier
		/// subtotal row met when not replacing. Each insertion at row+1 pushes the block below
		/// down, so end is incremented to keep pointing at its last row.
		/// </summary>
		private void SubtotalOverData()
		{
			bool last = false;
			int cute = -1;

			string oldValue = "";
			int end = -1;
			int functionId = EnumUtil.GetSutotalFunctionId(function);
			string subtotalFormula = "=SUBTOTAL(" + Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(functionId) + ",";
			Cell nameCell = null;
			Aspose.Cells.Style style = new Style(cells.Sheets);
			style.Font.IsBold = true;
			style.IsTextWrapped = true;
			int styleIndex = cells.Sheets.FindXFIndex(style);

			row = ca.EndRow;
			while(row >= ca.StartRow)
			{
				Cell c = cells.Rows.GetCell(row, groupBy, true, false, false);
				if(c == null || c.Type == CellValueType.IsNull)
				{
					row--;
					continue;
				}
				string value = c.InnerGetStringValue;
				if(end == -1)
				{
					oldValue = value;
					// row never exceeds ca.EndRow here, so the first block always ends at
					// ca.EndRow.
					end = row < ca.EndRow ? ca.EndRow : row;
					row --;
					continue;
				}
				// Unlike the top-down scan, this comparison is case-sensitive.
				if(value == oldValue)
				{
					row--;
					continue;
				}

				if(replace == false)
				{
					Row rowInfo = cells.Rows.GetRow(row, true, false, false);
					bool jump = false;
					for(int i=0; i<totalList.Length; i++)
					{
						c = rowInfo.GetCellOrNull(totalList[i]);
						if(c == null)
						{
							continue;
						}
						if(c.InternalCheckIsFormula == true && c.Formula.StartsWith("=SUBTOTAL("))
						{
							jump = true;
							break;
						}
					}
					if(jump == true)
					{
						if(cute == -1)
						{
							cute = row;
						}
						// This method only runs when summaryBelowData is false, so this test comes
						// down to reaching the area's first row.
						if(!summaryBelowData && row == ca.StartRow)
						{
							last = true;
						}
						else
						{
							row--;
							continue;
						}
					}
				}

				int newStart = row + 1;
				end++;
				cells.InsertRow(newStart);
				ca.EndRow ++;
				for(int i=0; i < totalList.Length; i++)
				{
					StringBuilder sf = new StringBuilder(subtotalFormula);
					sf.Append(totalColumns[i]);
					// Example: for a block at rows 5 to 8 with the change found at row 4, newStart
					// is 5. The block moves to rows 6 to 9, end becomes 9, and the range is
					// C7:C10.
					sf.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(newStart + 2));
					sf.Append(':');
					sf.Append(totalColumns[i]);
					sf.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(end + 1));
					sf.Append(')');
					cells.GetCell(newStart, totalList[i], false).Formula= sf.ToString();
				}

				nameCell = cells.GetCell(newStart, headerColumn, false);
				nameCell.PutValue(oldValue + " " + totalName);
				nameCell.XFIndexRead = styleIndex;
				if(group == true)
				{
					if(cute != -1)
					{
						cells.GroupRows(cute + 2, end, false);
					}
					else
					{
						cells.GroupRows(newStart + 1, end, false);
					}
				}
				cute = -1;
				if(pageBreaks == true && last == false)
				{
					cells.HPageBreaks.Add(end + 1, 0);
				}
				oldValue = value;
				// The current row is the last row of the next block up.
				end = row;
				if(last == true)
				{
					break;
				}
				row -- ;				
			}
			// Undoes the final decrement, so row is back at ca.StartRow, where the topmost block's
			// summary is inserted.
			row ++;
			if(last == false)
			{
				end ++;
				cells.InsertRows(row, 1);
				ca.EndRow ++;
				nameCell = cells.GetCell(row, headerColumn, false);
				nameCell.PutValue (oldValue + " " + totalName);
				nameCell.XFIndexRead = styleIndex;
				if(group == true)
					cells.GroupRows(row + 1, end, false);
				for(int i=0; i<totalList.Length; i++)
				{
					StringBuilder sf = new StringBuilder(subtotalFormula);
					sf.Append(totalColumns[i]);
					sf.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(row + 2));
					sf.Append(':');
					sf.Append(totalColumns[i]);
					sf.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(end + 1));
					sf.Append(')');
					cells.GetCell(row, totalList[i], false).Formula = sf.ToString();
				}

				// The grand total is inserted at the same row, so it lands above the topmost
				// block's summary.
				if(this.replace == true)
				{
					cells.InsertRows(row, 1);
					ca.EndRow ++;
					nameCell = cells.GetCell(row, headerColumn, false);
					nameCell.PutValue (grandTotalName);
					nameCell.XFIndexRead = styleIndex;
					for(int i=0; i<totalList.Length; i++)
					{
						StringBuilder sf = new StringBuilder(subtotalFormula);
						sf.Append(totalColumns[i]);
						sf.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(ca.StartRow + 2));
						sf.Append(':');
						sf.Append(totalColumns[i]);
						sf.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(ca.EndRow + 1));
						sf.Append(')');
						cells.GetCell(row, totalList[i], false).Formula = sf.ToString();
					}
				}
			}
			// The area's rows below its first row are grouped as one outer level.
			if(group == true)
				cells.GroupRows(ca.StartRow + 1, ca.EndRow, false);
			cells.HPageBreaks.Add(end + 1, 0);
		}
	}
}
