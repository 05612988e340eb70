/*
 * Writes worksheet cell data to a stream as XML. Save either hands everything to
 * ExportXmlForXmlMap when XmlMapName is set, or opens a UTF-8 XmlTextWriter with a root element
 * and calls Write for each selected sheet. Write clamps the export area to the sheet's data range
 * and stores the bounds, cells and row element name in fields. FlatXml or DrillDown then read
 * those fields. FlatXml writes one element per row with a child or attribute per cell. DrillDown
 * builds a tree of NodeHeaderName from leading header rows and nests each value under its header
 * path, tracking open elements in nodeStack. Because writer is created in Save, Write only works
 * when called from there.
 */
using Aspose.Cells.Xml;
using System;

namespace Aspose.Cells.Json
{
	/// <summary>
	/// Exports the contents of the Excel workbook to Xml
	/// </summary>
	internal class ExpXml : ICellsWriter, IDisposable
	{
		private Workbook _workbook;

		private XmlSaveOptions saveOptions;

		private XmlTextWriter writer;

		/// <summary>
		/// Header nodes whose elements DrillDown currently has open, one slot per nesting level
		/// with the leaf in the last slot.
		/// </summary>
		private NodeHeaderName[] nodeStack;

		private Cells cells;

		/// <summary>
		/// Inclusive export bounds for the sheet being written, set by Write and read by FlatXml
		/// and DrillDown.
		/// </summary>
		private int startRow;

		private int startColumn;

		private int endRow;

		private int endColumn;

		/// <summary>
		/// "Row", or the cleaned sheet name when sheet names are used as element names.
		/// </summary>
		private string rowNodeName;

		internal ExpXml(Workbook workbook, SaveOptions options)
		{
			_workbook = workbook;
			saveOptions = ToXmlSaveOptions(options);
		}

		/// <summary>
		/// Returns options unchanged when it is already XmlSaveOptions; otherwise builds a new one
		/// and copies the given options into it.
		/// </summary>
		private XmlSaveOptions ToXmlSaveOptions(SaveOptions options)
		{
			XmlSaveOptions xmlSaveOptions = options as XmlSaveOptions;
			if (xmlSaveOptions == null)
			{
				xmlSaveOptions = new XmlSaveOptions();
				xmlSaveOptions.CopyProperties(options);
			}
			return xmlSaveOptions;
		}

		/// <summary>
		/// Only drops references; the writer and the caller's stream are not closed here.
		/// </summary>
		public void Close()
		{
			_workbook = null;
			saveOptions = null;
		}

		public void Dispose()
		{
			_workbook = null;
			saveOptions = null;
		}

		public void Save(System.IO.Stream stream)
		{
			// An XML map export replaces all of the sheet logic below.
			if (saveOptions.XmlMapName != null)
			{
				ExportXmlForXmlMap xmlMap = new ExportXmlForXmlMap(_workbook, saveOptions.XmlMapName, stream);
				xmlMap.Export();
				return;
			}
			// Without SheetIndexes every sheet is exported, in order 0 to Count-1.
			int[] array = saveOptions.SheetIndexes;
			if (array == null)
			{
				array = new int[_workbook.Worksheets.Count];
				for (int i = 0; i < array.Length; i++)
				{
					array[i] = i;
				}
			}
			XmlTextWriter xmlTextWriter = new XmlTextWriter(stream, System.Text.Encoding.UTF8);
			writer = xmlTextWriter;
			writer.WriteStartDocument();
			writer.WriteStartElement("root");
			for (int j = 0; j < array.Length; j++)
			{
				Cells cells = _workbook.Worksheets[j].Cells;
				Write(array[j]);
			}
			writer.WriteEndElement();
			writer.WriteEndDocument();
			writer.Flush();
		}

		private void Write(int sheetIndex)
		{
			Worksheet worksheet = _workbook.Worksheets[sheetIndex];
			// In sheet-name mode no worksheet wrapper is written, and the matching end element at
			// the bottom is skipped too.
			if (!saveOptions._sheetNameAsElementName)
			{
				writer.WriteStartElement("worksheet");
				writer.WriteAttributeString("name", worksheet.Name);
			}
			cells = worksheet.Cells;
			endColumn = -1;
			endRow = -1;
			int minDataColumn = cells.MinDataColumn;
			int minDataRow = cells.MinDataRow;
			int maxDataRow = cells.MaxDataRow;
			int maxDataColumn = cells.MaxDataColumn;
			// An empty area means the whole data range; otherwise starts are only raised and ends
			// only lowered to fit it, e.g. area rows 0..100 over data rows 2..10 become 2..10.
			if (saveOptions.ExportArea.IsEmpty)
			{
				startColumn = minDataColumn;
				startRow = minDataRow;
				endRow = maxDataRow;
				endColumn = maxDataColumn;
			}
			else
			{
				startColumn = saveOptions.ExportArea.StartColumn;
				if (startColumn < minDataColumn)
				{
					startColumn = minDataColumn;
				}
				startRow = saveOptions.ExportArea.StartRow;
				if (startRow < minDataRow)
				{
					startRow = minDataRow;
				}
				endRow = saveOptions.ExportArea.EndRow;
				if (endRow > maxDataRow)
				{
					endRow = maxDataRow;
				}
				endColumn = saveOptions.ExportArea.EndColumn;
				if (endColumn > maxDataColumn)
				{
					endColumn = maxDataColumn;
				}
			}
			// A negative end bound means this sheet exports no rows.
			if (endRow < 0 || endColumn < 0)
			{
				return;
			}
			rowNodeName = "Row";
			if (saveOptions._sheetNameAsElementName)
			{
				rowNodeName = ToNodeName(_workbook.Worksheets[sheetIndex].Name);
			}
			if (saveOptions._DrillDown)
			{
				DrillDown(sheetIndex);
			}
			else
			{
				FlatXml();
			}
			if (!saveOptions._sheetNameAsElementName)
			{
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Keeps chars above 256, letters, digits, '-', '.' and '_', and drops the rest; a leading
		/// digit gets '_', so "1st Qtr" becomes "_1stQtr". The result can be empty, which callers
		/// replace with ColumnN.
		/// </summary>
		private static string ToNodeName(string name)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			char[] ary = name.ToCharArray();
			foreach (char unich in ary)
			{
				if (unich > 256)
					sb.Append(unich);
				else if (char.IsLetterOrDigit(unich))
				{
					sb.Append(unich);
				}
				else
				{
					switch (unich)
					{
						case '-':
						case '.':
						case '_':
							{
								sb.Append(unich);
								break;
							}
					}
				}
			}
			if (sb.Length > 0 && char.IsDigit(sb[0]))
			{
				sb.Insert(0, '_');
			}
			return sb.ToString();
		}

		private void FlatXml()
		{
			string[] header = new string[endColumn - startColumn + 1];
			int row = startRow;
			// Header names come from the first row's string cells, and any other cell gives
			// "ColumnN" with N counted from 1 at startColumn. That row is then not exported as
			// data.
			if (saveOptions.HasHeaderRow)
			{
				Row row2 = cells.Rows.GetRow(row, true, false, false);
				if (row2 != null)
				{
					for (int i = 1; i <= header.Length; i++)
					{
						Cell cellOrNull = row2.GetCellOrNull(startColumn + i - 1);
						header[i - 1] = ((cellOrNull == null || cellOrNull.Type != CellValueType.IsString) ? ("Column" + Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(i)) :  ToNodeName(cellOrNull.StringValue));
						if (string.IsNullOrEmpty(header[i - 1]))
						{
							header[i - 1] = "Column" + Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(i);
						}
					}
				}
				else
				{
					for (int j = 1; j <= header.Length; j++)
					{
						header[j - 1] = "Column" + Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(j);
					}
				}
				// When the header row is the only row, one empty element per column is written
				// straight into the current parent.
				row++;
				if (row > endRow)
				{
					for (int k = 1; k <= header.Length; k++)
					{
						writer.WriteElementString(header[k - 1], null);
					}
					return;
				}
			}
			else
			{
				for (int l = 1; l <= header.Length; l++)
				{
					header[l - 1] = "Column" + Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(l);
				}
			}
			// Both the break and the skip rely on rows coming in ascending Index order.
			RowCollection rows = cells.Rows;
			for (int m = 0; m < rows.Count; m++)
			{
				Row rowByIndex = rows.GetRowByIndex(m);
				if (rowByIndex.Index > endRow)
				{
					break;
				}
				if (rowByIndex.Index < row)
				{
					continue;
				}
				writer.WriteStartElement(rowNodeName);
				if (!saveOptions._sheetNameAsElementName)
				{
					writer.WriteAttributeString("index", Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(rowByIndex.Index));
				}
				System.Collections.IEnumerator enumerator = rowByIndex.GetEnumerator();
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
					// The header slot is column minus startColumn; column 5 with startColumn 3
					// uses header[2].
					if (saveOptions._dataAsAttribute)
					{
						writer.WriteAttributeString(header[cell.Column - startColumn], cell.StringValue);
					}
					else
					{
						writer.WriteElementString(header[cell.Column - startColumn], cell.StringValue);
					}
				}
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Opens the header's element, first recursively opening any parent not yet open one level
		/// up, and records the header in nodeStack[level].
		/// </summary>
		private void WriteStartHeader(NodeHeaderName header, XmlTextWriter writer, int level)
		{
			if (header.Parent != null && !header.Parent.IsInWriting)
			{
				WriteStartHeader(header.Parent, writer, level - 1);
			}
			writer.WriteStartElement(header.Name);
			header.IsInWriting = true;
			nodeStack[level] = header;
		}

		/// <summary>
		/// Walks from level toward the root and stops at the first slot already holding the
		/// matching ancestor, so shared parents stay open. Each differing slot costs one end
		/// element and has its flag cleared.
		/// </summary>
		private void WriteEndHeader(NodeHeaderName header, XmlTextWriter writer, int level)
		{
			if (level < 0 || header == null || nodeStack[level] == null)
			{
				return;
			}
			if (nodeStack[level] == header)
			{
				return;
			}
			WriteEndHeader(header.Parent, writer, level - 1);
			nodeStack[level].IsInWriting = false;
			writer.WriteEndElement();
		}

		/// <summary>
		/// Closes the header elements still open after each data row and clears the open-node stack.
		/// </summary>
		private void WriteFullEndHeader(XmlTextWriter writer)
		{
			for (int i = nodeStack.Length - 1; i >= 0; i--)
			{
				NodeHeaderName node = nodeStack[i];
				if (node != null)
				{
					// The leaf slot needs no end tag, since DrillDown closes the leaf right after
					// writing its value.
					if (node.IsInWriting && i < nodeStack.Length - 1)
					{
						writer.WriteEndElement();
					}
					node.IsInWriting = false;
				}
				nodeStack[i] = null;
			}
		}

		/// <summary>
		/// Rows from startRow are read as header rows until every column has a node, and num ends
		/// on the first data row. For example, "Person" alone over "Name","Age" gives Sheet &gt;
		/// Person &gt; Name/Age and three stack slots, so each data row becomes
		/// &lt;Sheet&gt;&lt;Person&gt;&lt;Name&gt;…&lt;/Name&gt;&lt;Age&gt;…&lt;/Age&gt;&lt;/Person&gt;&lt;/Sheet&gt;.
		/// </summary>
		private void DrillDown(int sheetIndex)
		{
			Worksheet worksheet = _workbook.Worksheets[sheetIndex];
			RowCollection rows = worksheet.Cells.Rows;
			NodeHeaderName[] array = new NodeHeaderName[endColumn - startColumn + 1];
			array[0] = new NodeHeaderName(ToNodeName(worksheet.Name), null);
			int num = startRow;
			while (HasNull(array))
			{
				Row rowInfo = rows.GetRow(num, true, false, false);
				InitHeaders(array, rowInfo);
				num++;
			}
			nodeStack = new NodeHeaderName[num - startRow + 1];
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
				System.Collections.IEnumerator enumerator = rowByIndex.GetEnumerator();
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
					// Empty cells are skipped. Before each value the open path is trimmed back to
					// the cell's parent and reopened down to its leaf.
					if (cell.Type != CellValueType.IsNull)
					{
						WriteEndHeader(array[cell.Column - startColumn].Parent, writer, nodeStack.Length - 2);
						WriteStartHeader(array[cell.Column - startColumn], writer, nodeStack.Length - 1);
						writer.WriteString(cell.StringValue);
						writer.WriteEndElement();
					}
				}
				// Closes everything still open, so each data row gets its own full element tree.
				WriteFullEndHeader(writer);
			}
		}

		private bool HasNull(NodeHeaderName[] headers)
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
		/// A filled slot followed by null slots up to j-1 calls InitHeader on that run. Slots
		/// filled by that call are seen by later i, so the same row can fill a shorter run again.
		/// </summary>
		private void InitHeaders(NodeHeaderName[] headers, Row rowInfo)
		{
			for (int i = 0; i < headers.Length; i++)
			{
				if (headers[i] != null && i + 1 < headers.Length && headers[i + 1] == null)
				{
					int j;
					for (j = i + 2; j < headers.Length && headers[j] == null; j++)
					{
					}
					InitHeader(rowInfo, headers, i, j - 1);
				}
			}
		}

		/// <summary>
		/// The node at start becomes the parent of all nodes made here, including its own
		/// replacement. A run with no string cells (or a null row) gets "Column{k+1}" everywhere.
		/// Otherwise string cells get their cleaned text, start is always filled, and other slots
		/// stay null for the next row.
		/// </summary>
		private void InitHeader(Row rowInfo, NodeHeaderName[] headers, int start, int end)
		{
			NodeHeaderName parentNode = headers[start];
			Cell[] cells = new Cell[end - start + 1];
			int hasValueCount = 0;
			for (int i = start; i <= end; i++)
			{
				Cell cellOrNull = (rowInfo == null) ? null : rowInfo.GetCellOrNull(i + startColumn);
				if (cellOrNull != null && cellOrNull.Type == CellValueType.IsString)
				{
					hasValueCount++;
				}
				cells[i - start] = cellOrNull;
			}
			if (hasValueCount == 0)
			{
				for (int j = start; j <= end; j++)
				{
					headers[j] = new NodeHeaderName("Column" + Aspose.Cells.Internal.Porting.PalFormatter.IntToStr((j + 1)),  parentNode);
				}
				return;
			}
			for (int k = start; k <= end; k++)
			{
				Cell cell = cells[k - start];
				if (cell != null && cell.Type == CellValueType.IsString)
				{
					headers[k] = new NodeHeaderName(ToNodeName(cell.StringValue),  parentNode);
					if (string.IsNullOrEmpty(headers[k].Name))
					{
						headers[k].Name = "Column" + Aspose.Cells.Internal.Porting.PalFormatter.IntToStr((k + 1));
					}
				}
				else if (k == start)
				{
					headers[k] = new NodeHeaderName("Column" + Aspose.Cells.Internal.Porting.PalFormatter.IntToStr((k + 1)), parentNode);
				}
			}
		}

		private int SearchToNotEmpty(string[] header, int row, int start, int end)
		{
			Row row2 = cells.CheckRow(row);
			if (row2 == null)
			{
				return -1;
			}
			for (int i = start; i <= end; i++)
			{
				Cell cellOrNull = row2.GetCellOrNull(i);
				if (cellOrNull == null || cellOrNull.Type == CellValueType.IsNull)
				{
					if (i == start)
					{
						header[0] = "column1";
					}
					continue;
				}
				if (i == start)
				{
					header[0] = cellOrNull.StringValue;
					continue;
				}
				return cellOrNull.Column - 1;
			}
			return -1;
		}
	}
}
