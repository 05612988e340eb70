/*
 * Declares a conversion pipeline whose sources are all compression file types and whose targets
 * are the word-processing types taken from ExcludedTargetTypes. Each of its three stage getters
 * returns a fresh enumerator built with -2.
 */
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

internal sealed partial class CompressionConverter6 : ConversionPipeline2
{
    /// <summary>
    /// The source list comes from GetAll over CompressionFileType, and the target list from
    /// GetFromArray over ExcludedTargetTypes.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(FileType.GetAll<CompressionFileType>(), FileType.GetFromArray<WordProcessingFileType>(WordProcessingFileType.ExcludedTargetTypes));

    public CompressionConverter6(GalnoRas.Conversion.ConverterSettings settings)
      : base(settings) { }

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new EmptyEndEnumerator(-2);
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new EmptySingleEnumerator(-2);
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new EmptyStepsEnumerator(-2);
    }
}
