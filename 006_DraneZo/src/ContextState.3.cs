/// <summary>
/// Mutable holder that pairs two untyped objects with an integer index.
/// </summary>
internal sealed class ContextState
{
    public object First;
    public object Second;
    public int Index;
}
