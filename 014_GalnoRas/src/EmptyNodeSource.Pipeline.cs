/*
 * All three overrides end immediately, leaving this pipeline with empty handler, segment and step
 * sequences.
 */
using System.Collections.Generic;

internal sealed partial class EmptyNodeSource : ConversionPipeline2
{
    protected override IEnumerable<ConversionHandler> GetHandlers()
    {
        yield break;
    }

    protected override IEnumerable<ContentSegment> GetSegments()
    {
        yield break;
    }

    protected override IEnumerable<ConversionStep> GetSteps()
    {
        yield break;
    }
}
