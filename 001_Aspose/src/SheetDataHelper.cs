/*
 * Moves tabular data between a worksheet's Cells and external tables. ImportDataTable first lets
 * PrepareImportColumns settle the column count and index map. It then either builds rows in a
 * separate RowCollection, inserted below firstRow along with copies of the surrounding cells and
 * single-row areas, or overwrites existing rows in place. For each cell, SetImportedCellValue
 * stores the value and applies the column's format. ExportToDataTable goes the other way: it picks
 * each DataColumn type through GetColumnType and fills rows through ExportCellValue, which
 * converts or rejects each value against its column type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

internal sealed class SheetDataHelper
{
	public SheetDataHelper()
	{
	}

	/// <summary>
	/// Writes e into c, optionally with a format string. A null e leaves the cell untouched. When o
	/// is set, string values go through PutValue with true so the text may be converted, while
	/// other values are stored as they are. When g is set and i is non-empty, i is applied through
	/// the cell's style in the same way the import applies NumberFormats and DateFormat strings.
	/// </summary>
	internal static void SetCellValue(Aspose.Cells.Cell c, object e, bool g, string i, bool o)
	{
		if (e == null)
		{
			return;
		}
		if (o)
		{
			string strValue;
			if ((strValue = (e as string)) != null)
			{
				c.PutValue(strValue, true);
			}
			else
			{
				c.PutValue(e);
			}
		}
		else
		{
			c.PutValue(e);
		}
		if (g && !string.IsNullOrEmpty(i))
		{
			Aspose.Cells.Style style = c.cbkm();
			style.chyr(i);
			c.cbjy(style);
		}
	}

	/// <summary>
	/// Brings TotalColumns and ColumnIndexes into agreement and fits them to the sheet before an
	/// import, returning false when there is nothing to import. A null Columns array throws
	/// InvalidData and an empty one returns false. Example: 5 source columns, TotalColumns -1 and
	/// no ColumnIndexes give TotalColumns 5 and ColumnIndexes {0,1,2,3,4}.
	/// </summary>
	public static bool PrepareImportColumns(Aspose.Cells.ICellsDataTable dataTable, int firstColumn, Aspose.Cells.ImportTableOptions options)
	{
		string[] columns = dataTable.Columns;
		if (columns == null)
		{
			throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301243797));
		}
		if (columns.Length == 0)
		{
			return false;
		}
		int totalColumns = options.TotalColumns;
		// When ColumnIndexes are given, they alone decide the count. Only without them is
		// TotalColumns clamped, and any negative or too-large value then means all columns.
		if (options.ColumnIndexes != null)
		{
			totalColumns = options.ColumnIndexes.Length;
		}
		else if (totalColumns < 0 || totalColumns > columns.Length)
		{
			totalColumns = columns.Length;
		}
		if (totalColumns == 0)
		{
			return false;
		}
		// Caps the block at column 16383: firstColumn 16380 with 10 columns leaves 16383 - 16380 +
		// 1 = 4 columns.
		if (firstColumn + totalColumns > 16383)
		{
			totalColumns = 16383 - firstColumn + 1;
		}
		options.TotalColumns = totalColumns;
		if (options.ColumnIndexes == null)
		{
			options.ColumnIndexes = new int[totalColumns];
			for (int k = 0; k < totalColumns; k++)
			{
				options.ColumnIndexes[k] = k;
			}
		}
		else if (totalColumns < options.ColumnIndexes.Length)
		{
			// Reached only after the cap has cut the count; the first totalColumns entries are
			// kept in their order.
			int[] trimmed = new int[totalColumns];
			for (int k = 0; k < totalColumns; k++)
			{
				trimmed[k] = options.ColumnIndexes[k];
			}
			options.ColumnIndexes = trimmed;
		}
		return true;
	}

	/// <summary>
	/// Maps each area of cells.cbmu that spans only the given row and starts at or after
	/// firstColumn, keyed by its start column. The import uses this map to ask, per sheet column,
	/// whether a target cell begins such an area. Hashtable.Add throws ArgumentException if two
	/// such areas share a start column.
	/// </summary>
	internal static System.Collections.Hashtable CollectSingleRowAreas(Aspose.Cells.Cells cells, int row, int g, int firstColumn, int o)
	{
		System.Collections.Hashtable result = new System.Collections.Hashtable();
		CellAreaCollection areas = cells.cbmu;
		for (int k = 0; k < areas.Count; k++)
		{
			Aspose.Cells.CellArea area = areas[k];
			if (area.StartRow == area.EndRow && area.StartRow == row && area.StartColumn >= firstColumn)
			{
				result.Add(area.StartColumn, area);
			}
		}
		return result;
	}

	/// <summary>
	/// Imports dataTable into cells at firstRow and firstColumn and returns the number of sheet
	/// rows written, header included. It returns 0 when PrepareImportColumns finds no columns. With
	/// InsertRows, rows are built off-sheet and then inserted; otherwise existing rows from
	/// firstRow down are overwritten cell by cell.
	/// </summary>
	internal static int ImportDataTable(Aspose.Cells.ICellsDataTable dataTable, Aspose.Cells.Cells cells, int firstRow, int firstColumn, Aspose.Cells.ImportTableOptions options)
	{
		cells.Rows.chop.upq();
		cells.cbno();
		cells.cbnq().cjet().cist();
		SheetHelpers.ValidateRowAndColumn(firstRow, firstColumn);
		Aspose.Cells.ImportTableOptions importOptions = new Aspose.Cells.ImportTableOptions();
		if (options != null)
		{
			importOptions.cfrl(options);
		}
		if (!PrepareImportColumns(dataTable, firstColumn, importOptions))
		{
			return 0;
		}
		int[] columnIndexes = importOptions.ColumnIndexes;
		int totalRows = importOptions.TotalRows;
		int count = dataTable.Count;
		// The requested row count is narrowed by the source's Count. A negative request means all
		// of Count. When Count is above 1 and below the request, Count wins: TotalRows 100 with
		// Count 40 gives 40. A Count of 0 or 1 leaves the request unchanged.
		if (totalRows < 0)
		{
			totalRows = count;
		}
		else if (count > 1 && count < totalRows)
		{
			totalRows = count;
		}
		bool insertRows = importOptions.InsertRows;
		Aspose.Cells.RowCollection newRows;
		if (totalRows > -1)
		{
			// The header row counts toward totalRows, and the loops also count it in
			// importedCount, so the requested number of data rows still gets imported: TotalRows 5
			// with field names becomes 6.
			if (importOptions.IsFieldNameShown)
			{
				totalRows++;
			}
			// Caps the rows at index 1048575: firstRow 1048570 with 10 rows keeps 6 (rows 1048570
			// through 1048575).
			if (firstRow + totalRows > 1048575)
			{
				totalRows = 1048575 - firstRow + 1;
			}
			// newRows is a separate collection, sized from the row and column counts, in which
			// rows are built before they are merged into cells.
			newRows = new Aspose.Cells.RowCollection(cells, cells.cbmz(totalRows, 10, importOptions.TotalColumns, 5));
		}
		else
		{
			totalRows = 1048575 - firstRow + 1;
			newRows = new Aspose.Cells.RowCollection(cells, cells.cbmz(64, 32, 20, 5));
		}
		Aspose.Cells.Row row = null;
		Aspose.Cells.Cell cell;
		int importedCount = 0;
		object defaultValue = null;
		// Caches, per style index, whether that style already has a number format, so date cells
		// that share a style are checked only once.
		System.Collections.Hashtable dateStyleCache = new System.Collections.Hashtable();
		object value = null;
		bool isEmpty = false;
		int totalColumns = importOptions.TotalColumns;
		// Filled by the HTML string handling in SetImportedCellValue and flushed into the workbook
		// after either import path.
		System.Collections.Hashtable htmlEntries = new System.Collections.Hashtable();
		Aspose.Cells.FormulaParseOptions parseOptions = new Aspose.Cells.FormulaParseOptions();
		parseOptions.cfjr = false;
		if (insertRows)
		{
			// The existing row at firstRow serves as the template. Its cells left and right of the
			// target block are set aside, and every existing cell's style is recorded by column so
			// the new cells can reuse it.
			row = cells.Rows.chos(firstRow, true, false, false);
			Aspose.Cells.Cell[] leftCells = null;
			Aspose.Cells.Cell[] rightCells = null;
			int extraCellCount = 0;
			System.Collections.Hashtable columnStyles = new System.Collections.Hashtable();
			// Cells from firstColumn to lastColumn are replaced by imported data, so only their
			// styles are kept, not the cells themselves.
			int lastColumn = firstColumn + totalColumns - 1;
			if (row != null)
			{
				System.Collections.ArrayList leftList = new System.Collections.ArrayList();
				System.Collections.ArrayList rightList = new System.Collections.ArrayList();
				System.Collections.IEnumerator enumerator = row.GetEnumerator();
				while (enumerator.MoveNext())
				{
					Aspose.Cells.Cell existing = (Aspose.Cells.Cell)enumerator.Current;
					if (existing.Column < firstColumn)
					{
						leftList.Add(existing);
					}
					else if (existing.Column > lastColumn)
					{
						rightList.Add(existing);
					}
					columnStyles[existing.Column] = existing.cbkp();
				}
				if (leftList.Count > 0)
				{
					leftCells = new Aspose.Cells.Cell[leftList.Count];
					for (int k = 0; k < leftList.Count; k++)
					{
						leftCells[k] = (Aspose.Cells.Cell)leftList[k];
					}
					// extraCellCount reserves room for the copied side cells when each new row is
					// created.
					extraCellCount += leftList.Count;
				}
				if (rightList.Count > 0)
				{
					rightCells = new Aspose.Cells.Cell[rightList.Count];
					for (int k = 0; k < rightList.Count; k++)
					{
						rightCells[k] = (Aspose.Cells.Cell)rightList[k];
					}
					extraCellCount += rightList.Count;
				}
			}
			System.Collections.Generic.List<Aspose.Cells.CellArea> newMergedAreas = null;
			System.Collections.Hashtable mergedAreas = null;
			// With cfrk set, the single-row areas on the template row are collected so that each
			// imported row can repeat them.
			if (importOptions.cfrk)
			{
				newMergedAreas = new System.Collections.Generic.List<Aspose.Cells.CellArea>();
				mergedAreas = CollectSingleRowAreas(cells, firstRow, totalRows + (importOptions.IsFieldNameShown ? 1 : 0), firstColumn, firstColumn + columnIndexes.Length);
			}
			Aspose.Cells.Row templateRow = row;
			int rowIndex = firstRow;
			importedCount = 0;
			if (importOptions.IsFieldNameShown)
			{
				// The header row is built like a data row: first the template row, then the left
				// cells' styles, then the names at consecutive columns, then the right cells'
				// styles.
				row = newRows.chos(firstRow, totalColumns + extraCellCount);
				if (templateRow != null)
				{
					row.chnw(templateRow);
				}
				if (leftCells != null)
				{
					for (int k = 0; k < leftCells.Length; k++)
					{
						Aspose.Cells.Cell source = leftCells[k];
						cell = row.chnx(source.Column);
						cell.cbjx(source.cbkp());
					}
				}
				string[] columnNames = dataTable.Columns;
				for (int k = 0; k < columnIndexes.Length; k++)
				{
					cell = row.chnw(firstColumn + k, false, false);
					object headerStyle = columnStyles[firstColumn + k];
					if (headerStyle != null)
					{
						cell.cbjx((int)headerStyle);
					}
					// Captions from cfrb are used only when ExportCaptionAsFieldName is also set.
					// Both name arrays are indexed by the source index taken from columnIndexes,
					// not by position.
					if (importOptions.ExportCaptionAsFieldName && importOptions.cfrb != null)
					{
						cell.PutValue(importOptions.cfrb[columnIndexes[k]]);
					}
					else
					{
						cell.PutValue(columnNames[columnIndexes[k]]);
					}
				}
				if (rightCells != null)
				{
					for (int k = 0; k < rightCells.Length; k++)
					{
						cell = row.chnx(rightCells[k].Column);
						cell.cbjx(rightCells[k].cbkp());
					}
				}
				importedCount++;
				rowIndex++;
			}
			// The loop ends when importedCount reaches totalRows or when the source has no more
			// rows.
			while (dataTable.Next())
			{
				if (totalRows != -1)
				{
					if (importedCount >= totalRows)
					{
						break;
					}
				}
				else if (rowIndex > 1048575)
				{
					break;
				}
				importedCount++;
				row = newRows.chos(rowIndex, totalColumns + extraCellCount);
				if (templateRow != null)
				{
					row.chnw(templateRow);
				}
				if (leftCells != null)
				{
					for (int k = 0; k < leftCells.Length; k++)
					{
						Aspose.Cells.Cell source = leftCells[k];
						cell = row.chnx(source.Column);
						cell.cbjx(source.cbkp());
					}
				}
				// mergedOffset moves later values past the columns an area spans. An area over
				// columns 3 to 5, met at column 3, adds 2, so the next value lands in column 6
				// instead of 4.
				int mergedOffset = 0;
				for (int k = 0; k < totalColumns; k++)
				{
					value = dataTable[columnIndexes[k]];
					isEmpty = IsEmptyValue(value);
					int column = firstColumn + k + mergedOffset;
					object columnStyle = columnStyles[column];
					// This is the value SetImportedCellValue puts into the cell when the source
					// value is empty.
					defaultValue = importOptions.cfrl(k);
					// hasFormat forces a cell to be created even for an empty value when a style
					// or format is configured for column k, so that SetImportedCellValue can still
					// apply it.
					bool hasFormat = false;
					if (importOptions.cfre != null && k < importOptions.cfre.Length && importOptions.cfre[k] != null)
					{
						hasFormat = true;
					}
					else if (importOptions.NumberFormats != null && k < importOptions.NumberFormats.Length && importOptions.NumberFormats[k] != null)
					{
						hasFormat = true;
					}
					else if (importOptions.DateFormat != null)
					{
						hasFormat = true;
					}
					if (!isEmpty || columnStyle != null || defaultValue != null || hasFormat)
					{
						cell = row.chnx(column);
						if (columnStyle != null)
						{
							cell.cbjx((int)columnStyle);
						}
						SetImportedCellValue(cell, value, isEmpty, defaultValue, importOptions, k, dateStyleCache, htmlEntries, parseOptions);
					}
					if (importOptions.cfrk)
					{
						object merged = mergedAreas[column];
						if (merged != null)
						{
							Aspose.Cells.CellArea area = (Aspose.Cells.CellArea)merged;
							mergedOffset += area.EndColumn - area.StartColumn;
							// A new single-row area is recorded for this row only when no area in
							// the row already covers that start column, and the columns it covers
							// receive their template styles. The areas are added to the sheet only
							// after the rows are inserted.
							if (!cells.cbmu.ContainsCell(rowIndex, area.StartColumn))
							{
								Aspose.Cells.CellArea newArea = default(Aspose.Cells.CellArea);
								newArea.StartRow = rowIndex;
								newArea.EndRow = rowIndex;
								newArea.StartColumn = area.StartColumn;
								newArea.EndColumn = area.EndColumn;
								newMergedAreas.Add(newArea);
								for (int m = column + 1; m <= area.EndColumn; m++)
								{
									object mergedStyle = columnStyles[m];
									if (mergedStyle != null)
									{
										cell = row.chnx(m);
										cell.cbjx((int)mergedStyle);
									}
								}
							}
						}
					}
				}
				rowIndex++;
			}
			// The new rows are placed into the sheet, and the side cells copied, only when at
			// least one row was built.
			if (newRows.Count > 0)
			{
				Aspose.Cells.InsertOptions insertOptions = new Aspose.Cells.InsertOptions();
				insertOptions.CopyFormatType = Aspose.Cells.CopyFormatType.Clear;
				insertOptions.cfrt = false;
				// Nothing is inserted when firstRow is already the last row, 1048575.
				if (firstRow < 1048575)
				{
					row = newRows.GetRowByIndex(0);
					// Without ShiftFirstRowDown the first new row takes the place of firstRow, so
					// the original left cells are copied into it in full rather than by style
					// only.
					if (!importOptions.ShiftFirstRowDown && leftCells != null)
					{
						for (int k = 0; k < leftCells.Length; k++)
						{
							Aspose.Cells.Cell source = leftCells[k];
							cell = row.chnw(source.Column, false, false);
							cell.cbkr(source, (Aspose.Cells.CopyOptions)null);
						}
					}
					// With ShiftFirstRowDown, room is made for all new rows below firstRow; the
					// original first row is later copied past them and its block is cleared. For
					// example, 4 new rows at row 10 make 4 rows of room at row 11, and row 10 is
					// copied to row 14. Otherwise 3 rows of room are made, because the first new
					// row sits at firstRow itself.
					if (importOptions.ShiftFirstRowDown)
					{
						insertOptions.cfrx = 1;
						cells.cbnb(firstRow + 1, newRows.Count, insertOptions);
					}
					else
					{
						insertOptions.cfrx = 0;
						cells.cbnb(firstRow + 1, newRows.Count - 1, insertOptions);
					}
					if (importOptions.cfrk)
					{
						for (int k = 0; k < newMergedAreas.Count; k++)
						{
							cells.cbmu.AddArea(newMergedAreas[k]);
						}
					}
					if (importOptions.ShiftFirstRowDown)
					{
						int shift = newRows.Count;
						if (firstRow + shift <= 1048575)
						{
							cells.CopyRow(cells, firstRow, firstRow + shift);
						}
						cells.ClearContents(firstRow, firstColumn, firstRow, firstColumn + totalColumns - 1);
					}
				}
				// Right-side cells are repeated into every new row. Formula cells are rebuilt for
				// each row, while other cells get only the source style.
				for (int k = 0; k < newRows.Count; k++)
				{
					row = newRows.GetRowByIndex(k);
					if (rightCells != null)
					{
						for (int m = 0; m < rightCells.Length; m++)
						{
							Aspose.Cells.Cell source = rightCells[m];
							cell = row.chnw(source.Column, false, false);
							if (source.IsFormula)
							{
								// Only the new row that lies on the source's own row rebuilds the
								// formula from the source's parsed form. There are three cases:
								// re-encoded token data, an array formula, or the raw token data
								// avcy. All other rows take a Copy of the source cell.
								if (source.Row == cell.Row)
								{
									FormulaCell formula = source.cbkd();
									if (formula.srs(!cells.cbmq.Workbook.cisy()))
									{
										ArrayFormulaTarget target = formula.avds(cells);
										if (target != null && target.srs())
										{
											byte[] data = new byte[((ArrayFormula)target).GetData().Length];
											System.Array.Copy(((ArrayFormula)target).GetData(), data, data.Length);
											FormulaTokenReader reader = cells.cbmq.Workbook.cita();
											reader.WriteBytes(data, 0, -1);
											reader.VisitTokens(new ConditionalJumpToken(reader, source.Row, source.Column));
											cell.cbjy(data, (object)null, target.avdl());
										}
									}
									else if (formula.avdf())
									{
										if (cell.Row == source.Row && cell.Column == source.Column)
										{
											cell.sne(source.cbkd());
										}
										else
										{
											cell.SetArrayFormula(source.Formula, 1, 1);
										}
									}
									else
									{
										cell.cbjy(formula.avcy, (object)null, formula.avdl());
									}
									cell.cbjx(source.cbkp());
								}
								else
								{
									cell.Copy(source);
								}
							}
							else
							{
								cell.cbjx(source.cbkp());
							}
						}
					}
				}
				if (leftCells != null)
				{
					for (int k = 0; k < leftCells.Length; k++)
					{
						leftCells[k].cbjx();
					}
				}
				if (rightCells != null)
				{
					for (int k = 0; k < rightCells.Length; k++)
					{
						rightCells[k].cbjx();
					}
				}
				// When the calculation chain is enabled, the changed block is reported to it. The
				// largest entry of columnIndexes is found by scanning down from the end, with
				// element 0 as the starting value.
				if (cells.cbmq.cizr().cirt.ciuu.EnableCalculationChain && cells.cbmg.beez != null)
				{
					int maxIndex = columnIndexes[0];
					for (int k = columnIndexes.Length - 1; k > 0; k--)
					{
						if (maxIndex < columnIndexes[k])
						{
							maxIndex = columnIndexes[k];
						}
					}
					cells.cbmg.beez.bbmq(firstRow, rowIndex - firstRow, firstColumn, maxIndex);
				}
				// Hands newRows to cells.Rows. The in-place branch makes the same call but passes
				// a located range.
				cells.Rows.chos(-1, -1, 0, newRows);
			}
		}
		else
		{
			// replacedCount adds up what each reused row node reports, and is passed along with
			// newRows when they are merged into cells.Rows.
			int replacedCount = 0;
			// In place, the header goes straight into the sheet row and firstRow moves past it.
			// importedCount starts at 1 so the header counts toward totalRows.
			if (importOptions.IsFieldNameShown)
			{
				string[] columnNames = dataTable.Columns;
				row = cells.Rows.chos(firstRow, false, false, false);
				for (int k = 0; k < columnIndexes.Length; k++)
				{
					cell = row.chnw(firstColumn + k, false, true);
					if (importOptions.ExportCaptionAsFieldName && importOptions.cfrb != null)
					{
						cell.PutValue(importOptions.cfrb[columnIndexes[k]]);
					}
					else
					{
						cell.PutValue(columnNames[columnIndexes[k]]);
					}
				}
				firstRow++;
				importedCount = 1;
			}
			int rowIndex = firstRow;
			// LocateIndex returns a negative value when no row is stored at rowIndex, and -value -
			// 1 turns it into the position of the next stored row (-4 gives 3). A position beyond
			// FindBoundary(-1, true) becomes -1, meaning no stored row follows.
			int startPosition = cells.cbnh().LocateIndex(rowIndex);
			if (startPosition < 0)
			{
				startPosition = -startPosition - 1;
				if (startPosition > cells.cbnh().FindBoundary(-1, true))
				{
					startPosition = -1;
				}
			}
			int position = startPosition;
			TreeNode node = startPosition > -1 ? cells.cbnh().ong(startPosition, true) : null;
			while (dataTable.Next())
			{
				if (totalRows != -1)
				{
					if (importedCount >= totalRows)
					{
						break;
					}
				}
				else if (rowIndex > 1048575)
				{
					break;
				}
				importedCount++;
				bool isNewRow;
				// When the next stored row sits exactly at rowIndex, it is reused and position
				// advances to the following stored row. Otherwise a fresh row is created in
				// newRows.
				if (position > -1 && node.GetDepth() == rowIndex)
				{
					replacedCount += node.onh();
					row = new Aspose.Cells.Row(cells, newRows, newRows.choo.ong(newRows.choo.ong(-1, node, 2), true), false);
					isNewRow = false;
					position = cells.cbnh().FindBoundary(position, false);
					if (position > -1)
					{
						node = cells.cbnh().ong(position, true);
					}
				}
				else
				{
					row = newRows.chos(rowIndex, totalColumns);
					isNewRow = true;
				}
				// New rows get cells only for non-empty or defaulted values. Reused rows visit
				// every column, passing true to the lookup when the value is empty and has no
				// default. SetImportedCellValue returns at once for a null cell.
				if (isNewRow)
				{
					for (int k = 0; k < totalColumns; k++)
					{
						value = dataTable[columnIndexes[k]];
						isEmpty = IsEmptyValue(value);
						defaultValue = importOptions.cfrl(k);
						if (!isEmpty || defaultValue != null)
						{
							cell = row.chnx(firstColumn + k);
							SetImportedCellValue(cell, value, isEmpty, defaultValue, importOptions, k, dateStyleCache, htmlEntries, parseOptions);
						}
					}
				}
				else
				{
					for (int k = 0; k < totalColumns; k++)
					{
						value = dataTable[columnIndexes[k]];
						isEmpty = IsEmptyValue(value);
						defaultValue = importOptions.cfrl(k);
						cell = row.chnw(firstColumn + k, isEmpty && defaultValue == null, false);
						SetImportedCellValue(cell, value, isEmpty, defaultValue, importOptions, k, dateStyleCache, htmlEntries, parseOptions);
					}
				}
				rowIndex++;
			}
			// Here the changed block is reported as a cell area running from firstRow, which is
			// already past any header, to rowIndex.
			if (cells.cbmq.cizr().cirt.ciuu.EnableCalculationChain && cells.cbmg.beez != null)
			{
				int maxIndex = columnIndexes[0];
				for (int k = columnIndexes.Length - 1; k > 0; k--)
				{
					if (maxIndex < columnIndexes[k])
					{
						maxIndex = columnIndexes[k];
					}
				}
				cells.cbmg.beez.bbmp(Aspose.Cells.CellArea.CreateCellArea(firstRow, firstColumn, rowIndex, maxIndex), (BitFlagSet)null);
			}
			if (newRows.Count > 0)
			{
				// Splices newRows into cells.Rows over the range from startPosition to the
				// boundary after the last reused row.
				cells.Rows.chos(startPosition, cells.cbnh().FindBoundary(position, true), replacedCount, newRows);
			}
		}
		// Each collected HTML entry is added to cbmq.ciyd under its key, once, after all cells are
		// written.
		if (htmlEntries != null)
		{
			foreach (string key in htmlEntries.Keys)
			{
				string text = (string)htmlEntries[key];
				cells.cbmq.ciyd.Add(key, 1, 1, text);
			}
		}
		// The count includes the header row when it is shown: 5 data rows with field names return
		// 6.
		return importedCount;
	}

	/// <summary>
	/// Null and DBNull count as empty, and so does any value whose TypeCode is Empty. Everything
	/// else is a value, including empty strings and zero.
	/// </summary>
	internal static bool IsEmptyValue(object value)
	{
		if (value == null)
		{
			return true;
		}
		System.TypeCode typeCode = System.Type.GetTypeCode(value.GetType());
		if (typeCode == System.TypeCode.Empty || typeCode == System.TypeCode.DBNull)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Stores one imported value and then applies at most one formatting rule. The rules are
	/// checked in this order: the column's cfre style, its NumberFormats string, then date
	/// handling. An empty value is replaced by defaultValue, which may itself be null.
	/// </summary>
	internal static void SetImportedCellValue(Aspose.Cells.Cell cell, object value, bool isEmpty, object defaultValue, Aspose.Cells.ImportTableOptions options, int columnIndex, System.Collections.Hashtable dateStyleCache, System.Collections.Hashtable htmlEntries, Aspose.Cells.FormulaParseOptions parseOptions)
	{
		if (cell == null)
		{
			return;
		}
		if (isEmpty)
		{
			cell.PutValue(defaultValue);
		}
		else
		{
			string text = value as string;
			bool putValue = true;
			// Strings flagged in IsFormulas are tried as formulas first. If SetFormula leaves the
			// cell without a formula, the text is stored as a value below.
			if (text != null && options.IsFormulas != null && columnIndex < options.IsFormulas.Length && options.IsFormulas[columnIndex])
			{
				cell.SetFormula(text, parseOptions);
				if (cell.IsFormula)
				{
					putValue = false;
				}
			}
			if (putValue)
			{
				// With ConvertNumericData, strings may become numbers, and HTML parsing applies
				// only to those still strings after conversion. Without it, IsHtmlString sends
				// every string to the HTML handling.
				if (options.ConvertNumericData)
				{
					if (text != null)
					{
						cell.PutValue(text, true);
						if (cell.Type == Aspose.Cells.CellValueType.IsString && options.IsHtmlString)
						{
							eve.auek(cell, text, htmlEntries);
						}
					}
					else
					{
						cell.PutValue(value);
					}
				}
				else if (text != null && options.IsHtmlString)
				{
					eve.auek(cell, text, htmlEntries);
				}
				else
				{
					cell.PutValue(value);
				}
			}
		}
		// Each formatting branch returns, so a column with a cfre style never gets its
		// NumberFormats string or any date format.
		if (options.cfre != null && columnIndex < options.cfre.Length && options.cfre[columnIndex] != null)
		{
			Aspose.Cells.Style style = cell.cbkm();
			StyleTransfer.CopyModifiedStyle(options.cfre[columnIndex], style, false, null, 0, 0);
			cell.cbjy(style);
			return;
		}
		if (options.NumberFormats != null && columnIndex < options.NumberFormats.Length && !string.IsNullOrEmpty(options.NumberFormats[columnIndex]))
		{
			Aspose.Cells.Style style = cell.cbkm();
			style.chyr(options.NumberFormats[columnIndex]);
			cell.cbjy(style);
			return;
		}
		// Date values use DateFormat when it is set. Otherwise a cell whose style has neither a
		// nonzero Number nor a custom format string gets Number 14, and cells that are already
		// formatted keep their format.
		if (DateTimeHelper.IsDateValue(value))
		{
			if (!string.IsNullOrEmpty(options.DateFormat))
			{
				Aspose.Cells.Style style = cell.cbkm();
				style.chyr(options.DateFormat);
				cell.cbjy(style);
				return;
			}
			int styleIndex = cell.cbko();
			bool hasNumberFormat = false;
			// The result of the style lookup is cached by style index in dateStyleCache for the
			// whole import.
			if (dateStyleCache[styleIndex] != null)
			{
				hasNumberFormat = (bool)dateStyleCache[styleIndex];
			}
			else
			{
				Aspose.Cells.Style existing = cell.cbjv.cbnq().cjfi().yan(styleIndex);
				hasNumberFormat = existing.Number != 0 || !string.IsNullOrEmpty(existing.chzf());
				dateStyleCache[styleIndex] = hasNumberFormat;
			}
			if (!hasNumberFormat)
			{
				Aspose.Cells.Style style = cell.cbkm();
				style.Number = 14;
				cell.cbjy(style);
			}
		}
	}

	/// <summary>
	/// Copies a cell block into options.DataTable when one is given, keeping its columns and types
	/// as they are, or else into a new table. With IsVertical, sheet columns become table columns
	/// and sheet rows become DataRows; otherwise each sheet row becomes a table column. Zero rows
	/// or columns throw InvalidData.
	/// </summary>
	internal static System.Data.DataTable ExportToDataTable(Aspose.Cells.Cells cells, int firstRow, int firstColumn, int totalRows, int totalColumns, Aspose.Cells.ExportTableOptions options)
	{
		if (totalRows == 0 || totalColumns == 0)
		{
			throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301354938));
		}
		System.Data.DataTable table = options.DataTable;
		if (table == null)
		{
			table = new System.Data.DataTable();
		}
		if (options.IsVertical)
		{
			Aspose.Cells.Row row = null;
			// When Indexes are given, they replace the column range without being range-checked
			// here, and totalColumns is lowered to their count if it is larger.
			int[] columns = options.Indexes;
			if (columns == null)
			{
				SheetHelpers.ValidateRange(firstRow, firstColumn, firstRow + totalRows - 1, firstColumn + totalColumns - 1);
				columns = new int[totalColumns];
				for (int k = 0; k < totalColumns; k++)
				{
					columns[k] = firstColumn + k;
				}
			}
			else if (totalColumns > columns.Length)
			{
				totalColumns = columns.Length;
			}
			// Hidden columns are marked -1, counted off, and then compacted out: columns {2,3,4}
			// with column 3 hidden become {2,4}, and totalColumns becomes 2.
			if (options.PlotVisibleColumns)
			{
				for (int k = 0; k < columns.Length; k++)
				{
					if (cells.IsColumnHidden(columns[k]))
					{
						columns[k] = -1;
						totalColumns--;
					}
				}
				if (totalColumns != columns.Length)
				{
					int[] visible = new int[totalColumns];
					int visibleCount = 0;
					for (int k = 0; k < columns.Length; k++)
					{
						if (columns[k] != -1)
						{
							visible[visibleCount] = columns[k];
							visibleCount++;
						}
					}
					columns = visible;
				}
			}
			if (options.DataTable == null)
			{
				for (int k = 0; k < totalColumns; k++)
				{
					table.Columns.Add();
				}
			}
			// The first row supplies the column names and is then excluded from the data by moving
			// firstRow down and reducing totalRows by one.
			if (options.ExportColumnName)
			{
				row = cells.Rows.chos(firstRow, true, false, false);
				if (row != null)
				{
					System.Collections.Hashtable usedNames = null;
					// The first pass records, for each name, the first column index that uses it,
					// with a blank header falling back to the existing DataColumn name. With
					// RenameStrategy.Exception no map is built, and names are used as they are.
					if (options.RenameStrategy != Aspose.Cells.RenameStrategy.Exception)
					{
						usedNames = new System.Collections.Hashtable();
						for (int k = 0; k < totalColumns; k++)
						{
							System.Data.DataColumn column = table.Columns[k];
							Aspose.Cells.Cell header = row.GetCellOrNull(columns[k]);
							string name = null;
							if (header == null || header.StringValue == string.Empty)
							{
								name = column.ColumnName;
							}
							else
							{
								name = header.StringValue;
							}
							if (usedNames[name] == null)
							{
								usedNames[name] = k;
							}
						}
					}
					for (int k = 0; k < totalColumns; k++)
					{
						System.Data.DataColumn column = table.Columns[k];
						Aspose.Cells.Cell header = row.GetCellOrNull(columns[k]);
						string name = null;
						if (header == null || header.StringValue == string.Empty)
						{
							if (options.RenameStrategy == Aspose.Cells.RenameStrategy.Exception)
							{
								continue;
							}
							name = column.ColumnName;
						}
						else
						{
							name = header.StringValue;
						}
						// The column that claimed a name first keeps it, and later duplicates get
						// a suffix.
						column.ColumnName = GetUniqueColumnName(usedNames, k, name, options.RenameStrategy);
					}
				}
				firstRow++;
				totalRows--;
			}
			// When the header was the only row, the table is returned with columns and no rows.
			if (totalRows <= 0)
			{
				return table;
			}
			row = cells.Rows.chos(firstRow, true, false, false);
			if (options.DataTable == null)
			{
				if (row == null || options.ExportAsString || options.ExportAsHtmlString)
				{
					for (int k = 0; k < totalColumns; k++)
					{
						table.Columns[k].DataType = typeof(string);
					}
				}
				else
				{
					int stringCount = 0;
					System.Type stringType = typeof(string);
					bool[] typeFixed = new bool[totalColumns];
					for (int k = 0; k < totalColumns; k++)
					{
						Aspose.Cells.Cell cell = row.GetCellOrNull(columns[k]);
						// A present cell with cbkb() false fixes the type via GetColumnType.
						// Otherwise, without AllowDBNull the column is fixed to string. With
						// AllowDBNull, a date-styled cell sets DateTime but leaves the column
						// unfixed, so later rows can still choose its type.
						if (cell != null && !cell.cbkb())
						{
							table.Columns[k].DataType = GetColumnType(cell);
							if (table.Columns[k].DataType == stringType)
							{
								stringCount++;
							}
							typeFixed[k] = true;
						}
						else if (!options.AllowDBNull)
						{
							stringCount++;
							table.Columns[k].DataType = typeof(string);
							typeFixed[k] = true;
						}
						else if (cell != null && cell.cbkn().IsDateTime)
						{
							table.Columns[k].DataType = typeof(System.DateTime);
						}
					}
					// The remaining rows are scanned, skipping hidden ones under PlotVisibleRows,
					// and columns already typed string are skipped. An unfixed column takes the
					// first type seen. A fixed DateTime column that meets a number becomes double,
					// and a double column accepts dates. Any other conflict turns the column to
					// string.
					if (options.CheckMixedValueType && stringCount != totalColumns)
					{
						for (int rowIndex = firstRow + 1; rowIndex < firstRow + totalRows; rowIndex++)
						{
							stringCount = 0;
							row = cells.Rows.chos(rowIndex, true, false, false);
							if (row != null)
							{
								if (!row.IsHidden || !options.PlotVisibleRows)
								{
									for (int k = 0; k < totalColumns; k++)
									{
										if (!typeFixed[k] || !(table.Columns[k].DataType == stringType))
										{
											Aspose.Cells.Cell cell = row.GetCellOrNull(columns[k]);
											if (cell != null && !cell.cbkb())
											{
												System.Type cellType = GetColumnType(cell);
												if (cellType == stringType || !typeFixed[k])
												{
													table.Columns[k].DataType = cellType;
													if (cellType == stringType)
													{
														stringCount++;
													}
													typeFixed[k] = true;
												}
												else
												{
													bool mixed = false;
													if (cellType != table.Columns[k].DataType)
													{
														if (table.Columns[k].DataType == typeof(System.DateTime))
														{
															if (cellType == typeof(double))
															{
																table.Columns[k].DataType = cellType;
															}
															else
															{
																mixed = true;
															}
														}
														else if (table.Columns[k].DataType == typeof(double))
														{
															if (!(cellType == typeof(System.DateTime)))
															{
																mixed = true;
															}
														}
														else
														{
															mixed = true;
														}
													}
													if (mixed)
													{
														table.Columns[k].DataType = stringType;
														stringCount++;
													}
												}
											}
										}
									}
									// stringCount is reset for each row and counts only the
									// columns turned to string in that row; the scan stops once it
									// reaches totalColumns.
									if (stringCount == totalColumns)
									{
										break;
									}
								}
							}
						}
					}
				}
			}
			// A single CellValue is reused for every exported cell.
			Aspose.Cells.CellValue cellValue = new Aspose.Cells.CellValue();
			for (int rowIndex = firstRow; rowIndex < firstRow + totalRows; rowIndex++)
			{
				row = cells.Rows.chos(rowIndex, true, false, false);
				// A missing row still yields an empty DataRow, while a hidden row is skipped only
				// when PlotVisibleRows is set.
				if (row == null || !row.IsHidden || !options.PlotVisibleRows)
				{
					System.Data.DataRow dataRow = table.NewRow();
					table.Rows.Add(dataRow);
					if (row != null)
					{
						for (int k = 0; k < totalColumns; k++)
						{
							ExportCellValue(row.GetCellOrNull(columns[k]), rowIndex, columns[k], table, dataRow, k, options, cellValue, cells);
						}
					}
				}
			}
		}
		else
		{
			// Horizontal export: each sheet row listed in rows becomes a table column, and each
			// sheet column becomes a DataRow.
			int[] rows = options.Indexes;
			if (rows == null)
			{
				SheetHelpers.ValidateRange(firstRow, firstColumn, firstRow + totalRows - 1, firstColumn + totalColumns - 1);
				rows = new int[totalRows];
				for (int k = 0; k < totalRows; k++)
				{
					rows[k] = firstRow + k;
				}
			}
			if (options.DataTable == null)
			{
				for (int k = 0; k < totalRows; k++)
				{
					table.Columns.Add();
				}
			}
			// Names come from each row's cell at firstColumn, and that column is then dropped from
			// the data.
			if (options.ExportColumnName)
			{
				for (int k = 0; k < totalRows; k++)
				{
					System.Data.DataColumn column = table.Columns[k];
					Aspose.Cells.Cell header = cells.cbmz(rows[k], firstColumn, true);
					if (header != null)
					{
						column.ColumnName = header.StringValue;
					}
				}
				firstColumn++;
				totalColumns--;
			}
			if (totalColumns <= 0)
			{
				return table;
			}
			if (options.DataTable == null)
			{
				if (options.ExportAsString)
				{
					for (int k = 0; k < totalRows; k++)
					{
						table.Columns[k].DataType = typeof(string);
					}
				}
				else
				{
					// Types come from each row's first data cell, and a missing cell makes the
					// column string.
					for (int k = 0; k < totalRows; k++)
					{
						Aspose.Cells.Cell cell = cells.cbmz(rows[k], firstColumn, true);
						if (cell != null)
						{
							table.Columns[k].DataType = GetColumnType(cell);
						}
						else
						{
							table.Columns[k].DataType = typeof(string);
						}
					}
				}
			}
			Aspose.Cells.CellValue cellValue = new Aspose.Cells.CellValue();
			for (int columnIndex = firstColumn; columnIndex < firstColumn + totalColumns; columnIndex++)
			{
				// Hidden columns are skipped when PlotVisibleColumns is set.
				if (!options.PlotVisibleColumns || !cells.IsColumnHidden(columnIndex))
				{
					System.Data.DataRow dataRow = table.NewRow();
					table.Rows.Add(dataRow);
					for (int k = 0; k < totalRows; k++)
					{
						ExportCellValue(cells.cbmz(rows[k], columnIndex, true), rows[k], columnIndex, table, dataRow, k, options, cellValue, cells);
					}
				}
			}
		}
		return table;
	}

	/// <summary>
	/// Returns name unchanged for the column that used it first. Otherwise it appends the smallest
	/// suffix not yet in usedNames and records the result for columnIndex. Digit uses
	/// NumberFormatter.aped(suffix); other strategies use ColumnIndexToName(suffix - 1), so a
	/// duplicate Price becomes PriceA, then PriceB. The cast always finds its key because the first
	/// pass stored every name.
	/// </summary>
	private static string GetUniqueColumnName(System.Collections.Hashtable usedNames, int columnIndex, string name, Aspose.Cells.RenameStrategy strategy)
	{
		if (strategy == Aspose.Cells.RenameStrategy.Exception)
		{
			return name;
		}
		if ((int)usedNames[name] == columnIndex)
		{
			return name;
		}
		int suffix = 1;
		while (true)
		{
			string candidate = name;
			if (strategy == Aspose.Cells.RenameStrategy.Digit)
			{
				candidate += NumberFormatter.aped(suffix);
			}
			else
			{
				candidate += Aspose.Cells.CellsHelper.ColumnIndexToName(suffix - 1);
			}
			if (usedNames[candidate] == null)
			{
				usedNames[candidate] = columnIndex;
				return candidate;
			}
			suffix++;
		}
	}

	/// <summary>
	/// Maps a cell's value type to a DataColumn type. A null cell with a date style still maps to
	/// DateTime, while other null cells and unlisted types map to string.
	/// </summary>
	private static System.Type GetColumnType(Aspose.Cells.Cell cell)
	{
		Aspose.Cells.Style style = cell.cbkn();
		switch (cell.Type)
		{
			case Aspose.Cells.CellValueType.IsString:
				return typeof(string);
			case Aspose.Cells.CellValueType.IsBool:
				return typeof(bool);
			case Aspose.Cells.CellValueType.IsDateTime:
				return typeof(System.DateTime);
			case Aspose.Cells.CellValueType.IsNull:
				if (style.IsDateTime)
				{
					return typeof(System.DateTime);
				}
				return typeof(string);
			case Aspose.Cells.CellValueType.IsNumeric:
				return typeof(double);
			default:
				return typeof(string);
		}
	}

	/// <summary>
	/// Writes one cell into dataRow[index], converted to the column's type. When
	/// PreprocessExportedValue returns true, the value it leaves in cellValue is used; otherwise
	/// the cell's own formatted text or value is used. A value that does not fit the column type is
	/// skipped under SkipErrorValue, and otherwise throws InvalidData naming the cell.
	/// </summary>
	private static void ExportCellValue(Aspose.Cells.Cell cell, int rowIndex, int columnIndex, System.Data.DataTable table, System.Data.DataRow dataRow, int index, Aspose.Cells.ExportTableOptions options, Aspose.Cells.CellValue cellValue, Aspose.Cells.Cells cells)
	{
		bool preprocessed;
		// A missing cell is offered to PreprocessExportedValue as IsNull. Only if that call
		// returns true is a value written, through the switch below.
		if (cell == null)
		{
			cellValue.Type = Aspose.Cells.CellValueType.IsNull;
			if (!options.PreprocessExportedValue(rowIndex, columnIndex, cellValue))
			{
				return;
			}
			preprocessed = true;
		}
		else
		{
			// HTML export writes HtmlString directly and bypasses preprocessing.
			if (options.ExportAsHtmlString)
			{
				dataRow[index] = cell.HtmlString;
				return;
			}
			// A preprocessed value is written with ToString unless cblz reports IsNull, in which
			// case the field is left unset. Without preprocessing, the cell's text under
			// FormatStrategy is written.
			if (options.ExportAsString)
			{
				cell.cbjy(cellValue);
				if (options.PreprocessExportedValue(rowIndex, columnIndex, cellValue))
				{
					if (cellValue.cblz != Aspose.Cells.CellValueType.IsNull)
					{
						dataRow[index] = cellValue.Value.ToString();
					}
				}
				else
				{
					dataRow[index] = cell.GetStringValue(options.FormatStrategy);
				}
				return;
			}
			cell.cbjy(cellValue);
			preprocessed = options.PreprocessExportedValue(rowIndex, columnIndex, cellValue);
		}
		switch (cellValue.Type)
		{
			case Aspose.Cells.CellValueType.IsDateTime:
				{
					System.Type dataType = table.Columns[index].DataType;
					if (dataType == typeof(System.DateTime))
					{
						dataRow[index] = (System.DateTime)cellValue.Value;
						return;
					}
					if (dataType == typeof(string))
					{
						dataRow[index] = preprocessed ? cellValue.Value.ToString() : cell.GetStringValue(options.FormatStrategy);
						return;
					}
					if (dataType == typeof(double))
					{
						// A DateTime going into a double column is stored as serial days,
						// following the workbook's Date1904 setting.
						dataRow[index] = OleDateConverter.ToSerialDays((System.DateTime)cellValue.Value, cells.cbmq.cizr().cirt.Date1904);
						return;
					}
					if (options.SkipErrorValue)
					{
						return;
					}
					throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301243463) + Aspose.Cells.CellsHelper.CellIndexToName(rowIndex, columnIndex) + StringTable.xjd(-301243484));
				}
			case Aspose.Cells.CellValueType.IsNumeric:
				{
					System.Type dataType = table.Columns[index].DataType;
					if (dataType == typeof(double))
					{
						dataRow[index] = (double)cellValue.Value;
						return;
					}
					if (dataType == typeof(decimal))
					{
						dataRow[index] = (double)cellValue.Value;
						return;
					}
					if (dataType == typeof(int))
					{
						// The double is truncated toward zero: 3.9 becomes 3 and -3.9 becomes -3.
						dataRow[index] = (int)(double)cellValue.Value;
						return;
					}
					if (dataType == typeof(string))
					{
						dataRow[index] = preprocessed ? cellValue.Value.ToString() : cell.GetStringValue(options.FormatStrategy);
						return;
					}
					if (dataType == typeof(System.DateTime))
					{
						// A number going into a DateTime column is read as a serial date under the
						// same Date1904 setting.
						dataRow[index] = OleDateConverter.FromOADateValue((double)cellValue.Value, cells.cbmq.cizr().cirt.Date1904);
						return;
					}
					if (options.SkipErrorValue)
					{
						return;
					}
					throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301243463) + Aspose.Cells.CellsHelper.CellIndexToName(rowIndex, columnIndex) + StringTable.xjd(-301243395));
				}
			case Aspose.Cells.CellValueType.IsString:
				{
					string text = preprocessed ? (string)cellValue.Value : cell.GetStringValue(options.FormatStrategy);
					// An empty string leaves the field unset, so a new DataRow keeps DBNull there
					// whatever the column type.
					if (string.IsNullOrEmpty(text))
					{
						return;
					}
					if (table.Columns[index].DataType == typeof(string))
					{
						dataRow[index] = text;
						return;
					}
					if (options.SkipErrorValue)
					{
						return;
					}
					throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301243463) + Aspose.Cells.CellsHelper.CellIndexToName(rowIndex, columnIndex) + StringTable.xjd(-301243433));
				}
			case Aspose.Cells.CellValueType.IsBool:
				{
					System.Type dataType = table.Columns[index].DataType;
					if (dataType == typeof(bool))
					{
						dataRow[index] = (bool)cellValue.Value;
						return;
					}
					if (dataType == typeof(string))
					{
						dataRow[index] = preprocessed ? ((bool)cellValue.Value ? StringTable.xjd(-301351961) : StringTable.xjd(-301351972)) : cell.GetStringValue(options.FormatStrategy);
						return;
					}
					if (options.SkipErrorValue)
					{
						return;
					}
					throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301243463) + Aspose.Cells.CellsHelper.CellIndexToName(rowIndex, columnIndex) + StringTable.xjd(-301243606));
				}
			case Aspose.Cells.CellValueType.IsError:
				{
					// Error values fit only string columns, where their text is written.
					if (table.Columns[index].DataType == typeof(string))
					{
						dataRow[index] = (string)cellValue.Value;
						return;
					}
					if (options.SkipErrorValue)
					{
						return;
					}
					throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.xjd(-301243463) + Aspose.Cells.CellsHelper.CellIndexToName(rowIndex, columnIndex) + StringTable.xjd(-301243636));
				}
		}
	}

	/// <summary>
	/// Builds a List&lt;T&gt; from the rows after header row e up to row i, over columns g to o.
	/// Header texts are matched to T's public properties by name, ignoring case, and the first
	/// match wins; unmatched columns are ignored. T needs a public parameterless constructor, and
	/// PropertyInfo.SetValue throws when cell.Value does not fit the property type.
	/// </summary>
	[UsageTag]
	public static System.Collections.Generic.List<T> ExportToDataTable<T>(Aspose.Cells.Cells c, int e, int g, int i, int o, Aspose.Cells.ExportTableOptions v)
	{
		System.Type typeFromHandle = typeof(T);
		System.Reflection.PropertyInfo[] properties = typeFromHandle.GetProperties();
		System.Reflection.PropertyInfo[] array = new System.Reflection.PropertyInfo[o - g + 1];
		Aspose.Cells.Row row = c.Rows[e];
		for (int j = g; j <= o; j++)
		{
			string text = row[j].StringValue;
			for (int k = 0; k < properties.Length; k++)
			{
				if (properties[k].Name.Equals(text, System.StringComparison.OrdinalIgnoreCase))
				{
					array[j - g] = properties[k];
					break;
				}
			}
		}
		System.Collections.Generic.List<T> list = new System.Collections.Generic.List<T>();
		// The loop stops at the first row whose Index is above i, relying on rows arriving in
		// index order. Each stored row in range yields one item, even when it has no matching
		// cells.
		foreach (Aspose.Cells.Row row2 in c.Rows)
		{
			if (row2.Index > e)
			{
				if (row2.Index > i)
				{
					break;
				}
				object tExpected = System.Activator.CreateInstance(typeFromHandle);
				list.Add((T)((object)tExpected));
				System.Collections.IEnumerator enumerator2 = row2.GetEnumerator();
				while (enumerator2.MoveNext())
				{
					Aspose.Cells.Cell cell = (Aspose.Cells.Cell)enumerator2.Current;
					// Cells before g are skipped, and the first cell past o ends the row.
					if (cell.Column >= g)
					{
						if (cell.Column > o)
						{
							break;
						}
						if (array[cell.Column - g] != null)
						{
							array[cell.Column - g].SetValue(tExpected, cell.Value, null);
						}
					}
				}
			}
		}
		return list;
	}
}
