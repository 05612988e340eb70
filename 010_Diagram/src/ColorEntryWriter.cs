/*
 * Writes a ColorEntry as an Entry element whose attributes are its IX and its color formatted as
 * an HTML color string.
 */
using Aspose.Diagram;

internal sealed class ColorEntryWriter
{
	private ColorEntry colorEntry;

	private XmlStreamWriter writer;

    internal ColorEntryWriter(ColorEntry colorEntry, XmlStreamWriter xDocWriter)
    {
        this.colorEntry = colorEntry;
        writer = xDocWriter;
    }

    internal void Write()
	{
		// Attributes must be written after the element is started and before it is ended, so this
		// order has to stay.
		writer.StartElement("Entry");
		WriteAttributes();
		writer.EndEmptyOrFullElement();
	}

	private void WriteAttributes()
	{
		writer.WriteAttribute("IX", colorEntry.IX);
		writer.WriteNonEmptyAttribute("Color", DiagramValueConverter.FormatHtmlColor(colorEntry.Color));
    }
}
