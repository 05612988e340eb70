/*
 * Writes an XML part: the declaration, then a root element with two attributes, one of which is
 * the schema version. Each string in the held list becomes one child element, in list order,
 * carrying the string as an attribute value.
 */
using System.Collections.Generic;

internal sealed class StringListElement : PartWriterBase
{
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private List<string> items;

	internal StringListElement(List<string> items)
	{
		// The list reference is kept, so any changes made to it before WriteElements are written.
		this.items = items;
	}

	internal override void WriteElements(XmlStreamWriter writer)
	{
		writer.WriteDeclaration();
		writer.WriteSimpleElement(StringTable.Get(-301115974));
		writer.WriteAttributeValue(StringTable.Get(-301380479), StringTable.Get(-301115986));
		writer.WriteAttributeValue(StringTable.Get(-301104747), ConstantsHolder.SchemaVersion);
		foreach (string item in items)
		{
			writer.WriteSimpleElement(StringTable.Get(-301266815));
			writer.WriteAttributeValue(StringTable.Get(-301105037), item);
			writer.WriteFullEndElement();
		}
		writer.WriteFullEndElement();
		writer.WriteNewLineIfIndented();
	}
}
