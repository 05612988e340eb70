/*
 * Exposes three step sequences that each yield no steps, so enumerating any of them ends at once.
 */
using System.Collections.Generic;

internal sealed class ShutdownStepProvider : ContentSourceBase
{
    internal IEnumerable<PipelineStep> IdleSequenceSix()
    {
        yield break;
    }

    internal IEnumerable<PipelineStep> IdleSequenceSeven()
    {
        yield break;
    }

    internal IEnumerable<PipelineStep> IdleSequenceEight()
    {
        yield break;
    }
}
