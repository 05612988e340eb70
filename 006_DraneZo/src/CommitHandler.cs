/// <summary>
/// Execute casts the context to SizedBlock and passes its size value to the state's bcqi.
/// </summary>
internal sealed class CommitHandler : GuardedOperation
{
    protected override void Execute()
    {
        SizedBlock block = GetContext() as SizedBlock;
        GetState().bcqi(block.GetSizeValue());
    }
}
