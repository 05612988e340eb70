/*
 * Supplies three step sequences. Two yield nothing; the third yields a fixed five-step chain.
 */
using System.Collections.Generic;

internal sealed class ChainedStepProvider : ContentSourceBase
{
    internal IEnumerable<PipelineStep> NoOpSequence()
    {
        yield break;
    }

    internal IEnumerable<PipelineStep> SkipSequence()
    {
        yield break;
    }

    internal IEnumerable<PipelineStep> StandardPipelineSequence()
    {
        // Each enumeration builds fresh instances, ending with a SourceDocument and then a close
        // step.
        yield return new CommonStep();
        yield return new ExtendedStep();
        yield return new IndexStep();
        yield return new SourceDocument();
        yield return new CloseStep();
    }
}
