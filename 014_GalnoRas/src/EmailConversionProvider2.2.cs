/*
 * Configures a pipeline with no steps and two segments, ConversionContext2 then ConversionContext,
 * both constructed from the current settings.
 */
using System.Collections.Generic;

internal sealed class EmailConversionProvider2 : ConversionPipeline2
{
    protected override IEnumerable<ConversionStep> GetSteps()
    {
        yield break;
    }

    protected override IEnumerable<ContentSegment> GetSegments()
    {
        yield return new ConversionContext2(GetSettings());
        yield return new ConversionContext(GetSettings());
    }
}
