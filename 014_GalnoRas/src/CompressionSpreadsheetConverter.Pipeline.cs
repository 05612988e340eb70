/*
 * Overrides all three pipeline hooks to yield nothing, so this converter adds no handlers,
 * segments or steps; each hook returns an empty, non-null sequence.
 */
using System.Collections.Generic;

internal sealed partial class CompressionSpreadsheetConverter : ConversionPipeline2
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
