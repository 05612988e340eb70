/// <summary>
/// Single-method contract for flushing.
/// </summary>
internal interface IFlushable5
{
    void Flush();
}
