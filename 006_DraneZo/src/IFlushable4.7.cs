/// <summary>
/// Single Flush operation.
/// </summary>
internal interface IFlushable4
{
    void Flush();
}
