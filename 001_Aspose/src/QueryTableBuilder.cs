/*
 * Reads a query-table part from an XML token stream into a QueryTable, registers it with the
 * worksheet, and links it back to an owning ListObject when there is one. Load creates the table
 * and hands each matching child element to ReadQueryTable. ReadQueryTable applies that element's
 * attributes and then descends into refresh and extension children. ReadRefresh fills the field
 * lists through ReadFields and ReadField, which add one Header per field element, and passes sort
 * settings to SheetLoader3. Every reader method works on the shared queryTable field, so Load must
 * run first, and each one leaves the reader past its element by skipping unhandled content.
 */
using Aspose.Cells;
using Aspose.Cells.ExternalConnections;
using Aspose.Cells.Tables;

internal sealed class QueryTableBuilder
{
	/// <summary>
	/// Supplies the worksheet used both for registering the query table and for building the
	/// connection key.
	/// </summary>
	private SheetContext3 sheetContext;

	private Worksheet worksheet;

	/// <summary>
	/// The owner is passed into the QueryTable constructor, and it gets a back-link only when it is
	/// a ListObject.
	/// </summary>
	private object owner;

	private string partName;

	private QueryTable queryTable;

	internal QueryTableBuilder(SheetContext3 sheetContext, object owner, string partName)
	{
		this.owner = owner;
		this.sheetContext = sheetContext;
		this.worksheet = sheetContext.Worksheet;
		this.partName = partName;
	}

	internal void Load(XmlTokenReader reader)
	{
		// On an empty element no QueryTable is created or registered, and queryTable stays null.
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		// The table is registered before any attribute or child is read, so it lands in the
		// worksheet collection even if none of its children are recognised.
		this.queryTable = new QueryTable(owner);
		this.queryTable.PartName = partName;
		if (owner is ListObject)
		{
			((ListObject)owner).BoundQueryTable = queryTable;
		}
		this.worksheet.GetQueryTables().AddQueryTable(this.queryTable);
		reader.MoveToContent();
		// If several matching children occur, each one calls ReadQueryTable on the same object,
		// and later attribute values overwrite earlier ones.
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.GetString(-301114196))
			{
				this.ReadQueryTable(reader);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadQueryTable(XmlTokenReader reader)
	{
		if (reader.HasAttributes())
		{
			// Unrecognised attributes fall through every branch and are ignored. The argument
			// passed to ReadValueBool and ReadValueInt differs by attribute: true for a few flags
			// and false or 0 for most.
			while (reader.MoveToNextAttribute())
			{
				string name = reader.GetQualifiedName();
				if (name == StringTable.GetString(-301113692))
				{
					this.queryTable.PreserveFormatting = reader.ReadValueBool(true);
				}
				else if (name == StringTable.GetString(-301115153))
				{
					this.queryTable.SetApplyBorderFormats(reader.ReadValueBool(false));
				}
				else if (name == StringTable.GetString(-301115264))
				{
					this.queryTable.SetApplyNumberFormats(reader.ReadValueBool(false));
				}
				else if (name == StringTable.GetString(-301146383))
				{
					this.queryTable.AdjustColumnWidth = reader.ReadValueBool(true);
				}
				else if (name == StringTable.GetString(-301114329))
				{
					this.queryTable.SetBackgroundRefresh(reader.ReadValueBool(true));
				}
				else if (name == StringTable.GetString(-301115178))
				{
					this.queryTable.SetApplyFontFormats(reader.ReadValueBool(false));
				}
				else if (name == StringTable.GetString(-301114292))
				{
					// The flag is stored inverted, so an attribute value of true calls
					// SetKeepDataOnSave(false).
					this.queryTable.SetKeepDataOnSave(!reader.ReadValueBool(false));
				}
				else if (name == StringTable.GetString(-301146407))
				{
					this.queryTable.SetAutoFormatOption(reader.ReadValueBool(false));
				}
				else if (name == StringTable.GetString(-301114353))
				{
					this.queryTable.SetFirstBackgroundRefresh(reader.ReadValueBool(false));
				}
				else if (name == StringTable.GetString(-301115245))
				{
					this.queryTable.AutoFormatId = reader.ReadValueInt(0);
				}
				else if (name == StringTable.GetString(-301119030))
				{
					this.queryTable.ConnectionId = reader.ReadValueInt(0);
				}
				else if (name == StringTable.GetString(-301114262))
				{
					this.queryTable.SetFillFormulas(reader.ReadValueBool(false));
				}
				else if (name == StringTable.GetString(-301114273))
				{
					this.queryTable.SetIntermediate(reader.ReadValueBool(false));
				}
				else if (name == StringTable.GetString(-301114162))
				{
					this.queryTable.SetDisableRefresh(reader.ReadValueBool(false));
				}
				else if (name == StringTable.GetString(-301114221))
				{
					string text = reader.GetValue();
					// The raw text is compared. Two spellings map to Normal and one maps to Clear,
					// and any other value leaves the data format unchanged.
					if (text == StringTable.GetString(-301114234) || text == StringTable.GetString(-301146428))
					{
						this.queryTable.SetDataFormat(QueryDataFormat.Normal);
					}
					else if (text == StringTable.GetString(-301114124))
					{
						this.queryTable.SetDataFormat(QueryDataFormat.Clear);
					}
				}
				else if (name == StringTable.GetString(-301115355))
				{
					this.queryTable.SetApplyAlignmentFormats(reader.ReadValueBool(false));
				}
				else if (name == StringTable.GetString(-301115329))
				{
					this.queryTable.SetApplyPatternFormats(reader.ReadValueBool(false));
				}
				else if (name == StringTable.GetString(-301115391))
				{
					this.queryTable.SetApplyWidthHeightFormats(reader.ReadValueBool(false));
				}
				else if (name == StringTable.GetString(-301114319))
				{
					this.queryTable.SetDisableEdit(reader.ReadValueBool(false));
				}
				else if (name == StringTable.GetString(-301280915))
				{
					this.queryTable.SetHeaders(reader.ReadValueBool(false));
				}
				else if (name == StringTable.GetString(-301357850))
				{
					this.queryTable.QueryTableName = reader.ReadValueString();
				}
				else if (name == StringTable.GetString(-301124988))
				{
					this.queryTable.SetRefreshOnLoad(reader.ReadValueBool(false));
				}
				else if (name == StringTable.GetString(-301114145))
				{
					// Inverted like the keep-data flag: true here turns row numbers off.
					this.queryTable.SetHideRowNumbers(!reader.ReadValueBool(false));
				}
			}
			// Moves the reader from the attributes back to the element node, so the empty-element
			// check and Read below act on the element itself.
			reader.ResetToRoot();
		}
		// The key is built after every attribute has been applied, so it joins the worksheet name,
		// a separator and the table's final Name, for example "Sheet1", the separator, then the
		// table name.
		ExternalConnection externalConnection = this.queryTable.ExternalConnection;
		if (externalConnection != null)
		{
			externalConnection.QueryTableKey = this.worksheet.Name + StringTable.GetString(-301352893) + this.queryTable.Name;
		}
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		// Steps past the start tag so that AdvanceToStart walks only this element's children.
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name == StringTable.GetString(-301113931))
			{
				this.ReadRefresh(reader);
			}
			else if (name == StringTable.GetString(-301125070))
			{
				this.ReadExtensions(reader);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	/// <summary>
	/// Recurses when a nested element with the first matched name appears, so wrappers at any depth
	/// are unwrapped. The second match sets SourceDataName from one attribute, or to null if that
	/// attribute is absent.
	/// </summary>
	private void ReadExtensions(XmlTokenReader reader)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.GetString(-301125075))
			{
				this.ReadExtensions(reader);
			}
			else if (reader.GetQualifiedName() == StringTable.GetString(-301114196))
			{
				this.queryTable.SourceDataName = reader.GetAttributeValue(StringTable.GetString(-301120450), null);
				reader.SkipElementContent();
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadRefresh(XmlTokenReader reader)
	{
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string name = reader.GetQualifiedName();
				if (name == StringTable.GetString(-301113955))
				{
					// The next id and both unbound-column counts are passed 1 rather than 0.
					this.queryTable.NextId = reader.ReadValueInt(1);
				}
				else if (name == StringTable.GetString(-301113865))
				{
					this.queryTable.UnboundColumnsRight = reader.ReadValueInt(1);
				}
				else if (name == StringTable.GetString(-301113976))
				{
					this.queryTable.UnboundColumnsLeft = reader.ReadValueInt(1);
				}
			}
			reader.ResetToRoot();
		}
		// Like ReadQueryTable, this resets to the element after the attribute loop
		// before the empty-element check.
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name == StringTable.GetString(-301114090))
			{
				// Current and deleted fields are parsed by the same ReadFields routine and differ
				// only in the target container.
				this.ReadFields(reader, this.queryTable.GetFields());
			}
			else if (name == StringTable.GetString(-301114060))
			{
				this.ReadFields(reader, this.queryTable.GetDeletedFields());
			}
			else if (name == StringTable.GetString(-301142424))
			{
				// Sort settings are written into the query table's own sorter object.
				SheetLoader3.ReadSortSettings(reader, this.queryTable.GetSorter());
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadFields(XmlTokenReader reader, ListObjectContainer fields)
	{
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			// Both element names are parsed identically as a field.
			if (name == StringTable.GetString(-301113918) || name == StringTable.GetString(-301113891))
			{
				this.ReadField(reader, fields);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private Header ReadField(XmlTokenReader reader, ListObjectContainer fields)
	{
		// The header is added before its attributes are parsed, so a field element with no
		// attributes still yields an entry with default values, and document order is kept.
		Header header = new Header();
		fields.Add(header);
		if (reader.HasAttributes())
		{
			while (reader.MoveToNextAttribute())
			{
				string text = reader.GetQualifiedName();
				if (text == StringTable.GetString(-301379500))
				{
					header.Id = reader.ReadValueInt(1);
				}
				else if (text == StringTable.GetString(-301357850))
				{
					header.Name = reader.ReadValueString();
				}
				else if (text == StringTable.GetString(-301114001))
				{
					header.TableColumnId = reader.ReadValueInt(1);
				}
				else if (text == StringTable.GetString(-301114029))
				{
					header.SetClipped(reader.ReadValueBool(false));
				}
				else if (text == StringTable.GetString(-301113985))
				{
					// Inverted: an attribute value of true marks the header as bound, and the
					// value passed to ReadValueBool here is true.
					header.SetUnbound(!reader.ReadValueBool(true));
				}
				else if (text == StringTable.GetString(-301114145))
				{
					header.SetRowNumbers(reader.ReadValueBool(false));
				}
				else if (text == StringTable.GetString(-301114262))
				{
					header.SetFillFormulas(reader.ReadValueBool(false));
				}
			}
			reader.ResetToRoot();
		}
		// Any child content of a field element is skipped unread. The returned header is not used
		// by ReadFields.
		reader.SkipElementContent();
		return header;
	}
}
