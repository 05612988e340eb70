/// <summary>
/// Single-method contract exposing a parameterless Flush.
/// </summary>
internal interface IFlushable2
{
    void Flush();
}
