/*
 * Supplies one two-step sequence (common, then flush) and one sequence that yields nothing.
 */
using System.Collections.Generic;

internal sealed class CleanupStepProvider : ContentSourceBase
{
    internal IEnumerable<PipelineStep> TwoStepSequence()
    {
        yield return new CommonStep();
        yield return new FlushStep();
    }

    internal IEnumerable<PipelineStep> IdleSequenceFive()
    {
        yield break;
    }
}
