/*
 * Writes the styles part from the workbook's style table. It writes a declaration and a root
 * element with its namespace attributes, then a style list, a format list and a group list, each
 * closed before the next one starts. Every element is opened, given its attributes, then filled
 * with children and closed, so attributes must be written before any child element or text.
 */
using System.Diagnostics;

internal sealed class StylesXmlWriter : PartWriterBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private StyleTable2 styleTable;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal StylesPartWriter styleWriter;

	internal StylesXmlWriter(ExportContext7 context, StylesPartWriter writer)
	{
		styleTable = context.camw.Worksheets.cjgo().btbm.bqho;
		styleWriter = writer;
	}

	internal override void WriteStyles(XmlStreamWriter writer)
	{
		writer.WriteDeclaration();
		writer.WriteSimpleElement(StringTable.xjd(-301116383));
		writer.WriteAttributeValue(StringTable.xjd(-301380479), StringTable.xjd(-301116739));
		writer.WriteEscapedAttribute(StringTable.xjd(-301081430), StringTable.xjd(-301081445));
		writer.WriteEscapedAttribute(StringTable.xjd(-301122392), StringTable.xjd(-301208323));
		writer.WriteEscapedAttribute(StringTable.xjd(-301293904), ConstantsHolder.bmju);
		WriteStyleList(writer);
		WriteFormatList(writer);
		WriteGroupList(writer);
		writer.WriteFullEndElement();
		writer.WriteNewLineIfIndented();
	}

	private void WriteStyleList(XmlStreamWriter writer)
	{
		writer.WriteSimpleElement(StringTable.xjd(-301116396));
		// The count attribute is the collection's Count and is written before the styles
		// themselves.
		writer.WriteEscapedAttribute(StringTable.xjd(-301096491), NumberFormatter.aped(styleTable.StyleCollection.Count));
		foreach (Aspose.Cells.Style item in styleTable.StyleCollection)
		{
			styleWriter.WriteStyleDefinition(writer, item);
		}
		writer.WriteFullEndElement();
	}

	private void WriteFormatList(XmlStreamWriter writer)
	{
		writer.WriteSimpleElement(StringTable.xjd(-301116415));
		foreach (TypedValue item in styleTable.FormatRecords)
		{
			writer.WriteSimpleElement(StringTable.xjd(-301122464));
			// Each format record becomes one element holding its text and a category from
			// FormatCategory.
			writer.WriteEscapedAttribute(StringTable.xjd(-301110655), item.Text);
			writer.WriteAttributeValue(StringTable.xjd(-301371552), TypedValue.FormatCategory(item.agob));
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}

	private void WriteGroupList(XmlStreamWriter writer)
	{
		writer.WriteSimpleElement(StringTable.xjd(-301116300));
		foreach (ConditionGroup item in styleTable.ExtendedFormats)
		{
			writer.WriteSimpleElement(StringTable.xjd(-301116325));
			// A value of -1 or below leaves the attribute out; 0 and above are written.
			if (item.bioq > -1)
			{
				writer.WriteEscapedAttribute(StringTable.xjd(-301116336), NumberFormatter.aped(item.bioq));
			}
			foreach (ParseContext2 entry in item.bior)
			{
				writer.WriteSimpleElement(StringTable.xjd(-301116340));
				writer.WriteEscapedAttribute(StringTable.xjd(-301453147), NumberFormatter.aped(entry.LineNumber));
				// When HasSurroundingWhitespace is true for the text, an extra namespaced
				// attribute is written before the text.
				if (EnumStringConverter.HasSurroundingWhitespace(entry.SourceText))
				{
					writer.WriteAttributeWithNamespace(StringTable.xjd(-301121921), null, StringTable.xjd(-301121937));
				}
				writer.WriteText(entry.SourceText);
				writer.WriteFullEndElement();
			}
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
	}
}
