/*
 * Serializes cached book data as one XML part: a root element, an optional section of value rows
 * from bqhn, and an optional section of per-record string lists from bqhl. Each WriteSimpleElement
 * opens an element that a matching WriteFullEndElement closes, so the nesting of the calls mirrors
 * the output tree. A section whose source collection is null is left out entirely, while an empty
 * one is still written with a zero count.
 */
using System;
using System.Diagnostics;

internal sealed class CellRangeWriter : PartWriterBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private IBookSource bookSource;

	internal CellRangeWriter(ExportContext7 c)
	{
		// The source is fetched once at construction; the writer keeps this reference for every
		// later WriteContent call.
		bookSource = c.camw.Worksheets.cjgo().btbm;
	}

	internal override void WriteContent(XmlStreamWriter c)
	{
		c.WriteDeclaration();
		c.WriteSimpleElement(StringTable.xjd(-301116433));
		c.WriteAttributeValue(StringTable.xjd(-301380479), StringTable.xjd(-301116739));
		int index;
		TypedValue typedValue;
		if (bookSource.bqhn != null)
		{
			c.WriteSimpleElement(StringTable.xjd(-301116470));
			c.WriteAttributeValue(StringTable.xjd(-301096491), NumberFormatter.FormatInt(bookSource.bqhn.Count));
			foreach (ValueEntry[] row in bookSource.bqhn)
			{
				c.WriteSimpleElement(StringTable.xjd(-301288514));
				c.WriteAttributeValue(StringTable.xjd(-301096491), NumberFormatter.FormatInt(row.Length));
				foreach (ValueEntry item in row)
				{
					c.WriteSimpleElement(StringTable.xjd(-301452720));
					// The category attribute is written only for a non-default category.
					if (item.wkw != default(DataCategory))
					{
						c.WriteAttributeValue(StringTable.xjd(-301371552), TypedValue.FormatCategory(item.wkw));
					}
					c.WriteText(item.wkx);
					c.WriteFullEndElement();
				}
				c.WriteFullEndElement();
			}
			c.WriteFullEndElement();
		}
		if (bookSource.bqhl != null)
		{
			c.WriteSimpleElement(StringTable.xjd(-301116614));
			c.WriteAttributeValue(StringTable.xjd(-301096491), NumberFormatter.FormatInt(bookSource.bqhl.Count));
			foreach (CellRecord2 record in bookSource.bqhl)
			{
				c.WriteSimpleElement(StringTable.xjd(-301116620));
				c.WriteIntAttribute(StringTable.xjd(-301457276), record.azig);
				// Indexer lookup keyed by record.azig, so each record's key must be present in
				// bqhm.
				ExportContext5 context = bookSource.bqhm[record.azig];
				for (index = 0; index < record.azih.Length; index = checked(index + 1))
				{
					string text = record.azih[index];
					c.WriteSimpleElement(StringTable.xjd(-301452720));
					typedValue = null;
					// A string past the end of the entry list has no typed value and is handled
					// like a UTF8 one.
					if (index < context.EnsureEntries().Count)
					{
						typedValue = context.EnsureEntries()[index];
					}
					if (typedValue == null || typedValue.agob == DataCategory.UTF8)
					{
						// Only UTF8 or untyped values with leading or trailing whitespace get the
						// extra namespaced attribute; all others are written bare.
						if (EnumStringConverter.HasSurroundingWhitespace(text))
						{
							c.WriteAttributeWithNamespace(StringTable.xjd(-301121921), null, StringTable.xjd(-301121937));
						}
					}
					c.WriteText(text);
					c.WriteFullEndElement();
				}
				c.WriteFullEndElement();
			}
			c.WriteFullEndElement();
		}
		// Closes the root element opened at the top.
		c.WriteFullEndElement();
		c.WriteNewLineIfIndented();
	}
}
