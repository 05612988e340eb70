/*
 * Supplies three steps in this order (metadata cleanup, page-range filtering, then comment
 * stripping) and contributes no content segments.
 */
using System.Collections.Generic;

internal sealed class CompositeSource : ConversionPipeline2
{
    protected override IEnumerable<ConversionStep> GetSteps()
    {
        yield return new MetadataCleanupStep();
        yield return new PageRangeFilter(GetSettings());
        yield return new CommentStripper();
    }

    protected override IEnumerable<ContentSegment> GetSegments()
    {
        yield break;
    }
}
