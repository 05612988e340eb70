/*
 * Registers conversions from every compression file type, via FileType.GetAll, to the presentation
 * types given by GetFromArray. The class adds nothing beyond the ConversionPipeline2 base.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Converter from archive files to presentation formats.
/// </summary>
internal sealed class CompressionPresentationConverter : ConversionPipeline2
{
    public CompressionPresentationConverter(ConverterSettings settings) : base(settings)
    {
    }
    
    /// <summary>
    /// Computed once, when the type initializes.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions =
            ConversionPair.SupportedFrom(
                FileType.GetAll<CompressionFileType>(),
                FileType.GetFromArray<PresentationFileType>(PresentationFileType.ExcludedTargetTypes));
}
