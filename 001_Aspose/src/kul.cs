/*
 * Holds three unrelated types. JsonExporter writes worksheet cells as JSON: it delegates to a
 * whole-workbook writer, to a flat row writer, or to its own nested mode. The nested mode builds a
 * tree of header paths from one or more header rows and groups the data rows below into nested
 * objects and arrays. TriangleShape computes an isosceles triangle outline, and an inner rectangle
 * for layout, from an adjustment value and the flip mode. PropertyCollection2 keeps records by
 * identifier in insertion order and merges duplicates only for a fixed set of keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Json;
using Aspose.Cells.Utility;

/// <summary>
/// Provides a series of methods to export spreadsheet data to JSON formatted data.
/// </summary>
internal sealed class JsonExporter : IStreamFinalizer, IDisposable, ICountable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Workbook book;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private JsonSaveOptions options;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private StringPool stringPool;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal StreamWriter writer;

	/// <summary>
	/// Whether the nested writer emits line breaks; set from a non-empty Indent option at the start
	/// of WriteNested.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool indentEnabled;

	/// <summary>
	/// True once anything has been written inside the nested output array, so later items are
	/// preceded by a comma.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool hasItems;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string indent;

	/// <summary>
	/// Set by Close when several sheets or ExportAsObject are requested; ExportSheet then writes
	/// each sheet's escaped name as a key before its value.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool writeSheetNames;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private PathNode rootNode;

	/// <summary>
	/// One header node per column of the export area, indexed by column offset from the area's
	/// start column; null when no usable header was found.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private PathNode[] columnNodes;

	/// <summary>
	/// Record being built across consecutive data rows; it is written and cleared by
	/// FlushCurrentObject.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private NamedValueList currentObject;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private JsonWriter jsonWriter;

	/// <summary>
	/// Row index after which data rows begin, or -1 when BuildHeader found no header.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int headerRow;

	/// <summary>
	/// Constructor.
	/// </summary>
	internal JsonExporter(Workbook workbook, SaveOptions saveOptions)
	{
		book = workbook;
		options = ToJsonSaveOptions(saveOptions);
		stringPool = new StringPool();
	}

	internal JsonExporter(Range range, SaveOptions saveOptions)
	{
		// The range form narrows the options to the range's own sheet and cell area, so only that
		// block is exported.
		book = range.OwnerCells.GetOwner().GetWorkbook();
		options = ToJsonSaveOptions(saveOptions);
		options.SheetIndexArray = new int[1] { range.Worksheet.Index };
		options.ExportArea = range.InnerArea;
		stringPool = new StringPool();
	}

	private JsonSaveOptions ToJsonSaveOptions(SaveOptions saveOptions)
	{
		// A JsonSaveOptions argument is kept as the same instance, so changes made here and in
		// WriteNested are visible on the caller's object; other option types are copied into a new
		// one.
		JsonSaveOptions jsonSaveOptions = saveOptions as JsonSaveOptions;
		if (jsonSaveOptions == null)
		{
			jsonSaveOptions = new JsonSaveOptions();
			jsonSaveOptions.CopyFrom(saveOptions);
		}
		return jsonSaveOptions;
	}

	/// <summary>
	/// Clears resources.
	/// </summary>
	public void Finish()
	{
		// Close reads both fields, so it has to run before Finish or Dispose.
		book = null;
		options = null;
	}

	public void Dispose()
	{
		Finish();
	}

	/// <summary>
	/// Gets the saving format.
	/// </summary>
	public int Count()
	{
		// Fixed code returned unchanged on every call.
		return 16777745;
	}

	/// <summary>
	/// Saves it in specified stream.
	/// </summary>
	/// <param name="stream"></param>
	public void Close(Stream stream)
	{
		// With ToExcelStruct the whole workbook goes through one of two dedicated writers and none
		// of the per-sheet output below is produced.
		if (options.ToExcelStruct)
		{
			if (options.UseWorkbookWriter)
			{
				WorkbookJsonWriter workbookWriter = new WorkbookJsonWriter(book, options);
				workbookWriter.WriteToStream(stream);
			}
			else
			{
				JsonWriterBase baseWriter = new JsonWriterBase(book, options);
				baseWriter.Write(stream);
			}
			return;
		}
		if (options.SheetSchemas != null)
		{
			// Schemas are matched to worksheets by position in the array; empty or null entries
			// leave that sheet without a schema cache.
			for (int i = 0; i < options.SheetSchemas.Length; i++)
			{
				string text = options.SheetSchemas[i];
				if (!string.IsNullOrEmpty(text))
				{
					Worksheet worksheet = book.Worksheets[i];
					JsonReader reader = new JsonReader(text, worksheet.Owner.GetWorkbook().Settings.GetFormatSupplier());
					DataNode schemaRoot = reader.ReadValue();
					worksheet.SchemaCache = new ImageCache();
					// The loader is chosen by whether the schema text contains either of two
					// marker strings; both store kinds into the sheet's SchemaCache, which
					// WriteNested reads later.
					if (text.IndexOf(StringTable.Get(-301273610)) != -1 || text.IndexOf(StringTable.Get(-301273632)) != -1)
					{
						JsonUtility.LoadSchema(worksheet.SchemaCache, (string)null, ValueKind2.IsObject, schemaRoot);
					}
					else
					{
						JsonUtility.LoadSchemaValue(worksheet.SchemaCache, null, ValueKind2.IsObject, schemaRoot);
					}
				}
			}
		}
		int[] array = options.SheetIndexes;
		// Without explicit indexes every sheet is exported in workbook order, e.g. three sheets
		// give {0, 1, 2}.
		if (array == null)
		{
			array = new int[book.Worksheets.Count];
			for (int j = 0; j < array.Length; j++)
			{
				array[j] = j;
			}
		}
		writer = new StreamWriter(stream);
		// Several sheets, or ExportAsObject, wrap the output in an object keyed by sheet name. The
		// closing test uses the same condition, so the open and close always match.
		if (array.Length > 1 || options.ExportAsObject)
		{
			writer.WriteLine(StringTable.Get(-301353930));
			writeSheetNames = true;
		}
		for (int k = 0; k < array.Length; k++)
		{
			ExportSheet(array[k]);
			// A separator goes between sheets only, never after the last one.
			if (k != array.Length - 1)
			{
				writer.WriteLine(StringTable.Get(-301353964));
			}
		}
		if (array.Length > 1 || options.ExportAsObject)
		{
			writer.WriteLine();
			writer.Write(StringTable.Get(-301353898));
		}
		writer.Flush();
	}

	internal void ExportSheet(int sheetIndex)
	{
		Cells cells = book.Worksheets[sheetIndex].Cells;
		Range range = null;
		// A defined ExportArea wins; otherwise the range spans the used data block, e.g. data in
		// B2:D5 gives min row 1, min column 1, max row 4, max column 3, so a 4-row by 3-column
		// range at (1, 1).
		if (!options.ExportArea.IsUndefined())
		{
			range = new Range(options.ExportArea, cells);
		}
		else
		{
			int minDataRow = cells.MinDataRow;
			int minDataColumn = cells.MinDataColumn;
			int maxDataRow = cells.MaxDataRow;
			int maxDataColumn = cells.MaxDataColumn;
			// Negative maxima mean the sheet holds no data, so range stays null and nothing but an
			// optional placeholder is written.
			if (maxDataRow >= 0 && maxDataColumn >= 0)
			{
				range = cells.CreateRange(minDataRow, minDataColumn, maxDataRow - minDataRow + 1, maxDataColumn - minDataColumn + 1);
			}
		}
		if (writeSheetNames)
		{
			writer.Write(JsonWriter.EscapeString(cells.Sheet.Name) + StringTable.Get(-301351153));
			// A sheet name key needs a value even for an empty sheet, so a fixed placeholder is
			// written in its place.
			if (range == null)
			{
				writer.Write(StringTable.Get(-301358181));
			}
		}
		if (range != null)
		{
			if (options.ExportNestedStructure)
			{
				WriteNested(range, writer);
				return;
			}
			RangeJsonWriter rangeWriter = new RangeJsonWriter(range, options);
			rangeWriter.WriteRows(writer);
		}
	}

	private void WriteNested(Range range, StreamWriter output)
	{
		hasItems = false;
		indentEnabled = !string.IsNullOrEmpty(options.Indent);
		if (indentEnabled)
		{
			indent = options.Indent;
		}
		Cells cells = range.OwnerCells;
		CellArea area = range.InnerArea;
		rootNode = new PathNode(null, StringTable.Get(-301266080), 0, 0, stringPool);
		BuildHeader(cells, area);
		// Without a usable header the flat writer is used; HasHeaderRow is forced off only when
		// the caller did not set it explicitly.
		if (columnNodes == null || headerRow == -1)
		{
			if (!options.HeaderRowSpecified)
			{
				options.HasHeaderRow = false;
			}
			RangeJsonWriter rangeWriter = new RangeJsonWriter(range, options);
			rangeWriter.WriteRows(output);
			return;
		}
		bool nested = false;
		// Nesting is needed only when some column sits deeper than the first level below the root;
		// a single-level header is written by the flat writer.
		foreach (PathNode node in columnNodes)
		{
			if (node.Position > 1)
			{
				nested = true;
				break;
			}
		}
		if (!nested)
		{
			RangeJsonWriter flatWriter = new RangeJsonWriter(range, options);
			flatWriter.WriteRows(output);
			return;
		}
		output.Write('[');
		// A schema loaded in Close can override the kind of each column's parent group by path,
		// for example forcing a group to be collected into an array.
		if (cells.Sheet.SchemaCache != null)
		{
			for (int n = 0; n < columnNodes.Length; n++)
			{
				if (columnNodes[n].Parent != null && columnNodes[n].Parent.Path != null)
				{
					object kind = cells.Sheet.SchemaCache.entries[columnNodes[n].Parent.Path];
					if (kind != null)
					{
						columnNodes[n].Parent.Extent = (ValueKind2)kind;
					}
				}
			}
		}
		TextOperand[] values = new TextOperand[columnNodes.Length];
		RowCollection rows = cells.Rows;
		int lastRow = headerRow;
		jsonWriter = new JsonWriter(output, options.Indent, false);
		int rowIndex = 0;
		Cell cell;
		// Rows are walked in storage order, so absent rows never appear; rows up to headerRow are
		// header rows and are skipped.
		while (rowIndex < rows.Count)
		{
			Row row = rows.GetRowByIndex(rowIndex);
			if (row.Index > headerRow)
			{
				if (row.Index > area.EndRow)
				{
					break;
				}
				// A gap in row indexes ends the current record, e.g. lastRow 4 followed by row 6
				// flushes before row 6 is added.
				if (lastRow + 1 != row.Index)
				{
					FlushCurrentObject();
				}
				for (int v = 0; v < values.Length; v++)
				{
					values[v] = null;
				}
				// minLevel becomes the shallowest header level among filled columns; AddRow uses
				// it to decide whether this row starts a new record.
				int minLevel = columnNodes.Length;
				string text = null;
				IEnumerator enumerator = row.GetEnumerator();
				while (enumerator.MoveNext())
				{
					cell = (Cell)enumerator.Current;
					if (area.StartColumn > cell.Column)
					{
						continue;
					}
					if (cell.Column > area.EndColumn)
					{
						break;
					}
					int column = cell.Column - area.StartColumn;
					// Skipped cells leave their slot null and do not mark their header node.
					if (cell.ShouldSkip())
					{
						continue;
					}
					bool isRaw = false;
					switch (cell.Type)
					{
					case CellValueType.IsDateTime:
						text = cell.StringValue;
						break;
					case CellValueType.IsNumeric:
						// Numbers are unformatted and marked raw unless ExportAsString asks for
						// display text; booleans are always marked raw.
						if (options.ExportAsString)
						{
							text = cell.StringValue;
						}
						else
						{
							text = cell.GetStringValue(CellValueFormatStrategy.None);
							isRaw = true;
						}
						break;
					case CellValueType.IsBool:
						text = (cell.BoolValue ? StringTable.Get(-301353507) : StringTable.Get(-301353503));
						isRaw = true;
						break;
					default:
					{
						// A non-zero HyperlinkExportType replaces linked cell text with the link
						// target, or with its HTML form for HtmlString.
						if (options.HyperlinkExportType != 0)
						{
							Hyperlink hyperlink = cell.GetHyperlink();
							if (hyperlink != null)
							{
								text = hyperlink.Target;
								if (options.HyperlinkExportType == JsonExportHyperlinkType.HtmlString)
								{
									text = hyperlink.ToHtml();
								}
							}
							else
							{
								text = cell.StringValue;
							}
						}
						else
						{
							text = cell.StringValue;
						}
						break;
					}
					}
					values[column] = new TextOperand(text, isRaw);
					columnNodes[column].MarkDirty();
					if (columnNodes[column].Position < minLevel)
					{
						minLevel = columnNodes[column].Position;
					}
				}
				// text is reset per row and stays null when no cell in the area was read, so the
				// row counts as empty and ends the current record.
				if (text == null)
				{
					FlushCurrentObject();
				}
				else
				{
					if (!options.SkipEmptyRows)
					{
						WriteEmptyRows(lastRow, row.Index, indent);
					}
					// Empty cells are filled with empty values and also lower minLevel, so an
					// empty top-level column can start a new record just like a filled one.
					if (options.ExportEmptyCells)
					{
						for (int e = 0; e < values.Length; e++)
						{
							if (values[e] == null)
							{
								values[e] = TextOperand.Empty.Clone();
								if (columnNodes[e].Position < minLevel)
								{
									minLevel = columnNodes[e].Position;
								}
							}
						}
					}
					lastRow = row.Index;
					AddRow(jsonWriter, minLevel, range, values);
				}
			}
			rowIndex++;
		}
		// The last record is still pending after the loop and is written here.
		FlushCurrentObject();
		// With no data rows at all, the header tree itself is written so the output still shows
		// the structure.
		if (!hasItems)
		{
			WriteHeaderTree(rootNode, output, indent);
		}
		RangeJsonWriter.WriteWorkbookHeader(book, output, indentEnabled);
		output.Write(']');
	}

	private void WriteEmptyRows(int previousRow, int currentRow, string rowIndent)
	{
		// Writes one placeholder per missing row index, e.g. previous 3 and current 6 give two
		// placeholders for rows 4 and 5; adjacent rows write nothing.
		if (previousRow + 1 >= currentRow)
		{
			return;
		}
		if (hasItems)
		{
			writer.Write(StringTable.Get(-301353964));
		}
		for (int i = previousRow + 1; i < currentRow; i++)
		{
			if (indentEnabled)
			{
				writer.WriteLine();
			}
			writer.Write(rowIndent);
			writer.Write(StringTable.Get(-301362347));
		}
		hasItems = true;
	}

	private void FlushCurrentObject()
	{
		// Every item but the first is preceded by a comma, and a line break when indenting.
		if (currentObject != null)
		{
			if (hasItems)
			{
				writer.Write(',');
				if (indentEnabled)
				{
					writer.WriteLine();
				}
			}
			jsonWriter.WriteValue((DataNode)currentObject, indent);
			currentObject = null;
			hasItems = true;
		}
	}

	private void AddRow(JsonWriter output, int level, Range range, TextOperand[] values)
	{
		// A top-level value starts a new record; deeper-only rows merge into the current one, e.g.
		// a row filling only a nested column adds to the record opened by the row above.
		if (currentObject == null)
		{
			currentObject = new NamedValueList();
		}
		else if (level == 1)
		{
			FlushCurrentObject();
			currentObject = new NamedValueList();
		}
		FillObject(currentObject, rootNode, values);
	}

	private void WriteHeaderTree(PathNode node, StreamWriter output, string nodeIndent)
	{
		output.Write(nodeIndent + StringTable.Get(-301353930));
		if (indentEnabled)
		{
			output.WriteLine();
		}
		string childIndent = null;
		if (nodeIndent != null)
		{
			// The indent doubles per level instead of growing by one step: with two spaces,
			// children get four and grandchildren eight.
			childIndent = nodeIndent + nodeIndent;
		}
		for (int i = 0; i < node.Children.Count; i++)
		{
			PathNode child = node.Children[i];
			if (child.Children != null)
			{
				WriteHeaderTree(child, output, childIndent);
				continue;
			}
			if (childIndent != null)
			{
				output.Write(childIndent);
			}
			output.Write(child.FullName);
			output.Write(StringTable.Get(-301273646));
			if (indentEnabled)
			{
				output.WriteLine();
			}
		}
		if (nodeIndent != null)
		{
			output.Write(nodeIndent);
		}
		output.Write(StringTable.Get(-301353898));
		if (indentEnabled)
		{
			output.WriteLine();
		}
	}

	/// <summary>
	/// Returns false only when exactly one child of the group is dirty, that child is a nested
	/// group or the group's sole child, and the target already holds a value under its name;
	/// otherwise the row goes into a fresh object.
	/// </summary>
	private bool NeedsNewObject(NamedValueList target, PathNode parentNode)
	{
		bool result = false;
		int count = 0;
		foreach (PathNode item in parentNode.Children)
		{
			if (!item.IsDirty)
			{
				continue;
			}
			if (item.Children == null && parentNode.Children.Count != 1)
			{
				result = true;
				break;
			}
			if (count > 0)
			{
				result = true;
				break;
			}
			if (target.GetValueOrDefault(item.FullName, true) == null)
			{
				result = true;
				break;
			}
			count++;
		}
		return result;
	}

	private void FillObject(NamedValueList target, PathNode parentNode, TextOperand[] values)
	{
		// Only nodes marked dirty for the current row are written; clearing the flag at the end
		// keeps the next row from reusing them.
		foreach (PathNode item in parentNode.Children)
		{
			if (!item.IsDirty)
			{
				continue;
			}
			DataNode value = null;
			DataNode existing = target.GetValueOrDefault(item.FullName, true);
			if (item.Children == null)
			{
				value = values[item.Index];
			}
			else
			{
				NamedValueList child = null;
				// A missing group, or one whose kind is array, always gets a new object.
				if (existing == null || item.Extent == ValueKind2.IsArray)
				{
					child = new NamedValueList();
					value = child;
				}
				else
				{
					ArrayNode arrayNode = null;
					// When the group is already an array, the row either extends its last object
					// or appends a new object directly, leaving value null so nothing is stored
					// twice below.
					if (existing.GetKind() == ValueKind2.IsArray)
					{
						arrayNode = (ArrayNode)existing;
						NamedValueList last = (NamedValueList)arrayNode.Items[arrayNode.ItemCount() - 1];
						if (NeedsNewObject(last, item))
						{
							child = new NamedValueList();
							arrayNode.AddItem((DataNode)child);
						}
						else
						{
							child = last;
						}
					}
					else
					{
						NamedValueList current = (NamedValueList)existing;
						// Example: group b holds {c: x} and has children c and d; a row filling
						// only c is a dirty leaf among two children, so a new object is made and b
						// becomes [{c: x}, {c: y}].
						if (NeedsNewObject(current, item))
						{
							child = new NamedValueList();
							value = child;
						}
						else
						{
							child = current;
						}
					}
				}
				FillObject(child, item, values);
			}
			if (value != null)
			{
				// New names are stored as is, or wrapped in a one-item array when the node's kind
				// is array.
				if (existing == null)
				{
					if (item.Extent == ValueKind2.IsArray)
					{
						ArrayNode newArray = new ArrayNode();
						target.SetValue(item.FullName, (DataNode)newArray);
						newArray.AddItem(value);
					}
					else
					{
						target.SetValue(item.FullName, value);
					}
				}
				else
				{
					ArrayNode valueArray = null;
					// A repeated name turns the existing value into an array and appends, so a
					// leaf filled on two merged rows yields [x, y].
					if (existing.GetKind() == ValueKind2.IsArray)
					{
						valueArray = (ArrayNode)existing;
					}
					else
					{
						valueArray = new ArrayNode();
						valueArray.AddItem(existing);
						target.SetValue(item.FullName, (DataNode)valueArray);
					}
					valueArray.AddItem(value);
				}
			}
			item.IsDirty = false;
		}
	}

	private void BuildHeader(Cells cells, CellArea area)
	{
		// Starts from no header; any early return leaves columnNodes null or headerRow -1 for
		// WriteNested to fall back on.
		headerRow = -1;
		columnNodes = null;
		int headerCount = 0;
		string[] names = new string[area.EndColumn - area.StartColumn + 1];
		RowCollection rows = cells.Rows;
		for (int i = 0; i < rows.Count; i++)
		{
			Row row = rows.GetRowByIndex(i);
			if (row.Index < area.StartRow)
			{
				continue;
			}
			if (row.Index > area.EndRow)
			{
				break;
			}
			bool isEmptyRow = true;
			bool hasData = false;
			for (int j = 0; j < names.Length; j++)
			{
				names[j] = null;
			}
			IEnumerator enumerator = row.GetEnumerator();
			while (enumerator.MoveNext())
			{
				Cell cell = (Cell)enumerator.Current;
				if (area.StartColumn > cell.Column)
				{
					continue;
				}
				if (cell.Column > area.EndColumn)
				{
					break;
				}
				if (cell.ShouldSkip())
				{
					continue;
				}
				// Only string and error cells count as header names; any other non-null cell marks
				// the row as data and ends the scan of that row.
				switch (cell.Type)
				{
				case CellValueType.IsNull:
					break;
				case CellValueType.IsString:
				case CellValueType.IsError:
				{
					string text = cell.StringValue;
					if (!string.IsNullOrEmpty(text))
					{
						names[cell.Column - area.StartColumn] = text;
						isEmptyRow = false;
					}
					break;
				}
				default:
					hasData = true;
					break;
				}
				if (hasData)
				{
					break;
				}
			}
			// An empty row before any header row is skipped; a data row, or an empty row after
			// header rows, ends the header.
			if (isEmptyRow || hasData)
			{
				if (columnNodes == null)
				{
					if (isEmptyRow)
					{
						continue;
					}
					// A data row with no header above it gets generated names for all columns, and
					// data starts at this row.
					columnNodes = new PathNode[area.EndColumn - area.StartColumn + 1];
				}
				for (int k = 0; k < columnNodes.Length; k++)
				{
					if (columnNodes[k] == null)
					{
						// Generated names are a fixed prefix plus the 1-based column number, e.g.
						// the third column gets the prefix followed by 3.
						columnNodes[k] = new PathNode(rootNode, StringTable.Get(-301353024) + NumberFormatter.Format(k + 1), rootNode.Position + 1, k, stringPool);
					}
				}
				// Header ends just before this row.
				headerRow = row.Index - 1;
				return;
			}
			bool startsWithoutName = false;
			if (columnNodes == null)
			{
				if (names[0] == null)
				{
					startsWithoutName = true;
				}
				columnNodes = new PathNode[area.EndColumn - area.StartColumn + 1];
				// The root stands in for the first column so that a name there gets the root as
				// parent.
				columnNodes[0] = rootNode;
			}
			for (int l = 0; l < names.Length; l++)
			{
				// A name under an existing node of the same column becomes its child; otherwise it
				// becomes a sibling of the nearest node to its left, or a child of the root when
				// none exists.
				if (names[l] == null)
				{
					continue;
				}
				PathNode node = columnNodes[l];
				PathNode parent = node;
				int previous = l;
				while (node == null)
				{
					previous--;
					if (previous >= 0)
					{
						node = columnNodes[previous];
						if (node == null)
						{
							continue;
						}
						parent = node.Parent;
						break;
					}
					node = rootNode;
					parent = node;
					break;
				}
				// A null parent occurs when the leftward walk reaches the root placeholder; the
				// nested header is then abandoned.
				if (parent == null)
				{
					columnNodes = null;
					return;
				}
				columnNodes[l] = new PathNode(parent, names[l], parent.Position + 1, l, stringPool);
			}
			headerRow = row.Index;
			int missing = 0;
			for (int m = 0; m < columnNodes.Length; m++)
			{
				if (columnNodes[m] == null)
				{
					// After the last allowed header row, or when the first column started without
					// a name, columns still unnamed get generated names at level 0; otherwise they
					// are counted and another header row is read.
					if (startsWithoutName || headerCount == options.HeaderRowLimit)
					{
						columnNodes[m] = new PathNode(rootNode, StringTable.Get(-301353024) + NumberFormatter.Format(m + 1), 0, m, stringPool);
					}
					else
					{
						missing++;
					}
				}
			}
			if (missing == 0)
			{
				break;
			}
			headerCount++;
			// At most HeaderRowLimit + 1 rows are read as header rows.
			if (headerCount > options.HeaderRowLimit)
			{
				break;
			}
		}
	}
}

/// <summary>
/// Represents a triangle shape.
/// </summary>
internal sealed class TriangleShape : ShapeBase
{
	/// <summary>
	/// Constructor of the triangle.
	/// </summary>
	internal TriangleShape(RenderContext sort, float left, float top, ShapeRenderer2 options)
		: base(sort, left, top, (ShapeObject)options)
	{
	}

	/// <summary>
	/// This method returns triangle shape.
	/// </summary>
	/// <param name="rect">bounds rectangle.</param>
	/// <returns>returns GraphicsPath</returns>
	internal override GraphicsPath CreatePath(RectangleF rect)
	{
		GraphicsPath path = new GraphicsPath();
		PointF[] points = new PointF[3];
		// The apex position comes from the first adjustment scaled by ShapeScale, or is the
		// horizontal centre when there are no adjustments.
		float apex = ((RenderContext2.GetFrame().Adjustments.Count <= 0) ? rect.Width / 2f : rect.Width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale);
		switch (RenderContext2.FlipMode)
		{
		// Flip modes 1 and 4 put the apex on the top edge; 2 and 3 put it on the bottom edge,
		// turning the triangle upside down.
		case 1:
		case 4:
			points[0] = new PointF(apex + OffsetX, OffsetY);
			points[1] = new PointF(rect.Width + OffsetX, rect.Height + OffsetY);
			points[2] = new PointF(OffsetX, rect.Height + OffsetY);
			break;
		case 2:
		case 3:
			points[0] = new PointF(OffsetX, OffsetY);
			points[1] = new PointF(rect.Width + OffsetX, OffsetY);
			points[2] = new PointF(apex + OffsetX, rect.Height + OffsetY);
			break;
		}
		path.AddLine(points[0], points[1]);
		path.AddLine(points[1], points[2]);
		path.AddLine(points[2], points[0]);
		path.CloseFigure();
		return path;
	}

	internal override void Layout(RectangleF rect)
	{
		// Content is laid out in the smaller rectangle inside the triangle, not in the full
		// bounds.
		rect = GetInnerBounds(rect);
		base.Layout(rect);
	}

	private RectangleF GetInnerBounds(RectangleF rect)
	{
		PointF[] points = new PointF[3];
		float apex = ((RenderContext2.GetFrame().Adjustments.Count <= 0) ? rect.Width / 2f : rect.Width * Convert.ToSingle(((IndexPair2)RenderContext2.GetFrame().Adjustments[0]).GetRow()) / ShapeScale);
		switch (RenderContext2.FlipMode)
		{
		case 1:
		case 4:
			points[0] = new PointF(apex + OffsetX, OffsetY);
			points[1] = new PointF(rect.Width + OffsetX, rect.Height + OffsetY);
			points[2] = new PointF(OffsetX, rect.Height + OffsetY);
			break;
		case 2:
		case 3:
			points[0] = new PointF(OffsetX, OffsetY);
			points[1] = new PointF(rect.Width + OffsetX, OffsetY);
			points[2] = new PointF(apex + OffsetX, rect.Height + OffsetY);
			break;
		}
		// Example: width 100, height 80, apex 50, zero offsets, mode 1 give points (50,0),
		// (100,80), (0,80), so x 25, y 40, width 75 - 25 = 50, height 40.
		float x = (points[2].X + points[0].X) / 2f;
		float y = (points[2].Y + points[0].Y) / 2f;
		float width = (points[1].X + points[0].X) / 2f - x;
		float height = rect.Height / 2f;
		return new RectangleF(x, y, width, height);
	}
}

/// <summary>
/// Represents a collection that have auxiliary index.
/// </summary>
internal sealed class PropertyCollection2
{
	/// <summary>
	/// The dictionary gives lookup by identifier, and order keeps insertion order for ToMap and
	/// IsEmpty; Add, Remove and Reset change both together.
	/// </summary>
	private Dictionary<ObjectIdentifier, CertificateRecord> entries = new Dictionary<ObjectIdentifier, CertificateRecord>();

	private List<ObjectIdentifier> order = new List<ObjectIdentifier>();

	public PropertyCollection2()
	{
	}

	/// <summary>
	/// Only these identifiers may occur twice; a second Add for them merges content instead of
	/// throwing.
	/// </summary>
	private static readonly HashSet<ObjectIdentifier> mergeableKeys = new HashSet<ObjectIdentifier>
	{
		OrderedKeyMap.ConstantKey05,
		OrderedKeyMap.ConstantKey06,
		OrderedKeyMap.ConstantKey01,
		OrderedKeyMap.ConstantKey14
	};

	public void Add(ObjectIdentifier identifier, bool critical, IStreamBase value)
	{
		Add(identifier, critical, (WritableContent)value.Open());
	}

	public void Add(ObjectIdentifier identifier, bool critical, WritableContent value)
	{
		CertificateRecord existing;
		// A repeated identifier goes to MergeDuplicate, which throws unless the identifier is
		// mergeable.
		if (entries.TryGetValue(identifier, out existing))
		{
			MergeDuplicate(existing, identifier, critical, value.ToBytesOf(StringTable.Get(-301979465)));
		}
		else
		{
			AddEntry(identifier, new CertificateRecord(critical, (BodyBlock)new BigIntegerValue(value)));
		}
	}

	public void Add(ObjectIdentifier identifier, bool critical, byte[] value)
	{
		CertificateRecord existing;
		if (entries.TryGetValue(identifier, out existing))
		{
			MergeDuplicate(existing, identifier, critical, value);
		}
		else
		{
			AddEntry(identifier, new CertificateRecord(critical, (BodyBlock)BigIntegerValue.FromBytes(value)));
		}
	}

	public void Add(ObjectIdentifier identifier, CertificateRecord record)
	{
		// Unlike the other Add overloads, a ready record is never merged; any duplicate throws.
		if (Contains(identifier))
		{
			string text = StringTable.Get(-301743672);
			throw new ArgumentException(text + (identifier == null ? null : identifier.ToString()) + StringTable.Get(-301743809));
		}
		AddEntry(identifier, record);
	}

	public void Add(CompositeKey3 key)
	{
		Add(key.GetPrimary(), key.CreatePair());
	}

	public void AddAll(OrderedKeyMap map)
	{
		foreach (ObjectIdentifier key in map.GetKeys())
		{
			CertificateRecord record = map.GetRecord(key);
			// Goes through the byte-array Add, so duplicates from the map are merged or rejected
			// by the same rules.
			Add(key, record.IsCritical(), record.GetContent().GetBytes());
		}
	}

	public OrderedKeyMap ToMap()
	{
		// Hands the current list and dictionary to the map, keeping insertion order.
		return new OrderedKeyMap((IList<ObjectIdentifier>)order, (IDictionary<ObjectIdentifier, CertificateRecord>)entries);
	}

	public bool Contains(ObjectIdentifier identifier)
	{
		return entries.ContainsKey(identifier);
	}

	public bool IsEmpty()
	{
		return order.Count < 1;
	}

	public void Remove(ObjectIdentifier identifier)
	{
		if (!Contains(identifier))
		{
			string text = StringTable.Get(-301743672);
			throw new InvalidOperationException(text + (identifier == null ? null : identifier.ToString()) + StringTable.Get(-301743838));
		}
		order.Remove(identifier);
		entries.Remove(identifier);
	}

	public void Replace(ObjectIdentifier identifier, bool critical, IStreamBase value)
	{
		Replace(identifier, critical, (WritableContent)value.Open());
	}

	public void Replace(ObjectIdentifier identifier, bool critical, WritableContent value)
	{
		Replace(identifier, new CertificateRecord(critical, (BodyBlock)new BigIntegerValue(value)));
	}

	public void Replace(ObjectIdentifier identifier, bool critical, byte[] value)
	{
		Replace(identifier, new CertificateRecord(critical, (BodyBlock)BigIntegerValue.FromBytes(value)));
	}

	public void Replace(ObjectIdentifier identifier, CertificateRecord record)
	{
		if (!Contains(identifier))
		{
			string text = StringTable.Get(-301743672);
			throw new InvalidOperationException(text + (identifier == null ? null : identifier.ToString()) + StringTable.Get(-301743838));
		}
		// Replacing keeps the identifier's original position in order.
		entries[identifier] = record;
	}

	public void Replace(CompositeKey3 key)
	{
		Replace(key.GetPrimary(), key.CreatePair());
	}

	public void Reset()
	{
		// Fresh containers are created, so a map produced earlier by ToMap does not see the
		// clearing.
		entries = new Dictionary<ObjectIdentifier, CertificateRecord>();
		order = new List<ObjectIdentifier>();
	}

	private void AddEntry(ObjectIdentifier identifier, CertificateRecord record)
	{
		order.Add(identifier);
		entries.Add(identifier, record);
	}

	private void MergeDuplicate(CertificateRecord existing, ObjectIdentifier identifier, bool critical, byte[] value)
	{
		if (!mergeableKeys.Contains(identifier))
		{
			string text = StringTable.Get(-301743672);
			throw new ArgumentException(text + (identifier == null ? null : identifier.ToString()) + StringTable.Get(-301743809));
		}
		Asn1Collection first = Asn1Collection.FromObject((object)existing.GetContent().GetBytes());
		Asn1Collection second = Asn1Collection.FromObject((object)value);
		// The old and new contents are combined into one two-element DER sequence, and the merged
		// record is critical when either part was.
		DerSequence sequence = DerSequence.FromCollections(new Asn1Collection[2] { first, second });
		entries[identifier] = new CertificateRecord(existing.IsCritical() | critical, (BodyBlock)new BigIntegerValue((WritableContent)sequence));
	}
}
