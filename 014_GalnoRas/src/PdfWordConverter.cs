/*
 * Defines a three-stage pipeline from PDF to word-processing formats. Each side is filtered by its
 * own excluded-types list.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class PdfWordConverter : ConversionPipeline2
{
    public static readonly IEnumerable<ConversionPair>
        Conversions = ConversionPair.SupportedFrom(FileType.GetFromArray<PdfFileType>(PdfFileType.ExcludedSourceTypes), FileType.GetFromArray<WordProcessingFileType>(WordProcessingFileType.ExcludedTargetTypes));

    public PdfWordConverter(ConverterSettings settings)
        : base(settings) { }
    /// <summary>
    /// Steps are yielded in the order source, page, layout, output, and every step shares this
    /// converter's settings.
    /// </summary>
    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        yield return new PdfSourceStep(GetSettings());
        yield return new PdfPageStep(GetSettings());
        yield return new WordLayoutStep(GetSettings());
        yield return new WordOutputStep(GetSettings());
    }
    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        yield return new OptionsSegment<ConvertOptions>();
        yield return new PageSegment();
        yield return new LayoutSegment();
        yield return new OutputSegment();
    }
    /// <summary>
    /// Unlike the first two stages, the handlers come from ConversionStepFactory rather than being
    /// listed here.
    /// </summary>
    protected override IEnumerable<ConversionHandler> GetThirdSteps() { return ConversionStepFactory.Create(GetSettings()); }
}
