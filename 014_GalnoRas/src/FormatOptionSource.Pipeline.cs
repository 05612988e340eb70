/*
 * Supplies a dispatcher then a page-range filter as steps, and an adapter then a settings holder
 * as segments. Each is given the pipeline's settings.
 */
using System.Collections.Generic;

internal sealed partial class FormatOptionSource : ConversionPipeline2
{
    protected override IEnumerable<ConversionStep> GetSteps()
    {
        yield return new ConverterDispatcher(GetSettings());
        yield return new PageRangeFilter(GetSettings());
    }

    protected override IEnumerable<ContentSegment> GetSegments()
    {
        yield return new ConversionAdapter(GetSettings());
        yield return new SettingsHolder2(GetSettings());
    }
}
