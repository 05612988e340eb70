internal sealed partial class BundleSequence : ConversionPipeline2
{
    public BundleSequence(GalnoRas.Conversion.ConverterSettings settings) : base(settings)
    {
    }

    /// <summary>
    /// The five web source types (CHM, HTM, HTML, MHTML, MHT) and the two SVG target types (SVG,
    /// SVGZ) are passed to ConversionPair.SupportedFrom. That call builds the conversions this
    /// pipeline advertises.
    /// </summary>
    public static readonly global::System.Collections.Generic.IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(new GalnoRas.Conversion.FileTypes.FileType[]
    {
        GalnoRas.Conversion.FileTypes.WebFileType.Chm,
        GalnoRas.Conversion.FileTypes.WebFileType.Htm,
        GalnoRas.Conversion.FileTypes.WebFileType.Html,
        GalnoRas.Conversion.FileTypes.WebFileType.Mhtml,
        GalnoRas.Conversion.FileTypes.WebFileType.Mht
    }, new GalnoRas.Conversion.FileTypes.FileType[]
    {
        GalnoRas.Conversion.FileTypes.PageDescriptionLanguageFileType.Svg,
        GalnoRas.Conversion.FileTypes.PageDescriptionLanguageFileType.Svgz
    });

    protected override global::System.Collections.Generic.IEnumerable<ConversionStep> GetFirstSteps()
    {
        // Each of the three step enumerables starts from the same initial state value, -2. This
        // first one is the only one created without an owner.
        int initialState = -2;
        return new BundleSequenceItems(initialState);
    }

    protected override global::System.Collections.Generic.IEnumerable<ContentSegment> GetSecondSteps()
    {
        int initialState = -2;
        // Setting owner to this pipeline lets the parts enumerable reach this instance.
        // GetThirdSteps does the same for the entries enumerable.
        return new BundleSequenceParts(initialState)
        {
            owner = this
        };
    }

    protected override global::System.Collections.Generic.IEnumerable<ConversionHandler> GetThirdSteps()
    {
        int initialState = -2;
        return new BundleSequenceEntries(initialState)
        {
            owner = this
        };
    }
}
