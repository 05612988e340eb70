/// <summary>
/// Single-method contract for implementers that can be asked to Flush.
/// </summary>
internal interface IFlushable2
{
    void Flush();
}
