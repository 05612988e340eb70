/// <summary>
/// Single-method contract exposing a parameterless Flush.
/// </summary>
interface IFlushable
{
    
    void Flush();
}
