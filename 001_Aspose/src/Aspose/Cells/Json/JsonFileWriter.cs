/*
 * Writes worksheets of a workbook, or a single range, as JSON text to a stream. Save picks the
 * sheets and loads any per-sheet schema into the sheet's kept JSON info. When there are several
 * sheets it wraps them in an object keyed by sheet name. Write finds each sheet's data range and
 * passes it either to the flat table converter or to WriteHierarchy. The nested path first builds
 * a tree of header labels from the top text rows. It then reads data rows into a pending
 * JsonObject that later rows may extend, so hasData, _expJsonObject and jsonWriter carry state
 * between rows of one sheet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.CellsJson;
using Aspose.Cells.Utility;

namespace Aspose.Cells.Json
{
	internal class JsonFileWriter : ICellsWriter, IDisposable
	{
		private Workbook _workbook;

		private JsonSaveOptions saveOptions;

		private JsonNameTable _JsonNameTable;

		private StreamWriter writer;

		private bool isFormatted;

		/// <summary>
		/// True once any item has been written into the current array, so that later items get a
		/// leading comma.
		/// </summary>
		private bool hasData;

		private string _indent;

		private bool _expSheetName;

		private JsonHeaderLabel _headerRoot;

		private JsonHeaderLabel[] headers;

		private JsonWriter jsonWriter;

		/// <summary>
		/// Row index of the last header row, or -1 when no header row was found.
		/// </summary>
		private int _EndHeaderRow;

		/// <summary>
		/// Record still open to continuation rows; null when nothing is pending.
		/// </summary>
		private JsonObject _expJsonObject = null;

		internal JsonFileWriter(Workbook workbook, SaveOptions options)
		{
			_workbook = workbook;
			saveOptions = ToJsonSaveOptions(options);
			_JsonNameTable = new JsonNameTable();
		}

		/// <summary>
		/// Limits the export to the range's own sheet and cells by overwriting the sheet indexes
		/// and export area on the options.
		/// </summary>
		internal JsonFileWriter(Range range, SaveOptions options)
		{
			_workbook = range.cells.Sheets.Workbook;
			saveOptions = ToJsonSaveOptions(options);
			saveOptions._SheetIndexes = new int[1] { range.Worksheet.Index };
			saveOptions.ExportArea = range.m_Area;
			_JsonNameTable = new JsonNameTable();
		}

		/// <summary>
		/// Options that are already JsonSaveOptions are used as they are, so the later assignments
		/// in this class change the caller's object; other options are copied into a new instance.
		/// </summary>
		private JsonSaveOptions ToJsonSaveOptions(SaveOptions options)
		{
			JsonSaveOptions jsonSaveOptions = options as JsonSaveOptions;
			if (jsonSaveOptions == null)
			{
				jsonSaveOptions = new JsonSaveOptions();
				jsonSaveOptions.CopyProperties(options);
			}
			return jsonSaveOptions;
		}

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

		public void Save(Stream stream)
		{
			if (saveOptions.ToExcelStruct)
			{
				XlsxJsonWriter xlsxJsonWriter = new XlsxJsonWriter(_workbook, saveOptions);
				xlsxJsonWriter.WriteStruct(stream);
				return;
			}
			// Schema i applies to worksheet i, and empty entries leave that sheet as it is.
			if (saveOptions._schemas != null)
			{
				int num = 0;
				while (num < saveOptions._schemas.Length)
				{
					string text = saveOptions._schemas[num];
					if (string.IsNullOrEmpty(text))
					{
						num++;
						continue;
					}
					Worksheet worksheet = _workbook.Worksheets[num];
					JsonReader jsonReader = new JsonReader(text, worksheet.Sheets.Workbook.Settings.FormatRelInfo);
					JsonValue jsonValue = jsonReader.ReadJsonValue();
					worksheet.JsonKept = new JsonKept();
					// Text with a "type" key in either quote style is parsed as a JSON schema; any
					// other text is recorded through KeptJsonInfo.
					if (text.IndexOf("\"type\":") != -1 || text.IndexOf("'type':") != -1)
					{
						JsonUtility.ParseJsonSchema(worksheet.JsonKept, null, JsonValueType.IsObject, jsonValue);
					}
					else
					{
						JsonUtility.KeptJsonInfo(worksheet.JsonKept, null, JsonValueType.IsObject, jsonValue);
					}
					num++;
				}
			}
			// Without explicit indexes, every worksheet is written in workbook order.
			int[] array = saveOptions.SheetIndexes;
			if (array == null)
			{
				array = new int[_workbook.Worksheets.Count];
				for (int i = 0; i < array.Length; i++)
				{
					array[i] = i;
				}
			}
			writer = new StreamWriter(stream);
			// Several sheets, or the always-as-object option, need an enclosing object;
			// _expSheetName makes Write emit each sheet name as its key.
			if (array.Length > 1 || saveOptions._AlwaysExportAsObject)
			{
				writer.WriteLine("{");
				_expSheetName = true;
			}
			for (int j = 0; j < array.Length; j++)
			{
				Write(array[j]);
				if (j != array.Length - 1)
				{
					writer.WriteLine(",");
				}
			}
			if (array.Length > 1 || saveOptions.AlwaysExportAsJsonObject)
			{
				writer.WriteLine();
				writer.Write("}");
			}
			writer.Flush();
		}

		private void Write(int sheetIndex)
		{
			Cells cells = _workbook.Worksheets[sheetIndex].Cells;
			Range range = null;
			// With no export area, the range is the bounding box of the used cells; e.g. data in
			// B3:D10 gives a range starting at row 2, column 1, with 8 rows and 3 columns.
			if (saveOptions.ExportArea.IsEmpty)
			{
				int minDataRow = cells.MinDataRow;
				int minDataColumn = cells.MinDataColumn;
				int maxDataRow = cells.MaxDataRow;
				int maxDataColumn = cells.MaxDataColumn;
				if (maxDataRow >= 0 && maxDataColumn >= 0)
				{
					range = cells.CreateRange(minDataRow, minDataColumn, maxDataRow - minDataRow + 1, maxDataColumn - minDataColumn + 1);
				}
			}
			else
			{
				range = new Range(saveOptions.ExportArea, cells);
			}
			if (_expSheetName)
			{
				writer.Write(JsonWriter.ToJsonStringValue(cells.sheet.Name) + ":");
				// An empty sheet still needs a value after its key so that the enclosing object
				// stays valid.
				if (range == null)
				{
					writer.Write("[]");
				}
			}
			if (range != null)
			{
				if (saveOptions.ExportNestedStructure)
				{
					WriteHierarchy(range, writer);
				}
				else
				{
					ConvertTableToJson convertTableToJson = new ConvertTableToJson(range, saveOptions);
					convertTableToJson.Write(writer);
				}
			}
		}

		private void WriteHierarchy(Range range, StreamWriter writer)
		{
			hasData = false;
			isFormatted = !string.IsNullOrEmpty(saveOptions.Indent);
			if (isFormatted)
			{
				_indent = saveOptions.Indent;
			}
			Cells cells = range.cells;
			CellArea area = range.m_Area;
			_headerRoot = new JsonHeaderLabel(null, "Root", 0, 0, _JsonNameTable);
			GatherHeaderLabels(cells, area);
			// When there is no header row, or gathering was abandoned, the range is written flat,
			// and HasHeaderRow is forced to false unless the caller set it.
			if (headers == null || _EndHeaderRow == -1)
			{
				if (!saveOptions.isSetHasHeaderRow)
				{
					saveOptions.HasHeaderRow = false;
				}
				ConvertTableToJson convertTableToJson = new ConvertTableToJson(range, saveOptions);
				convertTableToJson.Write(writer);
				return;
			}
			bool flag = false;
			// Nesting is needed only if some label sits deeper than level 1; otherwise the flat
			// converter gives the same shape.
			for (int i = 0; i < headers.Length; i++)
			{
				if (headers[i].Level > 1)
				{
					flag = true;
					break;
				}
			}
			if (!flag)
			{
				ConvertTableToJson convertTableToJson2 = new ConvertTableToJson(range, saveOptions);
				convertTableToJson2.Write(writer);
				return;
			}
			writer.Write('[');
			// TypeMap is keyed by a parent's dotted FullName; a parent typed as array wraps even a
			// single child object in an array.
			if (cells.sheet.JsonKept != null)
			{
				for (int j = 0; j < headers.Length; j++)
				{
					if (headers[j].Parent != null && headers[j].Parent.FullName != null)
					{
						object obj = cells.sheet.JsonKept.TypeMap[headers[j].Parent.FullName];
						if (obj != null)
						{
							headers[j].Parent.Type = (JsonValueType)obj;
						}
					}
				}
			}
			JsonString[] array = new JsonString[headers.Length];
			RowCollection rows = cells.Rows;
			int num = _EndHeaderRow;
			jsonWriter = new JsonWriter(writer, saveOptions.Indent, tightMode: false);
			for (int k = 0; k < rows.Count; k++)
			{
				Row rowByIndex = rows.GetRowByIndex(k);
				if (rowByIndex.Index <= _EndHeaderRow)
				{
					continue;
				}
				if (rowByIndex.Index > area.EndRow)
				{
					break;
				}
				// A row that does not follow the last written one cannot continue that record, so
				// the record is flushed before any null placeholders are written.
				if (num + 1 != rowByIndex.Index)
				{
					WriteJsonObject();
				}
				for (int l = 0; l < array.Length; l++)
				{
					array[l] = null;
				}
				// num2 ends up as the smallest header level among this row's filled columns.
				int num2 = headers.Length;
				string stringValue = null;
				IEnumerator enumerator = rowByIndex.GetEnumerator();
				while (enumerator.MoveNext())
				{
					Cell cell = (Cell)enumerator.Current;
					if (cell.Column < area.StartColumn)
					{
						continue;
					}
					if (cell.Column > area.EndColumn)
					{
						break;
					}
					int num3 = cell.Column - area.StartColumn;
					if (cell.IsBlank)
					{
						continue;
					}
					bool isNumberCell = false;
					switch (cell.Type)
					{
					case CellValueType.IsBool:
						stringValue = (cell.BoolValue ? "true" : "false");
						isNumberCell = true;
						break;
					case CellValueType.IsDateTime:
						stringValue = cell.StringValue;
						break;
					case CellValueType.IsNumeric:
						if (saveOptions.ExportAsString)
						{
							stringValue = cell.StringValue;
							break;
						}
						stringValue = cell.GetStringValue(CellValueFormatStrategy.None);
						isNumberCell = true;
						break;
					default:
						if (saveOptions._ExportHyperlinkType != JsonExportHyperlinkType.None)
						{
							stringValue = cell.StringValue;
							Hyperlink hyperlink = cell.GetHyperlink();
							if (hyperlink != null)
							{
								stringValue = hyperlink.address;
								if (saveOptions._ExportHyperlinkType == JsonExportHyperlinkType.HtmlString)
								{
									stringValue = hyperlink.HtmlString;
								}
							}
						}
						else
						{
							stringValue = cell.StringValue;
						}
						break;
					}
					array[num3] = new JsonString(stringValue, isNumberCell);
					// Marks the label and its ancestors so that RowDataToJson visits only branches
					// with data in this row.
					headers[num3].SetDataFlag();
					if (headers[num3].Level < num2)
					{
						num2 = headers[num3].Level;
					}
				}
				// stringValue stays null only if no non-blank cell lay inside the area; num is not
				// advanced, so the next data row sees a gap.
				if (stringValue == null)
				{
					WriteJsonObject();
					continue;
				}
				if (!saveOptions.SkipEmptyRows)
				{
					WriteEmpty(num, rowByIndex.Index, _indent);
				}
				// Filled empty columns also count toward num2, which can change whether the row
				// starts a new record.
				if (saveOptions.ExportEmptyCells)
				{
					for (int m = 0; m < array.Length; m++)
					{
						if (array[m] == null)
						{
							array[m] = JsonString.NullJsonString.Clone();
							if (headers[m].Level < num2)
							{
								num2 = headers[m].Level;
							}
						}
					}
				}
				num = rowByIndex.Index;
				ProcessRowData(jsonWriter, num2, range, array);
			}
			// Flushes the last record; if nothing was written, a skeleton object with null leaves
			// shows the header shape.
			WriteJsonObject();
			if (!hasData)
			{
				WriteEmptyTable(_headerRoot, writer, _indent);
			}
			ConvertTableToJson.AddEval(_workbook, writer, isFormatted);
			writer.Write(']');
		}

		/// <summary>
		/// Writes one null for each row strictly between preRow and rowIndex; e.g. preRow 4 and
		/// rowIndex 7 write nulls for rows 5 and 6.
		/// </summary>
		private void WriteEmpty(int preRow, int rowIndex, string indent)
		{
			if (preRow + 1 >= rowIndex)
			{
				return;
			}
			if (hasData)
			{
				writer.Write(",");
			}
			for (int i = preRow + 1; i < rowIndex; i++)
			{
				if (i > preRow + 1)
				{
					writer.Write(",");
				}
				if (isFormatted)
				{
					writer.WriteLine();
				}
				writer.Write(indent);
				writer.Write("null");
			}
			hasData = true;
		}

		/// <summary>
		/// Clears the pending record after writing it, so extra calls write nothing.
		/// </summary>
		private void WriteJsonObject()
		{
			if (_expJsonObject == null)
			{
				return;
			}
			if (hasData)
			{
				writer.Write(',');
				if (isFormatted)
				{
					writer.WriteLine();
				}
			}
			jsonWriter.Write(_expJsonObject, _indent);
			_expJsonObject = null;
			hasData = true;
		}

		/// <summary>
		/// A row whose shallowest filled label is level 1 starts a new record, and deeper rows
		/// merge into the pending one; e.g. under Name/Address over City/Zip headers, a row with
		/// only City filled extends the previous Address.
		/// </summary>
		private void ProcessRowData(JsonWriter jsonWriter, int level, Range range, JsonString[] rowData)
		{
			if (_expJsonObject == null)
			{
				_expJsonObject = new JsonObject();
			}
			else if (level == 1)
			{
				WriteJsonObject();
				_expJsonObject = new JsonObject();
			}
			RowDataToJson(_expJsonObject, _headerRoot, rowData);
		}

		/// <summary>
		/// Recursively writes the label tree with null leaves, doubling the indent at each depth;
		/// names are written raw because the label constructor already quoted them.
		/// </summary>
		private void WriteEmptyTable(JsonHeaderLabel header, StreamWriter writer, string indent)
		{
			writer.Write(indent + "{");
			if (isFormatted)
			{
				writer.WriteLine();
			}
			string text = null;
			if (indent != null)
			{
				text = indent + indent;
			}
			for (int i = 0; i < header.Attributes.Count; i++)
			{
				JsonHeaderLabel jsonHeaderLabel = header.Attributes[i];
				if (i > 0)
				{
					writer.Write(",");
				}
				if (jsonHeaderLabel.Attributes != null)
				{
					writer.Write(text + jsonHeaderLabel.Name + ":");
					WriteEmptyTable(jsonHeaderLabel, writer, text);
					continue;
				}
				if (text != null)
				{
					writer.Write(text);
				}
				writer.Write(jsonHeaderLabel.Name);
				writer.Write(" : null");
				if (isFormatted)
				{
					writer.WriteLine();
				}
			}
			if (indent != null)
			{
				writer.Write(indent);
			}
			writer.Write("}");
			if (isFormatted)
			{
				writer.WriteLine();
			}
		}

		/// <summary>
		/// Reuse happens only when exactly one child of c has data, that child is a branch or c's
		/// only child, and existO already holds that child's name; any other case needs a new
		/// object.
		/// </summary>
		private bool IsNewObject(JsonObject existO, JsonHeaderLabel c)
		{
			bool result = false;
			int num = 0;
			foreach (JsonHeaderLabel attribute in c.Attributes)
			{
				if (attribute._IsDataSet)
				{
					if (attribute.Attributes == null && c.Attributes.Count != 1)
					{
						result = true;
						break;
					}
					if (num > 0)
					{
						result = true;
						break;
					}
					if (existO.Get(attribute.Name, throwExceptionOnNotFound: true) == null)
					{
						result = true;
						break;
					}
					num++;
				}
			}
			return result;
		}

		/// <summary>
		/// A second value for an existing name turns the property into an array; e.g. Address
		/// holding {City:Paris} plus a row with City Lyon becomes
		/// Address:[{City:Paris},{City:Lyon}].
		/// </summary>
		private void RowDataToJson(JsonObject jsonObject, JsonHeaderLabel header, JsonString[] rowData)
		{
			foreach (JsonHeaderLabel attribute in header.Attributes)
			{
				if (!attribute._IsDataSet)
				{
					continue;
				}
				JsonValue jsonValue = null;
				JsonValue jsonValue2 = jsonObject.Get(attribute.Name, throwExceptionOnNotFound: true);
				if (attribute.Attributes == null)
				{
					jsonValue = rowData[attribute._Offset];
				}
				else
				{
					JsonObject jsonObject2 = null;
					if (jsonValue2 == null || attribute.Type == JsonValueType.IsArray)
					{
						jsonObject2 = new JsonObject();
						jsonValue = jsonObject2;
					}
					else
					{
						JsonArray jsonArray = null;
						if (jsonValue2.Type == JsonValueType.IsArray)
						{
							jsonArray = (JsonArray)jsonValue2;
							// Only the last element of the array can still be extended.
							JsonObject jsonObject3 = (JsonObject)jsonArray._Value[jsonArray.Count - 1];
							bool flag = IsNewObject(jsonObject3, attribute);
							if (flag)
							{
								jsonObject2 = new JsonObject();
								// The new object is already added to the array here, so jsonValue
								// stays null and it is not added a second time below.
								jsonArray.Add(jsonObject2);
							}
							else
							{
								jsonObject2 = jsonObject3;
							}
						}
						else
						{
							JsonObject jsonObject4 = (JsonObject)jsonValue2;
							bool flag2 = IsNewObject(jsonObject4, attribute);
							if (flag2)
							{
								jsonObject2 = new JsonObject();
								jsonValue = jsonObject2;
							}
							else
							{
								jsonObject2 = jsonObject4;
							}
						}
					}
					RowDataToJson(jsonObject2, attribute, rowData);
				}
				if (jsonValue != null)
				{
					if (jsonValue2 == null)
					{
						if (attribute.Type == JsonValueType.IsArray)
						{
							JsonArray jsonArray2 = new JsonArray();
							jsonObject.Add(attribute.Name, jsonArray2);
							jsonArray2.Add(jsonValue);
						}
						else
						{
							jsonObject.Add(attribute.Name, jsonValue);
						}
					}
					else
					{
						JsonArray jsonArray3 = null;
						if (jsonValue2.Type == JsonValueType.IsArray)
						{
							jsonArray3 = (JsonArray)jsonValue2;
						}
						else
						{
							jsonArray3 = new JsonArray();
							jsonArray3.Add(jsonValue2);
							jsonObject.Add(attribute.Name, jsonArray3);
						}
						jsonArray3.Add(jsonValue);
					}
				}
				// Clearing the flag leaves the tree unmarked for the next row.
				attribute._IsDataSet = false;
			}
		}

		/// <summary>
		/// Each row made only of text or error values adds labels: a label under an existing column
		/// label becomes its child. A label in an unlabelled column becomes a sibling of the
		/// nearest label to its left. Gathering stops at a row holding other value types, at an
		/// empty row once headers exist, or once every column is labelled. It also stops when the
		/// count of rows with unlabelled columns exceeds MaxLevel.
		/// </summary>
		private void GatherHeaderLabels(Cells cells, CellArea ca)
		{
			_EndHeaderRow = -1;
			headers = null;
			int num = 0;
			string[] array = new string[ca.EndColumn - ca.StartColumn + 1];
			RowCollection rows = cells.Rows;
			for (int i = 0; i < rows.Count; i++)
			{
				Row rowByIndex = rows.GetRowByIndex(i);
				if (rowByIndex.Index < ca.StartRow)
				{
					continue;
				}
				if (rowByIndex.Index > ca.EndRow)
				{
					break;
				}
				bool flag = true;
				bool flag2 = false;
				for (int j = 0; j < array.Length; j++)
				{
					array[j] = null;
				}
				IEnumerator enumerator = rowByIndex.GetEnumerator();
				while (enumerator.MoveNext())
				{
					Cell cell = (Cell)enumerator.Current;
					if (cell.Column < ca.StartColumn)
					{
						continue;
					}
					if (cell.Column > ca.EndColumn)
					{
						break;
					}
					if (cell.IsBlank)
					{
						continue;
					}
					switch (cell.Type)
					{
					case CellValueType.IsString:
					case CellValueType.IsError:
					{
						string stringValue = cell.StringValue;
						if (!string.IsNullOrEmpty(stringValue))
						{
							array[cell.Column - ca.StartColumn] = stringValue;
							flag = false;
						}
						break;
					}
					default:
						flag2 = true;
						break;
					case CellValueType.IsNull:
						break;
					}
					if (flag2)
					{
						break;
					}
				}
				// Leading empty rows are skipped; otherwise the previous row closes the headers,
				// and unlabelled columns get level-1 names, e.g. offset 2 becomes Column3.
				if (flag | flag2)
				{
					if (headers == null)
					{
						if (flag)
						{
							continue;
						}
						headers = new JsonHeaderLabel[ca.EndColumn - ca.StartColumn + 1];
					}
					for (int k = 0; k < headers.Length; k++)
					{
						if (headers[k] == null)
						{
							headers[k] = new JsonHeaderLabel(_headerRoot, "Column" + Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(k + 1), _headerRoot.Level + 1, k, _JsonNameTable);
						}
					}
					_EndHeaderRow = rowByIndex.Index - 1;
					break;
				}
				bool flag3 = false;
				if (headers == null)
				{
					if (array[0] == null)
					{
						flag3 = true;
					}
					headers = new JsonHeaderLabel[ca.EndColumn - ca.StartColumn + 1];
					// The root holds slot 0 until column 0 gets a label, so the left walk below
					// can end on it.
					headers[0] = _headerRoot;
				}
				for (int l = 0; l < array.Length; l++)
				{
					if (array[l] == null)
					{
						continue;
					}
					JsonHeaderLabel jsonHeaderLabel = headers[l];
					JsonHeaderLabel parent = jsonHeaderLabel;
					int num4 = l;
					// For an unlabelled column, the code walks left and takes the parent of the
					// nearest label; e.g. with Address above column 1, City in column 1 and Zip in
					// column 2 of the next row both end up under Address.
					while (jsonHeaderLabel == null)
					{
						num4--;
						if (num4 < 0)
						{
							jsonHeaderLabel = _headerRoot;
							parent = jsonHeaderLabel;
							break;
						}
						jsonHeaderLabel = headers[num4];
						if (jsonHeaderLabel != null)
						{
							parent = jsonHeaderLabel.Parent;
							break;
						}
					}
					// Only the root lacks a parent, so this happens when the first header row has
					// text right of an empty first column; clearing headers makes the caller write
					// the range flat.
					if (parent == null)
					{
						headers = null;
						return;
					}
					headers[l] = new JsonHeaderLabel(parent, array[l], parent.Level + 1, l, _JsonNameTable);
				}
				_EndHeaderRow = rowByIndex.Index;
				int num3 = 0;
				for (int m = 0; m < headers.Length; m++)
				{
					if (headers[m] == null)
					{
						if (flag3 || num == saveOptions.MaxLevel)
						{
							headers[m] = new JsonHeaderLabel(_headerRoot, "Column" + Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(m + 1), 0, m, _JsonNameTable);
						}
						else
						{
							num3++;
						}
					}
				}
				// Another row is read only while some column lacks a label and the level count
				// stays within MaxLevel.
				if (num3 != 0)
				{
					num++;
					if (num <= saveOptions.MaxLevel)
					{
						continue;
					}
				}
				break;
			}
		}
	}
}
