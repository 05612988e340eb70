internal sealed partial class CadConversionProvider : ConversionPipeline2 {
    public CadConversionProvider(GalnoRas.Conversion.ConverterSettings settings) : base(settings) {
    }

    /// <summary>
    /// Built once, the first time the class is used. SupportedFrom pairs each CAD type from GetAll
    /// with the PDF types that GetFromArray derives from ExcludedTargetTypes.
    /// </summary>
    public static readonly System.Collections.Generic.IEnumerable<ConversionPair> Conversions =
        ConversionPair.SupportedFrom(
            GalnoRas.Conversion.FileTypes.FileType.GetAll<GalnoRas.Conversion.FileTypes.CadFileType>(),
            GalnoRas.Conversion.FileTypes.FileType.GetFromArray<GalnoRas.Conversion.FileTypes.PdfFileType>(GalnoRas.Conversion.FileTypes.PdfFileType.ExcludedTargetTypes));

    /// <summary>
    /// Each stage object is created fresh on every call with the argument -2. The second and third
    /// stages also get this provider as owner; the first does not.
    /// </summary>
    protected override System.Collections.Generic.IEnumerable<ConversionStep> GetFirstSteps() => new CadSourceSteps(-2);
    protected override System.Collections.Generic.IEnumerable<ContentSegment> GetSecondSteps() => new CadTargetSteps(-2) { owner = this };
    protected override System.Collections.Generic.IEnumerable<ConversionHandler> GetThirdSteps() => new CadOptionSteps(-2) { owner = this };
}
