/*
 * Pipeline with no steps and three segments, each given the result of its own GetSettings call.
 * jcs is not overridden here, so the base class version applies.
 */
using System.Collections.Generic;

internal sealed class EmailConversionProvider : ConversionPipeline2
{
    public override IEnumerable<ConversionStep> jct()
    {
        yield break;
    }

    public override IEnumerable<ContentSegment> jcr()
    {
        yield return new SettingsHolder2(this.GetSettings());
        yield return new ConversionContext(this.GetSettings());
        yield return new SettingsHolder(this.GetSettings());
    }
}
