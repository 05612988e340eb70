/*
 * Adds one step, a page-range filter, and two segments, an adapter then a settings holder, all
 * sharing the pipeline's settings.
 */
using System.Collections.Generic;

internal sealed class ChildSequenceSource : ConversionPipeline2
{
    protected override IEnumerable<ConversionStep> GetSteps()
    {
        yield return new PageRangeFilter(GetSettings());
    }

    protected override IEnumerable<ContentSegment> GetSegments()
    {
        yield return new ConversionAdapter(GetSettings());
        yield return new SettingsHolder2(GetSettings());
    }
}
