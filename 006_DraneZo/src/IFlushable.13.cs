/// <summary>
/// Exposes a single parameterless Flush operation.
/// </summary>
internal interface IFlushable
{
    void Flush();
}
