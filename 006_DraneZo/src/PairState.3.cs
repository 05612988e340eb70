/// <summary>
/// A mutable holder for two untyped objects and an integer index.
/// </summary>
internal sealed class PairState
{
    public object First;
    public object Second;
    public int Index;
}
