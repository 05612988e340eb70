/*
 * Reads a table definition element from worksheet XML into a ListObject registered on the current
 * worksheet. ReadTable checks the root element, reads its attributes, which create the table from
 * a range attribute, then walks the children: columns, style info, sort state, extension lists and
 * auto-filter. Each reader follows one pattern: read attributes with MoveToNextAttribute,
 * ResetToRoot back to the element, then skip it if empty or Read into its children and loop with
 * AdvanceToStart. The table and current column live in fields so nested readers such as
 * ReadExtensionList can write into them.
 */
using Aspose.Cells;
using Aspose.Cells.Tables;

internal sealed class TableReader
{
	[FieldFlag]
	private WorkbookLoadContext loadContext;

	[FieldFlag]
	private SheetContext3 sheetContext;

	[FieldFlag]
	private Worksheet worksheet;

	[FieldFlag]
	private ListObject table;

	/// <summary>
	/// Column whose extension list is being read; ReadTableColumn sets it so ReadExtensionList can
	/// store an attribute on that column.
	/// </summary>
	private ListColumn currentColumn;

	public ListObject GetCurrentTable()
	{
		return table;
	}

	public void SetCurrentTable(ListObject value)
	{
		table = value;
	}

	/// <summary>
	/// Takes the load context and target worksheet from the given sheet context.
	/// </summary>
	internal TableReader(SheetContext3 context)
	{
		loadContext = context.mao;
		sheetContext = context;
		worksheet = sheetContext.mac;
	}

	[BoolFlag(true)]
	private void ReadTableAttributes(XmlTokenReader reader)
	{
		if (!reader.HasAttributes())
		{
			return;
		}
		string text = reader.GetAttributeValue(StringTable.xjd(-301281865), null);
		if (text == null)
		{
			reader.ResetToRoot();
			return;
		}
		// The range text is parsed by CellArea.cbll, its start row, start column, end row and end
		// column are copied into the new table in that order, and worksheet.ciya.cigc then
		// receives it.
		CellArea cellArea = CellArea.cbll(text, true);
		table = new ListObject(worksheet.cjab());
		table.cidk(cellArea.StartRow);
		table.cidn(cellArea.StartColumn);
		table.cidr(cellArea.EndRow);
		table.cids(cellArea.EndColumn);
		worksheet.ciya.cigc(table);
		// Set to true before the loop; the attribute read later through the same cidn(bool) call
		// overrides it when present.
		table.cidn(true);
		// Attributes are matched by qualified name and unknown ones ignored; most integer
		// attributes are read with -1 as the default argument.
		while (reader.MoveToNextAttribute())
		{
			if (reader.GetQualifiedName() == StringTable.xjd(-301379500))
			{
				table.ciff(reader.ReadValueInt(1));
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301357850))
			{
				table.ciei(reader.ReadValueString());
			}
			if (reader.GetQualifiedName() == StringTable.xjd(-301154591))
			{
				table.cieb(reader.ReadValueString());
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301122550))
			{
				table.Comment = reader.ReadValueString();
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301115669))
			{
				table.cidk(reader.ReadValueBool(true));
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301154617))
			{
				table.cidl(reader.ReadValueInt(1));
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301154787))
			{
				table.cick = reader.ReadValueInt(0);
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301154774))
			{
				table.cidn(reader.ReadValueBool(true));
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301121703))
			{
				table.ciei(reader.ReadValueBool(true));
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301155849))
			{
				table.cicy = reader.ReadValueInt(-1);
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301155940))
			{
				table.cicz = reader.ReadValueInt(-1);
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301155878))
			{
				table.cida = reader.ReadValueInt(-1);
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301154816))
			{
				table.cidb = reader.ReadValueInt(-1);
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301154711))
			{
				table.cidc = reader.ReadValueInt(-1);
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301154730))
			{
				table.cidd = reader.ReadValueInt(-1);
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301119030))
			{
				table.cien(reader.ReadValueInt(-1));
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301154601))
			{
				// The data source type is parsed from the raw attribute string rather than read as
				// a number.
				table.cibw = EnumStringConverter.ParseTableDataSourceType(reader.GetValue());
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301156044))
			{
				table.cide = reader.ReadValueString();
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301155891))
			{
				table.cidf = reader.ReadValueString();
			}
		}
		// Returns the reader from the last attribute to the element so the caller can test
		// emptiness and read children.
		reader.ResetToRoot();
		// If cidy() is still null after all attributes, ciei receives cier()'s value.
		if (table.cidy() == null)
		{
			table.ciei(table.cier());
		}
	}

	/// <summary>
	/// Entry point. The whole element is skipped when no table was created or it has no children.
	/// </summary>
	internal void ReadTable(XmlTokenReader reader)
	{
		CheckRootElement(reader);
		ReadTableAttributes(reader);
		if (table == null || reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		// Read moves into the children; the loop runs while AdvanceToStart lands on a child start
		// element.
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string text = reader.GetQualifiedName();
			// The first name tested goes to ReadAutoFilter with FilterCategory.None; the sort
			// element writes into the Sorter of the same cieq() object.
			if (!(text == StringTable.xjd(-301142509)))
			{
				if (text == StringTable.xjd(-301156247))
				{
					ReadTableColumns(reader);
				}
				else if (text == StringTable.xjd(-301156300))
				{
					ReadTableStyleInfo(reader);
				}
				else if (text == StringTable.xjd(-301142424))
				{
					SheetLoader3.ReadSortSettings(reader, table.cieq().Sorter);
				}
				else if (text == StringTable.xjd(-301125070))
				{
					ReadExtensionList(reader);
				}
				else
				{
					reader.SkipElementContent();
				}
			}
			else
			{
				SheetLoader3.ReadAutoFilter(reader, table.cieq(), FilterCategory.None);
			}
		}
	}

	/// <summary>
	/// Reads two levels: the children of the list, and inside each matching entry its own children.
	/// Other entries and unknown children are skipped whole.
	/// </summary>
	private void ReadExtensionList(XmlTokenReader reader)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.xjd(-301125075))
			{
				if (reader.IsEmptyElement())
				{
					reader.SkipElementContent();
					continue;
				}
				reader.Read();
				while (DocumentHelpers.AdvanceToStart(reader))
				{
					// This is the same name CheckRootElement requires of the table element, here
					// routed to ReadAltText.
					if (reader.GetQualifiedName() == StringTable.xjd(-301234788))
					{
						ReadAltText(reader);
					}
					else if (reader.GetQualifiedName() == StringTable.xjd(-301148585))
					{
						ReadCopyState(reader);
					}
					else if (reader.GetQualifiedName() == StringTable.xjd(-301148606))
					{
						// Relies on currentColumn, which only ReadTableColumn assigns; the value
						// is kept as text, or null when the attribute is absent.
						currentColumn.ciaf = reader.GetAttributeValue(StringTable.xjd(-301379500), null);
						reader.SkipElementContent();
					}
					else
					{
						reader.SkipElementContent();
					}
				}
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadCopyState(XmlTokenReader reader)
	{
		// Attached to the table before anything is read, so an empty element still replaces an
		// earlier CopyState. Attributes fill its fields, and matching children add their text to
		// entryNames in document order.
		CopyState copyState = new CopyState();
		table.cici = copyState;
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string text = reader.GetQualifiedName();
				if (text == StringTable.xjd(-301379500))
				{
					copyState.label = reader.ReadValueString();
				}
				else if (text == StringTable.xjd(-301156201))
				{
					copyState.isVisible = reader.ReadValueBool(true);
				}
				else if (text == StringTable.xjd(-301156103))
				{
					copyState.aara = reader.ReadValueInt(0);
				}
				else if (text == StringTable.xjd(-301156115))
				{
					copyState.comment = reader.ReadValueString();
				}
			}
			reader.ResetToRoot();
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.xjd(-301148237))
			{
				string item = reader.ReadElementText();
				copyState.entryNames.Add(item);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Copies two attributes into AlternativeText and AlternativeDescription and skips any child
	/// content; without attributes nothing changes.
	/// </summary>
	private void ReadAltText(XmlTokenReader reader)
	{
		if (!reader.HasAttributes())
		{
			reader.SkipElementContent();
			return;
		}
		while (reader.MoveToNextAttribute())
		{
			string text = reader.GetQualifiedName();
			if (!(text == StringTable.xjd(-301120225)))
			{
				if (text == StringTable.xjd(-301120247))
				{
					table.AlternativeDescription = reader.ReadValueString();
				}
			}
			else
			{
				table.AlternativeText = reader.ReadValueString();
			}
		}
		reader.ResetToRoot();
		reader.SkipElementContent();
	}

	[BoolFlag(true)]
	private void ReadTableStyleInfo(XmlTokenReader reader)
	{
		if (!reader.HasAttributes())
		{
			reader.SkipElementContent();
			return;
		}
		table.TableStyleName = StringTable.xjd(-301366022);
		while (reader.MoveToNextAttribute())
		{
			if (reader.GetQualifiedName() == StringTable.xjd(-301357850))
			{
				table.TableStyleName = reader.ReadValueString();
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301156321))
			{
				table.ShowTableStyleFirstColumn = reader.ReadValueBool(false);
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301121176))
			{
				table.ShowTableStyleLastColumn = reader.ReadValueBool(false);
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301121262))
			{
				table.ShowTableStyleRowStripes = reader.ReadValueBool(false);
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301156351))
			{
				table.ShowTableStyleColumnStripes = reader.ReadValueBool(false);
			}
		}
		reader.ResetToRoot();
		reader.SkipElementContent();
	}

	[BoolFlag(true)]
	private void ReadTableColumns(XmlTokenReader reader)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		int index = 0;
		reader.Read();
		while (reader.GetNodeType() != NodeKind2.EndElement)
		{
			reader.MoveToContent();
			if (reader.GetNodeType() == NodeKind2.Element && reader.GetQualifiedName() == StringTable.xjd(-301156258))
			{
				ReadTableColumn(reader, index++);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		reader.SkipNode();
	}

	[BoolFlag(true)]
	private void ReadColumnAttributes(XmlTokenReader reader, ListColumn column)
	{
		if (!reader.HasAttributes())
		{
			return;
		}
		while (reader.MoveToNextAttribute())
		{
			if (reader.GetQualifiedName() == StringTable.xjd(-301155940))
			{
				column.cias = reader.ReadValueInt(-1);
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301108382))
			{
				column.cibk(reader.ReadValueString());
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301155916))
			{
				column.cibb(reader.ReadValueInt(-1));
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301156276))
			{
				column.cibb(EnumStringConverter.ParseTotalsCalculation(reader.GetValue()));
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301155956))
			{
				column.ciar = reader.ReadValueString();
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301155849))
			{
				column.ciat = reader.ReadValueInt(-1);
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301155878))
			{
				column.ciau = reader.ReadValueInt(-1);
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301379500))
			{
				column.ciay = reader.ReadValueInt(-1);
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301156044))
			{
				column.ciav = reader.ReadValueString();
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301155891))
			{
				column.ciaw = reader.ReadValueString();
			}
		}
		reader.ResetToRoot();
	}

	[BoolFlag(true)]
	private void ReadTableColumn(XmlTokenReader reader, int index)
	{
		// Columns without a name attribute are dropped. Their element is skipped, but the
		// index still advances.
		string text = reader.GetAttributeValue(StringTable.xjd(-301357850), null);
		if (text == null)
		{
			reader.SkipElementContent();
			return;
		}
		// Created with the table's column collection and index, and added via cibu before its
		// attributes are read.
		ListColumn listColumn = new ListColumn(table.ListColumns, text, index);
		table.ListColumns.cibu(listColumn);
		ReadColumnAttributes(reader, listColumn);
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (reader.GetNodeType() != NodeKind2.EndElement)
		{
			reader.MoveToContent();
			if (reader.GetNodeType() != NodeKind2.Element)
			{
				reader.SkipElementContent();
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301156072))
			{
				// This child and a later one carry element text plus a boolean attribute
				// defaulting to false, passed to cibc here and to cibb there.
				bool attributeFlag = reader.GetAttributeBool(StringTable.xjd(-301117068), null, false);
				string value = reader.ReadElementText();
				listColumn.cibc(value, attributeFlag);
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301155997))
			{
				// Attached to the column, then filled from attributes: a number, a text and a kind
				// parsed by AlignmentCode.leq; the element's content is skipped.
				NameEntry2 entry = new NameEntry2();
				listColumn.cibb(entry);
				if (reader.HasAttributes())
				{
					while (reader.MoveToNextAttribute())
					{
						string attributeName = reader.GetQualifiedName();
						if (attributeName == StringTable.xjd(-301156015))
						{
							entry.SetNumber(reader.ReadValueInt(0));
						}
						else if (attributeName == StringTable.xjd(-301156019))
						{
							entry.SetText(reader.ReadValueString());
						}
						else if (attributeName == StringTable.xjd(-301154631))
						{
							entry.SetKind(AlignmentCode.leq(reader.GetValue()));
						}
					}
					reader.ResetToRoot();
				}
				reader.SkipElementContent();
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301155974))
			{
				bool attributeFlag = reader.GetAttributeBool(StringTable.xjd(-301117068), null, false);
				string value = reader.ReadElementText();
				listColumn.cibb(value, attributeFlag);
			}
			else if (reader.GetQualifiedName() == StringTable.xjd(-301125070))
			{
				// Points currentColumn at this column so the extension reader's column attribute
				// lands here.
				currentColumn = listColumn;
				ReadExtensionList(reader);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		// Moves past the end element that stopped the loop.
		reader.SkipNode();
	}

	/// <summary>
	/// Throws InvalidData unless the first content node is an element with the expected table name.
	/// </summary>
	private void CheckRootElement(XmlTokenReader reader)
	{
		reader.MoveToContent();
		if (reader.GetNodeType() != NodeKind2.Element || reader.GetQualifiedName() != StringTable.xjd(-301234788))
		{
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301153274));
		}
	}
}
