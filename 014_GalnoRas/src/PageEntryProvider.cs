/*
 * Pipeline with one ConversionAdapter segment and two steps, ConverterDispatcher then
 * PageRangeFilter, each built from GetSettings when enumerated. jcs is inherited.
 */
using System.Collections.Generic;

internal sealed class PageEntryProvider : ConversionPipeline2
{
    public override IEnumerable<ContentSegment> jcr()
    {
        yield return new ConversionAdapter(this.GetSettings());
    }

    public override IEnumerable<ConversionStep> jct()
    {
        yield return new ConverterDispatcher(this.GetSettings());
        yield return new PageRangeFilter(this.GetSettings());
    }
}
