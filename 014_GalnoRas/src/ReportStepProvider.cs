/*
 * Exposes three step sequences that each yield no steps, so enumerating any of them ends at once.
 */
using System.Collections.Generic;

internal sealed class ReportStepProvider : ContentSourceBase
{
    internal IEnumerable<PipelineStep> IdleSequenceNine()
    {
        yield break;
    }

    internal IEnumerable<PipelineStep> IdleSequenceTen()
    {
        yield break;
    }

    internal IEnumerable<PipelineStep> IdleSequenceEleven()
    {
        yield break;
    }
}
