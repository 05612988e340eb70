/*
 * Supplies a one-step sequence holding an initial step, and a three-step run: common, configure,
 * cleanup.
 */
using System.Collections.Generic;

internal sealed class ImportStepProvider : ContentSourceBase
{
    internal IEnumerable<PipelineStep> SingleStepSequenceB()
    {
        yield return new InitialStep();
    }

    internal IEnumerable<PipelineStep> ThreeStepSequenceC()
    {
        yield return new CommonStep();
        yield return new ConfigureStep();
        yield return new CleanupStep();
    }
}
