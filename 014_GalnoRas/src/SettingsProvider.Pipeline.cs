/*
 * Pipeline with the same three steps as FilterProvider but with PageRangeFilter before
 * CommentStripper, and no segments. jcs is inherited.
 */
using System.Collections.Generic;

internal sealed partial class SettingsProvider : ConversionPipeline2
{
    public override IEnumerable<ConversionStep> jct()
    {
        yield return new WordProcessingLoadProcessor();
        yield return new PageRangeFilter(this.GetSettings());
        yield return new CommentStripper();
    }

    public override IEnumerable<ContentSegment> jcr()
    {
        yield break;
    }
}
