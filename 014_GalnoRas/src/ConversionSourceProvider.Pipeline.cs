/*
 * Defines a pipeline whose steps are a parameterless PdfSanitizer followed by a page-range filter
 * built from the settings, with one SettingsHolder2 segment.
 */
using System.Collections.Generic;

internal sealed partial class ConversionSourceProvider : ConversionPipeline2
{
    protected override IEnumerable<ConversionStep> GetSteps()
    {
        yield return new PdfSanitizer();
        yield return new PageRangeFilter(GetSettings());
    }

    protected override IEnumerable<ContentSegment> GetSegments()
    {
        yield return new SettingsHolder2(GetSettings());
    }
}
