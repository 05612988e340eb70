/*
 * Reads a styles-like XML part into the style table taken from the book source. ReadDocument moves
 * to the root, and ReadElements walks its children, recursing into three container element names.
 * It sends style elements to ReadStyle, format records to ReadFormatRecord and condition groups to
 * ReadConditionGroup, and skips anything else. ReadStyle builds styles against the worksheets of
 * the workbook being loaded, so loadContext must already hold that workbook.
 */
using System;
using Aspose.Cells;
internal sealed class WorkbookPartReader
{
	private WorkbookLoadContext loadContext;

	private StyleTable2 styleTable;

	internal WorkbookPartReader(WorkbookLoadContext context, IBookSource source)
	{
		loadContext = context;
		styleTable = source.GetStyleTable();
	}

	internal void ReadDocument(XmlTokenReader reader)
	{
		reader.MoveToContent();
		ReadElements(reader);
	}

	internal void ReadElements(XmlTokenReader reader)
	{
		// Empty elements have no children, so they are skipped whole to keep the reader positioned
		// after them.
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		// The loop runs while AdvanceToStart returns true. Every branch must consume the current
		// element, through a Read method or SkipElementContent, or the loop would not move on.
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			string name = reader.GetQualifiedName();
			if (name == StringTable.GetString(-301116396) || name == StringTable.GetString(-301116415) || name == StringTable.GetString(-301116300))
			{
				ReadElements(reader);
			}
			else if (name == StringTable.GetString(-301117342))
			{
				ReadStyle(reader);
			}
			else if (name == StringTable.GetString(-301122464))
			{
				ReadFormatRecord(reader);
			}
			else if (name == StringTable.GetString(-301116325))
			{
				ReadConditionGroup(reader);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}

	private void ReadFormatRecord(XmlTokenReader reader)
	{
		// Both attributes are read from the start tag before it is skipped; a missing attribute
		// gives null, which goes into the value and into ParseCategory.
		string value = reader.GetAttributeValue(StringTable.GetString(-301110655), null);
		string category = reader.GetAttributeValue(StringTable.GetString(-301371552), null);
		TypedValue record = new TypedValue(value, TypedValue.ParseCategory(category));
		reader.SkipElementContent();
		styleTable.FormatRecords.Add(record);
	}

	private void ReadStyle(XmlTokenReader reader)
	{
		WorksheetCollection worksheetCollection = loadContext.SourceWorkbook.Worksheets;
		// The parsed differential format is applied to a new Style bound to the same worksheet
		// collection, and that style is appended to the style collection.
		CellStyleSpec spec = StylesReader.ReadDifferentialFormat(worksheetCollection, reader);
		Style style = new Style(worksheetCollection);
		SheetLoader3.ApplyDifferentialStyle(style, spec);
		styleTable.StyleCollection.AddStyle(style);
	}

	private void ReadConditionGroup(XmlTokenReader reader)
	{
		ConditionGroup group = new ConditionGroup();
		// A missing index attribute gives -1. The group is added to ExtendedFormats before its
		// children are read, so even an empty group is kept.
		int index = reader.GetAttributeInt(StringTable.GetString(-301116336), null, -1);
		group.Index = index;
		styleTable.ExtendedFormats.Add(group);
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return;
		}
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == StringTable.GetString(-301116340))
			{
				ParseContext2 item = new ParseContext2();
				// A missing line attribute gives -1.
				int lineNumber = reader.GetAttributeInt(StringTable.GetString(-301453147), null, -1);
				string mode = reader.GetAttributeValue(StringTable.GetString(-301125596), null);
				// Text mode is on only while this one element's text is read, when the mode
				// attribute equals the constant. It is turned off afterwards so later elements are
				// read normally.
				reader.SetInTextMode(StringTable.GetString(-301121937) == mode);
				item.LineNumber = lineNumber;
				item.SourceText = reader.ReadElementText();
				group.Entries.Add(item);
				reader.SetInTextMode(false);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
	}
}
