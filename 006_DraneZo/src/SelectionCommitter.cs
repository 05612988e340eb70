/// <summary>
/// Operation that applies the context's SizedValue value to the current state.
/// </summary>
internal sealed class SelectionCommitter : GuardedOperation
{
    protected override void Execute()
    {
        SizedValue value = GetContext() as SizedValue;
        GetState().Apply(value.GetValue());
    }
}
