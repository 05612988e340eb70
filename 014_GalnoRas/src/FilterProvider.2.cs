/*
 * Pipeline whose steps are word-processing loading, comment stripping, then page range filtering.
 * It yields no segments and inherits jcs from the base class.
 */
using System.Collections.Generic;

internal sealed class FilterProvider : ConversionPipeline2
{
    public override IEnumerable<ConversionStep> jct()
    {
        yield return new WordProcessingLoadProcessor();
        yield return new CommentStripper();
        yield return new PageRangeFilter(this.GetSettings());
    }

    public override IEnumerable<ContentSegment> jcr()
    {
        yield break;
    }
}
