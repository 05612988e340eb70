/// <summary>
/// Extension methods that wrap an item collection in a job, using FlagState.Instance unless another
/// state is passed.
/// </summary>
internal static class JobExtensions
{
    public static ServiceContainer3 ToJob(this ItemCollection11 items)
    {
        return ToJob(items, FlagState.Instance);
    }

    public static ServiceContainer3 ToJob(this ItemCollection11 items, FlagState state)
    {
        return new ServiceContainer3(items, state);
    }
}
