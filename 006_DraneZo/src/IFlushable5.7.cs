/// <summary>
/// Exposes one parameterless Flush method.
/// </summary>
internal interface IFlushable5
{
    void Flush();
}
