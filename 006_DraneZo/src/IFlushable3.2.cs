/// <summary>
/// Single-method contract that exposes a parameterless Flush.
/// </summary>
internal interface IFlushable3
{
    void Flush();
}
