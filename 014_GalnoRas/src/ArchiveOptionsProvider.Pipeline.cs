/*
 * Supplies a pipeline of three steps, a word-processing load, a page-range filter and a comment
 * stripper, plus one SettingsHolder6 segment.
 */
using System.Collections.Generic;

internal sealed partial class ArchiveOptionsProvider : ConversionPipeline2
{
    protected override IEnumerable<ConversionStep> GetSteps()
    {
        yield return new WordProcessingLoadProcessor();
        // GetSettings runs when enumeration reaches this line, so each pass builds fresh objects.
        yield return new PageRangeFilter(GetSettings());
        yield return new CommentStripper();
    }

    protected override IEnumerable<ContentSegment> GetSegments()
    {
        yield return new SettingsHolder6(GetSettings());
    }
}
