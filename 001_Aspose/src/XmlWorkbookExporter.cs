/*
 * Writes a workbook's worksheets to a stream as XML. When an XML map name is set, Close hands the
 * work to a map writer; otherwise it writes a declaration and a root element, then a block for
 * each selected sheet. Each sheet's export area is clamped to its data bounds and written one of
 * two ways. The flat form gives one element per row, with a child element or attribute for each
 * cell named from a header row or generated. The hierarchical form turns header rows into a tree
 * of nested element names, and openElements tracks the ones currently open.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells;
using Aspose.Cells.Charts;

internal sealed class XmlWorkbookExporter : IStreamFinalizer, IDisposable, ICountable
{
	[FieldFlag]
	private Workbook workbook;

	private XmlSaveOptions options;

	private XmlStreamWriter writer;

	/// <summary>
	/// One slot per header depth holding the item open at that depth; sized for each sheet in
	/// ExportHierarchical.
	/// </summary>
	private LinkedItem[] openElements;

	[FieldFlag]
	private Cells cells;

	/// <summary>
	/// The four bounds are inclusive and set for each sheet by ExportSheet before either export
	/// method reads them.
	/// </summary>
	private int startRow;

	private int startColumn;

	private int endRow;

	private int endColumn;

	private string rowElementName;

	internal XmlWorkbookExporter(Workbook workbook, SaveOptions saveOptions)
	{
		this.workbook = workbook;
		options = ToXmlSaveOptions(saveOptions);
	}

	private XmlSaveOptions ToXmlSaveOptions(SaveOptions saveOptions)
	{
		// An XmlSaveOptions is used as given; any other SaveOptions is copied into a new
		// XmlSaveOptions through cdfm.
		if (saveOptions is XmlSaveOptions result)
		{
			return result;
		}
		result = new XmlSaveOptions();
		result.cdfm(saveOptions);
		return result;
	}

	public void Finish()
	{
		workbook = null;
		options = null;
	}

	public void Dispose()
	{
		workbook = null;
		options = null;
	}

	public int Count()
	{
		return 16777283;
	}

	public void Close(Stream stream)
	{
		if (options.XmlMapName != null)
		{
			bam mapWriter = new bam(workbook, options.XmlMapName, stream);
			mapWriter.xqg();
			return;
		}
		// Without a sheet list, every worksheet index from 0 to Count - 1 is exported in order.
		int[] sheetIndexes = options.SheetIndexes;
		if (sheetIndexes == null)
		{
			sheetIndexes = new int[workbook.Worksheets.Count];
			for (int i = 0; i < sheetIndexes.Length; i++)
			{
				sheetIndexes[i] = i;
			}
		}
		writer = new XmlStreamWriter(stream, Encoding.UTF8);
		writer.WriteDeclaration();
		writer.WriteSimpleElement(StringTable.xjd(-301273690));
		for (int j = 0; j < sheetIndexes.Length; j++)
		{
			cells = workbook.Worksheets[j].Cells;
			ExportSheet(sheetIndexes[j]);
		}
		writer.WriteFullEndElement();
		writer.WriteNewLineIfIndented();
		writer.Flush();
	}

	private void ExportSheet(int sheetIndex)
	{
		Worksheet worksheet = workbook.Worksheets[sheetIndex];
		// When cjju is false, each sheet gets its own element carrying the sheet name as an
		// escaped attribute, closed at the end of this method.
		if (!options.cjju)
		{
			writer.WriteSimpleElement(StringTable.xjd(-301263314));
			writer.WriteEscapedAttribute(StringTable.xjd(-301357850), worksheet.Name);
		}
		cells = worksheet.Cells;
		endColumn = -1;
		endRow = -1;
		int minDataColumn = cells.MinDataColumn;
		int minDataRow = cells.MinDataRow;
		int maxDataRow = cells.MaxDataRow;
		int maxDataColumn = cells.MaxDataColumn;
		// With cblp() true, the data bounds are used as they are; otherwise the requested area is
		// clamped, so asking for rows 0 to 100 on data in rows 3 to 40 exports rows 3 to 40.
		if (options.ExportArea.cblp())
		{
			startColumn = minDataColumn;
			startRow = minDataRow;
			endRow = maxDataRow;
			endColumn = maxDataColumn;
		}
		else
		{
			startColumn = options.ExportArea.StartColumn;
			if (startColumn < minDataColumn)
			{
				startColumn = minDataColumn;
			}
			startRow = options.ExportArea.StartRow;
			if (startRow < minDataRow)
			{
				startRow = minDataRow;
			}
			endRow = options.ExportArea.EndRow;
			if (endRow > maxDataRow)
			{
				endRow = maxDataRow;
			}
			endColumn = options.ExportArea.EndColumn;
			if (endColumn > maxDataColumn)
			{
				endColumn = maxDataColumn;
			}
		}
		// Negative bounds or a column range clamped to nothing end the sheet's row output here.
		if (endRow < 0 || endColumn < 0 || endColumn < startColumn)
		{
			return;
		}
		rowElementName = StringTable.xjd(-301273709);
		// In cjju mode the sheet name, passed through ToXmlName, replaces the default row element
		// name whenever it yields any characters.
		if (options.cjju)
		{
			string sheetElementName = ToXmlName(workbook.Worksheets[sheetIndex].Name);
			if (!string.IsNullOrEmpty(sheetElementName))
			{
				rowElementName = sheetElementName;
			}
		}
		if (options.cjjt)
		{
			ExportHierarchical(sheetIndex);
		}
		else
		{
			ExportFlat();
		}
		if (!options.cjju)
		{
			writer.WriteFullEndElement();
		}
	}

	/// <summary>
	/// Keeps characters above U+0100, letters, digits, '-', '.' and '_', and drops the rest, then
	/// prefixes '_' when the result starts with a digit: "3 Q Sales!" becomes "_3QSales". The
	/// result may be empty, and callers replace empty names.
	/// </summary>
	private static string ToXmlName(string text)
	{
		StringBuilder stringBuilder = new StringBuilder();
		char[] array = text.ToCharArray();
		foreach (char c2 in array)
		{
			if (c2 > '\u0100')
			{
				stringBuilder.Append(c2);
			}
			else if (char.IsLetterOrDigit(c2))
			{
				stringBuilder.Append(c2);
			}
			else if (c2 == '-' || c2 == '.' || c2 == '_')
			{
				stringBuilder.Append(c2);
			}
		}
		if (stringBuilder.Length > 0 && char.IsDigit(stringBuilder[0]))
		{
			stringBuilder.Insert(0, '_');
		}
		return stringBuilder.ToString();
	}

	private void ExportFlat()
	{
		// One element name per exported column, indexed by cell.Column - startColumn.
		string[] array = new string[endColumn - startColumn + 1];
		int num = startRow;
		if (options.HasHeaderRow)
		{
			Row row = cells.Rows.chos(num, true, false, false);
			if (row != null)
			{
				for (int i = 1; i <= array.Length; i++)
				{
					Cell cellOrNull = row.GetCellOrNull(startColumn + i - 1);
					// A string header cell gives its name through ToXmlName; any other cell, or a
					// name that comes out empty, falls back to a fixed prefix plus aped of the
					// 1-based position within the area.
					array[i - 1] = ((cellOrNull != null && cellOrNull.Type == CellValueType.IsString) ? ToXmlName(cellOrNull.StringValue) : (StringTable.xjd(-301353024) + NumberFormatter.aped(i)));
					if (string.IsNullOrEmpty(array[i - 1]))
					{
						array[i - 1] = StringTable.xjd(-301353024) + NumberFormatter.aped(i);
					}
				}
			}
			else
			{
				for (int j = 1; j <= array.Length; j++)
				{
					array[j - 1] = StringTable.xjd(-301353024) + NumberFormatter.aped(j);
				}
			}
			// The header row is consumed; if it was the only row, one empty element per column
			// name is written and nothing more.
			num++;
			if (num > endRow)
			{
				for (int k = 1; k <= array.Length; k++)
				{
					writer.WriteElement(array[k - 1], null);
				}
				return;
			}
		}
		else
		{
			for (int l = 1; l <= array.Length; l++)
			{
				array[l - 1] = StringTable.xjd(-301353024) + NumberFormatter.aped(l);
			}
		}
		RowCollection rows = cells.Rows;
		// Only stored rows are visited, and the break assumes they come in ascending Index order.
		for (int m = 0; m < rows.Count; m++)
		{
			Row rowByIndex = rows.GetRowByIndex(m);
			if (rowByIndex.Index > endRow)
			{
				break;
			}
			if (rowByIndex.Index < num)
			{
				continue;
			}
			writer.WriteSimpleElement(rowElementName);
			if (!options.cjju)
			{
				// Outside cjju mode each row element carries its sheet row index as an attribute.
				writer.WriteEscapedAttribute(StringTable.xjd(-301273720), NumberFormatter.aped(rowByIndex.Index));
			}
			System.Collections.IEnumerator enumerator = ((IEnumerable)rowByIndex).GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					Cell cell = (Cell)enumerator.Current;
					if (cell.Column < startColumn)
					{
						continue;
					}
					if (cell.Column > endColumn)
					{
						break;
					}
					// cjjv writes cell values as attributes of the row element instead of as child
					// elements.
					if (options.cjjv)
					{
						writer.WriteEscapedAttribute(array[cell.Column - startColumn], cell.StringValue);
					}
					else
					{
						writer.WriteElement(array[cell.Column - startColumn], cell.StringValue);
					}
				}
			}
			finally
			{
				if (enumerator is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			writer.WriteFullEndElement();
		}
	}

	/// <summary>
	/// Opens any unopened ancestors first, one level up per step, so elements are written outermost
	/// first; each item is then flagged as open and recorded at its level.
	/// </summary>
	private void OpenElements(LinkedItem item, XmlStreamWriter output, int level)
	{
		if (item.Next != null && !item.Next.Flag)
		{
			OpenElements(item.Next, output, level - 1);
		}
		output.WriteSimpleElement(item.Label);
		item.Flag = true;
		openElements[level] = item;
	}

	/// <summary>
	/// Walks toward the root from level and writes one end element for each slot whose open item
	/// differs from the ancestor the next cell needs. The walk stops at the first match, at an
	/// empty slot or below level 0, and each replaced item's flag is cleared so OpenElements will
	/// reopen it.
	/// </summary>
	private void CloseElements(LinkedItem item, XmlStreamWriter output, int level)
	{
		if (level >= 0 && item != null && openElements[level] != null && openElements[level] != item)
		{
			CloseElements(item.Next, output, level - 1);
			output.WriteFullEndElement();
			openElements[level].Flag = false;
		}
	}

	private void CloseAll(XmlStreamWriter output)
	{
		// The leaf in the last slot was already closed after its text, so closing starts from its
		// parent and climbs while items are flagged open. Every slot is then cleared so the next
		// row starts with nothing open.
		LinkedItem last = openElements[openElements.Length - 1];
		LinkedItem item = (last != null) ? last.Next : null;
		while (item != null && item.Flag)
		{
			output.WriteFullEndElement();
			item.Flag = false;
			item = item.Next;
		}
		for (int num = openElements.Length - 1; num >= 0; num--)
		{
			if (openElements[num] != null)
			{
				openElements[num].Flag = false;
				openElements[num] = null;
			}
		}
	}

	private void ExportHierarchical(int sheetIndex)
	{
		Worksheet worksheet = workbook.Worksheets[sheetIndex];
		RowCollection rows = worksheet.Cells.Rows;
		LinkedItem[] array = new LinkedItem[endColumn - startColumn + 1];
		// Slot 0 starts as the tree root, named from the sheet or from the default row name when
		// the sheet name converts to nothing.
		array[0] = new LinkedItem(ToXmlName(worksheet.Name), null);
		if (string.IsNullOrEmpty(array[0].Label))
		{
			array[0].Label = StringTable.xjd(-301273709);
		}
		int num = startRow;
		// Header rows are read from startRow until every column slot has a name; each row adds a
		// level beneath the names found so far, and num ends on the first data row.
		while (HasMissingHeader(array))
		{
			Row row = rows.chos(num, true, false, false);
			FillHeaderLevel(array, row);
			num++;
		}
		// One slot for each header row consumed plus one; a cell's own element is always opened at
		// the last slot.
		openElements = new LinkedItem[num - startRow + 1];
		for (int i = 0; i < rows.Count; i++)
		{
			Row rowByIndex = rows.GetRowByIndex(i);
			if (rowByIndex.Index > endRow)
			{
				break;
			}
			if (rowByIndex.Index < num)
			{
				continue;
			}
			System.Collections.IEnumerator enumerator = ((IEnumerable)rowByIndex).GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					Cell cell = (Cell)enumerator.Current;
					if (cell.Column < startColumn)
					{
						continue;
					}
					if (cell.Column > endColumn)
					{
						break;
					}
					if (cell.Type != CellValueType.IsNull)
					{
						// For each non-empty cell, elements open on another branch are closed back
						// to the shared ancestor and this column's missing ancestors are opened.
						// The value is then written in the column's own element, which is closed
						// at once.
						CloseElements(array[cell.Column - startColumn].Next, writer, openElements.Length - 2);
						OpenElements(array[cell.Column - startColumn], writer, openElements.Length - 1);
						writer.WriteText(cell.StringValue);
						writer.WriteFullEndElement();
					}
				}
			}
			finally
			{
				if (enumerator is IDisposable disposable)
				{
					disposable.Dispose();
				}
			}
			// Any ancestors still open are closed after each row, so the next row rebuilds its
			// branch from the root.
			CloseAll(writer);
		}
	}

	private bool HasMissingHeader(LinkedItem[] headers)
	{
		for (int i = 0; i < headers.Length; i++)
		{
			if (headers[i] == null)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Each named slot followed by a run of null slots forms a range filled from this row, with the
	/// named item as parent of the new names.
	/// </summary>
	private void FillHeaderLevel(LinkedItem[] headers, Row row)
	{
		for (int i = 0; i < headers.Length; i++)
		{
			if (headers[i] != null && i + 1 < headers.Length && headers[i + 1] == null)
			{
				int j;
				for (j = i + 2; j < headers.Length && headers[j] == null; j++)
				{
				}
				FillHeaderRange(row, headers, i, j - 1);
			}
		}
	}

	/// <summary>
	/// If no cell in the range holds a string, every slot gets a generated name under parent, so
	/// slots 0 to 2 become the prefix plus aped of 1, 2 and 3. Otherwise string cells become names
	/// and the first slot always gets one, generated when its cell is not a string. Other
	/// non-string slots stay null for a later header row.
	/// </summary>
	private void FillHeaderRange(Row row, LinkedItem[] headers, int first, int last)
	{
		LinkedItem parent = headers[first];
		int num = 0;
		Cell[] array = new Cell[last - first + 1];
		for (int j = first; j <= last; j++)
		{
			Cell cell = ((row != null) ? row.GetCellOrNull(j + startColumn) : null);
			if (cell != null && cell.Type == CellValueType.IsString)
			{
				num++;
			}
			array[j - first] = cell;
		}
		if (num == 0)
		{
			for (int k = first; k <= last; k++)
			{
				headers[k] = new LinkedItem(StringTable.xjd(-301353024) + NumberFormatter.aped(k + 1), parent);
			}
			return;
		}
		for (int l = first; l <= last; l++)
		{
			Cell cell2 = array[l - first];
			if (cell2 != null && cell2.Type == CellValueType.IsString)
			{
				headers[l] = new LinkedItem(ToXmlName(cell2.StringValue), parent);
				if (string.IsNullOrEmpty(headers[l].Label))
				{
					headers[l].Label = StringTable.xjd(-301353024) + NumberFormatter.aped(l + 1);
				}
			}
			else if (l == first)
			{
				headers[l] = new LinkedItem(StringTable.xjd(-301353024) + NumberFormatter.aped(l + 1), parent);
			}
		}
	}

	/// <summary>
	/// Stores the text of the cell at fromColumn in firstValue[0], or a fixed string when that cell
	/// is empty, and returns the column just before the next non-empty cell. With values in columns
	/// 2 and 5 and fromColumn 2, it returns 4; it returns -1 when the row is missing or no later
	/// value exists.
	/// </summary>
	private int FindNextValueColumn(string[] firstValue, int rowIndex, int fromColumn, int toColumn)
	{
		Row row = cells.CheckRow(rowIndex);
		if (row == null)
		{
			return -1;
		}
		for (int j = fromColumn; j <= toColumn; j++)
		{
			Cell cellOrNull = row.GetCellOrNull(j);
			if (cellOrNull == null || cellOrNull.Type == CellValueType.IsNull)
			{
				if (j == fromColumn)
				{
					firstValue[0] = StringTable.xjd(-301273724);
				}
			}
			else
			{
				if (j == fromColumn)
				{
					firstValue[0] = cellOrNull.StringValue;
					continue;
				}
				return cellOrNull.Column - 1;
			}
		}
		return -1;
	}
}
