/*
 * Three static factories lazily yield new PipelineStep objects in a fixed order, creating fresh
 * instances on each enumeration. The probe and parser sequences both start with ConfigLoader and
 * include FileSink, and the reader sequence holds only two steps.
 */
using System.Collections.Generic;

internal static class ProbeFactories
{
    internal static IEnumerable<PipelineStep> CreateSteps()
    {
        yield return new ConfigLoader();
        yield return new ArchiveProbe();
        yield return new ImageProbe();
        yield return new ShapeRule();
        yield return new FileSink();
    }
}

internal static class ParserFactories
{
    internal static IEnumerable<PipelineStep> CreateSteps()
    {
        yield return new ConfigLoader();
        yield return new SecondaryProbe();
        yield return new TertiaryProbe();
        yield return new QuaternaryProbe();
        yield return new FileSink();
        // FileSink is not the last parser step: six more steps follow it.
        yield return new QuinaryProbe();
        yield return new HeaderFormatter();
        yield return new RowMapper();
        yield return new ColumnBinder();
        yield return new NonaryProbe();
        yield return new DenaryProbe();
    }
}

internal static class ReaderFactories
{
    internal static IEnumerable<PipelineStep> CreateSteps()
    {
        yield return new FontLoader();
        yield return new CloseStep();
    }
}
