/// <summary>
/// Single-method contract letting callers ask an object to Flush.
/// </summary>
internal interface IFlushable {
    void Flush();
}
