/*
 * Turns worksheet cells into a SQL script written to the stream passed to Close. Close picks the
 * sheets and settles one cell range for all of them. It names columns from an optional header row
 * and infers numeric or string types from the data. It then writes an optional table definition
 * and one kind of statement, insert, update or delete, sheet by sheet. The bounds, column names,
 * column types, writer and id counter are fields that Close sets before the row writers read them,
 * and nextId keeps counting across sheets. If no selected sheet has data, nothing is written.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Saving;

internal sealed class SqlScriptExporter : IStreamFinalizer, IDisposable, ICountable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlagAttribute]
	private readonly Workbook workbook;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly SqlScriptSaveOptions options;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly int idColumnCount;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string tableName;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string[] columnNames;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private CellValueType[] columnTypes;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int nextId;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int startRow;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int startColumn;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int endRow;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int endColumn;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly char[] invalidHeaderChars = new char[3] { ':', '.', '@' };

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private StreamWriter writer;

	internal SqlScriptExporter(Workbook workbook, SaveOptions saveOptions)
	{
		this.workbook = workbook;
		options = GetSqlOptions(saveOptions);
		// A non-empty chqc adds an id column at slot 0 of the name and type arrays, so every data
		// column's slot is shifted by idColumnCount; nextId starts at chqd and grows by one for
		// each row that uses an id.
		idColumnCount = (!string.IsNullOrEmpty(options.chqc) ? 1 : 0);
		nextId = options.chqd;
	}

	/// <summary>
	/// Accepts any save options; when they are not already SQL script options, a new
	/// SqlScriptSaveOptions is created and cdfm is called on it with the given options.
	/// </summary>
	private global::Aspose.Cells.Saving.SqlScriptSaveOptions GetSqlOptions(SaveOptions saveOptions)
	{
		if (!(saveOptions is global::Aspose.Cells.Saving.SqlScriptSaveOptions result))
		{
			result = new global::Aspose.Cells.Saving.SqlScriptSaveOptions();
			result.cdfm(saveOptions);
		}
		return result;
	}

	public void Finish()
	{
	}

	/// <summary>
	/// Holds nothing to release; Close only flushes the StreamWriter and never disposes it, so the
	/// caller's stream stays open.
	/// </summary>
	public void Dispose()
	{
	}

	public int Count()
	{
		return 16777746;
	}

	public void Close(Stream stream)
	{
		// With no SheetIndexes configured, every worksheet is exported in workbook order; sheet
		// below holds a position in this array, not a worksheet index.
		int[] sheetIndexes = options.SheetIndexes;
		int sheet;
		if (sheetIndexes == null)
		{
			sheetIndexes = new int[workbook.Worksheets.Count];
			int i;
			for (i = 0; i < sheetIndexes.Length; i++)
			{
				sheetIndexes[i] = i;
			}
		}
		sheet = -1;
		fcn enumerator = null;
		// When ExportArea.cblp() is true, one range covering the used data of all selected sheets
		// is built, so every sheet is read with the same bounds and column layout; otherwise
		// ExportArea is used as given.
		if (options.ExportArea.cblp())
		{
			int sheetPos = 0;
			// Sheets whose MinDataRow is below zero hold no data and are skipped. Example: rows 2
			// to 10, columns 0 to 3 on one sheet and rows 0 to 5, columns 1 to 6 on another give
			// rows 0 to 10, columns 0 to 6, with sheet at the first of them.
			while (sheetPos < sheetIndexes.Length)
			{
				global::Aspose.Cells.Cells cells = workbook.Worksheets[sheetIndexes[sheetPos]].Cells;
				int bound = cells.MinDataRow;
				if (bound >= 0)
				{
					if (sheet < 0)
					{
						sheet = sheetPos;
						startRow = bound;
						startColumn = cells.MinDataColumn;
						endRow = cells.MaxDataRow;
						endColumn = cells.MaxDataColumn;
					}
					else
					{
						if (startRow > bound)
						{
							startRow = bound;
						}
						bound = cells.MinDataColumn;
						if (startColumn > bound)
						{
							startColumn = bound;
						}
						bound = cells.MaxDataRow;
						if (endRow < bound)
						{
							endRow = bound;
						}
						bound = cells.MaxDataColumn;
						if (endColumn < bound)
						{
							endColumn = bound;
						}
					}
				}
				sheetPos++;
			}
			// No selected sheet has data, so the stream is left untouched.
			if (sheet == -1)
			{
				return;
			}
			// Reads the first data sheet inside the shared range; the first syd() call moves onto
			// the first cell, which the header and type passes then consume.
			enumerator = new fcn(workbook.Worksheets[sheetIndexes[sheet]].Cells, startRow, (short)startColumn, endRow, (short)endColumn, true, 7);
			enumerator.syd();
		}
		else
		{
			// Searches for the first selected sheet with a cell inside ExportArea for which bwag()
			// is false; that cell stays current on the enumerator, and if no sheet has one,
			// nothing is written.
			bool found = false;
			sheet = 0;
			while (sheet < sheetIndexes.Length)
			{
				enumerator = new fcn(workbook.Worksheets[sheetIndexes[sheet]].Cells, options.ExportArea, true, 7);
				while (enumerator.syd())
				{
					if (!enumerator.pvx().bwag())
					{
						found = true;
						break;
					}
				}
				if (found)
				{
					break;
				}
				sheet++;
			}
			if (!found)
			{
				return;
			}
			startRow = options.ExportArea.StartRow;
			startColumn = options.ExportArea.StartColumn;
			endRow = options.ExportArea.EndRow;
			endColumn = options.ExportArea.EndColumn;
		}
		// A non-empty chqb selects TableName; otherwise the name is derived from the first data
		// sheet's name by GetTableName.
		tableName = ((!string.IsNullOrEmpty(options.chqb)) ? options.TableName : GetTableName(workbook.Worksheets[sheetIndexes[sheet]].Name));
		// One slot per exported column plus the optional id slot. Example: columns 2 to 5 with an
		// id give 5 - 2 + 1 + 1 = 5 slots, with the id at 0 and column 2 at slot 1.
		columnNames = new string[endColumn - startColumn + 1 + idColumnCount];
		if (idColumnCount != 0)
		{
			columnNames[0] = options.IdName;
		}
		columnTypes = null;
		int column = startColumn;
		bool hasHeader = false;
		// Only when HasHeaderRow is set and chqp is not. The header is the row the enumerator is
		// on, and column tracks the next unnamed spreadsheet column. Cells whose bwad is zero are
		// passed over; text cells and formulas whose cached result kind is axfq give names; any
		// other cell kind, or text containing ':', '.' or '@', abandons the whole header.
		if (options.HasHeaderRow && !options.chqp)
		{
			hasHeader = true;
			int headerRow = enumerator.pvv();
			while (enumerator.pvv() == headerRow)
			{
				CellRecord4 headerCell = enumerator.pvx();
				if (headerCell.bwad != 0)
				{
					string text = null;
					if (headerCell.bwad == ValueKind5.axfq)
					{
						text = ((CellText)headerCell.bwae).Text;
					}
					else if (headerCell.bwad == ValueKind5.axhn)
					{
						FormulaCell formulaCell = (FormulaCell)headerCell.bwae;
						if (formulaCell.avcz != ValueKind5.axfq)
						{
							hasHeader = false;
							break;
						}
						text = (string)formulaCell.avda;
					}
					else
					{
						hasHeader = false;
						break;
					}
					// Empty text does not advance column, so that column is named later by a gap
					// fill or the final loop.
					if (text.Length > 0)
					{
						if (text.IndexOfAny(invalidHeaderChars) != -1)
						{
							hasHeader = false;
							break;
						}
						// Columns skipped between header cells get generated names built from a
						// fixed prefix and the 1-based position within the range.
						if (headerCell.bwab > column)
						{
							while (column < headerCell.bwab)
							{
								columnNames[column - startColumn + idColumnCount] = StringTable.xjd(-300949038) + NumberFormatter.aped(column - startColumn + 1);
								column++;
							}
						}
						columnNames[headerCell.bwab - startColumn + idColumnCount] = GetColumnName(text, headerCell.bwab - startColumn + 1);
						column++;
					}
				}
				// When the header row was the last on this sheet, data is sought on the following
				// sheets within the shared range; if none has a cell, enumerator becomes null,
				// meaning there are no data rows at all.
				if (!enumerator.syd())
				{
					int nextSheet = sheet + 1;
					while (nextSheet < sheetIndexes.Length)
					{
						enumerator = new fcn(workbook.Worksheets[sheetIndexes[nextSheet]].Cells, startRow, (short)startColumn, endRow, (short)endColumn, true, 7);
						if (enumerator.syd())
						{
							break;
						}
						nextSheet++;
					}
					if (nextSheet != sheetIndexes.Length)
					{
						break;
					}
					enumerator = null;
					break;
				}
			}
			// A rejected header discards any names taken from it, and the loop below regenerates
			// every name; with hasHeader false the row writers also export that row as data.
			if (!hasHeader)
			{
				column = startColumn;
			}
		}
		// Names every column still unnamed, from column through endColumn.
		while (column <= endColumn)
		{
			columnNames[column - startColumn + idColumnCount] = StringTable.xjd(-300949038) + NumberFormatter.aped(column - startColumn + 1);
			column++;
		}
		// Every data column starts as string and the id column as numeric; inference below can
		// turn data columns numeric and then back to string.
		columnTypes = new CellValueType[columnNames.Length];
		if (idColumnCount != 0)
		{
			columnTypes[0] = CellValueType.IsNumeric;
		}
		for (int i = idColumnCount; i < columnNames.Length; i++)
		{
			columnTypes[i] = CellValueType.IsString;
		}
		// No data rows follow the header: only the table definition is written, if enabled, and
		// with CreateTable off the stream is left untouched.
		if (enumerator == null)
		{
			if (options.CreateTable)
			{
				writer = new StreamWriter(stream, Encoding.UTF8);
				WriteCreateTable();
				writer.Flush();
			}
			return;
		}
		// Type inference. A column becomes numeric when its cell in the first data row passes
		// bwam() and is not formatted as a date. With chqk set, the rest of the range and then the
		// later sheets are scanned, and any non-numeric or date cell turns its column back to
		// string; scanning stops once numericCount reaches zero. Without chqk only the first row
		// decides.
		if (!options.ExportAsString)
		{
			global::Aspose.Cells.Cells firstCells = workbook.Worksheets[sheetIndexes[sheet]].Cells;
			CellRecord4 record = enumerator.pvx();
			int firstRow = enumerator.pvv();
			bool inFirstRow = true;
			int numericCount = 0;
			while (true)
			{
				if (inFirstRow)
				{
					if (enumerator.pvv() == firstRow)
					{
						if (record.bwam() && !Cell.cbjy(firstCells, enumerator.acnw(), record).IsDateTime)
						{
							columnTypes[record.bwab - startColumn + idColumnCount] = CellValueType.IsNumeric;
							numericCount++;
						}
						if (!enumerator.syd())
						{
							break;
						}
						record = enumerator.pvx();
						continue;
					}
					// Reaching here means the enumerator has left the first row; without chqk, or
					// with no numeric column, later rows are not inspected.
					if (!options.chqk || numericCount == 0)
					{
						break;
					}
					inFirstRow = false;
				}
				// Columns already string are not checked again, so each column is demoted and
				// counted down at most once.
				if (columnTypes[record.bwab - startColumn + idColumnCount] != CellValueType.IsString)
				{
					if (!record.bwam() || Cell.cbjy(firstCells, enumerator.acnw(), record).IsDateTime)
					{
						columnTypes[record.bwab - startColumn + idColumnCount] = CellValueType.IsString;
						numericCount--;
						if (numericCount == 0)
						{
							break;
						}
					}
				}
				if (!enumerator.syd())
				{
					break;
				}
				record = enumerator.pvx();
			}
			// Later sheets are read within the same bounds, and their first row is not skipped,
			// matching how the row writers treat those sheets.
			if (options.chqk && numericCount > 0)
			{
				int scanSheet = sheet + 1;
				while (scanSheet < sheetIndexes.Length)
				{
					enumerator = new fcn(workbook.Worksheets[sheetIndexes[scanSheet]].Cells, startRow, (short)startColumn, endRow, (short)endColumn, true, 7);
					while (enumerator.syd())
					{
						record = enumerator.pvx();
						if (columnTypes[record.bwab - startColumn + idColumnCount] != CellValueType.IsString && (!record.bwam() || Cell.cbjy(firstCells, enumerator.acnw(), record).IsDateTime))
						{
							columnTypes[record.bwab - startColumn + idColumnCount] = CellValueType.IsString;
							numericCount--;
							if (numericCount == 0)
							{
								break;
							}
						}
					}
					if (numericCount == 0)
					{
						break;
					}
					scanSheet++;
				}
			}
		}
		// UTF-8 writer shared by all the write helpers through the field; it is flushed at the
		// end.
		writer = new StreamWriter(stream, Encoding.UTF8);
		if (options.CreateTable)
		{
			WriteCreateTable();
		}
		string key = null;
		string key2 = null;
		// The statement text shared by every row is built once. For insert, key is the header with
		// the table name and full column list. For update, key is the part before the SET list and
		// key2 is the condition naming column PrimaryKey. For delete, key is the whole statement
		// up to the key value.
		switch (options.chqg)
		{
		case SqlScriptOperatorType.Insert:
		{
			StringBuilder insertBuilder = new StringBuilder(512);
			insertBuilder.Append(StringTable.xjd(-300949044));
			insertBuilder.Append(tableName);
			insertBuilder.Append(StringTable.xjd(-301274012));
			for (int i = 0; i < columnNames.Length; i++)
			{
				insertBuilder.Append(columnNames[i]);
				if (i != columnNames.Length - 1)
				{
					insertBuilder.Append(',');
				}
			}
			insertBuilder.Append(')');
			insertBuilder.Append(options.chqi);
			insertBuilder.Append(StringTable.xjd(-300949199));
			insertBuilder.Append(options.chqi);
			key = insertBuilder.ToString();
			break;
		}
		case SqlScriptOperatorType.Update:
		{
			StringBuilder updateBuilder = new StringBuilder(128);
			updateBuilder.Append(StringTable.xjd(-300949204));
			updateBuilder.Append(options.chqi);
			updateBuilder.Append(tableName);
			updateBuilder.Append(options.chqi);
			updateBuilder.Append(StringTable.xjd(-300949217));
			updateBuilder.Append(options.chqi);
			key = updateBuilder.ToString();
			updateBuilder.Length = 0;
			// When chqi is a space, the row writer strips the trailing separator and appends
			// nothing, so this leading space keeps the last value apart from the condition.
			if (options.chqi == ' ')
			{
				updateBuilder.Append(' ');
			}
			updateBuilder.Append(StringTable.xjd(-300949227));
			updateBuilder.Append(options.chqi);
			updateBuilder.Append(columnNames[options.PrimaryKey]);
			updateBuilder.Append(StringTable.xjd(-301137759));
			key2 = updateBuilder.ToString();
			break;
		}
		case SqlScriptOperatorType.Delete:
		{
			StringBuilder deleteBuilder = new StringBuilder(128);
			deleteBuilder.Append(StringTable.xjd(-300949247));
			deleteBuilder.Append(options.chqi);
			deleteBuilder.Append(tableName);
			deleteBuilder.Append(options.chqi);
			deleteBuilder.Append(StringTable.xjd(-300949227));
			deleteBuilder.Append(options.chqi);
			deleteBuilder.Append(columnNames[options.PrimaryKey]);
			deleteBuilder.Append(StringTable.xjd(-301137759));
			key = deleteBuilder.ToString();
			break;
		}
		}
		// The first data sheet skips its header row when one was accepted; the sheets after it are
		// written from startRow with no row skipped. Positions before sheet are not revisited,
		// since the search above found no data in them.
		switch (options.chqg)
		{
		case SqlScriptOperatorType.Insert:
			WriteInsertRows(workbook.Worksheets[sheetIndexes[sheet]], key, hasHeader);
			sheet++;
			if (sheet < sheetIndexes.Length)
			{
				for (; sheet < sheetIndexes.Length; sheet++)
				{
					WriteInsertRows(workbook.Worksheets[sheetIndexes[sheet]], key, false);
				}
			}
			break;
		case SqlScriptOperatorType.Update:
			WriteUpdateRows(workbook.Worksheets[sheetIndexes[sheet]], key, key2, hasHeader);
			sheet++;
			if (sheet < sheetIndexes.Length)
			{
				for (; sheet < sheetIndexes.Length; sheet++)
				{
					WriteUpdateRows(workbook.Worksheets[sheetIndexes[sheet]], key, key2, false);
				}
			}
			break;
		case SqlScriptOperatorType.Delete:
			WriteDeleteRows(workbook.Worksheets[sheetIndexes[sheet]], key, hasHeader);
			sheet++;
			if (sheet < sheetIndexes.Length)
			{
				for (; sheet < sheetIndexes.Length; sheet++)
				{
					WriteDeleteRows(workbook.Worksheets[sheetIndexes[sheet]], key, false);
				}
			}
			break;
		}
		writer.Flush();
	}

	/// <summary>
	/// Writes one multi-row insert for the sheet: the statement header before the first tuple, then
	/// tuples separated by a comma and a line break, then a closing ';'. Each tuple lists values in
	/// column order, and AppendMissingValues fills columns that have no cell so every tuple lines
	/// up with the column list.
	/// </summary>
	private void WriteInsertRows(global::Aspose.Cells.Worksheet worksheet, string statement, bool skipHeaderRow)
	{
		StringBuilder stringBuilder = new StringBuilder(1024);
		RowReader reader = new RowReader(worksheet, skipHeaderRow ? (startRow + 1) : startRow, startColumn, endRow, endColumn);
		global::Aspose.Cells.Cells cells = worksheet.Cells;
		bool first = true;
		while (true)
		{
			TreeNode row = reader.ucu();
			if (row == null)
			{
				break;
			}
			if (!first)
			{
				writer.WriteLine(',');
				if (options.AddBlankLineBetweenRows)
				{
					writer.WriteLine();
				}
			}
			stringBuilder.Append('(');
			int column = startColumn;
			while (true)
			{
				CellRecord4 record = reader.ucv();
				if (record == null)
				{
					break;
				}
				if (record.bwag())
				{
					continue;
				}
				// column equals startColumn only before the first written cell of a row, so the id
				// is emitted once per row, ahead of every data value.
				if (column == startColumn && idColumnCount != 0)
				{
					stringBuilder.Append(NumberFormatter.aped(nextId++));
					stringBuilder.Append(',');
				}
				// Example: range columns 1 to 3 and a first cell in column 2: column 1 gets a
				// missing value and column becomes 3. A later cell in column 3 just advances
				// column to 4, so the check after the loop fills nothing.
				if (column < record.bwab)
				{
					AppendMissingValues(stringBuilder, column, record.bwab);
					column = record.bwab + 1;
				}
				else
				{
					column++;
				}
				int index = record.bwab - startColumn + idColumnCount;
				// A number is written unquoted only when its column was inferred numeric and this
				// cell is numeric; anything else is written as its quoted text from Cell.cbjx.
				if (columnTypes[index] == CellValueType.IsNumeric && record.bwam())
				{
					stringBuilder.Append(NumberFormatter.apeg(record.bwal()));
				}
				else
				{
					AppendQuoted(stringBuilder, Cell.cbjx(cells, row, record));
				}
				stringBuilder.Append(',');
			}
			if (column <= endColumn)
			{
				AppendMissingValues(stringBuilder, column, endColumn + 1);
			}
			// Drops the comma after the last value; a non-space chqi is then added before the
			// closing parenthesis.
			stringBuilder.Length = stringBuilder.Length - 1;
			if (options.chqi != ' ')
			{
				stringBuilder.Append(options.chqi);
			}
			stringBuilder.Append(')');
			// Writing the header lazily puts it right before the first tuple, so a sheet with no
			// rows gets no header.
			if (first)
			{
				writer.WriteLine(statement);
				first = false;
			}
			writer.Write(stringBuilder.ToString());
			stringBuilder.Length = 0;
		}
		writer.Write(';');
	}

	/// <summary>
	/// Appends one placeholder per column in [fromColumn, toColumn), mapping each column to its
	/// slot and choosing the literal by that column's inferred type.
	/// </summary>
	private void AppendMissingValues(StringBuilder builder, int fromColumn, int toColumn)
	{
		while (fromColumn < toColumn)
		{
			if (columnTypes[fromColumn - startColumn + idColumnCount] != CellValueType.IsNumeric)
			{
				builder.Append(StringTable.xjd(-300949129));
			}
			else
			{
				builder.Append(StringTable.xjd(-301379948));
			}
			fromColumn++;
		}
	}

	/// <summary>
	/// Writes one update per row: statement, then an assignment for every column except key slot
	/// chqh, then whereClause, the key value and ';'. Each assignment ends with ',' and chqi, and
	/// the trim below removes that pair from the last one.
	/// </summary>
	private void WriteUpdateRows(global::Aspose.Cells.Worksheet worksheet, string statement, string whereClause, bool skipHeaderRow)
	{
		StringBuilder stringBuilder = new StringBuilder(1024);
		int column = startColumn;
		CellRecord4 keyCell = null;
		RowReader reader = new RowReader(worksheet, skipHeaderRow ? (startRow + 1) : startRow, startColumn, endRow, endColumn);
		global::Aspose.Cells.Cells cells = worksheet.Cells;
		while (true)
		{
			TreeNode row = reader.ucu();
			if (row == null)
			{
				break;
			}
			column = startColumn;
			keyCell = null;
			while (true)
			{
				CellRecord4 record = reader.ucv();
				if (record == null)
				{
					break;
				}
				if (record.bwag())
				{
					continue;
				}
				if (column == startColumn && idColumnCount != 0)
				{
					stringBuilder.Append(NumberFormatter.aped(nextId++));
					stringBuilder.Append(',');
				}
				if (column < record.bwab)
				{
					AppendMissingAssignments(stringBuilder, column, record.bwab);
					column = record.bwab + 1;
				}
				else
				{
					column++;
				}
				int index = record.bwab - startColumn + idColumnCount;
				// The key column's cell is kept for the condition rather than assigned.
				if (index == options.chqh)
				{
					keyCell = new CellRecord4(record);
					continue;
				}
				stringBuilder.Append(columnNames[index]);
				stringBuilder.Append(StringTable.xjd(-301137759));
				if (columnTypes[index] == CellValueType.IsNumeric && record.bwam())
				{
					stringBuilder.Append(NumberFormatter.apeg(record.bwal()));
				}
				else
				{
					AppendQuoted(stringBuilder, Cell.cbjx(cells, row, record));
				}
				stringBuilder.Append(',');
				stringBuilder.Append(options.chqi);
			}
			if (column <= endColumn)
			{
				AppendMissingAssignments(stringBuilder, column, endColumn + 1);
			}
			// A row that added nothing to the builder stops the loop for the rest of this sheet.
			if (stringBuilder.Length == 0)
			{
				break;
			}
			// Removes the final ',' and chqi pair.
			stringBuilder.Length -= 2;
			if (options.chqi != ' ')
			{
				stringBuilder.Append(options.chqi);
			}
			stringBuilder.Append(whereClause);
			// When the id column is the key, it is matched on the id used for that row's SET list.
			if (idColumnCount != 0 && options.chqh == 0)
			{
				stringBuilder.Append(NumberFormatter.aped(nextId - 1));
			}
			else if (keyCell == null)
			{
				if (columnTypes[options.chqh] != CellValueType.IsNumeric)
				{
					stringBuilder.Append(StringTable.xjd(-300949139));
				}
				else
				{
					stringBuilder.Append(StringTable.xjd(-300949159));
				}
			}
			else if (columnTypes[options.chqh] == CellValueType.IsNumeric && keyCell.bwam())
			{
				stringBuilder.Append(NumberFormatter.apeg(keyCell.bwal()));
			}
			else
			{
				AppendQuoted(stringBuilder, Cell.cbjx(cells, row, keyCell));
			}
			stringBuilder.Append(';');
			writer.Write(statement);
			writer.WriteLine(stringBuilder.ToString());
			stringBuilder.Length = 0;
			if (options.AddBlankLineBetweenRows)
			{
				writer.WriteLine();
			}
		}
	}

	/// <summary>
	/// With the id column as key, each row gets one delete using the next id from nextId; cell
	/// values are not read, and rows are only counted.
	/// </summary>
	private void WriteDeleteRows(global::Aspose.Cells.Worksheet worksheet, string statement, bool skipHeaderRow)
	{
		if (idColumnCount != 0 && options.chqh == 0)
		{
			RowReader idReader = new RowReader(worksheet, skipHeaderRow ? (startRow + 1) : startRow, startColumn, endRow, endColumn);
			while (true)
			{
				TreeNode idRow = idReader.ucu();
				if (idRow == null)
				{
					break;
				}
				writer.Write(statement);
				writer.WriteLine(NumberFormatter.aped(nextId) + StringTable.xjd(-301351693));
				nextId++;
				if (options.AddBlankLineBetweenRows)
				{
					writer.WriteLine();
				}
			}
			return;
		}
		StringBuilder stringBuilder = new StringBuilder(128);
		// Maps the key slot back to a spreadsheet column and reads only that column. Example:
		// startColumn 2, an id column and chqh 3 give column 2 + 3 - 1 = 4.
		int keyColumn = startColumn + options.chqh - idColumnCount;
		RowReader reader = new RowReader(worksheet, skipHeaderRow ? (startRow + 1) : startRow, keyColumn, endRow, keyColumn);
		global::Aspose.Cells.Cells cells = worksheet.Cells;
		bool isNumeric = columnTypes[options.chqh] == CellValueType.IsNumeric;
		while (true)
		{
			TreeNode row = reader.ucu();
			if (row == null)
			{
				break;
			}
			CellRecord4 keyCell = reader.ucv();
			// Rows whose key cell is missing or skipped by bwag() produce no statement.
			if (keyCell != null && !keyCell.bwag())
			{
				if (isNumeric && keyCell.bwam())
				{
					stringBuilder.Append(NumberFormatter.apeg(keyCell.bwal()));
				}
				else
				{
					AppendQuoted(stringBuilder, Cell.cbjx(cells, row, keyCell));
				}
				stringBuilder.Append(';');
				writer.Write(statement);
				writer.WriteLine(stringBuilder.ToString());
				stringBuilder.Length = 0;
				if (options.AddBlankLineBetweenRows)
				{
					writer.WriteLine();
				}
			}
		}
	}

	/// <summary>
	/// Appends an assignment with a type-chosen literal for every slot in the column range except
	/// the key slot. Both bounds are shifted into slot numbers: startColumn 2, an id column,
	/// fromColumn 3 and toColumn 5 give slots 2 and 3.
	/// </summary>
	private void AppendMissingAssignments(StringBuilder builder, int fromColumn, int toColumn)
	{
		int index = fromColumn - startColumn + idColumnCount;
		toColumn += index - fromColumn;
		if (index != options.chqh)
		{
			builder.Append(columnNames[index]);
			if (columnTypes[index] != CellValueType.IsNumeric)
			{
				builder.Append(StringTable.xjd(-300949162));
			}
			else
			{
				builder.Append(StringTable.xjd(-300949183));
			}
			builder.Append(options.chqi);
		}
		for (index++; index < toColumn; index++)
		{
			if (index != options.chqh)
			{
				builder.Append(columnNames[index]);
				if (columnTypes[index] != CellValueType.IsNumeric)
				{
					builder.Append(StringTable.xjd(-300949162));
				}
				else
				{
					builder.Append(StringTable.xjd(-300949183));
				}
				builder.Append(options.chqi);
			}
		}
	}

	/// <summary>
	/// Single-quotes a value and doubles embedded quotes, so it's becomes 'it''s'; null yields an
	/// empty quoted pair.
	/// </summary>
	private static void AppendQuoted(StringBuilder builder, string value)
	{
		builder.Append('\'');
		if (value != null)
		{
			builder.Append(value.Replace("'", "''"));
		}
		builder.Append('\'');
	}

	/// <summary>
	/// Writes the table definition: the optional existence check and tableName, then one name and
	/// type per column, comma-separated, each followed by Separator unless it is a space. The id
	/// column always gets one fixed type; other columns take theirs from ColumnTypeMap by inferred
	/// type.
	/// </summary>
	private void WriteCreateTable()
	{
		writer.Write(StringTable.xjd(-300947779) + (options.CheckIfTableExists ? StringTable.xjd(-300947807) : string.Empty) + tableName + StringTable.xjd(-301355190));
		if (options.Separator != ' ')
		{
			writer.Write(options.Separator);
		}
		for (int i = 0; i < columnNames.Length; i++)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(columnNames[i]);
			stringBuilder.Append(' ');
			if (idColumnCount != 0 && i == 0)
			{
				stringBuilder.Append(StringTable.xjd(-301405981));
			}
			else if (columnTypes[i] == CellValueType.IsNumeric)
			{
				// GetNumbericType is used unless it is null or equals one specific literal, in
				// which case GetNumberType is used instead.
				string numbericType = options.ColumnTypeMap.GetNumbericType();
				if (numbericType != null && numbericType != StringTable.xjd(-300967454))
				{
					stringBuilder.Append(numbericType);
				}
				else
				{
					stringBuilder.Append(options.ColumnTypeMap.GetNumberType());
				}
			}
			else
			{
				stringBuilder.Append(options.ColumnTypeMap.GetStringType());
			}
			if (i != columnNames.Length - 1)
			{
				stringBuilder.Append(',');
			}
			if (options.Separator != ' ')
			{
				stringBuilder.Append(options.Separator);
			}
			writer.Write(stringBuilder.ToString());
		}
		writer.WriteLine(StringTable.xjd(-301218286));
		if (options.AddBlankLineBetweenRows)
		{
			writer.WriteLine();
		}
	}

	/// <summary>
	/// Replaces spaces, quotes, parentheses and brackets with '_', dropping them at the first or
	/// last position and never adding an underscore right after another. Example: "My Sheet (2)"
	/// becomes "My_Sheet_2".
	/// </summary>
	private static string GetTableName(string name)
	{
		StringBuilder stringBuilder = new StringBuilder();
		char[] chars = name.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			switch (chars[i])
			{
			case ' ':
			case '\'':
			case '(':
			case ')':
			case '[':
			case ']':
				if (i > 0 && i != chars.Length - 1 && (stringBuilder.Length == 0 || stringBuilder[stringBuilder.Length - 1] != '_'))
				{
					stringBuilder.Append('_');
				}
				break;
			default:
				// Any character above code 256 replaces the whole result with a fixed fallback
				// name.
				if (chars[i] > 256)
				{
					return StringTable.xjd(-300947820);
				}
				stringBuilder.Append(chars[i]);
				break;
			}
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Underscores and the characters space, '#', quote, parentheses and brackets become single '_'
	/// separators, never at the start, and those characters other than '_' are dropped at the last
	/// position. Example: "Unit Price (USD)" gives "Unit_Price_USD". A character above code 256, or
	/// an empty result, gives the generated name for position.
	/// </summary>
	private static string GetColumnName(string text, int position)
	{
		StringBuilder stringBuilder = new StringBuilder();
		char[] chars = text.ToCharArray();
		int underscores = 0;
		for (int i = 0; i < chars.Length; i++)
		{
			switch (chars[i])
			{
			case '_':
				if (stringBuilder.Length != 0 && stringBuilder[stringBuilder.Length - 1] != '_')
				{
					stringBuilder.Append('_');
					underscores++;
				}
				break;
			case ' ':
			case '#':
			case '\'':
			case '(':
			case ')':
			case '[':
			case ']':
				if (i != chars.Length - 1 && stringBuilder.Length > 0 && stringBuilder[stringBuilder.Length - 1] != '_')
				{
					stringBuilder.Append('_');
					underscores++;
				}
				break;
			default:
				if (chars[i] > 256)
				{
					return StringTable.xjd(-300949038) + NumberFormatter.aped(position);
				}
				stringBuilder.Append(chars[i]);
				break;
			}
		}
		if (underscores == stringBuilder.Length)
		{
			return StringTable.xjd(-300949038) + NumberFormatter.aped(position);
		}
		if (stringBuilder.Length != 0)
		{
			return stringBuilder.ToString();
		}
		return StringTable.xjd(-300949038) + NumberFormatter.aped(position);
	}
}
