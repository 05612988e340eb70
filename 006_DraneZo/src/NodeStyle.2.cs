/// <summary>
/// Node style kinds: any, block or flow.
/// </summary>
internal enum NodeStyle : int
{
    Any = 0,
    Block = 1,
    Flow = 2,
}
