/// <summary>
/// Mutable holder of previous and current objects plus a depth.
/// </summary>
internal sealed class Snapshot
{
    public object Previous;
    public object Current;
    public int Depth;
}
