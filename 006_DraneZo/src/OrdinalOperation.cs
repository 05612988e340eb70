/// <summary>
/// Pushes the ordinal of the current context onto the state stack. The context must be an
/// OrdinalHolder, or holder is null and the call throws.
/// </summary>
internal sealed class OrdinalOperation : GuardedOperation
{
    protected override void Execute()
    {
        var holder = GetContext() as OrdinalHolder;
        GetState().Push(holder.GetOrdinal());
    }
}
