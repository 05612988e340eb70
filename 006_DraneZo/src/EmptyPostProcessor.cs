/// <summary>
/// Fills the guarded operation's Execute step with a body that does nothing.
/// </summary>
internal sealed class EmptyPostProcessor : GuardedOperation
{
    protected override void Execute()
    {
    }
}
