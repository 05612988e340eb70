/*
 * Declares a conversion pipeline that pairs every project-management file type with the e-book
 * types in EBookFileType.ExcludedTargetTypes as targets, and whose third steps come from a step
 * factory applied to the pipeline's settings.
 */
#pragma warning disable 1591

using System.Collections.Generic;

using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class ArchiveTreeSource : ConversionPipeline2
{
    public ArchiveTreeSource(ConverterSettings converterSettings)
        : base(converterSettings)
    {
    }

    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetAll<ProjectManagementFileType>(),
        FileType.GetFromArray<EBookFileType>(EBookFileType.ExcludedTargetTypes));

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return ConversionStepFactory2.CreateSteps(GetSettings());
    }
}
