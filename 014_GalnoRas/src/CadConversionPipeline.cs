/*
 * Pipeline for CAD sources whose Conversions registers the types from
 * FileType.GetAll<CadFileType>() against the presentation types in
 * PresentationFileType.ExcludedTargetTypes. Of its three step enumerables, only the second and
 * third receive this pipeline as owner; the first is created without one.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using System.Collections.Generic;

internal sealed partial class CadConversionPipeline : ConversionPipeline2
{
    public CadConversionPipeline(ConverterSettings converterSettings) : base(converterSettings)
    {
    }

    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(FileType.GetAll<CadFileType>(),
        FileType.GetFromArray<PresentationFileType>(PresentationFileType.ExcludedTargetTypes));

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new ListEndEnumerator(-2);
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new ListSingleEnumerator(-2) {listSingleOwner = this};
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new ListStepsEnumerator(-2) {listStepsOwner = this};
    }
}
