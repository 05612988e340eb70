/// <summary>
/// Exposes a single parameterless Flush method.
/// </summary>
internal interface IFlushable2
{
    void Flush();
}
