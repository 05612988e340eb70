/*
 * Exposes three step sequences that each yield no steps, so enumerating any of them ends at once.
 */
using System.Collections.Generic;

internal sealed class ExportStepProvider : ContentSourceBase
{
    internal IEnumerable<PipelineStep> IdleSequenceFifteen()
    {
        yield break;
    }

    internal IEnumerable<PipelineStep> IdleSequenceSixteen()
    {
        yield break;
    }

    internal IEnumerable<PipelineStep> IdleSequenceSeventeen()
    {
        yield break;
    }
}
