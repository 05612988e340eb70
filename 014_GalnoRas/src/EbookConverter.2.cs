/*
 * Pipeline whose jct yields only a page range filter, whose jcr yields nothing, and whose jcs
 * yields a default option set followed by a router.
 */
using System.Collections.Generic;

internal sealed class EbookConverter : ConversionPipeline2
{
    public override IEnumerable<ConversionStep> jct()
    {
        yield return new PageRangeFilter(this.GetSettings());
    }

    public override IEnumerable<ContentSegment> jcr()
    {
        yield break;
    }

    public override IEnumerable<ConversionHandler> jcs()
    {
        yield return new DefaultOptionSet();
        yield return new ConversionRouter();
    }
}
