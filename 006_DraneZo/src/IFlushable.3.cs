/// <summary>
/// Single-operation contract: Flush, with no arguments or result.
/// </summary>
internal interface IFlushable
{
    void Flush();
}
