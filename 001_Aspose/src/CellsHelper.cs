/*
 * Holds spreadsheet helpers built on Aspose.Cells. The main piece, SubtotalInserter, takes a cell
 * area and inserts SUBTOTAL rows for each run of equal values in a group-by column, either below
 * or above each run, and outlines the runs. Apply writes every setting into the inserter's fields
 * and then hands off to one of two insert passes; both passes move the shared currentRow and area
 * fields as rows are inserted. ColumnWidthMap is built once from a sheet's columns and then
 * answers width and pixel-offset queries from prefix sums. The rest is small: conversion of
 * seconds since 2001 to dates, style copying chosen by a flag, byte reversal, a read-only
 * container reader, a record builder, a forwarding write-only stream and a mergeable group state.
 */
using Aspose.Cells;
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Stateless static helpers; nothing here keeps state between calls.
/// </summary>
internal sealed class WorkbookUtils
{
	internal static System.DateTime Epoch2001 = new DateTime(2001, 1, 1);

	private static readonly TimeSpan OneWeek = TimeSpan.FromDays(7.0);

	/// <summary>
	/// Base instant for FromSerialDate. It has UTC kind, so every in-range result also carries
	/// DateTimeKind.Utc.
	/// </summary>
	private static readonly DateTime ReferenceDateUtc = new DateTime(2001, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	/// <summary>
	/// Adds the given seconds to 2001-01-01 UTC; for example, 86400 gives 2001-01-02. Inputs
	/// outside the DateTime range are clamped rather than passed to AddSeconds, which would throw.
	/// </summary>
	public static DateTime FromSerialDate(double seconds)
	{
		// 252423993600 seconds is 2921574 days, which is about 7999 years after 2001 and so lands
		// at the end of the range DateTime can hold.
		if (seconds >= 252423993600.0)
		{
			return DateTime.MaxValue;
		}
		// 63113904000 seconds is exactly 730485 days, the span from 0001-01-01 to 2001-01-01, so
		// anything at or before the first representable day maps to MinValue.
		if (seconds <= -63113904000.0)
		{
			return DateTime.MinValue;
		}
		DateTime dateTime = ReferenceDateUtc;
		DateTime result = dateTime.AddSeconds(seconds);
		// Dates before 1582 are moved earlier by a day count that grows with the century, as
		// computed by GetCalendarShiftDays.
		if (result.Year < 1582)
		{
			int value = GetCalendarShiftDays(result.Year);
			result = result.AddDays(-value);
		}
		return result;
	}

	/// <summary>
	/// Gives 7 plus one day for each full century after 1200. For example, 1500 gives 7 + 3 = 10,
	/// and 1250 gives 7 + 0 = 7. Integer division truncates toward zero, so years from 1101 to 1299
	/// all give 7.
	/// </summary>
	private static int GetCalendarShiftDays(int year)
	{
		int centuries = (year - 1200) / 100;
		return 7 + centuries;
	}

	/// <summary>
	/// Builds a StyleFlag from the flag argument and passes both styles with that flag set to
	/// StyleTransfer.CopyStyleByFlag. Flag 0 selects alignment, wrapping and, when needed, shading.
	/// Flag 1 selects font, horizontal alignment and, when needed, shading. Any other value leaves
	/// every flag off, but the copy call is still made.
	/// </summary>
	internal static void ApplyStyleFlags(Style style, Style style2, int flag)
	{
		StyleFlag styleFlag = new StyleFlag();
		switch (flag)
		{
		case 0:
			styleFlag.VerticalAlignment = true;
			styleFlag.WrapText = true;
			// For flag 0, shading is left out only when foreground colour, background colour and
			// pattern are all unset. Any one of them being set turns shading on.
			if (style.ForegroundColor == Color.Empty && style.BackgroundColor == Color.Empty && style.Pattern == BackgroundType.None)
			{
				styleFlag.CellShading = false;
			}
			else
			{
				styleFlag.CellShading = true;
			}
			styleFlag.Alignments = true;
			break;
		case 1:
			styleFlag.Font = true;
			styleFlag.HorizontalAlignment = true;
			// For flag 1 the test is stricter: shading is copied only when all three of foreground
			// colour, background colour and pattern are set.
			if (style.ForegroundColor != Color.Empty && style.BackgroundColor != Color.Empty && style.Pattern != BackgroundType.None)
			{
				styleFlag.CellShading = true;
			}
			break;
		}
		if (style != null)
		{
			StyleTransfer.CopyStyleByFlag(style, style2, styleFlag);
		}
	}

	/// <summary>
	/// Only 10 maps to Div; every other value, including 0 and negatives, gives NA.
	/// </summary>
	internal static SubtotalKind MapSubtotalKind(int value)
	{
		if (value == 10)
		{
			return SubtotalKind.Div;
		}
		return SubtotalKind.NA;
	}

	/// <summary>
	/// Reads a two-slot record after calling bqzm on the reader. It then pulls tokens until one of
	/// kind 0 ends the loop. Kind 1 fills slot 0 and kind 2 fills slot 1, each from bqyu. A slot
	/// that never appears stays 0.0, and a repeated kind overwrites the earlier value.
	/// </summary>
	internal static double[] ReadDoublePair(RecordReader4 reader)
	{
		double[] array = new double[2];
		reader.bqzm();
		while (true)
		{
			ParseToken token = reader.bqyr();
			switch (token.Kind)
			{
			case 0:
				return array;
			case 1:
				array[0] = reader.bqyu();
				continue;
			case 2:
				array[1] = reader.bqyu();
				continue;
			}
			// Any other token kind is handed back to the reader through bqyq with its payload, and
			// the loop goes on.
			reader.bqyq(token.Payload);
		}
	}

	/// <summary>
	/// Reverses the array in place by swapping mirrored pairs; for example, {1,2,3} becomes
	/// {3,2,1}. The middle byte of an odd-length array is not touched, and an empty array is left
	/// as it is.
	/// </summary>
	internal static void ReverseBytes(byte[] data)
	{
		int length = data.Length;
		for (int i = 0; i < length / 2; i++)
		{
			byte b = data[i];
			data[i] = data[length - 1 - i];
			data[length - 1 - i] = b;
		}
	}

	/// <summary>
	/// Reverses only the bytes at offset through offset+length-1. For example, offset 1 and length
	/// 3 on {0,1,2,3,4} gives {0,3,2,1,4}. A length of 0 or 1 changes nothing, and a negative
	/// offset or length, or a range past the end, throws ArgumentException.
	/// </summary>
	internal static void ReverseBytesRange(byte[] data, int offset, int length)
	{
		if (offset < 0 || length < 0 || offset + length > data.Length)
		{
			throw new ArgumentException("Invalid offset or length");
		}
		int left = offset;
		int right = offset + length - 1;
		while (left < right)
		{
			byte b = data[left];
			data[left] = data[right];
			data[right] = b;
			left++;
			right--;
		}
	}
}

/// <summary>
/// Inserts grouped SUBTOTAL rows into one Cells collection. The constructor binds the cells; Apply
/// sets the options and runs one insert pass. All row and column indexes in the fields are 0-based
/// sheet indexes, while the formulas it writes use 1-based row numbers.
/// </summary>
internal sealed class SubtotalInserter
{
	[FieldFlag]
	private CellArea area;

	private ConsolidationFunction function;

	private int[] totalColumns;

	private bool replace;

	private bool pageBreaks;

	private bool summaryBelow;

	private bool groupRows;

	/// <summary>
	/// Row cursor shared by Apply and both insert passes. The passes move it by hand as well as in
	/// their for loops, so each change to it affects which rows are examined next.
	/// </summary>
	private int currentRow;

	private int groupColumn;

	[FieldFlag]
	private Cells cells;

	[FieldFlag]
	private RowCollection rows;

	/// <summary>
	/// Absolute column that receives the "&lt;group value&gt;&lt;separator&gt;&lt;total name&gt;"
	/// label on every summary row.
	/// </summary>
	private int labelColumn;

	/// <summary>
	/// Column letters of the total columns, built once in Apply so that each formula only has to
	/// append row numbers.
	/// </summary>
	private string[] columnNames;

	private string totalName = string.Empty;

	private string grandTotalName = string.Empty;

	/// <summary>
	/// By default rows are outlined and the function is Sum; Apply overwrites the function with its
	/// own argument.
	/// </summary>
	internal SubtotalInserter(Cells sourceCells)
	{
		cells = sourceCells;
		rows = sourceCells.Rows;
		groupRows = true;
		function = ConsolidationFunction.Sum;
	}

	/// <summary>
	/// Converts the relative groupBy and totalList into absolute columns and takes the label texts
	/// from the workbook's globalization settings. It then clears existing cbne entries in the
	/// area, removes old subtotal rows if replaceCurrent is set, and runs either InsertSummaryBelow
	/// or InsertSummaryAbove.
	/// </summary>
	internal void Apply(CellArea cellArea, int groupBy, ConsolidationFunction consolidationFunction, int[] totalList, bool replaceCurrent, bool insertPageBreaks, bool summaryBelowData)
	{
		area = cellArea;
		groupColumn = groupBy;
		function = consolidationFunction;
		totalColumns = totalList;
		replace = replaceCurrent;
		pageBreaks = insertPageBreaks;
		summaryBelow = summaryBelowData;
		GlobalizationSettings globalizationSettings = cells.cbnq().cjet().Settings.GlobalizationSettings;
		totalName = globalizationSettings.GetTotalName(consolidationFunction);
		grandTotalName = globalizationSettings.GetGrandTotalName(consolidationFunction);
		// The label goes in the group-by column unless that column is also a total column, because
		// the label would then collide with a formula cell.
		labelColumn = cellArea.StartColumn + groupBy;
		bool found = false;
		for (int index = totalList.Length - 1; index >= 0; index--)
		{
			if (totalList[index] == groupBy)
			{
				found = true;
			}
		}
		// Searches leftward for the nearest column that is not a total column. For example, with
		// groupBy 2 and totals {1,2}, column 1 is skipped and the label goes to StartColumn + 0.
		if (found)
		{
			found = false;
			for (int column = groupBy - 1; column >= 0; column--)
			{
				found = true;
				for (int k = totalList.Length - 1; k >= 0; k--)
				{
					if (totalList[k] == column)
					{
						found = false;
						break;
					}
				}
				if (found)
				{
					labelColumn = cellArea.StartColumn + column;
					break;
				}
			}
			if (!found)
			{
				labelColumn = cellArea.StartColumn;
				// No free column exists to the left, for example with groupBy 0 and totals {0,2}.
				// A new column is inserted at the start of the area for the labels, and the area
				// shifts one column right.
				cells.InsertColumn(cellArea.StartColumn);
				cellArea.StartColumn++;
				cellArea.EndColumn++;
				area = cellArea;
			}
		}
		// totalList is the same array as the totalColumns field, so adding StartColumn turns both
		// into absolute indexes, and the caller's array is changed as well. Column names are taken
		// from the same absolute values.
		columnNames = new string[totalList.Length];
		for (int i = 0; i < totalList.Length; i++)
		{
			columnNames[i] = CellsHelper.ColumnIndexToName(totalList[i] + cellArea.StartColumn);
			totalList[i] += cellArea.StartColumn;
		}
		currentRow = cellArea.StartRow;
		currentRow = cellArea.StartRow;
		// For each row in the area, removes any cbne entry found by cfld for the following row
		// before new ones are added.
		while (currentRow <= cellArea.EndRow)
		{
			int breakIndex = cells.cbne().cfld(currentRow + 1);
			if (breakIndex != -1)
			{
				cells.cbne().RemoveAt(breakIndex);
			}
			currentRow++;
		}
		// Set only after a column may have been inserted, so that it uses the shifted StartColumn.
		groupColumn = cellArea.StartColumn + groupBy;
		if (replaceCurrent)
		{
			bool outlineCleared = false;
			currentRow = cellArea.StartRow;
			while (currentRow <= cellArea.EndRow)
			{
				Row row = rows.chos(currentRow, true, false, false);
				if (row != null)
				{
					// A non-zero choh is reset through chnw(0), and outlineCleared is noted so
					// that the level can be recomputed afterwards.
					if (row.choh() != 0)
					{
						row.chnw(0);
						outlineCleared = true;
					}
					for (int j = 0; j < totalList.Length; j++)
					{
						Cell cellOrNull = row.GetCellOrNull(totalList[j]);
						if (cellOrNull != null && cellOrNull.cbkc())
						{
							string formula = cellOrNull.Formula;
							if (formula.StartsWith("=SUBTOTAL("))
							{
								// Deletes an earlier subtotal row. The post-decrement together
								// with the currentRow++ below makes the row that slides up into
								// this index the next one examined, and EndRow shrinks to match.
								cells.DeleteRow(currentRow--);
								cellArea.EndRow--;
								area = cellArea;
								break;
							}
						}
					}
				}
				currentRow++;
			}
			// Scans the remaining rows in the area for the highest choh and passes it to cbna. The
			// scan stops at the first row past EndRow, so it expects GetRowByIndex to return rows
			// in ascending order.
			if (outlineCleared)
			{
				int maxLevel = 0;
				int rowIndex = 0;
				while (rowIndex < rows.Count)
				{
					Row current = rows.GetRowByIndex(rowIndex);
					if (current.Index >= cellArea.StartRow)
					{
						if (current.Index > cellArea.EndRow)
						{
							break;
						}
						if (current.choh() > maxLevel)
						{
							maxLevel = current.choh();
						}
					}
					rowIndex++;
				}
				cells.cbna((byte)maxLevel);
			}
		}
		else
		{
			// When old subtotals are kept, the direction is taken from the data itself: if the
			// first row of the area already holds a SUBTOTAL formula, summaries go above;
			// otherwise they go below. The caller's flag is ignored in this case.
			summaryBelowData = !RowContainsSubtotal(cellArea.StartRow);
		}
		if (summaryBelowData)
		{
			InsertSummaryBelow();
		}
		else
		{
			InsertSummaryAbove();
		}
	}

	/// <summary>
	/// Returns the first column that has a non-blank, non-formula cell, but only if a SUBTOTAL
	/// formula appears somewhere after it in the row. Cells that are null or flagged by cbkb are
	/// skipped. A row with no SUBTOTAL formula gives -1, and so does a row whose SUBTOTAL comes
	/// before any value cell.
	/// </summary>
	private int FindFirstValueColumn(Row row)
	{
		int result = -1;
		for (int i = area.StartColumn; i <= area.EndColumn; i++)
		{
			Cell cellOrNull = row.GetCellOrNull(i);
			if (cellOrNull == null || cellOrNull.cbkb())
			{
				continue;
			}
			if (!cellOrNull.cbkc() && result == -1)
			{
				result = i;
			}
			if (cellOrNull.cbkc())
			{
				string formula = cellOrNull.Formula;
				if (formula.StartsWith("=SUBTOTAL("))
				{
					return result;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Like FindFirstValueColumn, but keeps the last such value column seen before the first
	/// SUBTOTAL formula.
	/// </summary>
	private int FindLastValueColumn(Row row)
	{
		int result = -1;
		for (int i = area.StartColumn; i <= area.EndColumn; i++)
		{
			Cell cellOrNull = row.GetCellOrNull(i);
			if (cellOrNull == null || cellOrNull.cbkb())
			{
				continue;
			}
			if (!cellOrNull.cbkc())
			{
				result = i;
			}
			if (cellOrNull.cbkc())
			{
				string formula = cellOrNull.Formula;
				if (formula.StartsWith("=SUBTOTAL("))
				{
					return result;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Looks the row up by index; a missing row counts as having no subtotal.
	/// </summary>
	private bool RowContainsSubtotal(int rowIndex)
	{
		Row row = cells.Rows.chos(rowIndex, true, false, false);
		if (row == null)
		{
			return false;
		}
		for (int i = area.StartColumn; i <= area.EndColumn; i++)
		{
			Cell cellOrNull = row.GetCellOrNull(i);
			if (cellOrNull != null && cellOrNull.cbkc())
			{
				string formula = cellOrNull.Formula;
				if (formula.StartsWith("=SUBTOTAL("))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Same scan of the area's columns as RowContainsSubtotal, but takes a Row that is already
	/// fetched and is never null.
	/// </summary>
	internal bool RowHasSubtotalFormula(Row row)
	{
		for (int i = area.StartColumn; i <= area.EndColumn; i++)
		{
			Cell cellOrNull = row.GetCellOrNull(i);
			if (cellOrNull != null && cellOrNull.cbkc())
			{
				string formula = cellOrNull.Formula;
				if (formula.StartsWith("=SUBTOTAL("))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Walks rows from the top and inserts a summary row before the first row of each new group
	/// value. For example, with rows 1..5 holding A,A,B,B,B and replace set, a row is inserted at 3
	/// with SUBTOTAL(..,C2:C3); the B rows move to 4..6, a tail row at 7 gets C5:C7, and a grand
	/// total at 8 gets C2:C7.
	/// </summary>
	private void InsertSummaryBelow()
	{
		int groupStart = -1;
		bool finished = false;
		int subtotalRow = -1;
		StringBuilder formulaBuilder = null;
		StringBuilder tailFormulaBuilder = null;
		StringBuilder grandTotalBuilder = null;
		string groupValue = string.Empty;
		groupStart = -1;
		// The function code comes from FormatLabels and is shared by every formula this pass
		// writes, grand total included.
		int functionCode = FormatLabels.ConsolidationFunctionCode(function);
		string formulaPrefix = "=SUBTOTAL(" + NumberFormatter.aped(functionCode) + ",";
		Style style = new Style(cells.cbnq());
		style.Font.IsBold = true;
		style.IsTextWrapped = true;
		// One bold, wrapped style is registered with the workbook and its index reused for every
		// label cell.
		int styleIndex = cells.cbnq().cjef(style);
		for (currentRow = area.StartRow; currentRow <= area.EndRow; currentRow++)
		{
			bool hasSubtotal = false;
			Row row = rows.chos(currentRow, true, false, false);
			if (row != null)
			{
				Cell cell = row.GetCellOrNull(groupColumn);
				// An empty group cell is skipped when replacing. Otherwise it ends the walk on the
				// last row, or it becomes a summary position if the row already holds a SUBTOTAL
				// after a value cell.
				if (cell == null || cell.Type == CellValueType.IsNull)
				{
					if (replace)
					{
						continue;
					}
					if (area.EndRow == currentRow)
					{
						finished = true;
					}
					else
					{
						if (FindFirstValueColumn(row) != -1)
						{
							subtotalRow = currentRow;
							hasSubtotal = true;
						}
						if (!hasSubtotal)
						{
							continue;
						}
					}
				}
				string value = (cell == null) ? string.Empty : cell.cbkg();
				if (!hasSubtotal)
				{
					if (groupStart == -1)
					{
						groupValue = value;
						// Always resolves to area.StartRow, because currentRow is never below it,
						// so leading empty rows skipped above still fall inside the first group.
						groupStart = ((currentRow > area.StartRow) ? area.StartRow : currentRow);
						continue;
					}
					// Group values are compared without regard to case. A row that is not past
					// groupStart is treated as part of the current group.
					if (string.Compare(value, groupValue, ignoreCase: true) == 0 || groupStart + 1 > currentRow)
					{
						groupValue = value;
						continue;
					}
					// When old subtotals are kept, a row that already has one is not given a new
					// summary. subtotalRow remembers the row after the first such row, so that the
					// outline can stop there.
					if (!replace && RowContainsSubtotal(currentRow))
					{
						if (subtotalRow == -1)
						{
							subtotalRow = currentRow + 1;
						}
						if (currentRow != area.EndRow)
						{
							continue;
						}
						finished = true;
					}
				}
				// Inserting at currentRow pushes the first row of the new group down by one. The
				// formula spans 1-based rows groupStart+1 through currentRow, which are exactly
				// the 0-based data rows groupStart..currentRow-1.
				cells.InsertRow(currentRow);
				area.EndRow++;
				for (int i = 0; i < totalColumns.Length; i++)
				{
					formulaBuilder = new StringBuilder(formulaPrefix);
					formulaBuilder.Append(columnNames[i]);
					formulaBuilder.Append(NumberFormatter.aped(groupStart + 1));
					formulaBuilder.Append(':');
					formulaBuilder.Append(columnNames[i]);
					formulaBuilder.Append(NumberFormatter.aped(currentRow));
					formulaBuilder.Append(')');
					cells.cbmz(currentRow, totalColumns[i], false).Formula = formulaBuilder.ToString();
				}
				Cell labelCell = cells.cbmz(currentRow, labelColumn, false);
				labelCell.PutValue(groupValue + StringTable.xjd(-301352415) + totalName);
				labelCell.cbjx(styleIndex);
				// Outlines the finished group, stopping before the kept subtotal block when one
				// was found.
				if (groupRows)
				{
					if (subtotalRow != -1)
					{
						cells.GroupRows(groupStart, subtotalRow - 1, false);
					}
					else
					{
						cells.GroupRows(groupStart, currentRow - 1, false);
					}
				}
				if (pageBreaks && !finished)
				{
					cells.cbne().Add(currentRow + 1, 0);
				}
				groupValue = value;
				// Steps past the new row and any run of existing SUBTOTAL rows to find where the
				// next group starts. If the run reaches EndRow, the pass ends; otherwise
				// currentRow is stepped back so that the loop's increment lands on groupStart.
				if (subtotalRow != -1)
				{
					currentRow++;
					groupStart = currentRow + 1;
					currentRow++;
					while (currentRow < area.EndRow)
					{
						Row nextRow = cells.Rows.chos(currentRow, true, false, false);
						if (nextRow == null || !RowHasSubtotalFormula(nextRow))
						{
							groupStart = currentRow;
							break;
						}
						currentRow++;
					}
					if (currentRow == area.EndRow)
					{
						finished = true;
					}
					else
					{
						currentRow--;
					}
				}
				else
				{
					// Moves onto the shifted first row of the new group and makes it groupStart.
					// The for loop's increment then skips it, and its value is already in
					// groupValue.
					currentRow++;
					groupStart = currentRow;
				}
				subtotalRow = -1;
				if (finished)
				{
					break;
				}
			}
		}
		// The last group has no following value to trigger it, so its summary row is inserted at
		// the row just past the walk.
		if (!finished && groupStart != -1)
		{
			cells.InsertRows(currentRow, 1);
			Cell labelCell = cells.cbmz(currentRow, labelColumn, false);
			labelCell.PutValue(groupValue + StringTable.xjd(-301352415) + totalName);
			labelCell.cbjx(styleIndex);
			if (groupRows)
			{
				cells.GroupRows(groupStart, currentRow - 1, false);
			}
			for (int j = 0; j < totalColumns.Length; j++)
			{
				tailFormulaBuilder = new StringBuilder(formulaPrefix);
				tailFormulaBuilder.Append(columnNames[j]);
				tailFormulaBuilder.Append(NumberFormatter.aped(groupStart + 1));
				tailFormulaBuilder.Append(':');
				tailFormulaBuilder.Append(columnNames[j]);
				tailFormulaBuilder.Append(NumberFormatter.aped(currentRow));
				tailFormulaBuilder.Append(')');
				cells.cbmz(currentRow, totalColumns[j], false).Formula = tailFormulaBuilder.ToString();
			}
			currentRow++;
			// The grand total spans 1-based rows StartRow+1 to EndRow+1, which is the whole area
			// as grown by the summary rows added inside the loop.
			if (replace)
			{
				cells.InsertRows(currentRow, 1);
				Cell grandTotalCell = cells.cbmz(currentRow, labelColumn, false);
				grandTotalCell.PutValue(grandTotalName);
				grandTotalCell.cbjx(styleIndex);
				for (int k = 0; k < totalColumns.Length; k++)
				{
					grandTotalBuilder = new StringBuilder(formulaPrefix);
					grandTotalBuilder.Append(columnNames[k]);
					grandTotalBuilder.Append(NumberFormatter.aped(area.StartRow + 1));
					grandTotalBuilder.Append(':');
					grandTotalBuilder.Append(columnNames[k]);
					grandTotalBuilder.Append(NumberFormatter.aped(area.EndRow + 1));
					grandTotalBuilder.Append(')');
					cells.cbmz(currentRow, totalColumns[k], false).Formula = grandTotalBuilder.ToString();
				}
			}
		}
		if (groupRows && !finished)
		{
			cells.GroupRows(area.StartRow, currentRow - 1, false);
		}
		// This cbne entry after the last row is added whether or not pageBreaks is set.
		cells.cbne().Add(currentRow + 1, 0);
	}

	/// <summary>
	/// Walks rows from the bottom and inserts each summary directly above its group. For example,
	/// with rows 1..5 holding A,A,B,B,B and replace set, a row is inserted at 3 with
	/// SUBTOTAL(..,C5:C7) over the shifted B rows 4..6. The A group's summary then goes in at row 1
	/// over C3:C4. Values are compared exactly here, so case matters, unlike the below-data pass.
	/// </summary>
	private void InsertSummaryAbove()
	{
		int groupEnd = -1;
		Cell cell = null;
		StringBuilder formulaBuilder = null;
		StringBuilder tailFormulaBuilder = null;
		StringBuilder grandTotalBuilder = null;
		bool finished = false;
		int subtotalRow = -1;
		string groupValue = string.Empty;
		groupEnd = -1;
		int functionCode = FormatLabels.ConsolidationFunctionCode(function);
		string formulaPrefix = "=SUBTOTAL(" + NumberFormatter.aped(functionCode) + ",";
		Style style = new Style(cells.cbnq());
		style.Font.IsBold = true;
		style.IsTextWrapped = true;
		int styleIndex = cells.cbnq().cjef(style);
		for (currentRow = area.EndRow; currentRow >= area.StartRow; currentRow--)
		{
			cell = cells.Rows.chos(currentRow, groupColumn, true, false, false);
			if (cell != null && cell.Type != CellValueType.IsNull)
			{
				string value = cell.cbkg();
				if (groupEnd == -1)
				{
					groupValue = value;
					// Always resolves to area.EndRow on the first non-empty row met, so trailing
					// empty rows belong to the last group.
					groupEnd = ((currentRow < area.EndRow) ? area.EndRow : currentRow);
				}
				else if (!(value == groupValue))
				{
					// When old subtotals are kept, a row whose total columns already hold a
					// SUBTOTAL is left alone and remembered in subtotalRow. The walk ends there
					// only if it is the first row and summaryBelow is off.
					if (!replace)
					{
						Row row = cells.Rows.chos(currentRow, true, false, false);
						bool hasSubtotal = false;
						for (int i = 0; i < totalColumns.Length; i++)
						{
							cell = row.GetCellOrNull(totalColumns[i]);
							if (cell != null && cell.cbkc() && cell.Formula.StartsWith("=SUBTOTAL("))
							{
								hasSubtotal = true;
								break;
							}
						}
						if (hasSubtotal)
						{
							if (subtotalRow == -1)
							{
								subtotalRow = currentRow;
							}
							if (summaryBelow || currentRow != area.StartRow)
							{
								continue;
							}
							finished = true;
						}
					}
					// The summary goes just below the current row, which is the last row of the
					// previous group value. groupEnd is incremented first because the insert
					// pushes the group down by one row.
					int insertRow = currentRow + 1;
					groupEnd++;
					cells.InsertRow(insertRow);
					area.EndRow++;
					for (int j = 0; j < totalColumns.Length; j++)
					{
						formulaBuilder = new StringBuilder(formulaPrefix);
						formulaBuilder.Append(columnNames[j]);
						formulaBuilder.Append(NumberFormatter.aped(insertRow + 2));
						formulaBuilder.Append(':');
						formulaBuilder.Append(columnNames[j]);
						formulaBuilder.Append(NumberFormatter.aped(groupEnd + 1));
						formulaBuilder.Append(')');
						cells.cbmz(insertRow, totalColumns[j], false).Formula = formulaBuilder.ToString();
					}
					Cell labelCell = cells.cbmz(insertRow, labelColumn, false);
					labelCell.PutValue(groupValue + StringTable.xjd(-301352415) + totalName);
					labelCell.cbjx(styleIndex);
					if (groupRows)
					{
						if (subtotalRow != -1)
						{
							// With an existing subtotal block, the outline starts two rows past it
							// instead of just below the new summary row.
							cells.GroupRows(subtotalRow + 2, groupEnd, false);
						}
						else
						{
							cells.GroupRows(insertRow + 1, groupEnd, false);
						}
					}
					subtotalRow = -1;
					if (pageBreaks && !finished)
					{
						cells.cbne().Add(groupEnd + 1, 0);
					}
					groupValue = value;
					// The current row becomes the bottom of the next group up.
					groupEnd = currentRow;
					if (finished)
					{
						break;
					}
				}
			}
		}
		// Undoes the loop's final decrement, so currentRow is the top row of the topmost group.
		currentRow++;
		if (!finished)
		{
			groupEnd++;
			cells.InsertRows(currentRow, 1);
			area.EndRow++;
			Cell labelCell = cells.cbmz(currentRow, labelColumn, false);
			labelCell.PutValue(groupValue + StringTable.xjd(-301352415) + totalName);
			labelCell.cbjx(styleIndex);
			if (groupRows)
			{
				cells.GroupRows(currentRow + 1, groupEnd, false);
			}
			for (int k = 0; k < totalColumns.Length; k++)
			{
				tailFormulaBuilder = new StringBuilder(formulaPrefix);
				tailFormulaBuilder.Append(columnNames[k]);
				tailFormulaBuilder.Append(NumberFormatter.aped(currentRow + 2));
				tailFormulaBuilder.Append(':');
				tailFormulaBuilder.Append(columnNames[k]);
				tailFormulaBuilder.Append(NumberFormatter.aped(groupEnd + 1));
				tailFormulaBuilder.Append(')');
				cells.cbmz(currentRow, totalColumns[k], false).Formula = tailFormulaBuilder.ToString();
			}
			// The grand total goes on a new row at the very top, spanning 1-based rows StartRow+2
			// to EndRow+1, so it excludes the grand-total row itself.
			if (replace)
			{
				cells.InsertRows(currentRow, 1);
				area.EndRow++;
				Cell grandTotalCell = cells.cbmz(currentRow, labelColumn, false);
				grandTotalCell.PutValue(grandTotalName);
				grandTotalCell.cbjx(styleIndex);
				for (int l = 0; l < totalColumns.Length; l++)
				{
					grandTotalBuilder = new StringBuilder(formulaPrefix);
					grandTotalBuilder.Append(columnNames[l]);
					grandTotalBuilder.Append(NumberFormatter.aped(area.StartRow + 2));
					grandTotalBuilder.Append(':');
					grandTotalBuilder.Append(columnNames[l]);
					grandTotalBuilder.Append(NumberFormatter.aped(area.EndRow + 1));
					grandTotalBuilder.Append(')');
					cells.cbmz(currentRow, totalColumns[l], false).Formula = grandTotalBuilder.ToString();
				}
			}
		}
		// Outlines everything below the first row of the area.
		if (groupRows)
		{
			cells.GroupRows(area.StartRow + 1, area.EndRow, false);
		}
		cells.cbne().Add(groupEnd + 1, 0);
	}
}

internal sealed class ContainerReader : ContainerReaderBase
{
	public ContainerReader(byte[] data)
		: this(new MemoryStream(data, writable: false))
	{
	}

	public ContainerReader(Stream stream)
		: base(stream)
	{
	}

	public Asn1EncodingStream ReadContainer()
	{
		try
		{
			CryptoContext cryptoContext = new CryptoContext((AlgorithmInfo)auju.atjr(16));
			OidParameterHolder holder = cryptoContext.GetContext();
			Stream stream = StreamFactory3.CreateStream(((IReadableSource)holder.GetParameterInfo(4)).OpenRead(), false);
			return new Asn1EncodingStream(holder.GetAlgorithmId(), stream);
		}
		catch (IOException innerException)
		{
			throw new ProcessingException7("Invalid Initialization Vectors Format. (Initialization Vector size = 16 bytes, Vector length = 4 bytes, Version = 1, Hash length = 4 bytes, Compression-encryption type = 2 bytes (i.e. \"02\", if it does not then change first byte of your Initialization Vector (You can also change the last 12 bytes of IV if you wish but it MUST follow some certain rules for proper decryption..)))", innerException);
		}
	}
}

/// <summary>
/// Answers column-width and pixel-offset questions for one sheet in converter units. Explicitly
/// sized columns below maxColumn are kept as prefix sums; all other columns are either standard
/// width or, from tailStartColumn onward, tailWidth.
/// </summary>
internal sealed class ColumnWidthMap
{
	private readonly int tailStartColumn;

	private readonly int standardWidth;

	private readonly int tailWidth;

	/// <summary>
	/// cumulativeWidths[i] is the total width of columns 0..i. It is null when no sized column lies
	/// below maxColumn. gapWidth is the width of the standard-width columns between the end of this
	/// array and tailStartColumn.
	/// </summary>
	private readonly int[] cumulativeWidths;

	private readonly int gapWidth;

	/// <summary>
	/// Example: standard width 64, no ccvt column, and maxColumn 10 give tailStart 11 with
	/// tailWidth 64. Sized columns at 1 (width 100) and 3 (hidden) give widths [64,100,64,0],
	/// cumulative [64,164,228,228], and a gap of (11-4)*64 = 448.
	/// </summary>
	internal ColumnWidthMap(Cells cells, int maxColumn, ConverterBase converter)
	{
		int index = 0;
		Column column = null;
		int tailStart = 0;
		int[] widths = null;
		ColumnCollection columns = cells.Columns;
		// When ccvt is present, its index becomes the tail start and its width becomes the tail
		// width, which is 0 if it is hidden.
		column = columns.ccvt;
		standardWidth = converter.ToIndex(columns.ccwa());
		if (column != null)
		{
			tailStart = column.Index;
			tailWidth = (column.IsHidden ? 0 : converter.ToIndex(column.Width));
		}
		else
		{
			tailStart = maxColumn + 1;
			tailWidth = standardWidth;
		}
		index = columns.Count;
		if (index > 0)
		{
			index--;
			do
			{
				column = columns.GetColumnByIndex(index);
				// Walks the collection from its end and skips columns at or beyond maxColumn. The
				// first one below it fixes the array length, which assumes the collection is in
				// ascending index order.
				if (column.Index >= maxColumn)
				{
					index--;
					continue;
				}
				widths = new int[column.Index + 1];
				widths[column.Index] = (column.IsHidden ? 0 : converter.ToIndex(column.Width));
				// If the tail would start inside the array, the slots from the tail start onward
				// get tailWidth, and tailStart moves to the array end so that later lookups past
				// the array use tailWidth.
				if (tailStart < widths.Length)
				{
					for (int i = 0; i < tailStart; i++)
					{
						widths[i] = standardWidth;
					}
					for (int k = widths.Length - 2; k >= tailStart; k--)
					{
						widths[k] = tailWidth;
					}
					tailStart = widths.Length;
				}
				else
				{
					for (int k = widths.Length - 2; k > -1; k--)
					{
						widths[k] = standardWidth;
					}
				}
				index--;
				// All earlier entries in the collection have lower indexes, so their real widths
				// overwrite the defaults.
				while (index > -1)
				{
					column = columns.GetColumnByIndex(index);
					widths[column.Index] = (column.IsHidden ? 0 : converter.ToIndex(column.Width));
					index--;
				}
				// Turns the per-column widths into running totals in place.
				for (int j = 1; j < widths.Length; j++)
				{
					widths[j] += widths[j - 1];
				}
				break;
			}
			while (index >= 0);
		}
		cumulativeWidths = widths;
		tailStartColumn = tailStart;
		// gapWidth stays 0 when there is no array or when the tail begins right at its end.
		if (widths != null && tailStartColumn > cumulativeWidths.Length)
		{
			gapWidth = (tailStartColumn - cumulativeWidths.Length) * standardWidth;
		}
		else
		{
			gapWidth = 0;
		}
	}

	/// <summary>
	/// Inside the array the width is the difference of neighbouring sums; with the example map,
	/// column 1 gives 164 - 64 = 100. Past the array it is standard width before tailStartColumn
	/// and tailWidth from there on.
	/// </summary>
	public int GetColumnWidth(int column)
	{
		if (cumulativeWidths != null)
		{
			if (column >= cumulativeWidths.Length)
			{
				if (column < tailStartColumn)
				{
					return standardWidth;
				}
				return tailWidth;
			}
			if (column == 0)
			{
				return cumulativeWidths[0];
			}
			return cumulativeWidths[column] - cumulativeWidths[column - 1];
		}
		if (column >= tailStartColumn)
		{
			return tailWidth;
		}
		return standardWidth;
	}

	/// <summary>
	/// Width of columns firstColumn..lastColumn inclusive, built from prefix sums plus whole runs
	/// of standard and tail columns. With the example map, 2..12 gives 228 - 164 + 448 + 2*64 =
	/// 640.
	/// </summary>
	public int GetRangeWidth(int firstColumn, int lastColumn)
	{
		if (cumulativeWidths != null)
		{
			if (firstColumn >= cumulativeWidths.Length)
			{
				if (firstColumn >= tailStartColumn)
				{
					return tailWidth * (lastColumn - firstColumn + 1);
				}
				if (lastColumn < tailStartColumn)
				{
					return standardWidth * (lastColumn - firstColumn + 1);
				}
				return standardWidth * (tailStartColumn - firstColumn) + tailWidth * (lastColumn - tailStartColumn + 1);
			}
			if (lastColumn >= cumulativeWidths.Length)
			{
				if (firstColumn == 0)
				{
					if (lastColumn < tailStartColumn)
					{
						return cumulativeWidths[cumulativeWidths.Length - 1] + standardWidth * (lastColumn - cumulativeWidths.Length + 1);
					}
					return cumulativeWidths[cumulativeWidths.Length - 1] + gapWidth + tailWidth * (lastColumn - tailStartColumn + 1);
				}
				if (lastColumn < tailStartColumn)
				{
					return cumulativeWidths[cumulativeWidths.Length - 1] - cumulativeWidths[firstColumn - 1] + standardWidth * (lastColumn - cumulativeWidths.Length + 1);
				}
				return cumulativeWidths[cumulativeWidths.Length - 1] - cumulativeWidths[firstColumn - 1] + gapWidth + tailWidth * (lastColumn - tailStartColumn + 1);
			}
			if (firstColumn == 0)
			{
				return cumulativeWidths[lastColumn];
			}
			return cumulativeWidths[lastColumn] - cumulativeWidths[firstColumn - 1];
		}
		if (firstColumn >= tailStartColumn)
		{
			return tailWidth * (lastColumn - firstColumn + 1);
		}
		if (lastColumn < tailStartColumn)
		{
			return standardWidth * (lastColumn - firstColumn + 1);
		}
		return standardWidth * (tailStartColumn - firstColumn) + tailWidth * (lastColumn - tailStartColumn + 1);
	}

	/// <summary>
	/// position holds {column, offset into that column, distance to move}. It is rewritten in place
	/// to {column reached, offset into it, space left to its right edge}. A negative distance moves
	/// left, and the result is clamped at column 0.
	/// </summary>
	public void LocateColumnOffset(int[] position)
	{
		int column = position[0];
		int remaining;
		// Moving left: remaining is how far the move goes past the left edge of the starting
		// column.
		if (position[2] < 0)
		{
			remaining = -position[2] - position[1];
			if (remaining <= 0)
			{
				// The move stays inside the column, so it is restarted as a forward move from the
				// column's left edge; int.MinValue is clamped because it cannot be negated. For
				// example, {1,46,-20} becomes {1,0,26} and then resolves to {1,26,74}.
				position[2] = ((remaining == int.MinValue) ? int.MaxValue : (-remaining));
				position[1] = 0;
				LocateColumnOffset(position);
				return;
			}
			// Moving left into column -1 clamps to the start of column 0.
			column--;
			if (column < 0)
			{
				position[1] = 0;
				position[2] = ((cumulativeWidths == null) ? standardWidth : cumulativeWidths[0]);
				return;
			}
			if (column >= tailStartColumn)
			{
				if (tailWidth > 0)
				{
					int count = (remaining - 1) / tailWidth;
					if (column - count >= tailStartColumn)
					{
						remaining -= count * tailWidth;
						position[0] = column - count;
						position[1] = tailWidth - remaining;
						position[2] = remaining;
						return;
					}
					remaining -= (column - tailStartColumn + 1) * tailWidth;
				}
				column = tailStartColumn - 1;
			}
			if (cumulativeWidths == null)
			{
				if (standardWidth > 0)
				{
					int count = (remaining - 1) / standardWidth;
					if (column < count)
					{
						position[0] = 0;
						position[1] = 0;
						position[2] = standardWidth;
						return;
					}
					remaining -= count * standardWidth;
					position[0] = column - count;
					position[1] = standardWidth - remaining;
					position[2] = remaining;
					return;
				}
				position[0] = column;
				position[1] = 0;
				position[2] = remaining;
				return;
			}
			if (column >= cumulativeWidths.Length)
			{
				if (remaining <= gapWidth)
				{
					int count = (remaining - 1) / standardWidth;
					remaining -= count * standardWidth;
					position[0] = column - count;
					position[1] = standardWidth - remaining;
					position[2] = remaining;
					return;
				}
				remaining -= gapWidth;
				column = cumulativeWidths.Length - 1;
			}
			// remaining becomes the absolute x position. The loop finds the highest column whose
			// left edge is at or before it. For example, {3,10,-100} gives x = 228 - 90 = 138 and
			// the result {1,74,26}.
			remaining = cumulativeWidths[column] - remaining;
			if (remaining > 0)
			{
				column--;
				while (column > -1)
				{
					if (cumulativeWidths[column] <= remaining)
					{
						position[0] = column + 1;
						position[1] = remaining - cumulativeWidths[column];
						position[2] = cumulativeWidths[column + 1] - remaining;
						return;
					}
					column--;
				}
			}
			position[0] = 0;
			position[1] = 0;
			position[2] = cumulativeWidths[0];
			return;
		}
		// Moving right: remaining is the distance from the column's left edge. For example,
		// {0,10,100} gives 110, which falls within column 1's running total of 164, so the result
		// is {1,46,54}. A position exactly on a right edge stays in that column with 0 space left.
		remaining = position[1] + position[2];
		if (cumulativeWidths != null && column < cumulativeWidths.Length)
		{
			if (column > 0)
			{
				remaining += cumulativeWidths[column - 1];
			}
			while (true)
			{
				if (remaining <= cumulativeWidths[column])
				{
					position[0] = column;
					position[1] = ((column <= 0) ? remaining : (remaining - cumulativeWidths[column - 1]));
					position[2] = cumulativeWidths[column] - remaining;
					return;
				}
				column++;
				if (column >= cumulativeWidths.Length)
				{
					break;
				}
			}
			remaining -= cumulativeWidths[cumulativeWidths.Length - 1];
			if (remaining < gapWidth)
			{
				int count = (remaining - 1) / standardWidth;
				remaining -= count * standardWidth;
				position[0] = cumulativeWidths.Length + count;
				position[1] = remaining;
				position[2] = standardWidth - remaining;
				return;
			}
			// Landing exactly at the end of the gap puts the position at the right edge of the
			// last standard-width column.
			if (remaining == gapWidth)
			{
				position[0] = tailStartColumn - 1;
				position[1] = standardWidth;
				position[2] = 0;
				return;
			}
			remaining -= gapWidth;
			column = tailStartColumn;
		}
		if (column < tailStartColumn)
		{
			if (standardWidth > 0)
			{
				int count = (remaining - 1) / standardWidth;
				if (column + count < tailStartColumn)
				{
					remaining -= count * standardWidth;
					position[0] = column + count;
					position[1] = remaining;
					position[2] = standardWidth - remaining;
					return;
				}
				remaining -= (tailStartColumn - column) * standardWidth;
			}
			column = tailStartColumn;
		}
		if (tailWidth > 0)
		{
			int count = (remaining - 1) / tailWidth;
			remaining -= count * tailWidth;
			position[0] = column + count;
			position[1] = remaining;
			position[2] = tailWidth - remaining;
		}
		else
		{
			// With zero-width tail columns the leftover distance cannot be placed, so it is
			// returned negated in the third slot.
			position[0] = column;
			position[1] = remaining;
			position[2] = -remaining;
		}
	}
}

/// <summary>
/// Record type 437 whose payload is one flag byte followed by the two strings tri and trj in that
/// order; the flag byte is 1 when trk is set and 0 otherwise.
/// </summary>
internal sealed class CodePageRecord : RecordBase
{
	internal CodePageRecord(FieldGroupItem item)
	{
		syh = 437;
		// Each string takes 4 bytes plus 2 per character. For example, "ab" and "" give 1 + 8 + 4
		// = 13 bytes.
		int size = 1;
		size += 4 + item.tri.Length * 2;
		size += 4 + item.trj.Length * 2;
		syg = new byte[size];
		if (item.trk)
		{
			syg[0] = 1;
		}
		int offset = 1;
		offset = BinaryRecordCodec.WriteEmptyableString(syg, offset, item.tri);
		offset = BinaryRecordCodec.WriteEmptyableString(syg, offset, item.trj);
	}
}

/// <summary>
/// Write-only stream that forwards every byte to one IBinaryChannel. A null channel is rejected at
/// construction.
/// </summary>
internal sealed class SinkStream : WriteOnlyStream
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly IBinaryChannel target;

	public SinkStream(IBinaryChannel channel)
	{
		target = channel ?? throw new ArgumentNullException("bufferPool");
	}

	public IBinaryChannel GetTarget()
	{
		return target;
	}

	public override void Write(byte[] buffer, int offset, int count)
	{
		StreamUtil.axgd(buffer, offset, count);
		// Arguments are checked first; a zero count then skips the channel call.
		if (count > 0)
		{
			target.WriteBytes(buffer, offset, count);
		}
	}

	public override Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken)
	{
		return StreamUtil.axgd(this, buffer, offset, count, cancellationToken);
	}

	public override void WriteByte(byte value)
	{
		target.WriteByte(value);
	}
}

/// <summary>
/// Group state that can absorb another group's items. mergedItems and itemsByKey hold the same Item
/// objects, keyed by qje, and must be kept in step.
/// </summary>
internal sealed class MergeableGroup : RegisteredState
{
	internal string Name = string.Empty;

	internal string PrimaryText = StringTable.xjd(-301244120);

	internal string SecondaryText = StringTable.xjd(-301244120);

	internal string TertiaryText = StringTable.xjd(-301244120);

	internal string QuaternaryText = StringTable.xjd(-301244120);

	internal string QuinaryText = StringTable.xjd(-301244120);

	internal NodeMergeRecord baseState;

	internal Range2 settings;

	internal ChartStyleSettings meta;

	internal ArrayList childItems = new ArrayList();

	internal ArrayList mergedItems = new ArrayList();

	internal Hashtable itemsByKey = new Hashtable();

	internal MergeableGroup()
		: base(ItemKind.Group)
	{
	}

	/// <summary>
	/// Marks the group closed; further calls change nothing.
	/// </summary>
	internal override void Close(Context3 context)
	{
		if (!Closed)
		{
			Closed = true;
		}
	}

	internal override void CopyFrom(RegisteredState state)
	{
		if (state == null || state.State != ItemKind.Group)
		{
			return;
		}
		_ = (MergeableGroup)state;
	}

	/// <summary>
	/// Merges baseState first, which requires it to be set, as CreateDefault does. Then each item
	/// of the other group either updates the item with the same key or is added as a copy. With
	/// keepExisting set, existing items win. If the other group holds two items with one key, the
	/// first is copied in and the second then updates it unless keepExisting is set.
	/// </summary>
	internal override void Close(RegisteredState state, bool keepExisting)
	{
		if (state == null || state.State != ItemKind.Group)
		{
			return;
		}
		if (state is MergeableGroup other)
		{
			baseState.Close(other.baseState, keepExisting);
			foreach (Item item in other.mergedItems)
			{
				if (itemsByKey.Contains(item.qje))
				{
					if (!keepExisting)
					{
						((Item)itemsByKey[item.qje]).CopyFrom(item);
					}
				}
				else
				{
					Item copy = new Item();
					copy.CopyFrom(item);
					mergedItems.Add(copy);
					itemsByKey[copy.qje] = copy;
				}
			}
		}
	}

	/// <summary>
	/// Returns an already closed group with a default baseState, ready to be a merge target.
	/// </summary>
	internal static MergeableGroup CreateDefault()
	{
		MergeableGroup group = new MergeableGroup();
		group.Closed = true;
		group.baseState = NodeMergeRecord.CreateDefault();
		return group;
	}
}
