/// <summary>
/// Registers the parts of an export from the workbook's book source: for each collection present it
/// adds a document property, an internal relationship and a part whose writer produces the content.
/// The worksheet XML part is always registered, between the sheet-reference and secondary-filter
/// blocks; every other part depends on its source being non-null, and for connections, image
/// indexes, sheet references and styles also non-empty. Image and sheet-reference blocks resolve
/// image numbers to strings and gather entries that are registered as their own parts.
/// </summary>
internal sealed class WorksheetRecordWriter2
{
	private ExportContext7 context;

	private IBookSource source;

	internal WorksheetRecordWriter2(ExportContext7 exportContext)
	{
		this.context = exportContext;
		// The book source is fetched once here and reused by every block in WriteSheetSections.
		this.source = exportContext.Workbook.Worksheets.GetInternalData().BookSource;
	}

	internal void WriteSheetSections(StylesPartWriter stylesWriter)
	{
		// Within each block the property, relationship and part are added in that order.
		if (this.source.Connections != null && this.source.Connections.Count > 0)
		{
            this.context.AddDocumentProperty(StringTable.GetString(-301092630), StringTable.GetString(-301097444));
            this.context.AddInternalRelationship(StringTable.GetString(-301097351), StringTable.GetString(-301097382));
            this.context.AddPart(StringTable.GetString(-301097033), new RecordListWriter(this.context));
		}
		if (this.source.SheetList != null)
		{
            this.context.AddDocumentProperty(StringTable.GetString(-301092073), StringTable.GetString(-301097071));
            this.context.AddInternalRelationship(StringTable.GetString(-301096971), StringTable.GetString(-301097011));
            this.context.AddPart(StringTable.GetString(-301097199), new SheetListWriter(this.context));
		}
		if (this.source.AutoFilter != null)
		{
            this.context.AddDocumentProperty(StringTable.GetString(-301092347), StringTable.GetString(-301097110));
            this.context.AddInternalRelationship(StringTable.GetString(-301097150), StringTable.GetString(-301097826));
            // false marks the primary filter; the SecondaryFilter block below passes true to the
            // same writer.
            this.context.AddPart(StringTable.GetString(-301097754), new AutoFilterWriter(this.context, false));
		}
		if (this.source.ImageIndexes != null && this.source.ImageIndexes.GetCount() > 0)
		{
            this.context.AddDocumentProperty(StringTable.GetString(-301091868), StringTable.GetString(-301097933));
            this.context.AddInternalRelationship(StringTable.GetString(-301097965), StringTable.GetString(-301097865));
            var list = new System.Collections.Generic.List<string>();
            var entries = new EntryCollection5();
            var hashtable = new System.Collections.Hashtable();
            for (int i = 0; i < this.source.ImageIndexes.GetCount(); i++)
            {
                // Indexes are zero-based and become 1-based numbers; e.g. indexes 0, 2, 0 give
                // numbers 1, 3, 1.
                int num = this.source.ImageIndexes[i] + 1;
                string text = hashtable[num] as string;
                // A number already in the table reuses its string; otherwise ResolveImageUrl is
                // called with the table and entry collection. Either way one string is added per
                // index, so the list keeps the index count and order.
                if (text != null)
                {
                    list.Add(text);
                }
                else
                {
                    text = DrawingExporter.ResolveImageUrl(num, this.context.ContentTypes.GetPath(), this.context, hashtable, entries);
                    list.Add(text);
                }
            }
            this.context.AddPart(StringTable.GetString(-301097913), new StringListElement(list));
            var entryWriter = new EntryListWriter(entries);
            // The entries gathered during resolution form their own part, registered after the
            // list part.
            this.context.AddPart(StringTable.GetString(-301097564), entryWriter);
		}
		if (this.source.SheetReferences != null && this.source.SheetReferences.Count > 0)
		{
            this.context.AddDocumentProperty(StringTable.GetString(-301092026), StringTable.GetString(-301097483));
            this.context.AddInternalRelationship(StringTable.GetString(-301097522), StringTable.GetString(-301097701));
			// This block has its own table and entries, so no strings are shared with the image
			// block.
			var entries2 = new EntryCollection5();
			var hashtable2 = new System.Collections.Hashtable();
            var list2 = new System.Collections.Generic.List<string[]>();
			foreach (SheetReference2 reference in this.source.SheetReferences)
			{
                // Slots hold text key, image string and scope key; a slot whose source is null, or
                // an Index of -1, stays null.
                var array = new string[3];
				list2.Add(array);
				if (reference.Text != null)
				{
					// The text is added as an entry under a generated key, and only that key is
					// stored in the slot.
					array[0] = entries2.AddWithGeneratedKey(StringTable.GetString(-301432661), reference.Text, StringTable.GetString(-301383537)).Key;
				}
				if (reference.Index != -1)
				{
					// Same 1-based lookup as for image indexes: Index 4 is looked up as 5.
					int num2 = reference.Index + 1;
					string text2 = hashtable2[num2] as string;
					if (text2 != null)
					{
						array[1] = text2;
					}
					else
					{
						array[1] = DrawingExporter.ResolveImageUrl(num2, this.context.ContentTypes.GetPath(), this.context, hashtable2, entries2);
					}
				}
				if (reference.Scope != null)
				{
					array[2] = entries2.AddWithGeneratedKey(StringTable.GetString(-301432661), reference.Scope, StringTable.GetString(-301383537)).Key;
				}
			}
            this.context.AddPart(StringTable.GetString(-301097620), new ListEntryWriter(list2));
            {
                var entryWriter2 = new EntryListWriter(entries2);
                this.context.AddPart(StringTable.GetString(-301100358), entryWriter2);
            }
		}
        this.context.AddDocumentProperty(StringTable.GetString(-301091928), StringTable.GetString(-301100404));
        this.context.AddInternalRelationship(StringTable.GetString(-301100307), StringTable.GetString(-301100350));
        // Added unconditionally, so every export contains this part.
        this.context.AddPart(StringTable.GetString(-301100525), new WorksheetXmlWriter(this.context));
		if (this.source.SecondaryFilter != null)
		{
            this.context.AddDocumentProperty(StringTable.GetString(-301092830), StringTable.GetString(-301100431));
            this.context.AddInternalRelationship(StringTable.GetString(-301100475), StringTable.GetString(-301100147));
            this.context.AddPart(StringTable.GetString(-301100095), (RelationshipItem)new AutoFilterWriter(this.context, true));
		}
		if (this.source.CellRanges != null)
		{
            this.context.AddDocumentProperty(StringTable.GetString(-301092799), StringTable.GetString(-301100278));
            this.context.AddInternalRelationship(StringTable.GetString(-301100185), StringTable.GetString(-301100880));
            this.context.AddPart(StringTable.GetString(-301100803), (RelationshipItem)new CellRangeWriter(this.context));
		}
		// Styles need items to be written, and this is the only part that uses stylesWriter.
		if (this.source.Styles != null && this.source.Styles.Items.Count > 0)
		{
            this.context.AddDocumentProperty(StringTable.GetString(-301092375), StringTable.GetString(-301100849));
            this.context.AddInternalRelationship(StringTable.GetString(-301101015), StringTable.GetString(-301101041));
            this.context.AddPart(StringTable.GetString(-301100967), (RelationshipItem)new StylesXmlWriter(this.context, stylesWriter));
		}
	}
}
