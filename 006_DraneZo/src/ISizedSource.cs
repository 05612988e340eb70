/// <summary>
/// Node filter that also reports a long size.
/// </summary>
internal interface ISizedSource : INodeFilter
{
    long GetSize();
}
