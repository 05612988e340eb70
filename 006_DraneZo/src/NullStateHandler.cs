/// <summary>
/// A `GuardedOperation` whose `Execute` does nothing at all.
/// </summary>
internal sealed class NullStateHandler : GuardedOperation
{
    protected override void Execute()
    {
    }
}
