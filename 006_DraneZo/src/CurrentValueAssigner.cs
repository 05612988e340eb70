/// <summary>
/// Sets the state's current value to the source taken from the context, read as a SourceAdapter.
/// </summary>
internal sealed class CurrentValueAssigner : GuardedOperation
{
    protected override void Execute()
    {
        SourceAdapter sourceAdapter = GetContext() as SourceAdapter;
        GetState().SetCurrentValue(sourceAdapter.GetSource());
    }
}
