/*
 * Supplies no steps and two content segments, an adapter and then an e-book converter, both built
 * from the pipeline's settings.
 */
using System.Collections.Generic;

internal sealed class ArchiveTreeSource : ConversionPipeline2
{
    protected override IEnumerable<ConversionStep> GetSteps()
    {
        yield break;
    }

    protected override IEnumerable<ContentSegment> GetSegments()
    {
        yield return new ConversionAdapter(GetSettings());
        yield return new EBookConverter5(GetSettings());
    }
}
