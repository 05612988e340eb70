/*
 * Supplies no steps and a single segment, a settings holder built from the pipeline's settings.
 */
using System.Collections.Generic;

internal sealed class FormatSource : ConversionPipeline2
{
    protected override IEnumerable<ConversionStep> GetSteps()
    {
        yield break;
    }

    protected override IEnumerable<ContentSegment> GetSegments()
    {
        yield return new SettingsHolder2(GetSettings());
    }
}
