/// <summary>
/// Mutable holder that pairs two untyped objects with an integer index, and is passed through
/// IPayloadHolder.
/// </summary>
internal sealed class ContextSlot
{
    public object First;
    public object Second;
    public int Index;
}
