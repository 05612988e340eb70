internal sealed partial class MeltaTravider : ConversionPipeline2
{
    public static readonly System.Collections.Generic.IEnumerable<ConversionPair> Conversions;

    static MeltaTravider()
    {
        // Builds the pairs with UnsupportedFrom rather than SupportedFrom. The sources are the
        // spreadsheet types taken from ExcludedSourceTypes, and the targets are the presentation
        // types taken from ExcludedTargetTypes.
        Conversions = ConversionPair.UnsupportedFrom(GalnoRas.Conversion.FileTypes.FileType.GetFromArray<GalnoRas.Conversion.FileTypes.SpreadsheetFileType>(GalnoRas.Conversion.FileTypes.SpreadsheetFileType.ExcludedSourceTypes), GalnoRas.Conversion.FileTypes.FileType.GetFromArray<GalnoRas.Conversion.FileTypes.PresentationFileType>(GalnoRas.Conversion.FileTypes.PresentationFileType.ExcludedTargetTypes));
    }

    public MeltaTravider(GalnoRas.Conversion.ConverterSettings settings)
        : base(settings)
    {
    }

    /// <summary>
    /// Each call returns a new enumerator owned by this pipeline.
    /// </summary>
    protected override System.Collections.Generic.IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new ScanEntryEnumerator(-2) { owner = this };
    }

    protected override System.Collections.Generic.IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new ScanItemEnumerator(-2) { owner = this };
    }

    /// <summary>
    /// Unlike the first two step sequences, the handlers come from SourceExtensions.CreateHandlers
    /// fed with this pipeline's settings, not from an enumerator owned by it.
    /// </summary>
    protected override System.Collections.Generic.IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return SourceExtensions.CreateHandlers(GetSettings());
    }
}
