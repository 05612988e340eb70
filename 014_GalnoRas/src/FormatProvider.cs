internal sealed partial class FormatProvider : ConversionPipeline2
{
    /// <summary>
    /// Computed once in the static constructor and shared by every instance.
    /// </summary>
    public static readonly System.Collections.Generic.IEnumerable<ConversionPair> Conversions;

    static FormatProvider()
    {
        // The sources are the five web types Chm, Htm, Html, Mhtml and Mht. The targets are the
        // ebook types GetFromArray returns for ExcludedTargetTypes.
        Conversions = ConversionPair.SupportedFrom(new GalnoRas.Conversion.FileTypes.FileType[5] { GalnoRas.Conversion.FileTypes.WebFileType.Chm, GalnoRas.Conversion.FileTypes.WebFileType.Htm, GalnoRas.Conversion.FileTypes.WebFileType.Html, GalnoRas.Conversion.FileTypes.WebFileType.Mhtml, GalnoRas.Conversion.FileTypes.WebFileType.Mht }, GalnoRas.Conversion.FileTypes.FileType.GetFromArray<GalnoRas.Conversion.FileTypes.EBookFileType>(GalnoRas.Conversion.FileTypes.EBookFileType.ExcludedTargetTypes));
    }

    public FormatProvider(GalnoRas.Conversion.ConverterSettings settings)
        : base(settings)
    {
    }

    /// <summary>
    /// Unlike the two later step sequences, this enumerator is given no owner.
    /// </summary>
    protected override System.Collections.Generic.IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new FormatSourceEnumerator(-2);
    }

    /// <summary>
    /// Setting owner lets the enumerator reach this pipeline instance while it runs.
    /// </summary>
    protected override System.Collections.Generic.IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new FormatItemEnumerator(-2) { owner = this };
    }

    protected override System.Collections.Generic.IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new FormatEntryEnumerator(-2) { owner = this };
    }
}
