/// <summary>
/// Sealed pair of untyped objects with an integer count.
/// </summary>
internal sealed class ObjectPair3
{
    public object First;
    public object Second;
    public int Count;
}
