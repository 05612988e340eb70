/*
 * Writes one query table's settings as a standalone XML part. The output is a root element with
 * attributes, optionally followed by a nested block listing two item collections. Most attributes
 * are emitted only when a value departs from a baseline. Some boolean getters produce an attribute
 * only when false and others only when true, using one of two fixed string values, while numeric
 * values of -1 or 0 are skipped where checked.
 */
using System.Diagnostics;

internal sealed class QueryTableWriter : PartWriterBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Aspose.Cells.QueryTable queryTable;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlag]
	private ExportContext7 context;

	internal QueryTableWriter(ExportContext7 context, Aspose.Cells.QueryTable queryTable)
	{
		this.context = context;
		this.queryTable = queryTable;
	}

	internal override void WriteXml(XmlStreamWriter writer)
	{
		// The standalone declaration has to come before the root element is opened.
		writer.WriteStandalone(true);
		writer.WriteStartElement(StringTable.xjd(-301114196), (string)null);
		writer.WriteEscapedAttribute(StringTable.xjd(-301380479), context.caor.abjl());
		writer.WriteEscapedAttribute(StringTable.xjd(-301357850), queryTable.cgwg);
		// Only InsertClear and OverwriteClear produce this attribute; any other QueryDataFormat
		// writes nothing here.
		switch (queryTable.cgxo())
		{
			case QueryDataFormat.InsertClear:
				writer.WriteEscapedAttribute(StringTable.xjd(-301114221), StringTable.xjd(-301114234));
				break;
			case QueryDataFormat.OverwriteClear:
				writer.WriteEscapedAttribute(StringTable.xjd(-301114221), StringTable.xjd(-301114124));
				break;
		}
		// Only -1 suppresses this attribute; any other value, including 0, is formatted through
		// adba. The next attribute, from cgwe, is always written.
		if (queryTable.cgwf != -1)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301119030), EnumStringConverter.adba(queryTable.cgwf));
		}
		writer.WriteEscapedAttribute(StringTable.xjd(-301115245), EnumStringConverter.adba(queryTable.cgwe));
		// Every root attribute must be written before the nested block starts, because an
		// attribute written after WriteSimpleElement attaches to the newly opened child instead.
		if (!queryTable.cgxt())
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301115264), StringTable.xjd(-301355666));
		}
		if (!queryTable.cgxw())
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301115153), StringTable.xjd(-301355666));
		}
		if (!queryTable.cgxu())
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301115178), StringTable.xjd(-301355666));
		}
		if (!queryTable.cgxx())
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301115329), StringTable.xjd(-301355666));
		}
		if (!queryTable.cgxv())
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301115355), StringTable.xjd(-301355666));
		}
		if (!queryTable.cgxz())
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301115391), StringTable.xjd(-301355666));
		}
		if (!queryTable.cgxi())
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301280915), StringTable.xjd(-301355666));
		}
		if (queryTable.cgxj())
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301114145), StringTable.xjd(-301362082));
		}
		if (queryTable.cgxk())
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301114162), StringTable.xjd(-301362082));
		}
		if (queryTable.cgxr())
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301114319), StringTable.xjd(-301362082));
		}
		if (!queryTable.cgxl())
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301114329), StringTable.xjd(-301355666));
		}
		if (queryTable.cgxm())
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301114353), StringTable.xjd(-301362082));
		}
		if (queryTable.cgxp())
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301114262), StringTable.xjd(-301362082));
		}
		if (queryTable.cgxs())
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301114273), StringTable.xjd(-301362082));
		}
		if (queryTable.cgxn())
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301124988), StringTable.xjd(-301362082));
		}
		if (!queryTable.PreserveFormatting)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301113692), StringTable.xjd(-301355666));
		}
		if (!queryTable.cgxq())
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301114292), StringTable.xjd(-301362082));
		}
		// The block appears if either collection is non-null and non-empty. Inside it, cgwh is
		// written before cgwi, and each only when it has items, so an empty collection produces no
		// wrapper element.
		if (queryTable.cgwi != null && queryTable.cgwi.Count != 0 || queryTable.cgwh != null && queryTable.cgwh.Count != 0)
		{
			writer.WriteSimpleElement(StringTable.xjd(-301113931));
			writer.WriteEscapedAttribute(StringTable.xjd(-301113955), EnumStringConverter.adba(queryTable.cgwl));
			// cgwl is always written, while zero values of cgwn and cgwo are left out.
			if (queryTable.cgwn != 0)
			{
				writer.WriteEscapedAttribute(StringTable.xjd(-301113976), EnumStringConverter.adba(queryTable.cgwn));
			}
			if (queryTable.cgwo != 0)
			{
				writer.WriteEscapedAttribute(StringTable.xjd(-301113865), EnumStringConverter.adba(queryTable.cgwo));
			}
			if (queryTable.cgwh != null && queryTable.cgwh.Count != 0)
			{
				WriteItems(writer, queryTable.cgwh, true);
			}
			if (queryTable.cgwi != null && queryTable.cgwi.Count != 0)
			{
				WriteItems(writer, queryTable.cgwi, false);
			}
			// The first end closes the nested block and the second closes the root, so the two
			// must stay paired with their openings.
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
		writer.WriteNewLineIfIndented();
	}

	/// <summary>
	/// isFieldList picks both the wrapper and the per-item element names. The count attribute uses
	/// items.Count, which is also the bound of the loop that follows. Each item closes its own
	/// element before the wrapper is closed.
	/// </summary>
	private void WriteItems(XmlStreamWriter writer, ListObjectContainer items, bool isFieldList)
	{
		string itemElement = isFieldList ? StringTable.xjd(-301113918) : StringTable.xjd(-301113891);
		writer.WriteSimpleElement(isFieldList ? StringTable.xjd(-301114090) : StringTable.xjd(-301114060));
		writer.WriteEscapedAttribute(StringTable.xjd(-301096491), EnumStringConverter.adba(items.Count));
		for (int index = 0; index < items.Count; index++)
		{
			WriteItem(writer, items[index], isFieldList, itemElement);
		}
		writer.WriteFullEndElement();
	}

	/// <summary>
	/// With isFieldList false, only the element and a non-empty blvg are written; blvf, blvh and
	/// the flag attributes belong to field lists only. A blvh of -1 is omitted.
	/// </summary>
	private void WriteItem(XmlStreamWriter writer, Header item, bool isFieldList, string elementName)
	{
		writer.WriteSimpleElement(elementName);
		if (isFieldList)
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301379500), EnumStringConverter.adba(item.blvf));
		}
		if (!string.IsNullOrEmpty(item.blvg))
		{
			writer.WriteEscapedAttribute(StringTable.xjd(-301357850), item.blvg);
		}
		if (isFieldList)
		{
			if (item.blvj())
			{
				writer.WriteEscapedAttribute(StringTable.xjd(-301113985), StringTable.xjd(-301355666));
			}
			if (item.blvh != -1)
			{
				writer.WriteEscapedAttribute(StringTable.xjd(-301114001), EnumStringConverter.adba(item.blvh));
			}
			if (item.blvm())
			{
				writer.WriteEscapedAttribute(StringTable.xjd(-301114029), StringTable.xjd(-301362082));
			}
			if (item.blvl())
			{
				writer.WriteEscapedAttribute(StringTable.xjd(-301114145), StringTable.xjd(-301362082));
			}
			if (item.blvk())
			{
				writer.WriteEscapedAttribute(StringTable.xjd(-301114262), StringTable.xjd(-301362082));
			}
		}
		writer.WriteFullEndElement();
	}
}
