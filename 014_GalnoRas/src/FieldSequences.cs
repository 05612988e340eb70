using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Represents conversions of page description language files to e-book files
/// </summary>
internal sealed class FieldSequences : ConversionPipeline2
{
    /// <summary>
    /// Initializes new instance of <see cref="FieldSequences"/> class
    /// </summary>
    public FieldSequences(ConverterSettings settings)
        : base(settings)
    {
    }

    /// <summary>
    /// Supported conversions
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetAll<PageDescriptionLanguageFileType>(),
        FileType.GetFromArray<EBookFileType>(EBookFileType.ExcludedTargetTypes));
}
