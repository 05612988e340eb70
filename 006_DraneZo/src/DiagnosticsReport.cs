/*
 * Writes one object for a subset font. It registers itself with the writer, then writes a
 * dictionary of named values built from the font's name, its kind and a width array scaled to
 * 1000. After a raw token it adds a nested dictionary with three entries, then closes both
 * dictionaries and writes the trailer. Its InfoBlockWriter then writes its own object.
 */
using System;

internal sealed class DiagnosticsReport : IndexedItem6
{
    private readonly SubsetFontObject font;
    private readonly InfoBlockWriter infoWriter;

    internal DiagnosticsReport(GenerationContext imageRenderer, SubsetFontObject resource) : base(imageRenderer)
    {
        this.font = resource;
        this.infoWriter = new InfoBlockWriter(imageRenderer, resource);
    }

    public override void Write(ContentWriter3 signContext)
    {
        // The encryptor and the entry are registered before any dictionary output begins.
        signContext.SetEncryptor(this.GetSourceRange());
        signContext.AddEntry(this);
        signContext.WriteDictionaryStart();
        signContext.WriteNamedString(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580293411));
        signContext.WriteNamedString(StringDecoder2.GetString(1580293431), this.GetKindName());
        signContext.WriteNamedString(StringDecoder2.GetString(1580293572), string.Format(StringDecoder2.GetString(1580293588), this.font.GetFontName()));
        signContext.WriteNamedString(StringDecoder2.GetString(1580293609), StringDecoder2.GetString(1580293626));
        // The info block is referred to here by its formatted index, but it is only written after
        // this object's trailer, at the end of Write.
        signContext.WriteNamedString(StringDecoder2.GetString(1580293514), this.infoWriter.FormatIndex());
        signContext.WriteNamedInt(StringDecoder2.GetString(1580293520), 1000);
        // The width array is built at the same scale of 1000 that is written just above it.
        signContext.WriteNamedIntArray(StringDecoder2.GetString(1580293546), this.font.BuildWidthArray(1000));
        signContext.WriteRaw(StringDecoder2.GetString(1580293565));
        // Nested dictionary: the first WriteDictionaryEnd below closes it, and the second closes
        // the outer dictionary.
        signContext.WriteDictionaryStart();
        signContext.WriteNamedStringValue(StringDecoder2.GetString(1580293195), StringDecoder2.GetString(1580293211), true);
        signContext.WriteNamedStringValue(StringDecoder2.GetString(1580293224), StringDecoder2.GetString(1580293240), true);
        signContext.WriteNamedInt(StringDecoder2.GetString(1580293132), 0);
        signContext.WriteDictionaryEnd();
        signContext.WriteDictionaryEnd();
        signContext.WriteTrailer();
        this.infoWriter.Write(signContext);
    }

    /// <summary>
    /// Type1 and MultipleMaster share one name. Any other kind throws, which stops Write after the
    /// dictionary has already been opened.
    /// </summary>
    private string GetKindName()
    {
        switch (this.font.GetFontKind())
        {
            case FontKind3.Type1:
            case FontKind3.MultipleMaster:
                return StringDecoder2.GetString(1580293150);
            case FontKind3.TrueType:
                return StringDecoder2.GetString(1580293162);
            default:
                throw new InvalidOperationException(StringDecoder2.GetString(1580293174));
        }
    }
}
