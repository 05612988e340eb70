/// <summary>
/// Mutable holder for two untyped objects and an integer index.
/// </summary>
internal sealed class Pair
{
    public object First;
    public object Second;
    public int Index;
}
