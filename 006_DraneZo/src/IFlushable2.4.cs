/// <summary>
/// Exposes a single Flush method that takes no parameters.
/// </summary>
internal interface IFlushable2
{
    void Flush();
}
