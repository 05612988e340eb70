/// <summary>
/// Guarded operation whose execution resets the state from GetState.
/// </summary>
internal sealed class ResetStep : GuardedOperation
{
    protected override void Execute()
    {
        GetState().Reset();
    }
}
