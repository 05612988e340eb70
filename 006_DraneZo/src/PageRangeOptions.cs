/// <summary>
/// Holds an enabled flag, a maximum count and a step, each set once by the constructor and exposed
/// through getters. The step defaults to 1 when the caller omits it.
/// </summary>
internal sealed class PageRangeOptions : PipelineRunner<SizedItem>
{
    private readonly bool enabled;

    private readonly int maxCount = int.MaxValue;

    private readonly int step = 1;

    internal PageRangeOptions(bool enabled, int maxCount, int step = 1)
    {
        this.enabled = enabled;
        this.maxCount = maxCount;
        this.step = step;
    }

    internal bool GetEnabled()
    {
        return enabled;
    }

    internal int GetMaxCount()
    {
        return maxCount;
    }

    internal int GetStep()
    {
        return step;
    }
}
