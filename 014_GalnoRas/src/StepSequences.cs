/*
 * Each sealed ContentSourceBase subclass exposes its step lists as lazy iterators that create new
 * PipelineStep objects, in a fixed order, every time they are enumerated. A source has either two
 * lists, PrimarySteps and SecondarySteps, or three with TertiarySteps. An empty list comes from
 * yield break, so callers get an empty sequence rather than null. CommonStep opens the secondary
 * list in most sources, and several sources repeat the same runs of steps, so each list must be
 * edited on its own to change one source.
 */
using System.Collections.Generic;

/// <summary>
/// All three lists are empty here, the same shape as SequenceFactoriesH and SequenceFactoriesJ.
/// </summary>
internal sealed class EmptySequences : ContentSourceBase
{
    internal IEnumerable<PipelineStep> PrimarySteps()
    {
        yield break;
    }

    internal IEnumerable<PipelineStep> SecondarySteps()
    {
        yield break;
    }

    internal IEnumerable<PipelineStep> TertiarySteps()
    {
        yield break;
    }
}

internal sealed class SequenceFactoriesA : ContentSourceBase
{
    internal IEnumerable<PipelineStep> PrimarySteps()
    {
        yield return new BasicStep();
    }

    internal IEnumerable<PipelineStep> SecondarySteps()
    {
        // Starts like the secondary list of SequenceFactoriesK, with CommonStep then ExtendedStep,
        // and then the two lists diverge.
        yield return new CommonStep();
        yield return new ExtendedStep();
        yield return new ConfigureStep();
        yield return new CleanupStep();
    }
}

internal sealed class SequenceFactoriesB : ContentSourceBase
{
    internal IEnumerable<PipelineStep> PrimarySteps()
    {
        yield return new InitialStep();
    }

    internal IEnumerable<PipelineStep> SecondarySteps()
    {
        yield return new CommonStep();
    }
}

internal sealed class SequenceFactoriesC : ContentSourceBase
{
    internal IEnumerable<PipelineStep> PrimarySteps()
    {
        yield break;
    }

    internal IEnumerable<PipelineStep> SecondarySteps()
    {
        // Matches the secondary list of SequenceFactoriesM step for step; the two sources differ
        // only in M yielding InitialStep as its primary step.
        yield return new CommonStep();
        yield return new MiddleStep();
        yield return new LateStep();
    }
}

internal sealed class SequenceFactoriesD : ContentSourceBase
{
    internal IEnumerable<PipelineStep> PrimarySteps()
    {
        yield return new ConfigStep();
    }

    internal IEnumerable<PipelineStep> SecondarySteps()
    {
        yield return new CommonStep();
        yield return new SortRule();
    }
}

internal sealed class SequenceFactoriesE : ContentSourceBase
{
    /// <summary>
    /// CommonStep opens the primary list here instead of the secondary one, and QuinaryProbe then
    /// HeaderFormatter keep the same relative order they have in ParserFactories.
    /// </summary>
    internal IEnumerable<PipelineStep> PrimarySteps()
    {
        yield return new CommonStep();
        yield return new EarlyStep();
        yield return new QuinaryProbe();
        yield return new HeaderFormatter();
        yield return new ConfigLoader();
        yield return new AlternateStep();
        yield return new FallbackStep();
    }

    internal IEnumerable<PipelineStep> SecondarySteps()
    {
        yield return new FirstAlternateStep();
        yield return new SecondAlternateStep();
    }

    /// <summary>
    /// Among the sources with any steps, only this one and SequenceFactoriesL yield a third list.
    /// </summary>
    internal IEnumerable<PipelineStep> TertiarySteps()
    {
        yield return new LinkResolver();
    }
}

internal sealed class SequenceFactoriesF : ContentSourceBase
{
    internal IEnumerable<PipelineStep> PrimarySteps()
    {
        yield break;
    }

    internal IEnumerable<PipelineStep> SecondarySteps()
    {
        // This source has no CommonStep at all, so SourceDocument takes the first slot of its
        // secondary list.
        yield return new SourceDocument();
        yield return new MiddleStep();
    }
}

internal sealed class SequenceFactoriesG : ContentSourceBase
{
    internal IEnumerable<PipelineStep> PrimarySteps()
    {
        yield return new NoteWriter();
        yield return new NoteReader();
    }

    internal IEnumerable<PipelineStep> SecondarySteps()
    {
        // This is the only secondary list that contains CommonStep without starting with it,
        // because FlushStep comes first.
        yield return new FlushStep();
        yield return new CommonStep();
    }
}

internal sealed class SequenceFactoriesH : ContentSourceBase
{
    internal IEnumerable<PipelineStep> PrimarySteps()
    {
        yield break;
    }

    internal IEnumerable<PipelineStep> SecondarySteps()
    {
        yield break;
    }

    internal IEnumerable<PipelineStep> TertiarySteps()
    {
        yield break;
    }
}

internal sealed class SequenceFactoriesI : ContentSourceBase
{
    internal IEnumerable<PipelineStep> PrimarySteps()
    {
        yield break;
    }

    internal IEnumerable<PipelineStep> SecondarySteps()
    {
        yield return new CommonStep();
        yield return new AuxiliaryStep();
    }
}

internal sealed class SequenceFactoriesJ : ContentSourceBase
{
    internal IEnumerable<PipelineStep> PrimarySteps()
    {
        yield break;
    }

    internal IEnumerable<PipelineStep> SecondarySteps()
    {
        yield break;
    }

    internal IEnumerable<PipelineStep> TertiarySteps()
    {
        yield break;
    }
}

internal sealed class SequenceFactoriesK : ContentSourceBase
{
    internal IEnumerable<PipelineStep> PrimarySteps()
    {
        yield return new OptionalStep();
        yield return new FallbackOptionStep();
    }

    internal IEnumerable<PipelineStep> SecondarySteps()
    {
        yield return new CommonStep();
        yield return new ExtendedStep();
        yield return new ExtraStep();
    }
}

internal sealed class SequenceFactoriesL : ContentSourceBase
{
    internal IEnumerable<PipelineStep> PrimarySteps()
    {
        yield break;
    }

    internal IEnumerable<PipelineStep> SecondarySteps()
    {
        yield return new CommonStep();
    }

    internal IEnumerable<PipelineStep> TertiarySteps()
    {
        // OptionalStep is yielded alone in the third list, whereas SequenceFactoriesK and
        // SequenceFactoriesN put it first in their primary lists.
        yield return new OptionalStep();
    }
}

internal sealed class SequenceFactoriesM : ContentSourceBase
{
    internal IEnumerable<PipelineStep> PrimarySteps()
    {
        yield return new InitialStep();
    }

    internal IEnumerable<PipelineStep> SecondarySteps()
    {
        yield return new CommonStep();
        yield return new MiddleStep();
        yield return new LateStep();
    }
}

internal sealed class SequenceFactoriesN : ContentSourceBase
{
    /// <summary>
    /// This list chains the primary steps of SequenceFactoriesK with CommonStep, ExtendedStep and
    /// MiddleStep, which leaves only FlushStep for the secondary list.
    /// </summary>
    internal IEnumerable<PipelineStep> PrimarySteps()
    {
        yield return new OptionalStep();
        yield return new FallbackOptionStep();
        yield return new CommonStep();
        yield return new ExtendedStep();
        yield return new MiddleStep();
    }

    internal IEnumerable<PipelineStep> SecondarySteps()
    {
        yield return new FlushStep();
    }
}
