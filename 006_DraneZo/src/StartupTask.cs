/// <summary>
/// Guarded operation whose execution refreshes the state's caches, passing true.
/// </summary>
internal sealed class StartupTask : GuardedOperation
{
    protected override void Execute()
    {
        GetState().RefreshCaches(true);
    }
}
