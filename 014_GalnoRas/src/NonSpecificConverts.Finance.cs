/*
 * Declares a pipeline for finance file types, with both sides of its pairs drawn from the
 * FinanceFileType exclusion arrays through FileType.GetFromArray. Its first steps pair the
 * word-processing and font factories with a finance-to-PDF factory. Its loader is the imaging
 * loader factory, and its lockers come from Factory.GetFinanceConvertLockers.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class FinanceConverter : ConversionPipeline2
{
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetFromArray<FinanceFileType>(FinanceFileType.ExcludedSourceTypes), FileType.GetFromArray<FinanceFileType>(FinanceFileType.ExcludedTargetTypes)
    );

    public FinanceConverter(ConverterSettings settings) : base(settings) { }

    protected override IEnumerable<ConversionStep> GetFirstSteps() =>
        new ConversionStep[]
        {
            new WordProcessingConvertImplementationFactory(),
            new FontConvertImplementationFactory(),
            new FinanceToPdfFactory()
        };

    protected override IEnumerable<ContentSegment> GetSecondSteps() =>
        new[] { new ImagingLoaderFactory() };

    protected override IEnumerable<ConversionHandler> GetThirdSteps() =>
        Factory.GetFinanceConvertLockers();
}
