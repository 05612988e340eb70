using System.Collections.Generic;
using System.Linq;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Contains converters that support conversions involving Video and Audio like.
/// </summary>
/// <seealso cref="ConversionPipeline2"/>
internal sealed class ChartSource : ConversionPipeline2
{
    /// <summary>
    /// Initialize an instance.
    /// </summary>
    /// <param name="settings">Container settings.</param>
    public ChartSource(ConverterSettings settings)
        : base(settings)
    {
    }

    /// <summary>
    /// Declares video-to-video and video-to-audio pairs, although each step list below is empty.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions
        = ConversionPair.SupportedFrom(FileType.GetAll<VideoFileType>(),
                                FileType.GetAll<VideoFileType>().Concat(
                                FileType.GetAll<AudioFileType>()));

    /// <summary>
    /// No converters are supplied at any stage.
    /// </summary>
    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        yield break;
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        yield break;
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        yield break;
    }
}
