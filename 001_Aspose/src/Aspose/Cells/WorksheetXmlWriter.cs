/*
 * Writes an XML part listing the records in book.bqhf. The root carries their count; each record
 * element carries its azig id, an optional child built from azif, and one child per string in
 * azih.
 */
using System.Diagnostics;

namespace Aspose.Cells;

internal sealed class WorksheetXmlWriter : PartWriterBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private IBookSource book;

	internal WorksheetXmlWriter(ExportContext7 context)
	{
		book = context.camw.Worksheets.cjgo().btbm;
	}

	internal override void WriteContent(XmlStreamWriter writer)
	{
		writer.WriteDeclaration();
		writer.WriteSimpleElement(StringTable.xjd(-301116491));
		writer.WriteAttributeValue(StringTable.xjd(-301380479), StringTable.xjd(-301132209));
		writer.WriteIntAttribute(StringTable.xjd(-301096491), book.bqhf.Count);
		foreach (CellRecord2 item in book.bqhf)
		{
			writer.WriteSimpleElement(StringTable.xjd(-301116512));
			writer.WriteIntAttribute(StringTable.xjd(-301457276), item.azig);
			// Typed values for this record come from book.bqhr() at the record's azig index and
			// are matched to azih by position.
			ExportContext5 entries = book.bqhr()[item.azig];
			if (item.azif != null)
			{
				string[] array = item.azif;
				writer.WriteSimpleElement(StringTable.xjd(-301116513));
				// The first azif string becomes an attribute and the second becomes the element
				// text; either is skipped when null.
				if (array[0] != null)
				{
					writer.WriteAttributeValue(StringTable.xjd(-301371552), array[0]);
				}
				if (array[1] != null)
				{
					writer.WriteText(array[1]);
				}
				writer.WriteFullEndElement();
			}
			for (int i = 0; i < item.azih.Length; i++)
			{
				string text = item.azih[i];
				writer.WriteSimpleElement(StringTable.xjd(-301452720));
				TypedValue value = null;
				if (i < entries.EnsureEntries().Count)
				{
					value = entries.EnsureEntries()[i];
				}
				// A string past the end of the typed entries, or one typed as String, gets the
				// extra namespaced attribute when HasSurroundingWhitespace returns true.
				// Non-string values never get it.
				if (value == null || value.agob == DataCategory.String)
				{
					if (EnumStringConverter.HasSurroundingWhitespace(text))
					{
						writer.WriteAttributeWithNamespace(StringTable.xjd(-301121921), null, StringTable.xjd(-301121937));
					}
				}
				writer.WriteText(text);
				writer.WriteFullEndElement();
			}
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
		writer.WriteNewLineIfIndented();
	}
}
