/// <summary>
/// Writes one font as a single XML element through the given XmlStreamWriter. WriteFont opens the
/// element, and the attribute step writes ID and Flags with WriteAttribute. It passes Name (written
/// under two different attribute names), UnicodeRanges, CharSets and Panos to
/// WriteNonEmptyAttribute. The element is then closed with EndEmptyOrFullElement.
/// </summary>
internal sealed class FontWriter
{
	private Aspose.Diagram.Font font;

	private XmlStreamWriter writer;

	internal FontWriter(Aspose.Diagram.Font font, XmlStreamWriter writer)
	{
		this.font = font;
		this.writer = writer;
	}

	internal void WriteFont()
	{
		writer.StartElement(StringTable.GetString2(-231436974));
		WriteFontAttributes();
		writer.EndEmptyOrFullElement();
	}

	private void WriteFontAttributes()
	{
		writer.WriteAttribute(StringTable.GetString2(-231419230), font.ID);
		writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419218), font.Name);
		writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419173), font.Name);
		writer.WriteNonEmptyAttribute(StringTable.GetString2(-231446044), font.UnicodeRanges);
		writer.WriteNonEmptyAttribute(StringTable.GetString2(-231446032), font.CharSets);
		writer.WriteNonEmptyAttribute(StringTable.GetString2(-231446060), font.Panos);
		writer.WriteAttribute(StringTable.GetString2(-231412234), font.Flags);
	}
}
