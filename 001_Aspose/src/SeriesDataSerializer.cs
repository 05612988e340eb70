/*
 * Writes one XML part: a root element carrying two option texts and the revision count, with one
 * child per revision giving its braced GUID, author, number and time.
 */
using System.Diagnostics;
using System.Globalization;

internal sealed class SeriesDataSerializer : PartWriterBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private RevisionLog2 revisions;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[FieldFlagAttribute]
	private ExportContext7 context;

	internal SeriesDataSerializer(ExportContext7 context, RevisionLog2 revisions)
	{
		this.context = context;
		this.revisions = revisions;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override int Priority()
	{
		return 91;
	}

	internal override void WriteContent(XmlStreamWriter writer)
	{
		writer.WriteSimpleElement(StringTable.Get(-301280915));
		writer.WriteEscapedAttribute(StringTable.Get(-301380479), context.Options.GetPrimaryText());
		writer.WriteEscapedAttribute(StringTable.Get(-301104747), context.Options.GetSecondaryText());
		// The count attribute comes from revisions.Count and is written before the loop emits one
		// child per entry.
		writer.WriteEscapedAttribute(StringTable.Get(-301096491), EnumStringConverter.FormatInt(revisions.Count));
		foreach (RevisionEntry item in revisions)
		{
			writer.WriteSimpleElement(StringTable.Get(-301117390));
			writer.WriteEscapedAttribute(StringTable.Get(-301123371), Base64Helper2.FormatGuidBraced(item.Id));
			writer.WriteEscapedAttribute(StringTable.Get(-301357850), item.Author);
			writer.WriteEscapedAttribute(StringTable.Get(-301379500), NumberFormatter.FormatInt(item.Number));
			// The time is formatted with the invariant culture, so its text does not change with
			// the machine's locale.
			writer.WriteEscapedAttribute(StringTable.Get(-301353531), item.Time.ToString(StringTable.Get(-301118837), CultureInfo.InvariantCulture));
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
		writer.Flush();
	}
}
