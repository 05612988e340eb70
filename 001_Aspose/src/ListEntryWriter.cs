/*
 * Writes a list of string arrays as one XML part: a declaration, then a root element with two
 * attributes, then one child element per entry, with both levels closed by full end elements.
 */
using System.Collections.Generic;
using System.Diagnostics;

internal sealed class ListEntryWriter : PartWriterBase {
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private List<string[]> entries;

	internal ListEntryWriter(List<string[]> entries)
	{
		this.entries = entries;
	}

	internal override void WriteTo(XmlStreamWriter writer)
	{
		writer.WriteDeclaration();
		writer.WriteSimpleElement(StringTable.xjd(-301116733));
		writer.WriteAttributeValue(StringTable.xjd(-301380479), StringTable.xjd(-301116880));
		writer.WriteAttributeValue(StringTable.xjd(-301104747), ConstantsHolder.Text1);
		// Each entry array needs at least three slots. Slots 0, 1 and 2 each become a child
		// element carrying the value in one attribute. A null slot is skipped, and the entry
		// element is still closed when all three slots are null.
		foreach (string[] item in entries)
		{
			writer.WriteSimpleElement(StringTable.xjd(-301116830));
			if (item[0] != null)
			{
				WriteValueElement(writer, StringTable.xjd(-301241413), item[0]);
			}
			if (item[1] != null)
			{
				WriteValueElement(writer, StringTable.xjd(-301116848), item[1]);
			}
			if (item[2] != null)
			{
				WriteValueElement(writer, StringTable.xjd(-301116851), item[2]);
			}
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
		writer.WriteNewLineIfIndented();
	}

	private void WriteValueElement(XmlStreamWriter writer, string name, string value)
	{
		writer.WriteSimpleElement(name);
		writer.WriteAttributeValue(StringTable.xjd(-301105037), value);
		writer.WriteFullEndElement();
	}
}
