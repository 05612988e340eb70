/*
 * Supplies one sequence that yields nothing and one three-step run: common, extended, late.
 */
using System.Collections.Generic;

internal sealed class SetupStepProvider : ContentSourceBase
{
    internal IEnumerable<PipelineStep> EmptySetupSequence()
    {
        yield break;
    }

    internal IEnumerable<PipelineStep> ThreeStepSequence()
    {
        yield return new CommonStep();
        yield return new ExtendedStep();
        yield return new LateStep();
    }
}
