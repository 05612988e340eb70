/// <summary>
/// Contract with a single Flush operation.
/// </summary>
internal interface IFlushable2
{
    void Flush();
}
