internal sealed partial class EBookConversionProvider : ConversionPipeline2 {
    public EBookConversionProvider(GalnoRas.Conversion.ConverterSettings settings) : base(settings) {
    }

    /// <summary>
    /// Only the XML and JSON web types are sources. The targets are the e-book types that
    /// GetFromArray returns for EBookFileType.ExcludedTargetTypes.
    /// </summary>
    public static readonly System.Collections.Generic.IEnumerable<ConversionPair> Conversions =
        ConversionPair.SupportedFrom(new[] { GalnoRas.Conversion.FileTypes.WebFileType.Xml, GalnoRas.Conversion.FileTypes.WebFileType.Json },
            GalnoRas.Conversion.FileTypes.FileType.GetFromArray<GalnoRas.Conversion.FileTypes.EBookFileType>(GalnoRas.Conversion.FileTypes.EBookFileType.ExcludedTargetTypes));

    protected override System.Collections.Generic.IEnumerable<ConversionStep> GetFirstSteps() => new EBookSourceSteps(-2) { owner = this };
    protected override System.Collections.Generic.IEnumerable<ContentSegment> GetSecondSteps() => new EBookTargetSteps(-2) { owner = this };
    /// <summary>
    /// Unlike the first two stages, the third comes from ConversionStepFactory2, built from the
    /// current settings, and is not a step class owned by this provider.
    /// </summary>
    protected override System.Collections.Generic.IEnumerable<ConversionHandler> GetThirdSteps() => ConversionStepFactory2.CreateSteps(GetSettings());
}
