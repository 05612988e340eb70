/*
 * Declares a pipeline for every CAD type toward the spreadsheet type set. It registers its pairs
 * with ConversionPair.UnsupportedFrom, where the sibling pipelines use SupportedFrom. It lists
 * seven convert-implementation factories, a CAD loader factory, and the CAD lockers from Factory.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class CadConverter3 : ConversionPipeline2
{
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.UnsupportedFrom(FileType.GetAll<CadFileType>(),
                                                                                                 FileType.GetFromArray<SpreadsheetFileType>(SpreadsheetFileType.ExcludedTargetTypes));

    public CadConverter3(ConverterSettings settings) : base(settings) { }

    protected override IEnumerable<ConversionStep> GetFirstSteps() =>
        new ConversionStep[]
        {
            new WordProcessingConvertImplementationFactory(),
            new FontConvertImplementationFactory(),
            new SpreadsheetConvertImplementationFactory(),
            new EmailConvertImplementationFactory(Settings),
            new BarCodeConvertImplementationFactory(),
            new CadConvertImplementationFactory(),
            new ThreeDConvertImplementationFactory(),
        };

    protected override IEnumerable<ContentSegment> GetSecondSteps() =>
        new[] { new CadLoaderFactory() };

    protected override IEnumerable<ConversionHandler> GetThirdSteps() =>
        Factory.GetCadConvertLockers();
}
