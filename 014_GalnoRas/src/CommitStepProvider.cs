/*
 * Exposes three step sequences that each yield no steps, so enumerating any of them ends at once.
 */
using System.Collections.Generic;

internal sealed class CommitStepProvider : ContentSourceBase
{
    internal IEnumerable<PipelineStep> IdleSequenceTwelve()
    {
        yield break;
    }

    internal IEnumerable<PipelineStep> IdleSequenceThirteen()
    {
        yield break;
    }

    internal IEnumerable<PipelineStep> IdleSequenceFourteen()
    {
        yield break;
    }
}
