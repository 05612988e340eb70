/// <summary>
/// Saves a loaded font to TTF, WOFF or WOFF2 through Aspose.Font. The static CanSaveTo is built
/// from FontSourceFactory.CanLoad sources and these three targets. WriteOutput maps the requested
/// target type to an Aspose.Font saving format and writes the whole font in one call. Page-wise
/// output is refused.
/// </summary>
internal sealed class FontFileSaver : ConverterBase<FontDocument, GalnoRas.Conversion.Options.Convert.FontConvertOptions>
{
    public static readonly System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo;

    static FontFileSaver()
    {
        CanSaveTo = ConverterBase<FontDocument, GalnoRas.Conversion.Options.Convert.FontConvertOptions>.CreateSourceTargetPairs(FontSourceFactory.CanLoad, new GalnoRas.Conversion.FileTypes.FileType[3]
        {
            GalnoRas.Conversion.FileTypes.FontFileType.Ttf,
            GalnoRas.Conversion.FileTypes.FontFileType.Woff,
            GalnoRas.Conversion.FileTypes.FontFileType.Woff2
        });
    }

    public FontFileSaver(ConversionRequest request)
        : base(request)
    {
    }

    protected override void WriteOutput(FontDocument source, System.IO.Stream output, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
    {
        // A new map is built on each call and covers exactly the three target types listed in
        // CanSaveTo.
        System.Collections.Generic.Dictionary<GalnoRas.Conversion.FileTypes.FontFileType, Aspose.Font.FontSavingFormats> formats = new System.Collections.Generic.Dictionary<GalnoRas.Conversion.FileTypes.FontFileType, Aspose.Font.FontSavingFormats>();
        formats.Add(GalnoRas.Conversion.FileTypes.FontFileType.Ttf, Aspose.Font.FontSavingFormats.TTF);
        formats.Add(GalnoRas.Conversion.FileTypes.FontFileType.Woff, Aspose.Font.FontSavingFormats.WOFF);
        formats.Add(GalnoRas.Conversion.FileTypes.FontFileType.Woff2, Aspose.Font.FontSavingFormats.WOFF2);
        System.Collections.Generic.Dictionary<GalnoRas.Conversion.FileTypes.FontFileType, Aspose.Font.FontSavingFormats> savingFormats = formats;
        GalnoRas.Conversion.Options.Convert.FontConvertOptions fontConvertOptions = GetConvertOptions();
        // With no convert options, the font is saved as TTF. A Format value outside the three
        // mapped types makes the dictionary indexer throw KeyNotFoundException.
        source.GetDocument().SaveToFormat(output, savingFormats[(fontConvertOptions != null) ? fontConvertOptions.Format : GalnoRas.Conversion.FileTypes.FontFileType.Ttf]);
    }

    protected override void WritePage(FontDocument source, System.IO.Stream output, int pageNumber, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
    {
        // A font has no pages, so any page-wise request always ends in NotSupportedException.
        throw new System.NotSupportedException(ResourceStrings.GetString(1061102959));
    }
}
