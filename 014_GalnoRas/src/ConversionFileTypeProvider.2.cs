/*
 * Sets up a pipeline with a single page-range filter step and two segments built from the
 * settings, ConversionAdapter then SettingsHolder2.
 */
using System.Collections.Generic;

internal sealed class ConversionFileTypeProvider : ConversionPipeline2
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
