/*
 * Declares a conversion pipeline whose supported pairs run from every CAD file type to the
 * word-processing types that GetFromArray picks from ExcludedTargetTypes.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed partial class CadWordConverter : ConversionPipeline2
{
    public CadWordConverter(ConverterSettings settings) : base(settings)
    {
    }

    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetAll<CadFileType>(), FileType.GetFromArray<WordProcessingFileType>(WordProcessingFileType.ExcludedTargetTypes));
}
