/*
 * Builds the fixed, ordered list of sixteen pipeline steps. Create returns a new factory that
 * holds no state. Each GetSteps call allocates new step instances, so callers never share step
 * objects between lists.
 */
using System.Collections.Generic;
internal sealed class PipelineStepFactory
{
    public static PipelineStepFactory Create()
    {
        return new PipelineStepFactory();
    }

    public IList<IPipelineStep> GetSteps()
    {
        // Steps are added in the order they should run, from InitStep through CleanupStep, and the
        // returned list keeps that order.
        var steps = new System.Collections.Generic.List<IPipelineStep>();
        steps.Add(new InitStep());
        steps.Add(new ParseStep());
        steps.Add(new CacheStep());
        steps.Add(new RetryStep());
        steps.Add(new LogStep());
        steps.Add(new AuthStep());
        steps.Add(new RouteStep());
        steps.Add(new MapStep());
        steps.Add(new FilterStep());
        steps.Add(new ElementSerializer());
        steps.Add(new EncodeStep());
        steps.Add(new CompressStep());
        steps.Add(new ThrottleStep());
        steps.Add(new TraceStep());
        steps.Add(new MetricStep());
        steps.Add(new CleanupStep());
        return steps;
    }
}
