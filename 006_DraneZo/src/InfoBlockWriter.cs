/// <summary>
/// Writes an indexed output entry that describes a font. The constructor picks a font-file writer
/// from the font kind and, when the context is enabled, an extra entry writer. Write emits the
/// dictionary first, then the font data and the extra entry. The code relies on IsEnabled giving
/// the same answer in the constructor and in Write, because extraEntry only exists when it was true
/// at construction.
/// </summary>
internal sealed class InfoBlockWriter : IndexedItem6
{
	private FontBase2 font;

	private NamedResource3 fontFile;

	private EntryWriter extraEntry;

	internal InfoBlockWriter(GenerationContext generationContext, FontBase2 font)
		: base(generationContext)
	{
		this.font = font;
		// TrueType fonts and collections get an AttributeNode, CFF fonts get a PayloadWriter,
		// built-in fonts get no file writer, and any other kind throws.
		switch (font.GetFontKind())
		{
		case FontKind3.TrueType:
		case FontKind3.TrueTypeCollection:
			this.fontFile = new AttributeNode(generationContext, StringDecoder2.GetString(1580293356));
			break;
		case FontKind3.Cff:
			this.fontFile = new PayloadWriter(generationContext);
			break;
		case FontKind3.BuiltIn:
			break;
		default:
			throw new System.InvalidOperationException(StringDecoder2.GetString(1580293174));
		}
		if (this.context.IsEnabled())
		{
			this.extraEntry = new EntryWriter(generationContext);
		}
	}

	public override void Write(ContentWriter3 writer)
	{
		// The dictionary refers to the file writer and the extra entry by their formatted indices,
		// and those objects are written after it.
		this.WriteDictionary(writer);
		if (this.fontFile != null)
		{
			// The font's bytes must be in the file writer's buffer before that writer is written
			// out.
			this.font.WriteFontData(this.fontFile.GetBufferStream());
			this.fontFile.Write(writer);
		}
		if (this.context.IsEnabled())
		{
			this.extraEntry.WriteByte(128);
			this.extraEntry.Write(writer);
		}
	}

	private void WriteDictionary(ContentWriter3 writer)
	{
		// This object is added to the writer before its dictionary is opened.
		writer.AddEntry(this);
		writer.WriteDictionaryStart();
		writer.WriteNamedString(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580293514));
		writer.WriteNamedString(StringDecoder2.GetString(1580293371), string.Format(StringDecoder2.GetString(1580293588), (object)this.font.GetFontName()));
		writer.WriteNamedInt(StringDecoder2.GetString(1580293259), 80);
		writer.WriteNamedFloat(StringDecoder2.GetString(1580293278), this.font.GetUnderlinePosition());
		writer.WriteNamedFloat(StringDecoder2.GetString(1580293295), this.font.GetAscent());
		writer.WriteNamedFloat(StringDecoder2.GetString(1580293309), this.font.GetDescent());
		writer.WriteNamedInt(StringDecoder2.GetString(1580293964), this.font.GetDescriptorFlags());
		writer.WriteNamedFloat(StringDecoder2.GetString(1580293955), this.font.GetItalicAngle());
		writer.WriteNamedRectangle(StringDecoder2.GetString(1580293996), this.font.GetBoundingBox());
		if (this.context.IsEnabled())
		{
			writer.WriteNamedString(StringDecoder2.GetString(1580294012), this.extraEntry.FormatIndex());
		}
		if (this.fontFile != null)
		{
			// The key for the font-file reference comes from the file writer itself, so it depends
			// on the font kind.
			writer.WriteNamedString(this.fontFile.GetName15(), this.fontFile.FormatIndex());
		}
		writer.WriteDictionaryEnd();
		writer.WriteTrailer();
	}
}
