/// <summary>
/// Node filter that also reports a 64-bit byte count.
/// </summary>
internal interface IByteCounter : INodeFilter
{
    global::System.Int64 GetByteCount();
}
