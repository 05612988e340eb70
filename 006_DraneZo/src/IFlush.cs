/// <summary>
/// Single-method Flush contract with the same shape as IFlushable5.
/// </summary>
internal interface IFlush
{
    void Flush();
}
