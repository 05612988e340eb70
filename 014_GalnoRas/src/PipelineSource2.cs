using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class PipelineSource2 : ConversionPipeline2
{
    public PipelineSource2(ConverterSettings settings) : base(settings)
    {
    }

    /// <summary>
    /// Spreadsheet sources minus excluded sources, to e-book targets minus excluded targets.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetFromArray<SpreadsheetFileType>(SpreadsheetFileType.ExcludedSourceTypes),
        FileType.GetFromArray<EBookFileType>(EBookFileType.ExcludedTargetTypes));

    /// <summary>
    /// The third stage is built by the second step factory from the pipeline settings.
    /// </summary>
    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return ConversionStepFactory2.CreateSteps(GetSettings());
    }
}
