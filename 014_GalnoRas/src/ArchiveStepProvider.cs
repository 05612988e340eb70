/*
 * Supplies two step sequences: one that yields nothing, and one that yields a fixed three-step
 * run.
 */
using System.Collections.Generic;

internal sealed class ArchiveStepProvider : ContentSourceBase
{
    internal IEnumerable<PipelineStep> IdleSequenceFour()
    {
        yield break;
    }

    internal IEnumerable<PipelineStep> ProbeStepSequence()
    {
        // New step objects are built on each enumeration, in the order common, extended, commit.
        yield return new CommonStep();
        yield return new ExtendedStep();
        yield return new CommitStep();
    }
}
