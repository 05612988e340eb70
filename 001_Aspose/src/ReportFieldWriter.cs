/*
 * Writes a document-properties block through a ContentWriter. It opens a root element, adds five
 * fixed attribute pairs, then writes the fields as child elements in a fixed order before closing
 * the root. The private constructor leaves only the static methods in use.
 */
using System;

internal sealed class ReportFieldWriter
{
	private ReportFieldWriter()
	{
	}

	public static void WriteRecord(ContentWriter writer, string title, string subject, string creator, string keywords, string description, string lastModifiedBy, string revision, DateTime lastPrinted, DateTime created, DateTime modified, string category)
	{
		writer.BeginRoot(StringTable.Get(-301252144));
		writer.WriteAttribute(StringTable.Get(-301252296), StringTable.Get(-301252311));
		writer.WriteAttribute(StringTable.Get(-301425327), StringTable.Get(-301425918));
		writer.WriteAttribute(StringTable.Get(-301252261), StringTable.Get(-301252273));
		writer.WriteAttribute(StringTable.Get(-301250897), StringTable.Get(-301250926));
		writer.WriteAttribute(StringTable.Get(-301406217), StringTable.Get(-301406233));
		// Title, subject, creator, keywords, description, last-modified-by and category go through
		// WriteOptionalElement. Revision and lastPrinted always go through WriteElement, even for
		// default values.
		writer.WriteOptionalElement(StringTable.Get(-301425342), title);
		writer.WriteOptionalElement(StringTable.Get(-301250825), subject);
		writer.WriteOptionalElement(StringTable.Get(-301428045), creator);
		writer.WriteOptionalElement(StringTable.Get(-301250842), keywords);
		writer.WriteOptionalElement(StringTable.Get(-301250860), description);
		writer.WriteOptionalElement(StringTable.Get(-301251009), lastModifiedBy);
		writer.WriteElement(StringTable.Get(-301251033), revision);
		writer.WriteElement(StringTable.Get(-301251051), lastPrinted);
		WriteDateElement(writer, StringTable.Get(-301250952), created);
		WriteDateElement(writer, StringTable.Get(-301250966), modified);
		writer.WriteOptionalElement(StringTable.Get(-301250981), category);
		writer.EndRoot();
	}

	private static void WriteDateElement(ContentWriter writer, string name, DateTime value)
	{
		// A default DateTime has Year 1, so passing default(DateTime) for created or modified
		// omits that element entirely. Any later date gets a prefixed element name, one attribute
		// and the value formatted by NumberFormatter.
		if (value.Year > 1)
		{
			writer.WriteStartElement(StringTable.Get(-301250999) + name);
			writer.WriteAttribute(StringTable.Get(-301250630), StringTable.Get(-301250645));
			writer.WriteString(NumberFormatter.FormatDateTime(value));
			writer.WriteEndElement();
		}
	}
}
