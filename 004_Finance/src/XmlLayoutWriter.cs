/*
 * Serializes one sheet model as an XML document through an XmlTextWriter. WriteDocument is the
 * entry point: it opens a root element and calls the section writers in a fixed order (namespaces,
 * dimension, views, format properties, columns, rows, schema items, field lists, attachments,
 * optional suffix, lookups), so the output follows that sequence. The constructor takes the
 * session and sheet from the ColumnBuilder and reads the reference option once. Style indexes are
 * translated through tableBuilder.headerIndexMap wherever a style is written, and every element
 * and attribute name comes from StringTable2.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Xml;

internal sealed class XmlLayoutWriter
{
	/// <summary>
	/// Taken from builder.model; its GetItems layout width and height drive every width
	/// calculation.
	/// </summary>
	private DocumentSession session;

	/// <summary>
	/// Taken from builder.table; the source of cell, row, column and view data for every section.
	/// </summary>
	private Worksheet2 sheet;

	private ColumnBuilder builder;

	private WorkbookTableBuilder tableBuilder;

	/// <summary>
	/// Cache from column index to column name, filled lazily by GetCellReference so each column
	/// name is computed once per writer.
	/// </summary>
	private Hashtable columnNames;

	/// <summary>
	/// Read once from options.GetActive(); when true every cell gets a reference attribute,
	/// otherwise only cells that do not directly follow the previously written cell.
	/// </summary>
	private bool writeAllReferences;

	private ArrayList deferredItems;

	private ActiveOptions options;

	internal XmlLayoutWriter(ColumnBuilder builder, WorkbookTableBuilder tableBuilder, ActiveOptions options)
	{
		this.builder = builder;
		this.session = builder.model;
		this.sheet = builder.table;
		this.tableBuilder = tableBuilder;
		// Used only as a capacity hint; zero or negative values fall back to a default Hashtable,
		// because Hashtable rejects a negative capacity.
		if (this.sheet.CellTable().GetFixedOrDefault((short)0) > 0)
		{
			this.columnNames = new Hashtable(this.sheet.CellTable().GetFixedOrDefault((short)0));
		}
		else
		{
			this.columnNames = new Hashtable();
		}
		this.options = options;
		this.writeAllReferences = options.GetActive();
		this.deferredItems = new ArrayList();
	}

	/// <summary>
	/// Writes the whole document and flushes it; the writer is not closed, so the caller keeps
	/// ownership of it and its stream.
	/// </summary>
	internal void WriteDocument(XmlTextWriter writer)
	{
		writer.WriteStartDocument(true);
		writer.WriteStartElement(StringTable2.GetString(1901541988));
		this.WriteNamespaces(writer);
		this.WriteDimension(writer);
		this.WriteSheetViews(writer);
		this.WriteFormatProperties(writer);
		this.WriteColumns(writer);
		this.WriteRows(writer);
		this.WriteSchemaItems(writer);
		this.WriteFieldLists(writer);
		this.WriteAttachments(writer);
		// The suffix element is optional and appears only when builder.suffix is set; its
		// attribute is written with a null namespace.
		if (this.builder.suffix != null)
		{
			writer.WriteStartElement(StringTable2.GetString(1901541908));
			writer.WriteAttributeString(StringTable2.GetString(1901542464), null, this.builder.suffix);
			writer.WriteEndElement();
		}
		this.WriteLookups(writer);
		writer.WriteEndElement();
		writer.WriteEndDocument();
		writer.Flush();
	}

	/// <summary>
	/// Writes nothing when pageSetup is null or empty. Entries whose inner list is null or empty
	/// are skipped, so the wrapper can still be written with no children. Each flag that is not
	/// clear adds one attribute, all with the same constant value.
	/// </summary>
	private void WriteFieldLists(XmlTextWriter writer)
	{
		FieldList items = this.sheet.pageSetup;
		if (items == null || items.Count == 0)
		{
			return;
		}
		writer.WriteStartElement(StringTable2.GetString(1901541890));
		for (int i = 0; i < items.Count; i++)
		{
			ItemList item = items[i];
			if (item.items != null && item.items.Count != 0)
			{
				writer.WriteStartElement(StringTable2.GetString(1901541942));
				// The range attribute is formatted from the whole inner list, from index 0 to its
				// count.
				writer.WriteAttributeString(StringTable2.GetString(1901541931), NumberFormatter.Format(item.items, 0, item.items.Count));
				if (!item.IsFlagClear(FieldFlags.Flag4))
				{
					writer.WriteAttributeString(StringTable2.GetString(1901541847), StringTable2.GetString(1901583466));
				}
				if (!item.IsFlagClear(FieldFlags.Flag2))
				{
					writer.WriteAttributeString(StringTable2.GetString(1901541838), StringTable2.GetString(1901583466));
				}
				if (!item.IsFlagClear(FieldFlags.Flag128))
				{
					writer.WriteAttributeString(StringTable2.GetString(1901541865), StringTable2.GetString(1901583466));
				}
				if (!item.IsFlagClear(FieldFlags.Flag1))
				{
					writer.WriteAttributeString(StringTable2.GetString(1901541760), StringTable2.GetString(1901583466));
				}
				if (!item.IsFlagClear(FieldFlags.Flag32))
				{
					writer.WriteAttributeString(StringTable2.GetString(1901541808), StringTable2.GetString(1901583466));
				}
				if (!item.IsFlagClear(FieldFlags.Flag16))
				{
					writer.WriteAttributeString(StringTable2.GetString(1901541801), StringTable2.GetString(1901583466));
				}
				if (!item.IsFlagClear(FieldFlags.Flag8))
				{
					writer.WriteAttributeString(StringTable2.GetString(1901541719), StringTable2.GetString(1901583466));
				}
				if (!item.IsFlagClear(FieldFlags.Flag64))
				{
					writer.WriteAttributeString(StringTable2.GetString(1901541704), StringTable2.GetString(1901583466));
				}
				writer.WriteEndElement();
			}
		}
		writer.WriteEndElement();
	}

	/// <summary>
	/// Chooses the default namespace from NumberFormatter.IsStrict, then writes a second, prefixed
	/// declaration; the same table string is the attribute name in the first call and the prefix in
	/// the second.
	/// </summary>
	private void WriteNamespaces(XmlTextWriter writer)
	{
		if (NumberFormatter.IsStrict)
		{
			writer.WriteAttributeString(StringTable2.GetString(1901549226), NumberFormatter.StrictNamespace);
		}
		else
		{
			writer.WriteAttributeString(StringTable2.GetString(1901549226), NumberFormatter.TransitionalNamespace);
		}
		writer.WriteAttributeString(StringTable2.GetString(1901549226), StringTable2.GetString(1901528577), null, StringTable2.GetString(1901542792));
	}

	/// <summary>
	/// Writes nothing when builder.pendingItems is empty; every entry is cast to Attachment, so any
	/// other type throws InvalidCastException.
	/// </summary>
	private void WriteAttachments(XmlTextWriter writer)
	{
		int count = this.builder.pendingItems.Count;
		if (count == 0)
		{
			return;
		}
		writer.WriteStartElement(StringTable2.GetString(1901541758));
		for (int i = 0; i < count; i++)
		{
			Attachment item = (Attachment)this.builder.pendingItems[i];
			writer.WriteStartElement(StringTable2.GetString(1901541655));
			writer.WriteAttributeString(StringTable2.GetString(1901547051), item.fileName);
			writer.WriteAttributeString(StringTable2.GetString(1901542464), null, item.mimeType);
			writer.WriteEndElement();
		}
		writer.WriteEndElement();
	}

	/// <summary>
	/// Writes one child per value of builder.lookup, in the order its Values enumerator yields
	/// them; each value must be a string.
	/// </summary>
	private void WriteLookups(XmlTextWriter writer)
	{
		if (this.builder.lookup.Count == 0)
		{
			return;
		}
		writer.WriteStartElement(StringTable2.GetString(1901541636));
		IEnumerator enumerator = this.builder.lookup.Values.GetEnumerator();
		while (enumerator.MoveNext())
		{
			string value = (string)enumerator.Current;
			writer.WriteStartElement(StringTable2.GetString(1901541687));
			writer.WriteAttributeString(StringTable2.GetString(1901542464), null, value);
			writer.WriteEndElement();
		}
		writer.WriteEndElement();
	}

	/// <summary>
	/// A negative last column or last row marks an empty table, which gets a constant range.
	/// Otherwise rows are zero-based and written one-based: first column 0, first row 0, last
	/// column 2, last row 9 gives name(0)+"1", the separator, then name(2)+"10".
	/// </summary>
	private void WriteDimension(XmlTextWriter writer)
	{
		writer.WriteStartElement(StringTable2.GetString(1901543829));
		if (this.sheet.CellTable().GetFixedOrDefault((short)0) < 0 || this.sheet.CellTable().GetRowIndexOf(0) < 0)
		{
			writer.WriteAttributeString(StringTable2.GetString(1901531769), StringTable2.GetString(1901541671));
		}
		else
		{
			string range = DateConverter.GetColumnName(this.sheet.CellTable().GetFirstColumnIndex()) + (this.sheet.CellTable().GetFirstRowIndex() + 1) + StringTable2.GetString(1901543926) + DateConverter.GetColumnName(this.sheet.CellTable().GetFixedOrDefault((short)0)) + (this.sheet.CellTable().GetRowIndexOf(0) + 1);
			writer.WriteAttributeString(StringTable2.GetString(1901531769), range);
		}
		writer.WriteEndElement();
	}

	/// <summary>
	/// Writes the nested views elements. Most attributes appear only when the sheet differs from a
	/// default, so a sheet at defaults produces a short element.
	/// </summary>
	private void WriteSheetViews(XmlTextWriter writer)
	{
		writer.WriteStartElement(StringTable2.GetString(1901541587));
		writer.WriteStartElement(StringTable2.GetString(1901541570));
		if (this.sheet.IsSelected())
		{
			writer.WriteAttributeString(StringTable2.GetString(1901541618), StringTable2.GetString(1901583466));
		}
		if (!this.sheet.IsLocked())
		{
			writer.WriteAttributeString(StringTable2.GetString(1901541607), StringTable2.GetString(1901582280));
		}
		if (!this.sheet.IsProtected())
		{
			writer.WriteAttributeString(StringTable2.GetString(1901541531), StringTable2.GetString(1901582280));
		}
		if (!this.sheet.ShowGridlines())
		{
			writer.WriteAttributeString(StringTable2.GetString(1901541555), StringTable2.GetString(1901582280));
		}
		if (this.sheet.IsRightToLeft())
		{
			writer.WriteAttributeString(StringTable2.GetString(1901541539), StringTable2.GetString(1901583466));
		}
		if (this.sheet.IsTabSelected())
		{
			writer.WriteAttributeString(StringTable2.GetString(1901541461), StringTable2.GetString(1901583466));
		}
		if (!this.sheet.ShowFormulas())
		{
			writer.WriteAttributeString(StringTable2.GetString(1901541447), StringTable2.GetString(1901582280));
		}
		int baseWidth = this.sheet.BaseWidth();
		// A base width below 64 adds two attributes: a constant one here and the width itself
		// further down.
		if (baseWidth < 64)
		{
			writer.WriteAttributeString(StringTable2.GetString(1901541502), StringTable2.GetString(1901582280));
		}
		string viewKind = NumberFormatter.Format(this.sheet.ViewKind());
		if (viewKind != null)
		{
			writer.WriteAttributeString(StringTable2.GetString(1901541399), viewKind);
		}
		if (this.sheet.ZoomPercent() != 100)
		{
			writer.WriteAttributeString(StringTable2.GetString(1901541376), NumberFormatter.Format(this.sheet.ZoomPercent()));
		}
		// ZoomPercents must hold at least three entries; the defaults compared against are 100, 60
		// and 100.
		if (this.sheet.ZoomPercents()[0] != 100)
		{
			writer.WriteAttributeString(StringTable2.GetString(1901541424), NumberFormatter.Format(this.sheet.ZoomPercents()[0]));
		}
		if (this.sheet.ZoomPercents()[1] != 60)
		{
			writer.WriteAttributeString(StringTable2.GetString(1901541414), NumberFormatter.Format(this.sheet.ZoomPercents()[1]));
		}
		if (this.sheet.ZoomPercents()[2] != 100)
		{
			writer.WriteAttributeString(StringTable2.GetString(1901537223), NumberFormatter.Format(this.sheet.ZoomPercents()[2]));
		}
		if (baseWidth < 64)
		{
			writer.WriteAttributeString(StringTable2.GetString(1901537253), NumberFormatter.Format(baseWidth));
		}
		writer.WriteAttributeString(StringTable2.GetString(1901537171), StringTable2.GetString(1901582280));
		// The top-left reference combines the column name for Zoom() with the one-based
		// ScrollTop(); Zoom() 0 and ScrollTop() 4 give name(0)+"5".
		string topLeft = DateConverter.GetColumnName(this.sheet.Zoom()) + NumberFormatter.Format(this.sheet.ScrollTop() + 1);
		writer.WriteAttributeString(StringTable2.GetString(1901537158), topLeft);
		SheetDetails details = SheetDetails.Create(this.sheet);
		// The sync child element is written only when SheetDetails has sync options; its prefix
		// attribute is always written, even when the other fields are zero or null.
		if (details.Sync != null)
		{
			SyncOptions sync = details.Sync;
			writer.WriteStartElement(StringTable2.GetString(1901537208));
			if (sync.ratio != 0d)
			{
				writer.WriteAttributeString(StringTable2.GetString(1901537189), NumberFormatter.Format(sync.ratio));
			}
			if (sync.offset != 0d)
			{
				writer.WriteAttributeString(StringTable2.GetString(1901537104), NumberFormatter.Format(sync.offset));
			}
			if (sync.label != null)
			{
				writer.WriteAttributeString(StringTable2.GetString(1901537158), sync.label);
			}
			if (sync.target != null)
			{
				writer.WriteAttributeString(StringTable2.GetString(1901537119), sync.target);
			}
			writer.WriteAttributeString(StringTable2.GetString(1901542484), sync.prefix);
			writer.WriteEndElement();
		}
		ArrayList entries = details.Entries;
		// Each DocumentInfo entry becomes one child element; index 0 and a null or empty range are
		// left out.
		for (int i = 0; i < entries.Count; i++)
		{
			DocumentInfo info = (DocumentInfo)entries[i];
			writer.WriteStartElement(StringTable2.GetString(1901537102));
			if (info.defaultLabel != null)
			{
				writer.WriteAttributeString(StringTable2.GetString(1901537208), info.defaultLabel);
			}
			if (info.key != null)
			{
				writer.WriteAttributeString(StringTable2.GetString(1901537150), info.key);
			}
			if (info.index != 0)
			{
				writer.WriteAttributeString(StringTable2.GetString(1901537041), NumberFormatter.Format(info.index));
			}
			if (info.range != null && info.range.Length > 0)
			{
				writer.WriteAttributeString(StringTable2.GetString(1901541931), info.range);
			}
			writer.WriteEndElement();
		}
		// The first call closes the inner view element and the second closes the outer wrapper.
		writer.WriteEndElement();
		writer.WriteEndElement();
	}

	/// <summary>
	/// Writes the attributes of an open row element. The span is written only when lastColumn
	/// exceeds firstColumn, so callers pass -1, -1 for rows without cells, and a one-cell row gets
	/// no span. Columns 0 and 3 give "1", the separator, then "4".
	/// </summary>
	private void WriteRowAttributes(SheetRow row, int styleIndex, int firstColumn, int lastColumn, XmlTextWriter writer)
	{
		if (lastColumn > firstColumn)
		{
			writer.WriteAttributeString(StringTable2.GetString(1901537026), (firstColumn + 1) + StringTable2.GetString(1901543926) + (lastColumn + 1));
		}
		int num;
		// A style is written only for a non-negative index that headerIndexMap contains, together
		// with a constant flag attribute; -1 means the row has no custom style.
		if (styleIndex > -1 && this.tableBuilder.headerIndexMap.Contains(styleIndex))
		{
			num = (int)this.tableBuilder.headerIndexMap[styleIndex];
			writer.WriteAttributeString(StringTable2.GetString(1901537038), NumberFormatter.Format(num));
			writer.WriteAttributeString(StringTable2.GetString(1901537078), StringTable2.GetString(1901583466));
		}
		// The height is always written, even when it is the default.
		double height = row.GetHeightPoints();
		writer.WriteAttributeString(StringTable2.GetString(1901537067), NumberFormatter.Format(height));
		if (!row.IsVisible())
		{
			writer.WriteAttributeString(StringTable2.GetString(1901536978), StringTable2.GetString(1901583466));
		}
		if (row.IsHidden())
		{
			writer.WriteAttributeString(StringTable2.GetString(1901542582), StringTable2.GetString(1901583466));
		}
		if (row.GetFormatIndex() != 0)
		{
			writer.WriteAttributeString(StringTable2.GetString(1901536967), NumberFormatter.Format(row.GetFormatIndex()));
		}
		if (row.IsCollapsed())
		{
			writer.WriteAttributeString(StringTable2.GetString(1901537016), StringTable2.GetString(1901583466));
		}
	}

	/// <summary>
	/// Writes every row and its cells. Styles.Prepare runs first so that later column-style lookups
	/// refer to this sheet. NestedEnumerator yields rows through NextGroup and each row's cells
	/// through NextCell, each ending with null.
	/// </summary>
	private void WriteRows(XmlTextWriter writer)
	{
		this.builder.context.Styles.Prepare(this.sheet);
		writer.WriteStartElement(StringTable2.GetString(1901537000));
		CellSource source = new NestedEnumerator(this.sheet);
		string rowNumber = null;
		SheetRow row = null;
		Cell cell = null;
		int previousColumn = -2;
		while (true)
		{
			row = source.NextGroup();
			if (row == null)
			{
				break;
			}
			// Resetting to -2 makes the first cell of each row always get a reference, since even
			// column 0 is not -2 + 1.
			previousColumn = -2;
			rowNumber = NumberFormatter.Format(row.RowIndex + 1);
			writer.WriteStartElement(StringTable2.GetString(1901536920));
			writer.WriteAttributeString(StringTable2.GetString(1901528577), rowNumber);
			bool customStyle = row.HasCustomStyle();
			// This value becomes the row's style index when the row has a custom style, both for
			// the row element and for cells without a style.
			int rowStyle = row.GetOutlineLevel();
			if (row.HasCells())
			{
				this.WriteRowAttributes(row, customStyle ? rowStyle : -1, row.GetFirstColumn(), row.GetLastColumn(), writer);
			}
			else
			{
				this.WriteRowAttributes(row, customStyle ? rowStyle : -1, -1, -1, writer);
			}
			while (true)
			{
				cell = source.NextCell();
				if (cell == null)
				{
					break;
				}
				int style = cell.GetChainIndex();
				// Empty cells are dropped when they carry no style, or when they carry style 15,
				// the row has no custom style and the column style is also 15.
				if (cell.IsEmpty())
				{
					if (style == -1)
					{
						continue;
					}
					if (style == 15 && !customStyle && this.builder.context.Styles.GetColumnStyle(cell.GetColumnIndex()) == 15)
					{
						continue;
					}
				}
				// A cell without its own style inherits the row style when the row has a custom
				// style, otherwise the style of its column.
				if (style == -1)
				{
					if (row.HasCustomStyle())
					{
						style = rowStyle;
					}
					else
					{
						style = this.builder.context.Styles.GetColumnStyle(cell.GetColumnIndex());
					}
				}
				writer.WriteStartElement(StringTable2.GetString(1901582892));
				// Contiguous cells omit the reference. After column 2, a cell at column 3 gets
				// none and one at column 5 gets one; skipped empty cells do not advance
				// previousColumn, so the next written cell after a skip gets a reference.
				if (this.writeAllReferences || cell.GetColumnIndex() != previousColumn + 1)
				{
					writer.WriteAttributeString(StringTable2.GetString(1901528577), this.GetCellReference(rowNumber, cell));
				}
				// The Hashtable indexer returns null for a missing key, so unmapped styles, and
				// styles that map to 0, add no style attribute.
				if (style != -1 && style != 15)
				{
					object mapped = this.tableBuilder.headerIndexMap[style];
					if (mapped != null)
					{
						int mappedIndex = (int)mapped;
						if (mappedIndex != 0)
						{
							writer.WriteAttributeString(StringTable2.GetString(1901537038), NumberFormatter.Format(mappedIndex));
						}
					}
				}
				string type = null;
				string value = null;
				switch (cell.GetBasicKind())
				{
				case CellType.Text:
				{
					object content = cell.GetValueObject();
					// Token content is written as the token's Length, while plain strings go
					// through NumberFormatter.Escape; any other content leaves type and value
					// null.
					if (content is Token2)
					{
						type = StringTable2.GetString(1901537038);
						int length = ((Token2)content).Length;
						value = NumberFormatter.Format(length);
					}
					else if (content is string)
					{
						type = StringTable2.GetString(1901536898);
						value = NumberFormatter.Escape((string)content);
					}
					break;
				}
				case CellType.Number:
				case CellType.Date:
					type = StringTable2.GetString(1901590754);
					// InvariantCulture keeps the decimal separator a dot whatever the thread
					// culture is.
					value = cell.GetDouble().ToString(CultureInfo.InvariantCulture);
					break;
				case CellType.Boolean:
					type = StringTable2.GetString(1901528457);
					value = (cell.GetBool() ? StringTable2.GetString(1901583466) : StringTable2.GetString(1901582280));
					break;
				case CellType.Error:
					type = StringTable2.GetString(1901536908);
					// The normalized error text is used unless it is null or equals one specific
					// table string; in both of those cases a fixed fallback string is written.
					if (cell.GetNormalizedValue() != null && StringTable2.GetString(1901554175) != cell.GetNormalizedValue().ToString())
					{
						value = cell.GetNormalizedValue().ToString();
					}
					else
					{
						value = StringTable2.GetString(1901554161);
					}
					break;
				}
				// Number and date cells get no type attribute, because their type string is
				// filtered out here. Cell kinds outside the switch get no type and no value child.
				if (type != null && type != StringTable2.GetString(1901590754))
				{
					writer.WriteAttributeString(StringTable2.GetString(1901544317), type);
				}
				if (value != null)
				{
					// A non-empty value becomes a text child; an empty one still produces an empty
					// value element.
					if (value.Length > 0)
					{
						writer.WriteStartElement(StringTable2.GetString(1901536948));
						writer.WriteString(value);
						writer.WriteEndElement();
					}
					else
					{
						writer.WriteElementString(StringTable2.GetString(1901536948), null);
					}
				}
				writer.WriteEndElement();
				// Updated only after a cell element is written, which the contiguity check above
				// depends on.
				previousColumn = cell.GetColumnIndex();
			}
			writer.WriteEndElement();
		}
		writer.WriteEndElement();
	}

	/// <summary>
	/// Returns the column name followed by the one-based row number, caching names by column index;
	/// the first cell at column 27 computes and stores the name, and later rows reuse it.
	/// </summary>
	private string GetCellReference(string rowNumber, Cell cell)
	{
		object cached = this.columnNames[cell.GetColumnIndex()];
		string str;
		if (cached != null)
		{
			str = (string)cached;
		}
		else
		{
			str = DateConverter.GetColumnName(cell.GetColumnIndex());
			this.columnNames[cell.GetColumnIndex()] = str;
		}
		return str + rowNumber;
	}

	private void WriteFormatProperties(XmlTextWriter writer)
	{
		writer.WriteStartElement(StringTable2.GetString(1901536956));
		// Adds 5 divided by the layout width to the table's column width; with column width 8 and
		// layout width 7 the result is about 8.714. A layout width of 0 yields Infinity, not an
		// exception, since the division is in double.
		double width = this.sheet.CellTable().GetColumnWidth() + 5d / this.session.GetItems().GetLayoutWidth();
		writer.WriteAttributeString(StringTable2.GetString(1901536848), NumberFormatter.Format(width));
		writer.WriteAttributeString(StringTable2.GetString(1901536838), NumberFormatter.Format(this.sheet.CellTable().GetDefaultRowHeight()));
		if (!this.sheet.CellTable().IsVisible())
		{
			writer.WriteAttributeString(StringTable2.GetString(1901536978), StringTable2.GetString(1901583466));
		}
		if (this.sheet.CellTable().IsSpecialState())
		{
			writer.WriteAttributeString(StringTable2.GetString(1901536895), StringTable2.GetString(1901583466));
		}
		if (this.sheet.CellTable().GetAlternateMode() != 0)
		{
			writer.WriteAttributeString(StringTable2.GetString(1901536878), NumberFormatter.Format(this.sheet.CellTable().GetAlternateMode()));
		}
		if (this.sheet.CellTable().GetPaletteIndex() != 0)
		{
			writer.WriteAttributeString(StringTable2.GetString(1901536772), NumberFormatter.Format(this.sheet.CellTable().GetPaletteIndex()));
		}
		writer.WriteEndElement();
	}

	/// <summary>
	/// Writes nothing when the table has no column formats. Otherwise it walks columns 0 through
	/// lastColumn and merges runs of equivalent formats into one column element each, with repeat
	/// counting the columns after the first.
	/// </summary>
	private void WriteColumns(XmlTextWriter writer)
	{
		if (this.sheet.CellTable().GetLineFormats().Count == 0)
		{
			return;
		}
		writer.WriteStartElement(StringTable2.GetString(1901536826));
		TableCell current = null;
		int repeat = 0;
		Worksheet table = this.sheet.CellTable();
		// The walk ends at the larger of the table's last column and the column of the last stored
		// format.
		int lastColumn = table.GetFixedOrDefault((short)0);
		if (table.GetLineFormats().Count > 0)
		{
			int lastFormatColumn = table.GetLineFormats().GetAt(table.GetLineFormats().Count - 1).GetColumnIndex();
			if (lastFormatColumn > lastColumn)
			{
				lastColumn = lastFormatColumn;
			}
		}
		for (int column = 0; column <= lastColumn; column++)
		{
			// A column with no format ends the current run. Equivalent formats at 0, 1 and 2, none
			// at 3 and a different one at 4 give a run at 0 with repeat 2 and a run at 4 with
			// repeat 0; each new format is compared with the run's first format.
			int index = table.GetLineFormats().IndexOfColumn(column);
			if (index == -1)
			{
				if (current != null)
				{
					this.WriteColumn(writer, current, repeat);
					repeat = 0;
					current = null;
				}
			}
			else
			{
				TableCell next = table.GetLineFormats().GetAt(index);
				if (current == null)
				{
					current = next;
				}
				else if (current.IsEquivalentTo(next))
				{
					repeat++;
				}
				else
				{
					this.WriteColumn(writer, current, repeat);
					repeat = 0;
					current = next;
				}
			}
		}
		if (current != null)
		{
			this.WriteColumn(writer, current, repeat);
		}
		// The base format fills the remaining columns up to 16383 unless its cell index is -1 or
		// 15. SetColumnIndex changes the table's base format itself, so its written start is
		// nextColumn + 1; with lastColumn 9 the span is 11 to 10 + 1 + 16373 = 16384.
		int nextColumn = lastColumn + 1;
		if (nextColumn < 16383 && table.BaseLineFormat != null && table.BaseLineFormat.GetCellIndex() != -1 && table.BaseLineFormat.GetCellIndex() != 15)
		{
			table.BaseLineFormat.SetColumnIndex(nextColumn);
			this.WriteColumn(writer, table.BaseLineFormat, 16383 - nextColumn);
		}
		writer.WriteEndElement();
	}

	/// <summary>
	/// Writes one column element covering one-based columns index + 1 through index + 1 + repeat.
	/// </summary>
	private void WriteColumn(XmlTextWriter writer, TableCell column, int repeat)
	{
		writer.WriteStartElement(StringTable2.GetString(1901536807));
		writer.WriteAttributeString(StringTable2.GetString(1901536721), NumberFormatter.Format(column.GetColumnIndex() + 1));
		int styleIndex = -1;
		int cellIndex = column.GetCellIndex();
		// Cell indexes 15, 4095 and 0, and indexes missing from headerIndexMap, leave styleIndex
		// at -1, so no style attribute is written for them.
		switch (cellIndex)
		{
		case 15:
			break;
		case 4095:
			break;
		default:
			if (cellIndex != 0 && this.tableBuilder.headerIndexMap.ContainsKey(cellIndex))
			{
				styleIndex = (int)this.tableBuilder.headerIndexMap[cellIndex];
			}
			break;
		}
		int maxColumn = column.GetColumnIndex() + 1 + repeat;
		// A run ending exactly at 256 is stretched to 16384 when the column is blank or styled;
		// index 200 with repeat 55 gives 256, which becomes 16384.
		if ((maxColumn == 256 && column.IsBlank()) || (maxColumn == 256 && styleIndex != -1))
		{
			maxColumn = 16384;
		}
		writer.WriteAttributeString(StringTable2.GetString(1901536731), NumberFormatter.Format(maxColumn));
		// The pixel width from GetPixelWidth is divided back by the layout width to give the
		// written width.
		double width = (double)this.GetPixelWidth(column) / (double)this.session.GetItems().GetLayoutWidth();
		writer.WriteAttributeString(StringTable2.GetString(1901536709), NumberFormatter.Format(width));
		if (styleIndex != -1)
		{
			writer.WriteAttributeString(StringTable2.GetString(1901527883), NumberFormatter.Format(styleIndex));
		}
		if (column.IsBlank())
		{
			writer.WriteAttributeString(StringTable2.GetString(1901542582), StringTable2.GetString(1901583466));
		}
		// This attribute is written on every column with the same constant value.
		writer.WriteAttributeString(StringTable2.GetString(1901536753), StringTable2.GetString(1901583466));
		if (column.GetFormatIndex() != 0)
		{
			writer.WriteAttributeString(StringTable2.GetString(1901536967), NumberFormatter.Format(column.GetFormatIndex()));
		}
		if (column.IsHidden())
		{
			writer.WriteAttributeString(StringTable2.GetString(1901537016), StringTable2.GetString(1901583466));
		}
		writer.WriteEndElement();
	}

	/// <summary>
	/// Converts a column width to whole pixels, rounding by adding 0.5 and truncating. With layout
	/// width 7 and layout height 128, padding is (int)(3.5 + 0.5) = 4; width 10 gives 70 + 4 = 74,
	/// while width 0.5 gives (int)(0.5 * 11 + 0.5) = 6.
	/// </summary>
	private int GetPixelWidth(TableCell column)
	{
		SheetCollection layout = this.session.GetItems();
		double width = column.GetWidth();
		int pixels;
		if (width > 1d)
		{
			pixels = (int)(width * layout.GetLayoutWidth() + 0.5);
			int padding = (int)(layout.GetLayoutWidth() * layout.GetLayoutHeight() / 256d + 0.5);
			return pixels + padding;
		}
		// For widths of 1 or less, the padding is scaled by the width as well instead of being
		// added in full.
		pixels = (int)(width * (layout.GetLayoutWidth() + (int)(layout.GetLayoutWidth() * layout.GetLayoutHeight() / 256d + 0.5)) + 0.5);
		return pixels;
	}

	/// <summary>
	/// Writes nothing when builder.columns is null or empty. Each entry must be a SchemaItem, and
	/// its definition id is always written.
	/// </summary>
	private void WriteSchemaItems(XmlTextWriter writer)
	{
		if (this.builder.columns == null || this.builder.columns.Count == 0)
		{
			return;
		}
		writer.WriteStartElement(StringTable2.GetString(1901536739));
		for (int i = 0; i < this.builder.columns.Count; i++)
		{
			SchemaItem item = (SchemaItem)this.builder.columns[i];
			writer.WriteStartElement(StringTable2.GetString(1901536658));
			writer.WriteAttributeString(StringTable2.GetString(1901531769), NumberFormatter.Format(item.definition.GetId()));
			if (item.name != null && item.name.Length > 0)
			{
				writer.WriteAttributeString(StringTable2.GetString(1901542464), null, item.name);
			}
			// The formula attribute is written only for items whose position is 2; name, text and
			// value are written only when non-empty.
			if (item.position == 2)
			{
				writer.WriteAttributeString(StringTable2.GetString(1901536642), item.definition.GetFormula());
			}
			if (item.definition.GetText() != null && item.definition.GetText().Length > 0)
			{
				writer.WriteAttributeString(StringTable2.GetString(1901536691), item.definition.GetText());
			}
			string text = item.definition.GetValue();
			if (text != null && text.Length > 0)
			{
				writer.WriteAttributeString(StringTable2.GetString(1901536673), text);
			}
			writer.WriteEndElement();
		}
		writer.WriteEndElement();
	}
}
