/// <summary>
/// Single-method contract for a parameterless Flush call.
/// </summary>
interface IFlushable2 {
    void Flush();
}
