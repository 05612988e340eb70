/*
 * Exposes three step sequences that each yield no steps, so enumerating any of them ends at once.
 */
using System.Collections.Generic;

internal sealed class IdleStepProvider : ContentSourceBase
{
    internal IEnumerable<PipelineStep> IdleSequenceOne()
    {
        yield break;
    }

    internal IEnumerable<PipelineStep> IdleSequenceTwo()
    {
        yield break;
    }

    internal IEnumerable<PipelineStep> IdleSequenceThree()
    {
        yield break;
    }
}
