/// <summary>
/// Implements IFlushable3 with a Flush that does nothing and keeps no state.
/// </summary>
internal sealed class NoOpFinalizer : IFlushable3
{
    public void Flush()
    {
    }
}
