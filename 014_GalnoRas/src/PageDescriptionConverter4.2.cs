/*
 * Has the same step list as LogProvider, PdfSanitizer then PageRangeFilter, but its single segment
 * is SettingsHolder2 instead of SettingsHolder6.
 */
using System.Collections.Generic;

internal sealed class PageDescriptionConverter4 : ConversionPipeline2
{
    public override IEnumerable<ConversionStep> jct()
    {
        yield return new PdfSanitizer();
        yield return new PageRangeFilter(this.GetSettings());
    }

    public override IEnumerable<ContentSegment> jcr()
    {
        yield return new SettingsHolder2(this.GetSettings());
    }
}
