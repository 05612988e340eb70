/*
 * Declares, through a Conversions field that hides the base one, pairs built from the
 * ThreeDFileType ExcludedSourceTypes and ExcludedTargetTypes lists, each passed through
 * GetFromArray.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

internal sealed class EmptyPairSource : ConversionPipeline2
{
    public EmptyPairSource(ConverterSettings settings) : base(settings)
    {
    }

    public static new readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(FileType.GetFromArray<ThreeDFileType>(ThreeDFileType.ExcludedSourceTypes), FileType.GetFromArray<ThreeDFileType>(ThreeDFileType.ExcludedTargetTypes));
}
