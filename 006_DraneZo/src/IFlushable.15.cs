/// <summary>
/// Anything that can push out its buffered state through Flush.
/// </summary>
internal interface IFlushable
{
    void Flush();
}
