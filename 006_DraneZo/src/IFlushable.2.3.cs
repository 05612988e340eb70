/// <summary>
/// Exposes a single Flush operation.
/// </summary>
interface IFlushable
{
    void Flush();
}
