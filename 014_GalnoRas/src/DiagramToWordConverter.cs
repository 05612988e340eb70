internal sealed partial class DiagramToWordConverter : ConversionPipeline2
{
    public DiagramToWordConverter(GalnoRas.Conversion.ConverterSettings settings) : base(settings)
    {
    }

    /// <summary>
    /// FileType.GetFromArray is applied to two arrays to build the supported pairs. Sources come
    /// from DiagramFileType.ExcludedSourceTypes and targets from
    /// WordProcessingFileType.ExcludedTargetTypes.
    /// </summary>
    public static readonly global::System.Collections.Generic.IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(GalnoRas.Conversion.FileTypes.FileType.GetFromArray<GalnoRas.Conversion.FileTypes.DiagramFileType>(GalnoRas.Conversion.FileTypes.DiagramFileType.ExcludedSourceTypes), GalnoRas.Conversion.FileTypes.FileType.GetFromArray<GalnoRas.Conversion.FileTypes.WordProcessingFileType>(GalnoRas.Conversion.FileTypes.WordProcessingFileType.ExcludedTargetTypes));

    protected override global::System.Collections.Generic.IEnumerable<ConversionStep> GetFirstSteps()
    {
        int initialState = -2;
        // The first and second steps are enumerables that start at state -2 and take this pipeline
        // as their owner.
        return new DiagramConversionSteps(initialState)
        {
            owner = this
        };
    }

    protected override global::System.Collections.Generic.IEnumerable<ContentSegment> GetSecondSteps()
    {
        int initialState = -2;
        return new DiagramConversionTargets(initialState)
        {
            owner = this
        };
    }

    protected override global::System.Collections.Generic.IEnumerable<ConversionHandler> GetThirdSteps()
    {
        // Unlike the first two steps, the third steps do not come from an owned enumerable.
        // ConversionStepFactory builds them from this pipeline's settings.
        return ConversionStepFactory.Create(this.GetSettings());
    }
}
