/// <summary>
/// Single-method contract that exposes a parameterless Flush.
/// </summary>
internal interface IFlushable4
{
    void Flush();
}
