/*
 * Supplies an empty sequence and a two-step run of a SourceDocument followed by an auxiliary step.
 */
using System.Collections.Generic;

internal sealed class StepSequenceProvider : ContentSourceBase
{
    internal IEnumerable<PipelineStep> EmptySequence()
    {
        yield break;
    }

    internal IEnumerable<PipelineStep> ValidateAndFinalizeSequence()
    {
        yield return new SourceDocument();
        yield return new AuxiliaryStep();
    }
}
