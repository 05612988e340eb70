/*
 * Pipeline that overrides all three sequence methods to yield nothing, so enumerating any of them
 * produces an empty sequence.
 */
using System.Collections.Generic;

internal sealed class MailboxProvider : ConversionPipeline2
{
    public override IEnumerable<ContentSegment> jcr()
    {
        yield break;
    }

    public override IEnumerable<ConversionStep> jct()
    {
        yield break;
    }

    public override IEnumerable<ConversionHandler> jcs()
    {
        yield break;
    }
}
