/*
 * Writes one root element of metadata values to an XmlDocumentWriter: five fixed attributes first,
 * then one child element per value in a fixed order, and then it closes the document. All string
 * values go through WriteElementIfValid except revision, which is always written with
 * WriteElement. The creation date is always written, while the modified and last-printed dates
 * pass through WriteOptionalDate.
 */
using System;

internal sealed class DocumentPropertiesWriter4
{
	/// <summary>
	/// Private constructor, so the class is used only through its static method.
	/// </summary>
	private DocumentPropertiesWriter4()
	{
	}

	public static void WriteDocumentProperties(XmlDocumentWriter writer, string title, string subject, string creator, string keywords, string description, string lastModifiedBy, string revision, DateTime created, DateTime modified, DateTime lastPrinted, string category)
	{
		writer.StartElement(StringTable.GetString2(-231351420));
		writer.WriteNamedAttribute(StringTable.GetString2(-231351700), StringTable.GetString2(-231415142));
		writer.WriteNamedAttribute(StringTable.GetString2(-231415512), StringTable.GetString2(-231415489));
		writer.WriteNamedAttribute(StringTable.GetString2(-231415530), StringTable.GetString2(-231415326));
		writer.WriteNamedAttribute(StringTable.GetString2(-231415358), StringTable.GetString2(-231415377));
		writer.WriteNamedAttribute(StringTable.GetString2(-231415414), StringTable.GetString2(-231415398));
		writer.WriteElementIfValid(StringTable.GetString2(-231351709), title);
		writer.WriteElementIfValid(StringTable.GetString2(-231351694), subject);
		writer.WriteElementIfValid(StringTable.GetString2(-231351741), creator);
		writer.WriteElementIfValid(StringTable.GetString2(-231351764), keywords);
		writer.WriteElementIfValid(StringTable.GetString2(-231351746), description);
		writer.WriteElementIfValid(StringTable.GetString2(-231351797), lastModifiedBy);
		writer.WriteElement(StringTable.GetString2(-231351789), revision);
		writer.WriteDateElement(StringTable.GetString2(-231351555), created);
		WriteOptionalDate(writer, StringTable.GetString2(-231439901), modified);
		WriteOptionalDate(writer, StringTable.GetString2(-231439905), lastPrinted);
		writer.WriteElementIfValid(StringTable.GetString2(-231351606), category);
		writer.CloseDocument();
	}

	private static void WriteOptionalDate(XmlDocumentWriter writer, string name, DateTime value)
	{
		// Year 1 is what default(DateTime) and DateTime.MinValue carry, so an unset date writes
		// nothing, while any date in year 2 or later is written.
		if (value.Year > 1)
		{
			// Opens the start tag by writing the prefix and name as raw text, so the attribute and
			// formatted text that follow belong to it until EndElement closes it.
			writer.WriteString(StringTable.GetString2(-231351596) + name);
			writer.WriteNamedAttribute(StringTable.GetString2(-231351637), StringTable.GetString2(-231351622));
			writer.WriteSafeText(ValueFormatter.FormatDate(value));
			writer.EndElement();
		}
	}
}
