/// <summary>
/// Declares a single Flush operation with no arguments and no result.
/// </summary>
internal interface IFlushable4
{
    void Flush();
}
