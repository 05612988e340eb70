/*
 * Pipeline that lists PdfSanitizer then PageRangeFilter as steps, plus one SettingsHolder6
 * segment. jcs is left to the base class.
 */
using System.Collections.Generic;

internal sealed class LogProvider : ConversionPipeline2
{
    public override IEnumerable<ConversionStep> jct()
    {
        yield return new PdfSanitizer();
        yield return new PageRangeFilter(this.GetSettings());
    }

    public override IEnumerable<ContentSegment> jcr()
    {
        yield return new SettingsHolder6(this.GetSettings());
    }
}
