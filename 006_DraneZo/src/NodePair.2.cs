/// <summary>
/// Two untyped objects plus an integer depth.
/// </summary>
internal sealed class NodePair
{
    public object First;
    public object Second;
    public int Depth;
}
