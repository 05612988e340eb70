/// <summary>
/// Declares a single parameterless Flush operation.
/// </summary>
internal interface IFlushable5
{
    void Flush();
}
