/*
 * A conversion pipeline from word-processing documents, plus the Log and Sql database types, to
 * image formats. Each step method returns a new iterator created with -2, with its owner set to
 * this pipeline.
 */
using System.Collections.Generic;
using System.Linq;

using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

/// <summary>
/// Word processing and database text as image converter.
/// </summary>
internal sealed partial class FooterSequences : ConversionPipeline2
{
    public FooterSequences(ConverterSettings settings) : base(settings)
    {
    }

    /// <summary>
    /// Sources are the word-processing types from GetFromArray with the excluded source list,
    /// followed by Log and Sql. Targets are the image types from GetFromArray with the excluded
    /// target list.
    /// </summary>
    public static readonly IEnumerable<ConversionPair> Conversions = ConversionPair.SupportedFrom(
        FileType.GetFromArray<WordProcessingFileType>(WordProcessingFileType.ExcludedSourceTypes)
            .Concat<FileType>(new FileType[] { DatabaseFileType.Log, DatabaseFileType.Sql }),
        FileType.GetFromArray<ImageFileType>(ImageFileType.ExcludedTargetTypes));

    protected override IEnumerable<ConversionStep> GetFirstSteps()
    {
        return new FooterBlockIterator(-2) { owner = this };
    }

    protected override IEnumerable<ContentSegment> GetSecondSteps()
    {
        return new FooterTextIterator(-2) { owner = this };
    }

    protected override IEnumerable<ConversionHandler> GetThirdSteps()
    {
        return new FooterElementIterator(-2) { owner = this };
    }
}
