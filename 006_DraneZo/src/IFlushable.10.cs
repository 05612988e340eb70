/// <summary>
/// Single-member contract exposing a parameterless Flush.
/// </summary>
internal interface IFlushable
{
    void Flush();
}
