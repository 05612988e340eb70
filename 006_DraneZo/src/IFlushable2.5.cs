/// <summary>
/// Single-method contract for any object that offers a Flush step.
/// </summary>
internal interface IFlushable2 {
    void Flush();
}
