/// <summary>
/// Single-method Flush contract that matches IFlush member for member but is a distinct type.
/// </summary>
internal interface IFlushable5
{
    void Flush();
}
