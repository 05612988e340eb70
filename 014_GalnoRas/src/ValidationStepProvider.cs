/*
 * Exposes three step sequences that each yield no steps, so enumerating any of them ends at once.
 */
using System.Collections.Generic;

internal sealed class ValidationStepProvider : ContentSourceBase
{
    internal IEnumerable<PipelineStep> IdleSequenceEighteen()
    {
        yield break;
    }

    internal IEnumerable<PipelineStep> IdleSequenceNineteen()
    {
        yield break;
    }

    internal IEnumerable<PipelineStep> IdleSequenceTwenty()
    {
        yield break;
    }
}
