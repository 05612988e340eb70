/*
 * Pipeline whose four steps are archive settings, spreadsheet page setup, page range filtering and
 * comment stripping, in that order, plus one SettingsHolder segment. Only the filter and the
 * segment receive settings.
 */
using System.Collections.Generic;

internal sealed partial class MeltaTravider : ConversionPipeline2
{
    public override IEnumerable<ConversionStep> jct()
    {
        yield return new ArchiveSettings();
        yield return new SpreadsheetPageSetupApplier();
        yield return new PageRangeFilter(this.GetSettings());
        yield return new CommentStripper();
    }

    public override IEnumerable<ContentSegment> jcr()
    {
        yield return new SettingsHolder(this.GetSettings());
    }
}
