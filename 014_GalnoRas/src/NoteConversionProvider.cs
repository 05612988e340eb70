using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Represents conversions of note files to presentation files
/// </summary>
internal sealed class NoteConversionProvider : ConversionPipeline2
{
    /// <summary>
    /// Initializes new instance of <see cref="NoteConversionProvider"/> class
    /// </summary>
    public NoteConversionProvider(ConverterSettings settings)
        : base(settings)
    {
    }

    /// <summary>
    /// Supported conversions
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetAll<NoteFileType>(),
        FileType.GetFromArray<PresentationFileType>(PresentationFileType.ExcludedTargetTypes));

    /// <summary>
    /// Inherited member documentation
    /// </summary>
    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        // The third pipeline steps come from the configured settings, unlike the other pipelines
        // that keep the defaults.
        return SourceExtensions.GetHandlers(GetSettings());
    }
}
