/*
 * Pipeline listing four steps (metadata cleanup, page range filtering, comment stripping and
 * watermarking), no segments, and ConversionRouter as its only handler.
 */
using System.Collections.Generic;

internal sealed partial class PresentationConverter5 : ConversionPipeline2
{
    public override IEnumerable<ConversionStep> jct()
    {
        yield return new MetadataCleanupStep();
        // Only this step takes settings; the other three steps are built without arguments.
        yield return new PageRangeFilter(this.GetSettings());
        yield return new CommentStripper();
        yield return new WatermarkApplier();
    }

    public override IEnumerable<ContentSegment> jcr()
    {
        yield break;
    }

    public override IEnumerable<ConversionHandler> jcs()
    {
        yield return new ConversionRouter();
    }
}
