/// <summary>
/// Runs as a guarded operation that starts whatever handler GetCurrentHandler returns.
/// </summary>
internal sealed class ReportStartup : GuardedOperation
{
    protected override void Execute()
    {
        GetCurrentHandler().Start();
    }
}
