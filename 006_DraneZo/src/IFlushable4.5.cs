/// <summary>
/// Single-method contract exposing a parameterless Flush.
/// </summary>
internal interface IFlushable4
{
    void Flush();
}
