/*
 * Supplies three steps, ArchiveSettings, a page-range filter and CommentStripper, and two segments
 * built from the settings: ConvertOptionsApplier followed by ConversionContext2.
 */
using System.Collections.Generic;

internal sealed partial class FormatOptionsProvider : ConversionPipeline2
{
    protected override IEnumerable<ConversionStep> GetSteps()
    {
        yield return new ArchiveSettings();
        yield return new PageRangeFilter(GetSettings());
        yield return new CommentStripper();
    }

    protected override IEnumerable<ContentSegment> GetSegments()
    {
        yield return new ConvertOptionsApplier(GetSettings());
        yield return new ConversionContext2(GetSettings());
    }
}
