/*
 * Supplies a one-step sequence holding an initial step, and a two-step run: common, then middle.
 */
using System.Collections.Generic;

internal sealed class InitStepProvider : ContentSourceBase
{
    internal IEnumerable<PipelineStep> SingleStepSequence()
    {
        yield return new InitialStep();
    }

    internal IEnumerable<PipelineStep> TwoStepSequenceB()
    {
        yield return new CommonStep();
        yield return new MiddleStep();
    }
}
